using System.Runtime.InteropServices;

// 补给站请求：为 robotid 释放 bulletsNum 发子弹
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct SupplyControl_FreedBullets
{
    public byte robotid;
    public byte supplyId;
    public int bulletsNum;
}
