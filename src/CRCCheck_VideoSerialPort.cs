using System;


/// <summary>
/// Table-driven checksums of the video and student-PC frames. CRC8 is the reflected 0x31
/// polynomial with initial value 0 (CRC-8/MAXIM); CRC16 is the reflected 0x1021 polynomial
/// with initial value 0xFFFF and no final xor (CRC-16/MCRF4XX). Both tables are built once.
/// </summary>
public class CRCCheck_VideoSerialPort
{
	private static byte[] m_crc8Table = BuildCRC8Table();
	private static ushort[] m_crc16Table = BuildCRC16Table();

	private static byte[] BuildCRC8Table()
	{
		byte[] table = new byte[256];
		for (int i = 0; i < 256; i++)
		{
			byte crc = (byte)i;
			for (int bit = 0; bit < 8; bit++)
			{
				if ((crc & 0x01) != 0)
				{
					crc = (byte)((crc >> 1) ^ 0x8C);
				}
				else
				{
					crc = (byte)(crc >> 1);
				}
			}
			table[i] = crc;
		}
		return table;
	}

	private static ushort[] BuildCRC16Table()
	{
		ushort[] table = new ushort[256];
		for (int i = 0; i < 256; i++)
		{
			ushort crc = (ushort)i;
			for (int bit = 0; bit < 8; bit++)
			{
				if ((crc & 0x0001) != 0)
				{
					crc = (ushort)((crc >> 1) ^ 0x8408);
				}
				else
				{
					crc = (ushort)(crc >> 1);
				}
			}
			table[i] = crc;
		}
		return table;
	}

	/// <summary>
	/// CRC8 of the first len bytes of data.
	/// </summary>
	public static byte GetCRC8(byte[] data, int len)
	{
		return GetCRC8(data, 0, len);
	}

	public static byte GetCRC8(byte[] data, int offset, int len)
	{
		byte crc = 0x00;
		for (int i = offset; i < offset + len; i++)
		{
			crc = m_crc8Table[crc ^ data[i]];
		}
		return crc;
	}

	/// <summary>
	/// CRC16 of the first len bytes of data. Frames carry it low byte first.
	/// </summary>
	public static ushort GetCRC16(byte[] data, int len)
	{
		return GetCRC16(data, 0, len);
	}

	public static ushort GetCRC16(byte[] data, int offset, int len)
	{
		ushort crc = 0xFFFF;
		for (int i = offset; i < offset + len; i++)
		{
			crc = (ushort)((crc >> 8) ^ m_crc16Table[(crc ^ data[i]) & 0xFF]);
		}
		return crc;
	}
}
