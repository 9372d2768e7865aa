/*
 * Payload of ProtoDef.OverLimit (28), decoded by ProtoManager.BytesToStruct as one byte.
 */
using System.Runtime.InteropServices;

// 超限判罚，type 同 HpChangeType
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct OverLimitNotify
{
    public byte type;
}
