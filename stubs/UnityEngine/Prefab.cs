// Stands in for the Unity engine's Resources and prefab assets: Resources.Load reads
// <program folder>/Resources/<path>.json (DESIGN section 4) into an inert prefab asset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        // A prefab (GameObject, or a component of its root); other asset types are missing art: a blank asset
        // named after the path's last part.
        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        private static Object Load(string path, Type type)
        {
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = PrefabLoader.LoadAsset(path);
                return go == null || !typeof(Component).IsAssignableFrom(type) ? go : go.GetComponent(type);
            }
            return PrefabLoader.Blank(type, Path.GetFileName(path));
        }
    }

    internal static class PrefabLoader
    {
        private static readonly Dictionary<string, GameObject> s_assets = new Dictionary<string, GameObject>();
        private static readonly Dictionary<(Type, string), Object> s_blanks = new Dictionary<(Type, string), Object>();
        private static Dictionary<string, Type> s_types;

        public static void Clear()
        {
            s_assets.Clear();
            s_blanks.Clear();
        }

        public static GameObject LoadAsset(string path)
        {
            GameObject root;
            if (s_assets.TryGetValue(path, out root))
            {
                return root;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
            {
                s_assets[path] = null;
                return null;
            }
            var fields = new List<(object, JObject, GameObject)>();
            root = Build(JObject.Parse(File.ReadAllText(file)), null, fields);
            s_assets[path] = root;
            // Inline component maps add entries while this runs.
            for (int i = 0; i < fields.Count; i++)
            {
                SetMembers(fields[i].Item1, fields[i].Item2, fields[i].Item3, root, fields, path);
            }
            return root;
        }

        public static Object Blank(Type type, string name)
        {
            Object o;
            if (!s_blanks.TryGetValue((type, name), out o))
            {
                o = (Object)World.NewInstance(type);
                o.name = name;
                s_blanks[(type, name)] = o;
            }
            return o;
        }

        private static GameObject NewAsset(string name, Transform parent)
        {
            var go = new GameObject(name, false);
            go.m_IsAsset = true;
            go.transform.Attach(parent);
            return go;
        }

        private static GameObject Build(JObject o, Transform parent, List<(object, JObject, GameObject)> fields)
        {
            GameObject go = NewAsset((string)o["name"] ?? "GameObject", parent);
            go.m_ActiveSelf = (bool?)o["active"] ?? true;
            AddComponents(go, o["components"] as JObject, fields);
            if (o["children"] is JArray children)
            {
                foreach (JObject c in children)
                {
                    Build(c, go.transform, fields);
                }
            }
            return go;
        }

        private static void AddComponents(GameObject go, JObject comps, List<(object, JObject, GameObject)> fields)
        {
            if (comps == null)
            {
                return;
            }
            foreach (KeyValuePair<string, JToken> p in comps)
            {
                Type t = ResolveType(p.Key);
                if (t == null)
                {
                    Debug.LogError("prefab: no component type " + p.Key);
                    continue;
                }
                Component c = t == typeof(Transform) ? go.transform : go.AddComponent(t);
                fields.Add((c, (JObject)p.Value, go));
            }
        }

        private static void SetMembers(object target, JObject map, GameObject owner, GameObject root, List<(object, JObject, GameObject)> fields, string path)
        {
            foreach (KeyValuePair<string, JToken> p in map)
            {
                FieldInfo f = null;
                PropertyInfo prop = null;
                for (Type t = target.GetType(); t != null && f == null && prop == null; t = t.BaseType)
                {
                    const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                    f = t.GetField(p.Key, flags);
                    prop = f == null ? t.GetProperty(p.Key, flags) : null;
                }
                if (f != null)
                {
                    f.SetValue(target, Convert(p.Value, f.FieldType, p.Key, owner, root, fields, path));
                }
                else if (prop != null && prop.CanWrite)
                {
                    prop.SetValue(target, Convert(p.Value, prop.PropertyType, p.Key, owner, root, fields, path));
                }
                else
                {
                    Debug.LogError("prefab " + path + ": " + target.GetType().Name + " has no field " + p.Key);
                }
            }
        }

        private static object Convert(JToken v, Type t, string fieldName, GameObject owner, GameObject root, List<(object, JObject, GameObject)> fields, string path)
        {
            if (v.Type == JTokenType.Null)
            {
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                GameObject go;
                if (v is JObject inline)
                {
                    // An inline component map: a child named after the field, holding those components.
                    go = NewAsset(fieldName, owner.transform);
                    AddComponents(go, inline, fields);
                }
                else
                {
                    string s = (string)v;
                    go = s.StartsWith("@") ? LoadAsset(s.Substring(1)) : s == "" ? root : root.transform.Find(s)?.gameObject;
                    if (go == null)
                    {
                        Debug.LogError("prefab " + path + ": " + fieldName + " finds nothing at " + s);
                    }
                }
                return go == null || t == typeof(GameObject) ? go : go.GetComponent(t);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return Blank(t, (string)v);
            }
            if (t == typeof(Color))
            {
                var a = (JArray)v;
                return new Color((float)a[0], (float)a[1], (float)a[2], a.Count > 3 ? (float)a[3] : 1f);
            }
            if (t == typeof(Vector3))
            {
                return new Vector3((float)v[0], (float)v[1], (float)v[2]);
            }
            if (t == typeof(Vector4))
            {
                return new Vector4((float)v[0], (float)v[1], (float)v[2], (float)v[3]);
            }
            if (t == typeof(Quaternion))
            {
                return Quaternion.Euler((float)v[0], (float)v[1], (float)v[2]);
            }
            if (t == typeof(AnimationCurve))
            {
                return new AnimationCurve(v.Select(k => new Keyframe((float)k[0], (float)k[1])).ToArray());
            }
            if (t.IsEnum)
            {
                return v.Type == JTokenType.String ? Enum.Parse(t, (string)v) : Enum.ToObject(t, (long)v);
            }
            if (t.IsArray)
            {
                var a = (JArray)v;
                Array arr = Array.CreateInstance(t.GetElementType(), a.Count);
                for (int i = 0; i < a.Count; i++)
                {
                    arr.SetValue(Convert(a[i], t.GetElementType(), fieldName, owner, root, fields, path), i);
                }
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (JToken e in v)
                {
                    list.Add(Convert(e, t.GetGenericArguments()[0], fieldName, owner, root, fields, path));
                }
                return list;
            }
            if (v is JObject o)
            {
                object inst = World.NewInstance(t);
                SetMembers(inst, o, owner, root, fields, path);
                return inst;
            }
            return v.ToObject(t);
        }

        // Short class name (global types first) or full name, over every assembly that uses the engine.
        private static Type ResolveType(string name)
        {
            Type t = null;
            if (s_types == null || !s_types.TryGetValue(name, out t))
            {
                BuildTypes();
                s_types.TryGetValue(name, out t);
            }
            return t;
        }

        private static void BuildTypes()
        {
            foreach (string n in new[] { "Assembly-CSharp", "NGUI", "DOTween" })
            {
                try
                {
                    Assembly.Load(n);
                }
                catch (Exception)
                {
                }
            }
            var types = new Dictionary<string, Type>();
            Assembly engine = typeof(Object).Assembly;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm != engine && !asm.GetReferencedAssemblies().Any(r => r.Name == engine.GetName().Name))
                {
                    continue;
                }
                Type[] all;
                try
                {
                    all = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    all = e.Types.Where(x => x != null).ToArray();
                }
                foreach (Type t in all)
                {
                    if (typeof(Component).IsAssignableFrom(t))
                    {
                        types[t.FullName] = t;
                        if (t.Namespace == null || !types.ContainsKey(t.Name))
                        {
                            types[t.Name] = t;
                        }
                    }
                }
            }
            s_types = types;
        }
    }
}
