using System;
using System.Runtime.InteropServices;


/// <summary>
/// Command type byte of a video frame: Cmd_Type in bits 0-4, Cmd_Ack in bits 5-6,
/// Encrypt_Type in bit 7.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct T_V1_CMD_TYPE
{
	private byte m_value;

	public byte Cmd_Type
	{
		get { return (byte)(m_value & 0x1F); }
		set { m_value = (byte)((m_value & 0xE0) | (value & 0x1F)); }
	}

	public byte Cmd_Ack
	{
		get { return (byte)((m_value >> 5) & 0x03); }
		set { m_value = (byte)((m_value & 0x9F) | ((value & 0x03) << 5)); }
	}

	public byte Encrypt_Type
	{
		get { return (byte)(m_value >> 7); }
		set { m_value = (byte)((m_value & 0x7F) | ((value & 0x01) << 7)); }
	}
}
