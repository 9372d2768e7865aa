/*
 * One team entry of TeamNameAndLogos. The byte arrays are fixed buffers of 32 or 64 bytes, so with
 * Pack = 1 score starts at offset 257 (1 + 32 + 32 + 64 + 64 + 64) and the struct is 261 bytes.
 */
using System.Runtime.InteropServices;

// 一支队伍（TeamNameAndLogos）
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct TeamInfo
{
    public byte team_id;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] team_name;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] team_draw;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
    public byte[] emblem;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
    public byte[] college_name;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
    public byte[] college_logo;
    public int score;
}
