/// <summary>
/// One message for the robot-gate worker (RMRobotGateLoop) to send to the server.
/// </summary>
public class SendRobotGateProtoEvent : BaseEvent
{
    public int proto_id;
    public byte[] data;

    public SendRobotGateProtoEvent(int protoId, byte[] buffer) : base(1101)
    {
        proto_id = protoId;
        data = buffer;
    }
}
