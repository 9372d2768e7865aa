/*
 * Payload of ProtoDef.RobotStatusNotify (33). It has the fields of RobotStatusData with
 * robotUserId in front, and reports a change for a single robot.
 */
using System.Runtime.InteropServices;

// 一台机器人的状态变化，robotUserId 为机器人ID
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct RobotStatusNotify
{
    public byte robotUserId;
    public bool connState;
    public bool joinState;
    public bool survivalState;
    public byte deathSubState;
    public bool moduleOnline;
    public bool batteryLow;
    public bool wifiWeak;
    public bool idConflict;
}
