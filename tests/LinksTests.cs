// The student PC link (0xA5 frames, UDP 15864) and the video transmitter link
// (0x55 frames on ./COM5, a pty here) driven through the running client, then the frame, CRC and
// id rules they rest on, and VideoConfig.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class LinksTests
{
    /// <summary>
    /// The libc pseudo-terminal calls: the test keeps the master end, and the client opens the
    /// slave end through the ./COM5 symlink. read and write return a byte count as IntPtr, and read
    /// on the master blocks until bytes arrive.
    /// </summary>
    [DllImport("libc")] static extern int posix_openpt(int flags);
    [DllImport("libc")] static extern int grantpt(int fd);
    [DllImport("libc")] static extern int unlockpt(int fd);
    [DllImport("libc")] static extern IntPtr ptsname(int fd);
    [DllImport("libc")] static extern int close(int fd);
    [DllImport("libc")] static extern IntPtr read(int fd, byte[] buf, IntPtr n);
    [DllImport("libc")] static extern IntPtr write(int fd, byte[] buf, IntPtr n);

    /// <summary>
    /// This is an absolute path in the working directory. Creating the link and deleting it is what
    /// makes the video thread report Connected and Disconnected.
    /// </summary>
    static string ComLink = Path.Combine(Directory.GetCurrentDirectory(), "COM5");
    /// <summary>
    /// Holds the status strings from VideoUpdateSerialPortStatusEvent in arrival order. Plug and
    /// Unplug search this list for their connect and disconnect lines.
    /// </summary>
    List<string> m_status = new List<string>();
    /// <summary>
    /// Holds the payloads of StudentPCToClient events whose header is set. The resync test reads
    /// data1 back out of these.
    /// </summary>
    List<CommunicationByteData> m_videoProtos = new List<CommunicationByteData>();
    /// <summary>
    /// Stays -1 until Plug opens the pty master, and Unplug closes it.
    /// </summary>
    int m_master = -1;

    // Frames (GameManager pumps MainLoop) until done, at most 5 s; scene time runs slowly so the
    // 2 s heartbeat never logs out.
    static bool Until(Func<bool> done, double seconds = 5)
    {
        // The deadline is wall-clock time. Each pass costs at least 5 ms of real time but advances
        // the scene by only 1 ms, so 5 s of waiting runs about 1000 frames, or about 1 s of scene
        // time.
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!done() && DateTime.Now < end)
        {
            EngineHost.RunFrame(0.001f);
            Thread.Sleep(5);
        }
        // The condition is checked once more so that one met on the last frame still counts. A
        // false result means the deadline passed.
        return done();
    }

    static CommunicationByteData Msg(DataPacketType type, int receiver, byte[] body)
    {
        // Fills only the header's dataid and receiverid. senderid stays zero, and the forwarding
        // test expects the client to fill it in.
        Communication head = new Communication { dataid = (ushort)type, receiverid = (ushort)receiver };
        // The buffer has the client's fixed DataSize. The header is marshalled at offset 0 and the
        // body at offset 6, where the other tests read it back, and the rest stays zero. A body
        // longer than DataSize - 6 makes CopyTo throw.
        CommunicationByteData msg = new CommunicationByteData { data = new byte[CommunicationByteData.DataSize] };
        ProtoManager.StructToBytes(head).CopyTo(msg.data, 0);
        body.CopyTo(msg.data, 6);
        return msg;
    }

    /// <summary>
    /// data2 and data3 are fixed at 2 and 3, so the HUD test can check that data2 shows as "2".
    /// mask drives the six indicators checked in the student PC test.
    /// </summary>
    static byte[] Custom(float d1, byte mask) => ProtoManager.StructToBytes(new ClientCustomData { data1 = d1, data2 = 2, data3 = 3, mask = mask });

    /// <summary>
    /// Adds no terminator: the zero-filled rest of the buffer ends the text.
    /// </summary>
    static byte[] Text(string s) => Encoding.UTF8.GetBytes(s);

    static Communication Head(CommunicationByteData msg) => (Communication)ProtoManager.BytesToStruct(msg.data, 0, typeof(Communication));

    // A frame as the transmitter sends it: header, data, CRC16 low byte first.
    static byte[] VideoFrame(ushort cmd, byte[] data)
    {
        T_V1_HEADER h = new T_V1_HEADER();
        h.sof.flag = 0x55;
        // The length counts the whole frame: 11 header bytes, the data and 2 CRC bytes. With no
        // data this gives the 13-byte keep-alive.
        h.sof.v1.Length = (ushort)(13 + data.Length);
        h.cmd_set_id.Cmd_Set = 9;
        h.cmd_set_id.Cmd_Id = cmd;
        // The header CRC8 covers only the first 3 marshalled bytes, the flag byte and the 16-bit
        // length/version field.
        h.crc8 = CRCCheck_VideoSerialPort.GetCRC8(ProtoManager.StructToBytes(h.sof), 3);
        // Two zero placeholder bytes reserve the CRC16 slot, so the CRC can be computed over
        // everything before it.
        byte[] frame = ProtoManager.StructToBytes(h).Concat(data).Concat(new byte[2]).ToArray();
        ushort crc = CRCCheck_VideoSerialPort.GetCRC16(frame, frame.Length - 2);
        frame[frame.Length - 2] = (byte)crc;
        frame[frame.Length - 1] = (byte)(crc >> 8);
        return frame;
    }

    /// <summary>
    /// Command 100 maps to StudentPCToClient. It carries a CustomData message for 0x103, the id of
    /// robot 3's client, marshalled as the whole fixed-size buffer.
    /// </summary>
    static byte[] CustomFrame(float d1) => VideoFrame(100, ProtoManager.StructToBytes(Msg(DataPacketType.CustomData, 0x103, Custom(d1, 0))));

    // ClientUI as robot 3, a pty linked as ./COM5 and opened by the video thread.
    void Plug()
    {
        Hud.Start(3);
        // The handlers are registered before the link exists, so the first Connected status can't
        // be missed.
        ThreadPool.MainLoop.AddEvent<VideoUpdateSerialPortStatusEvent>(1564, e => m_status.Add(e.status));
        ThreadPool.MainLoop.AddEvent(ProtoDef.StudentPCToClient, e => { if (e.header != null) m_videoProtos.Add((CommunicationByteData)e.proto); });
        // grantpt and unlockpt must run on the master before ptsname gives a usable slave path.
        m_master = posix_openpt(2 | 0x100);
        grantpt(m_master);
        unlockpt(m_master);
        string slave = Marshal.PtrToStringAnsi(ptsname(m_master));
        // Clears a link left by an earlier run. File.Delete does nothing when the path is absent.
        File.Delete(ComLink);
        File.CreateSymbolicLink(ComLink, slave);
        // The joined status list becomes the failure message, showing what the video thread
        // reported instead.
        Assert.True(Until(() => m_status.Contains("Connected : COM5")), string.Join("|", m_status));
    }

    void Unplug()
    {
        File.Delete(ComLink);
        // The master stays open until the disconnect has been reported, and is closed only after
        // that.
        Assert.True(Until(() => m_status.Contains("Disconnected : COM5")));
        close(m_master);
    }

    /// <summary>
    /// Runs body between Plug and Unplug, so the link is removed and the master closed even when an
    /// assertion in body fails.
    /// </summary>
    void WithPort(Action body)
    {
        Plug();
        try { body(); }
        finally { Unplug(); }
    }

    void Write(byte[] bytes) => write(m_master, bytes, (IntPtr)bytes.Length);

    [Fact]
    public void VideoThreadOpensCom5AndSendsKeepAlives()
    {
        WithPort(() =>
        {
            List<byte> got = new List<byte>();
            byte[] buf = new byte[256];
            // Reading happens on its own thread because read blocks. Join with a timeout turns a
            // missing keep-alive into a failed assertion instead of a hang.
            Thread reading = new Thread(() =>
            {
                while (got.Count < 13)
                {
                    // A read may return fewer than 13 bytes, so chunks are added up until at least
                    // one whole frame is in.
                    got.AddRange(buf.Take((int)read(m_master, buf, (IntPtr)buf.Length)));
                }
            });
            reading.Start();
            Assert.True(reading.Join(3000));
            byte[] frame = got.Take(13).ToArray();
            T_V1_HEADER h = (T_V1_HEADER)ProtoManager.BytesToStruct(frame, 0, typeof(T_V1_HEADER));
            // A keep-alive is a bare 13-byte frame with command set 9, id 97. 97 maps to no
            // ProtoDef id, as the id test shows.
            Assert.Equal((0x55, 13, 9, 97), ((int)frame[0], (int)h.sof.v1.Length, (int)h.cmd_set_id.Cmd_Set, (int)h.cmd_set_id.Cmd_Id));
            Assert.Equal(CRCCheck_VideoSerialPort.GetCRC8(frame, 3), h.crc8);
            // The CRC16 covers the 11 header bytes and is stored low byte first at bytes 11 and
            // 12.
            ushort crc = CRCCheck_VideoSerialPort.GetCRC16(frame, 11);
            Assert.Equal(new byte[] { (byte)crc, (byte)(crc >> 8) }, frame.Skip(11).ToArray());
        });
    }

    [Fact]
    public void VideoFrameReachesTheHudAsStudentPcData()
    {
        WithPort(() =>
        {
            Write(CustomFrame(4.5f));
            // The frame goes through the video thread and MainLoop into CustomWidget, and 4.5f is
            // shown as "4.5".
            Assert.True(Until(() => Hud.One<CustomWidget>().textCustomData1.text == "4.5"));
            Assert.Equal("2", Hud.One<CustomWidget>().textCustomData2.text);
        });
    }

    [Fact]
    public void VideoFramesResyncDropBadCrcsAndJoinSplitReads()
    {
        WithPort(() =>
        {
            byte[] bad8 = CustomFrame(7);
            // Byte 3 is the header CRC8, so this frame fails its header check.
            bad8[3] ^= 0xFF;
            byte[] bad16 = CustomFrame(8);
            // Only the CRC16 high byte changes here, so the header passes and the whole-frame
            // check fails.
            bad16[bad16.Length - 1] ^= 0xFF;
            byte[] a = CustomFrame(1);
            // A stray 0x55 with two junk bytes comes first and must be skipped. Then come both
            // corrupted frames and the first 20 bytes of a.
            Write(new byte[] { 0x55, 0x01, 0x02 }.Concat(bad8).Concat(bad16).Concat(a.Take(20)).ToArray());
            // The pause sends the tail of a in a later write, so the frame has to be joined from
            // two reads.
            Thread.Sleep(150);
            Write(a.Skip(20).Concat(CustomFrame(2)).ToArray());
            Assert.True(Until(() => m_videoProtos.Count >= 2));
            // Runs another 0.3 s, so a frame wrongly accepted late would be caught by the exact
            // comparison that follows.
            Until(() => false, 0.3);
            // Only a (1) and the last frame (2) may arrive, in that order. data1 is read from
            // offset 6 of each message buffer.
            Assert.Equal(new[] { 1f, 2f }, m_videoProtos.Select(p => ((ClientCustomData)ProtoManager.BytesToStruct(p.data, 6, typeof(ClientCustomData))).data1));
        });
    }

    [Fact]
    public void UnplugClosesThePortAndPluggingAgainReopensIt()
    {
        Plug();
        Unplug();
        // The list is cleared so the second Plug waits for a fresh Connected line instead of
        // matching the first one.
        m_status.Clear();
        Plug();
        Unplug();
    }

    /// <summary>
    /// Waits until a UDP listener is bound on StudentPCThread.Port, so datagrams sent next are not
    /// lost.
    /// </summary>
    static void WaitStudentPcListening() => Assert.True(Until(() => IPGlobalProperties.GetIPGlobalProperties().GetActiveUdpListeners().Any(ep => ep.Port == StudentPCThread.Port)));

    [Fact]
    public void StudentPcDataReachesTheHudAndOtherReceiversGoToTheServer()
    {
        Hud.Start(3);
        WaitStudentPcListening();
        using UdpClient pc = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        using UdpClient server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 15863));
        ThreadPool.RMRobotGateLoop.PostEvent(new SetServerIPEevent { IpAddress = "127.0.0.1" });
        IPEndPoint client = new IPEndPoint(IPAddress.Loopback, StudentPCThread.Port);
        // Each message is encoded as an A5 frame and sent to the client's student PC port, as a
        // student PC would send it.
        Action<CommunicationByteData> send = m => { byte[] f = CommunicationCompiler.Encoder_A5(m); pc.Send(f, f.Length, client); };

        // The mask 0x05 sets bits 0 and 2, so indicators 0 and 2 turn green and the other four do
        // not.
        send(Msg(DataPacketType.CustomData, 0x103, Custom(1.5f, 0x05)));
        // The HUD shows only "hello", the text before the NUL byte.
        send(Msg(DataPacketType.TextData, 0x103, Text("hello\0junk")));
        Assert.True(Until(() => Hud.Messages().Contains("hello")));
        CustomWidget w = Hud.One<CustomWidget>();
        Assert.Equal("1.5", w.textCustomData1.text);
        // The green sprite name is taken from greenPre, so the check compares against the name the
        // widget itself uses.
        string green = w.greenPre.GetComponent<UISprite>().spriteName;
        Assert.Equal(new[] { true, false, true, false, false, false },
            w.customDataGrid.GetComponentsInChildren<UISprite>().Select(s => s.spriteName == green));

        // the next ClientToServer datagram the server gets, within the time given
        Func<double, byte[]> forwarded = seconds =>
        {
            byte[] d = null;
            IPEndPoint from = null;
            // Receive runs only when data is waiting, so it never blocks. A datagram whose first
            // byte isn't ClientToServer is dropped, and polling goes on.
            Until(() => server.Available > 0 && (d = server.Receive(ref from))[0] == ProtoDef.ClientToServer, seconds);
            // d holds the last datagram read, so it is checked again: a null result means no
            // forward arrived in time.
            return d != null && d[0] == ProtoDef.ClientToServer ? d : null;
        };
        // Neither 0x104 nor 0, the Server id, is this HUD's 0x103, so both go on to the server.
        foreach (int receiver in new[] { 0x104, 0 })
        {
            send(Msg(DataPacketType.TextData, receiver, Text("fwd")));
            // Offset 2 skips the proto id. senderid arrives as 0x103 even though Msg left it zero.
            Communication head = (Communication)ProtoManager.BytesToStruct(forwarded(5), 2, typeof(Communication));
            Assert.Equal((0x103, receiver), ((int)head.senderid, (int)head.receiverid));
        }

        // With LoginStatus at 0 the same message is no longer forwarded, and nothing arrives
        // within 0.5 s.
        Hud.Data.LoginStatus = 0;
        send(Msg(DataPacketType.TextData, 0x104, Text("fwd")));
        Assert.Null(forwarded(0.5));
    }

    [Fact]
    public void ServerMessagesGoToTheStudentPcOrTheHud()
    {
        Hud.Start(3);
        WaitStudentPcListening();
        using UdpClient pc = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        pc.Client.ReceiveTimeout = 3000;
        // An empty datagram gives the client this socket's address before anything is posted for
        // the student PC.
        pc.Send(new byte[0], 0, new IPEndPoint(IPAddress.Loopback, StudentPCThread.Port));
        Thread.Sleep(100);

        // Receiver 3 is the StudentPC type, so the message comes back to pc as one A5 frame. 0x103
        // below is the robot client type, so that one shows on the HUD.
        Hud.Post(ProtoDef.ServerToClient, Msg(DataPacketType.TextData, 3, Text("to pc")));
        IPEndPoint from = null;
        byte[] frame = pc.Receive(ref from);
        CommunicationByteData got = CommunicationCompiler.Decoder_A5(frame, frame.Length).Single();
        Assert.Equal(3, Head(got).receiverid);
        // Reads 5 bytes from offset 6, the length of "to pc".
        Assert.Equal("to pc", Encoding.UTF8.GetString(got.data, 6, 5));

        Hud.Post(ProtoDef.ServerToClient, Msg(DataPacketType.TextData, 0x103, Text("to hud")));
        Assert.Contains("to hud", Hud.Messages());
    }

    [Fact]
    public void CrcsGiveTheStandardCheckValues()
    {
        // The ASCII digits "123456789" are the usual CRC check input.
        byte[] check = Encoding.ASCII.GetBytes("123456789");
        Assert.Equal(0xA1, CRCCheck_VideoSerialPort.GetCRC8(check, 9));
        Assert.Equal(0x6F91, CRCCheck_VideoSerialPort.GetCRC16(check, 9));
    }

    [Fact]
    public void VideoHeaderIs11PackedBytesWithItsBitfields()
    {
        // The header is 11 bytes with no padding, matching the header length in VideoFrame.
        Assert.Equal(11, Marshal.SizeOf(typeof(T_V1_HEADER)));
        T_V1_HEADER h = new T_V1_HEADER();
        h.sof.flag = 0x55;
        h.sof.v1.Length = 141;
        h.sof.v1.Version = 1;
        h.sender.Moudle_Type = 10;
        h.sender.Moudle_Id = 4;
        h.receiver.Moudle_Type = 14;
        h.seqnum = 0x0201;
        h.cmd_type.Cmd_Ack = 2;
        h.cmd_set_id.Cmd_Set = 9;
        h.cmd_set_id.Cmd_Id = 100;
        // Tracing the bytes: the length field 141 with version 1 is 0x048D, stored as 141 then
        // 0x04, and crc8 is left at 0. Sender type 10 and id 4 give 10 | 4 << 5 = 0x8A. seqnum
        // 0x0201 is stored as 1, 2, and Cmd_Ack 2 lands in the top bits as 0x40.
        Assert.Equal(new byte[] { 0x55, 141, 0x04, 0, 0x8A, 14, 1, 2, 0x40, 9, 100 }, ProtoManager.StructToBytes(h));
    }

    [Fact]
    public void A5FramesCarryTheirCrcsAndBadOnesAreDropped()
    {
        byte[] good = CommunicationCompiler.Encoder_A5(Msg(DataPacketType.TextData, 3, Text("ok")));
        Assert.Equal(9 + CommunicationByteData.DataSize, good.Length);
        // The frame starts with 0xA5, then the data length as a little-endian 16-bit value. The
        // CRC8 in byte 4 covers the four bytes before it.
        Assert.Equal((0xA5, CommunicationByteData.DataSize), ((int)good[0], good[1] | good[2] << 8));
        Assert.Equal(CRCCheck_VideoSerialPort.GetCRC8(good, 4), good[4]);
        byte[] bad8 = (byte[])good.Clone();
        bad8[4] ^= 1;
        byte[] bad16 = (byte[])good.Clone();
        // Byte 20 lies in the body, so only the frame's CRC16 fails.
        bad16[20] ^= 1;
        // The stream holds a stray 0xA5 7, both corrupted frames, one good frame and a 30-byte
        // cut-off copy. Only the single complete good frame may decode.
        byte[] stream = new byte[] { 0xA5, 7 }.Concat(bad8).Concat(bad16).Concat(good).Concat(good.Take(30)).ToArray();
        List<CommunicationByteData> got = CommunicationCompiler.Decoder_A5(stream, stream.Length);
        Assert.Single(got);
        Assert.Equal((ushort)DataPacketType.TextData, Head(got[0]).dataid);
        // 'o' is the first body byte of "ok", at offset 6.
        Assert.Equal((byte)'o', got[0].data[6]);
    }

    [Fact]
    public void CommunicationIdsAndVideoCommandIds()
    {
        Assert.Equal(new[] { Commination.StudentPC, Commination.RobotClient, Commination.Server },
            new[] { 3, 0x103, 0 }.Select(id => (Commination)CommunicationUtility.GetReceiverType(id)));
        // Ids map both ways: 3 becomes 0x103, and 0x111 becomes 0x111 - 0x100 = 17.
        Assert.Equal(new[] { 0x103, 17 }, new[] { 3, 0x111 }.Select(CommunicationUtility.TransformCommunicationID));
        Assert.Equal(100, Video2019ProtoIDConvertor.GetVideoCmdID(ProtoDef.StudentPCToClient));
        Assert.Equal(ProtoDef.StudentPCToClient, Video2019ProtoIDConvertor.GetProtoDefCmdID(100));
        Assert.Equal(0, Video2019ProtoIDConvertor.GetProtoDefCmdID(97));
    }

    [Fact]
    public void VideoConfigPicksTheChannelTableForCountryAndModel()
    {
        // The code-pages provider must be registered before gb2312 can be used on .NET Core.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        // The process id in the name keeps concurrent test runs from sharing the file.
        string csv = Path.Combine(Path.GetTempPath(), "links-video-" + Environment.ProcessId + ".csv");
        VideoConfig config = new VideoConfig();
        Func<string, Dictionary<int, int>> pick = rows =>
        {
            // Each call rewrites the whole file and reloads the same config, so earlier picks
            // leave nothing behind.
            File.WriteAllText(csv, "版本,国家,模式\n" + rows, Encoding.GetEncoding("gb2312"));
            config.LoadConfig(csv);
            config.SetCurrentChannel();
            return config.current_channel;
        };
        Assert.Same(VideoRobotIDChannel.ChinaOffical, pick("1,0,0\n"));
        Assert.Same(VideoRobotIDChannel.ChinaInoffical, pick("1,0,1\n"));
        Assert.Same(VideoRobotIDChannel.JapanOffical, pick("1,1,0\n"));
        // With two data rows and a blank line between them, the result is that of the last row,
        // 1,1,1.
        Assert.Same(VideoRobotIDChannel.JapanInoffical, pick("1,0,0\n\n1,1,1\n"));
        // Robot 1's channel in that table is at 2114.
        Assert.Equal(2114, VideoRobotIDChannel.videoFreq[config.current_channel[1]]);
        // An empty country and a non-numeric model read as 0, and version 2 is kept.
        Assert.Same(VideoRobotIDChannel.ChinaOffical, pick("2,,x\n"));
        Assert.Equal((2, 0, 0), (config.video_version, config.video_country, config.video_game_model));
        // Country 7 gives ChinaOffical even with model 1. Robot 6's channel is at 2453.
        Assert.Same(VideoRobotIDChannel.ChinaOffical, pick("1,7,1\n"));
        Assert.Equal(2453, VideoRobotIDChannel.videoFreq[config.current_channel[6]]);
        File.Delete(csv);
    }
}
