/*
 * Marshals as two one-byte AttackRuneStatus values back to back, two bytes in total.
 */
using System.Runtime.InteropServices;

// 能量机关状态，下标0红方 1蓝方
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AttackRuneStatusSyncData
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public AttackRuneStatus[] attackRuneStatus;
}
