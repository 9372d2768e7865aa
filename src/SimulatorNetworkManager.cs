using System;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// The TCP link to the simulator server. The connection is made off the main thread and its result
/// arrives on MainLoop as SimulatorServerConnectionResult (1102).
/// </summary>
public class SimulatorNetworkManager
{
    private static SimulatorNetworkManager m_instance;
    private TcpClient m_client;

    public static SimulatorNetworkManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SimulatorNetworkManager();
            }
            return m_instance;
        }
    }

    public void ConnectSimulatorServer(string ip, int port)
    {
        Thread thread = new Thread(() => Connect(ip, port));
        thread.IsBackground = true;
        thread.Start();
    }

    private void Connect(string ip, int port)
    {
        TcpClient client = new TcpClient();
        try
        {
            client.Connect(ip, port);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            client.Close();
            ThreadPool.MainLoop.PostEvent(new SimulatorServerConnectionResult(0));
            return;
        }

        // A new connection replaces the previous one.
        TcpClient old = Interlocked.Exchange(ref m_client, client);
        if (old != null)
        {
            old.Close();
        }
        ThreadPool.MainLoop.PostEvent(new SimulatorServerConnectionResult(1));
    }
}
