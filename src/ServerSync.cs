/*
 * Payload of ProtoDef.ServerSyncAck (20). Its size is four bytes for leftTime plus sixteen times
 * the size of RobotSyncData.
 */
using System.Runtime.InteropServices;

// 全量同步：剩余时间与16台机器人的实时数据（下标0..7红方1..8，8..15蓝方11..18）
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ServerSync
{
    public float leftTime;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public RobotSyncData[] robotsSyncData;
}
