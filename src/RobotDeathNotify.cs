/*
 * Payload of ProtoDef.RobotDeathNotify (30), giving the robot that died and its killer by robot
 * id.
 */
using System.Runtime.InteropServices;

// 机器人阵亡，deathReason 同 HpChangeType（12 服务器判罚）
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct RobotDeathNotify
{
    public byte robotid_death;
    public byte robotid_killer;
    public byte deathReason;
    public bool bFirstBlood;
}
