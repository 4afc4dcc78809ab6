// 替身：Unity 引擎（UnityEngine）。引擎是宿主程序，这里不重建，只给出本模块调用到的成员，让代码能在 .NET 中运行。
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public override string ToString()
        {
            return string.Format("({0}, {1}, {2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
    }

    public class Object
    {
        private bool destroyed;

        public string name { get; set; }

        /// <summary>
        /// 销毁：移出场景（脱离父节点）并标记为已销毁
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Here the object counts as destroyed at once; Unity delays the actual destruction
            // until after the current Update loop.
            obj.destroyed = true;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.transform.SetParent(null);
            }
        }

        public static GameObject Instantiate(GameObject original)
        {
            // Returns a new blank GameObject with the same name; Unity copies the components and
            // children and appends "(Clone)" to the name.
            return new GameObject(original.name);
        }

        /// <summary>
        /// 与 Unity 相同：已销毁的对象为 false
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }
    }

    public class Component : Object
    {
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
        }

        public Transform transform { get; private set; }

        public T GetComponent<T>() where T : Component
        {
            return components.Find(c => c is T) as T;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            components.Add(component);
            return component;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// position and localPosition are independent values here; in Unity, position is world
        /// space and follows the parent chain.
        /// </summary>
        public Vector3 position { get; set; }
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent { get; private set; }

        public void SetParent(Transform parent)
        {
            this.parent = parent;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
