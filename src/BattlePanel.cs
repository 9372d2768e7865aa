/*
 * Runs the in-match heads-up display: Start builds widgets through the UI factory and subscribes
 * handlers for server and student-PC protocol messages on a notifier bound to the main loop, while
 * Update polls hotkeys, a heartbeat timeout and an FPS counter each frame. Sync messages are
 * copied into the shared ClientDataManager store, mapping the server's sixteen robot slots onto
 * robotsData indices 1–8 and 11–18. Notification messages become popups, warning prefabs or hit
 * effects. OnServerSync and Update share m_heartTime: each sync resets it, and Update logs out
 * after two seconds without one. Communication packets are relayed between the student PC, this
 * client and the server according to the receiver encoded in their header.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

using UnityEngine;


/// <summary>
/// Heads-up screen for a match: builds the widgets in Start, routes server and student-computer
/// messages to handlers, and handles panel hotkeys, cursor lock and the FPS readout. Awake
/// publishes this object as the static instance, so only the most recently awoken panel is
/// reachable through Instance.
/// </summary>
public class BattlePanel : MonoBehaviour
{
    /// <summary>
    /// Parent canvas found in Start; Update reads its gmGroundEntity, and every panel hotkey except
    /// Ctrl+L and the hero gun keys is ignored while that entity is non-null.
    /// </summary>
    MainCanvas mainCanvas;
    /// <summary>
    /// Parent transform handed to the factory when the hit-hint widget is created.
    /// </summary>
    public Transform bloodLayer;
    /// <summary>
    /// Parent transform handed to the factory when the overheat mask is created.
    /// </summary>
    public Transform heatLayer;

    /// <summary>
    /// Tracks the module panel's open state for the P toggle; it is kept separately from
    /// modulePanel.activeSelf, so it stays in step only if nothing else activates or hides that
    /// panel.
    /// </summary>
    private bool m_modulePanelActive;
    //containers of different widgets
    [HideInInspector]
    public GameObject modulePanel;
    [HideInInspector]
    public GameObject tabPanel;
    [HideInInspector]
    public GameObject helpPanel;
    [HideInInspector]
    public GameObject supplyPanel;
    [HideInInspector]
    public GameObject supplyWithoutExportButtonPanel;

    //robot death sequence queue
    [HideInInspector]
    public RobotDeathSequence destroySeq;
    //result sequence
    [HideInInspector]
    public ResultSequence m_resultSeq;

    /// <summary>
    /// Spawned under this panel's own transform when the client's own team activates a rune
    /// (OnRuneNotify, state 3).
    /// </summary>
    public GameObject runePrefab;
    /// <summary>
    /// Warning prefabs spawned under warningLayer by OnServerWarning for own-team warnings: level
    /// 1, level 2, and two level-3 variants chosen by whether the warned robot is the local one.
    /// </summary>
    public GameObject prefabWarningLevel1;
    public GameObject prefabWarningLevel2;
    public GameObject prefabWarningLevel2_2;
    public GameObject prefabWarningLevel3_5s;
    public GameObject prefabWarningLevel3_10s;

    public Transform warningLayer;

    public BuffWidget buffWidget;
    public MiddlePopupWidget middlePopupWidget;
    public WarningWidget warningWidget;
    public HitHintWidget hitHintWidget;
    public MessageWidget msgWidget;
    /// <summary>
    /// Base HP sliders located by object name in Start, after CreateMainUI has run.
    /// </summary>
    HorizontalHPSlider red_horizontalHPSlider;
    HorizontalHPSlider blue_horizontalHPSlider;

    OverHeatMask overHeatMaskWidget;
    /// <summary>
    /// Seconds since the last ServerSync while logged in; reset by OnServerSync and checked against
    /// a two-second limit in Update.
    /// </summary>
    float m_heartTime = 0.0f;

    #region FPS Display
    /// <summary>
    /// Realtime timestamp at which the current FPS sampling window began; starting at 0 makes the
    /// first window run from application start.
    /// </summary>
    double lastInterval;
    int frames = 0; //帧数
    float updateInterval = 0.5f; //更新一次的时间
    float fps; //fps数值
    public UILabel textfps;
    #endregion

    ClientDataManager m_data;
    [HideInInspector]
    public BattleState battleState;
    UIWidgetFactory m_uiFactory;

    int m_robotSubDeathType;

    GameObject m_RelivingWidget;
    GameObject m_airPlaneWidget;
    GameObject m_shootWidget;

    void Start()
    {
        m_data = ClientDataManager.Instance;
        // The notifier must exist before any AddEvent call below; OnDestroy clears it so the
        // handlers stop being invoked after the panel is gone.
        notifier = new Notifier(ThreadPool.MainLoop);
        m_uiFactory = UIWidgetFactory.Instance;
        // Panels are created before CreateMainUI, and m_uiFactory is assigned first because
        // CreateMainUI calls through it.
        tabPanel = UIWidgetFactory.CreateTabPanel();
        helpPanel = UIWidgetFactory.CreateHelpPanel();
        supplyPanel = UIWidgetFactory.CreateSupplyPanel();
        modulePanel = UIWidgetFactory.CreateSetModulePanel();
        CreateMainUI();
        mainCanvas = transform.GetComponentInParent<MainCanvas>();

        // GameObject.Find returns null when no object has this name, and GetComponent would then
        // throw, so this lookup relies on CreateMainUI (CreateBaseHP) having already produced
        // objects named RedBaseHP(Clone) and BlueBaseHP(Clone).
        red_horizontalHPSlider = GameObject.Find("RedBaseHP(Clone)").GetComponent<HorizontalHPSlider>();
        blue_horizontalHPSlider = GameObject.Find("BlueBaseHP(Clone)").GetComponent<HorizontalHPSlider>();

        m_modulePanelActive = false;

        // Buff configuration is read from the StreamingAssets folder before any sync data arrives.
        BuffConfig.LoadConfig(System.IO.Path.Combine(Application.streamingAssetsPath, "Config/BuffConfig.csv"));

        // The match starts with the cursor locked and hidden; the P, O and Ctrl+L hotkeys in
        // Update unlock it when a panel needs the mouse.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        notifier.AddEvent(ProtoDef.ServerSyncAck, OnServerSync);
        notifier.AddEvent(ProtoDef.ServerBaseSyncAck, OnServerBaseSync);
        notifier.AddEvent(ProtoDef.FirstSyncAck, OnFirstSync);
        notifier.AddEvent(ProtoDef.CurGameProgressAck, OnCurGameProgress);
        notifier.AddEvent(ProtoDef.TeamNameAndLogoAck, OnTeamInfoAck);
        notifier.AddEvent(ProtoDef.HitNotify, OnHitNotify);
        notifier.AddEvent(ProtoDef.FirstBlood, OnFirstBlood);
        notifier.AddEvent(ProtoDef.WarningAck, OnServerWarning);
        notifier.AddEvent(ProtoDef.OverLimit, OnOverLimit);
        notifier.AddEvent(ProtoDef.WeaponFire, OnWeaponFireNotify);
        notifier.AddEvent(ProtoDef.RobotDeathNotify, OnRobotDeath);
        notifier.AddEvent(ProtoDef.ResultDataAck, OnResultDataInfo);
        notifier.AddEvent(ProtoDef.JudgeMessage, OnJudgeMsg);
        notifier.AddEvent(ProtoDef.RobotStatusNotify, OnRobotStatusNotify);
        notifier.AddEvent(ProtoDef.RuneSyncAck, OnAttackRuneSync);
        notifier.AddEvent(ProtoDef.RuneNotify, OnRuneNotify);

        notifier.AddEvent(ProtoDef.RobotResurgenceNotify, OnRobotResurgence);
        notifier.AddEvent(ProtoDef.RobotUpgradeNotify, OnRobotUpgrade);

        notifier.AddEvent(ProtoDef.BaseDefenceNotify, OnBaseDefenceNotify);

        notifier.AddEvent(ProtoDef.MapOffsetAck, OnMapAngleOffset);
        notifier.AddEvent(ProtoDef.ClientVersionQuery, OnVersionQuery);

        // Cached here so progress handlers can switch state; it is assigned before the remaining
        // handlers are registered.
        battleState = BattleState.Instance;

        //通讯协议
        notifier.AddEvent(ProtoDef.ServerToClient, OnCommunicationByServer);
        //通讯协议（学生机上发）
        notifier.AddEvent(ProtoDef.StudentPCToClient, OnCommunicationByStudentPC);

        //补给站状态
        notifier.AddEvent(ProtoDef.UpdateSupplyDataSync, OnSupplySync);
        notifier.AddEvent(ProtoDef.ElevatorNotify, OnElevatorNotify);
    }

    /// <summary>
    /// Polls input each frame; the panel hotkeys are gated on the same canvas condition, so none of
    /// them act while gmGroundEntity is set.
    /// </summary>
    private void Update()
    {
        // P toggles the module panel, and the cursor follows it: unlocked and visible while open,
        // locked and hidden when closed.
        if (Input.GetKeyDown(KeyCode.P) && mainCanvas.gmGroundEntity == null)
        {
            if (!m_modulePanelActive)
            {
                modulePanel.SetActive(true);
                m_modulePanelActive = true;
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }
            else
            {
                modulePanel.SetActive(false);
                m_modulePanelActive = false;
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
        }

        // F1 and Tab behave as hold-to-show keys: the panel is shown on key down and hidden on key
        // up.
        if (Input.GetKeyDown(KeyCode.F1) && mainCanvas.gmGroundEntity == null)
        {
            helpPanel.SetActive(true);
        }
        if (Input.GetKeyUp(KeyCode.F1) && mainCanvas.gmGroundEntity == null)
        {
            helpPanel.SetActive(false);
        }

        // O toggles the supply panel based on its own activeSelf rather than on a separate flag.
        if (Input.GetKeyDown(KeyCode.O) && mainCanvas.gmGroundEntity == null)
        {
            if (supplyPanel.activeSelf)
            {
                supplyPanel.SetActive(false);
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
            else
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
                supplyPanel.SetActive(true);
            }
        }

        if (Input.GetKeyDown(KeyCode.Tab) && mainCanvas.gmGroundEntity == null)
        {
            tabPanel.SetActive(true);
        }
        if (Input.GetKeyUp(KeyCode.Tab) && mainCanvas.gmGroundEntity == null)
        {
            tabPanel.SetActive(false);
        }

        // Heartbeat watchdog: while logged in, elapsed time accumulates, and if more than 2
        // seconds pass without OnServerSync resetting it, the client logs out and wipes all robot
        // data. For example, at 60 FPS about 121 frames without a sync trigger this.
        if (m_data.LoginStatus == (int)LoginStatus.LOGIN)
        {
            m_heartTime += Time.deltaTime;
            if (m_heartTime > 2.0f)
            {
                Debug.Log("UDP");
                m_heartTime = 0.0f;
                UILoginManager.Instance.Logout();
                ClearAllData();
            }
        }

        // Ctrl+L swaps between Locked and None only; a cursor in any other lock mode is left
        // unchanged.
        if (Input.GetKeyDown(KeyCode.L) && Input.GetKey(KeyCode.LeftControl))
        {
            if (Cursor.lockState == CursorLockMode.None)
            {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
            else if (Cursor.lockState == CursorLockMode.Locked)
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }
        }

        #region FPS Control
        // FPS is averaged over windows of at least updateInterval seconds: for example, 31 frames
        // counted when 0.52 s have elapsed since lastInterval gives 31 / 0.52 ≈ 59.6, after which
        // the counter and window restart.
        frames++;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            fps = (float)(frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
            textfps.text = string.Empty + fps;
        }
        #endregion

        // Only a logged-in hero robot can switch guns: key 1 selects gunType 0 and key 2 selects
        // gunType 1.
        if(m_data.LoginStatus == (int)LoginStatus.LOGIN && m_data.rdata.robotType == RobotType.RobotHero)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                m_data.gunType = 0;
            }
            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                m_data.gunType = 1;
            }
        }
    }

    /// <summary>
    /// Clears every entry of robotsData, including the slots that the sync handlers never write;
    /// called after the heartbeat timeout logs out.
    /// </summary>
    void ClearAllData()
    {
        for (int i = 0; i < m_data.robotsData.Length; i++)
        {
            m_data.robotsData[i].ClearData();
        }
    }
    /// <summary>
    /// Instantiates the HUD widgets through the factory and keeps components only from those this
    /// panel drives directly: buff, hit hint, message and overheat mask. The airplane widget object
    /// is also stored.
    /// </summary>
    void CreateMainUI()
    {
        GameObject heatGo = m_uiFactory.CreateOverHeatMask(heatLayer);
        GameObject hitHintGo = m_uiFactory.CreateHitHint(bloodLayer);
        m_uiFactory.CreateTopWidget();
        m_uiFactory.CreateBaseHP();
        m_uiFactory.CreateMap();
        GameObject msgGo = m_uiFactory.CreateMessageWidget();
        GameObject buffGo = m_uiFactory.CreateBuffWidget();
        m_uiFactory.CreateOverLimitWidget();
        m_uiFactory.CreateHpWidget();
        m_airPlaneWidget = m_uiFactory.CreateAirplaneWidget();
        m_uiFactory.CreateDeathWidget();
        m_uiFactory.CreateShootWidget();
        m_uiFactory.CreateIdentifierWidget();
        m_uiFactory.CreateStatusLight();

        buffWidget = buffGo.GetComponent<BuffWidget>();
        hitHintWidget = hitHintGo.GetComponent<HitHintWidget>();
        msgWidget = msgGo.GetComponent<MessageWidget>();

        overHeatMaskWidget = heatGo.GetComponent<OverHeatMask>();
    }
    #region Notify
    /// <summary>
    /// Stores the match result in the shared data store and then starts a fresh ResultSequence.
    /// </summary>
    void OnResultDataInfo(RecvProtoEvent ev)
    {
        ResultDataInfo proto = (ResultDataInfo)ev.proto;
        m_data.ResultInfo = proto;
        m_data.GameOverReason = proto.gameOverReasonID;
        m_data.WinTeamID = proto.winner;
        m_data.result_total_round = proto.total_round;
        m_data.result_game_id = proto.GameID;
        // Exactly seven round records are copied, so proto.records and m_data.result_records must
        // each hold at least seven entries.
        for (int i = 0; i < 7; i++)
            m_data.result_records[i] = proto.records[i];

        // Any sequence left from an earlier result is released before it is replaced, so a
        // repeated result message does not leave two sequences running.
        if (m_resultSeq != null)
            m_resultSeq.Release();

        m_resultSeq = new ResultSequence();
        Debug.Log("收到结算协议");
    }

    /// <summary>
    /// Ignores fire notifications for any robot other than the local one.
    /// </summary>
    void OnWeaponFireNotify(RecvProtoEvent ev)
    {
        WeaponFireNotify ntf = (WeaponFireNotify)ev.proto;
        if (m_data.rdata.robotID != ntf.robotid)
            return;

    }
    /// <summary>
    /// Hit effects play only when the local robot is hit, on the armor plate number carried in the
    /// message.
    /// </summary>
    void OnHitNotify(RecvProtoEvent ev)
    {
        HitNotify hitNotify = (HitNotify)ev.proto;
        if (m_data.rdata.robotID != hitNotify.robotId) return;

        hitHintWidget.PlayHitEffect(hitNotify.armorNumber);
    }

    void OnJudgeMsg(RecvProtoEvent ev)
    {
        JudgeMessage ntf = (JudgeMessage)ev.proto;
        // The message arrives as a fixed-size UTF-8 buffer; the text is cut at the first NUL found
        // after position 0, so a buffer that begins with NUL is passed on uncut.
        string msg = System.Text.Encoding.UTF8.GetString(ntf.message);
        int index = msg.IndexOf('\0');
        if (index > 0)
        {
            msg = msg.Substring(0, index);
        }
        msgWidget.AddMessage(msg, 0);
        Debug.Log(msg);
    }

    /// <summary>
    /// Indexes robotsData directly by robotUserId, so that ID must already be a valid array index,
    /// and copies the eight status flags into the stored status.
    /// </summary>
    void OnRobotStatusNotify(RecvProtoEvent ev)
    {
        RobotStatusNotify ntf = (RobotStatusNotify)ev.proto;
        RobotStatus status = m_data.robotsData[ntf.robotUserId].robotStatus;
        status.connState = ntf.connState;
        status.joinState = ntf.joinState;
        status.survivalState = ntf.survivalState;
        status.deathSubState = ntf.deathSubState;
        status.moduleOnline = ntf.moduleOnline;
        status.batteryLow = ntf.batteryLow;
        status.wifiWeak = ntf.wifiWeak;
        status.idConflict = ntf.idConflict;
    }

    /// <summary>
    /// Applies round counts, seven records and both teams' names and logos; team index 0 feeds
    /// ScoreRed and index 1 feeds ScoreBlue.
    /// </summary>
    void OnTeamInfoAck(RecvProtoEvent ev)
    {
        TeamNameAndLogos proto = (TeamNameAndLogos)ev.proto;

        m_data.totalRound = proto.totalRound;
        m_data.currentRound = proto.currentRound;
        for (int i = 0; i < 7; i++)
        {
            m_data.records[i] = proto.records[i];
        }
        for (int i = 0; i < 2; i++)
        {
            m_data.teamInfos[i].team_id = proto.teamsInfo[i].team_id;
            // Strings are decoded from fixed-size byte fields; only college_name has its trailing
            // NUL padding trimmed, so the other fields keep their padding.
            m_data.teamInfos[i].team_name = System.Text.Encoding.UTF8.GetString(proto.teamsInfo[i].team_name);
            m_data.teamInfos[i].team_draw = System.Text.Encoding.UTF8.GetString(proto.teamsInfo[i].team_draw);
            m_data.teamInfos[i].emblem = System.Text.Encoding.UTF8.GetString(proto.teamsInfo[i].emblem);
            m_data.teamInfos[i].college_name = System.Text.Encoding.UTF8.GetString(proto.teamsInfo[i].college_name);
            m_data.teamInfos[i].college_name = m_data.teamInfos[i].college_name.TrimEnd('\0');
            m_data.teamInfos[i].college_logo = System.Text.Encoding.UTF8.GetString(proto.teamsInfo[i].college_logo);
            m_data.teamInfos[i].score = proto.teamsInfo[i].score;
        }
        m_data.ScoreRed = m_data.teamInfos[0].score;
        m_data.ScoreBlue = m_data.teamInfos[1].score;
    }

    /// <summary>
    /// Unsubscribes all protocol handlers registered in Start.
    /// </summary>
    void OnDestroy()
    {
        notifier.Clear();
    }

    void OnGUI()
    {
    }

    //sync data with server
    void OnServerSync(RecvProtoEvent ev)
    {
        // Any ServerSync counts as a heartbeat, which is why m_heartTime is reset before anything
        // else.
        ServerSync ntf = (ServerSync)ev.proto;
        m_heartTime = 0.0f;
        //time of count down
        if (m_data.GameProgressStatus == GameProgressType.BATTLE)
        {
            // Seconds are rounded up for display: a leftTime of 12.3 shows 13, and 12.0 stays 12.
            m_data.GameCountDownTime = (int)Math.Ceiling(ntf.leftTime);
            m_data.GameLeftTime = ntf.leftTime;
        }
        else
        {
            m_data.PrepareCountDownTime = (int)Math.Ceiling(ntf.leftTime);
            // Outside the battle phase, the countdown applies to preparation, and GameLeftTime is
            // pinned at 420 rather than taken from the message.
            m_data.GameLeftTime = 420;
        }

        //red team
        for (int i = 0; i <= 7; i++)
        {
            UpdateRobotSyncData(i + 1, i, ntf);
        }
        //blue team
        for (int i = 8; i <= 15; i++)
        {
            UpdateRobotSyncData(i + 3, i, ntf);
        }
    }

    /// <summary>
    /// Copies one robot's sync record into its store entry: HP, position (compass heading in w),
    /// module counts and IDs, shooter speed, heat and frequency, power, custom data, experience,
    /// damage data, buffs, warning credit, shot counts and revive time.
    /// </summary>
    void UpdateRobotSyncData(int robotIndex, int syncIndex, ServerSync syncpack)
    {
        m_data.robotsData[robotIndex].curHP = syncpack.robotsSyncData[syncIndex].curhp;
        m_data.robotsData[robotIndex].position.x = syncpack.robotsSyncData[syncIndex].x;
        m_data.robotsData[robotIndex].position.y = syncpack.robotsSyncData[syncIndex].y;
        m_data.robotsData[robotIndex].position.z = syncpack.robotsSyncData[syncIndex].z;
        m_data.robotsData[robotIndex].position.w = syncpack.robotsSyncData[syncIndex].compass;

        //module
        m_data.robotsData[robotIndex].robotModule.wifiModule = syncpack.robotsSyncData[syncIndex].wifiModule;

        m_data.robotsData[robotIndex].robotModule.rfidNum = syncpack.robotsSyncData[syncIndex].rfidNum;
        // The fixed-length module arrays receive exactly 2 RFID, 3 blood, 3 shooter-detect and 10
        // strike entries, so the stored arrays must be at least that long whatever the matching
        // count field says.
        m_data.robotsData[robotIndex].robotModule.rfid[0] = syncpack.robotsSyncData[syncIndex].rfid0;
        m_data.robotsData[robotIndex].robotModule.rfid[1] = syncpack.robotsSyncData[syncIndex].rfid1;

        m_data.robotsData[robotIndex].robotModule.bloodNum = syncpack.robotsSyncData[syncIndex].bloodNum;
        m_data.robotsData[robotIndex].robotModule.blood[0] = syncpack.robotsSyncData[syncIndex].blood0;
        m_data.robotsData[robotIndex].robotModule.blood[1] = syncpack.robotsSyncData[syncIndex].blood1;
        m_data.robotsData[robotIndex].robotModule.blood[2] = syncpack.robotsSyncData[syncIndex].blood2;

        m_data.robotsData[robotIndex].robotModule.shooterDetectNum = syncpack.robotsSyncData[syncIndex].shooterDetectNum;
        m_data.robotsData[robotIndex].robotModule.shooterDetect[0] = syncpack.robotsSyncData[syncIndex].shooterDetect0;
        m_data.robotsData[robotIndex].robotModule.shooterDetect[1] = syncpack.robotsSyncData[syncIndex].shooterDetect1;
        m_data.robotsData[robotIndex].robotModule.shooterDetect[2] = syncpack.robotsSyncData[syncIndex].shooterDetect2;

        m_data.robotsData[robotIndex].robotModule.uwbNum = syncpack.robotsSyncData[syncIndex].uwbNum;
        m_data.robotsData[robotIndex].robotModule.uwb = syncpack.robotsSyncData[syncIndex].uwb;

        m_data.robotsData[robotIndex].robotModule.strikeNum = syncpack.robotsSyncData[syncIndex].strikeNum;
        m_data.robotsData[robotIndex].robotModule.strike[0] = syncpack.robotsSyncData[syncIndex].strike0;
        m_data.robotsData[robotIndex].robotModule.strike[1] = syncpack.robotsSyncData[syncIndex].strike1;
        m_data.robotsData[robotIndex].robotModule.strike[2] = syncpack.robotsSyncData[syncIndex].strike2;
        m_data.robotsData[robotIndex].robotModule.strike[3] = syncpack.robotsSyncData[syncIndex].strike3;
        m_data.robotsData[robotIndex].robotModule.strike[4] = syncpack.robotsSyncData[syncIndex].strike4;
        m_data.robotsData[robotIndex].robotModule.strike[5] = syncpack.robotsSyncData[syncIndex].strike5;
        m_data.robotsData[robotIndex].robotModule.strike[6] = syncpack.robotsSyncData[syncIndex].strike6;
        m_data.robotsData[robotIndex].robotModule.strike[7] = syncpack.robotsSyncData[syncIndex].strike7;
        m_data.robotsData[robotIndex].robotModule.strike[8] = syncpack.robotsSyncData[syncIndex].strike8;
        m_data.robotsData[robotIndex].robotModule.strike[9] = syncpack.robotsSyncData[syncIndex].strike9;

        m_data.robotsData[robotIndex].robotModule.cameraNum = syncpack.robotsSyncData[syncIndex].cameraNum;
        m_data.robotsData[robotIndex].robotModule.camera = syncpack.robotsSyncData[syncIndex].camera;

        m_data.robotsData[robotIndex].smallSpeed = syncpack.robotsSyncData[syncIndex].curSmallSpeed;
        m_data.robotsData[robotIndex].smallCurHeat = syncpack.robotsSyncData[syncIndex].curSmallHeatEnergy;

        m_data.robotsData[robotIndex].bigSpeed = syncpack.robotsSyncData[syncIndex].curBigSpeed;
        m_data.robotsData[robotIndex].bigCurHeat = syncpack.robotsSyncData[syncIndex].curBigHeatEnergy;

        m_data.robotsData[robotIndex].smallFrequence = syncpack.robotsSyncData[syncIndex].curSmallFreq;
        m_data.robotsData[robotIndex].bigFrequence = syncpack.robotsSyncData[syncIndex].curBigFreq;

        m_data.robotsData[robotIndex].curPower = syncpack.robotsSyncData[syncIndex].curPower;
        m_data.robotsData[robotIndex].cachePower = syncpack.robotsSyncData[syncIndex].cachePower;

        m_data.robotsData[robotIndex].customData1 = syncpack.robotsSyncData[syncIndex].coustomData1;
        m_data.robotsData[robotIndex].customData2 = syncpack.robotsSyncData[syncIndex].coustomData2;
        m_data.robotsData[robotIndex].customData3 = syncpack.robotsSyncData[syncIndex].coustomData3;

        m_data.robotsData[robotIndex].mask = syncpack.robotsSyncData[syncIndex].mask;

        m_data.robotsData[robotIndex].exp = syncpack.robotsSyncData[syncIndex].curExp;

        m_data.robotsData[robotIndex].RTSHpChangeVal = syncpack.robotsSyncData[syncIndex].rtsDmgData;

        m_data.robotsData[robotIndex].byAttackTotal = syncpack.robotsSyncData[syncIndex].byAttackTotal;
        m_data.robotsData[robotIndex].murderId = syncpack.robotsSyncData[syncIndex].murderId;

        m_data.robotsData[robotIndex].buffSlots = syncpack.robotsSyncData[syncIndex].buffSlot.buffArray;

        m_data.robotsData[robotIndex].warningCredit = syncpack.robotsSyncData[syncIndex].warningCredit;

        m_data.robotsData[robotIndex].bulletSum = syncpack.robotsSyncData[syncIndex].smallBulletsShootCnt;
        m_data.robotsData[robotIndex].golfSum = syncpack.robotsSyncData[syncIndex].bigBulletsShootCnt;

        m_data.robotsData[robotIndex].remaindReviveTime = syncpack.robotsSyncData[syncIndex].remaindReviveTime;
    }

    //RTS update data
    void OnServerBaseSync(RecvProtoEvent ev)
    {
        // Copies fixed per-robot limits and level data using the same slot mapping as
        // OnServerSync, written here from the store side: index i is read from slot i-1 for red
        // and from slot i-3 for blue, so index 11 reads slot 8.
        ServerBaseSync ntf = (ServerBaseSync)ev.proto;

        //update the base data of robot
        for (int i = 1; i <= 8; i++)
        {
            int protoIndex = i - 1;

            m_data.robotsData[i].robotType = ntf.robotsBaseSyncData[protoIndex].type;
            m_data.robotsData[i].fixHP = ntf.robotsBaseSyncData[protoIndex].fixHp;
            m_data.robotsData[i].smallFixHeat = ntf.robotsBaseSyncData[protoIndex].fixSmallHeatEnergy;
            m_data.robotsData[i].bigFixHeat = ntf.robotsBaseSyncData[protoIndex].fixBigHeatEnergy;
            m_data.robotsData[i].smallFixSpeed = ntf.robotsBaseSyncData[protoIndex].fixSmallSpeed;
            m_data.robotsData[i].bigFixSpeed = ntf.robotsBaseSyncData[protoIndex].fixBigSpeed;
            m_data.robotsData[i].fixPower = ntf.robotsBaseSyncData[protoIndex].fixPower;
            m_data.robotsData[i].level = ntf.robotsBaseSyncData[protoIndex].level;
            m_data.robotsData[i].levelUpExp = ntf.robotsBaseSyncData[protoIndex].fixExpUpgradeNeed;
            m_data.robotsData[i].curRebornCD = ntf.robotsBaseSyncData[protoIndex].curRebornCD;
        }
        //blue team
        for (int i = 11; i <= 18; i++)
        {
            int protoIndex = i - 3;

            m_data.robotsData[i].robotType = ntf.robotsBaseSyncData[protoIndex].type;
            m_data.robotsData[i].fixHP = ntf.robotsBaseSyncData[protoIndex].fixHp;
            m_data.robotsData[i].smallFixHeat = ntf.robotsBaseSyncData[protoIndex].fixSmallHeatEnergy;
            m_data.robotsData[i].bigFixHeat = ntf.robotsBaseSyncData[protoIndex].fixBigHeatEnergy;
            m_data.robotsData[i].smallFixSpeed = ntf.robotsBaseSyncData[protoIndex].fixSmallSpeed;
            m_data.robotsData[i].bigFixSpeed = ntf.robotsBaseSyncData[protoIndex].fixBigSpeed;
            m_data.robotsData[i].fixPower = ntf.robotsBaseSyncData[protoIndex].fixPower;
            m_data.robotsData[i].level = ntf.robotsBaseSyncData[protoIndex].level;
            m_data.robotsData[i].levelUpExp = ntf.robotsBaseSyncData[protoIndex].fixExpUpgradeNeed;
            m_data.robotsData[i].curRebornCD = ntf.robotsBaseSyncData[protoIndex].curRebornCD;
        }
    }
    /// <summary>
    /// BattleState is switched only when the reported progress differs from the stored one, so
    /// repeated progress messages do not re-enter the same state; the pause flag is applied on
    /// every message.
    /// </summary>
    void OnCurGameProgress(RecvProtoEvent ev)
    {
        CurrentProgress ntf = (CurrentProgress)ev.proto;

        if (m_data.GameProgressStatus != ntf.curProgress)
        {
            battleState.SetState(ntf.curProgress);
        }
        m_data.isPaused = ntf.isPaused;
    }

    /// <summary>
    /// The first sync sets the battle state unconditionally, then seeds every robot's status with
    /// the usual mapping: slots 0–7 go to 1–8 and slots 8–15 go to 11–18.
    /// </summary>
    void OnFirstSync(RecvProtoEvent ev)
    {
        FirstSync ntf = (FirstSync)ev.proto;
        battleState.SetState(ntf.battleFirstData.progress);
        m_data.isPaused = ntf.battleFirstData.isPaused;

        //initialize robot status
        for (int i = 0; i < 8; i++)
        {
            RobotStatus status = m_data.robotsData[i + 1].robotStatus;
            status.connState = ntf.robotstatus[i].connState;
            status.joinState = ntf.robotstatus[i].joinState;
            status.survivalState = ntf.robotstatus[i].survivalState;
            status.deathSubState = ntf.robotstatus[i].deathSubState;
            status.moduleOnline = ntf.robotstatus[i].moduleOnline;
            status.batteryLow = ntf.robotstatus[i].batteryLow;
            status.wifiWeak = ntf.robotstatus[i].wifiWeak;
            status.idConflict = ntf.robotstatus[i].idConflict;
        }
        //blue
        for (int i = 8; i < 16; i++)
        {
            RobotStatus status = m_data.robotsData[i + 3].robotStatus;
            status.connState = ntf.robotstatus[i].connState;
            status.joinState = ntf.robotstatus[i].joinState;
            status.survivalState = ntf.robotstatus[i].survivalState;
            status.deathSubState = ntf.robotstatus[i].deathSubState;
            status.moduleOnline = ntf.robotstatus[i].moduleOnline;
            status.batteryLow = ntf.robotstatus[i].batteryLow;
            status.wifiWeak = ntf.robotstatus[i].wifiWeak;
            status.idConflict = ntf.robotstatus[i].idConflict;
        }

        // The map yaw offset from the first sync can later be replaced by OnMapAngleOffset.
        m_data.MapYawOffset = ntf.courtYawOffset;
    }

    /// <summary>
    /// Power and speed overruns both play the generic hit effect with armor number -1; the effect
    /// is skipped while the local HP is negative, and any other type does nothing.
    /// </summary>
    void OnOverLimit(RecvProtoEvent ev)
    {
        OverLimitNotify ntf = (OverLimitNotify)ev.proto;
        if (m_data.rdata.curHP < 0) return;
        switch (ntf.type)
        {
            case HpChangeType.OVER_POWER:
                hitHintWidget.PlayHitEffect(-1);
                break;
            case HpChangeType.OVER_SPEED:
                hitHintWidget.PlayHitEffect(-1);
                break;
        }
    }

    //type: 1 level 1 warning     2 level 2 warning     3 level 3 warning
    //robot id
    void OnServerWarning(RecvProtoEvent ev)
    {
        // Warnings for the client's own team spawn a prefab under warningLayer; warnings for the
        // other team only add a level-2 text message. Unknown types are ignored.
        WarningNotify ntf = (WarningNotify)ev.proto;

        switch (ntf.type)
        {
            case 1:
                if (ntf.team == m_data.ClientTeamID)
                {
                    GameObject g = MonoBehaviour.Instantiate(prefabWarningLevel1, warningLayer, false);
                }
                else
                {
                    msgWidget.AddMessage("敌方1级警告", 2);
                }

                break;

            case 2:
                if (ntf.team == m_data.ClientTeamID)
                {
                    GameObject g = MonoBehaviour.Instantiate(prefabWarningLevel2, warningLayer, false);
                }
                else
                {
                    msgWidget.AddMessage("敌方2级警告", 2);
                }
                break;
            case 3:
                if (ntf.team == m_data.ClientTeamID)
                {
                    //需要判断是哪一台机器人
                    if (ntf.robotID == m_data.rdata.robotID)
                    {
                        GameObject g = MonoBehaviour.Instantiate(prefabWarningLevel3_10s, warningLayer, false);
                    }
                    else
                    {
                        GameObject g = MonoBehaviour.Instantiate(prefabWarningLevel3_5s, warningLayer, false);
                    }

                }
                else
                {
                    msgWidget.AddMessage("敌方3级警告", 2);
                }
                break;
            default:
                break;
        }
    }

    void OnFirstBlood(RecvProtoEvent ev)
    {
        first_blood proto = (first_blood)ev.proto;
        byte robotId = proto.robotID;
    }

    /// <summary>
    /// Validates the dead robot's ID before any lookup: IDs of 20 or more are logged as errors and
    /// dropped, and 8 and 18 are treated as bases and only logged.
    /// </summary>
    void OnRobotDeath(RecvProtoEvent ev)
    {
        RobotDeathNotify proto = (RobotDeathNotify)ev.proto;

        byte robotId = proto.robotid_death;
        if (robotId >= 20)
        {
            Debug.LogErrorFormat("机器人死亡协议ID有异常，robotId:{0}, deathReason:{1}, bFirst:{2}", proto.robotid_death, proto.deathReason, proto.bFirstBlood);
            return;
        }

        if (robotId == 8 || robotId == 18)
        {
            Debug.LogFormat("基地{0}被消灭", robotId);
            return;
        }

        // The robot type is read with the original ID, before the blue ID is reduced.
        int robotType = m_data.robotsData[robotId].robotType;
        int robotTeam = 0;

        // Team 1 covers IDs 1–8 and team 2 covers IDs 11–18, with blue reduced to the same 1–8
        // range (for example, 15 becomes 5). IDs 0, 9, 10 and 19 leave robotTeam at 0.
        if (robotId >= 1 && robotId <= 8)
        {
            robotTeam = 1;
        }
        else if (robotId >= 11 && robotId <= 18)
        {
            robotTeam = 2;
            robotId -= 10;
        }

        string deathReason = string.Empty;

        if (proto.deathReason == HpChangeType.SERVER_KILL)
        {
            deathReason = "被罚下";
        }
        else
        {
            deathReason = "阵亡";
        }


        string printText = string.Empty;

        if (m_data.ClientTeamID == robotTeam)
        {
            if (proto.bFirstBlood == true)
            {
                printText = ",敌方获得我方一血";
            }
        }
        else
        {
            if (proto.bFirstBlood == true)
            {
                printText = ",我方获得敌方一血";
            }
        }
    }

    /// <summary>
    /// Copies the status of both attack runes, indices 0 and 1.
    /// </summary>
    void OnAttackRuneSync(RecvProtoEvent ev)
    {
        AttackRuneStatusSyncData proto = (AttackRuneStatusSyncData)ev.proto;

        for (int i = 0; i < 2; i++)
        {
            m_data.attackRuneStatus[i].status = proto.attackRuneStatus[i].status;
        }
    }

    /// <summary>
    /// Rune 23 counts as the enemy's for a red client and rune 22 for a blue client; any other
    /// combination leaves teamFlag empty, meaning the client's own rune.
    /// </summary>
    void OnRuneNotify(RecvProtoEvent ev)
    {
        RuneNotify proto = (RuneNotify)ev.proto;
        int level = 0;
        string teamFlag = String.Empty;
        string msg = String.Empty;
        if (m_data.ClientTeamID == TeamIDType.TeamRed && proto.runeId == 23)
        {
            teamFlag = "敌方";
        }
        if (m_data.ClientTeamID == TeamIDType.TeamBlue && proto.runeId == 22)
        {
            teamFlag = "敌方";
        }
        // The prefix is joined to the message key, so enemy and own rune messages are looked up
        // under different localisation keys; enemy messages use level 0 and own messages level 2.
        if (proto.state == 2)
        {
            msg = LanguageManager.GetString(teamFlag + "能量机关可激活");
            if (teamFlag == "敌方")
            {
                level = 0;
            }
            else
            {
                level = 2;
            }
        }
        if (proto.state == 3)
        {
            msg = LanguageManager.GetString(teamFlag + "能量机关已激活");
            if (teamFlag == "敌方")
            {
                level = 0;
            }
            else
            {
                level = 2;
            }
        }

        // For a state other than 2 or 3, msg stays empty and level stays 0 when this is shown.
        MessageWidget.ShowMessage(msg, level, false);

        // The rune effect prefab is spawned only for the client's own rune reaching state 3.
        if (teamFlag != "敌方" && proto.state == 3)
        {
            GameObject g = MonoBehaviour.Instantiate(runePrefab, transform, false);

        }
    }

    /// <summary>
    /// Decodes the revived robot's ID into team and per-team number: IDs up to 8 are red, with 0
    /// treated as 8, and larger IDs are blue minus 10 (for example, 13 becomes blue 3).
    /// </summary>
    void OnRobotResurgence(RecvProtoEvent ev)
    {
        RobotResurgenceNotify proto = (RobotResurgenceNotify)ev.proto;
        int robotId = proto.robotid_survival;
        int robotTeam = 0;
        int robotType = proto.robotType;
        string robotTeamText = string.Empty;

        if (robotId <= 8)
        {
            if (robotId == 0)
            {
                robotId = 8;
            }
            robotTeam = 1;
        }
        else
        {
            robotId -= 10;
            robotTeam = 2;
        }

        switch (robotTeam)
        {
            case 1:
                robotTeamText = LanguageManager.GetString("红方");
                break;
            case 2:
                robotTeamText = LanguageManager.GetString("蓝方");
                break;
        }
    }

    /// <summary>
    /// Uses the same team decoding as OnRobotResurgence; the robot type is read from the store
    /// before the ID is remapped.
    /// </summary>
    void OnRobotUpgrade(RecvProtoEvent ev)
    {
        RobotUpgradeNotify proto = (RobotUpgradeNotify)ev.proto;
        int robotId = proto.robotid_upgrade;
        int levelOld = proto.level_old;
        int levelNew = proto.level_new;
        int robotType = m_data.robotsData[robotId].robotType;
        int robotTeam = 0;
        string robotTeamText = string.Empty;
        string robotTypeText = string.Empty;

        if (robotId <= 8)
        {
            if (robotId == 0)
            {
                robotId = 8;
            }
            robotTeam = 1;
        }
        else
        {
            robotId -= 10;
            robotTeam = 2;
        }

        switch (robotTeam)
        {
            case 1:
                robotTeamText = LanguageManager.GetString("红方");
                break;
            case 2:
                robotTeamText = LanguageManager.GetString("蓝方");
                break;
        }

        // Type 1 maps to infantry, 2 to hero and 4 to engineer; every other type falls back to the
        // default label.
        switch (robotType)
        {
            case 1:
                robotTypeText = LanguageManager.GetString("步兵");
                break;
            case 4:
                robotTypeText = LanguageManager.GetString("工程");
                break;
            case 2:
                robotTypeText = LanguageManager.GetString("英雄");
                break;
            default:
                robotTypeText = LanguageManager.GetString("栋梁");
                break;
        }
    }

    /// <summary>
    /// Base 8 is team 1 and base 18 is team 2; any other base ID leaves team at 0.
    /// </summary>
    void OnBaseDefenceNotify(RecvProtoEvent ev)
    {
        BaseDefenceNotify ntf = (BaseDefenceNotify)ev.proto;
        int team = 0;
        if (ntf.baseid == 8)
        {
            team = 1;
        }
        else if (ntf.baseid == 18)
        {
            team = 2;
        }

        if (m_data.ClientTeamID != team)
        {
            // A defenceType of 100 announces that invincibility has ended; any other value is
            // shown as a percentage, so 50 produces the "50%" defence message. Enemy messages use
            // level 2 and own-team messages level 1.
            if (ntf.defenceType == 100)
            {
                msgWidget.AddMessage("敌方基地无敌解除", 2);
            }
            else
            {
                msgWidget.AddMessage("敌方基地" + ntf.defenceType + "%防御解除", 2);
            }
        }
        else
        {
            if (ntf.defenceType == 100)
            {
                msgWidget.AddMessage("我方基地无敌解除", 1);
            }
            else
            {
                msgWidget.AddMessage("我方基地" + ntf.defenceType + "%防御解除", 1);
            }
        }
    }

    void OnMapAngleOffset(RecvProtoEvent ev)
    {
        MapAngleOffset proto = (MapAngleOffset)ev.proto;
        m_data.MapYawOffset = proto.yawOffset;
    }

    /// <summary>
    /// Replies to the server's version query with the locally stored client version.
    /// </summary>
    void OnVersionQuery(RecvProtoEvent ev)
    {
        ClientVersion version = new ClientVersion();
        version.version = m_data.Version;
        byte[] buffer = ProtoManager.StructToBytes(version);
        UINetManager.Instance.SendProto(ProtoDef.ClientVersionAck, buffer);
    }

    /// <summary>
    /// Reads the Communication header from the start of the payload and routes by receiver type:
    /// packets for the student PC are re-encoded and posted to its thread loop, and packets for a
    /// robot client are handled here. Both tests use the same receiver, so at most one branch runs.
    /// </summary>
    void OnCommunicationByServer(RecvProtoEvent recv)
    {
        CommunicationByteData proto = (CommunicationByteData)recv.proto;
        Communication head = (Communication)ProtoManager.BytesToStruct(proto.data, 0, typeof(Communication));
        if (CommunicationUtility.GetReceiverType(head.receiverid) == (int)Commination.StudentPC)
        {
            byte[] buffer = CommunicationCompiler.Encoder_A5(recv.proto);
            SendStudentPcProtoEvent ev = new SendStudentPcProtoEvent(buffer);
            ThreadPool.StudentPCLoop.PostEvent(ev);
        }

        if (CommunicationUtility.GetReceiverType(head.receiverid) == (int)Commination.RobotClient)
        {
            OnCommunication(proto, head);
        }

    }

    /// <summary>
    /// Relays a packet from the student PC: the sender ID is replaced with this client's translated
    /// user ID, and the header bytes are written back over the start of proto.data so that the
    /// forwarded bytes carry the new sender.
    /// </summary>
    void OnCommunicationByStudentPC(RecvProtoEvent ev)
    {
        CommunicationByteData proto = (CommunicationByteData)ev.proto;
        Communication head = (Communication)ProtoManager.BytesToStruct(proto.data, 0, typeof(Communication));
        head.senderid = (UInt16)CommunicationUtility.TransformCommunicationID(m_data.ClientUserID);

        byte[] headBytes = ProtoManager.StructToBytes(head);
        Array.Copy(headBytes, 0, proto.data, 0, headBytes.Length);

        if (CommunicationUtility.GetReceiverType(head.receiverid) == (int)Commination.RobotClient)
        {

            // A packet addressed to this client's own robot ID is handled locally without going
            // through the server; packets for other robots, and packets for other receiver types,
            // are forwarded to the server only while logged in, and otherwise dropped.
            if (m_data.ClientUserID == CommunicationUtility.TransformCommunicationID(head.receiverid))
            {
                OnCommunication(proto, head);
            }
            else
            {
                if (m_data.LoginStatus != (int)LoginStatus.LOGIN)
                    return;
                UINetManager.Instance.SendProto(ProtoDef.ClientToServer, ProtoManager.StructToBytes(proto));
            }
        }
        else
        {
            if (m_data.LoginStatus != (int)LoginStatus.LOGIN)
                return;
            UINetManager.Instance.SendProto(ProtoDef.ClientToServer, ProtoManager.StructToBytes(proto));
        }
    }

    /// <summary>
    /// Interprets the bytes after the Communication header: custom-data packets update the shared
    /// data1–data3 and mask values, and every other data ID is treated as UTF-8 text cut at the
    /// first NUL and shown as a level-2 message.
    /// </summary>
    void OnCommunication(CommunicationByteData proto, Communication comm)
    {
        if (comm.dataid == (ushort)DataPacketType.CustomData)
        {
            // The header size comes from the marshalled struct layout, so the payload offset
            // follows any change to Communication's fields.
            int headSize = Marshal.SizeOf(typeof(Communication));

            ClientCustomData cusData = (ClientCustomData)ProtoManager.BytesToStruct(proto.data, headSize, typeof(ClientCustomData));
            m_data.data1 = cusData.data1;
            m_data.data2 = cusData.data2;
            m_data.data3 = cusData.data3;
            m_data.mask = cusData.mask;
            return;
        }

        int size = Marshal.SizeOf(typeof(Communication));

        string msg = System.Text.Encoding.UTF8.GetString(proto.data, size, proto.data.Length - size);

        int index = msg.IndexOf('\0');
        if (index != -1)
        {
            msg = msg.Substring(0, index);
        }
        MessageWidget.ShowMessage(msg, 2, false);
    }

    /// <summary>
    /// Supply stations 32–35 are stored in supplyStatus slots 1–4; any other ID is ignored, and
    /// slot 0 is never written here.
    /// </summary>
    void OnSupplySync(RecvProtoEvent ev)
    {
        SupplyStatusSync pro = (SupplyStatusSync)ev.proto;

        if (pro.supplyId == 32)
        {
            m_data.supplyStatus[1] = pro;
        }
        if (pro.supplyId == 33)
        {
            m_data.supplyStatus[2] = pro;
        }
        if (pro.supplyId == 34)
        {
            m_data.supplyStatus[3] = pro;
        }
        if (pro.supplyId == 35)
        {
            m_data.supplyStatus[4] = pro;
        }
    }

    void OnElevatorNotify(RecvProtoEvent notify)
    {
        MessageWidget.ShowMessage(LanguageManager.GetString("升降机启动"), 2, false);
    }
    #endregion
    /// <summary>
    /// Created in Start and cleared in OnDestroy; every protocol handler in this class is
    /// registered through it.
    /// </summary>
    INotifier notifier;
    private static BattlePanel m_instance;
    public static BattlePanel Instance
    {
        get { return m_instance; }
    }
    /// <summary>
    /// Sets the static instance in Awake, before Start, so other scripts can reach the panel early,
    /// although its widgets and handlers exist only once Start has run.
    /// </summary>
    private void Awake()
    {
        m_instance = this;
    }
}
