/*
 * Shows one robot's HP bar, HP value and head icon, for the id set in the inspector or through
 * SetSlotBaseInfo. Each frame updates HP in the chosen mode and then updates the head. While the
 * client is not logged in or the robot is disconnected, SetDisable zeroes and hides the bar and
 * shows the no-connection head. UpdateHead also disables the display for a robot that has not
 * joined, and because it runs last it shows the bar again on every connected frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuardInfo : MonoBehaviour
{
    public enum UpdateHPMode
    {
        Direct,//直接设置hp数值
        Gradually,//渐变hp数值
    }

    public UISprite head; //兵种头像背景
    public UISprite hpSlider; //血条
    public UISprite hpSliderBG; //血条底图

    public UILabel hpLabel; //血量数值文本
    public UpdateHPMode mode;

    private ClientDataManager m_data;
    private float m_time = 0.0f;
    /// <summary>
    /// -1 differs from any non-negative HP, so the first connected frame always draws.
    /// </summary>
    private int m_curHP = -1;

    public int robotid;

    // Use this for initialization
    void Start()
    {
        m_data = ClientDataManager.Instance;

    }

    // Update is called once per frame
    void Update()
    {
        if (mode == UpdateHPMode.Direct)
        {
            UpdateHPByDirect();
        }
        else if (mode == UpdateHPMode.Gradually)
        {
            UpdateHPByGradually();
        }
        UpdateHead();
    }

    private void UpdateHPByDirect()
    {
        if (m_data.LoginStatus != (int)LoginStatus.LOGIN || !m_data.robotsData[robotid].robotStatus.connState)
        {
            SetDisable();
            return;
        }
        if (m_curHP != m_data.robotsData[robotid].curHP)
        {
            m_curHP = m_data.robotsData[robotid].curHP;
            hpSlider.gameObject.SetActive(true);
            // A zero maximum is drawn as empty instead of being divided by. Otherwise, 300 of 600
            // HP gives a fill of 0.5.
            if (m_curHP == 0 || m_data.robotsData[robotid].fixHP == 0)
            {
                if (hpLabel != null)
                {
                    hpLabel.text = "0";
                }
                hpSlider.fillAmount = 0;
            }
            else
            {
                if (hpLabel != null)
                {
                    hpLabel.text = "" + m_curHP;
                }
                hpSlider.fillAmount = (float)m_curHP / m_data.robotsData[robotid].fixHP;
            }
        }
    }

    private void UpdateHPByGradually()
    {
        if (m_data.LoginStatus != (int)LoginStatus.LOGIN || !m_data.robotsData[robotid].robotStatus.connState)
        {
            SetDisable();
            return;
        }

        if (m_curHP != m_data.robotsData[robotid].curHP)
        {
            m_curHP = m_data.robotsData[robotid].curHP;
            hpSlider.gameObject.SetActive(true);
            // m_time grows only on frames where the shown value still differs from the real HP,
            // and Lerp clamps it to 1, so the shown value rises from 0 to the real HP over about
            // one second. Example: with curHP 400 and m_time 0.25 it shows 100, and on the next
            // frame the values differ again. Only SetDisable resets m_time, so once it reaches 1
            // later changes show at once.
            m_time += Time.deltaTime;
            m_curHP = (int)Mathf.Lerp(0, m_data.robotsData[robotid].curHP, m_time);
            if (m_curHP > m_data.robotsData[robotid].curHP)
            {
                m_curHP = m_data.robotsData[robotid].curHP;
            }
            if (m_curHP == 0 || m_data.robotsData[robotid].fixHP == 0)
            {
                if (hpLabel != null)
                {
                    hpLabel.text = "0";
                }
                hpSlider.fillAmount = 0;
            }
            else
            {
                if (hpLabel != null)
                {
                    hpLabel.text = "" + m_curHP;
                }

                hpSlider.fillAmount = (float)m_curHP / m_data.robotsData[robotid].fixHP;
            }
        }
    }

    private void SetDisable()
    {
        m_time = 0.0f;
        // Resetting m_time makes the gradual mode start its rise from 0 again after the next
        // connection.
        m_curHP = 0;
        if (hpLabel != null)
        {
            hpLabel.text = "0";
        }
        hpSlider.fillAmount = 0;
        hpSlider.gameObject.SetActive(false);
        head.spriteName = "robot_guard_noconnection";
    }

    private void UpdateHead()
    {
        if (m_data.LoginStatus != (int)LoginStatus.LOGIN || !m_data.robotsData[robotid].robotStatus.connState || !m_data.robotsData[robotid].robotStatus.joinState)
        {
            SetDisable();
            return;
        }
        hpSlider.gameObject.SetActive(true);
        if (m_data.robotsData[robotid].curHP == 0)
        {
            head.spriteName = "robot_head_guard_gray";
            return;
        }

        // Ids below 10 use the red head and all others the blue one, while 0 HP shows the gray
        // head on either side.
        if (robotid < 10)
        {
            head.spriteName = "robot_head_guard_red";
        }
        else
        {
            head.spriteName = "robot_head_guard_blue";
        }
    }

    public void SetSlotBaseInfo(int _robotid)
    {
        robotid = _robotid;
    }
}
