// Stands in for the Unity player's renderer and inspector: prints what the active objects show, and one component's values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Printer
{
    public static string PathOf(GameObject go)
    {
        string path = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent)
            path = t.gameObject.name + "/" + path;
        return path;
    }

    // One line per active object under `go` (itself included): its path, then what it draws.
    public static void Show(GameObject go)
    {
        if (!go.activeInHierarchy)
        {
            Console.WriteLine(PathOf(go) + "  (inactive)");
            return;
        }
        ShowTree(go);
    }

    static void ShowTree(GameObject go)
    {
        if (!go.activeSelf)
            return;
        StringBuilder sb = new StringBuilder(PathOf(go));
        bool ui = false;
        foreach (Component c in Components(go))
        {
            if (c is UILabel || c is UnityEngine.UI.Text || c is UISprite || c is UnityEngine.UI.Image)
            {
                ui = true;
                if (c is Behaviour && !((Behaviour)c).enabled)
                    continue;
            }
            if (c is UILabel)
                sb.Append("  \"" + ((UILabel)c).text + "\"");
            else if (c is UnityEngine.UI.Text)
                sb.Append("  \"" + ((UnityEngine.UI.Text)c).text + "\"");
            else if (c is UISprite)
            {
                UISprite s = (UISprite)c;
                sb.Append("  [" + (string.IsNullOrEmpty(s.spriteName) ? "none" : s.spriteName) + " fill " + Num(s.fillAmount) + " " + Col(s.color) + "]");
            }
            else if (c is UnityEngine.UI.Image)
            {
                UnityEngine.UI.Image img = (UnityEngine.UI.Image)c;
                sb.Append("  [" + (img.sprite == null ? "none" : img.sprite.name) + " fill " + Num(img.fillAmount) + " " + Col(img.color) + "]");
            }
        }
        if (!ui)
            sb.Append("  pos " + Vec(go.transform.position) + " rot " + Vec(go.transform.eulerAngles));
        Console.WriteLine(sb.ToString());
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++)
            ShowTree(t.GetChild(i).gameObject);
    }

    static IEnumerable<Component> Components(GameObject go)
    {
        return go.GetComponents<Component>();
    }

    // The public fields and properties of the first component on `go` whose type (or a base type) is named `typeName`.
    public static void Inspect(GameObject go, string typeName)
    {
        Component comp = null;
        foreach (Component c in Components(go))
            for (Type t = c.GetType(); t != null && comp == null; t = t.BaseType)
                if (string.Equals(t.Name, typeName, StringComparison.OrdinalIgnoreCase) || t.FullName == typeName)
                    comp = c;
        if (comp == null)
        {
            List<string> names = new List<string>();
            foreach (Component c in Components(go))
                names.Add(c.GetType().Name);
            throw new ArgumentException("no " + typeName + " on " + PathOf(go) + "; it has: " + string.Join(", ", names));
        }
        Console.WriteLine(comp.GetType().FullName + " on " + PathOf(go));
        Type type = comp.GetType();
        foreach (MemberInfo m in type.GetMembers(BindingFlags.Public | BindingFlags.Instance))
        {
            if (Hidden(m))
                continue;
            string value;
            try
            {
                if (m is FieldInfo)
                    value = Format(((FieldInfo)m).GetValue(comp), 0);
                else
                    value = Format(((PropertyInfo)m).GetValue(comp), 0);
            }
            catch (TargetInvocationException e)
            {
                value = "<" + e.InnerException.GetType().Name + ": " + e.InnerException.Message + ">";
            }
            Console.WriteLine("  " + m.Name + " = " + value);
        }
    }

    // Skips what is not a readable value, the engine's own object plumbing, and reads that would change the object.
    static bool Hidden(MemberInfo m)
    {
        if (m is PropertyInfo)
        {
            PropertyInfo p = (PropertyInfo)m;
            if (!p.CanRead || p.GetIndexParameters().Length > 0 || p.Name == "material" || p.Name == "materials")
                return true;
        }
        else if (!(m is FieldInfo))
            return true;
        Type d = m.DeclaringType;
        return d == typeof(UnityEngine.Object) || d == typeof(Component) || d == typeof(MonoBehaviour)
            || (d == typeof(Behaviour) && m.Name != "enabled");
    }

    static string Format(object v, int depth)
    {
        if (v == null)
            return "null";
        if (v is UnityEngine.Object)
        {
            UnityEngine.Object o = (UnityEngine.Object)v;
            if (o == null)
                return "destroyed";
            if (o is GameObject)
                return "GameObject " + PathOf((GameObject)o);
            if (o is Component)
                return o.GetType().Name + " on " + PathOf(((Component)o).gameObject);
            return o.GetType().Name + " \"" + o.name + "\"";
        }
        if (v is string)
            return "\"" + v + "\"";
        if (v is float || v is double)
            return Num(Convert.ToDouble(v));
        if (v is Vector3)
            return Vec((Vector3)v);
        if (v is Color)
            return Col((Color)v);
        if (v is Quaternion)
            return "euler " + Vec(((Quaternion)v).eulerAngles);
        if (v is Enum || v.GetType().IsPrimitive || v is decimal)
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        if (v is Delegate)
            return "delegate " + ((Delegate)v).Method.Name;
        if (depth >= 3)
            return "{" + v.GetType().Name + "}";
        if (v is IEnumerable)
        {
            List<string> items = new List<string>();
            foreach (object item in (IEnumerable)v)
            {
                if (items.Count == 32)
                {
                    items.Add("...");
                    break;
                }
                items.Add(Format(item, depth + 1));
            }
            return "[" + string.Join(", ", items) + "]";
        }
        // Other values (structs, plain classes): their public fields and readable properties.
        List<string> parts = new List<string>();
        foreach (MemberInfo m in v.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
        {
            try
            {
                if (m is FieldInfo)
                    parts.Add(m.Name + "=" + Format(((FieldInfo)m).GetValue(v), depth + 1));
                else if (m is PropertyInfo && ((PropertyInfo)m).CanRead && ((PropertyInfo)m).GetIndexParameters().Length == 0)
                    parts.Add(m.Name + "=" + Format(((PropertyInfo)m).GetValue(v), depth + 1));
            }
            catch (TargetInvocationException)
            {
            }
        }
        return parts.Count == 0 ? v.GetType().Name : "{" + string.Join(", ", parts) + "}";
    }

    static string Num(double d)
    {
        return d.ToString("0.###", CultureInfo.InvariantCulture);
    }

    static string Vec(Vector3 v)
    {
        return "(" + Num(v.x) + ", " + Num(v.y) + ", " + Num(v.z) + ")";
    }

    static string Col(Color c)
    {
        return "rgba(" + Num(c.r) + ", " + Num(c.g) + ", " + Num(c.b) + ", " + Num(c.a) + ")";
    }
}
