/*
 * Shows the player's robot level and experience fill from ClientDataManager.rdata, hiding both at
 * level 0, and spawns a level-up effect when the level rises on the same robot. Level, robot ID
 * and experience are cached, and the UI changes only when one of them differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class RobotInfo : MonoBehaviour {

    public Text levelText;
    public GameObject LevelUp;
    public Image ExpSlider;
    public Image OutFrame;

    byte m_level;
    int m_curRobotId = -1;
    float m_exp;
    ClientDataManager m_dataMgr;
    
    // Use this for initialization
    void Start () {
        // 255 makes the first Update see any real level as a change, and because no level exceeds
        // 255 that first change never spawns the effect.
        m_level = 255;
        m_dataMgr = ClientDataManager.Instance;
    }
	
	// Update is called once per frame
	void Update () {
		if(m_level != m_dataMgr.rdata.level)
        {
            bool isDataRefresh = false;
            // A robot ID change marks this as a data refresh. The flag then suppresses the
            // level-up effect.
            if (m_curRobotId != m_dataMgr.rdata.robotID)
            {
                // 数据刷新，不显示upgrade动画
                isDataRefresh = true;
                m_curRobotId = m_dataMgr.rdata.robotID;
            }

            byte preLevel = m_level;
            m_level = m_dataMgr.rdata.level;
            if (m_level == 0)// 机器人离线或选择无
            {
                ShowExpAndLevel(false);
            }
            if (m_level != 0) // 机器人在线
            {
                ShowExpAndLevel(true);
                // For example 2 to 3 on the same robot spawns the effect, while 0 to 1 when coming
                // online, or any change that arrives with a new robot ID, does not.
                if (m_level > preLevel && preLevel != 0 && !isDataRefresh)
                {
                    // The effect is parented two levels up, so this object needs both a parent and
                    // a grandparent.
                    Instantiate(LevelUp, transform.parent.parent);
                }
            }
            levelText.text = string.Empty + m_level;
        }
        else
        {
            // Tracking the ID here as well keeps a later level change on this same robot from
            // being taken for a refresh.
            if (m_curRobotId != m_dataMgr.rdata.robotID)
            {
                m_curRobotId = m_dataMgr.rdata.robotID;
            }
        }

        if(m_exp != m_dataMgr.rdata.exp)
        {
            m_exp = m_dataMgr.rdata.exp;
            // A levelUpExp of 0 empties the bar instead of dividing by zero.
            if (m_dataMgr.rdata.levelUpExp != 0)
            {
                ExpSlider.fillAmount = m_exp / m_dataMgr.rdata.levelUpExp;
            }
            else
            {
                ExpSlider.fillAmount = 0.0f; 
            }
        } 
    }

    // 显示或隐藏 等级，经验条
    private void ShowExpAndLevel(bool bShow)
    {
        if (bShow)
        {
            levelText.enabled = true;
            ExpSlider.enabled = true;
            OutFrame.enabled = true;
        }
        else
        {
            levelText.enabled = false;
            ExpSlider.enabled = false;
            OutFrame.enabled = false;
        }
        
    }
}
