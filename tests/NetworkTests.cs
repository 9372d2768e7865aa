// The network — simulator connect, the robot-gate link both ways, heartbeat logout — on
// loopback (the test plays the server on 127.0.0.1:15863), then the rules of ProtoManager,
// ProtoDef and EventLoop that the links rest on.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    /// <summary>
    /// The test server uses this port for both TCP and UDP.
    /// </summary>
    private const int Port = 15863;

    // Runs frames (GameManager pumps MainLoop) until done, for at most 5 s of real time.
    private static bool FramesUntil(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(5);
        while (!done() && DateTime.Now < end)
        {
            EngineHost.RunFrame(1f / 60);
            Thread.Sleep(5);
        }
        return done();
    }

    private static void Run(float seconds)
    {
        // Advances seconds * 10 frames of 0.1 s each with no real waiting. For example, 1.5 runs
        // 15 frames, which is 1.5 s of scene time.
        for (int i = 0; i < Mathf.RoundToInt(seconds * 10); i++)
        {
            EngineHost.RunFrame(0.1f);
        }
    }

    private static void Load(string scene, string prefab)
    {
        EngineHost.Reset();
        EngineHost.Scenes[scene] = new[] { prefab };
        EngineHost.LoadScene(scene);
        EngineHost.RunFrame(1f / 60);
    }

    // A click, then two frames: what it opens starts (and registers its buttons) a frame later.
    private static void Click(string path)
    {
        EngineHost.Click(EngineHost.FindPath(path));
        EngineHost.RunFrame(1f / 60);
        EngineHost.RunFrame(1f / 60);
    }

    private static string LoginMessage()
    {
        return EngineHost.FindPath("Login/LoginPanel/Message").GetComponent<UILabel>().text;
    }

    private static UdpClient Server()
    {
        UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, Port));
        // A missing datagram makes Receive throw after 5 s instead of hanging the test.
        udp.Client.ReceiveTimeout = 5000;
        return udp;
    }

    // The next datagram of protoId that the server gets, decoded; from is the client's address.
    private static object Receive(UdpClient udp, int protoId, out IPEndPoint from)
    {
        while (true)
        {
            from = null;
            byte[] datagram = udp.Receive(ref from);
            // Every datagram starts with the proto id, little-endian: bytes 0x34 0x12 give 0x1234.
            // Datagrams with another id are skipped.
            if ((datagram[0] | datagram[1] << 8) == protoId)
            {
                return ProtoManager.BytesToStruct(datagram, 2, ProtoDef.GetType(protoId));
            }
        }
    }

    private static void Send(UdpClient udp, IPEndPoint to, int protoId, object proto)
    {
        byte[] data = ProtoManager.StructToBytes(proto);
        // Writes the same layout Receive expects: two id bytes, then the marshalled struct.
        byte[] datagram = new byte[data.Length + 2];
        datagram[0] = (byte)protoId;
        datagram[1] = (byte)(protoId >> 8);
        data.CopyTo(datagram, 2);
        udp.Send(datagram, datagram.Length, to);
    }

    [Fact]
    public void EnterSimulatorConnectsAndSendsTheLoginRequest()
    {
        // The TCP listener lets the simulator connect succeed, and the UDP socket takes the login
        // request that follows.
        TcpListener tcp = new TcpListener(IPAddress.Loopback, Port);
        tcp.Start();
        UdpClient udp = Server();
        // the settings file as an editor saves it, with a final line break
        string config = Path.Combine(Application.streamingAssetsPath, "Config/ServerIP.txt");
        string saved = File.ReadAllText(config);
        // The cached ServerIPConfig instance is cleared so the next access rereads the file with
        // its trailing CRLF. The file is restored in finally.
        File.WriteAllText(config, saved + "\r\n");
        typeof(ServerIPConfig).GetField("m_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        try
        {
            Load("Login", "UI/Login");
            Click("Login/LoginPanel/CurSelection");
            Click("Login/LoginPanel/Picker/Grid/Blue4");
            Click("Login/LoginPanel/BtnLoginSimu");

            Assert.True(FramesUntil(() => LoginMessage() == "Tcp Connect Success"));
            IPEndPoint from;
            LoginReq req = (LoginReq)Receive(udp, ProtoDef.LoginReq, out from);
            // Blue4 is robot 14 on team 2.
            Assert.Equal(14, req.robotId);
            ClientDataManager data = ClientDataManager.Instance;
            Assert.Equal(14, data.ClientUserID);
            Assert.Equal(2, data.ClientTeamID);
            Assert.Equal(1, data.LoginStatus);
        }
        finally
        {
            File.WriteAllText(config, saved);
            tcp.Stop();
            udp.Close();
        }
    }

    [Fact]
    public void EnterSimulatorWithNoServerShowsTheFailure()
    {
        Load("Login", "UI/Login");
        Click("Login/LoginPanel/BtnLoginSimu");
        // With no listener on the port, the connect fails and the panel shows the failure text.
        Assert.True(FramesUntil(() => LoginMessage() == "Tcp Connect Fail"));
    }

    [Fact]
    public void GateLinkCarriesClientAndServerMessages()
    {
        UdpClient udp = Server();
        // Handlers are added through a Notifier, so Clear in finally removes only this test's
        // handler from the shared MainLoop.
        Notifier notifier = new Notifier(ThreadPool.MainLoop);
        try
        {
            ThreadPool.Start();
            SetServerIPEevent ip = new SetServerIPEevent();
            ip.IpAddress = "127.0.0.1";
            ThreadPool.RMRobotGateLoop.PostEvent(ip);

            // client -> server
            ClientVersion version = new ClientVersion();
            version.version = 7;
            UINetManager.Instance.SendProto(ProtoDef.ClientVersionAck, ProtoManager.StructToBytes(version));
            IPEndPoint client;
            // client captures the client's address, which the reply below is sent to.
            Assert.Equal(7, ((ClientVersion)Receive(udp, ProtoDef.ClientVersionAck, out client)).version);

            // server -> a MainLoop handler
            ServerSync sync = new ServerSync();
            sync.leftTime = 42.5f;
            // The array is sized to 16, the length that comes back from unmarshalling in the
            // round-trip test.
            sync.robotsSyncData = new RobotSyncData[16];
            sync.robotsSyncData[12].curhp = 321;
            object received = null;
            notifier.AddEvent(ProtoDef.ServerSyncAck, ev => received = ev.proto);
            Send(udp, client, ProtoDef.ServerSyncAck, sync);

            DateTime end = DateTime.Now.AddSeconds(5);
            // No scene is loaded, so the test pumps MainLoop itself.
            while (received == null && DateTime.Now < end)
            {
                ThreadPool.MainLoop.DispatchEvents();
                Thread.Sleep(5);
            }
            ServerSync got = Assert.IsType<ServerSync>(received);
            Assert.Equal(42.5f, got.leftTime);
            Assert.Equal(321, got.robotsSyncData[12].curhp);
        }
        finally
        {
            notifier.Clear();
            udp.Close();
        }
    }

    [Fact]
    public void HeartbeatLogsOutAfterTwoSecondsWithoutSync()
    {
        Load("ClientUI", "UI/ClientUI");
        ClientDataManager data = ClientDataManager.Instance;
        // Logs in as robot 3, whose sync data is at index 2.
        LoginManager.Instance.Login(3, 1);

        Run(1.5f);
        ServerSync sync = new ServerSync();
        sync.robotsSyncData = new RobotSyncData[16];
        sync.robotsSyncData[2].curhp = 150;
        RecvProtoEvent ev = new RecvProtoEvent(ProtoDef.ServerSyncAck);
        ev.proto = sync;
        ThreadPool.MainLoop.PostEvent(ev);
        // Three seconds have passed since login but only 1.5 s since the sync, so the client stays
        // logged in.
        Run(1.5f);
        Assert.Equal(1, data.LoginStatus);
        Assert.Equal(150, data.rdata.curHP);

        // Now 2.5 s have passed without a sync, past the 2 s limit, so the client logs out and
        // every robot's HP is zeroed.
        Run(1f);
        Assert.Equal(0, data.LoginStatus);
        Assert.All(data.robotsData, r => Assert.Equal(0, r.curHP));
    }

    [Fact]
    public void ProtoManagerMarshalsPackedLittleEndianAndZeroFillsShortData()
    {
        SupplyControl_FreedBullets req = new SupplyControl_FreedBullets();
        req.robotid = 3;
        req.supplyId = 1;
        req.bulletsNum = 200;
        // robotid and supplyId take one byte each and bulletsNum four, with no padding: 200 is
        // stored as 200, 0, 0, 0.
        Assert.Equal(new byte[] { 3, 1, 200, 0, 0, 0 }, ProtoManager.StructToBytes(req));
        Assert.Equal(new byte[] { 0x34, 0x12 }, ProtoManager.StructToBytes((ushort)0x1234));

        // From an offset; bytes missing at the end read as 0.
        req = (SupplyControl_FreedBullets)ProtoManager.BytesToStruct(new byte[] { 9, 9, 4, 2, 1, 1 }, 2, typeof(SupplyControl_FreedBullets));
        Assert.Equal(4, req.robotid);
        Assert.Equal(2, req.supplyId);
        Assert.Equal(0x0101, req.bulletsNum);
    }

    [Fact]
    public void NestedArraysRoundTrip()
    {
        ServerSync sync = new ServerSync();
        sync.robotsSyncData = new RobotSyncData[16];
        sync.robotsSyncData[15].curhp = -5;
        sync.robotsSyncData[15].strike9 = true;
        sync.robotsSyncData[15].buffSlot.buffArray = new BuffItem[8];
        sync.robotsSyncData[15].buffSlot.buffArray[7].buffId = 0x14;

        ServerSync back = (ServerSync)ProtoManager.BytesToStruct(ProtoManager.StructToBytes(sync), 0, typeof(ServerSync));
        Assert.Equal(16, back.robotsSyncData.Length);
        Assert.Equal(-5, back.robotsSyncData[15].curhp);
        Assert.True(back.robotsSyncData[15].strike9);
        Assert.Equal(0x14, back.robotsSyncData[15].buffSlot.buffArray[7].buffId);
        // The arrays come back at full length even in elements the test never filled.
        Assert.Equal(8, back.robotsSyncData[0].buffSlot.buffArray.Length);
    }

    [Fact]
    public void EveryProtocolIdHasAStructThatMarshals()
    {
        int count = 0;
        // Every id from 1 to 499 that has a type must marshal a default instance to exactly its
        // SizeOf bytes and round-trip byte for byte.
        for (int id = 1; id < 500; id++)
        {
            Type t = ProtoDef.GetType(id);
            if (t == null)
            {
                continue;
            }
            count++;
            byte[] bytes = ProtoManager.StructToBytes(Activator.CreateInstance(t));
            Assert.Equal(Marshal.SizeOf(t), bytes.Length);
            Assert.Equal(bytes, ProtoManager.StructToBytes(ProtoManager.BytesToStruct(bytes, 0, t)));
        }
        Assert.True(count >= 30);
        Assert.Null(ProtoDef.GetType(1000));
        Assert.Equal(typeof(ServerSync), ProtoDef.GetType(ProtoDef.ServerSyncAck));
    }

    [Fact]
    public void EventLoopDispatchesInOrderPastAFailingHandler()
    {
        EventLoop loop = new EventLoop();
        string calls = string.Empty;
        loop.AddEvent(5, ev => calls += "a");
        // The throwing handler does not stop the handlers after it.
        loop.AddEvent(5, ev => { throw new InvalidOperationException("handler fails"); });
        loop.AddEvent<BaseEvent>(5, ev => calls += "b" + ev.id);
        loop.AddEvent(6, ev => calls += "x");

        // Posting from another thread only queues the event. Nothing runs until DispatchEvents on
        // this thread, which then calls handlers in the order they were added.
        Thread poster = new Thread(() => loop.PostEvent(new RecvProtoEvent(5)));
        poster.Start();
        poster.Join();
        Assert.Equal(string.Empty, calls);
        loop.DispatchEvents();
        Assert.Equal("ab5", calls);
        // The queue is empty after dispatch.
        Assert.Null(loop.GetEvent());

        // Id 7 has no handlers, so sending it changes nothing.
        loop.SendEvent(new BaseEvent(7));
        Assert.Equal("ab5", calls);
    }

    [Fact]
    public void NotifierClearRemovesOnlyItsHandlers()
    {
        EventLoop loop = new EventLoop();
        int own = 0;
        int other = 0;
        Notifier notifier = new Notifier(loop);
        notifier.AddEvent(1102, new Action<SimulatorServerConnectionResult>(ev => own += ev.result));
        loop.AddEvent(1102, new Action<SimulatorServerConnectionResult>(ev => other += ev.result));

        loop.SendEvent(new SimulatorServerConnectionResult(1));
        notifier.Clear();
        // After Clear only the loop's own handler runs: own stays at 1 and other reaches 2.
        loop.SendEvent(new SimulatorServerConnectionResult(1));
        Assert.Equal(1, own);
        Assert.Equal(2, other);
    }
}
