/*
 * Fixed 128-byte text buffer; shorter messages are followed by NUL bytes.
 */
using System.Runtime.InteropServices;

// 裁判消息（UTF-8 文本，NUL 补齐）
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct JudgeMessage
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
    public byte[] message;
}
