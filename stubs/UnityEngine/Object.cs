// Stands in for the Unity engine's Object: names, destroyed-equals-null, Instantiate (deep copy with
// reference remapping), Destroy, FindObjectOfType; and the engine's world (scene roots, messages, destroy queue).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        private static bool IsNull(Object o)
        {
            return (object)o == null || o.m_Destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return World.Instantiate(original, null, true, true);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return World.Instantiate(original, parent, false, true);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return World.Instantiate(original, parent, worldPositionStays, true);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if ((object)obj != null)
            {
                World.Pending.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            World.Persistent.Add(go.transform.root.gameObject);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in World.AllObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_Components)
                {
                    if (c is T t)
                    {
                        return t;
                    }
                }
            }
            return null;
        }
    }

    // The one scene: root objects, message dispatch, destroy queue, cloning.
    internal static class World
    {
        public static readonly List<GameObject> Roots = new List<GameObject>();
        public static readonly List<KeyValuePair<Object, float>> Pending = new List<KeyValuePair<Object, float>>();
        public static readonly HashSet<GameObject> Persistent = new HashSet<GameObject>();
        public static string PendingScene;

        private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        // Every scene object, depth first in hierarchy order.
        public static List<GameObject> AllObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject r in Roots.ToArray())
            {
                Collect(r, list);
            }
            return list;
        }

        private static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform c in go.transform.m_Children)
            {
                Collect(c.gameObject, list);
            }
        }

        // Calls a message by name on any access level; an exception is logged and the caller goes on.
        public static void Send(MonoBehaviour mb, string message)
        {
            Type type = mb.GetType();
            MethodInfo m;
            if (!s_methods.TryGetValue((type, message), out m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_methods[(type, message)] = m;
            }
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // The object just became active in the hierarchy: Awake (first time) then OnEnable, per component.
        public static void Activate(GameObject go)
        {
            if (go.m_IsAsset)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed && go.activeInHierarchy)
                {
                    if (!mb.m_Awoken)
                    {
                        mb.m_Awoken = true;
                        Send(mb, "Awake");
                    }
                    if (mb.enabled && !mb.m_OnEnabled && go.activeInHierarchy)
                    {
                        mb.m_OnEnabled = true;
                        Send(mb, "OnEnable");
                    }
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf && go.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        public static void Deactivate(GameObject go)
        {
            if (go.m_IsAsset)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.m_OnEnabled)
                {
                    mb.m_OnEnabled = false;
                    Send(mb, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        public static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                SendDestroy(go);
                Transform p = go.transform.m_Parent;
                if (p != null)
                {
                    p.m_Children.Remove(go.transform);
                }
                Roots.Remove(go);
                Persistent.Remove(go);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.m_OnEnabled)
                    {
                        mb.m_OnEnabled = false;
                        Send(mb, "OnDisable");
                    }
                    if (mb.m_Awoken)
                    {
                        Send(mb, "OnDestroy");
                    }
                }
                c.m_Destroyed = true;
                c.gameObject.m_Components.Remove(c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void SendDestroy(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.m_Awoken && !go.m_IsAsset)
                {
                    Send(mb, "OnDestroy");
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                SendDestroy(child.gameObject);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components)
            {
                c.m_Destroyed = true;
            }
            foreach (Transform child in go.transform.m_Children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        // Deep copy of a GameObject tree (or a component's tree, returning the matching component).
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays, bool cloneSuffix) where T : Object
        {
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                T copy = (T)NewInstance(original.GetType());
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(srcGo, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            if (cloneSuffix)
            {
                root.name = srcGo.name + "(Clone)";
            }
            Transform src = srcGo.transform;
            Transform dst = root.transform;
            if (parent == null || worldPositionStays)
            {
                Vector3 pos = src.position;
                Quaternion rot = src.rotation;
                Vector3 scale = src.lossyScale;
                dst.Attach(parent);
                dst.position = pos;
                dst.rotation = rot;
                dst.SetLossyScale(scale);
            }
            else
            {
                dst.Attach(parent);
            }
            if (root.activeInHierarchy)
            {
                Activate(root);
            }
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, false);
            dst.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = dst;
                dst.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.m_Parent = dst.transform;
                dst.transform.m_Children.Add(cc.transform);
            }
            return dst;
        }

        // Unity's serialization rule: public or [SerializeField], not static/readonly/[NonSerialized], serializable type.
        public static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == typeof(Object).Assembly)
            {
                return true;
            }
            if (t.IsArray)
            {
                return IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
        }

        private static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null)
            {
                return null;
            }
            if (v is Object o)
            {
                Object m;
                return map.TryGetValue(o, out m) ? m : o;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.Assembly == typeof(Object).Assembly && t.IsValueType)
            {
                return v;
            }
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(CopyValue(a.GetValue(i), map), i);
                }
                return copy;
            }
            if (v is IList list && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object e in list)
                {
                    copy.Add(CopyValue(e, map));
                }
                return copy;
            }
            object inst = NewInstance(t);
            CopyFields(v, inst, map);
            return inst;
        }

        // A new instance with its field initializers run when it has a parameterless constructor.
        public static object NewInstance(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(t, true);
            }
            return RuntimeHelpers.GetUninitializedObject(t);
        }
    }
}
