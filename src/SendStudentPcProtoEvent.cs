#region 学生机：发送
/// <summary>
/// buffer is a whole 0xA5 frame (CommunicationCompiler.Encoder_A5) for the student PC worker.
/// </summary>
public class SendStudentPcProtoEvent : BaseEvent
{
    public byte[] buffer;
    public readonly int protoid = 1110;
    public SendStudentPcProtoEvent() : base(1110) { }
    public SendStudentPcProtoEvent(byte[] _buffer) : base(1110) { buffer = _buffer; }
}
#endregion
