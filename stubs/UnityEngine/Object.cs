// Stand-in for the Unity engine: UnityEngine.Object. A destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }
        internal bool destroyed;

        /// <summary>
        /// Destruction takes effect at once here, while Unity defers it until after the current
        /// Update loop, so there the object stays non-null for the rest of that frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.MarkDestroyed();
                return;
            }
            Component c = obj as Component;
            // A Transform is skipped silently here, while Unity refuses to destroy a Transform
            // component and logs an error.
            if (c != null && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Value is Component && !(pair.Value is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            if (copy.activeInHierarchy) Engine.WakeTree(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.SetActiveSilently(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform))
                    map[c] = copy.AddComponentSilently(c.GetType());
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        // Copies what the inspector would serialise: the public fields.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    if (!Serialized(v)) continue;
                    IList list = v as IList;
                    // Arrays skip this copy and the remapping below, so the clone shares the
                    // source array, while Unity gives the clone its own array.
                    if (list != null && !(v is Array))
                    {
                        IList newList = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object item in list) newList.Add(Remap(item, map));
                        v = newList;
                    }
                    // A [Serializable] plain object is set by reference, so source and clone share
                    // it, while Unity deep-copies it.
                    f.SetValue(to, Remap(v, map));
                }
            }
        }

        // As Unity: plain classes are copied only when marked [Serializable].
        static bool Serialized(object v)
        {
            if (v == null) return true;
            Type t = v.GetType();
            return t.IsValueType || v is string || v is Object || v is IList || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            Object mapped;
            return o != null && map.TryGetValue(o, out mapped) ? mapped : v;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }
    }
}
