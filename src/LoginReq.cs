using System.Runtime.InteropServices;

// 登录请求：client -> server, sent by LoginManager.Login
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct LoginReq
{
    public byte robotId;
    public byte clientType;
}
