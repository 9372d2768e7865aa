// Stand-in for NGUI's UIButton: a clickable button that runs its onClick delegates unless it is disabled.
using System.Collections.Generic;

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    // Sent by NGUI's camera (EngineHost.Click) to the clicked object.
    protected virtual void OnClick()
    {
        if (state != State.Disabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}
