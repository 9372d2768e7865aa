/*
 * Payload of ProtoDef.ServerBaseSyncAck (21): sixteen RobotBaseSyncData entries marshalled inline,
 * back to back.
 */
using System.Runtime.InteropServices;

// 机器人基础数据同步（下标同 ServerSync）
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ServerBaseSync
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public RobotBaseSyncData[] robotsBaseSyncData;
}
