/*
 * Packed 18-byte aerial robot status: robot id and status bytes, then four int counters with no
 * padding between them.
 */
using System.Runtime.InteropServices;

// 空中机器人状态
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AirplaneStatusNotify
{
    public byte robotid;
    public byte curStatus;
    public int curEnery;
    public int curAttackBullets;
    public int curShoorTime;
    public int fixShootTime;
}
