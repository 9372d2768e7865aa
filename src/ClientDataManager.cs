//客户端数据中心：登录状态、比赛进度、机器人与队伍数据
public class ClientDataManager
{
    /// <summary>
    /// Built on the first Instance access and then kept for the rest of the program.
    /// </summary>
    private static ClientDataManager m_ins;

    //登录
    public int ClientUserID;
    /// <summary>
    /// Set by LoginManager.Login from the robot id: red below 10, otherwise blue.
    /// </summary>
    public byte ClientTeamID;
    /// <summary>
    /// Holds an int of LoginStatus; it stays 0 (LOGOUT) until Login sets LOGIN.
    /// </summary>
    public int LoginStatus;
    public int Version;

    //比赛进度
    public int GameProgressStatus;
    public bool isPaused;
    public int GameCountDownTime;
    public int PrepareCountDownTime;
    public float GameLeftTime;
    public float MapYawOffset;

    //队伍与回合
    public TeamUIData[] teamInfos = new TeamUIData[2];
    public int ScoreRed;
    public int ScoreBlue;
    public int totalRound;
    public int currentRound;
    public int[] records = new int[7];

    //结算
    public ResultDataInfo ResultInfo;
    public int GameOverReason;
    public int WinTeamID;
    public int result_total_round;
    public int result_game_id;
    public int[] result_records = new int[7];

    //机器人，下标即机器人ID
    public RobotUIData[] robotsData = new RobotUIData[20];

    //枪管与准心
    public int gunType;
    public bool setGunSight;

    //能量机关，0红方 1蓝方
    public AttackRuneStatus[] attackRuneStatus = new AttackRuneStatus[2];

    //补给站，下标1..4
    public SupplyStatusSync[] supplyStatus = new SupplyStatusSync[5];

    //空中机器人
    public int airplaneStatus;
    public int airplaneEnery;
    public int airplaneAttackBullets;
    public int airplaneShootTime;
    public int airplaneFixTime;

    //学生机自定义数据
    public float data1;
    public float data2;
    public float data3;
    public byte mask;

    /// <summary>
    /// Fills every slot so readers never meet a null entry, and stamps each slot's robotID with its
    /// index, so slot 3 holds robot 3's data.
    /// </summary>
    public ClientDataManager()
    {
        for (int i = 0; i < robotsData.Length; i++)
        {
            robotsData[i] = new RobotUIData();
            robotsData[i].robotID = (byte)i;
        }
        for (int i = 0; i < teamInfos.Length; i++)
        {
            teamInfos[i] = new TeamUIData();
        }
    }

    /// <summary>
    /// The logged-in robot's entry, so the own-robot widgets follow the server sync.
    /// </summary>
    public RobotUIData rdata
    {
        get
        {
            // Indexes robotsData directly, so ClientUserID must lie in 0..19. Before any login it
            // is 0 and this returns the robot-0 placeholder; 25 would throw
            // IndexOutOfRangeException.
            return robotsData[ClientUserID];
        }
    }

    public static ClientDataManager Instance
    {
        get
        {
            // Lazy creation: the constructor runs once, on the first call, and every later call
            // gets the same object.
            if (m_ins == null)
            {
                m_ins = new ClientDataManager();
            }
            return m_ins;
        }
    }
}
