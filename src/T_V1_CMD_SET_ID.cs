using System;
using System.Runtime.InteropServices;


/// <summary>
/// Command set byte, then the command id byte (exposed as ushort, as the frame code uses it).
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct T_V1_CMD_SET_ID
{
	public byte Cmd_Set;
	private byte m_cmdId;

	public ushort Cmd_Id
	{
		get { return m_cmdId; }
		set { m_cmdId = (byte)value; }
	}
}
