// Stand-in for the Unity engine's media components: sprites, textures, audio, animators and particles (nothing is drawn or heard).
using System;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Text;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    // A blank (black, opaque) texture.
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; name = "Texture2D"; }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                // Rows are a zero filter byte plus three zero bytes per pixel (8-bit RGB, per
                // header[8] and header[9]), so the PNG is all black, unlike Unity's EncodeToPNG,
                // which encodes the texture's pixels.
                byte[] row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head);
            s.Write(data);
            var crc = new Crc32();
            crc.Append(head.AsSpan(4));
            crc.Append(data);
            var sum = new byte[4];
            BigEndian(sum, 0, (int)crc.GetCurrentHashAsUInt32());
            s.Write(sum);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    // Plays in real time: isPlaying while its clip lasts.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        float endsAt = -1f;
        public bool isPlaying { get { return clip != null && Time.realtimeSinceStartup < endsAt; } }
        /// <summary>
        /// isPlaying lasts clip.length / pitch seconds of real time (a 2-second clip at pitch 2
        /// lasts 1 second), not actual playback as in Unity.
        /// </summary>
        public void Play() { endsAt = clip == null ? -1f : Time.realtimeSinceStartup + clip.length / pitch; }
        public void Stop() { endsAt = -1f; }
    }

    // Keeps what it was told so it can be shown.
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string lastTrigger { get; private set; }
        public System.Collections.Generic.Dictionary<string, bool> bools { get; } = new System.Collections.Generic.Dictionary<string, bool>();
        public void SetTrigger(string name) { lastTrigger = name; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void Rebind() { lastTrigger = null; bools.Clear(); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
