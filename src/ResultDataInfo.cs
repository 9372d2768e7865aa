/*
 * Match result payload of ProtoDef.ResultDataAck. With Pack = 1 the fields sit back to back with
 * no padding, so each ByValArray SizeConst fixes the byte offset of every field after it.
 */
using System.Runtime.InteropServices;
using Common.Data;

// 比赛结算：胜方、结束原因、7局记录、比分与伤害、按机器人ID的20条机器人数据
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ResultDataInfo
{
    public byte winner;
    public int gameOverReasonID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
    public byte[] gameOverReason;
    public byte total_round;
    public int GameID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
    public byte[] records;
    public int ScoreRed;
    public int ScoreBlue;
    public int redHits;
    public int blueHits;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
    public RobotDataInfo[] RobotsInfo;
}
