// Stand-in for the GameSparks SDK core (GameSparks.Core): GS, the GSData family and the typed
// request/response bases. Requests go to the in-process stand-in server (Server.cs); each answer
// arrives on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameSparks.Core
{
    public class GSData
    {
        protected readonly Dictionary<string, object> data;
        public GSData() { data = new Dictionary<string, object>(); }
        public GSData(IDictionary<string, object> data) { this.data = new Dictionary<string, object>(data); }

        public IDictionary<string, object> BaseData { get { return data; } }
        public IDictionary<string, object> JSONData { get { return data; } }
        public bool ContainsKey(string key) { return data.ContainsKey(key); }

        public string GetString(string key) { return data.TryGetValue(key, out object v) ? v as string : null; }
        public int? GetInt(string key) { return data.TryGetValue(key, out object v) && v != null && !(v is GSData) ? Convert.ToInt32(v) : (int?)null; }
        public long? GetNumber(string key) { return data.TryGetValue(key, out object v) && v != null && !(v is GSData) ? Convert.ToInt64(v) : (long?)null; }
        public GSData GetGSData(string key) { return data.TryGetValue(key, out object v) ? v as GSData : null; }
        public IList<object> GetObjectList(string key) { return data.TryGetValue(key, out object v) ? v as List<object> : null; }

        internal object this[string key] { get { return data.TryGetValue(key, out object v) ? v : null; } set { data[key] = value; } }

        public override string ToString() { return JsonSerializer.Serialize(Plain(this)); }

        internal static object Plain(object value)
        {
            switch (value)
            {
                case GSData d: return d.data.ToDictionary(p => p.Key, p => Plain(p.Value));
                case List<object> list: return list.Select(Plain).ToList();
                default: return value;
            }
        }

        internal static object FromJson(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return new GSData(e.EnumerateObject().ToDictionary(p => p.Name, p => FromJson(p.Value)));
                case JsonValueKind.Array: return e.EnumerateArray().Select(FromJson).ToList();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }

    public class GSObject : GSData
    {
        public GSObject() { }
    }

    public class GSRequestData : GSData
    {
        public GSRequestData Add(string key, object value) { data[key] = value; return this; }
        public GSRequestData AddString(string key, string value) { data[key] = value; return this; }
        public GSRequestData AddNumber(string key, long value) { data[key] = value; return this; }
        public GSRequestData AddNumber(string key, double value) { data[key] = value; return this; }
        public GSRequestData AddBoolean(string key, bool value) { data[key] = value; return this; }
        public GSRequestData AddObject(string key, GSData value) { data[key] = value; return this; }
        public GSRequestData AddStringList(string key, List<string> value) { data[key] = value.Cast<object>().ToList(); return this; }
    }

    public class GSEnumerable<T> : IEnumerable<T>
    {
        readonly List<object> list;
        readonly Func<GSData, T> make;
        public GSEnumerable(List<object> list, Func<GSData, T> make) { this.list = list ?? new List<object>(); this.make = make; }
        public IEnumerator<T> GetEnumerator() { return list.OfType<GSData>().Select(make).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public abstract class GSTypedResponse
    {
        protected readonly GSData response;
        protected GSTypedResponse(GSData data) { response = data ?? new GSData(); }
        public GSData BaseData { get { return response; } }
        public bool HasErrors { get { return response.ContainsKey("error"); } }
        public GSData Errors { get { return response.GetGSData("error"); } }
        public GSData ScriptData { get { return response.GetGSData("scriptData"); } }
    }

    public abstract class GSTypedRequest<TRequest, TResponse> where TResponse : GSTypedResponse
    {
        protected readonly GSRequestData request = new GSRequestData();
        readonly string requestType;
        protected GSTypedRequest(string requestType) { this.requestType = requestType; }
        protected abstract GSTypedResponse BuildResponse(GSObject response);

        /// <summary>The stand-in server answers on the next frame.</summary>
        public void Send(Action<TResponse> callback)
        {
            string token = GS.GSPlatform?.AuthToken;
            Engine.Later(() =>
            {
                GSObject answer = Server.Handle(requestType, request, token);
                if (answer.GetString("authToken") is string newToken) GS.SignedIn(newToken);
                callback?.Invoke((TResponse)BuildResponse(answer));
            });
        }
    }

    public class GSPlatform
    {
        public string AuthToken { get; internal set; }
    }

    public static class GS
    {
        public static GSPlatform GSPlatform { get; private set; }
        public static bool Available { get; private set; }
        public static bool Authenticated { get { return Available && Server.Knows(GSPlatform?.AuthToken); } }
        public static event Action<bool> GameSparksAvailable;

        static string TokenFile { get { return System.IO.Path.Combine(Application.persistentDataPath, "gamesparks.token"); } }

        /// <summary>The SDK starts with the auth token kept on the device; a frame later it is available.</summary>
        internal static void Start()
        {
            string token = System.IO.File.Exists(TokenFile) ? System.IO.File.ReadAllText(TokenFile) : "";
            if (!Server.Knows(token)) token = "";
            GSPlatform = new GSPlatform { AuthToken = token };
            Engine.Later(() =>
            {
                Available = true;
                GameSparksAvailable?.Invoke(true);
            });
        }

        internal static void SignedIn(string token)
        {
            if (GSPlatform == null) GSPlatform = new GSPlatform();
            GSPlatform.AuthToken = token;
            System.IO.File.WriteAllText(TokenFile, token);
        }

        internal static void Reset()
        {
            GSPlatform = null;
            Available = false;
            GameSparksAvailable = null;
            Server.Reset();
        }
    }
}

namespace GameSparks.Platforms
{
    /// <summary>
    /// Both interfaces are empty here, whereas in the SDK they declare the members a platform
    /// implements for its timer and web socket.
    /// </summary>
    public interface IGameSparksTimer { }
    public interface IGameSparksWebSocket { }
}
