using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;


/// <summary>
/// The student PC link: listens on UDP 15864, sends each SendStudentPcProtoEvent's frame to the
/// address it last heard from, and posts every good 0xA5 frame it receives to MainLoop as
/// RecvProtoEvent(ProtoDef.StudentPCToClient). Event 1000 ends it.
/// </summary>
public class StudentPCThread : WorkerThread
{
    public const int Port = 15864;

    private Socket m_socket;
    private EndPoint m_remote;
    private byte[] m_buffer = new byte[2048];

    public StudentPCThread(EventLoop loop) : base(loop)
    {

    }

    protected override void WorkerProc()
    {
        Debug.Log(" Student PC Thread Start");
        m_loop.AddEvent(new SendStudentPcProtoEvent().protoid, new Action<SendStudentPcProtoEvent>(OnSendProto));
        try
        {
            m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            m_socket.Bind(new IPEndPoint(IPAddress.Any, Port));
        }
        catch (Exception ex)
        {
            // Another program holds the port: the thread still serves its events and quits.
            Debug.Log("StudentPCThread: " + ex.Message);
            m_socket = null;
        }

        BaseEvent ev = null;
        while (true)
        {
            try
            {
                ev = m_loop.GetEvent();
                if (ev == null)
                {
                    OnDataReceive();
                }
                else
                {
                    if (ev.id == 1000)
                    {
                        break;
                    }
                    m_loop.SendEvent(ev);
                }
            }
            catch
            {
                continue;
            }
        }

        if (m_socket != null)
        {
            m_socket.Close();
            m_socket = null;
        }
        Debug.Log("StudentPCThread Exit");
    }

    /// <summary>
    /// Waits up to 2 ms for a datagram, then decodes it; with no socket it only sleeps.
    /// </summary>
    private void OnDataReceive()
    {
        if (m_socket == null)
        {
            Thread.Sleep(2);
            return;
        }
        if (!m_socket.Poll(2000, SelectMode.SelectRead))
        {
            return;
        }
        EndPoint remote = new IPEndPoint(IPAddress.Any, 0);
        int len = m_socket.ReceiveFrom(m_buffer, ref remote);
        m_remote = remote;

        List<CommunicationByteData> frames = CommunicationCompiler.Decoder_A5(m_buffer, len);
        foreach (CommunicationByteData data in frames)
        {
            RecvProtoEvent recv = new RecvProtoEvent(ProtoDef.StudentPCToClient);
            recv.proto = data;
            ThreadPool.MainLoop.PostEvent(recv);
        }
    }

    /// <summary>
    /// Dropped while no student PC has been heard from.
    /// </summary>
    private void OnSendProto(SendStudentPcProtoEvent ev)
    {
        if (m_socket == null || m_remote == null)
        {
            return;
        }
        m_socket.SendTo(ev.buffer, m_remote);
    }
}
