using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// The robot-gate link: UDP to the server at port 15863. A datagram is the proto id as a
/// little-endian ushort followed by the struct's bytes. Sends what UINetManager posts, and posts
/// every received datagram to MainLoop as a RecvProtoEvent. Event 1000 ends the thread.
/// </summary>
public class RobotGateThread : WorkerThread
{
    private const int ServerPort = 15863;

    private UdpClient m_udp;
    private IPEndPoint m_server;

    public RobotGateThread(EventLoop loop) : base(loop)
    {
    }

    protected override void WorkerProc()
    {
        m_udp = new UdpClient(0);
        m_loop.AddEvent(1100, new Action<SetServerIPEevent>(OnSetServerIP));
        m_loop.AddEvent(1101, new Action<SendRobotGateProtoEvent>(OnSendProto));

        while (true)
        {
            try
            {
                BaseEvent ev = m_loop.GetEvent();
                if (ev == null)
                {
                    // Idle: read what has arrived, else sleep 2 ms.
                    if (m_udp.Available > 0)
                    {
                        OnDataReceive();
                    }
                    else
                    {
                        Thread.Sleep(2);
                    }
                }
                else if (ev.id == 1000)
                {
                    break;
                }
                else
                {
                    m_loop.SendEvent(ev);
                }
            }
            catch (Exception e)
            {
                // A bad datagram or a failed send must not end the link.
                Debug.Log(e.Message);
            }
        }

        m_udp.Close();
        Debug.Log("RobotGateThread Exit");
    }

    private void OnSetServerIP(SetServerIPEevent ev)
    {
        m_server = new IPEndPoint(IPAddress.Parse(ev.IpAddress), ServerPort);
    }

    private void OnSendProto(SendRobotGateProtoEvent ev)
    {
        // Nothing can be sent before the server's address is known.
        if (m_server == null)
        {
            Debug.LogWarning("RobotGate: no server address, proto " + ev.proto_id + " dropped");
            return;
        }
        byte[] datagram = new byte[2 + ev.data.Length];
        datagram[0] = (byte)(ev.proto_id & 0xff);
        datagram[1] = (byte)((ev.proto_id >> 8) & 0xff);
        Array.Copy(ev.data, 0, datagram, 2, ev.data.Length);
        m_udp.Send(datagram, datagram.Length, m_server);
    }

    private void OnDataReceive()
    {
        IPEndPoint from = null;
        byte[] datagram = m_udp.Receive(ref from);
        if (datagram.Length < 2)
        {
            return;
        }
        int protoId = datagram[0] | (datagram[1] << 8);

        // An id with no known struct is posted with a null proto.
        Type t = ProtoDef.GetType(protoId);
        RecvProtoEvent ev = new RecvProtoEvent(protoId);
        ev.proto = t == null ? null : ProtoManager.BytesToStruct(datagram, 2, t);
        ThreadPool.MainLoop.PostEvent(ev);
    }
}
