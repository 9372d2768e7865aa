/*
 * Packed one-byte struct holding one energy mechanism's logic state value.
 */
using System.Runtime.InteropServices;

// 一个能量机关的状态（AttackRuneLogicState）
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AttackRuneStatus
{
    public byte status;
}
