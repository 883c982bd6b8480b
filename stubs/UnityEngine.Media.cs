// Stand-in for the Unity engine's values, media, device and web classes (namespace UnityEngine):
// sound, animation and particles are timed in game time but not heard or drawn; the camera renders
// nothing; prefs are kept in a file under persistentDataPath; WWW makes a real HTTP GET.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + new Vector3((b.x - a.x) * t, (b.y - a.y) * t, (b.z - a.z) * t); }

        public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color Lerp(Color from, Color to, float t)
        {
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Screen
    {
        public static int width = 480;
        public static int height = 800;
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class TextAsset : Object
    {
        public readonly string text;
        public TextAsset(string text) { this.text = text; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float endTime;

        public bool isPlaying { get { return clip != null && Time.time < endTime; } }

        public void Play() { endTime = Time.time + (clip == null ? 0 : clip.length); }

        public void Stop() { endTime = 0; }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        float endTime;

        public bool IsAlive() { return Time.time < endTime; }

        public void Play() { endTime = Time.time + duration; }

        public void Stop() { endTime = 0; }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    // One state; length is the state's length in seconds, as its clip (art) would give it.
    public class Animator : Behaviour
    {
        public float speed = 1;
        public float length = 1;
        float normalizedTime;

        public void Play(string stateName, int layer, float normalizedTime) { this.normalizedTime = normalizedTime; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { normalizedTime = normalizedTime }; }

        void Update() { normalizedTime += Time.deltaTime * speed / length; }
    }

    // The renderer is not rebuilt: rendering draws nothing.
    public class Camera : Behaviour
    {
        public void Render() { }
    }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Object
    {
        readonly int width, height;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }

        // Nothing was drawn, so the pixels stay blank.
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }

        // A real PNG of the texture's size: 8-bit RGB, one unfiltered line of blank pixels a row.
        public byte[] EncodeToPNG()
        {
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            {
                for (int y = 0; y < height; y++) zlib.Write(new byte[1 + width * 3]);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            WriteChunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
            WriteChunk(png, "IDAT", pixels.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteChunk(Stream png, string type, byte[] data)
        {
            byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            png.Write(BigEndian(data.Length));
            png.Write(body);
            png.Write(BigEndian((int)~crc));
        }

        static byte[] BigEndian(int value) { return BitConverter.GetBytes(value).Reverse().ToArray(); }
    }

    // Kept in a file under persistentDataPath, so a second start sees what the first stored.
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs()
        {
            string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
            if (path != file)
            {
                file = path;
                prefs = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
            return prefs;
        }

        public static bool HasKey(string key) { return Prefs().ContainsKey(key); }

        public static string GetString(string key)
        {
            string value;
            return Prefs().TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            if (HasKey(key) && GetString(key) == value) return;
            prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
        }
    }

    // A real HTTP GET, made at once, so the request is done when the constructor returns.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        public readonly bool isDone = true;
        public readonly string error;
        public readonly Dictionary<string, string> responseHeaders = new Dictionary<string, string>();

        public WWW(string url)
        {
            try
            {
                HttpResponseMessage response = client.GetAsync(url).Result;
                foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers.Concat(response.Content.Headers))
                    responseHeaders[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }
}
