// Stand-in for the Unity engine (not Unity's code): camera, 2D colliders, renderers, textures,
// animator and sound. Nothing is drawn or heard: sound and camera changes print one line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera looking along +z.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        float? _aspect;
        public float orthographicSize = 5f;

        /// <summary>
        /// Unlike Unity, which returns the first enabled camera tagged MainCamera, any enabled
        /// camera on an active object qualifies here.
        /// </summary>
        public static Camera main =>
            Engine.components.OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy);

        public float aspect
        {
            get => _aspect ?? (float)Screen.width / Screen.height;
            set => _aspect = value;
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3(((w.x - c.x) / (orthographicSize * aspect) + 1f) / 2f * Screen.width,
                ((w.y - c.y) / orthographicSize + 1f) / 2f * Screen.height, w.z - c.z);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        internal abstract bool Touches(Vector2 point, float radius);
    }

    /// <summary>
    /// A box of size times the object's absolute scale, centred on its position.
    /// </summary>
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override bool Touches(Vector2 point, float radius)
        {
            // Uses localScale, so the parents' scale is ignored, unlike Unity, which sizes the box
            // by the world scale.
            Vector3 c = transform.position, s = transform.localScale;
            float hx = size.x * Math.Abs(s.x) / 2f, hy = size.y * Math.Abs(s.y) / 2f;
            float dx = Math.Max(Math.Abs(point.x - c.x) - hx, 0f), dy = Math.Max(Math.Abs(point.y - c.y) - hy, 0f);
            return dx * dx + dy * dy <= radius * radius;
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool Touches(Vector2 point, float r)
        {
            Vector3 s = transform.localScale;
            return (point - (Vector2)transform.position).magnitude <= radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)) + r;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The enabled collider on an active object that touches the circle, nearest the camera.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius)
        {
            return Engine.components.OfType<Collider2D>()
                .Where(c => c.enabled && c.gameObject.activeInHierarchy && c.Touches(point, radius))
                .OrderBy(c => c.transform.position.z).FirstOrDefault();
        }
    }

    public sealed class Sprite : Object
    {
    }

    public class Texture : Object
    {
        public virtual int width => 0;
        public virtual int height => 0;
    }

    public sealed class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        Material _material;
        public bool enabled = true;

        public Material material
        {
            get => _material ??= new Material();
            set => _material = value;
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public sealed class Texture2D : Texture
    {
        readonly int w, h;
        internal readonly byte[] pixels;

        public Texture2D(int width, int height)
        {
            w = width;
            h = height;
            pixels = new byte[width * height * 4];
        }

        public override int width => w;
        public override int height => h;

        /// <summary>
        /// Copies from the screen, which stays black here as nothing is drawn.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = destY; y < Math.Min(h, destY + (int)source.height); y++)
                for (int x = destX; x < Math.Min(w, destX + (int)source.width); x++)
                    pixels[(y * w + x) * 4 + 3] = 255;
        }

        /// <summary>
        /// Does nothing here; in Unity, Apply uploads the pixels to the graphics card.
        /// </summary>
        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            using MemoryStream stream = new MemoryStream();
            new ImageWriter().WritePng(pixels, w, h, ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }
    }

    /// <summary>
    /// The phone's camera; playing or stopping it prints one line.
    /// </summary>
    public sealed class WebCamTexture : Texture
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("camera: live picture on");
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine("camera: live picture off");
        }
    }

    public sealed class Animation : Behaviour
    {
    }

    /// <summary>
    /// States are clips that the host adds with their events; playing one sends each event's
    /// message to the object once its time has passed.
    /// </summary>
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<int, (float time, string method)[]> clips = new Dictionary<int, (float, string)[]>();
        (float time, string method)[] state;
        float time;
        int fired, plays;

        public void AddClip(string name, params (float time, string method)[] events)
        {
            clips[StringToHash(name)] = events.OrderBy(e => e.time).ToArray();
        }

        public static int StringToHash(string name)
        {
            // Unlike Unity, whose hash of a name is fixed, .NET string hashes can change between
            // runs, so a hash is only good within one process.
            return name == null ? 0 : name.GetHashCode();
        }

        public void Play(string stateName)
        {
            Play(StringToHash(stateName));
        }

        public void Play(int stateNameHash)
        {
            if (!clips.TryGetValue(stateNameHash, out state))
                Debug.Log("Animator on " + name + " has no state " + stateNameHash);
            time = 0f;
            fired = 0;
            plays++;
        }

        internal void Advance(float deltaTime)
        {
            if (state == null)
                return;
            int play = plays;
            time += deltaTime;
            while (play == plays && enabled && gameObject.activeInHierarchy && fired < state.Length &&
                state[fired].time <= time)
                gameObject.SendMessage(state[fired++].method, SendMessageOptions.DontRequireReceiver);
        }
    }

    public sealed class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>
    /// Decodes nothing; playing, muting and switching on or off print one line.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        bool _mute, _enabled = true;
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public bool mute
        {
            get => _mute;
            set
            {
                _mute = value;
                Console.WriteLine("audio: " + name + (value ? " muted" : " unmuted"));
            }
        }

        public override bool enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                isPlaying &= value;
                Console.WriteLine("audio: " + name + (value ? " on" : " off"));
            }
        }

        public void Play()
        {
            if (!_enabled || clip == null)
                return;
            isPlaying = true;
            Console.WriteLine("audio: " + name + " plays " + clip.name + (loop ? " (loop)" : ""));
        }
    }
}
