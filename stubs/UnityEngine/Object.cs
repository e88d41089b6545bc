// Stand-in for Unity's UnityEngine.Object: a destroyed object equals null, Instantiate copies a
// whole hierarchy, Destroy takes effect at the end of the frame. No Unity code is reproduced.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? (object)a == b : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        internal virtual void DestroyNow() => destroyed = true;

        public static T Instantiate<T>(T original) where T : Object
        {
            // A Component passed here gives a null reference error in this stub, since only a
            // GameObject is handled, unlike Unity, which clones the component's whole GameObject
            // and returns the copy's matching component.
            var go = original as GameObject;
            return Instantiate(original, go.transform.position, go.transform.rotation);
        }

        /// <summary>
        /// Copies the hierarchy with its components' public fields; references into the original
        /// hierarchy are pointed at the copy. The copy is a root named "(Clone)" and wakes at once.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(original as GameObject, null, map);
            copy.name += "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from)
                    foreach (var field in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                        field.SetValue(pair.Value, Remap(field.GetValue(from), map));
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            Engine.Awaken(copy);
            return copy as T;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            copy.transform.SetParent(parent);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components.Where(c => !(c is Transform)))
                map[c] = copy.Add(c.GetType());
            foreach (var child in original.transform.children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var mapped))
                return mapped;
            if (!(value is Object[] array))
                return value;
            var copy = (Object[])array.Clone();
            for (int i = 0; i < copy.Length; i++)
                copy[i] = (Object)Remap(array[i], map);
            return copy;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            if (obj)
                Engine.doomed.Add((obj, Time.time + t));
        }

        public static T[] FindObjectsOfType<T>() =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>
        /// A Component passed here throws an invalid cast in this stub, unlike Unity, which keeps
        /// the component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : System.Attribute { }
}
