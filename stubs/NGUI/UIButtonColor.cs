// Stand-in for NGUI's UIButtonColor: a button's state, shown by tinting the widget on the same object
// (disabled is grey, normal the widget's own colour).
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Disabled,
    }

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
            widget.color = value == State.Disabled ? Color.gray : m_defaultColor;
        }
    }
}
