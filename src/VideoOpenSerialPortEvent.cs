/*
 * Open request with event id 1561; portname stays null with the parameterless constructor.
 */
#region 视频串口：打开
public class VideoOpenSerialPortEvent : BaseEvent
{
    public string portname;
    public readonly int protoid = 1561;
    public VideoOpenSerialPortEvent() : base(1561) { }
    public VideoOpenSerialPortEvent(string _portname) : base(1561) { portname = _portname; }
}
#endregion
