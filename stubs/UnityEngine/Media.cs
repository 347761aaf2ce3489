// Stand-in for Unity's cameras, textures, audio, animator, colliders, sprites and curves, written for this
// project's scripts: they hold state only (nothing is drawn or heard); textures encode real PNG/JPG bytes.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera looking down +z from its transform: the viewport (rect of the screen, or of targetTexture)
    /// spans 2 * orthographicSize world units high and aspect times that wide, centred on the camera.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);
        public RenderTexture targetTexture;

        /// <summary>The first active, enabled camera tagged "MainCamera" (or named "Main Camera").</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in World.objects)
                {
                    if (go.destroyed || !go.activeInHierarchy || (go.tag != "MainCamera" && go.name != "Main Camera")) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public void Render() { }

        float PixelWidth { get { return (targetTexture != null ? targetTexture.width : Screen.width) * rect.width; } }
        float PixelHeight { get { return (targetTexture != null ? targetTexture.height : Screen.height) * rect.height; } }
        float Aspect { get { return PixelWidth / PixelHeight; } }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(0.5f + l.x / (2f * orthographicSize * Aspect), 0.5f + l.y / (2f * orthographicSize), l.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 l = new Vector3((v.x - 0.5f) * 2f * orthographicSize * Aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z);
            return transform.position + transform.rotation * l;
        }

        /// <summary>Screen pixels, (0, 0) at the lower left.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            float sw = PixelWidth / rect.width, sh = PixelHeight / rect.height;
            return new Vector3(rect.x * sw + v.x * PixelWidth, rect.y * sh + v.y * PixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float sw = PixelWidth / rect.width, sh = PixelHeight / rect.height;
            return ViewportToWorldPoint(new Vector3((s.x - rect.x * sw) / PixelWidth, (s.y - rect.y * sh) / PixelHeight, s.z));
        }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// <summary>Pixels row by row from the bottom left, as Unity's.</summary>
    public class Texture2D : Texture
    {
        Color[] pixels;
        readonly TextureFormat format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            // Coordinates outside the texture are ignored here, and no pixel changes. Unity's
            // SetPixel clamps or repeats them, depending on the texture's wrap mode.
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }

        /// <summary>
        /// Empty here. In Unity, Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }
        public void Compress(bool highQuality) { }

        /// <summary>Nothing is rendered: the read area gets the main camera's background colour (black without one).</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            Camera cam = Camera.main;
            Color c = cam != null ? cam.backgroundColor : Color.black;
            c.a = 1f;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, c);
        }

        public byte[] EncodeToPNG() { return Encode(false, 0); }
        public byte[] EncodeToJPG() { return EncodeToJPG(75); }
        public byte[] EncodeToJPG(int quality) { return Encode(true, quality); }

        byte[] Encode(bool jpg, int quality)
        {
            int n = format == TextureFormat.RGB24 || jpg ? 3 : 4;
            byte[] data = new byte[width * height * n];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[(height - 1 - y) * width + x];
                    int i = (y * width + x) * n;
                    data[i] = Byte(c.r);
                    data[i + 1] = Byte(c.g);
                    data[i + 2] = Byte(c.b);
                    if (n == 4) data[i + 3] = Byte(c.a);
                }
            }
            ColorComponents comps = n == 3 ? ColorComponents.RedGreenBlue : ColorComponents.RedGreenBlueAlpha;
            using (MemoryStream ms = new MemoryStream())
            {
                if (jpg) new ImageWriter().WriteJpg(data, width, height, comps, ms, quality);
                else new ImageWriter().WritePng(data, width, height, comps, ms);
                return ms.ToArray();
            }
        }

        static byte Byte(float v) { return (byte)Mathf.RoundToInt(Mathf.Clamp01(v) * 255f); }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }
    }

    public class Sprite : Object { }

    public sealed class AudioClip : Object
    {
        AudioClip() { }

        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    /// <summary>
    /// Playback state only: a clip plays for its length in real time (looping clips until stopped). With playOnAwake
    /// it starts when its object becomes active in the scene; deactivation stops it.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        bool playing;
        double endAt, oneShotEnd;
        internal bool live;

        internal void Activate(bool on)
        {
            if (on == live) return;
            live = on;
            if (on && playOnAwake && enabled && clip != null) Play();
            if (!on) Stop();
        }

        public bool isPlaying
        {
            get { return (playing && clip != null && (loop || Time.unscaledNow < endAt)) || Time.unscaledNow < oneShotEnd; }
        }

        public void Play()
        {
            playing = true;
            endAt = Time.unscaledNow + (clip != null ? clip.length : 0f);
        }

        public void Pause() { playing = false; }

        public void Stop()
        {
            playing = false;
            oneShotEnd = 0;
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null) oneShotEnd = Math.Max(oneShotEnd, Time.unscaledNow + clip.length);
        }
    }

    /// <summary>Keeps the parameters the scripts set; there are no states or transitions.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    /// <summary>Keys sorted by time; Evaluate is the cubic Hermite curve through them (clamped outside).</summary>
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] Keyframe[] m_Keys;

        public AnimationCurve() : this(new Keyframe[0]) { }

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get { return (Keyframe[])m_Keys.Clone(); }
            set
            {
                m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
            }
        }

        public int length { get { return m_Keys.Length; } }
        public Keyframe this[int index] { get { return m_Keys[index]; } }

        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0) return 0f;
            Keyframe last = m_Keys[m_Keys.Length - 1];
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            if (time >= last.time) return last.value;
            int i = 1;
            while (m_Keys[i].time < time) i++;
            Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
            float dt = k1.time - k0.time;
            if (dt <= 0f || float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
            float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * k0.value + (s3 - 2 * s2 + s) * dt * k0.outTangent
                + (-2 * s3 + 3 * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
        }
    }
}
