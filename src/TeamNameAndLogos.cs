/*
 * Packed team message, read or written field by field with no padding.
 */
using System.Runtime.InteropServices;

// 队伍信息：回合、7局记录、红蓝两队（UTF-8 文本，NUL 补齐）
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct TeamNameAndLogos
{
    public byte totalRound;
    public byte currentRound;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
    public byte[] records;
    /// <summary>
    /// Begins at byte offset 9, after the two round bytes and the seven record bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public TeamInfo[] teamsInfo;
}
