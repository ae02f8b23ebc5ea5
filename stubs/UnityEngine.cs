// Stand-in for the Unity engine: a plain tree of GameObjects with the members the mod, the host and the tests call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public int childCount => children.Count;

        public int GetChildCount()
        {
            return childCount;
        }
        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class GameObject
    {
        public static readonly List<GameObject> sceneRootObjects = new List<GameObject>();

        private readonly List<Component> components = new List<Component>();
        public string name;
        public Transform transform { get; }

        /// <summary>
        /// Here the second argument sets the parent; Unity's GameObject constructor takes component
        /// types instead.
        /// </summary>
        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (parent == null) {
                sceneRootObjects.Add(this);
            } else {
                parent.transform.children.Add(transform);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(component => component is T);
        }

        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            GameObject found = sceneRootObjects.Find(root => root.name == names[0]);
            for (int i = 1; found != null && i < names.Length; i++) {
                found = found.transform.children.Find(child => child.gameObject.name == names[i])?.gameObject;
            }
            return found;
        }
    }

    public class MeshRenderer : Component
    {
        private Material[] slots = new Material[0];

        public Material material => slots[0];
        public Material[] materials {
            // This getter clones only the array and keeps the same Material objects; Unity's
            // getter hands the renderer its own material instances.
            get { return (Material[])slots.Clone(); }
            set { slots = value; }
        }
    }

    public class Material
    {
        public string name;
        public Shader shader;
    }

    public class Shader
    {
        public IntPtr Pointer { get; }

        public Shader(IntPtr pointer)
        {
            Pointer = pointer;
        }
    }

    public class WaitForFixedUpdate
    {
    }
}
