/*
 * Three UI events, each passing a fixed id to BaseEvent and exposing the same id in its protoid
 * field; two carry a text message and one carries a team id and a shield flag.
 */
#region 刷新主窗口提示日志
public class UIShowMessageEvent : BaseEvent
{
    public string msg;
    public readonly int protoid = 502;
    public UIShowMessageEvent() : base(502) { }
    public UIShowMessageEvent(string _msg) : base(502) { msg = _msg; }
}
#endregion

#region 登陆状态
public class UILoginStatusEvent : BaseEvent
{
    public string msg;
    public readonly int protoid = 503;
    public UILoginStatusEvent() : base(503) { }
    public UILoginStatusEvent(string _msg) : base(503) { msg = _msg; }
}
#endregion

#region 基地防御状态

public class UIBaseDefenceStatusEvent : BaseEvent
{
    public int shieldTeamID;
    public int isShield;
    public readonly int protoid = 504;
    public UIBaseDefenceStatusEvent() : base(504) { }
}
#endregion
