/*
 * Payload of ProtoDef.RobotUpgradeNotify (37): a robot id with its old and new level.
 */
using System.Runtime.InteropServices;

// 机器人升级
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct RobotUpgradeNotify
{
    public byte robotid_upgrade;
    public byte level_old;
    public byte level_new;
}
