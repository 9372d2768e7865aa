using System.Runtime.InteropServices;

// 机器人下行数据（DataManager.RobotData）
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct robot_data_sync
{
}
