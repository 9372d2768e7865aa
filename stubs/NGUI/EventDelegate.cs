// Stand-in for NGUI's EventDelegate: a callback kept in an NGUI event list (UIButton.onClick, UIPopupList.onChange).
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private Callback m_callback;

    public EventDelegate(Callback call)
    {
        m_callback = call;
    }

    public void Execute()
    {
        if (m_callback != null)
        {
            m_callback();
        }
    }

    // Runs every delegate of the list in order.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Execute();
        }
    }
}
