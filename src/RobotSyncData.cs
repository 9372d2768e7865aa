/*
 * Live state of one robot, held as one entry of ServerSync.robotsSyncData. The fields are laid out
 * in declaration order with Pack = 1. Adding, removing or retyping any field therefore moves every
 * later offset and breaks decoding of the whole ServerSync array.
 */
using System.Runtime.InteropServices;

// 一台机器人的实时数据（ServerSync）
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct RobotSyncData
{
    public int curhp;
    public float x;
    public float y;
    public float z;
    public float compass;

    /// <summary>
    /// By default every bool in this struct marshals as a four-byte BOOL, so this block of flags
    /// takes more bytes than its field count suggests.
    /// </summary>
    public bool wifiModule;
    public byte rfidNum;
    public bool rfid0;
    public bool rfid1;
    public byte bloodNum;
    public bool blood0;
    public bool blood1;
    public bool blood2;
    public byte shooterDetectNum;
    public bool shooterDetect0;
    public bool shooterDetect1;
    public bool shooterDetect2;
    public byte uwbNum;
    public bool uwb;
    public byte strikeNum;
    public bool strike0;
    public bool strike1;
    public bool strike2;
    public bool strike3;
    public bool strike4;
    public bool strike5;
    public bool strike6;
    public bool strike7;
    public bool strike8;
    public bool strike9;
    public byte cameraNum;
    public bool camera;

    public float curSmallSpeed;
    public float curSmallHeatEnergy;
    public float curBigSpeed;
    public float curBigHeatEnergy;
    public float curSmallFreq;
    public float curBigFreq;
    public float curPower;
    public float cachePower;

    public float coustomData1;
    public float coustomData2;
    public float coustomData3;
    public byte mask;

    public float curExp;
    /// <summary>
    /// Nested structs are marshalled inline, so their own layouts are part of this struct's byte
    /// layout.
    /// </summary>
    public hp_change_detail_val rtsDmgData;
    public int byAttackTotal;
    public byte murderId;
    public BuffSlot buffSlot;
    public int warningCredit;
    public int smallBulletsShootCnt;
    public int bigBulletsShootCnt;
    public float remaindReviveTime;
}
