/*
 * Three bytes with no padding: type, team and robotID, in that order.
 */
using System.Runtime.InteropServices;

// 警告：type 为等级 1..3
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct WarningNotify
{
    public byte type;
    public byte team;
    public byte robotID;
}
