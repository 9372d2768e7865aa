/*
 * Packed two bytes; for example, baseid 18 with defenceType 50 means blue base, 50 percent.
 */
using System.Runtime.InteropServices;

// 基地防御解除：baseid 8 红方、18 蓝方；defenceType 100 为无敌，否则为防御百分比
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BaseDefenceNotify
{
    public byte baseid;
    public byte defenceType;
}
