/*
 * One-byte message naming the robot that scored first blood.
 */
using System.Runtime.InteropServices;

// 一血
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct first_blood
{
    public byte robotID;
}
