/*
 * One entry of ServerBaseSync.robotsBaseSyncData. Pack = 1 keeps the fields unpadded, so fixHp
 * starts directly after the one-byte type.
 */
using System.Runtime.InteropServices;

// 一台机器人的基础数据（ServerBaseSync）
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct RobotBaseSyncData
{
    public byte type;
    public int fixHp;
    public float fixSmallHeatEnergy;
    public float fixBigHeatEnergy;
    public float fixSmallSpeed;
    public float fixBigSpeed;
    public float fixPower;
    public byte level;
    public float fixExpUpgradeNeed;
    public int curRebornCD;
}
