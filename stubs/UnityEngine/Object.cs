// Stand-in for the Unity engine (not Unity itself): objects, their trees and copies, just as far
// as the game's scripts and the host in example/ use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// Copies the whole tree of the original's object under parent as "name(Clone)"; references
        /// inside the tree point into the copy. Returns the copy of what was passed.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = source.CloneTree(map, parent);
            copy.name = source.name + "(Clone)";
            foreach (object component in map.Values.ToArray())
            {
                if (component is Component)
                {
                    RemapFields(component, map);
                }
            }
            copy.Refresh();
            return (T)map[original];
        }

        /// <summary>
        /// Destroys a GameObject at the end of the frame in which t seconds of game time are up.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is GameObject)
            {
                Engine.destroys.Add(new KeyValuePair<GameObject, float>((GameObject)obj, Engine.time + t));
            }
        }

        static void RemapFields(object target, Dictionary<object, object> map)
        {
            for (Type type = target.GetType(); type != typeof(Object) && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.FieldType.IsValueType)
                    {
                        field.SetValue(target, Remap(field.GetValue(target), map));
                    }
                }
            }
        }

        // Objects of the tree map to their copies; lists and serializable classes are copied as
        // Unity's serializer would, and delegates on an object of the tree are bound to its copy.
        static object Remap(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value != null && map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            if (value == null || value is string || value is Object)
            {
                return value;
            }
            Delegate call = value as Delegate;
            if (call != null)
            {
                return call.Target != null && map.TryGetValue(call.Target, out mapped) ? Delegate.CreateDelegate(call.GetType(), mapped, call.Method) : call;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    list.Add(Remap(item, map));
                }
                return list;
            }
            if (value.GetType().IsDefined(typeof(SerializableAttribute), false) && !value.GetType().IsArray)
            {
                object copy = memberwiseClone.Invoke(value, null);
                map[value] = copy;
                RemapFields(copy, map);
                return copy;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, isPrefab;
        bool active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return active; }
        }

        /// <summary>
        /// Active itself and in all its parents, in the scene: a prefab is never active.
        /// </summary>
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : !isPrefab); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Refresh();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            component.Wake(activeInHierarchy);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>
        /// Its own components, then those of its active descendants, parents before children.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>(components.OfType<T>());
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelf)
                {
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>());
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Calls the named method on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    Engine.Send(component, methodName, value);
                }
            }
        }

        /// <summary>
        /// An active object by name, looked up anywhere, or by a path such as "a/b/c" whose first
        /// name is looked up anywhere and the rest among children.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            GameObject found = Engine.Scene().FirstOrDefault(go => go.name == path[0]);
            for (int i = 1; i < path.Length && found != null; i++)
            {
                Transform child = found.transform.Find(path[i]);
                found = child != null && child.gameObject.activeInHierarchy ? child.gameObject : null;
            }
            return found;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Scene().FirstOrDefault(go => go.tag == tag);
        }

        internal GameObject CloneTree(Dictionary<object, object> map, Transform parent)
        {
            var copy = new GameObject(name);
            copy.tag = tag;
            copy.active = active;
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.SetParent(parent, false);
            foreach (Component component in components.Skip(1))
            {
                Component clone = (Component)memberwiseClone.Invoke(component, null);
                clone.gameObject = copy;
                clone.Reset();
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CloneTree(map, copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Wakes, enables and disables this object's components and its children's after a change
        /// of where they stand or whether they are active.
        /// </summary>
        internal void Refresh()
        {
            bool live = activeInHierarchy;
            foreach (Component component in components.ToArray())
            {
                component.Wake(live);
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Refresh();
            }
        }
    }
}
