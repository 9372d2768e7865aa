// Stand-in for the robot's student computer (the robot's onboard PC) on the student-PC link:
// UDP to the client's port 15864 on 127.0.0.1, 0xA5 frames that carry a CommunicationByteData
// (built and read by the project's CommunicationCompiler).
//   send <json>      sends one frame; json holds the Communication header fields (dataid,
//                    senderid, receiverid) and either data1, data2, data3, mask or text
//   sendbad <json>   the same frame with its CRC16 broken (the client must drop it)
//   quit
// Every frame received is printed as `recv <json>`. An empty datagram goes out each second so
// the client, which answers the address it last heard from, knows where the student PC is.
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

public static class StudentPcRole
{
    public static void Run(string[] args)
    {
        IPEndPoint client = new IPEndPoint(IPAddress.Loopback, StudentPCThread.Port);
        Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        socket.Bind(new IPEndPoint(IPAddress.Loopback, 0));
        Console.WriteLine("studentpc: sending to " + client);

        Thread hello = new Thread(() =>
        {
            while (true)
            {
                try
                {
                    socket.SendTo(new byte[0], client);
                }
                catch (Exception)
                {
                }
                Thread.Sleep(1000);
            }
        });
        hello.IsBackground = true;
        hello.Start();

        Thread reader = new Thread(() =>
        {
            byte[] buffer = new byte[4096];
            while (true)
            {
                int len;
                try
                {
                    EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    len = socket.ReceiveFrom(buffer, ref from);
                }
                catch (SocketException)
                {
                    // Nobody listens on the client port yet.
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                foreach (CommunicationByteData data in CommunicationCompiler.Decoder_A5(buffer, len))
                {
                    Console.WriteLine("recv " + Describe(data));
                }
            }
        });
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
            int space = line.IndexOf(' ');
            string cmd = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            try
            {
                if (cmd == "send" || cmd == "sendbad")
                {
                    byte[] frame = CommunicationCompiler.Encoder_A5(ParseByteData(rest));
                    if (cmd == "sendbad")
                    {
                        frame[frame.Length - 1] ^= 0xFF;
                    }
                    socket.SendTo(frame, client);
                    Console.WriteLine((cmd == "sendbad" ? "sent bad frame " : "sent ") + frame.Length + " bytes");
                }
                else if (cmd.Length > 0)
                {
                    Console.WriteLine("commands: send <json> | sendbad <json> | quit");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("error: " + ex.Message);
            }
        }
        socket.Close();
    }

    /// <summary>
    /// {"dataid":1,"senderid":3,"receiverid":259,"data1":1.5,"data2":2,"data3":3,"mask":5} or
    /// {"receiverid":259,"text":"hello"}. Fields not given are zero; dataid defaults to
    /// TextData when text is given, else CustomData.
    /// </summary>
    public static CommunicationByteData ParseByteData(string json)
    {
        JObject obj = JObject.Parse(json);
        Communication head = new Communication();
        head.dataid = (ushort)(obj["dataid"] != null ? (int)obj["dataid"]
            : obj["text"] != null ? (int)DataPacketType.TextData : (int)DataPacketType.CustomData);
        head.senderid = (ushort)(obj["senderid"] != null ? (int)obj["senderid"] : 0);
        head.receiverid = (ushort)(obj["receiverid"] != null ? (int)obj["receiverid"] : 0);

        CommunicationByteData data = new CommunicationByteData();
        data.data = new byte[CommunicationByteData.DataSize];
        byte[] headBytes = ProtoManager.StructToBytes(head);
        Array.Copy(headBytes, 0, data.data, 0, headBytes.Length);

        byte[] body;
        if (head.dataid == (ushort)DataPacketType.CustomData)
        {
            ClientCustomData custom = new ClientCustomData();
            custom.data1 = obj["data1"] != null ? (float)obj["data1"] : 0;
            custom.data2 = obj["data2"] != null ? (float)obj["data2"] : 0;
            custom.data3 = obj["data3"] != null ? (float)obj["data3"] : 0;
            custom.mask = (byte)(obj["mask"] != null ? (int)obj["mask"] : 0);
            body = ProtoManager.StructToBytes(custom);
        }
        else
        {
            body = Encoding.UTF8.GetBytes(obj["text"] != null ? (string)obj["text"] : "");
        }
        Array.Copy(body, 0, data.data, headBytes.Length, Math.Min(body.Length, data.data.Length - headBytes.Length));
        return data;
    }

    /// <summary>
    /// The message as the json ParseByteData reads (text cut at the first NUL).
    /// </summary>
    public static string Describe(CommunicationByteData data)
    {
        Communication head = (Communication)ProtoManager.BytesToStruct(data.data, 0, typeof(Communication));
        int headSize = Marshal.SizeOf(typeof(Communication));
        JObject obj = new JObject();
        obj["dataid"] = head.dataid;
        obj["senderid"] = head.senderid;
        obj["receiverid"] = head.receiverid;
        if (head.dataid == (ushort)DataPacketType.CustomData)
        {
            ClientCustomData custom = (ClientCustomData)ProtoManager.BytesToStruct(data.data, headSize, typeof(ClientCustomData));
            obj["data1"] = custom.data1;
            obj["data2"] = custom.data2;
            obj["data3"] = custom.data3;
            obj["mask"] = custom.mask;
        }
        else
        {
            string text = Encoding.UTF8.GetString(data.data, headSize, data.data.Length - headSize);
            int nul = text.IndexOf('\0');
            obj["text"] = nul < 0 ? text : text.Substring(0, nul);
        }
        return obj.ToString(Newtonsoft.Json.Formatting.None);
    }
}
