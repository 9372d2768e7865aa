using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Message list of the HUD: each message is a copy of prefab_message under grid, coloured by
/// level (0 judge, 1 own side, 2 other). Only the newest maxCount stay.
/// </summary>
public class MessageWidget : MonoBehaviour
{
    public GameObject prefab_message;
    public Transform grid;
    public int maxCount = 6;
    public Color[] levelColors = new Color[] { Color.yellow, Color.green, Color.white };

    private Queue<GameObject> m_messages = new Queue<GameObject>();

    private static MessageWidget m_instance;

    void Awake()
    {
        m_instance = this;
    }

    public void AddMessage(string text, int level)
    {
        GameObject go = Instantiate(prefab_message, grid, false);
        UILabel label = go.GetComponent<UILabel>();
        label.text = text;
        label.color = levelColors[level];
        m_messages.Enqueue(go);
        if (m_messages.Count > maxCount)
        {
            Destroy(m_messages.Dequeue());
        }
    }

    /// <summary>
    /// Hands the text to the live widget; the third argument is not used.
    /// </summary>
    public static void ShowMessage(string text, int level, bool bTop)
    {
        if (m_instance == null)
        {
            return;
        }
        m_instance.AddMessage(text, level);
    }
}
