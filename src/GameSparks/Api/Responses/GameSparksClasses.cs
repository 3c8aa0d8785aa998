/*
 * Gives typed access to several fixed leaderboards by subclassing the generic leaderboard-data and
 * around-me requests and responses. Each request class passes the generic request type name to its
 * base and then writes one fixed leaderboardShortCode into its request data, so callers only chain
 * the optional setters. Each setter writes one field and returns the same instance. BuildResponse
 * wraps the returned GSObject in the response subclass named as the request's second generic
 * argument. That subclass reads the lists keyed data, first and last and maps each element to an
 * entry class whose score getter reads a score number.
 */
using GameSparks.Core;
using GameSparks.Api.Responses;
using System.Collections.Generic;

// Response Extension to structure the Custom Leaderboards  
namespace GameSparks.Api.Responses{

    /// <summary>
    /// Inherits every member of LeaderboardDataResponse and adds three read-only views that map the
    /// raw data, first and last lists to _LeaderboardEntry_DubaiLoc objects. It holds no state of
    /// its own.
    /// </summary>
    public class LeaderboardDataResponse_DubaiLoc : LeaderboardDataResponse
    {
        /// <summary>
        /// Only forwards the GSData to the base class. The getters below read from the base's
        /// response field, so they see whatever the base stored.
        /// </summary>
        public LeaderboardDataResponse_DubaiLoc(GSData data) : base(data){}
        public GSEnumerable<_LeaderboardEntry_DubaiLoc> Data_DubaiLoc {
            // Each read calls GetObjectList again and builds a fresh GSEnumerable; nothing is
            // cached. Code that iterates several times can store the returned value once. The
            // lambda turns each raw element into one entry object.
            get { return new GSEnumerable<_LeaderboardEntry_DubaiLoc>((List<object>) response.GetObjectList("data"),
                                                                 (data) => new _LeaderboardEntry_DubaiLoc(data)); }
        }
        /// <summary>
        /// Same mapping as Data_DubaiLoc, but it reads the list stored under the key first.
        /// </summary>
        public GSEnumerable<_LeaderboardEntry_DubaiLoc> First_DubaiLoc {
            get { return new GSEnumerable<_LeaderboardEntry_DubaiLoc>((List<object>) response.GetObjectList("first"),
                                                                 (data) => new _LeaderboardEntry_DubaiLoc(data)); }
        }
        /// <summary>
        /// Same mapping again, reading the list stored under the key last.
        /// </summary>
        public GSEnumerable<_LeaderboardEntry_DubaiLoc> Last_DubaiLoc {
            get { return new GSEnumerable<_LeaderboardEntry_DubaiLoc>((List<object>) response.GetObjectList("last"),
                                                                 (data) => new _LeaderboardEntry_DubaiLoc(data)); }
        }
    }

    /// <summary>
    /// Around-me counterpart of the class above. It uses the same three keys and the same entry
    /// type, so code that consumes entries can handle both response kinds alike and differ only in
    /// base-class members.
    /// </summary>
    public class AroundMeLeaderboardResponse_DubaiLoc : AroundMeLeaderboardResponse
    {
        /// <summary>
        /// Only forwards to the base. The typed getters depend on the base's response field being
        /// set here.
        /// </summary>
        public AroundMeLeaderboardResponse_DubaiLoc(GSData data) : base(data){}
        public GSEnumerable<_LeaderboardEntry_DubaiLoc> Data_DubaiLoc {
            get { return new GSEnumerable<_LeaderboardEntry_DubaiLoc>((List<object>) response.GetObjectList("data"),
                                                                 (data) => new _LeaderboardEntry_DubaiLoc(data)); }
        }
        public GSEnumerable<_LeaderboardEntry_DubaiLoc> First_DubaiLoc {
            get { return new GSEnumerable<_LeaderboardEntry_DubaiLoc>((List<object>) response.GetObjectList("first"),
                                                                 (data) => new _LeaderboardEntry_DubaiLoc(data)); }
        }
        public GSEnumerable<_LeaderboardEntry_DubaiLoc> Last_DubaiLoc {
            get { return new GSEnumerable<_LeaderboardEntry_DubaiLoc>((List<object>) response.GetObjectList("last"),
                                                                 (data) => new _LeaderboardEntry_DubaiLoc(data)); }
        }
    }
}
namespace GameSparks.Api.Requests {

    /// <summary>
    /// The first generic argument is this class itself. The second is the response type that
    /// BuildResponse below produces, so the two must stay in step if either is renamed.
    /// </summary>
    public class LeaderboardDataRequest_EgyptLoc : GSTypedRequest<LeaderboardDataRequest_EgyptLoc,LeaderboardDataResponse_EgyptLoc>
    {
        /// <summary>
        /// The base call names the server request type. The constructor body then adds the
        /// leaderboard code, so every instance carries it before any setter runs. Example: new
        /// LeaderboardDataRequest_EgyptLoc().SetEntryCount(10).SetOffset(20) leaves
        /// leaderboardShortCode "EgyptLoc", entryCount 10 and offset 20 in the request data.
        /// </summary>
        public LeaderboardDataRequest_EgyptLoc() : base( "LeaderboardDataRequest" )
        {
            request.AddString("leaderboardShortCode", "EgyptLoc");
        }

        /// <summary>
        /// The declared return type is the general GSTypedResponse, but the object created is
        /// LeaderboardDataResponse_EgyptLoc. That is what gives callers the Egypt-typed Data, First
        /// and Last getters.
        /// </summary>
        protected override GSTypedResponse BuildResponse( GSObject response )
        {
            return new LeaderboardDataResponse_EgyptLoc(response);
        }

        /// <summary>
        /// Only the leaderboard-data request classes offer this setter and SetOffset; the around-me
        /// classes have neither.
        /// </summary>
        public LeaderboardDataRequest_EgyptLoc SetChallengeInstanceId( string challengeInstanceId )
        {
            request.AddString("challengeInstanceId", challengeInstanceId);
            return this;
        }

        /// <summary>
        /// Stored with AddNumber as a long, matching the parameter type. Like every setter here, it
        /// returns this so calls can be chained in any order after construction.
        /// </summary>
        public LeaderboardDataRequest_EgyptLoc SetEntryCount( long entryCount )
        {
            request.AddNumber("entryCount", entryCount);
            return this;
        }

        /// <summary>
        /// The list is passed straight to AddStringList under friendIds.
        /// </summary>
        public LeaderboardDataRequest_EgyptLoc SetFriendIds( List<string> friendIds )
        {
            request.AddStringList("friendIds", friendIds);
            return this;
        }

        /// <summary>
        /// A long count stored under includeFirst. The response classes read a separate list keyed
        /// first, through First_EgyptLoc.
        /// </summary>
        public LeaderboardDataRequest_EgyptLoc SetIncludeFirst( long includeFirst )
        {
            request.AddNumber("includeFirst", includeFirst);
            return this;
        }

        /// <summary>
        /// A long count stored under includeLast. The response classes read a separate list keyed
        /// last, through Last_EgyptLoc.
        /// </summary>
        public LeaderboardDataRequest_EgyptLoc SetIncludeLast( long includeLast )
        {
            request.AddNumber("includeLast", includeLast);
            return this;
        }

        /// <summary>
        /// Written under offset as a long. This field exists only on the leaderboard-data variants.
        /// </summary>
        public LeaderboardDataRequest_EgyptLoc SetOffset( long offset )
        {
            request.AddNumber("offset", offset);
            return this;
        }

        /// <summary>
        /// Uses AddBoolean, so the field is sent as a boolean rather than a number or string.
        /// </summary>
        public LeaderboardDataRequest_EgyptLoc SetSocial( bool social )
        {
            request.AddBoolean("social", social);
            return this;
        }

        /// <summary>
        /// Stored under teamIds through AddStringList, the same way as friendIds.
        /// </summary>
        public LeaderboardDataRequest_EgyptLoc SetTeamIds( List<string> teamIds )
        {
            request.AddStringList("teamIds", teamIds);
            return this;
        }

        /// <summary>
        /// Stored under teamTypes through AddStringList.
        /// </summary>
        public LeaderboardDataRequest_EgyptLoc SetTeamTypes( List<string> teamTypes )
        {
            request.AddStringList("teamTypes", teamTypes);
            return this;
        }
    }

    /// <summary>
    /// Follows the same pattern as the class above, but its base request name is
    /// AroundMeLeaderboardRequest and its response type is AroundMeLeaderboardResponse_EgyptLoc.
    /// Its setters are a subset: entry count, friend and team filters, includeFirst, includeLast
    /// and social.
    /// </summary>
    public class AroundMeLeaderboardRequest_EgyptLoc : GSTypedRequest<AroundMeLeaderboardRequest_EgyptLoc,AroundMeLeaderboardResponse_EgyptLoc>
    {
        /// <summary>
        /// Writes the same leaderboard code as the data request, so both request kinds target one
        /// leaderboard and differ only in the request type name.
        /// </summary>
        public AroundMeLeaderboardRequest_EgyptLoc() : base( "AroundMeLeaderboardRequest" )
        {
            request.AddString("leaderboardShortCode", "EgyptLoc");

        }

        /// <summary>
        /// Builds the around-me subclass, so First_EgyptLoc and Last_EgyptLoc are available on the
        /// result.
        /// </summary>
        protected override GSTypedResponse BuildResponse( GSObject response )
        {
            return new AroundMeLeaderboardResponse_EgyptLoc(response);
        }

        /// <summary>
        /// Writes entryCount exactly as the data request does; the two classes share no code, so
        /// any change must be made in both.
        /// </summary>
        public AroundMeLeaderboardRequest_EgyptLoc SetEntryCount( long entryCount )
        {
            request.AddNumber("entryCount", entryCount);
            return this;
        }

        public AroundMeLeaderboardRequest_EgyptLoc SetFriendIds( List<string> friendIds )
        {
            request.AddStringList("friendIds", friendIds);
            return this;
        }

        public AroundMeLeaderboardRequest_EgyptLoc SetIncludeFirst( long includeFirst )
        {
            request.AddNumber("includeFirst", includeFirst);
            return this;
        }

        public AroundMeLeaderboardRequest_EgyptLoc SetIncludeLast( long includeLast )
        {
            request.AddNumber("includeLast", includeLast);
            return this;
        }

        /// <summary>
        /// Written as a boolean under social, as in the data request.
        /// </summary>
        public AroundMeLeaderboardRequest_EgyptLoc SetSocial( bool social )
        {
            request.AddBoolean("social", social);
            return this;
        }

        public AroundMeLeaderboardRequest_EgyptLoc SetTeamIds( List<string> teamIds )
        {
            request.AddStringList("teamIds", teamIds);
            return this;
        }

        public AroundMeLeaderboardRequest_EgyptLoc SetTeamTypes( List<string> teamTypes )
        {
            request.AddStringList("teamTypes", teamTypes);
            return this;
        }
    }
}
namespace GameSparks.Api.Responses {

    /// <summary>
    /// Extends the nested base entry type, keeping all of its members, and adds a typed score.
    /// </summary>
    public class _LeaderboardEntry_EgyptLoc : LeaderboardDataResponse._LeaderboardData
    {
        public _LeaderboardEntry_EgyptLoc (GSData data) : base(data){}
        /// <summary>
        /// Reads score from this entry's own data on every access. Its type is long?, so callers
        /// must handle the case where no value is present.
        /// </summary>
        public long? score{
            get{return response.GetNumber("score");}
        }
    }

    /// <summary>
    /// Inherits every member of LeaderboardDataResponse and maps the data, first and last lists to
    /// _LeaderboardEntry_EgyptLoc.
    /// </summary>
    public class LeaderboardDataResponse_EgyptLoc : LeaderboardDataResponse
    {
        public LeaderboardDataResponse_EgyptLoc(GSData data) : base(data){}
        /// <summary>
        /// Builds a new enumerable on each access from the current data list. Each element is
        /// wrapped by the lambda into an entry whose score getter is shown above.
        /// </summary>
        public GSEnumerable<_LeaderboardEntry_EgyptLoc> Data_EgyptLoc {
            get { return new GSEnumerable<_LeaderboardEntry_EgyptLoc>((List<object>) response.GetObjectList("data"),
                                                                 (data) => new _LeaderboardEntry_EgyptLoc(data)); }
        }
        /// <summary>
        /// Reads the first list and maps it to the same entry type.
        /// </summary>
        public GSEnumerable<_LeaderboardEntry_EgyptLoc> First_EgyptLoc {
            get { return new GSEnumerable<_LeaderboardEntry_EgyptLoc>((List<object>) response.GetObjectList("first"),
                                                                 (data) => new _LeaderboardEntry_EgyptLoc(data)); }
        }
        /// <summary>
        /// Reads the last list and maps it to the same entry type.
        /// </summary>
        public GSEnumerable<_LeaderboardEntry_EgyptLoc> Last_EgyptLoc {
            get { return new GSEnumerable<_LeaderboardEntry_EgyptLoc>((List<object>) response.GetObjectList("last"),
                                                                 (data) => new _LeaderboardEntry_EgyptLoc(data)); }
        }
    }

    /// <summary>
    /// Around-me response for the same code. It uses the same keys and the same entry type as
    /// LeaderboardDataResponse_EgyptLoc.
    /// </summary>
    public class AroundMeLeaderboardResponse_EgyptLoc : AroundMeLeaderboardResponse
    {
        public AroundMeLeaderboardResponse_EgyptLoc(GSData data) : base(data){}
        /// <summary>
        /// Same per-access mapping as the data response's getter, over the around-me response.
        /// </summary>
        public GSEnumerable<_LeaderboardEntry_EgyptLoc> Data_EgyptLoc {
            get { return new GSEnumerable<_LeaderboardEntry_EgyptLoc>((List<object>) response.GetObjectList("data"),
                                                                 (data) => new _LeaderboardEntry_EgyptLoc(data)); }
        }
        public GSEnumerable<_LeaderboardEntry_EgyptLoc> First_EgyptLoc {
            get { return new GSEnumerable<_LeaderboardEntry_EgyptLoc>((List<object>) response.GetObjectList("first"),
                                                                 (data) => new _LeaderboardEntry_EgyptLoc(data)); }
        }
        public GSEnumerable<_LeaderboardEntry_EgyptLoc> Last_EgyptLoc {
            get { return new GSEnumerable<_LeaderboardEntry_EgyptLoc>((List<object>) response.GetObjectList("last"),
                                                                 (data) => new _LeaderboardEntry_EgyptLoc(data)); }
        }
    }
}
namespace GameSparks.Api.Requests {

    /// <summary>
    /// Same request shape as the Egypt data request, but its constructor writes FieldsLoc and
    /// BuildResponse produces LeaderboardDataResponse_FieldsLoc.
    /// </summary>
    public class LeaderboardDataRequest_FieldsLoc : GSTypedRequest<LeaderboardDataRequest_FieldsLoc,LeaderboardDataResponse_FieldsLoc>
    {
        /// <summary>
        /// Sets the request type name first; the code follows in the body, so it is present for
        /// every instance.
        /// </summary>
        public LeaderboardDataRequest_FieldsLoc() : base( "LeaderboardDataRequest" )
        {
            request.AddString("leaderboardShortCode", "FieldsLoc");
        }

        /// <summary>
        /// Returns the FieldsLoc response subclass. This has to match the second generic argument
        /// on the class line.
        /// </summary>
        protected override GSTypedResponse BuildResponse( GSObject response )
        {
            return new LeaderboardDataResponse_FieldsLoc(response);
        }

        /// <summary>
        /// Written as a string field; around-me requests have no such setter.
        /// </summary>
        public LeaderboardDataRequest_FieldsLoc SetChallengeInstanceId( string challengeInstanceId )
        {
            request.AddString("challengeInstanceId", challengeInstanceId);
            return this;
        }

        public LeaderboardDataRequest_FieldsLoc SetEntryCount( long entryCount )
        {
            request.AddNumber("entryCount", entryCount);
            return this;
        }

        public LeaderboardDataRequest_FieldsLoc SetFriendIds( List<string> friendIds )
        {
            request.AddStringList("friendIds", friendIds);
            return this;
        }

        public LeaderboardDataRequest_FieldsLoc SetIncludeFirst( long includeFirst )
        {
            request.AddNumber("includeFirst", includeFirst);
            return this;
        }

        public LeaderboardDataRequest_FieldsLoc SetIncludeLast( long includeLast )
        {
            request.AddNumber("includeLast", includeLast);
            return this;
        }

        /// <summary>
        /// The offset setter appears only on leaderboard-data requests.
        /// </summary>
        public LeaderboardDataRequest_FieldsLoc SetOffset( long offset )
        {
            request.AddNumber("offset", offset);
            return this;
        }

        public LeaderboardDataRequest_FieldsLoc SetSocial( bool social )
        {
            request.AddBoolean("social", social);
            return this;
        }

        public LeaderboardDataRequest_FieldsLoc SetTeamIds( List<string> teamIds )
        {
            request.AddStringList("teamIds", teamIds);
            return this;
        }

        public LeaderboardDataRequest_FieldsLoc SetTeamTypes( List<string> teamTypes )
        {
            request.AddStringList("teamTypes", teamTypes);
            return this;
        }
    }

    /// <summary>
    /// Around-me request for FieldsLoc, with the same reduced setter set as the Egypt around-me
    /// class.
    /// </summary>
    public class AroundMeLeaderboardRequest_FieldsLoc : GSTypedRequest<AroundMeLeaderboardRequest_FieldsLoc,AroundMeLeaderboardResponse_FieldsLoc>
    {
        public AroundMeLeaderboardRequest_FieldsLoc() : base( "AroundMeLeaderboardRequest" )
        {
            request.AddString("leaderboardShortCode", "FieldsLoc");

        }

        /// <summary>
        /// Produces AroundMeLeaderboardResponse_FieldsLoc so the typed getters are reachable on the
        /// result.
        /// </summary>
        protected override GSTypedResponse BuildResponse( GSObject response )
        {
            return new AroundMeLeaderboardResponse_FieldsLoc(response);
        }

        public AroundMeLeaderboardRequest_FieldsLoc SetEntryCount( long entryCount )
        {
            request.AddNumber("entryCount", entryCount);
            return this;
        }

        public AroundMeLeaderboardRequest_FieldsLoc SetFriendIds( List<string> friendIds )
        {
            request.AddStringList("friendIds", friendIds);
            return this;
        }

        public AroundMeLeaderboardRequest_FieldsLoc SetIncludeFirst( long includeFirst )
        {
            request.AddNumber("includeFirst", includeFirst);
            return this;
        }

        public AroundMeLeaderboardRequest_FieldsLoc SetIncludeLast( long includeLast )
        {
            request.AddNumber("includeLast", includeLast);
            return this;
        }

        public AroundMeLeaderboardRequest_FieldsLoc SetSocial( bool social )
        {
            request.AddBoolean("social", social);
            return this;
        }

        public AroundMeLeaderboardRequest_FieldsLoc SetTeamIds( List<string> teamIds )
        {
            request.AddStringList("teamIds", teamIds);
            return this;
        }

        public AroundMeLeaderboardRequest_FieldsLoc SetTeamTypes( List<string> teamTypes )
        {
            request.AddStringList("teamTypes", teamTypes);
            return this;
        }
    }
}
namespace GameSparks.Api.Responses {

    /// <summary>
    /// Entry type for FieldsLoc. It adds a score getter on top of the nested base entry.
    /// </summary>
    public class _LeaderboardEntry_FieldsLoc : LeaderboardDataResponse._LeaderboardData
    {
        public _LeaderboardEntry_FieldsLoc (GSData data) : base(data){}
        /// <summary>
        /// A long? read from score on each access; no value is kept in the object.
        /// </summary>
        public long? score{
            get{return response.GetNumber("score");}
        }
    }

    /// <summary>
    /// Maps the data, first and last lists of a leaderboard-data response to
    /// _LeaderboardEntry_FieldsLoc.
    /// </summary>
    public class LeaderboardDataResponse_FieldsLoc : LeaderboardDataResponse
    {
        public LeaderboardDataResponse_FieldsLoc(GSData data) : base(data){}
        /// <summary>
        /// Creates a new enumerable each time it is read.
        /// </summary>
        public GSEnumerable<_LeaderboardEntry_FieldsLoc> Data_FieldsLoc {
            get { return new GSEnumerable<_LeaderboardEntry_FieldsLoc>((List<object>) response.GetObjectList("data"),
                                                                 (data) => new _LeaderboardEntry_FieldsLoc(data)); }
        }
        public GSEnumerable<_LeaderboardEntry_FieldsLoc> First_FieldsLoc {
            get { return new GSEnumerable<_LeaderboardEntry_FieldsLoc>((List<object>) response.GetObjectList("first"),
                                                                 (data) => new _LeaderboardEntry_FieldsLoc(data)); }
        }
        public GSEnumerable<_LeaderboardEntry_FieldsLoc> Last_FieldsLoc {
            get { return new GSEnumerable<_LeaderboardEntry_FieldsLoc>((List<object>) response.GetObjectList("last"),
                                                                 (data) => new _LeaderboardEntry_FieldsLoc(data)); }
        }
    }

    /// <summary>
    /// Around-me response for FieldsLoc, with the same three keys and entry type.
    /// </summary>
    public class AroundMeLeaderboardResponse_FieldsLoc : AroundMeLeaderboardResponse
    {
        public AroundMeLeaderboardResponse_FieldsLoc(GSData data) : base(data){}
        public GSEnumerable<_LeaderboardEntry_FieldsLoc> Data_FieldsLoc {
            get { return new GSEnumerable<_LeaderboardEntry_FieldsLoc>((List<object>) response.GetObjectList("data"),
                                                                 (data) => new _LeaderboardEntry_FieldsLoc(data)); }
        }
        public GSEnumerable<_LeaderboardEntry_FieldsLoc> First_FieldsLoc {
            get { return new GSEnumerable<_LeaderboardEntry_FieldsLoc>((List<object>) response.GetObjectList("first"),
                                                                 (data) => new _LeaderboardEntry_FieldsLoc(data)); }
        }
        public GSEnumerable<_LeaderboardEntry_FieldsLoc> Last_FieldsLoc {
            get { return new GSEnumerable<_LeaderboardEntry_FieldsLoc>((List<object>) response.GetObjectList("last"),
                                                                 (data) => new _LeaderboardEntry_FieldsLoc(data)); }
        }
    }
}
namespace GameSparks.Api.Requests {

    /// <summary>
    /// Data request fixed to ItalyLoc. Apart from the code and the type names, its fields and
    /// setters match the other data requests.
    /// </summary>
    public class LeaderboardDataRequest_ItalyLoc : GSTypedRequest<LeaderboardDataRequest_ItalyLoc,LeaderboardDataResponse_ItalyLoc>
    {
        /// <summary>
        /// The leaderboard code is added right after the base call, before any setter can run.
        /// </summary>
        public LeaderboardDataRequest_ItalyLoc() : base( "LeaderboardDataRequest" )
        {
            request.AddString("leaderboardShortCode", "ItalyLoc");
        }

        /// <summary>
        /// Must return the ItalyLoc data response for the typed getters to be usable.
        /// </summary>
        protected override GSTypedResponse BuildResponse( GSObject response )
        {
            return new LeaderboardDataResponse_ItalyLoc(response);
        }

        /// <summary>
        /// A string field; it exists only on the leaderboard-data variants.
        /// </summary>
        public LeaderboardDataRequest_ItalyLoc SetChallengeInstanceId( string challengeInstanceId )
        {
            request.AddString("challengeInstanceId", challengeInstanceId);
            return this;
        }

        public LeaderboardDataRequest_ItalyLoc SetEntryCount( long entryCount )
        {
            request.AddNumber("entryCount", entryCount);
            return this;
        }

        public LeaderboardDataRequest_ItalyLoc SetFriendIds( List<string> friendIds )
        {
            request.AddStringList("friendIds", friendIds);
            return this;
        }

        public LeaderboardDataRequest_ItalyLoc SetIncludeFirst( long includeFirst )
        {
            request.AddNumber("includeFirst", includeFirst);
            return this;
        }

        public LeaderboardDataRequest_ItalyLoc SetIncludeLast( long includeLast )
        {
            request.AddNumber("includeLast", includeLast);
            return this;
        }

        /// <summary>
        /// The offset setter is again absent from the around-me request that follows.
        /// </summary>
        public LeaderboardDataRequest_ItalyLoc SetOffset( long offset )
        {
            request.AddNumber("offset", offset);
            return this;
        }

        public LeaderboardDataRequest_ItalyLoc SetSocial( bool social )
        {
            request.AddBoolean("social", social);
            return this;
        }

        public LeaderboardDataRequest_ItalyLoc SetTeamIds( List<string> teamIds )
        {
            request.AddStringList("teamIds", teamIds);
            return this;
        }

        public LeaderboardDataRequest_ItalyLoc SetTeamTypes( List<string> teamTypes )
        {
            request.AddStringList("teamTypes", teamTypes);
            return this;
        }
    }

    /// <summary>
    /// Around-me request fixed to ItalyLoc, with no offset or challenge setter.
    /// </summary>
    public class AroundMeLeaderboardRequest_ItalyLoc : GSTypedRequest<AroundMeLeaderboardRequest_ItalyLoc,AroundMeLeaderboardResponse_ItalyLoc>
    {
        public AroundMeLeaderboardRequest_ItalyLoc() : base( "AroundMeLeaderboardRequest" )
        {
            request.AddString("leaderboardShortCode", "ItalyLoc");

        }

        /// <summary>
        /// Wraps the result as AroundMeLeaderboardResponse_ItalyLoc.
        /// </summary>
        protected override GSTypedResponse BuildResponse( GSObject response )
        {
            return new AroundMeLeaderboardResponse_ItalyLoc(response);
        }

        /// <summary>
        /// Stores entryCount as a long and returns this for chaining.
        /// </summary>
        public AroundMeLeaderboardRequest_ItalyLoc SetEntryCount( long entryCount )
        {
            request.AddNumber("entryCount", entryCount);
            return this;
        }

        public AroundMeLeaderboardRequest_ItalyLoc SetFriendIds( List<string> friendIds )
        {
            request.AddStringList("friendIds", friendIds);
            return this;
        }

        public AroundMeLeaderboardRequest_ItalyLoc SetIncludeFirst( long includeFirst )
        {
            request.AddNumber("includeFirst", includeFirst);
            return this;
        }

        public AroundMeLeaderboardRequest_ItalyLoc SetIncludeLast( long includeLast )
        {
            request.AddNumber("includeLast", includeLast);
            return this;
        }

        public AroundMeLeaderboardRequest_ItalyLoc SetSocial( bool social )
        {
            request.AddBoolean("social", social);
            return this;
        }

        public AroundMeLeaderboardRequest_ItalyLoc SetTeamIds( List<string> teamIds )
        {
            request.AddStringList("teamIds", teamIds);
            return this;
        }

        public AroundMeLeaderboardRequest_ItalyLoc SetTeamTypes( List<string> teamTypes )
        {
            request.AddStringList("teamTypes", teamTypes);
            return this;
        }
    }
}
namespace GameSparks.Api.Responses {

    /// <summary>
    /// Entry type for ItalyLoc. It inherits the base entry members and adds score.
    /// </summary>
    public class _LeaderboardEntry_ItalyLoc : LeaderboardDataResponse._LeaderboardData
    {
        public _LeaderboardEntry_ItalyLoc (GSData data) : base(data){}
        /// <summary>
        /// Reads score from the entry data on every call, typed as long?.
        /// </summary>
        public long? score{
            get{return response.GetNumber("score");}
        }
    }

    /// <summary>
    /// Maps the data, first and last lists of an ItalyLoc data response to
    /// _LeaderboardEntry_ItalyLoc.
    /// </summary>
    public class LeaderboardDataResponse_ItalyLoc : LeaderboardDataResponse
    {
        public LeaderboardDataResponse_ItalyLoc(GSData data) : base(data){}
        /// <summary>
        /// The lambda builds one entry per raw element; the wrapper itself is rebuilt on each read.
        /// </summary>
        public GSEnumerable<_LeaderboardEntry_ItalyLoc> Data_ItalyLoc {
            get { return new GSEnumerable<_LeaderboardEntry_ItalyLoc>((List<object>) response.GetObjectList("data"),
                                                                 (data) => new _LeaderboardEntry_ItalyLoc(data)); }
        }
        public GSEnumerable<_LeaderboardEntry_ItalyLoc> First_ItalyLoc {
            get { return new GSEnumerable<_LeaderboardEntry_ItalyLoc>((List<object>) response.GetObjectList("first"),
                                                                 (data) => new _LeaderboardEntry_ItalyLoc(data)); }
        }
        public GSEnumerable<_LeaderboardEntry_ItalyLoc> Last_ItalyLoc {
            get { return new GSEnumerable<_LeaderboardEntry_ItalyLoc>((List<object>) response.GetObjectList("last"),
                                                                 (data) => new _LeaderboardEntry_ItalyLoc(data)); }
        }
    }

    /// <summary>
    /// Around-me response for ItalyLoc, reading the same three keys as its data-response sibling.
    /// </summary>
    public class AroundMeLeaderboardResponse_ItalyLoc : AroundMeLeaderboardResponse
    {
        public AroundMeLeaderboardResponse_ItalyLoc(GSData data) : base(data){}
        /// <summary>
        /// Per-read mapping of the data list to ItalyLoc entries.
        /// </summary>
        public GSEnumerable<_LeaderboardEntry_ItalyLoc> Data_ItalyLoc {
            get { return new GSEnumerable<_LeaderboardEntry_ItalyLoc>((List<object>) response.GetObjectList("data"),
                                                                 (data) => new _LeaderboardEntry_ItalyLoc(data)); }
        }
        public GSEnumerable<_LeaderboardEntry_ItalyLoc> First_ItalyLoc {
            get { return new GSEnumerable<_LeaderboardEntry_ItalyLoc>((List<object>) response.GetObjectList("first"),
                                                                 (data) => new _LeaderboardEntry_ItalyLoc(data)); }
        }
        /// <summary>
        /// Reads the last list and maps it to ItalyLoc entries, as in every response class here.
        /// </summary>
        public GSEnumerable<_LeaderboardEntry_ItalyLoc> Last_ItalyLoc {
            get { return new GSEnumerable<_LeaderboardEntry_ItalyLoc>((List<object>) response.GetObjectList("last"),
                                                                 (data) => new _LeaderboardEntry_ItalyLoc(data)); }
        }
    }
}
