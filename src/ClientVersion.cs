/*
 * Packed four-byte reply that carries the client's version as one int.
 */
using System.Runtime.InteropServices;

// 客户端版本应答（ProtoDef.ClientVersionAck）
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ClientVersion
{
    public int version;
}
