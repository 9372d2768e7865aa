/*
 * Status flags of one robot. By default each bool field marshals as a four-byte Win32 BOOL, so
 * deathSubState is the only one-byte field.
 */
using System.Runtime.InteropServices;

// 一台机器人的状态（FirstSync）
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct RobotStatusData
{
    public bool connState;
    public bool joinState;
    public bool survivalState;
    public byte deathSubState;
    public bool moduleOnline;
    public bool batteryLow;
    public bool wifiWeak;
    public bool idConflict;
}
