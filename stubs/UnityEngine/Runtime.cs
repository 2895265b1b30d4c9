// Stand-in for the rest of the Unity engine that the scripts use: saved values, logging, waits,
// web requests, textures, audio, physics components and editor attributes. Plain C#, not Unity's
// code: audio and vibration print a line, physics moves bodies by their velocity over a flat
// ground at height 0, and contacts come from the host (EngineHost).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Supplies enough of the engine for the game scripts to run as plain C#. PlayerPrefs keeps
    /// values only in memory. Debug.LogError also adds the message to EngineHost.Errors, which the
    /// tests require to be empty. WWW blocks until its request ends on the first read of bytes,
    /// text or error. The physics and wheel types follow the host's settings, not a solver.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum TextureFormat { RGB24 }

    /// <summary>Saved values, in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Unity's PlayerPrefs has no way to list its keys; this addition lets every saved value be
        /// read back.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, object>> All() { return values; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message)
        {
            EngineHost.Errors.Add(message.ToString());
            Console.WriteLine("Error: " + message);
        }
        public static void LogException(Exception exception) { LogError(exception); }
    }

    public static class Handheld
    {
        public static void Vibrate() { Debug.Log("Vibrate"); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This is a new random value on each process run, unlike Unity, where it stays the same
        /// for a device.
        /// </summary>
        public static readonly string deviceUniqueIdentifier = Guid.NewGuid().ToString("N");
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    /// <summary>Yielded from a coroutine: resumes after seconds of scaled time.</summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A real HTTP GET; a coroutine that yields it resumes once the answer is in.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task request;
        byte[] data = new byte[0];
        string failure;

        public WWW(string url) { request = Get(url); }

        async Task Get(string url)
        {
            try
            {
                HttpResponseMessage answer = await client.GetAsync(url);
                data = await answer.Content.ReadAsByteArrayAsync();
                if (!answer.IsSuccessStatusCode) failure = (int)answer.StatusCode + " " + answer.ReasonPhrase;
            }
            catch (Exception e) { failure = e.Message; }
        }

        internal void Wait() { request.Wait(); }
        public byte[] bytes { get { Wait(); return data; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public string error { get { Wait(); return failure; } }
        public void LoadImageIntoTexture(Texture2D texture) { texture.LoadImage(bytes); }
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2, TextureFormat.RGB24, false);
                t.LoadImage(bytes);
                return t;
            }
        }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }

        /// <summary>Takes the size from a PNG header; false for other data.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only the size is read and no pixels are kept. JPEG data returns false here, while
            // Unity decodes both PNG and JPG.
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = "Sprite " + (int)rect.width + "x" + (int)rect.height };
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object { }
    public class Material : Object { }
    public class PhysicMaterial : Object { }
    public class Animator : Behaviour { }
    public struct WheelFrictionCurve { }

    /// <summary>Plays by printing what it plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        public void Play()
        {
            isPlaying = true;
            Debug.Log("Sound: " + (clip != null ? clip.name : name));
        }
        public void Stop() { isPlaying = false; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
    }

    /// <summary>Moves its transform by its velocity each fixed step; a flat ground at height 0 holds it.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public float mass = 1;

        public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }

        internal void Move(float dt)
        {
            Vector3 p = transform.position + velocity * dt;
            if (p.y < 0)
            {
                p.y = 0;
                velocity.y = Math.Max(0, velocity.y);
            }
            transform.position = p;
        }
    }

    public class Collider : Component
    {
        public PhysicMaterial material;
    }

    public class BoxCollider : Collider { }

    public struct WheelHit
    {
        public Collider collider;
    }

    /// <summary>Its ground contact is set by the host (EngineHost.Ground).</summary>
    public class WheelCollider : Collider
    {
        public Collider ground;
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit { collider = ground };
            return ground != null;
        }
    }
}
