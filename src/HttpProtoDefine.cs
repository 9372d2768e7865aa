#region 常量定义

// 战斗子类型ID定义
public class BattleTypeID
{
	// 被大子弹击
	public const int HIT_BULLET = 0x01;
	// 被小子弹击
	public const int HIT_GOLF = 0x02;
	// 撞击
	public const int HIT_CRASH = 0x03;
    // 受哨兵子弹攻击
    public const int HIT_GUN = 0x04;
    // 警告判罚
    public const int WARNING = 0x05;
	// 超出功率判罚
	public const int OVER_POWER = 0x06;
    // 超出枪管热量判罚
    public const int OVER_FREQ = 0x07;
    // 超出射速判罚
    public const int OVER_SPEED = 0x08;
    // 超出枪口热量判罚
    public const int OVER_HEAT = 0x09;
    // 模块离线判罚
    public const int MODULE_OFFLINE = 0x0A;
    // Wifi连接断开判罚
    public const int WIFI_OFFLINE = 0x0B;
    // 服务器击杀判罚
    public const int SERVER_KILL = 0x0C;
	// 工程车恢复
	public const int RECOVER_SAPPER = 0x0D;
	// RFID恢复
	public const int RECOVER_RFID = 0x0E;
	// 机场恢复
	public const int RECOVER_AIRPORT = 0x0F;
	// 服务器动态重置判罚
	public const int SERVER_RESET = 0x10;
    // 哨兵击杀回血
    public const int RECOVER_GUARD_KILL = 0x11;
}

// 记录类型定义
public class RecordType
{
	// 血量变化记录
	public const int HP_CHANGE = 1;
	// 判罚记录
	public const int TRIGGER_EVENT = 2;
	// 机器人死亡记录
	public const int ROBOT_DEATH = 3;
}

// 扣血类型定义
public class HpChangeType
{
	/// <summary>
	/// These carry the same numbers as BattleTypeID but are listed out of order; taken together
	/// they run from 1 to 17 without gaps.
	/// </summary>
	public const int HIT_GOLF = 2;
	public const int HIT_GUN = 4;
	public const int HIT_BULLET = 1;
	public const int HIT_CRASH = 3;
	public const int WARNING = 5;
	public const int OVER_POWER = 6;
	public const int OVER_FREQ = 7;
	public const int OVER_SPEED = 8;
	public const int OVER_HEAT = 9;
	public const int MODULE_OFFLINE = 10;
	public const int WIFI_OFFLINE = 11;
	public const int SERVER_KILL = 12;
	public const int RECOVER_SAPPER = 13;
	public const int RECOVER_RFID = 14;
	public const int RECOVER_AIRPORT = 15;
	public const int SERVER_RESET = 16;
	public const int RECOVER_GUARD_KILL = 17;

	/// <summary>
	/// Eighteen labels: position 0 is "none" and positions 1 to 17 line up with the constant values
	/// above, so value 5 (WARNING) picks 警告. A value outside 0 to 17 would throw
	/// IndexOutOfRangeException.
	/// </summary>
	public static string[] HpChangeDescription = new string[] {"none","小子弹","高尔夫","撞击","哨兵子弹",
																"警告","超功率", "超频率","超速度","超热量",
																"模块离线","Wifi离线","服务器杀死", "工程车恢复","RFID恢复",
		"停机坪恢复", "服务器重置", "哨兵击杀回血" };
}

// 击打事件类型定义
public class HitType
{
	// 被小子弹击，光电
	public const int HIT_GOLF = 2;
	// 被枪管热量击中
	public const int HIT_GUN = 4;
	// 被大子弹击，光电
	public const int HIT_BULLET = 1;
	// 撞击
	public const int HIT_CRASH = 3;
}

// 判罚类型定义
public class PunishType
{
	// 警告判罚
	public const int WARNING = 5;
	// 超出功率判罚
	public const int OVER_POWER = 6;
	// 超出枪管热量判罚
	public const int OVER_FREQ = 7;
	// 超出射速判罚
	public const int OVER_SPEED = 8;
	// 模块离线判罚
	public const int MODULE_OFFLINE = 0x0A;
	// Wifi连接断开判罚
	public const int WIFI_OFFLINE = 0x0B;
	// 服务器击杀判罚
	public const int SERVER_KILL = 0x0C;
}

// 死亡类型定义
public class DeathType
{
	// 被小子弹击，光电
	public const int HIT_GOLF = 2;
	// 被枪管热量击中
	public const int HIT_GUN = 4;
	// 被大子弹击，光电
	public const int HIT_BULLET = 1;
	// 撞击
	public const int HIT_CRASH = 3;
	// 警告判罚
	public const int WARNING = 5;
	// 超出功率判罚
	public const int OVER_POWER = 6;
	// 超出枪管热量判罚
	public const int OVER_FREQ = 7;
	// 超出射速判罚
	public const int OVER_SPEED = 8;
	// 模块离线判罚
	public const int MODULE_OFFLINE = 0x0A;
	// Wifi连接断开判罚
	public const int WIFI_OFFLINE = 0x0B;
	// 服务器击杀判罚
	public const int SERVER_KILL = 0x0C;
}

// 警告等级定义
public class WarningLevel
{
	// 一级警告
	public const int LEVEL_ONE = 1;
	// 二级警告
	public const int LEVEL_TWO = 2;
}

// 比赛进程状态
public class GameProgressType
{
	// 比赛未开始
	public const int FREE = 1;
	// 准备阶段3分钟倒计时
	public const int PREPARE = 2;
	// 自检20s倒计时
	public const int SELFCHECK = 3;
	// 5s倒计时
	public const int FREEZE = 4;
	// 对战中
	public const int BATTLE = 5;
	// 对战验证
	public const int BATTLE_VALIDATE = 6;
	// 比赛结算
	public const int BATTLE_CONFIRM = 7;
	// 比赛暂停
	public const int PAUSE = 8;

    /// <summary>
    /// Nine labels, with position 0 as a placeholder so that FREE (1) to PAUSE (8) each index their
    /// own text; BATTLE (5) gives 对战.
    /// </summary>
    public static string[] Description = new string[] { "无", "未开始", "3min倒计时", "20s自检", "5s倒计时", "对战", "对战验证", "比赛结算", "比赛暂停" };
}

//机器人类型定义
public class RobotType
{
	/// <summary>
	/// INVALID and None are both 0, and the three alias groups below share the values 1 to 5 for
	/// robot kinds, so INFANTRY, RobotInfantry and ROBOT_TYPE_INFANTRY are all 1 and can be
	/// compared with each other directly.
	/// </summary>
	public const byte INVALID = 0x00;
	public const byte INFANTRY = 0x01;
	public const byte HERO = 0x02;
	public const byte SAPPER = 0x03;
	public const byte GUARD = 0x04;
	public const byte AIRPLANE = 0x05;

	/// <summary>
	/// Entries from 0x30 to 0x36, including TIMNECOUNT and GROUNDLIGHTEFFECT, sit apart from the 0
	/// to 6 range used by the robot kinds.
	/// </summary>
	public const byte ISLAND = 0x30;//Highland
	public const byte MAIN_BUFF = 0x31;//Buff
	public const byte AIRPORT = 0x32; //Airport
    public const byte MAGAZINE = 0x33;   // Magazine
    public const byte FIREPOINT = 0x34;// Firepoint
	public const byte TIMNECOUNT = 0x35;
	public const byte GROUNDLIGHTEFFECT = 0x36;//地面灯带

	/// <summary>
	/// SERVERUI, PCCLIENT and BASESTATION use high bits (0x40, 0x50, 0x80), so none of them
	/// overlaps the low ranges above.
	/// </summary>
	public const byte SERVERUI = 0x40; //0100 0000
	public const byte PCCLIENT = 0x50; //0101 0000
	public const byte BASESTATION  = 0x80; //1000 0000
    
    public const byte ROBOT_BUT_BASE = 0xFE; //0xFE表示非基地类型机器人，用于UI刷一批机器人状态
    public const byte ROBOT_TYPE_ALL = 0xFF; //0xFF表示界面刷新基地状态

    public const byte None = 0;
    public const byte RobotInfantry = 1;
    public const byte RobotHero = 2;
    public const byte RobotEngineering = 3;
    public const byte RobotSentry = 4;
    public const byte RobotUnmanned = 5;

    /// <summary>
    /// In this group 4 is SENTRY, while in the first group 4 is GUARD.
    /// </summary>
    public const byte ROBOT_TYPE_INFANTRY = 1;
    public const byte ROBOT_TYPE_HERO = 2;
    public const byte ROBOT_TYPE_SAPPER = 3;
    public const byte ROBOT_TYPE_SENTRY = 4;
    public const byte ROBOT_TYPE_PLANE = 5;
    /// <summary>
    /// This is the only value in the alias groups outside 1 to 5, so a comparison against GUARD (4)
    /// does not match it.
    /// </summary>
    public const byte ROBOT_TYPE_GUARD = 6;
}

// 设备类型定义
public class DeviceType
{
	/// <summary>
	/// Module kinds 0x01 to 0x0E are consecutive; BASEROBOT_MODULE, PC and ALL sit outside that
	/// run.
	/// </summary>
	public const byte MAIN_CONTROLLER = 0x01;
	
	public const byte STRIKE_SENSOR = 0x02;
	
	public const byte SPEED_CHECKER = 0x03;
	
	public const byte RFID = 0x04;
	
	public const byte BLOOD_BAR = 0x05;
	
	public const byte CAMERA = 0x06;
	
	public const byte VIDEO_TRANSFER = 0x07;
	
	public const byte WIRELESS_LINK = 0x08;

	public const byte MOTOR_DRIVER = 0x09;
	
	public const byte ROBOT_CONTROL = 0x0A;

	public const byte BLOOD_POOL = 0x0B;

    public const byte TRAP = 0x0C;

    public const byte AIRCRAFT_TRIGGER = 0x0D;
   
    public const byte UWB = 0x0E;
	
	public const byte BASEROBOT_MODULE = 0x93; 
	
	public const byte PC = 0x80;
	
	/// <summary>
	/// 0xFF is the largest byte value, so no other DeviceType constant can collide with it.
	/// </summary>
	public const byte ALL = 0xFF;
}

//战斗结束胜利阵营定义
public class GameWinType
{
    // 红方胜
    public const int WINNER_RED = 1;
    // 蓝方胜
    public const int WINNER_BLUE = 2;
    // 平局
    public const int Tie = 3; 
}

//获胜模式
public class WinMode
{
	// 1-剩余基地血量总数判定
	public const int BASEBLOOD = 1;
	// 2-剩余机器人血量总和判定
	public const int ALLROBOTBLOOD = 2;
	// 3-剩余机器人个数判定
	public const int ROBOTALIVENUMBER = 3;
}

//比赛模式
public class GameModeType
{
	// 标准赛
	public const int STANDARD_MODE = 1;
	// 国际赛
	public const int ICRA_MODE = 2;
	// 技术挑战赛
	public const int TECH_CHANLLENGE_MODE = 3;
	// 青少年赛
	public const int STUDENT_MODE = 4;
    //自定义赛模式A
    public const int USER_A_MODE = 5;
    //自定义赛模式B
    public const int USER_B_MODE = 6;
    // 就是玩
    public const int Individual_MODE = 7;
}

//机器人存活状态
public class RobotStatusType
{
	//比赛前update客户端数据，主要界面显示用
	public const int NOT_JOIN_BATTLE = -1;
	//机器人死亡
	public const int DEATH = 0;
	//机器人存活
	public const int ALIVE = 1;
}

//客户端状态
public class ClientStatus
{
    /// <summary>
    /// There is no 0 constant, so an int left at its default matches neither ONLINE nor OFFLINE.
    /// </summary>
    public const int ONLINE = 1;
    public const int OFFLINE = 2;
}

/// <summary>
/// Twenty-five consecutive ids from 0x01 to 0x19; LV suffixes mark levels of one effect, and those
/// levels take adjacent values.
/// </summary>
public class BuffID
{
    public const int BuffID_AddHPStatVal_LV1 = 0x01;
    public const int BuffID_AddHPStatVal_LV2 = 0x02;
    public const int BuffID_AddHPStatPCT_LV1 = 0x03;
    public const int BuffID_AddHPStatPCT_LV2 = 0x04;
    public const int BuffID_AddHPStatPCT_LV3 = 0x05;
    public const int BuffID_AddHPContVal_LV1 = 0x06;
    public const int BuffID_AddHPContVal_LV2 = 0x07;
    public const int BuffID_AddHPContPCT_LV1 = 0x08;
    public const int BuffID_AddHPContPCT_LV2 = 0x09;
    public const int BuffID_SubADPCT_LV1 = 0x0A;
    public const int BuffID_SubADPCT_LV2 = 0x0B;
    public const int BuffID_SubADPCT_LV3 = 0x0C;
    public const int BuffID_SubADPCT_LV4 = 0x0D;
    public const int BuffID_InCincibilityForever = 0x0E;
    public const int BuffID_SubDefendence_LV1 = 0x0F;
    public const int BuffID_SubDefendence_LV2 = 0x10;
    public const int BuffID_AccCoolRatePCT = 0x11;
    public const int BuffID_Giddy = 0x12;
    public const int BuffID_DeathDuration = 0x13;
    public const int BuffID_InCincibilityInTime = 0x14;
    public const int BuffID_RestorePCT = 0x15;
    public const int BuffID_SubADPCT_BaseNoGuard = 0x16;
    public const int BuffID_SubADPCT_BaseWithGuard = 0x17;
	public const int BuffID_SmallRune = 0x18; 
	public const int BuffID_BigRune = 0x19;
}

/// <summary>
/// The three operations are numbered 1 to 3, and 0 is not assigned.
/// </summary>
public class BuffExcuteType
{
    public const int ADD_BUFF = 0x01;
    public const int REMOVE_BUFF = 0x02;
    public const int CLR_BUFF = 0x03;
}

/// <summary>
/// Bit 2 tells the two runes apart and the low two bits give the stage. For example, Big_Activating
/// is 0x06: 0x06 &gt;&gt; 2 is 1, matching ATTACKRUNE_TYPE.BigRune, and 0x06 &amp; 0x03 is 2, the
/// same stage as Small_Activating.
/// </summary>
public class AttackRuneLogicState
{
	//小幅符未激活
	public const byte Small_Disable = 0x00;
	//小幅符可激活
	public const byte Small_Available = 0x01;
	//小幅符激活中
	public const byte Small_Activating = 0x02;
	//小幅符激活成功
	public const byte Small_Achieved = 0x03;
	//大幅符未激活
	public const byte Big_Disable = 0x04;
	//大幅符可激活
	public const byte Big_Available = 0x05;
	//大幅符激活中
	public const byte Big_Activating = 0x06;
	//大幅符激活成功
	public const byte Big_Achieved = 0x07;
}

/// <summary>
/// These values equal an AttackRuneLogicState value shifted right by two bits.
/// </summary>
public class ATTACKRUNE_TYPE
{
	public const byte SmallRune = 0x00;
	public const byte BigRune = 0x01;
}

#endregion

/// <summary>
/// These are the same numbers as GameWinType.WINNER_RED and WINNER_BLUE, though typed as byte here
/// and as int there.
/// </summary>
public class TeamIDType
{
    public const byte TeamRed = 0x01;
    public const byte TeamBlue = 0x02;
}

/// <summary>
/// Values 5 to 8 share their numbers with the matching UIExceptionType entries (Reliving and
/// uiReliving are both 5); values 1 to 4 are not used here.
/// </summary>
public class RobotDeathType
{
  
    //0-正常（存活）
    public const int Normal = 0x00;
    // 复活中
    public const int Reliving = 0x05;
    // 可复活
    public const int CanRelive = 0x06;
    // 其他情况下机器人死亡
    public const int DeathInterval = 0x07;
    //服务端判罚机器人死亡
    public const int DeathByServerKill = 0x08;
}


/// <summary>
/// Values 1 to 4 cover states that RobotDeathType does not define; values 5 to 8 line up with that
/// class.
/// </summary>
public class UIExceptionType
{
    // 客户端显示血量正常
    public const int uiNormal = 0x00;
    //电量低
    public const int uiBatteryWeak = 0x01;
    // wifi信号弱
    public const int uiWifiWeak = 0x02;
    // 模块离线
    public const int uiModuleOffline = 0x03;
    // Wifi离线
    public const int uiWifiOffline = 0x04;
    // 复活中
    public const int uiReliving = 0x05;
    // 可复活
    public const int uiCanRelive = 0x06;
    // 死亡结算
    public const int uiDeathResult = 0x07;
    //裁判杀死
    public const int uiDeathByServerKill = 0x08;
}

/// <summary>
/// Values begin at 1, so 0 matches no background state.
/// </summary>
public class UIRobotBkImgType{
	// 机器人未参赛状态
	public const int uiRbNoJoin = 0x01;	
	// 机器人参赛状态 存活
	public const int uiRbSurvivalJoin = 0x02;
	public const int uiRbDeadJoin = 0x03;
}
