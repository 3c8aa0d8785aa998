// Stand-in for the Unity engine's built-in components: camera, audio, particles, animator with
// clips and events, 2D physics bodies and colliders, renderers, sprites and textures.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
        }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }
    }

    public class AudioListener : Behaviour { }

    /// <summary>Keeps its state only; its time runs while it plays.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public float time;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; time = 0; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; time = 0; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool enableEmission;
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public AnimationEvent(float time, string functionName) { this.time = time; this.functionName = functionName; }
    }

    public class AnimationClip : Object
    {
        public float length;
        public bool loop;
        public AnimationEvent[] events = new AnimationEvent[0];
        public AnimationClip(string name, float length, bool loop, params AnimationEvent[] events)
        {
            this.name = name;
            this.length = length;
            this.loop = loop;
            this.events = events.OrderBy(e => e.time).ToArray();
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips;
        public RuntimeAnimatorController(params AnimationClip[] clips) { animationClips = clips; }
    }

    /// <summary>Plays the host's clips by state name; the first clip is the default state.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1;
        AnimationClip current;
        float clipTime;
        int nextEvent;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name) hash = (hash ^ c) * 16777619;
                return hash;
            }
        }

        public void Play(string stateName) { Play(StringToHash(stateName)); }
        public void Play(int stateNameHash)
        {
            AnimationClip clip = runtimeAnimatorController?.animationClips.FirstOrDefault(c => StringToHash(c.name) == stateNameHash);
            if (clip == null) return;
            current = clip;
            clipTime = 0;
            nextEvent = 0;
        }

        public void Stop() { current = null; }

        internal void Restart()
        {
            current = null;
            if (runtimeAnimatorController != null && runtimeAnimatorController.animationClips.Length > 0)
                Play(runtimeAnimatorController.animationClips[0].name);
        }

        internal void Tick()
        {
            if (current == null) return;
            AnimationClip clip = current;
            clipTime += Time.deltaTime * speed;
            while (current == clip && nextEvent < clip.events.Length && clip.events[nextEvent].time <= clipTime)
                gameObject.SendMessage(clip.events[nextEvent++].functionName);
            if (current == clip && clip.loop && clipTime >= clip.length && clip.length > 0)
            {
                clipTime -= clip.length;
                nextEvent = 0;
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
        internal Vector2 force;
        public void AddForce(Vector2 f) { if (!isKinematic) force += f; }
    }

    /// <summary>An axis-aligned box of the size the host sets, centred on the object.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.localScale;
                // Rotation is ignored, and every collider, a PolygonCollider2D included, is a box
                // of size times the absolute scale; Unity bounds the collider's actual shape as
                // placed and rotated.
                return new Bounds(transform.position, new Vector3(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y), 0));
            }
        }
    }

    public class PolygonCollider2D : Collider2D { }
    public class BoxCollider2D : Collider2D { }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public ContactPoint2D[] contacts { get; }
        internal Collision2D(Collider2D other, Vector2 point)
        {
            collider = other;
            contacts = new[] { new ContactPoint2D { point = point } };
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignored.Add(key); else ignored.Remove(key);
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            return ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
        }
        internal static void Reset() { ignored.Clear(); }
    }

    public class Renderer : Component
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// Size comes from the size field alone, with no scale or rotation; Unity derives renderer
        /// bounds from the drawn sprite or mesh in world space.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, new Vector3(size.x, size.y, 0)); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>A blank picture: the art is not part of the scripts.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGB24, RGBA32 }

    /// <summary>Pixels in memory; PNG encoding and decoding hand on to BigGustave.</summary>
    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            // The format and mipChain arguments are ignored, so every texture keeps full RGBA
            // colours, unlike Unity, where the format decides what is stored.
            pixels = new Color[width * height];
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int tx = destX + x, ty = destY + y;
                    if (tx < width && ty < height)
                        pixels[ty * width + tx] = rt == null ? new Color(0, 0, 0) : rt.GetPixel((int)source.x + x, (int)source.y + y);
                }
        }

        public byte[] EncodeToPNG()
        {
            // The PNG always carries alpha, even for an RGB24 texture, which Unity encodes without
            // it.
            var builder = BigGustave.PngBuilder.Create(width, height, true);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[(height - 1 - y) * width + x];
                    builder.SetPixel(new BigGustave.Pixel(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a), false), x, y);
                }
            using (var stream = new MemoryStream())
            {
                builder.Save(stream);
                return stream.ToArray();
            }
        }

        public bool LoadImage(byte[] data)
        {
            BigGustave.Png png;
            // Only PNG data loads here; Unity's LoadImage also accepts JPG.
            try { png = BigGustave.Png.Open(data); }
            catch (Exception) { return false; }
            width = png.Width;
            height = png.Height;
            pixels = new Color[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    BigGustave.Pixel p = png.GetPixel(x, y);
                    pixels[(height - 1 - y) * width + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
                }
            return true;
        }

        static byte ToByte(float f) { return (byte)Math.Round(Mathf.Clamp(f, 0, 1) * 255); }
    }

    /// <summary>What a camera drew; nothing draws here, so it holds its clear colour.</summary>
    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        internal Color GetPixel(int x, int y) { return new Color(0, 0, 0); }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }
}
