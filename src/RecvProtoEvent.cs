/// <summary>
/// A received protocol message: id is the ProtoDef id, proto the decoded struct (null when the id
/// has no struct) and header the link's frame header, if the link has one.
/// </summary>
public class RecvProtoEvent : BaseEvent
{
    public object proto;
    public object header;

    public RecvProtoEvent(int protoId) : base(protoId)
    {
    }
}
