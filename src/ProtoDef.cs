/*
 * Maps each protocol id to the struct that ProtoManager marshals for it. RobotGateThread reads the
 * first two bytes of a datagram as the id, asks GetType for the type, and decodes the rest with
 * BytesToStruct. An id that GetType does not know is posted with a null proto. Ids 1 to 6 go from
 * client to server, 20 to 44 come from the server, and 60 comes from the student PC.
 */
using System;

/// <summary>
/// Protocol message ids (1..499) and their structs. On the robot-gate link a datagram is the id as
/// a little-endian ushort followed by the struct's bytes.
/// </summary>
public class ProtoDef
{
    // client -> server
    public const int LoginReq = 1;
    public const int ClientVersionAck = 2;
    public const int AirplaneCtrlReq = 3;
    public const int SupplyControl_FreedBullets = 4;
    public const int SupplyControl_Export = 5;
    /// <summary>
    /// ClientToServer, ServerToClient and StudentPCToClient all map to CommunicationByteData, so
    /// only the id tells their direction apart.
    /// </summary>
    public const int ClientToServer = 6;

    // server -> client
    public const int ServerSyncAck = 20;
    public const int ServerBaseSyncAck = 21;
    public const int FirstSyncAck = 22;
    public const int CurGameProgressAck = 23;
    public const int TeamNameAndLogoAck = 24;
    public const int HitNotify = 25;
    public const int FirstBlood = 26;
    public const int WarningAck = 27;
    /// <summary>
    /// Decodes to OverLimitNotify, whose single type byte follows HpChangeType.
    /// </summary>
    public const int OverLimit = 28;
    public const int WeaponFire = 29;
    public const int RobotDeathNotify = 30;
    public const int ResultDataAck = 31;
    public const int JudgeMessage = 32;
    public const int RobotStatusNotify = 33;
    public const int RuneSyncAck = 34;
    public const int RuneNotify = 35;
    public const int RobotResurgenceNotify = 36;
    public const int RobotUpgradeNotify = 37;
    public const int BaseDefenceNotify = 38;
    public const int MapOffsetAck = 39;
    public const int ClientVersionQuery = 40;
    public const int AirplaneStatusInfo = 41;
    public const int UpdateSupplyDataSync = 42;
    public const int ElevatorNotify = 43;
    public const int ServerToClient = 44;

    // student PC -> client
    public const int StudentPCToClient = 60;

    /// <summary>
    /// The struct of a protocol id, or null for an unknown id.
    /// </summary>
    public static Type GetType(int id)
    {
        // Several ids map to structs with other names, such as ClientVersionAck to ClientVersion
        // and RuneSyncAck to AttackRuneStatusSyncData, so the struct cannot be found from the
        // constant's name.
        switch (id)
        {
            // Inside typeof the name is looked up as a type only, so it names the LoginReq struct
            // and not the constant of the same name declared in this class.
            case LoginReq: return typeof(LoginReq);
            case ClientVersionAck: return typeof(ClientVersion);
            case AirplaneCtrlReq: return typeof(AirplaneCtrlReq);
            case SupplyControl_FreedBullets: return typeof(SupplyControl_FreedBullets);
            case SupplyControl_Export: return typeof(SupplyControl_Export);
            case ClientToServer: return typeof(CommunicationByteData);
            case ServerSyncAck: return typeof(ServerSync);
            case ServerBaseSyncAck: return typeof(ServerBaseSync);
            case FirstSyncAck: return typeof(FirstSync);
            case CurGameProgressAck: return typeof(CurrentProgress);
            case TeamNameAndLogoAck: return typeof(TeamNameAndLogos);
            case HitNotify: return typeof(HitNotify);
            case FirstBlood: return typeof(first_blood);
            case WarningAck: return typeof(WarningNotify);
            case OverLimit: return typeof(OverLimitNotify);
            case WeaponFire: return typeof(WeaponFireNotify);
            case RobotDeathNotify: return typeof(RobotDeathNotify);
            // The struct's fixed-size arrays make its byte size constant, so a short datagram
            // leaves the trailing fields zeroed by BytesToStruct rather than failing.
            case ResultDataAck: return typeof(ResultDataInfo);
            case JudgeMessage: return typeof(JudgeMessage);
            case RobotStatusNotify: return typeof(RobotStatusNotify);
            case RuneSyncAck: return typeof(AttackRuneStatusSyncData);
            case RuneNotify: return typeof(RuneNotify);
            case RobotResurgenceNotify: return typeof(RobotResurgenceNotify);
            case RobotUpgradeNotify: return typeof(RobotUpgradeNotify);
            case BaseDefenceNotify: return typeof(BaseDefenceNotify);
            case MapOffsetAck: return typeof(MapAngleOffset);
            case ClientVersionQuery: return typeof(ClientVersionQuery);
            case AirplaneStatusInfo: return typeof(AirplaneStatusNotify);
            case UpdateSupplyDataSync: return typeof(SupplyStatusSync);
            case ElevatorNotify: return typeof(ElevatorNotify);
            // The payload type is shared with ClientToServer and StudentPCToClient, so a handler
            // must switch on RecvProtoEvent.id and not on the proto's type.
            case ServerToClient: return typeof(CommunicationByteData);
            case StudentPCToClient: return typeof(CommunicationByteData);
            // A null type makes RobotGateThread post the event without decoding the payload.
            default: return null;
        }
    }
}
