/*
 * Owns the supply station panel and feeds data to its middle widget and its left and right items.
 * Each frame it compares ClientDataManager.LoginStatus with a cached value. Any change first
 * forces the offline message and a reset, then goes online with team-based station indices if the
 * new status is LOGIN. While logged in, it copies both stations' status and the usable bullet
 * count, and blocks game input until the component is disabled.
 */
using UnityEngine;

public class SupplyWidget : MonoBehaviour
{
    public Color redColor;
    public Color greenColor;
    public Color yellowColor;

    public SupplyMiddle middleWidget;
    public SupplyUIItem leftUI;
    public SupplyUIItem rightUI;

    [HideInInspector]
    public SupplyDataItem leftData;
	[HideInInspector]
    public SupplyDataItem rightData;

    private ClientDataManager m_data;
    private INotifier notifier;

    [HideInInspector]
    public Connection clientConnection;
    /// <summary>
    /// Last LoginStatus seen; it starts at 0, so the first Update compares it against the real
    /// status.
    /// </summary>
    private int m_client_connection;

    [HideInInspector]
    public int leftIndex;//左右补给站下标
    [HideInInspector]
    public int rightIndex;
    [HideInInspector]
    public int allBullets = 0;
    

    // Use this for initialization
    void Start()
    {
        m_data = ClientDataManager.Instance;
        leftData = new SupplyDataItem();
        rightData = new SupplyDataItem();
        notifier = new Notifier(ThreadPool.MainLoop);
        notifier.AddEvent(ProtoDef.CurGameProgressAck, OnCurGameProgress);
        middleWidget.InitParent(this);
        leftUI.InitParent(this);
        rightUI.InitParent(this);
        ClientOffline("未连接服务器");
    }

    void OnDestroy()
    {
        notifier.Clear();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_client_connection != m_data.LoginStatus)
        {
            ClientOffline("未连接服务器");
            m_client_connection = m_data.LoginStatus;
            if (m_client_connection == (int)LoginStatus.LOGIN)
                ClientOnline();
        }
        if (m_client_connection != (int)LoginStatus.LOGIN)
            return;

        //数据更新
        UpdateData();

        // Set on every logged-in frame so game input stays off while the panel is up; OnDisable
        // hands input back and relocks the cursor.
        GameManager.Instance.bReadUserInput = false;

    }

    void OnDisable()
    {
        GameManager.Instance.bReadUserInput = true;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    void UpdateData()
    {
        // leftIndex and rightIndex stay 0 until ClientOnline sets them, and they index
        // supplyStatus directly.
        leftData.Supply = m_data.supplyStatus[leftIndex];
        rightData.Supply = m_data.supplyStatus[rightIndex];

        // The left station's usable count is used unless it is zero, in which case the right's is
        // used; e.g. left 0 and right 120 gives allBullets 120.
        byte useId = 0;
        if (leftData.Supply.usableBullets == 0)
        {
            useId = 1;
        }
        if (useId == 0)
        {
            if (allBullets != leftData.Supply.usableBullets)
                Debug.LogWarningFormat("补给站子弹更新，旧：{0} 新：{1}", allBullets, leftData.Supply.usableBullets);
            allBullets = leftData.Supply.usableBullets;
        }

        if (useId == 1)
        {
            if (allBullets != rightData.Supply.usableBullets)
                Debug.LogWarningFormat("补给站子弹更新，旧：{0} 新：{1}", allBullets, rightData.Supply.usableBullets);
            allBullets = rightData.Supply.usableBullets;
        }
    }

    //比赛开始
    void OnCurGameProgress(RecvProtoEvent ev)
    {
    }

    void ClientOffline(string msg)
    {
        middleWidget.SetMiddleMessage(msg);
        clientConnection = Connection.Offline;
        middleWidget.ResetData();
    }

    void OnEnable()
    {
        if (m_data == null)
        {
            m_data = ClientDataManager.Instance;
        }
        Debug.Log(string.Format("TeamID:{0} RobotID:{1}", m_data.ClientTeamID, m_data.rdata.robotID));
    }
    void ClientOnline()
    {

        if (m_data.ClientTeamID == TeamIDType.TeamRed)
        {
            // Red uses stations 1 and 2; every other team uses 3 and 4.
            leftIndex = 1;
            rightIndex = 2;
        }
        else
        {
            leftIndex = 3;
            rightIndex = 4;
        }

        middleWidget.ResetData();
        clientConnection = Connection.Online;
    }

}
