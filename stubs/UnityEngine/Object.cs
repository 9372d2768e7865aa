// Stands in for the Unity engine's Object: names, destroyed-equals-null, Instantiate (deep copy with
// reference remapping), Destroy, FindObjectOfType; and the engine's world (scene roots, messages, destroy queue).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name = "";
        internal bool m_Destroyed;

        /// <summary>
        /// A destroyed object still gives its name in this stub, while Unity throws a
        /// MissingReferenceException when a destroyed object's name is read.
        /// </summary>
        public virtual string name { get { return m_Name; } set { m_Name = value; } }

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

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object
        {
            return World.Instantiate(original, parent, worldPositionStays, true);
        }

        // At the end of the frame, or t seconds later.
        public static void Destroy(Object obj, float t = 0f)
        {
            if ((object)obj != null)
            {
                World.Pending.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return World.AllObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.m_Components).OfType<T>().FirstOrDefault();
        }
    }

    // The one scene: root objects, message dispatch, destroy queue, cloning.
    internal static class World
    {
        public static readonly List<GameObject> Roots = new List<GameObject>();
        public static readonly List<KeyValuePair<Object, float>> Pending = new List<KeyValuePair<Object, float>>();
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
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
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
                // A method that returns IEnumerator is only invoked here, so its iterator body
                // never runs, while Unity starts an IEnumerator Start as a coroutine.
                m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // Activation follows a change of activeInHierarchy.
        public static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (!was && now)
            {
                Activate(go);
            }
            else if (was && !now)
            {
                Deactivate(go);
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
                if (c is MonoBehaviour mb && go.activeInHierarchy)
                {
                    Wake(mb);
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

        // Awake the first time, then OnEnable if enabled and still active.
        public static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.m_OnEnabled && mb.gameObject.activeInHierarchy)
            {
                mb.m_OnEnabled = true;
                Send(mb, "OnEnable");
            }
        }

        public static void Sleep(MonoBehaviour mb)
        {
            if (mb.m_OnEnabled)
            {
                mb.m_OnEnabled = false;
                Send(mb, "OnDisable");
            }
        }

        public static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Sleep(mb);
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
                Deactivate(go);
                var tree = new List<GameObject>();
                Collect(go, tree);
                foreach (MonoBehaviour mb in tree.SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToArray())
                {
                    if (mb.m_Awoken)
                    {
                        Send(mb, "OnDestroy");
                    }
                }
                go.transform.m_Parent?.m_Children.Remove(go.transform);
                Roots.Remove(go);
                foreach (GameObject g in tree)
                {
                    g.m_Destroyed = true;
                    g.m_Components.ForEach(c => c.m_Destroyed = true);
                }
            }
            else
            {
                // A Transform passed here is removed like any other component in this stub, while
                // Unity refuses to destroy a Transform and logs an error instead.
                Component c = (Component)obj;
                if (c is MonoBehaviour mb)
                {
                    Sleep(mb);
                    if (mb.m_Awoken)
                    {
                        Send(mb, "OnDestroy");
                    }
                }
                c.m_Destroyed = true;
                c.gameObject.m_Components.Remove(c);
            }
        }

        // Deep copy of a GameObject tree (or a component's tree, returning the matching component).
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays, bool cloneSuffix) where T : Object
        {
            GameObject srcGo = original as GameObject ?? ((Component)(Object)original).gameObject;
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
            dst.Attach(parent);
            if (worldPositionStays)
            {
                dst.position = src.position;
                dst.rotation = src.rotation;
                dst.SetLossyScale(src.lossyScale);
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

        // The fields Unity serializes: public or [SerializeField], not static/readonly/[NonSerialized], of a serializable type.
        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType))
                    {
                        f.SetValue(dst, CopyValue(f.GetValue(src), map));
                    }
                }
            }
        }

        private static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            // A null string, array, list or [Serializable]-class field stays null in the clone
            // here, while Unity's serializer keeps no null for these and gives the clone an empty
            // or new value.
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
            if (t.IsValueType || v is string)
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
            if (v is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object e in list)
                {
                    copy.Add(CopyValue(e, map));
                }
                return copy;
            }
            object inst = Activator.CreateInstance(t, true);
            CopyFields(v, inst, map);
            return inst;
        }
    }
}
