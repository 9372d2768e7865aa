using System;
using System.Runtime.InteropServices;


/// <summary>
/// Header of a video transmitter frame, 11 bytes: sof (0x55, length and version), the CRC8 of
/// the three sof bytes, sender, receiver, sequence number, command type and command set/id.
/// The frame's payload follows, then the CRC16 of everything before it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct T_V1_HEADER
{
	public T_V1_SOF sof;
	public byte crc8;
	public T_V1_MODULE sender;
	public T_V1_MODULE receiver;
	public ushort seqnum;
	public T_V1_CMD_TYPE cmd_type;
	public T_V1_CMD_SET_ID cmd_set_id;
}
