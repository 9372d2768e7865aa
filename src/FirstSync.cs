/*
 * Marshals in field order with no padding: battle data, then sixteen RobotStatusData records, and
 * the yaw float last.
 */
using System.Runtime.InteropServices;

// 首次同步：比赛进程、16台机器人状态（下标同 ServerSync）、场地偏航
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct FirstSync
{
    public BattleFirstData battleFirstData;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public RobotStatusData[] robotstatus;
    public float courtYawOffset;
}
