// Stand-in for Unity: GameObject, a named and tagged object of the scene that holds components.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        internal bool keptOnLoad;
        internal bool destroyed;

        /// <summary>
        /// A new object is live in the scene, as one that a scene file holds.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.scene.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// A script added to a live object gets its Awake and OnEnable at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour script && !isPrefab)
            {
                script.bornFrame = Host.frameCount;
                Host.Call(script, "Awake");
                Host.Call(script, "OnEnable");
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Finds a live scene object by its exact name; prefabs are never found.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.scene.FirstOrDefault(found => found.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.scene.Where(found => found.tag == tag).ToArray();
        }
    }
}
