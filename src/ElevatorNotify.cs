using System.Runtime.InteropServices;

// 升降机启动（无数据）
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ElevatorNotify
{
}
