using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// Text in the chosen language. The keys are the Simplified Chinese texts; the pack gives each key
/// its English and Japanese text. Choice index: 0 简体中文, 2 English, 3 日本語 (any other index shows
/// the key). The saved choice and the pack are loaded on first use.
/// </summary>
public static class LanguageManager
{
    //选择保存文件与语言包，位于StreamingAssets下
    public static string LanguageXml = "Config/LanguageChoice.xml";
    public static string LanguagePackPath = "Config/LanguagePack.xml";

    private static int m_langChoiceIndex;
    private static bool m_loaded;
    private static Dictionary<string, string> m_texts = new Dictionary<string, string>();

    public static int LangChoiceIndex
    {
        get
        {
            Load();
            return m_langChoiceIndex;
        }
        set
        {
            Load();
            m_langChoiceIndex = value;
        }
    }

    static void Load()
    {
        if (m_loaded)
        {
            return;
        }
        m_loaded = true;

        string xmlPath = Path.Combine(Application.streamingAssetsPath, LanguageXml);
        XmlDocument doc = new XmlDocument();
        doc.Load(xmlPath);
        m_langChoiceIndex = int.Parse(doc.DocumentElement.GetAttribute("index"));
        ReloadLanguage(Path.Combine(Application.streamingAssetsPath, LanguagePackPath));
    }

    /// <summary>
    /// Saves the choice as &lt;LanguageChoice index="n" /&gt;.
    /// </summary>
    public static void SetLanguageChoice(string xmlPath, int index)
    {
        Load();
        m_langChoiceIndex = index;
        XmlDocument doc = new XmlDocument();
        XmlElement root = doc.CreateElement("LanguageChoice");
        root.SetAttribute("index", index.ToString());
        doc.AppendChild(root);
        doc.Save(xmlPath);
    }

    /// <summary>
    /// Reads the pack's &lt;Text key="..." en="..." ja="..." /&gt; entries for the chosen language.
    /// </summary>
    public static void ReloadLanguage(string packPath)
    {
        Load();
        m_texts.Clear();
        string attr = null;
        if (m_langChoiceIndex == 2)
        {
            attr = "en";
        }
        else if (m_langChoiceIndex == 3)
        {
            attr = "ja";
        }
        if (attr == null)
        {
            return;
        }

        XmlDocument doc = new XmlDocument();
        doc.Load(packPath);
        foreach (XmlElement item in doc.DocumentElement.GetElementsByTagName("Text"))
        {
            if (item.HasAttribute(attr))
            {
                m_texts[item.GetAttribute("key")] = item.GetAttribute(attr);
            }
        }
    }

    public static string GetString(string key)
    {
        Load();
        string text;
        if (m_texts.TryGetValue(key, out text))
        {
            return text;
        }
        return key;
    }
}
