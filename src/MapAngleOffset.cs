/*
 * Packed four-byte yaw float, the same type as ClientDataManager.MapYawOffset.
 */
using System.Runtime.InteropServices;

// 地图偏航角
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MapAngleOffset
{
    public float yawOffset;
}
