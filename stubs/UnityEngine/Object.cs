// Stand-in for the 3D engine's object model (UnityEngine): objects, game objects, components,
// behaviours and transforms, with the active states and messages of shared/DESIGN.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => Engine.Live().FirstOrDefault(type.IsInstanceOfType);
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live().OfType<T>().ToArray();
        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        bool active = true;
        internal bool kept, destroyed;
        internal List<Component> components = new List<Component>();
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = Add<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal IEnumerable<GameObject> Subtree() => transform.children.SelectMany(c => c.gameObject.Subtree()).Prepend(this);

        public void SetActive(bool value)
        {
            if (active == value) return;
            var before = Subtree().Where(o => o.activeInHierarchy).ToList();
            active = value;
            if (Engine.building) return;
            foreach (var o in value ? Subtree().Where(o => o.activeInHierarchy).ToList() : before)
                foreach (var c in o.components.ToList())
                    if (value) Engine.Wake(c); else Engine.Sleep(c);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        internal T Add<T>() where T : Component, new()
        {
            var c = new T { name = name, gameObject = this };
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = Add<T>();
            if (activeInHierarchy && !Engine.building) Engine.Wake(c);
            return c;
        }

        /// <summary>
        /// A tag that was never defined matches nothing and gives null here, whereas Unity throws
        /// for an undefined tag; only objects active in the hierarchy match, first in
        /// Engine.objects order.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        public void SendMessage(string methodName, object value)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => Engine.routines.Remove(routine);
        public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(c => c.routine == routine);
        public void StopAllCoroutines() => Engine.routines.RemoveAll(c => c.owner == this);
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, left = time });
        /// <summary>
        /// Writes straight to the console, which the tests capture; Unity's print goes through
        /// Debug.Log to the log.
        /// </summary>
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        Vector3 world;
        Transform up;
        internal List<Transform> children = new List<Transform>();
        /// <summary>
        /// A plain field holding this transform's rotation alone: setting it, or Rotate and LookAt,
        /// never turns or moves the children, whereas in Unity a parent's rotation carries its
        /// children round with it.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        // World position; moving a transform carries its children with it.
        public Vector3 position
        {
            get => world;
            set
            {
                var delta = value - world;
                foreach (var o in gameObject.Subtree()) o.transform.world = o.transform.world + delta;
            }
        }

        public Transform parent { get => up; set => SetParent(value); }

        public void SetParent(Transform p)
        {
            up?.children.Remove(this);
            up = p;
            p?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }
}
