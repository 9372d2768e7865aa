/*
 * Runs a worker loop that owns one serial link to a video device and bridges it to the main event
 * loop. WorkerProc binds event ids 1561, 1562, 1563 and 1565 to handlers and then repeats the same
 * steps. Once a second OnTimeTick opens or closes the port to follow the native device probe and
 * sends a keep-alive; then a queued event is handled, or, if the queue is empty, the port is
 * polled. Received bytes collect in m_cache, where SearchPackage frames them by a 0x55 start byte,
 * a CRC8 header check, the header's length and a trailing CRC16, and posts each decoded body as a
 * RecvProtoEvent. SendVideoProto builds frames in the same layout.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Collections.Concurrent;
using System.Threading;
using System.IO;
using Google.Protobuf;
using Newtonsoft.Json;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;



public class VideoSerialPortThread : WorkerThread
{
	
	
	private SerialPort m_curPort;
	
	

	/// <summary>
	/// Holds bytes not yet framed, starting at index 0, and m_len counts the valid ones. Each read
	/// adds up to 1024 bytes; if that would run past the 10 KiB end, Array.Copy throws and the
	/// catch in OnDataReceive drops the cache and closes the port.
	/// </summary>
	private byte[] m_cache = new byte[10 * 1024];
	private object m_lockCache = new object();
	private int m_len = 0;

	/// <summary>
	/// Native probe: OnCheckDeviceNodes treats -1 as no device and any other value as the n in
	/// "COMn".
	/// </summary>
	[DllImport("DeviceInfo", EntryPoint = "GetVideoSerialPort")]
	public static extern int GetVideoSerialPort();

	private DateTime m_lastTime = DateTime.Now;
	public VideoSerialPortThread(EventLoop loop) : base(loop)
	{
		
	}
	
	protected override void WorkerProc()
	{
		Debug.Log(" Video Serial Port Start");
		m_loop.AddEvent(1561, new Action<VideoOpenSerialPortEvent>(OnOpenPort));
		m_loop.AddEvent(1562, new Action<VideoCloseSerialPortEvent>(OnClosePort));
		m_loop.AddEvent(1563, new Action<VideoSendSerialProtoEvent>(OnSendProto));
		m_loop.AddEvent(1565, new Action<SendOpenAutoIPEvent>(OnVideoOpenAutoIP));
		
		BaseEvent ev = null;
		while (true)
		{
			try
			{
				OnTimeTick();
				ev = m_loop.GetEvent();
				if (ev == null)
				{
					
					OnDataReceive();
					// A short pause keeps the idle loop from spinning.
					Thread.Sleep(2);
				}
				else
				{
					if (ev.id == 1000)
					{
						OnQuitThread();
						break;
					}
					else
					{
						m_loop.SendEvent(ev);
					}
				}
			}
			catch
			{
				// Any exception from a tick or a handler is swallowed and the loop keeps running.
				continue;
			}
		}
		
		Debug.Log("VideoPortThread Exit");
	}
	
	/// <summary>
	/// When isOpen is set, starts Config/AutoIP.exe under ev.path with no window; Dispose only
	/// frees the local handle, and the started process keeps running. Otherwise every process named
	/// AutoIP is stopped.
	/// </summary>
	private void OnVideoOpenAutoIP(SendOpenAutoIPEvent ev) 
	{ 
		if (ev.isOpen) 
		{ 
			Process proc = new Process(); 
			proc.EnableRaisingEvents = false; 
			proc.StartInfo.FileName = Path.Combine(ev.path, "Config/AutoIP.exe"); 
			proc.StartInfo.CreateNoWindow = true; 
			proc.StartInfo.UseShellExecute = false; 
			proc.StartInfo.RedirectStandardOutput = false; 
			proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden; 
			proc.Start();
			proc.Dispose();
		} 
		else 
		{ 
			closeProc("AutoIP");
		} 
	}
	
	/// <summary>
	/// Process.ProcessName has no ".exe" suffix, so the bare name is compared. A match without a
	/// main window makes CloseMainWindow return false and is killed; the method returns true if at
	/// least one process matched.
	/// </summary>
	private bool closeProc(string ProcName)
	{
		bool ret = false;
		//获得枚举数
		ArrayList ary = new ArrayList();
		string s = string.Empty;
		foreach (Process process in Process.GetProcesses())
		{
			s = process.ProcessName;
			ary.Add(s);
			if(s == ProcName )
			{
				if (!process.CloseMainWindow())
				{
					process.Kill();
				}
				ret = true;
			}
		}
		
		return ret;
	}

	private void OnQuitThread()
	{
		ClosePort();
	}
	
	private void OnTimeTick()
	{
		DateTime now = DateTime.Now;
		// Runs the device check and keep-alive at most once per second; the keep-alive has no
		// payload, so its frame is just header plus CRC16.
		if ((now - m_lastTime).TotalMilliseconds > 1000)
		{
			// 更新上次发送时间
			m_lastTime = now;
						
			// 检测端口设备
			OnCheckDeviceNodes();
			SendVideoProto(9, Video2019ProtoIDConvertor.KeepAliveCmdID, 0, null, 0);
		}
	}
	
	private void OnSendProto(VideoSendSerialProtoEvent ev)
	{
		byte[] data = ProtoManager.StructToBytes(ev.proto);
		ushort cmdID = (ushort)Video2019ProtoIDConvertor.GetVideoCmdID(ev.proto_id);
		SendVideoProto(9, cmdID, 0, data, (ushort)data.Length);
	}
	
	private void SendProto(byte[] package)
	{
		try
		{
			if (m_curPort != null && m_curPort.IsOpen)
			{
				m_curPort.Write(package, 0, package.Length);
			}
		}
		catch
		{
			// A failed write closes the port; the next tick reopens it if the probe still reports
			// the device.
			ClosePort();
		}
	}
	
	private void OnOpenPort(VideoOpenSerialPortEvent ev)
	{
		OpenPort(ev.portname);
	}
	
	private void OpenPort(string portname)
	{
		if (m_curPort != null)
		{
			ClosePort();
		}
		try
		{
			string windowname = portname;
			// Expects names of the form "COMn"; if the text after the first three characters does
			// not parse as an int, the catch reports OpenFailed. From 10 up the \\.\ device path
			// is used, so "COM12" opens as \\.\COM12 while "COM3" stays as it is.
			string numberstring = portname.Substring(3);
			int digi = int.Parse(numberstring);
			if(digi >=10)
			{
				windowname = @"\\.\" + portname;
			}
			m_curPort = new SerialPort(windowname);
			m_curPort.BaudRate = 921600;
			m_curPort.DataBits = 8;
			m_curPort.Parity = Parity.None;
			m_curPort.StopBits = StopBits.One;
			// With 30 ms timeouts, a Read with no pending data throws TimeoutException, which
			// OnDataReceive ignores.
			m_curPort.ReadTimeout = 30;
			m_curPort.WriteTimeout = 30;
			Thread.Sleep(100);
			m_curPort.Open();
			
			ThreadPool.MainLoop.PostEvent(new VideoUpdateSerialPortStatusEvent("Connected : " + portname));
		}
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
			Debug.Log(ex.StackTrace);
			if(m_curPort !=null)
			{
				m_curPort.Close();
				m_curPort.Dispose();
				m_curPort = null;
			}
			ThreadPool.MainLoop.PostEvent(new VideoUpdateSerialPortStatusEvent("OpenFailed: " + portname));
		}
	}
	
	private void M_curPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
	{
		OnDataReceive();
	}
	public  void OnDataReceive()
	{
		try
		{
			lock (m_lockCache)
			{
				// 如果串口为空，返回  
				if (m_curPort == null)
				{
					return;
				}
				if (!m_curPort.IsOpen)
				{
					return;
				}
				byte[] buffer = new byte[1024];
				int readLen = m_curPort.Read(buffer, 0, 1024);
				if (readLen == 0)
				{
					return;
				}
				Array.Copy(buffer, 0, m_cache, m_len, readLen);
				m_len += readLen;
				SearchPackage();
			}
		}
		catch (Exception e)
		{
				// A timeout keeps the buffered bytes and the port; any other failure empties the
				// cache and closes the port.
				if(e.GetType() == typeof(TimeoutException))
				{
					return;
				}
				else if(e.Message.EndsWith("has timed-out."))
				{
					return;
				}
				m_len = 0;
				ClosePort();
		}
	}
	
	private void SearchPackage()
	{
		int headersize = Marshal.SizeOf(typeof(T_V1_HEADER));
		
		while (true)
		{
			if (m_len < 0)
				throw new Exception("SearchPackage m_index < 0");
			if (m_len == 0)
				return;
			if (m_len < headersize + 2)
				return;
			if (m_cache[0] != 0x55)	// sof != 0x55
			{
				RelocateHeader();
				continue;
			}
		

		
			// 加载包头
			T_V1_HEADER header = new T_V1_HEADER();
			if (!SearchHeader(ref header))
			{
				RelocateHeader();
				continue;
			}
			
			// The header's length counts the whole frame, header and CRC included; a partial frame
			// stays buffered until more bytes arrive.
			if(m_len < header.sof.v1.Length)
			{
				return;
			}
			
			
			int packagelen = header.sof.v1.Length;
			// CRC16 校验
			ushort checkSum = CRCCheck_VideoSerialPort.GetCRC16(m_cache, header.sof.v1.Length - 2);
			// CRC16 covers every byte but the last two and is stored low byte first. The body is
			// everything except the first 11 and last 2 bytes, so a 20-byte frame yields 7 body
			// bytes starting at index 11.
			if ((ushort)(checkSum & 0x00ff) == m_cache[header.sof.v1.Length - 2] &&
				(ushort)((checkSum >> 8) & 0x00ff) == m_cache[header.sof.v1.Length - 1])
			{
				byte[] package = new byte[packagelen-13];
				Array.Copy(m_cache, 11, package, 0, packagelen-13);
				
				int protoDefID = Video2019ProtoIDConvertor.GetProtoDefCmdID(header.cmd_set_id.Cmd_Id);
				// Command ids that the convertor maps to 0 are dropped. A known id without a
				// registered type is still posted, with a null proto.
				if (protoDefID != 0)
				{
					object ret = null;
					Type t = ProtoDef.GetType(protoDefID);
					if (t == null)
					{
						ret = null;
					}
					else
					{
						ret = ProtoManager.BytesToStruct(package, 0, t);
					}
					
					RecvProtoEvent ev = new RecvProtoEvent(protoDefID);
					ev.proto = ret;
					ev.header = header;
					ThreadPool.MainLoop.PostEvent(ev);
				}
			}
			// 丢弃已处理的整包
			Array.Copy(m_cache, packagelen, m_cache, 0, m_len - packagelen);
			m_len -= packagelen;
		}
	}
	
	/// <summary>
	/// Drops the bytes before the next 0x55 after index 0, so with 01 02 55 two bytes go. Starting
	/// the scan at 1 also drops a 0x55 at index 0 whose header failed; if no 0x55 is found, index
	/// ends at m_len and the whole cache is cleared.
	/// </summary>
	private void RelocateHeader()
	{
		int index;
		for (index = 1; index < m_len; index++)
		{
			if (m_cache[index] == 0x55)
			{
				break;
			}
		}
		// 左移
		Array.Copy(m_cache, index, m_cache, 0, m_len - index);
		m_len -= index;
	}
	
	private bool SearchHeader(ref T_V1_HEADER header)
	{
		int headersize = Marshal.SizeOf(typeof(T_V1_HEADER));
		// 固定首字节
		if (m_cache[0] != 0x55)
		{
			return false;
		}
		
		// CRC8 校验
		byte checkSum = CRCCheck_VideoSerialPort.GetCRC8(m_cache, 3);
		if (checkSum == m_cache[3])
		{
			header = (T_V1_HEADER)ProtoManager.BytesToStruct(m_cache, 0, typeof(T_V1_HEADER));
			return true;
		}
		else
		{
			return false;
		}
	}
	
	private void OnClosePort(VideoCloseSerialPortEvent ev)
	{
		ClosePort();
	}
	
	/// <summary>
	/// A call with no port still posts "Disconnected : Exception". Errors while closing are
	/// swallowed, and either way the field is cleared and a status is posted.
	/// </summary>
	public void ClosePort()
	{
		if (m_curPort == null)
		{
			ThreadPool.MainLoop.PostEvent(new VideoUpdateSerialPortStatusEvent("Disconnected : Exception"));
			return;
		}
		string portname = string.Empty;
		try
		{
			if (m_curPort != null)
			{
				portname = m_curPort.PortName;
			}
			if (m_curPort != null && m_curPort.IsOpen)
			{
				m_curPort.Close();
			}
			m_curPort.Dispose();
			
			
		}
		catch
		{
			
		}
		m_curPort = null;
		ThreadPool.MainLoop.PostEvent(new VideoUpdateSerialPortStatusEvent("Disconnected : " + portname));
	}
	
	public void OnCheckDeviceNodes()
	{
		int curDeviceNode = GetVideoSerialPort();
		
		// Only whether the device exists matters; if a port is already open, a changed number from
		// the probe does not reopen it.
		if (m_curPort != null && curDeviceNode == -1)		// 设备不存在，则关闭串口
		{
			ClosePort();
		
			return;
		}

		if (m_curPort == null && curDeviceNode != -1)    // 设备存在，串口不存在
		{
			OpenPort("COM"+ curDeviceNode.ToString());
		}
	}
	
	public void SendVideoProto(byte cmd_set, ushort cmdid, ushort seq, byte[] data, ushort sendlen)
	{
		int headersize = Marshal.SizeOf(typeof(T_V1_HEADER));
		int totalSize = headersize + 2;

		if (data != null && sendlen > 0)
			totalSize += sendlen;

		byte[] buff = new byte[totalSize];
		Array.Clear(buff, 0, totalSize);

		// 加载包头
		T_V1_HEADER pro = new T_V1_HEADER();
		pro.sof.flag = 0x55;
		pro.sof.v1.Length = (ushort)totalSize;
		pro.sof.v1.Version = 1;
		pro.receiver.Moudle_Type = 14;
		pro.receiver.Moudle_Id = 0;
		
		pro.sender.Moudle_Type = 10;
		pro.sender.Moudle_Id = 0x04;
		pro.cmd_type.Cmd_Type = 0;
		pro.cmd_type.Cmd_Ack = 0x02;
		pro.cmd_type.Encrypt_Type = 0;
		
		pro.cmd_set_id.Cmd_Set = 9;
		pro.cmd_set_id.Cmd_Id = cmdid;
		pro.seqnum = seq;
		byte[] sofBuffer = ProtoManager.StructToBytes(pro.sof);
		// The CRC8 covers only the sof part and must be set before the header is serialized,
		// because headerBuffer includes it.
		pro.crc8 = CRCCheck_VideoSerialPort.GetCRC8(sofBuffer, sofBuffer.Length);
		byte[] headerBuffer = ProtoManager.StructToBytes(pro);

		Array.Copy(headerBuffer, buff, headersize);

		// copy data
		if (data != null && sendlen > 0)
		{
			Array.Copy(data, 0, buff, headersize, sendlen);
		}

		// 计算校验位 crc16
		ushort crc16 = CRCCheck_VideoSerialPort.GetCRC16(buff, headersize + sendlen);
		byte[] crcbuff = ProtoManager.StructToBytes(crc16);
		Array.Copy(crcbuff, 0, buff, headersize + sendlen, crcbuff.Length);

		SendProto(buff);
	}
	
}
