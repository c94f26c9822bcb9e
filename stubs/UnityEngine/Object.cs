// Stand-in of the Unity engine (not Unity): its object model, only as far as the game's scripts use it.
// No rendering, physics or serialization; the host builds each scene in code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object FindObjectOfType(Type type)
        {
            return PlayerLoop.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
        }

        public static GameObject Instantiate(GameObject original) { return Instantiate(original, null); }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = original.Copy(original.name + "(Clone)");
            if (parent != null) copy.transform.SetParent(parent, false);
            return copy;
        }

        // Takes effect at the end of the current frame.
        public static void Destroy(Object obj) { PlayerLoop.destroys.Add(obj); }

        public static void DontDestroyOnLoad(Object obj) { ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject gets a RectTransform in this stub, unlike Unity, where a new
            // GameObject gets a plain Transform.
            Attach(new RectTransform());
            PlayerLoop.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool active { get { return activeSelf; } set { activeSelf = value; } }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public Transform transform { get { return (Transform)components[0]; } }

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

        private Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            // Awake waits for the next frame in this stub, unlike Unity, which calls Awake inside
            // AddComponent or Instantiate when the object is active.
            if (component is MonoBehaviour behaviour) PlayerLoop.fresh.Add(behaviour);
            return component;
        }

        internal GameObject Copy(string copyName)
        {
            GameObject copy = new GameObject(copyName) { activeSelf = activeSelf, tag = tag };
            copy.components[0] = transform.CopyFor(copy);
            foreach (Component component in components.Skip(1)) copy.Attach(component.CopyFor(copy));
            foreach (Transform child in transform) child.gameObject.Copy(child.name).transform.SetParent(copy.transform, false);
            return copy;
        }

        // A name, or a path "A/B/C" from a root object; active objects only.
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            IEnumerable<Transform> candidates = PlayerLoop.objects.Select(go => go.transform).Where(t => path.Length == 1 || t.parent == null);
            Transform found = null;
            foreach (string part in path)
            {
                found = candidates.FirstOrDefault(t => t.name == part && t.gameObject.activeInHierarchy);
                if (found == null) return null;
                candidates = found.Cast<Transform>();
            }
            return found.gameObject;
        }

        // Calls the method, private ones too, on every behaviour of this object. The host hands in text,
        // which is converted to the method's parameter type; a method with no parameter gets no value.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                received |= PlayerLoop.Call(behaviour, methodName, value);
            // Throws in this stub when nothing receives the message, unlike Unity, which only logs
            // an error.
            if (!received) throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal virtual Component CopyFor(GameObject owner)
        {
            // References are copied as they are in this stub, unlike Unity, which points
            // references into the cloned hierarchy at the clones.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) { PlayerLoop.StartCoroutine(this, routine); }

        public void StartCoroutine(string methodName) { PlayerLoop.Call(this, methodName, null); }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        private List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return parentTransform; } }

        public Vector3 position
        {
            // Only adds up local positions here, unlike Unity, which also applies each parent's
            // rotation and scale.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        // By index, as in Unity, so that a child moved away during the loop ends no loop.
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }

        internal override Component CopyFor(GameObject owner)
        {
            Transform copy = (Transform)base.CopyFor(owner);
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta, anchorMin, anchorMax, pivot, offsetMax;

        public Vector2 anchoredPosition
        {
            // Equals localPosition here, unlike Unity, where it is measured from the anchors.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
