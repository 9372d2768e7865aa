// Stand-in for the video transmitter on its serial link (a USB serial port COM<n> at 921600
// baud): opens a pseudo-terminal, links ./COM<n> to its slave side (the DeviceInfo stand-in
// reports the port while that link exists, and SerialPort opens the link), and speaks the 0x55
// frames of VideoSerialPortThread (T_V1_HEADER, CRC8, CRC16 from the project's own classes).
//   send <ProtoName> <json>              sends one frame carrying that message (fields not
//                                        given are zero; CommunicationByteData messages take
//                                        the json of the studentpc role, others
//                                        the json of the server role)
//   sendbad crc8|crc16 <ProtoName> <json> the same frame with that checksum broken
//   unplug / plug                        removes / makes the ./COM<n> link
//   quit
// Every frame received is printed as `recv cmd <id> seq <n> len <bytes>`, followed by the
// message name and json when the command id maps to a message.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

public static class VideoRole
{
    private const int O_RDWR = 2;
    private const int O_NOCTTY = 0x100;

    [DllImport("libc", SetLastError = true)]
    private static extern int posix_openpt(int flags);
    [DllImport("libc", SetLastError = true)]
    private static extern int grantpt(int fd);
    [DllImport("libc", SetLastError = true)]
    private static extern int unlockpt(int fd);
    [DllImport("libc", SetLastError = true)]
    private static extern IntPtr ptsname(int fd);
    [DllImport("libc", SetLastError = true)]
    private static extern int open(string path, int flags);
    [DllImport("libc", SetLastError = true)]
    private static extern int tcgetattr(int fd, byte[] termios);
    [DllImport("libc", SetLastError = true)]
    private static extern void cfmakeraw(byte[] termios);
    [DllImport("libc", SetLastError = true)]
    private static extern int tcsetattr(int fd, int action, byte[] termios);
    [DllImport("libc", SetLastError = true)]
    private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
    [DllImport("libc", SetLastError = true)]
    private static extern IntPtr write(int fd, byte[] buf, IntPtr count);

    private static object m_writeLock = new object();
    private static ushort m_seq = 0;

    public static void Run(string[] args)
    {
        int n = 0;
        foreach (string arg in args)
        {
            if (int.TryParse(arg, out n))
            {
                break;
            }
        }
        if (n < 1 || n > 99)
        {
            Console.WriteLine("usage: video <n>   (n = 1..99, the port is ./COM<n>)");
            return;
        }
        string link = Path.Combine(Directory.GetCurrentDirectory(), "COM" + n);

        int master = posix_openpt(O_RDWR | O_NOCTTY);
        if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
        {
            Console.WriteLine("video: no pseudo-terminal (errno " + Marshal.GetLastWin32Error() + ")");
            return;
        }
        string slave = Marshal.PtrToStringAnsi(ptsname(master));
        // The slave stays open here too: raw from the start (no echo, no line editing), and the
        // master keeps working while the client has the port closed.
        int slaveFd = open(slave, O_RDWR | O_NOCTTY);
        byte[] termios = new byte[256];
        tcgetattr(slaveFd, termios);
        cfmakeraw(termios);
        tcsetattr(slaveFd, 0, termios);

        Plug(link, slave);

        Thread reader = new Thread(() => ReadFrames(master));
        reader.IsBackground = true;
        reader.Start();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "quit")
            {
                break;
            }
            string[] parts = line.Split(new char[] { ' ' }, 2);
            try
            {
                if (parts[0] == "send" && parts.Length == 2)
                {
                    SendMessage(master, parts[1], null);
                }
                else if (parts[0] == "sendbad" && parts.Length == 2)
                {
                    string[] rest = parts[1].Split(new char[] { ' ' }, 2);
                    SendMessage(master, rest[1], rest[0]);
                }
                else if (parts[0] == "unplug")
                {
                    File.Delete(link);
                    Console.WriteLine("unplugged " + link);
                }
                else if (parts[0] == "plug")
                {
                    Plug(link, slave);
                }
                else if (parts[0].Length > 0)
                {
                    Console.WriteLine("commands: send <ProtoName> <json> | sendbad crc8|crc16 <ProtoName> <json> | unplug | plug | quit");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("error: " + ex.Message);
            }
        }
        File.Delete(link);
    }

    private static void Plug(string link, string slave)
    {
        File.Delete(link);
        File.CreateSymbolicLink(link, slave);
        Console.WriteLine("video: " + link + " -> " + slave);
    }

    /// <summary>
    /// "<ProtoName> <json>": the message in one frame with the video command id of the message,
    /// broken = "crc8" or "crc16" spoils that checksum.
    /// </summary>
    private static void SendMessage(int master, string text, string broken)
    {
        string[] parts = text.Split(new char[] { ' ' }, 2);
        int protoId;
        if (!ProtoJson.TryGetId(parts[0], out protoId))
        {
            throw new Exception("no message " + parts[0]);
        }
        int cmdId = Video2019ProtoIDConvertor.GetVideoCmdID(protoId);
        if (cmdId == 0)
        {
            throw new Exception(parts[0] + " is not carried by the video link");
        }
        string json = parts.Length > 1 ? parts[1] : "{}";
        Type type = ProtoDef.GetType(protoId);
        object proto;
        if (type == typeof(CommunicationByteData))
        {
            proto = StudentPcRole.ParseByteData(json);
        }
        else
        {
            proto = ProtoJson.FromJson(json, type);
        }
        byte[] frame = BuildFrame((ushort)cmdId, ProtoManager.StructToBytes(proto));
        if (broken == "crc8")
        {
            frame[3] ^= 0xFF;
        }
        else if (broken == "crc16")
        {
            frame[frame.Length - 1] ^= 0xFF;
        }
        lock (m_writeLock)
        {
            write(master, frame, (IntPtr)frame.Length);
        }
        Console.WriteLine("sent " + parts[0] + " cmd " + cmdId + " (" + frame.Length + " bytes" + (broken != null ? ", bad " + broken : "") + ")");
    }

    /// <summary>
    /// A frame from the transmitter (module 14) to the client (module 10), command set 9.
    /// </summary>
    public static byte[] BuildFrame(ushort cmdId, byte[] data)
    {
        int headerSize = Marshal.SizeOf(typeof(T_V1_HEADER));
        byte[] frame = new byte[headerSize + data.Length + 2];
        T_V1_HEADER header = new T_V1_HEADER();
        header.sof.flag = 0x55;
        header.sof.v1.Length = (ushort)frame.Length;
        header.sof.v1.Version = 1;
        header.sender.Moudle_Type = 14;
        header.receiver.Moudle_Type = 10;
        header.receiver.Moudle_Id = 0x04;
        header.seqnum = m_seq++;
        header.cmd_set_id.Cmd_Set = 9;
        header.cmd_set_id.Cmd_Id = cmdId;
        byte[] sof = ProtoManager.StructToBytes(header.sof);
        header.crc8 = CRCCheck_VideoSerialPort.GetCRC8(sof, sof.Length);
        Array.Copy(ProtoManager.StructToBytes(header), frame, headerSize);
        Array.Copy(data, 0, frame, headerSize, data.Length);
        ushort crc16 = CRCCheck_VideoSerialPort.GetCRC16(frame, frame.Length - 2);
        frame[frame.Length - 2] = (byte)(crc16 & 0xFF);
        frame[frame.Length - 1] = (byte)(crc16 >> 8);
        return frame;
    }

    /// <summary>
    /// Reads the master side and prints each frame whose CRC8 and CRC16 hold; bytes before a
    /// good header are skipped.
    /// </summary>
    private static void ReadFrames(int master)
    {
        int headerSize = Marshal.SizeOf(typeof(T_V1_HEADER));
        byte[] cache = new byte[8192];
        byte[] buffer = new byte[1024];
        int len = 0;
        while (true)
        {
            int got = (int)read(master, buffer, (IntPtr)buffer.Length);
            if (got <= 0)
            {
                Thread.Sleep(10);
                continue;
            }
            if (len + got > cache.Length)
            {
                len = 0;
            }
            Array.Copy(buffer, 0, cache, len, got);
            len += got;

            int index = 0;
            while (len - index >= headerSize + 2)
            {
                if (cache[index] != 0x55 || CRCCheck_VideoSerialPort.GetCRC8(cache, index, 3) != cache[index + 3])
                {
                    index++;
                    continue;
                }
                T_V1_HEADER header = (T_V1_HEADER)ProtoManager.BytesToStruct(cache, index, typeof(T_V1_HEADER));
                int frameLen = header.sof.v1.Length;
                if (frameLen < headerSize + 2)
                {
                    index++;
                    continue;
                }
                if (len - index < frameLen)
                {
                    break;
                }
                ushort crc16 = CRCCheck_VideoSerialPort.GetCRC16(cache, index, frameLen - 2);
                if (cache[index + frameLen - 2] == (byte)(crc16 & 0xFF) && cache[index + frameLen - 1] == (byte)(crc16 >> 8))
                {
                    PrintFrame(header, cache, index + headerSize, frameLen - headerSize - 2);
                }
                index += frameLen;
            }
            Array.Copy(cache, index, cache, 0, len - index);
            len -= index;
        }
    }

    private static void PrintFrame(T_V1_HEADER header, byte[] cache, int offset, int dataLen)
    {
        string text = "recv cmd " + header.cmd_set_id.Cmd_Id + " seq " + header.seqnum + " len " + header.sof.v1.Length;
        if (header.cmd_set_id.Cmd_Id == Video2019ProtoIDConvertor.KeepAliveCmdID)
        {
            text += " (keep-alive)";
        }
        int protoId = Video2019ProtoIDConvertor.GetProtoDefCmdID(header.cmd_set_id.Cmd_Id);
        Type type = protoId != 0 ? ProtoDef.GetType(protoId) : null;
        if (type != null && dataLen >= Marshal.SizeOf(type))
        {
            object proto = ProtoManager.BytesToStruct(cache, offset, type);
            text += " " + ProtoJson.Name(protoId) + " " + (type == typeof(CommunicationByteData)
                ? StudentPcRole.Describe((CommunicationByteData)proto)
                : ProtoJson.ToJson(proto));
        }
        Console.WriteLine(text);
    }
}
