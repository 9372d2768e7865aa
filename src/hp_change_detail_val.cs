/*
 * Forty bytes of packed 32-bit counters, with all first and then one counter for each cause.
 */
using System.Runtime.InteropServices;

// 扣血细节（按原因累计的扣血值）
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct hp_change_detail_val
{
    public int all;
    public int byattack;
    public int byoverpower;
    public int byoverheat;
    public int byoverspeed;
    public int bymoduleoffline;
    public int bypunish;
    public int bykill;
    public int bycrash;
    public int bywifioffline;
}
