// Stand-in for the referee / simulator server, on 127.0.0.1:
//   - accepts the client's simulator TCP link on port 15863;
//   - speaks the robot-gate UDP link on port 15863: a datagram is the ProtoDef id (ushort,
//     little-endian) then the struct's bytes (the project's ProtoDef and ProtoManager);
//   - reads `send <ProtoName> [<json>]` lines from standard input (ProtoName is a ProtoDef name or a
//     struct name; fields not given are zero) and sends that message to the client, the address
//     the last client datagram came from;
//   - prints each message the client sends as `recv <ProtoName> <json>`;
//   - once given a ServerSync, sends it again every 0.5 s, as a server syncs continuously.
// `quit` or the end of input stops it.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class ServerRole
{
    public const int Port = 15863;

    private static UdpClient m_udp;
    private static IPEndPoint m_client;
    private static byte[] m_lastSync;
    private static object m_lock = new object();

    public static void Run(string[] args)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, Port);
        listener.Start();
        m_udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, Port));
        Console.WriteLine("server: listening on 127.0.0.1:" + Port + " (tcp and udp)");

        StartThread(() => AcceptLoop(listener));
        StartThread(ReceiveLoop);
        StartThread(SyncLoop);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "quit")
            {
                break;
            }
            if (line.Length == 0)
            {
                continue;
            }
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        listener.Stop();
        m_udp.Close();
    }

    private static void Command(string line)
    {
        string[] parts = line.Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts[0] != "send" || parts.Length < 2)
        {
            Console.WriteLine("usage: send <ProtoName> [<json>] | quit");
            return;
        }
        int id;
        if (!ProtoJson.TryGetId(parts[1], out id))
        {
            Console.WriteLine("error: unknown proto " + parts[1]);
            return;
        }
        object proto = ProtoJson.FromJson(parts.Length > 2 ? parts[2] : "{}", ProtoDef.GetType(id));
        byte[] datagram = Datagram(id, ProtoManager.StructToBytes(proto));

        lock (m_lock)
        {
            if (id == ProtoDef.ServerSyncAck)
            {
                m_lastSync = datagram;
            }
            if (m_client == null)
            {
                Console.WriteLine("no client yet: " + ProtoJson.Name(id) + " not sent");
                return;
            }
            m_udp.Send(datagram, datagram.Length, m_client);
        }
        Console.WriteLine("sent " + ProtoJson.Name(id));
    }

    private static byte[] Datagram(int id, byte[] data)
    {
        byte[] datagram = new byte[2 + data.Length];
        datagram[0] = (byte)(id & 0xff);
        datagram[1] = (byte)((id >> 8) & 0xff);
        Array.Copy(data, 0, datagram, 2, data.Length);
        return datagram;
    }

    private static void ReceiveLoop()
    {
        while (true)
        {
            IPEndPoint from = null;
            byte[] datagram;
            try
            {
                datagram = m_udp.Receive(ref from);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (SocketException)
            {
                continue;
            }
            lock (m_lock)
            {
                m_client = from;
            }
            if (datagram.Length < 2)
            {
                continue;
            }
            int id = datagram[0] | (datagram[1] << 8);
            Type t = ProtoDef.GetType(id);
            string json = t == null ? "null" : ProtoJson.ToJson(ProtoManager.BytesToStruct(datagram, 2, t));
            Console.WriteLine("recv " + ProtoJson.Name(id) + " " + json);
        }
    }

    private static void SyncLoop()
    {
        while (true)
        {
            Thread.Sleep(500);
            lock (m_lock)
            {
                if (m_lastSync != null && m_client != null)
                {
                    m_udp.Send(m_lastSync, m_lastSync.Length, m_client);
                }
            }
        }
    }

    // The simulator link: accepted and held open; what the client sends on it is read and dropped.
    private static void AcceptLoop(TcpListener listener)
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = listener.AcceptTcpClient();
            }
            catch (SocketException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            Console.WriteLine("tcp connected " + client.Client.RemoteEndPoint);
            StartThread(() => Hold(client));
        }
    }

    private static void Hold(TcpClient client)
    {
        byte[] buffer = new byte[1024];
        try
        {
            while (client.GetStream().Read(buffer, 0, buffer.Length) > 0)
            {
            }
        }
        catch (Exception)
        {
        }
        Console.WriteLine("tcp closed");
        client.Close();
    }

    private static void StartThread(ThreadStart proc)
    {
        Thread thread = new Thread(proc);
        thread.IsBackground = true;
        thread.Start();
    }
}
