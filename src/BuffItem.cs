/*
 * Packed single-byte slot whose value zero marks it empty.
 */
using System.Runtime.InteropServices;

// 一个buff槽，buffId 0 为空（见 BuffConfig）
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BuffItem
{
    public byte buffId;
}
