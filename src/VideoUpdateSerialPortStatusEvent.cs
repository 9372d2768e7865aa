/*
 * Carries a status string under event id 1564; the string is null when built without arguments.
 */
#region 视频串口：状态（发往主线程）
public class VideoUpdateSerialPortStatusEvent : BaseEvent
{
    public string status;
    public readonly int protoid = 1564;
    public VideoUpdateSerialPortStatusEvent() : base(1564) { }
    public VideoUpdateSerialPortStatusEvent(string _status) : base(1564) { status = _status; }
}
#endregion
