// Part of the referee-server stand-in (ServerRole): protocol names and the JSON form of the
// project's protocol structs. Byte arrays read from a JSON string (UTF-8 text) or a number array,
// and print as text when they hold text, else as numbers (trailing zeros dropped either way).
// Arrays are padded to their marshalled size, so fields not given are zero.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class ProtoJson
{
    private static Dictionary<string, int> m_ids;
    private static Dictionary<int, string> m_names;
    private static JsonConverter[] m_converters = new JsonConverter[] { new ByteArrayConverter() };

    private static void Load()
    {
        if (m_ids != null)
        {
            return;
        }
        m_ids = new Dictionary<string, int>();
        m_names = new Dictionary<int, string>();
        FieldInfo[] consts = typeof(ProtoDef).GetFields(BindingFlags.Public | BindingFlags.Static);
        foreach (FieldInfo f in consts.Where(f => f.IsLiteral && f.FieldType == typeof(int)))
        {
            int id = (int)f.GetValue(null);
            m_ids[f.Name] = id;
            m_names[id] = f.Name;
        }
        // Struct names too (ServerSync for ServerSyncAck), the first id of a struct wins.
        foreach (FieldInfo f in consts.Where(f => f.IsLiteral && f.FieldType == typeof(int)))
        {
            Type t = ProtoDef.GetType((int)f.GetValue(null));
            if (t != null && !m_ids.ContainsKey(t.Name))
            {
                m_ids[t.Name] = (int)f.GetValue(null);
            }
        }
    }

    public static bool TryGetId(string name, out int id)
    {
        Load();
        return m_ids.TryGetValue(name, out id);
    }

    public static string Name(int id)
    {
        Load();
        string name;
        return m_names.TryGetValue(id, out name) ? name : id.ToString();
    }

    public static object FromJson(string json, Type t)
    {
        object proto = JsonConvert.DeserializeObject(json, t, m_converters);
        return Normalize(proto, t);
    }

    public static string ToJson(object proto)
    {
        return JsonConvert.SerializeObject(proto, m_converters);
    }

    // Gives every ByValArray field its SizeConst length, in nested structs too.
    private static object Normalize(object boxed, Type t)
    {
        if (boxed == null)
        {
            boxed = Activator.CreateInstance(t);
        }
        foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            MarshalAsAttribute marshal = f.GetCustomAttribute<MarshalAsAttribute>();
            if (f.FieldType.IsArray && marshal != null && marshal.Value == UnmanagedType.ByValArray)
            {
                Type elementType = f.FieldType.GetElementType();
                Array given = (Array)f.GetValue(boxed);
                Array array = Array.CreateInstance(elementType, marshal.SizeConst);
                for (int i = 0; i < array.Length; i++)
                {
                    object value = given != null && i < given.Length ? given.GetValue(i) : null;
                    if (IsStruct(elementType))
                    {
                        value = Normalize(value, elementType);
                    }
                    if (value != null)
                    {
                        array.SetValue(value, i);
                    }
                }
                f.SetValue(boxed, array);
            }
            else if (IsStruct(f.FieldType))
            {
                f.SetValue(boxed, Normalize(f.GetValue(boxed), f.FieldType));
            }
        }
        return boxed;
    }

    private static bool IsStruct(Type t)
    {
        return t.IsValueType && !t.IsPrimitive && !t.IsEnum;
    }

    private class ByteArrayConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(byte[]);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JToken token = JToken.Load(reader);
            if (token.Type == JTokenType.String)
            {
                return Encoding.UTF8.GetBytes((string)token);
            }
            if (token.Type == JTokenType.Array)
            {
                return token.Select(v => (byte)(int)v).ToArray();
            }
            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            byte[] bytes = (byte[])value;
            int length = bytes.Length;
            while (length > 0 && bytes[length - 1] == 0)
            {
                length--;
            }
            string text = Encoding.UTF8.GetString(bytes, 0, length);
            if (text.All(c => !char.IsControl(c) && c != '\uFFFD'))
            {
                writer.WriteValue(text);
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < length; i++)
            {
                writer.WriteValue(bytes[i]);
            }
            writer.WriteEndArray();
        }
    }
}
