using System.Runtime.InteropServices;

// 扣血细节百分比（RobotUIData）
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct hp_change_detail_pct
{
}
