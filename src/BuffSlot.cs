/*
 * Eight one-byte BuffItem entries marshalled back to back, eight bytes in total.
 */
using System.Runtime.InteropServices;

// 一台机器人的8个buff槽
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BuffSlot
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public BuffItem[] buffArray;
}
