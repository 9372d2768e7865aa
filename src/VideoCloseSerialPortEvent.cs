/*
 * The event id and protoid are both 1562, and the event carries no data.
 */
#region 视频串口：关闭
public class VideoCloseSerialPortEvent : BaseEvent
{
    public readonly int protoid = 1562;
    public VideoCloseSerialPortEvent() : base(1562) { }
}
#endregion
