#region AutoIP 开关
/// <summary>
/// isOpen starts Config/AutoIP.exe under path; otherwise the AutoIP processes are stopped.
/// </summary>
public class SendOpenAutoIPEvent : BaseEvent
{
    public bool isOpen;
    public string path;
    public readonly int protoid = 1565;
    public SendOpenAutoIPEvent() : base(1565) { }
    public SendOpenAutoIPEvent(bool _isOpen, string _path) : base(1565) { isOpen = _isOpen; path = _path; }
}
#endregion
