/*
 * Payload of ProtoDef.RobotResurgenceNotify (36): the revived robot's id and its type, two bytes.
 */
using System.Runtime.InteropServices;

// 机器人复活
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct RobotResurgenceNotify
{
    public byte robotid_survival;
    public byte robotType;
}
