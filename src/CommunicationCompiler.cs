using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


/// <summary>
/// 0xA5 frames of the student PC link. Frame layout:
/// byte 0 is 0xA5, bytes 1-2 the data length (little-endian), byte 3 a sequence number, byte 4
/// the CRC8 of bytes 0-3; bytes 5-6 the command id, then the data (a CommunicationByteData),
/// then the CRC16 of everything before it, low byte first. A frame is 9 bytes plus the data.
/// </summary>
public class CommunicationCompiler
{
    public const byte SOF = 0xA5;
    public const int HeaderSize = 5;
    public const ushort CommunicationCmdID = 0x0301;

    private static byte m_seq = 0;

    /// <summary>
    /// The frame that carries proto (a CommunicationByteData).
    /// </summary>
    public static byte[] Encoder_A5(object proto)
    {
        byte[] data = ProtoManager.StructToBytes(proto);
        byte[] buff = new byte[HeaderSize + 2 + data.Length + 2];

        buff[0] = SOF;
        buff[1] = (byte)(data.Length & 0xFF);
        buff[2] = (byte)((data.Length >> 8) & 0xFF);
        buff[3] = m_seq++;
        buff[4] = CRCCheck_VideoSerialPort.GetCRC8(buff, 4);
        buff[5] = (byte)(CommunicationCmdID & 0xFF);
        buff[6] = (byte)((CommunicationCmdID >> 8) & 0xFF);
        Array.Copy(data, 0, buff, HeaderSize + 2, data.Length);

        int crcPos = buff.Length - 2;
        ushort crc16 = CRCCheck_VideoSerialPort.GetCRC16(buff, crcPos);
        buff[crcPos] = (byte)(crc16 & 0xFF);
        buff[crcPos + 1] = (byte)((crc16 >> 8) & 0xFF);
        return buff;
    }

    /// <summary>
    /// Every good frame in the first length bytes of buffer, as CommunicationByteData. Bytes
    /// before a 0xA5 whose header CRC8 holds are skipped; a frame that fails CRC16 or runs past
    /// length is dropped. Data shorter than CommunicationByteData is zero padded.
    /// </summary>
    public static List<CommunicationByteData> Decoder_A5(byte[] buffer, int length)
    {
        List<CommunicationByteData> result = new List<CommunicationByteData>();
        int structSize = Marshal.SizeOf(typeof(CommunicationByteData));
        int index = 0;

        while (length - index >= HeaderSize + 4)
        {
            if (buffer[index] != SOF || CRCCheck_VideoSerialPort.GetCRC8(buffer, index, 4) != buffer[index + 4])
            {
                index++;
                continue;
            }

            int dataLen = buffer[index + 1] | (buffer[index + 2] << 8);
            int frameLen = HeaderSize + 2 + dataLen + 2;
            if (index + frameLen > length)
            {
                break;
            }

            ushort crc16 = CRCCheck_VideoSerialPort.GetCRC16(buffer, index, frameLen - 2);
            if (buffer[index + frameLen - 2] == (byte)(crc16 & 0xFF) &&
                buffer[index + frameLen - 1] == (byte)((crc16 >> 8) & 0xFF))
            {
                byte[] data = new byte[structSize];
                Array.Copy(buffer, index + HeaderSize + 2, data, 0, Math.Min(dataLen, structSize));
                result.Add((CommunicationByteData)ProtoManager.BytesToStruct(data, 0, typeof(CommunicationByteData)));
            }
            index += frameLen;
        }
        return result;
    }
}
