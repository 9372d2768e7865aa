#region 视频串口：发送协议
/// <summary>
/// proto is the message struct; proto_id its ProtoDef id, mapped to a video command id by
/// Video2019ProtoIDConvertor.
/// </summary>
public class VideoSendSerialProtoEvent : BaseEvent
{
    public int proto_id;
    public object proto;
    public readonly int protoid = 1563;
    public VideoSendSerialProtoEvent() : base(1563) { }
    public VideoSendSerialProtoEvent(int _proto_id, object _proto) : base(1563) { proto_id = _proto_id; proto = _proto; }
}
#endregion
