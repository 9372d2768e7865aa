// Stand-in for NGUI's UIPopupList: a drop-down list; choosing an item sets value, shows it on textLabel
// and runs the onChange delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public UILabel textLabel;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] private string m_value;

    public string value
    {
        get { return m_value; }
        set { Set(value); }
    }

    // Selects the item; onChange runs only when the selection changes.
    public void Set(string value)
    {
        if (m_value == value)
        {
            return;
        }
        m_value = value;
        textLabel.text = value;
        EventDelegate.Execute(onChange);
    }
}
