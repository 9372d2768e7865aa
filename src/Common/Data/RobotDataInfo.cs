using System.Runtime.InteropServices;

namespace Common.Data
{
    /// <summary>
    /// One robot's end-of-match record inside ResultDataInfo, indexed by robot id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RobotDataInfo
    {
        [MarshalAs(UnmanagedType.U1)]
        public bool isConnected;
        public int CurHP;
        public int MaxHP;
    }
}
