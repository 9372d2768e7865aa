/*
 * Runs the login scene: the language choice, the robot-selection popup, and two ways in, either
 * connecting to the simulator server or loading the client scene. Start wires the button and
 * dropdown callbacks and registers for the connection-result event, which arrives later through a
 * notifier on the main loop. Other login scripts reach this panel through the static Instance and
 * toggle bPopup, and Update turns that flag into panel visibility. ServerIPConfig supplies the
 * server address from a text file in StreamingAssets.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoginPanel : MonoBehaviour {
    /// <summary>
    /// Set by LoginCurSelection, LoginListItem and the cancel button; Update applies it.
    /// </summary>
    public bool bPopup;
    public GameObject curSelection;
    public GameObject popUpPanel;
    /// <summary>
    /// Holds the last applied popup state, so Update changes panels only when bPopup flips.
    /// </summary>
    private bool m_bPopUp;
    public UIButton cancelBtn;
    public UIButton loginSimuBtn;
    public UIButton loginClientBtn;
	private INotifier notifier;

    public UIPopupList dpLang;
    public UILabel loginMessgae;
    public UILabel langLabel;
    public UILabel loginSimuLabel;
    public UILabel loginClientLabel;

    private string ServerIP = "192.168.0.8";
    private int ServerPort = 15863;

    // 登陆场景单例
    private static LoginPanel m_instance;
    /// <summary>
    /// Null until Awake has run; a later LoginPanel's Awake overwrites it.
    /// </summary>
    public static LoginPanel Instance
    {
        get
        {
            return m_instance;
        }
    }

    void Awake()
    {
        m_instance = this;
    }

    // Use this for initialization
    void Start () {
        loginSimuLabel.text = LanguageManager.GetString("进入模拟器");
        loginClientLabel.text = LanguageManager.GetString("进入客户端");

        dpLang.onChange.Add(new EventDelegate(OnSelectLang));

		// Handlers on this notifier are dispatched from the main loop, so ShowConnectResult can
		// touch Unity objects.
		notifier = new Notifier(ThreadPool.MainLoop);

        cancelBtn.onClick.Add(new EventDelegate(OnCancelSelection));
        loginSimuBtn.onClick.Add(new EventDelegate(OnBtnLoginSimu));
        loginClientBtn.onClick.Add(new EventDelegate(OnBtnLoginClient));

        // Throws if the config file is missing (see LoadConfig), which aborts the rest of Start.
        ServerIP = ServerIPConfig.Instance.ServerIP;
        LoginManager.Instance.ServerIP = ServerIP;


        // Event 1102 carries the simulator connection result that follows OnBtnLoginSimu.
        notifier.AddEvent(1102, new System.Action<SimulatorServerConnectionResult>(ShowConnectResult));

        curSelection.GetComponent<LoginCurSelection>().Refresh();

        // Index 1 has no case here and, like any unknown index, shows simplified Chinese.
        // OnSelectLang applies the same mapping in reverse.
        switch (LanguageManager.LangChoiceIndex)
        {
            case 0:
                dpLang.Set("简体中文");
                langLabel.text = "简体中文";
                break;
            case 2:
                dpLang.Set("English");
                langLabel.text = "English";
                break;
            case 3:
                dpLang.Set("日本語");
                langLabel.text = "日本語";
                break;
            default:
                dpLang.Set("简体中文");
                langLabel.text = "简体中文";
                break;
        }
    }

    void OnSelectLang()
    {
        switch (dpLang.value)
        {
            case "简体中文":
                LanguageManager.LangChoiceIndex = 0;
                break;
            case "English":
                LanguageManager.LangChoiceIndex = 2;
                break;
            case "日本語":
                LanguageManager.LangChoiceIndex = 3;
                break;
            default:
                LanguageManager.LangChoiceIndex = 0;
                break;
        }

        // The choice is saved to the language XML before the pack is reloaded. Only after that are
        // the labels rebuilt, so they read the new strings.
        string strXmlPath = Path.Combine(Application.streamingAssetsPath, LanguageManager.LanguageXml);
        LanguageManager.SetLanguageChoice(strXmlPath, LanguageManager.LangChoiceIndex);

        string strTxtPath = Path.Combine(Application.streamingAssetsPath, LanguageManager.LanguagePackPath);
        LanguageManager.ReloadLanguage(strTxtPath);

        curSelection.GetComponent<LoginCurSelection>().Refresh();

        loginSimuLabel.text = LanguageManager.GetString("进入模拟器");
        loginClientLabel.text = LanguageManager.GetString("进入客户端");

    }

    void OnCancelSelection()
    {
        bPopup = false;
    }
    // Update is called once per frame
    void Update () {
        // Acting only on a change keeps the panels and the button state from being reset every
        // frame.
        if (m_bPopUp != bPopup)
        {
            m_bPopUp = bPopup;
            if (bPopup)
            {
                curSelection.SetActive(false);
                popUpPanel.SetActive(true);
                // The simulator button is disabled while the popup is open, so no login starts
                // mid-selection.
                loginSimuBtn.state = UIButtonColor.State.Disabled;
            }
            else
            {
                curSelection.SetActive(true);
                popUpPanel.SetActive(false);
                loginSimuBtn.state = UIButtonColor.State.Normal;
            }
        }
    }

	void OnDestroy()
	{
		notifier.Clear();
	}

    /// <summary>
    /// The connection result comes back later as event 1102, handled by ShowConnectResult.
    /// </summary>
    void OnBtnLoginSimu()
    {
        SimulatorNetworkManager.Instance.ConnectSimulatorServer(ServerIP, ServerPort);

        // The gate loop gets the address stored in LoginManager, which Start set from the same
        // config value.
        SetServerIPEevent ev = new SetServerIPEevent();
        ev.IpAddress = LoginManager.Instance.ServerIP;
        ThreadPool.RMRobotGateLoop.PostEvent(ev);

        Debug.LogFormat("ip{0}, id {1}", ServerIP, LoginManager.Instance.RobotID);
    }

    void OnBtnLoginClient()
    {
        ShowErrorMessage("Entering Client");
        SceneManager.LoadScene("ClientUI");
    }

    void ShowConnectResult(SimulatorServerConnectionResult ev)
    {
        // Only a result of 1 counts as success and triggers Login with the selected robot ID; any
        // other value is reported as a failure.
        if (ev.result == 1)
        {
            Debug.Log("Simulator Tcp Connect Success");
            LoginManager.Instance.Login(LoginManager.Instance.RobotID, 1);
            ShowErrorMessage("Tcp Connect Success");
        }
        else
        {
            Debug.LogError("Simulator Tcp Connect Fail");
            ShowErrorMessage("Tcp Connect Fail");
        }
    }

    /// <summary>
    /// Shows status text as well as errors, and does nothing when no label is assigned.
    /// </summary>
    public void ShowErrorMessage(string msg)
    {
        if (loginMessgae == null)
        {
            return;
        }
        loginMessgae.text = msg;
    }

}

/// <summary>
/// A lazily created singleton holding the server address read from
/// StreamingAssets/Config/ServerIP.txt.
/// </summary>
public class ServerIPConfig
{
    public string ServerIP;
    private static ServerIPConfig m_instance;
    /// <summary>
    /// Private, so the only instance comes from Instance; the file is loaded here on first access.
    /// </summary>
    private ServerIPConfig()
    {
        LoadConfig();
    }

    public static ServerIPConfig Instance
    {
        get
        {
            // If LoadConfig throws, m_instance stays null and the next access tries to load the
            // file again.
            if(m_instance == null)
            {
                m_instance = new ServerIPConfig();
            }

            return m_instance;
        }
    }

    public void LoadConfig()
    {
        string strFile = Path.Combine(Application.streamingAssetsPath, "Config/ServerIP.txt");
        if (!File.Exists(strFile))
        {
            throw new System.Exception("ServerIP.txt does not exist");
        }

        // Whole file is read as GB2312 text; surrounding whitespace such as a final line break is trimmed.
        ServerIP = File.ReadAllText(strFile, System.Text.Encoding.GetEncoding("gb2312")).Trim();
    }
}
