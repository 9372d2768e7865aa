using System;
using System.Runtime.InteropServices;


/// <summary>
/// Start of a video frame: the flag byte 0x55, then length and version in two bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct T_V1_SOF
{
	public byte flag;
	public T_V1_LENGTH_VERSION v1;
}
