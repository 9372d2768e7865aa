// Stand-in for NGUI's UIButtonColor: a button's state, shown by tinting the widget on the same object
// (disabled gets disabledColor, every other state the widget's own colour).
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    public Color disabledColor = Color.grey;

    private State m_state = State.Normal;
    private bool m_hasDefault;
    private Color m_defaultColor;

    public State state
    {
        get { return m_state; }
        set
        {
            m_state = value;
            UIWidget widget = GetComponent<UIWidget>();
            if (widget == null)
            {
                return;
            }
            if (!m_hasDefault)
            {
                m_defaultColor = widget.color;
                m_hasDefault = true;
            }
            widget.color = value == State.Disabled ? disabledColor : m_defaultColor;
        }
    }
}
