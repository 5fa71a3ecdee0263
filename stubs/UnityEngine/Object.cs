// Stand-in for the Unity engine: objects, game objects, components and the scene they live in.
// Written from the calls the game's scripts make; it keeps values and runs no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal static readonly List<Object> PendingDestroy = new List<Object>();
        internal static readonly Dictionary<string, int> CloneCounts = new Dictionary<string, int>();

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object o)
        {
            if (o)
            {
                PendingDestroy.Add(o);
            }
        }

        // Destroy takes effect here, at the end of the frame.
        internal static void FlushDestroyed()
        {
            while (PendingDestroy.Count > 0)
            {
                List<Object> pending = new List<Object>(PendingDestroy);
                PendingDestroy.Clear();
                foreach (Object o in pending)
                {
                    if (o is GameObject go)
                    {
                        go.DestroyNow();
                    }
                    else if (o is Component c && !c.destroyed)
                    {
                        c.destroyed = true;
                        c.gameObject.components.Remove(c);
                    }
                }
            }
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            // Only a GameObject can be cloned in this stub: a component passed in leaves template
            // null and the next line throws, whereas Unity clones the component's whole object and
            // returns the copied component.
            GameObject template = original as GameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = template.CloneHierarchy(map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Value is Component c && !(c is Transform))
                {
                    RemapFields(c, map);
                }
            }
            CloneCounts.TryGetValue(template.name, out int count);
            CloneCounts[template.name] = count + 1;
            // Clones are named after the template plus a count kept per template name, so a
            // template named Rock gives Rock0 and then Rock1, unlike Unity, which names a clone
            // Rock(Clone).
            clone.name = template.name + count;
            clone.transform.parent = parent;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone as T;
        }

        // References inside the template to its own parts point to the clone's parts;
        // serializable plain objects are copied as the engine's serializer would.
        static void RemapFields(object target, Dictionary<Object, Object> map)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(target);
                    object mapped = Remap(value, map, field.FieldType);
                    if (!ReferenceEquals(mapped, value))
                    {
                        field.SetValue(target, mapped);
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map, Type type)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object m) ? m : value;
            }
            if (value is Array array && !type.GetElementType().IsValueType)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map, type.GetElementType()), i);
                }
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map, type.GetGenericArguments()[0]));
                }
                return copy;
            }
            if (value != null && !(value is string) && value.GetType().IsDefined(typeof(SerializableAttribute), false) && value.GetType().IsClass)
            {
                object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
                RemapFields(copy, map);
                return copy;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            Roots.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes in this stub; Unity also calls OnEnable or OnDisable on the
            // object's scripts.
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed)
                {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs here, unlike Unity, which calls them during AddComponent
            // on an active object.
            T c = new T();
            c.Attach(this);
            components.Add(c);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Any tag is accepted and an unknown one gives null here, unlike Unity, which throws
            // for a tag that is not defined.
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in AllActive())
            {
                if (go.tag == tag)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }

        // Every active object of the scene, in hierarchy order.
        internal static List<GameObject> AllActive()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject root in Roots.ToArray())
            {
                root.CollectActive(result);
            }
            return result;
        }

        void CollectActive(List<GameObject> result)
        {
            if (!active || destroyed)
            {
                return;
            }
            result.Add(this);
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.CollectActive(result);
            }
        }

        internal GameObject CloneHierarchy(Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(name);
            clone.tag = tag;
            clone.active = active;
            map[this] = clone;
            map[transform] = clone.transform;
            clone.transform.CopyLocal(transform);
            foreach (Component c in components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    Component copy = c.CloneFor(clone);
                    clone.components.Add(copy);
                    map[c] = copy;
                }
            }
            foreach (Transform child in transform.children)
            {
                GameObject childClone = child.gameObject.CloneHierarchy(map);
                Roots.Remove(childClone);
                childClone.transform.AttachTo(clone.transform);
            }
            return clone;
        }

        internal void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            destroyed = true;
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            if (transform.parent is null)
            {
                Roots.Remove(this);
            }
            else
            {
                transform.parent.children.Remove(transform);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; private set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        internal void Attach(GameObject go)
        {
            gameObject = go;
            name = go.name;
        }

        internal Component CloneFor(GameObject go)
        {
            // Every field is copied here, serialized or not; in a Unity clone, fields the
            // serializer skips keep their initial values instead.
            Component copy = (Component)MemberwiseClone();
            copy.Attach(go);
            return copy;
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                AttachTo(value);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        internal void AttachTo(Transform newParent)
        {
            if (parentTransform is null)
            {
                GameObject.Roots.Remove(gameObject);
            }
            else
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent is null)
            {
                GameObject.Roots.Add(gameObject);
            }
            else
            {
                newParent.children.Add(this);
            }
        }

        internal void CopyLocal(Transform other)
        {
            localPos = other.localPos;
            localRot = other.localRot;
            localScale = other.localScale;
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Vector3 position
        {
            // Parents' scale is ignored here; in Unity a parent's scale also scales its children's
            // positions.
            get { return parentTransform is null ? localPos : parentTransform.position + parentTransform.rotation * localPos; }
            set { localPos = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform is null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        // Setting up, right or forward turns the object in the 2D plane.
        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { TurnInPlane(Mathf.Atan2(-value.x, value.y), value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { TurnInPlane(Mathf.Atan2(value.y, value.x), value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value, Vector3.up); }
        }

        void TurnInPlane(float radians, Vector3 direction)
        {
            if (direction.x != 0 || direction.y != 0)
            {
                rotation = Quaternion.Euler(0, 0, radians * 180f / (float)Math.PI);
            }
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = position + (relativeTo == Space.Self ? rotation * translation : translation);
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
        }
    }
}
