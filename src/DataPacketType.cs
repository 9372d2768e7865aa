/// <summary>
/// Communication.dataid: CustomData carries a ClientCustomData after the header; any other id
/// carries text (UTF-8, NUL padded), shown in the message widget.
/// </summary>
public enum DataPacketType : ushort
{
    CustomData = 1,
    TextData = 2,
}
