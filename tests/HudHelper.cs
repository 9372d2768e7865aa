// Helpers for the HUD tests: a fresh ClientUI logged in as one robot, protocol messages posted to
// MainLoop as the robot-gate link posts them, frames, the widgets, and what the client sends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using UnityEngine;

public static class Hud
{
    public delegate void Edit<T>(int robotId, ref T item);

    // A fresh ClientUI (in Chinese) logged in as robotId, as LoginManager.Login leaves the data hub,
    // with a fresh MainLoop so earlier scenes' handlers are gone.
    public static void Start(int robotId)
    {
        EngineHost.Reset();
        ThreadPool.MainLoop = new EventLoop();
        typeof(ClientDataManager).GetField("m_ins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        LanguageManager.LangChoiceIndex = 0;
        LanguageManager.ReloadLanguage(Path.Combine(Application.streamingAssetsPath, LanguageManager.LanguagePackPath));
        ClientDataManager data = ClientDataManager.Instance;
        data.ClientUserID = robotId;
        data.ClientTeamID = (byte)(robotId < 10 ? 1 : 2);
        data.LoginStatus = 1;
        EngineHost.Scenes["ClientUI"] = new[] { "UI/ClientUI" };
        EngineHost.LoadScene("ClientUI");
        EngineHost.RunFrame(0.02f);
    }

    public static ClientDataManager Data
    {
        get { return ClientDataManager.Instance; }
    }

    // A message as the link decodes it: all zero, arrays allocated.
    public static T Zero<T>()
    {
        return (T)ProtoManager.BytesToStruct(new byte[Marshal.SizeOf(typeof(T))], 0, typeof(T));
    }

    // Posts the message to MainLoop and runs one frame (GameManager dispatches it).
    public static void Post(int protoId, object proto)
    {
        RecvProtoEvent ev = new RecvProtoEvent(protoId);
        ev.proto = proto;
        ThreadPool.MainLoop.PostEvent(ev);
        EngineHost.RunFrame(0.02f);
    }

    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.05f)
        {
            EngineHost.RunFrame(0.05f);
        }
    }

    static void EachRobot<T>(T[] slots, Edit<T> edit)
    {
        for (int i = 0; i < 16; i++)
        {
            edit(i < 8 ? i + 1 : i + 3, ref slots[i]);
        }
    }

    public static void Sync(Edit<RobotSyncData> edit, float leftTime = 100.2f)
    {
        ServerSync s = Zero<ServerSync>();
        s.leftTime = leftTime;
        EachRobot(s.robotsSyncData, edit);
        Post(ProtoDef.ServerSyncAck, s);
    }

    public static void BaseSync(Edit<RobotBaseSyncData> edit)
    {
        ServerBaseSync s = Zero<ServerBaseSync>();
        EachRobot(s.robotsBaseSyncData, edit);
        Post(ProtoDef.ServerBaseSyncAck, s);
    }

    // FirstSync at the given progress with every robot connected, joined and alive.
    public static void FirstSync(int progress)
    {
        FirstSync s = Zero<FirstSync>();
        s.battleFirstData.progress = (byte)progress;
        EachRobot(s.robotstatus, (int id, ref RobotStatusData r) => { r.connState = r.joinState = r.survivalState = r.moduleOnline = true; });
        Post(ProtoDef.FirstSyncAck, s);
    }

    public static void Progress(int progress)
    {
        CurrentProgress p = Zero<CurrentProgress>();
        p.curProgress = (byte)progress;
        Post(ProtoDef.CurGameProgressAck, p);
    }

    // Every component T in the scene, inactive ones included.
    public static List<T> All<T>() where T : Component
    {
        return EngineHost.Roots.SelectMany(r => r.GetComponentsInChildren<T>(true)).ToList();
    }

    public static T One<T>() where T : Component
    {
        return All<T>().Single();
    }

    public static GameObject Find(string path)
    {
        GameObject go = EngineHost.FindPath(path);
        if (go == null)
        {
            throw new Exception("no object " + path);
        }
        return go;
    }

    // Plays the server on 127.0.0.1:15863 while act runs: the robot-gate worker learns the address
    // first, then the next count messages the client sends are decoded, in order (5 s at most).
    public static List<object> Sent(int count, Action act)
    {
        List<object> sent = new List<object>();
        using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 15863)))
        {
            udp.Client.ReceiveTimeout = 5000;
            SetServerIPEevent ip = new SetServerIPEevent();
            ip.IpAddress = "127.0.0.1";
            ThreadPool.RMRobotGateLoop.PostEvent(ip);
            act();
            while (sent.Count < count)
            {
                IPEndPoint from = null;
                byte[] datagram = udp.Receive(ref from);
                sent.Add(ProtoManager.BytesToStruct(datagram, 2, ProtoDef.GetType(datagram[0] | datagram[1] << 8)));
            }
        }
        return sent;
    }

    // The texts in the message widget, oldest first.
    public static List<string> Messages()
    {
        return One<MessageWidget>().grid.GetComponentsInChildren<UILabel>().Select(l => l.text).ToList();
    }
}
