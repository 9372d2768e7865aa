/*
 * One-byte fire message that holds only the firing robot's id.
 */
using System.Runtime.InteropServices;

// 发射
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct WeaponFireNotify
{
    public byte robotid;
}
