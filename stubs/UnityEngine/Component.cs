// Stand-in for the Unity engine (not Unity itself): components, the transform tree and scripts.
// There is no renderer, sound device or physics here: those components only hold their values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        internal virtual void Wake(bool active)
        {
        }

        internal virtual void Reset()
        {
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        /// <summary>
        /// Setting the parent keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        internal void SetParent(Transform value, bool keepWorldPosition)
        {
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            Engine.roots.Remove(gameObject);
            parentTransform = value;
            if (value != null)
            {
                value.children.Add(this);
            }
            else
            {
                Engine.roots.Add(gameObject);
            }
            if (keepWorldPosition)
            {
                position = world;
            }
            gameObject.Refresh();
        }

        /// <summary>
        /// A direct child by name, inactive ones too.
        /// </summary>
        public Transform Find(string name)
        {
            return children.FirstOrDefault(child => child.name == name);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetSiblingIndex(int index)
        {
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Math.Min(index, parentTransform.children.Count), this);
        }

        public void Rotate(Vector3 eulerAngles)
        {
            localEulerAngles = localEulerAngles + eulerAngles;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                Wake(gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Awake once when first active in the hierarchy, even if disabled; then OnEnable and
        /// OnDisable on every change of "enabled and active in the hierarchy".
        /// </summary>
        internal override void Wake(bool active)
        {
            if (!active)
            {
                Engine.routines.RemoveAll(routine => routine.owner == this);
            }
            if (active && !awoken)
            {
                awoken = true;
                Engine.Send(this, "Awake");
            }
            bool now = isEnabled && gameObject.activeInHierarchy;
            if (now != live)
            {
                live = now;
                Engine.Send(this, now ? "OnEnable" : "OnDisable");
            }
        }

        internal override void Reset()
        {
            awoken = live = started = false;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine at once up to its first yield, then once a frame after Update.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var running = new Engine.Routine { owner = this, steps = routine };
            Engine.routines.Add(running);
            Engine.Step(running);
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
        }

        /// <summary>
        /// Calls the named method once, after time seconds of game time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Routine { owner = this, method = methodName, due = Engine.time + time });
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// There is no sound device: playing writes a line to the log instead.
        /// </summary>
        public void Play()
        {
            Debug.Log("play " + name);
        }
    }

    public class Rigidbody : Component
    {
        public float drag;
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider2D : Collider
    {
    }

    public class SphereCollider : Collider
    {
    }

    /// <summary>
    /// No physics runs here: OnCollisionEnter comes only by SendMessage.
    /// </summary>
    public class Collision
    {
    }

    public class Texture2D : Object
    {
    }
}
