/*
 * Packed progress code (GameProgressType) followed by the pause flag.
 */
using System.Runtime.InteropServices;

// 比赛进程（GameProgressType）与暂停
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CurrentProgress
{
    public byte curProgress;
    public bool isPaused;
}
