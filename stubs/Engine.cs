// Stand-in for the Unity engine, not Unity itself: the objects, behaviours and scenes that the
// game's scripts call, and a player loop of its own (Player) through which a host runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a null reference gives false here; Unity also gives false for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object exists)
        {
            return !(exists is null);
        }

        /// <summary>
        /// Copies only the original's own components, field by field; unlike Unity, child objects
        /// are not cloned.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { layer = original.layer };
            copy.activeSelf = original.activeSelf;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            if (copy.activeSelf)
            {
                Player.WakeTree(copy);
            }
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Player.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Transform is kept out of this list, so GetComponent&lt;Transform&gt; and
        /// FindObjectsOfType&lt;Transform&gt; find nothing, while Unity returns the transform.
        /// </summary>
        internal List<Component> components = new();
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Player.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy)
            {
                Player.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Deactivating calls no OnDisable here, unlike Unity; only becoming active wakes
        /// behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                Player.WakeTree(this);
            }
        }

        /// <summary>
        /// A name no behaviour defines is skipped silently, while Unity's default reports an error
        /// for a message with no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return Player.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new();
        /// <summary>
        /// A plain field, independent of the parent, unlike Unity's world position, which moves
        /// with the parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        public int childCount => children.Count;

        /// <summary>
        /// A null parent throws here, while Unity's SetParent(null) detaches the transform.
        /// </summary>
        public void SetParent(Transform value)
        {
            parent?.children.Remove(this);
            parent = value;
            value.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Rotate(float x, float y, float z)
        {
            rotation = rotation * Quaternion.Euler(x, y, z);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal object Call(string methodName, params object[] args)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Player.Step(routine);
        }

        public void StartCoroutine(string methodName, object value)
        {
            StartCoroutine((IEnumerator)Call(methodName, value));
        }

        public void Invoke(string methodName, float time)
        {
            Player.invokes.Add((Player.time + time, this, methodName));
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds, so one simulated second is 50 frames; Unity measures each real
        /// frame.
        /// </summary>
        public static float deltaTime { get; } = 0.02f;
    }

    // Not Unity's: the host registers a builder for each scene name and plays frames.
    public static class Player
    {
        public static Dictionary<string, Action> Scenes = new();
        internal static List<GameObject> objects = new();
        internal static List<(double due, IEnumerator body)> routines = new();
        internal static List<(double due, MonoBehaviour owner, string methodName)> invokes = new();
        internal static string pending, sceneName;
        internal static double time;
        static bool loading;

        public static void Play(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime); frame++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            if (pending != null)
            {
                Load();
            }
            time += Time.deltaTime;
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var behaviour in live.Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                if (behaviour.Call("Start") is IEnumerator routine)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            foreach (var behaviour in live)
            {
                behaviour.Call("Update");
            }
            foreach (var routine in routines.Where(r => r.due <= time + 0.0001).ToList())
            {
                routines.Remove(routine);
                Step(routine.body);
            }
            foreach (var invoke in invokes.Where(i => i.due <= time + 0.0001).ToList())
            {
                invokes.Remove(invoke);
                invoke.owner.Call(invoke.methodName);
            }
        }

        static void Load()
        {
            sceneName = pending;
            pending = null;
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            loading = true;
            Scenes[sceneName]();
            loading = false;
            foreach (var gameObject in objects.Where(o => o.activeInHierarchy).ToList())
            {
                gameObject.components.ForEach(Wake);
            }
        }

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((time + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime), routine));
            }
        }

        internal static void Wake(Component component)
        {
            if (loading || !(component is MonoBehaviour behaviour))
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
            if (behaviour.enabled)
            {
                behaviour.Call("OnEnable");
            }
        }

        internal static void WakeTree(GameObject gameObject)
        {
            gameObject.components.ToList().ForEach(Wake);
            foreach (var child in gameObject.transform.children.Where(c => c.gameObject.activeSelf).ToList())
            {
                WakeTree(child.gameObject);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Player.pending = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Player.sceneName };
        }
    }
}
