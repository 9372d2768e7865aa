using System;
using System.Runtime.InteropServices;


/// <summary>
/// Sender or receiver of a video frame in one byte: Moudle_Type in the low 5 bits, Moudle_Id in
/// the high 3 bits.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct T_V1_MODULE
{
	private byte m_value;

	public byte Moudle_Type
	{
		get { return (byte)(m_value & 0x1F); }
		set { m_value = (byte)((m_value & 0xE0) | (value & 0x1F)); }
	}

	public byte Moudle_Id
	{
		get { return (byte)(m_value >> 5); }
		set { m_value = (byte)((m_value & 0x1F) | ((value & 0x07) << 5)); }
	}
}
