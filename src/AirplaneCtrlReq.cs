/*
 * Packed two-byte request naming one aerial robot and a control code.
 */
using System.Runtime.InteropServices;

// 空中机器人攻击请求
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct AirplaneCtrlReq
{
    public byte robotid;
    public byte controlCode;
}
