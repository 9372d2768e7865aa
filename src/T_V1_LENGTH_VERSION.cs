using System;
using System.Runtime.InteropServices;


/// <summary>
/// Two bytes, little-endian: Length (whole frame, header and CRC16 included) in the low 10
/// bits, Version in the high 6 bits.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct T_V1_LENGTH_VERSION
{
	private ushort m_value;

	public ushort Length
	{
		get { return (ushort)(m_value & 0x03FF); }
		set { m_value = (ushort)((m_value & 0xFC00) | (value & 0x03FF)); }
	}

	public byte Version
	{
		get { return (byte)(m_value >> 10); }
		set { m_value = (ushort)((m_value & 0x03FF) | ((value & 0x3F) << 10)); }
	}
}
