/*
 * Payload of ProtoDef.UpdateSupplyDataSync (42). With Pack = 1 the eight rfid_robotIdArr bytes
 * occupy offsets 3 to 10, which puts usableBullets at offset 11.
 */
using System.Runtime.InteropServices;

// 补给站状态（ProtoDef.UpdateSupplyDataSync），supplyId 32..35
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct SupplyStatusSync
{
    public byte supplyId;
    public byte state;
    public byte connect;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public byte[] rfid_robotIdArr;
    public int usableBullets;
}
