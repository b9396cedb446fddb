// A plain stand-in for the Unity engine's player loop, not Unity: it keeps the scene's objects,
// runs one frame at a time in Unity's order and loads the scenes that the host registered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A running coroutine, as StartCoroutine hands it back for StopCoroutine.</summary>
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal int frame;
        internal double until;
    }

    public static class Engine
    {
        /// <summary>The scene builders, by scene name; the host registers them.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>Every object of the loaded scene, active or not, in the order they were made.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>Called before a scene is unloaded, so the host can show the last screen.</summary>
        public static Action beforeLoad;
        public static string sceneName;
        public static bool quit;

        internal static double time;
        internal static int frameCount;
        private static bool building;
        private static string pendingScene;
        private static AsyncOperation pendingOperation;
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly List<KeyValuePair<GameObject, double>> delayed = new List<KeyValuePair<GameObject, double>>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Unloads the current scene and runs the builder of the named one.</summary>
        public static void Load(string name)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            routines.Clear();
            delayed.Clear();
            touching.Clear();
            building = true;
            scenes[name]();
            building = false;
            sceneName = name;
        }

        /// <summary>A GameObject kept out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            objects.Remove(go);
            return go;
        }

        public static void Frame(float step)
        {
            frameCount++;
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    Wake(go, false);
                }
            }
            ForEachBehaviour(b => { if (b.enabled) { StartOnce(b); } });
            Triggers();
            ForEachBehaviour(b =>
            {
                if (b.enabled)
                {
                    StartOnce(b);
                    Send(b, "Update");
                }
            });
            foreach (Coroutine r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (routines.Contains(r) && Ready(r))
                {
                    Resume(r);
                }
            }
            foreach (KeyValuePair<GameObject, double> d in delayed.ToArray())
            {
                if (time >= d.Value - 1e-6)
                {
                    delayed.Remove(d);
                    DestroyNow(d.Key);
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                AsyncOperation operation = pendingOperation;
                pendingScene = null;
                pendingOperation = null;
                beforeLoad?.Invoke();
                Load(name);
                if (operation != null)
                {
                    operation.isDone = true;
                }
            }
            Input.keysDown.Clear();
        }

        internal static void RequestLoad(string name, AsyncOperation operation)
        {
            pendingScene = name;
            pendingOperation = operation;
        }

        private static void StartOnce(MonoBehaviour b)
        {
            if (!b.started)
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        private static void ForEachBehaviour(Action<MonoBehaviour> act)
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
                {
                    if (go.activeInHierarchy)
                    {
                        act(b);
                    }
                }
            }
        }

        /// <summary>Awake and OnEnable for what has not woken yet; OnEnable again when reactivated.</summary>
        private static void Wake(GameObject go, bool reactivated)
        {
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                    if (b.enabled)
                    {
                        Send(b, "OnEnable");
                    }
                }
                else if (reactivated && b.enabled)
                {
                    Send(b, "OnEnable");
                }
            }
        }

        internal static void Activated(GameObject go)
        {
            if (building || !go.activeInHierarchy)
            {
                return;
            }
            Wake(go, true);
            foreach (Transform child in go.transform.children.ToArray())
            {
                Activated(child.gameObject);
            }
        }

        private static void Triggers()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in objects)
            {
                if (go.activeInHierarchy)
                {
                    colliders.AddRange(go.GetComponents<Collider>());
                }
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any pair with a trigger touches when the centres are nearer than the two
                    // radii added. Unity sends trigger messages only when a Rigidbody or
                    // CharacterController is involved.
                    if ((a.isTrigger || b.isTrigger) && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now)
            {
                Touch(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            foreach ((Collider a, Collider b) in touching)
            {
                if (!now.Contains((a, b)) && a && b && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    Touch(a, b, "OnTriggerExit");
                }
            }
            touching = now;
        }

        private static void Touch(Collider a, Collider b, string message)
        {
            foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
            {
                foreach (MonoBehaviour m in self.gameObject.GetComponents<MonoBehaviour>())
                {
                    if (self && other)
                    {
                        Send(m, message, other);
                    }
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Coroutine r = new Coroutine { owner = owner, body = body };
            routines.Add(r);
            Resume(r);
            return r;
        }

        internal static void StopCoroutine(Coroutine r)
        {
            routines.Remove(r);
        }

        private static bool Ready(Coroutine r)
        {
            object wait = r.body.Current;
            if (wait is WaitForEndOfFrame)
            {
                return true;
            }
            if (wait is AsyncOperation operation)
            {
                return operation.isDone;
            }
            return r.frame < frameCount && time >= r.until - 1e-6;
        }

        private static void Resume(Coroutine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frameCount;
            r.until = r.body.Current is WaitForSeconds w ? time + w.seconds : time;
        }

        internal static void Destroy(GameObject go, float t)
        {
            if (t > 0)
            {
                delayed.Add(new KeyValuePair<GameObject, double>(go, time + t));
            }
            else
            {
                // A zero delay destroys at once and sends OnDestroy during the call. Unity's
                // Object.Destroy removes the object after the current Update loop.
                DestroyNow(go);
            }
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            go.destroyed = true;
            objects.Remove(go);
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                if (b.awoken)
                {
                    Send(b, "OnDestroy");
                }
            }
        }

        /// <summary>Calls a script's method as the engine would, logging what it throws.</summary>
        public static void Invoke(object target, MethodInfo method, params object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static void Send(MonoBehaviour target, string message, object arg = null)
        {
            (Type, string) key = (target.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[key] = method;
            }
            if (method != null)
            {
                Invoke(target, method, method.GetParameters().Length == 0 ? new object[0] : new[] { arg });
            }
        }
    }
}
