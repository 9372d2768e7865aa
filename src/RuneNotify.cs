using System.Runtime.InteropServices;

// 能量机关通知：runeId 22 红方、23 蓝方；state 2 可激活、3 已激活
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct RuneNotify
{
    public byte runeId;
    public byte state;
}
