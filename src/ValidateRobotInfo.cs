/*
 * Shows one robot's row on the result screen. The owner calls SetSlotBaseInfo right after
 * Instantiate, before this component's Start runs, so robotid is set in time. Start reads the
 * final HP from ResultInfo and picks the head sprite, state text and frame colour from robotsData
 * and the login status. Update then counts the shown HP up from 0 to the result value over one
 * second, redrawing the number and the bar.
 */
using Common.Data;
using UnityEngine;

public class ValidateRobotInfo : MonoBehaviour
{
    public UILabel txt_robotName;
    public UILabel txt_robotHP;
    [TranslateText]
    public UILabel txt_robotState;
    public UISprite img_robotHead;
    public UISprite img_robothpSlider;
    public UISprite img_robothpBg;
    public UISprite img_robotBan;
    public UISprite img_robotFrame;

    /// <summary>
    /// Ids below 10 are treated as red and ids of 10 or more as blue.
    /// </summary>
    public int robotid;

    /// <summary>
    /// hp
    /// </summary>
    int m_robotCurHP;
    int m_robotFixHP;
    int m_curHP;
    ClientDataManager m_data;
    /// <summary>
    /// Counts the seconds since the count-up began and is used as the Lerp parameter, which
    /// Mathf.Lerp clamps at 1.
    /// </summary>
    float m_time = 0f;

    void Start()
    {
        m_data = ClientDataManager.Instance;

        if (img_robotBan != null)
        {
            img_robotBan.gameObject.SetActive(false);
        }

        m_robotCurHP = m_data.ResultInfo.RobotsInfo[robotid].CurHP;
        m_robotFixHP = m_data.ResultInfo.RobotsInfo[robotid].MaxHP;

        SetRobotHead();
        SetRobotState();
        SetRobotFrame();
    }

    void Update()
    {
        RobotHPAnimation();
    }


    void RobotHPAnimation()
    {
        // Without a successful login the count-up does not run.
        if (m_data.LoginStatus != (int)EnumLoginStatus.LoginSuccess)//未连接
        {
            return;
        }
        // A dead robot shows an empty bar with the current animated value over its maximum. Bases
        // 8 and 18 continue to the count-up below; any other dead robot stops here.
        if (m_data.robotsData[robotid].robotStatus.survivalState == false)//死亡
        {
            if (robotid == 18 || robotid == 8)
            {
                img_robothpSlider.fillAmount = 0f;
                txt_robotHP.text = m_curHP + "/" + m_robotFixHP;
            }
            else
            {
                img_robothpSlider.fillAmount = 0f;
                txt_robotHP.text = m_curHP + "/" + m_robotFixHP;
                return;
            }
        }
        // A robot not connected in the result is left as Start drew it.
        if (m_data.ResultInfo.RobotsInfo[robotid].isConnected == false)//联系状态
        {
            return;
        }

        // The count-up ends once the shown value reaches the target, which also covers a target of
        // 0 from the start.
        if (m_curHP == m_robotCurHP)
        {
            return;
        }
        m_time += Time.deltaTime;
        // Counts up linearly and truncates to an int. For example with a target of 200, 0.5
        // seconds shows 100 and 1 second or more shows 200.
        m_curHP = (int) (Mathf.Lerp(0, m_robotCurHP, m_time));
        if (m_curHP > m_robotCurHP)
        {
            m_curHP = m_robotCurHP;
        }
        if (txt_robotHP != null)
        {
            txt_robotHP.text = m_curHP + "/" + m_robotFixHP;
        }
        // Guards against division by zero and shows an empty bar at zero HP.
        if (m_curHP == 0 || m_robotFixHP == 0)
        {
            img_robothpSlider.fillAmount = 0;
        }
        else
        {
            float v = (float)m_curHP / (float)m_robotFixHP;
            img_robothpSlider.fillAmount = v;
        }

    }

    public void SetSlotBaseInfo(int _robotid)
    {
        robotid = _robotid;

        if (txt_robotName == null)
        {
            return;
        }
        // Builds the short name, for example id 3 gives "R3" and id 13 gives "B3".
        if (robotid < 10)
        {
            txt_robotName.text = "R" + robotid;
        }
        else
        {
            txt_robotName.text = "B" + (robotid - 10);
        }
    }

    void SetRobotHead()
    {
        if (img_robotHead == null)
        {
            return;
        }
        // Shows the no-connection head when the robot is disconnected or the client is not logged
        // in.
        if (m_data.robotsData[robotid].robotStatus.connState == false || m_data.LoginStatus != (int)EnumLoginStatus.LoginSuccess)
        {
            img_robotHead.spriteName = "No_connection";
            return;
        }
        // At zero HP the head is grayed by robot type regardless of team; the guard type keeps
        // whatever sprite it had.
        if (m_data.robotsData[robotid].curHP == 0)
        {
            switch (m_data.robotsData[robotid].robotType)
            {
                case RobotType.ROBOT_TYPE_HERO:
                    img_robotHead.spriteName = "Gray_hero_head";
                    break;
                case RobotType.ROBOT_TYPE_INFANTRY:
                    img_robotHead.spriteName = "Gray_infantry_head";
                    break;
                case RobotType.ROBOT_TYPE_SAPPER:
                    img_robotHead.spriteName = "Gray_sapper_head";
                    break;
                case RobotType.ROBOT_TYPE_SENTRY:
                    img_robotHead.spriteName = "Gray_sentry_head";
                    break;
                case RobotType.ROBOT_TYPE_PLANE:
                    img_robotHead.spriteName = "Gray_plane_head";
                    break;
                case RobotType.ROBOT_TYPE_GUARD:
                    break;
            }
            return;
        }

        if (robotid < 10)
        {
            switch (m_data.robotsData[robotid].robotType)
            {
                case RobotType.ROBOT_TYPE_HERO:
                    img_robotHead.spriteName = "Red_hero_head";
                    break;
                case RobotType.ROBOT_TYPE_INFANTRY:
                    img_robotHead.spriteName = "Red_infantry_head";
                    break;
                case RobotType.ROBOT_TYPE_SAPPER:
                    img_robotHead.spriteName = "Red_sapper_head";
                    break;
                case RobotType.ROBOT_TYPE_SENTRY:
                    img_robotHead.spriteName = "Red_sentry_head";
                    break;
                case RobotType.ROBOT_TYPE_PLANE:
                    img_robotHead.spriteName = "Red_plane_head";
                    break;
                case RobotType.ROBOT_TYPE_GUARD:
                    break;
            }
        }
        else
        {
            switch (m_data.robotsData[robotid].robotType)
            {
                case RobotType.ROBOT_TYPE_HERO:
                    img_robotHead.spriteName = "Blue_hero_head";
                    break;
                case RobotType.ROBOT_TYPE_INFANTRY:
                    img_robotHead.spriteName = "Blue_infantry_head";
                    break;
                case RobotType.ROBOT_TYPE_SAPPER:
                    img_robotHead.spriteName = "Blue_sapper_head";
                    break;
                case RobotType.ROBOT_TYPE_SENTRY:
                    img_robotHead.spriteName = "Blue_sentry_head";
                    break;
                case RobotType.ROBOT_TYPE_PLANE:
                    img_robotHead.spriteName = "Blue_plane_head";
                    break;
                case RobotType.ROBOT_TYPE_GUARD:
                    break;
            }
        }


    }

    void SetRobotState()
    {
        if (txt_robotState == null)
        {
            return;
        }

        // The defaults hide the bar and its background and show the state text. Only the alive
        // branch below brings the bar back.
        img_robothpSlider.gameObject.SetActive(false);
        txt_robotState.gameObject.SetActive(true);
        img_robothpBg.gameObject.SetActive(false);
        // For a disconnected robot or a client that is not logged in, the state text uses the
        // first key and the HP number is hidden.
        if (m_data.robotsData[robotid].robotStatus.connState == false || m_data.LoginStatus != (int)EnumLoginStatus.LoginSuccess)
        {
            txt_robotState.text = LanguageManager.GetString("未连接");
            txt_robotHP.gameObject.SetActive(false);
            img_robotBan.gameObject.SetActive(false);
        }
        else if (m_data.robotsData[robotid].robotStatus.survivalState == false)
        {
            // A death whose sub-state is KICK also shows the ban icon; any other death shows only
            // the death text.
            if (m_data.robotsData[robotid].robotStatus.deathSubState == (uint)ROBOT_DEATH_SUB_TYPE.KICK)
            {
                img_robotBan.gameObject.SetActive(true);
                txt_robotState.text = LanguageManager.GetString("犯规出局");
            }
            else
            {
                txt_robotState.text = LanguageManager.GetString("死亡");
                img_robotBan.gameObject.SetActive(false);
            }
        }
        else
        {
            txt_robotHP.gameObject.SetActive(true);
            img_robotBan.gameObject.SetActive(false);
            img_robothpBg.gameObject.SetActive(true);
            txt_robotState.gameObject.SetActive(false);
            img_robothpSlider.gameObject.SetActive(true);
        }
    }

    void SetRobotFrame()
    {
        if (img_robotFrame == null)
        {
            return;
        }

        // The frame is gray for any disconnected, logged-out or dead robot, and otherwise takes
        // the team colour by id.
        if (m_data.robotsData[robotid].robotStatus.connState == false || m_data.LoginStatus != (int)EnumLoginStatus.LoginSuccess || m_data.robotsData[robotid].robotStatus.survivalState == false)
        {
            img_robotFrame.color = Color.gray;
            return;
        }
        if (robotid < 10)
        {
            img_robotFrame.color = Color.red;
        }
        else
        {
            img_robotFrame.color = Color.blue;
        }

    }
}
