using System;
using System.Runtime.InteropServices;


/// <summary>
/// Header at the start of CommunicationByteData.data: what the data is and who sends and
/// receives it (communication ids, see CommunicationUtility).
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Communication
{
    public ushort dataid;
    public ushort senderid;
    public ushort receiverid;
}
