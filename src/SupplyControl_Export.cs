/*
 * Client-to-server payload of ProtoDef.SupplyControl_Export (5): three bytes with no padding.
 */
using System.Runtime.InteropServices;

// 补给站请求：出弹命令
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct SupplyControl_Export
{
    public byte robotid;
    public byte supplyId;
    public byte command;
}
