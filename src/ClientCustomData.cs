using System;
using System.Runtime.InteropServices;


/// <summary>
/// Custom data a student PC shows on its client: three numbers and six lamps (mask bits 0-5).
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ClientCustomData
{
    public float data1;
    public float data2;
    public float data3;
    public byte mask;
}
