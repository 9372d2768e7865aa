using System.Runtime.InteropServices;

// 服务器查询客户端版本（无数据），客户端以 ClientVersion 应答
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ClientVersionQuery
{
}
