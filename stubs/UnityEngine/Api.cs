// A plain stand-in for Unity's API (math, physics, input, time, audio, animation, settings),
// not Unity: only what the scripts call and the least that the host needs to do the engine's part.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { return this / magnitude; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
    }

    /// <summary>Only a yaw, in degrees about the y axis.</summary>
    public struct Quaternion
    {
        public float yaw;

        public Quaternion(float yaw) { this.yaw = yaw; }

        public static Quaternion identity { get { return new Quaternion(0); } }
        /// <summary>
        /// Only y is kept. Unity's Euler combines all three angles.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion(y); }
        /// <summary>
        /// The direction is ignored here and the identity is returned. Unity's LookRotation turns
        /// to face the given direction.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward) { return identity; }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public Transform transform;
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
    }

    /// <summary>A sphere of the given radius about its transform's position.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    /// <summary>Moves its transform; it solves no collisions.</summary>
    public class CharacterController : Collider
    {
        public void Move(Vector3 motion)
        {
            transform.position += motion;
        }
    }

    public static class Physics
    {
        /// <summary>The nearest collider on the mask's layers that the ray enters within the distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            float nearest = maxDistance;
            bool found = false;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                Vector3 centre = c.transform.position;
                Vector3 offset = ray.origin - centre;
                float b = Vector3.Dot(offset, ray.direction);
                float disc = b * b - (Vector3.Dot(offset, offset) - c.radius * c.radius);
                if (((1 << c.gameObject.layer) & layerMask) == 0 || disc < 0)
                {
                    continue;
                }
                float t = -b - (float)Math.Sqrt(disc);
                if (t >= 0 && t <= nearest)
                {
                    nearest = t;
                    found = true;
                    hit.point = ray.origin + ray.direction * t;
                    hit.normal = (hit.point - centre).normalized;
                    hit.transform = c.transform;
                }
            }
            return found;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main
        {
            get { return Array.Find(Object.FindObjectsOfType<Camera>(), c => c.enabled && c.tag == "MainCamera"); }
        }

        /// <summary>The ray goes along the camera's facing, whatever the screen point.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, transform.TransformDirection(Vector3.forward));
        }
    }

    public class AudioListener : Behaviour { }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    /// <summary>Plays nothing: an enabled source stands for one that plays.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            // This prints the clip's name and plays nothing. Unity's version makes a temporary
            // object whose AudioSource plays the clip and is destroyed afterwards.
            Console.WriteLine("sound: " + (clip ? clip.name : "none"));
        }
    }

    /// <summary>Keeps the state played and the parameters set; the host plays the clips' events.</summary>
    public class Animator : Behaviour
    {
        public string state = "Idle";
        public float stateTime;
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void Play(string stateName) { state = stateName; stateTime = 0; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public enum KeyCode { E, H, I, R, U, Escape, Alpha1, Alpha2, Alpha3 }

    public static class Input
    {
        /// <summary>The host's part: the keys that go down this frame, the held buttons, the axes.</summary>
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly bool[] mouseButtons = new bool[3];
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The screen's centre, as with the cursor locked.</summary>
        public static Vector3 mousePosition { get { return new Vector3(0.5f, 0.5f, 0); } }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButton(int button) { return mouseButtons[button]; }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        /// <summary>
        /// Locked is the start value here, while Unity starts with CursorLockMode.None.
        /// </summary>
        public static CursorLockMode lockState = CursorLockMode.Locked;
        public static bool visible;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception e)
        {
            // This prints only the type and message. Unity logs the exception as an error with its
            // stack trace.
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return values.TryGetValue(key, out object v) ? (int)v : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out object v) ? (float)v : 0f; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class QualitySettings
    {
        private static int level;

        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public static class Application
    {
        /// <summary>The scene loads at the end of this frame.</summary>
        public static void LoadLevel(string name) { Engine.RequestLoad(name, null); }
        /// <summary>
        /// This only sets Engine.quit, which ends Main's loop and Frames. Unity closes the running
        /// player.
        /// </summary>
        public static void Quit() { Engine.quit = true; }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class AsyncOperation
    {
        public bool isDone;
    }
}
