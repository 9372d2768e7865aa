// Stands in for the Unity engine's Resources and prefab assets: Resources.Load reads
// <program folder>/Resources/<path>.json into an inert prefab asset.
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
        // A prefab's root GameObject (null when there is none); any other asset (a Sprite) is missing art: a blank
        // asset named after the path's last part.
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                return PrefabLoader.LoadAsset(path) as T;
            }
            // A path with nothing behind it still gets a blank asset here rather than null, while
            // Unity's Resources.Load returns null when nothing is found at the path.
            return (T)PrefabLoader.Blank(typeof(T), Path.GetFileName(path));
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
                return null;
            }
            var fields = new List<(object, JObject, GameObject)>();
            root = Build(JObject.Parse(File.ReadAllText(file)), null, fields);
            s_assets[path] = root;
            // Inline component maps add entries while this runs.
            for (int i = 0; i < fields.Count; i++)
            {
                SetMembers(fields[i].Item1, fields[i].Item2, fields[i].Item3, root, fields);
            }
            return root;
        }

        // Missing art (Sprite, UIAtlas, Material): one blank asset per type and name.
        public static Object Blank(Type type, string name)
        {
            Object o;
            if (!s_blanks.TryGetValue((type, name), out o))
            {
                o = (Object)Activator.CreateInstance(type, true);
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

        private static void SetMembers(object target, JObject map, GameObject owner, GameObject root, List<(object, JObject, GameObject)> fields)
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
                    f.SetValue(target, Convert(p.Value, f.FieldType, p.Key, owner, root, fields));
                }
                else if (prop != null && prop.CanWrite)
                {
                    prop.SetValue(target, Convert(p.Value, prop.PropertyType, p.Key, owner, root, fields));
                }
                else
                {
                    Debug.LogError("prefab: " + target.GetType().Name + " has no field " + p.Key);
                }
            }
        }

        private static object Convert(JToken v, Type t, string fieldName, GameObject owner, GameObject root, List<(object, JObject, GameObject)> fields)
        {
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
                }
                return go == null || t == typeof(GameObject) ? go : go.GetComponent(t);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return Blank(t, (string)v);
            }
            if (t == typeof(Color))
            {
                return new Color((float)v[0], (float)v[1], (float)v[2], (float)v[3]);
            }
            if (t == typeof(Vector3))
            {
                return new Vector3((float)v[0], (float)v[1], (float)v[2]);
            }
            if (t == typeof(AnimationCurve))
            {
                return new AnimationCurve { keys = v.Select(k => new Keyframe((float)k[0], (float)k[1])).ToArray() };
            }
            if (t.IsEnum)
            {
                return Enum.Parse(t, (string)v);
            }
            if (t.IsArray)
            {
                var a = (JArray)v;
                Array arr = Array.CreateInstance(t.GetElementType(), a.Count);
                for (int i = 0; i < a.Count; i++)
                {
                    arr.SetValue(Convert(a[i], t.GetElementType(), fieldName, owner, root, fields), i);
                }
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (JToken e in v)
                {
                    list.Add(Convert(e, t.GetGenericArguments()[0], fieldName, owner, root, fields));
                }
                return list;
            }
            if (v is JObject o)
            {
                object inst = Activator.CreateInstance(t, true);
                SetMembers(inst, o, owner, root, fields);
                return inst;
            }
            return v.ToObject(t);
        }

        // Short class name (global types first) or full name, over every assembly that uses the engine.
        private static Type ResolveType(string name)
        {
            Type t;
            s_types ??= BuildTypes();
            s_types.TryGetValue(name, out t);
            return t;
        }

        private static Dictionary<string, Type> BuildTypes()
        {
            foreach (string n in new[] { "Assembly-CSharp", "NGUI", "DOTween" })
            {
                Assembly.Load(n);
            }
            var types = new Dictionary<string, Type>();
            Assembly engine = typeof(Object).Assembly;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm != engine && !asm.GetReferencedAssemblies().Any(r => r.Name == engine.GetName().Name))
                {
                    continue;
                }
                foreach (Type t in asm.GetTypes())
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
            return types;
        }
    }
}
