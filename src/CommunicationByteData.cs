using System;
using System.Runtime.InteropServices;


/// <summary>
/// A robot-to-robot communication message (ServerToClient, ClientToServer, StudentPCToClient):
/// a Communication header, then ClientCustomData or text, zero padded to the fixed size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CommunicationByteData
{
    public const int DataSize = 128;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = DataSize)]
    public byte[] data;
}
