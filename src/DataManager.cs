/*
 * Holds client-side robot state in plain data classes reached through one lazily created
 * DataManager, whose robotData carries the local robot's id, type, the upRobotData and
 * downRobotData structs and a bullet count. RobotUIData is a separate per-robot display record
 * that embeds a RobotStatus and a RobotModuleStatus. Its ClearData resets the per-life and
 * per-match counters while keeping identity, team and module fields.
 */
using UnityEngine;


//机器人数据管理
public class DataManager
{
	/// <summary>
	/// Backing field for Instance; it stays null until the first Instance read and is then shared
	/// by every caller for the life of the process.
	/// </summary>
	private static DataManager m_ins;
	
	public string subId;
	public bool bLoginCompleted;
	
	/// <summary>
	/// Built together with the manager, so callers can read robotData.upRobotData or downRobotData
	/// without a null check unless something later assigns null.
	/// </summary>
	public RobotData robotData = new RobotData();
    /// <summary>
    /// Starts true on a fresh manager; nothing in this class changes it.
    /// </summary>
    public bool bMouseLock = true;
	
	public static DataManager Instance
	{
		get
		{
			if (m_ins == null)
			{
				m_ins = new DataManager();
			}
			return m_ins;
		}
    }
}

public class RobotNetTransform
{
}

public class RobotData
{
	public int robot_id;
	public int robot_type;
	public robot_status_t upRobotData = new robot_status_t();
	public robot_data_sync downRobotData = new robot_data_sync();
	//子弹数
	public int BulletNum = 0;
}

public class RobotUIData
{
	//机器人类型      //基地还是机器人
	public byte robotType;
	//机器人ID
	public byte robotID;
	//阵营ID
	public byte teamID;
	//机器人名称
	public byte[] RobotNameBytes = new byte[2 * 8];
	/// <summary>
	/// RobotNameBytes is a fixed 16-byte buffer (2 * 8); nothing here keeps it in step with
	/// robotName, so code that fills one must update the other itself.
	/// </summary>
	public string robotName;
	//当前固定hp
	public int fixHP;
	//当前hp
	public int curHP;
	public hp_change_detail_pct hpChangeDetailPct = new hp_change_detail_pct();

    //等级
    public byte level;
	//经验清情况，升级会清零
	public float exp;
	public float levelUpExp;
	//RTS机器人：记录掉血细节；base：用于记录扣血细节
	public hp_change_detail_val RTSHpChangeVal;
	//受到击打次数
	public int byAttackTotal;
	//发起击打的target_robot_id
	public byte murderId;
	//战场上的时间
	public float robotTime;
	//复活读条
	public int curRebornCD;
	//子弹数
	public int bulletSum;
	public int golfSum;
	//自定义数据
	public float customData1;
	public float customData2;
	public float customData3;

	public RobotStatus robotStatus = new RobotStatus();
    public RobotModuleStatus robotModule = new RobotModuleStatus();
    public byte mask;

    // 小枪实时速度
    public float smallSpeed;
    // 小枪实时速度修正值
    public float smallFixSpeed;
    // 小枪实时热量
    public float smallCurHeat;
    // 枪管实时热量修正值
    public float smallFixHeat;
    // 小枪当前频率
    public float smallFrequence;
    // 大枪实时速度
    public float bigSpeed;
    // 大枪实时速度修正值
    public float bigFixSpeed;
    // 大枪当前频率
    public float bigFrequence;
    // 大枪实时热量
    public float bigCurHeat;
    // 枪管实时热量修正值
    public float bigFixHeat;

    // 当前剩余缓冲能量
    public float curPower;
    // 实时功率限值
    public float fixPower;
    // 能量缓冲池总量
    public float cachePower;
    public Vector4 position;

    public bool sigWarningLevel3;

    public int warningCredit;
    //当前步兵死亡后，剩余复活时间
    public float remaindReviveTime;
	
	/// <summary>
	/// Eight slots, each null until assigned; ClearData leaves them as they are.
	/// </summary>
	public BuffItem[] buffSlots = new BuffItem[8];
	
	public RobotUIData()
	{
        
	}

    /// <summary>
    /// Resets the record in place so it can be reused. Most fields it sets go to 0, but cachePower
    /// becomes 60 and warningCredit becomes 9. Identity (robotType, robotID, teamID, both names),
    /// fixHP, levelUpExp, mask, position, robotModule, buffSlots, byAttackTotal, murderId and
    /// curRebornCD are left untouched.
    /// </summary>
    public void ClearData()
    {
        curHP = 0;
        //战场时间重置
        robotTime = 0;
        //等级、经验置0
       level = 0;
        exp = 0;
        //自定义数据置0
        customData1 = 0;
        customData2 = 0;
        customData3 = 0;
        
        // 小枪实时速度
        smallSpeed = 0;
        // 小枪实时速度修正值
        smallFixSpeed = 0;
        // 小枪实时热量
        smallCurHeat = 0;
        // 枪管实时热量修正值
        smallFixHeat = 0;
        // 小枪当前频率
        smallFrequence = 0;
        // 大枪实时速度
        bigSpeed = 0;
        // 大枪实时速度修正值
        bigFixSpeed = 0;
        // 大枪当前频率
        bigFrequence = 0;
        // 大枪实时热量
        bigCurHeat = 0;
        // 枪管实时热量修正值
        bigFixHeat = 0;

        // 当前剩余缓冲能量
        curPower = 0;
        // 实时功率限值
        fixPower = 0;
        // 能量缓冲池总量
        cachePower = 60;

        remaindReviveTime = 0;
        warningCredit = 9;

        bulletSum = 0;
        golfSum = 0;

		// Fresh objects replace the old ones, so any code still holding the previous
		// RTSHpChangeVal or robotStatus keeps the stale values.
		RTSHpChangeVal = new hp_change_detail_val();
		robotStatus = new RobotStatus();
    }
}

public class RobotModuleStatus
{
    //wifi模块
    public bool wifiModule;
    //rfid数量
    public byte rfidNum;
    //射速模块数量
    public byte shooterDetectNum;
	
	public byte uwbNum;//人型定位模块数量
	public bool uwb; //人型定位模块在线
    
	//血量模块数量
    public byte bloodNum;

    public byte strikeNum;
    //视频影传模块
    public byte cameraNum;
    //rfid 检测位
    public bool[] rfid = new bool[2];
    //blood 检测位
    public bool[] blood = new bool[3];
    //shooterDetect 检测位
    public bool[] shooterDetect = new bool[3];
    //strike 检测位
    public bool[] strike = new bool[16];
    //camera
    public bool camera;
}

public class RobotStatus
{
    //机器人联网转态
    public bool connState;
    //参加比赛
    public bool joinState;
    //机器人存活状态
    public bool survivalState;
    public int deathSubState;

    //高电平-报警，低电平-正常
    public bool wifiWeak;
    public bool moduleOnline;
    //电压低
    public bool batteryLow;
    //robot id冲突
    public bool idConflict;
}
