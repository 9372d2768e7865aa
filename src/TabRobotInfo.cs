/*
 * Draws one robot tile in the scoreboard, covering name, HP bar and text, frame colour, level
 * badge, head sprite and alive or dead state, for the robot whose index in robotsData is robotid.
 * The id is set through SetSlotBaseInfo, and every frame five refresh steps read that robot's
 * entry. Each step first checks the robot connection and the login status; if either is lost, it
 * shows a disconnected look and resets its cache. Ids below 10 are drawn as red and the rest as
 * blue, and the player's own robot is highlighted in green.
 */
using UnityEngine;

/**
 * 敌方机器人信息模块
 */
public class TabRobotInfo : MonoBehaviour
{

    public UILabel txt_name;
    public UISprite img_frame;
    public UISprite img_head;
    public UISprite img_hp_slider;
    public UISprite img_hp_back;
    public UISprite img_ban;
    public UILabel txt_hp;
    [TranslateText]
    public UILabel txt_robotstate;
    [HideInInspector]
    public int robotid; //枚举值

    private ClientDataManager m_data;

    public Color color_normalName;          //角色颜色

    public GameObject prefab_level1;        //等级1
    public GameObject prefab_level2;        //等级2
    public GameObject prefab_level3;        //等级3

    GameObject level;

    /// <summary>
    /// Cached level and HP; both are zeroed while disconnected, so any real value seen afterwards
    /// counts as a change.
    /// </summary>
    private int cur_level;
    private int cur_hp;

    // Use this for initialization
    void Start()
    {
        m_data = ClientDataManager.Instance;
        txt_robotstate.gameObject.SetActive(false);
        img_ban.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // UpdateHP runs first because UpdateFrame reads the cur_hp it leaves behind.
        UpdateHP();
        UpdateFrame();
        UpdateLevel();
        UpdateHead();
        UpdateRobotState();
    }

    #region 更新刷新血量
    private void UpdateHP()
    {
        // Disconnected or logged out clears the bar and the text and resets the cache.
        if (m_data.robotsData[robotid].robotStatus.connState == false || m_data.LoginStatus != (int)LoginStatus.LOGIN )
        {
            cur_hp = 0;
            txt_hp.text = string.Empty;
            img_hp_slider.fillAmount = 0;
            return;
        }
        // Past this point, work happens only when the HP changed.
        if (cur_hp == m_data.robotsData[robotid].curHP) return;
        cur_hp = m_data.robotsData[robotid].curHP;
        // Zero HP and a zero maximum both blank the tile, and the second case also avoids a
        // division by zero; otherwise the fill is current over maximum, so 150 of 600 gives 0.25
        // and the text 150/600.
        if (cur_hp == 0)
        {
            img_hp_slider.fillAmount = 0;
            txt_hp.text = string.Empty;
        }
        else if (m_data.robotsData[robotid].fixHP == 0)
        {
            img_hp_slider.fillAmount = 0;
            txt_hp.text = string.Empty;
        }
        else
        {
            img_hp_slider.fillAmount = (float)cur_hp / m_data.robotsData[robotid].fixHP;
            txt_hp.text = cur_hp + "/" + m_data.robotsData[robotid].fixHP;
        }
    }
    #endregion

    #region 刷新角色边框，角色名称
    private void UpdateFrame()
    {
        // The name colour is reset each frame, so the green highlight stays only while this tile
        // shows the player's own robot.
        txt_name.color = color_normalName;
        if (m_data.robotsData[robotid].robotStatus.connState == false || m_data.LoginStatus != (int)LoginStatus.LOGIN)
        {
            img_frame.color = Color.gray;
        }
        else if (cur_hp == 0)
        {
            img_frame.color = Color.gray;
        }
        else
        {
            // Team colour follows the id split used throughout: below 10 is red, otherwise blue.
            if (robotid < 10)      //红方
            {
                img_frame.color = Color.red;
            }
            else
            {          //蓝方
                img_frame.color = Color.blue;
            }

            // Checked after the team colour, so the green highlight overrides it.
            if(robotid  == m_data.rdata.robotID)               //自己机器人
            {
                img_frame.color = Color.green;
                txt_name.color = Color.green;
            }
        }
    }
    #endregion

    #region 刷新角色等级图片
    private void UpdateLevel()
    {
        if (m_data.robotsData[robotid].robotStatus.connState == false || m_data.LoginStatus != (int)LoginStatus.LOGIN)
        {
            // Drops the badge while disconnected; the zeroed level then forces a new badge once
            // the connection returns.
            if (level != null)
            {
                Destroy(level);
            }
            cur_level = 0;
            return;
        }
        if (cur_level == m_data.robotsData[robotid].level) return;
        cur_level = m_data.robotsData[robotid].level;
        // The previous badge is destroyed before a new one is made, so at most one badge stays
        // under the tile.
        if (level != null)
        {
            Destroy(level);      //销毁上一个对象
        }

        // Levels other than 1 to 3 leave the tile with no badge.
        switch (cur_level)
        {
            case 1:
                level = Instantiate(prefab_level1, this.transform, false); break;         //生成该对象
            case 2:
                level = Instantiate(prefab_level2, this.transform, false); break;
            case 3:
                level = Instantiate(prefab_level3, this.transform, false); break;
        }
    }
    #endregion

    #region 刷新角色头像
    private void UpdateHead()
    {
        if (m_data.robotsData[robotid].robotStatus.connState == false|| m_data.LoginStatus != (int)LoginStatus.LOGIN)
        {
            img_head.spriteName = "No_connection";
            return;
        }
        // Zero HP picks the grey head whatever the team; a robot type not listed keeps whatever
        // sprite was set before.
        if (m_data.robotsData[robotid].curHP == 0)
        {
            switch (m_data.robotsData[robotid].robotType)
            {
                case RobotType.ROBOT_TYPE_HERO:
                    img_head.spriteName = "Gray_hero_head"; break;
                case RobotType.ROBOT_TYPE_INFANTRY:
                    img_head.spriteName = "Gray_infantry_head"; break;
                case RobotType.ROBOT_TYPE_SAPPER:
                    img_head.spriteName = "Gray_sapper_head"; break;
                case RobotType.ROBOT_TYPE_SENTRY:
                    img_head.spriteName = "Gray_sentry_head"; break;
                case RobotType.ROBOT_TYPE_PLANE:
                    img_head.spriteName = "Gray_plane_head"; break;
            }
        }
        else if (robotid < 10)
        {
            switch (m_data.robotsData[robotid].robotType)
            {
                case RobotType.ROBOT_TYPE_HERO:
                    img_head.spriteName = "Red_hero_head"; break;
                case RobotType.ROBOT_TYPE_INFANTRY:
                    img_head.spriteName = "Red_infantry_head"; break;
                case RobotType.ROBOT_TYPE_SAPPER:
                    img_head.spriteName = "Red_sapper_head"; break;
                case RobotType.ROBOT_TYPE_SENTRY:
                    img_head.spriteName = "Red_sentry_head"; break;
                case RobotType.ROBOT_TYPE_PLANE:
                    img_head.spriteName = "Red_plane_head"; break;
            }
        }
        else
        {
            switch (m_data.robotsData[robotid].robotType)
            {
                case RobotType.ROBOT_TYPE_HERO:
                    img_head.spriteName = "Blue_hero_head"; break;
                case RobotType.ROBOT_TYPE_INFANTRY:
                    img_head.spriteName = "Blue_infantry_head"; break;
                case RobotType.ROBOT_TYPE_SAPPER:
                    img_head.spriteName = "Blue_sapper_head"; break;
                case RobotType.ROBOT_TYPE_SENTRY:
                    img_head.spriteName = "Blue_sentry_head"; break;
                case RobotType.ROBOT_TYPE_PLANE:
                    img_head.spriteName = "Blue_plane_head"; break;
            }
        }
    }
    #endregion

    #region 刷新角色状态(是否存活)
    private void UpdateRobotState()
    {
        if (m_data.robotsData[robotid].robotStatus.connState == false || m_data.LoginStatus != (int)LoginStatus.LOGIN)
        {
            txt_hp.gameObject.SetActive(false);
            img_ban.gameObject.SetActive(false);
            img_hp_back.gameObject.SetActive(false);
            img_hp_slider.gameObject.SetActive(false);
            txt_robotstate.gameObject.SetActive(true);
            // The status text is localized through LanguageManager, using the source string as the
            // key.
            string str = LanguageManager.GetString("未连接");
            txt_robotstate.text = str;
        }
        else
        {
            // A dead robot hides the HP bar and shows a status text; the ban icon appears only
            // when the death reason is DeathByServerKill.
            if (m_data.robotsData[robotid].robotStatus.survivalState == false)
            {
                if (m_data.robotsData[robotid].robotStatus.deathSubState == RobotDeathType.DeathByServerKill)
                {
                    img_ban.gameObject.SetActive(true);
                    img_hp_back.gameObject.SetActive(false);
                    img_hp_slider.gameObject.SetActive(false);
                    txt_robotstate.gameObject.SetActive(true);
                    string str = LanguageManager.GetString("犯规出局");
                    txt_robotstate.text = str;
                }
                else
                {
                    img_ban.gameObject.SetActive(false);
                    img_hp_back.gameObject.SetActive(false);
                    img_hp_slider.gameObject.SetActive(false);
                    txt_robotstate.gameObject.SetActive(true);
                    string str = LanguageManager.GetString("死亡");
                    txt_robotstate.text = str;
                }
            }
            else
            {
                // Alive restores the HP text and bar and hides the status text and the ban icon.
                txt_hp.gameObject.SetActive(true);
                img_ban.gameObject.SetActive(false);
                img_hp_back.gameObject.SetActive(true);
                img_hp_slider.gameObject.SetActive(true);
                txt_robotstate.gameObject.SetActive(false);
            }
        }
        
    }
    #endregion

    #region 机器人信息设置
    //设置当前单元格的机器人信息
    public void SetSlotBaseInfo(int _robotid)
    {
        robotid = _robotid;
        if (robotid < 10)
        {
            // Names use the number within the team: id 3 shows R3 and id 13 shows B3.
            txt_name.text = "R" + robotid;
        }
        else
        {
            txt_name.text = "B" + (robotid - 10);
        }
    }
    #endregion
}
