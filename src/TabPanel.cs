/*
 * Fills a scoreboard panel from ClientDataManager: team names, scores, base HP bars and guard HP
 * labels for both sides, plus six per-side robot tiles created once in Start. Each frame it
 * compares the live values against cached copies and rewrites a widget only when its value
 * changed; team names are the exception and are written every frame. Robot data is read by fixed
 * index: 7 and 17 for the guards, 8 and 18 for the bases, and 1 to 6 and 11 to 16 for the robot
 * tiles.
 */
using UnityEngine;

public class TabPanel : MonoBehaviour
{
    public UILabel redTeamLabel;
    public UILabel blueTeamLabel;
    public UILabel redScore;
    public UILabel blueScore;
    public UILabel redBaseHPLabel;
    public UILabel blueBaseHPLabel;
    public UISprite redBaseHPSlider;
    public UISprite blueBaseHPSlider;
    private bool redBaseJoinState;
    private bool BlueBaseJoinState;

    public GuardInfo redGuard;              //前哨站血条
    public GuardInfo blueGuard;              //前哨站血条

    public UILabel redGuardHPLabel;        //前哨站血量
    public UILabel blueGuardHPLabel;        //前哨站血量


    public GameObject prefab_red;          //敌方机器人信息模块
    public GameObject prefab_blue;

    public Transform grid_red;             //敌方机器人信息栏位
    public Transform grid_blue;

    GameObject[] arr_red;                  //敌方机器人信息模块实例数组
    GameObject[] arr_blue;

    private ClientDataManager m_data;

    private int red_score;
    private int blue_score;
    private int red_base_hp;
    private int blue_base_hp;

    private int red_guard_curhp;
    private int blue_guard_curhp;
    private int red_guard_maxhp;
    private int blue_guard_maxhp;
    private bool red_guard_joinstate;
    private bool blue_guard_joinstate;


    /// <summary>
    /// Set in Awake, so with several instances the last one to wake is returned, and it is null
    /// before any has woken.
    /// </summary>
    private static TabPanel m_instance;
    public static TabPanel Instance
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
    void Start()
    {
        m_data = ClientDataManager.Instance;

        // Ties each guard widget to its index in robotsData.
        redGuard.SetSlotBaseInfo(7);          //初始化前哨站血条id
        blueGuard.SetSlotBaseInfo(17);

        CreateRobotInfo();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateRedScore();
        UpdateBlueScore();
        UpdateRedTeamName();
        UpdateBlueTeamName();
        UpdateRedBaseHP();
        UpdateBlueBaseHP();
        UpdateGuardHp();
    }

    void UpdateRedScore()
    {
        if (red_score == m_data.ScoreRed) return;
        red_score = m_data.ScoreRed;
        redScore.text = string.Empty + red_score;
    }

    void UpdateBlueScore()
    {
        if (blue_score == m_data.ScoreBlue) return;
        blue_score = m_data.ScoreBlue;
        blueScore.text = string.Empty + blue_score;
    }
    void UpdateRedTeamName()
    {
        // Assumes teamInfos holds the red team at index 0 and the blue team at index 1.
        redTeamLabel.text = m_data.teamInfos[0].team_name;
    }
    void UpdateBlueTeamName()
    {
        blueTeamLabel.text = m_data.teamInfos[1].team_name;
    }

    private void UpdateGuardHp()
    {
        // The join state is cached along with the HP values, so a guard leaving the match clears
        // its label even if its HP did not change.
        if (red_guard_curhp != m_data.robotsData[7].curHP || red_guard_maxhp != m_data.robotsData[7].fixHP || red_guard_joinstate != m_data.robotsData[7].robotStatus.joinState)
        {
            red_guard_joinstate = m_data.robotsData[7].robotStatus.joinState;
            red_guard_curhp = m_data.robotsData[7].curHP;
            red_guard_maxhp = m_data.robotsData[7].fixHP;
            // Not joined shows nothing, a zero maximum shows 0/0, and otherwise the label is
            // current over maximum, such as 400/1500.
            if(red_guard_joinstate == false)
            {
                redGuardHPLabel.text = string.Empty;
            } else if(red_guard_maxhp == 0)
            {
                redGuardHPLabel.text = "0/0";
            } else
            {
                redGuardHPLabel.text = red_guard_curhp + "/" + red_guard_maxhp;
            }
            
        }

        if (blue_guard_curhp != m_data.robotsData[17].curHP || blue_guard_maxhp != m_data.robotsData[17].fixHP || blue_guard_joinstate != m_data.robotsData[17].robotStatus.joinState)
        {
            blue_guard_curhp = m_data.robotsData[17].curHP;
            blue_guard_maxhp = m_data.robotsData[17].fixHP;
            blue_guard_joinstate = m_data.robotsData[17].robotStatus.joinState;
            if (blue_guard_joinstate == false)
            {
                blueGuardHPLabel.text = string.Empty;
            } else if (blue_guard_maxhp == 0)
            {
                blueGuardHPLabel.text = "0/0";
            } else
            {
                blueGuardHPLabel.text = blue_guard_curhp + "/" + blue_guard_maxhp;
            }
        }
    }

    void UpdateRedBaseHP()
    {
        if (red_base_hp == m_data.robotsData[8].curHP) return;
        red_base_hp = m_data.robotsData[8].curHP;
        if (red_base_hp == 0)
        {
            redBaseHPSlider.fillAmount = 0;
        }
        // The fill is current over maximum, so 1500 of 3000 gives 0.5; a zero maximum empties the
        // bar instead of dividing by zero.
        if (m_data.robotsData[8].fixHP == 0)
        {
            redBaseHPSlider.fillAmount = 0;
        } else
        {
            redBaseHPSlider.fillAmount = (float)red_base_hp / (float)m_data.robotsData[8].fixHP;
        }
        // The label uses the same current/maximum form as the guard labels, but it has no
        // join-state check.
        redBaseHPLabel.text = red_base_hp + "/" + m_data.robotsData[8].fixHP;
    }

    void UpdateBlueBaseHP()
    {
        if (blue_base_hp == m_data.robotsData[18].curHP) return;
        blue_base_hp = m_data.robotsData[18].curHP;
        if (blue_base_hp == 0)
        {
            blueBaseHPSlider.fillAmount = 0;
        }
        // Mirrors the red base logic for the blue base at index 18.
        if(m_data.robotsData[18].fixHP == 0)
        {
            blueBaseHPSlider.fillAmount = 0;
        } else
        {
            blueBaseHPSlider.fillAmount = (float)blue_base_hp / (float)m_data.robotsData[18].fixHP;
        }
        blueBaseHPLabel.text = blue_base_hp + "/" + m_data.robotsData[18].fixHP;
    }


    //创建敌方机器人信息栏
    private void CreateRobotInfo()
    {
        // Six tiles per side: red tiles get ids 1 to 6 and blue tiles 11 to 16, which TabRobotInfo
        // uses to pick colours and names. Tiles are parented to their grids without keeping their
        // world position.
        arr_red = new GameObject[6];
        arr_blue = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            
            GameObject item_red = GameObject.Instantiate(prefab_red, grid_red, false);
            arr_red[i] = item_red;
            arr_red[i].GetComponent<TabRobotInfo>().SetSlotBaseInfo(i + 1);

            
            GameObject item_blue = GameObject.Instantiate(prefab_blue, grid_blue, false);
            arr_blue[i] = item_blue;
            arr_blue[i].GetComponent<TabRobotInfo>().SetSlotBaseInfo(i + 1 + 10);
        }
    }
}
