/*
 * Packed match progress code followed by the pause flag, read at first sync.
 */
using System.Runtime.InteropServices;

// 首次同步中的比赛进程
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BattleFirstData
{
    public byte progress;
    public bool isPaused;
}
