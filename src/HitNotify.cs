using System.Runtime.InteropServices;

// 装甲被击打：robotId 的 armorNumber 号装甲
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct HitNotify
{
    public byte robotId;
    public byte armorNumber;
}
