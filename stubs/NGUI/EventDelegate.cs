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

    // Runs every delegate of the list in order.
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
        {
            d.m_callback();
        }
    }
}
