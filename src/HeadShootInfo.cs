/*
 * Drives one robot's portrait slot: health bar, frame colour, level badge, portrait sprite, ban
 * marker, revive countdown and a low-health blink overlay. SetSlotBaseInfo must set the robot ID
 * before the first Update, since every per-frame step indexes ClientDataManager.robotsData with
 * it. Each step polls that data, and several cache the last value shown so the UI is only touched
 * on change. UpdateFrame reads the cur_hp that UpdateHP has just written, so their order in Update
 * matters. A disconnected robot, or a client that is not logged in, gets a gray, empty slot.
 */
using UnityEngine;
using DG.Tweening;

public class HeadShootInfo : MonoBehaviour
{
    public UILabel robotId;
    public UISprite robotHead;
    public UISprite robotHP;
    public UISprite robotHPGB;//替换血条动效参数
    public UISprite robotBG;
    public UISprite robotBan;
    public UILabel robotRebornTime;
    public UISprite robotHPLow;//低血量闪烁提示

    public Transform transform_level;
    //头像底部等级
    public GameObject prefab_level1;
    public GameObject prefab_level2;
    public GameObject prefab_level3;

    public UIAtlas grayAtlas;
    public UIAtlas redAtlas;
    public UIAtlas blueAtlas;
    public UIAtlas otherAtlas;

    /// <summary>
    /// -1 never equals a real HP, so the first UpdateHP always writes the fill; it is set to 0
    /// while the robot is disconnected.
    /// </summary>
    private int cur_hp = -1;

    /// <summary>
    /// 等级
    /// </summary>
    private byte m_level = 0;
    /// <summary>
    /// The badge instance under transform_level, replaced whenever the level changes.
    /// </summary>
    private GameObject level = null;

    private int robotid;
    private int robotType;
    private float remaindReviveTime = 0.0f;

    /// <summary>
    /// 低血量闪烁提示 - 血量百分比
    /// </summary>
    private float hpPercent;
    /// <summary>
    /// True while the blink tween runs, so the tween starts once per drop into low health rather
    /// than every frame.
    /// </summary>
    private bool bBlink;
    private Tween hpTween;
    

    ClientDataManager m_data = null;
	// Use this for initialization
	void Start () {
        m_data =  ClientDataManager.Instance;
	    robotRebornTime.text = string.Empty;

        // The overlay starts fully transparent; only LowHpBlink makes it visible.
        robotHPLow.color = new Color(1f, 1f, 1f, 0f);
	}

	// Update is called once per frame
	void Update () {
		UpdateHP();
		UpdateFrame();
		UpdateLevel();
		UpdateHead();
        UpdateBanImage();
        UpdateShowCountDown();
        LowHpBlink();
    }

    void LowHpBlink()
    {
        // Zero max or current HP hides the overlay, stops the tween and clears bBlink, so the
        // next low reading starts the blink again.
        if (m_data.robotsData[robotid].fixHP == 0 ||
            m_data.robotsData[robotid].curHP == 0)
        {
            robotHPLow.color = new Color(1f, 1f, 1f, 0f);
            if (hpTween != null)
            {
                hpTween.Kill();
                hpTween = null;
            }
            bBlink = false;
            return;
        }

        

        // Both values are nonzero here, so the division is defined; e.g. 300 of 1500 gives 0.2,
        // which counts as low.
        hpPercent = (float)m_data.robotsData[robotid].curHP /
            (float)m_data.robotsData[robotid].fixHP;

        if (bBlink == false && hpPercent <= 0.2f && hpPercent > 0.0f)
        {
            bBlink = true;

            robotHPLow.color = new Color(1f, 1f, 1f, 1f);
            if (hpTween != null)
            {
                hpTween.Kill();
                hpTween = null;
            }
            // SetLoops(-1, Yoyo) repeats the fade forever, reversing each cycle, until the tween
            // is killed.
            hpTween = robotHPLow.DoFade(0.3f, 1.0f).SetLoops(-1, LoopType.Yoyo);
        }
        else if (bBlink == true)
        {
            // Healing above 20% ends the blink and hides the overlay.
            if (hpPercent < 0f || hpPercent > 0.2f)
            {
                robotHPLow.color = new Color(1f, 1f, 1f, 0f);
                if (hpTween != null)
                {
                    hpTween.Kill();
                    hpTween = null;
                }
                bBlink = false;
            }
        }


    }

    void UpdateShowCountDown()
    {
        if (m_data.robotsData[robotid].robotStatus.deathSubState == RobotDeathType.Reliving)
        {

            robotRebornTime.gameObject.SetActive(true);
            if (remaindReviveTime != m_data.robotsData[robotid].remaindReviveTime)
            {
                remaindReviveTime = m_data.robotsData[robotid].remaindReviveTime;
            }
            
            // Negative remaining time is clamped so the label never shows a negative count; Ceil
            // rounds up, e.g. 2.3 seconds shows "3".
            if (remaindReviveTime <= 0.0f)
            {
                remaindReviveTime = 0.0f;
            }
            robotRebornTime.text = Mathf.Ceil(remaindReviveTime).ToString();
        }
        else
        {
            robotRebornTime.gameObject.SetActive(false);
        }
    }

	void UpdateHP() {
        if (m_data.robotsData[robotid].robotStatus.connState == false ||
            m_data.LoginStatus != (int)LoginStatus.LOGIN)
        {
			cur_hp = 0;
			robotHP.fillAmount = 0;
			return;
		}
		// Only a change in curHP updates the fill, so a fixHP change alone does not rescale the
		// bar until HP also moves.
		if (cur_hp == m_data.robotsData[robotid].curHP)
			return;
		cur_hp = m_data.robotsData[robotid].curHP;
		if (cur_hp == 0 || m_data.robotsData[robotid].fixHP == 0) {
			robotHP.fillAmount = 0;
		} else {
			// The fill is the HP fraction, e.g. 750 of 1000 gives 0.75.
			robotHP.fillAmount = 1.0f * cur_hp / m_data.robotsData[robotid].fixHP;
		}
	}
	void UpdateFrame(){
		if (m_data.robotsData[robotid].robotStatus.connState == false ||
            m_data.LoginStatus != (int)LoginStatus.LOGIN)
        {
			robotBG.color = Color.gray;
		} else if (cur_hp == 0){
			robotBG.color = Color.gray;
		} else {
			// IDs below 10 are coloured red and the rest blue; the client's own robot overrides
			// both with green.
			if (robotid < 10) {
				robotBG.color = Color.red;
			} else {
				robotBG.color = Color.blue;
			}
			if (robotid == m_data.rdata.robotID) {
				robotBG.color = Color.green;
			}
		}
	}

	void UpdateLevel(){
        if (m_data.robotsData[robotid].robotStatus.connState == false ||
            m_data.LoginStatus != (int)LoginStatus.LOGIN)
        {
			if (level != null)
				Destroy(level);
			// Resetting to 0 makes a reconnect with the same level instantiate a fresh badge.
			m_level = 0;
			return;
		}
		if (m_level == m_data.robotsData[robotid].level)
			return;
		m_level = m_data.robotsData[robotid].level;
		if (level != null)
			Destroy(level);
		// Only levels 1 to 3 have a badge; any other value leaves the slot without one once the
		// old badge is destroyed.
		switch (m_level) {
			case 1:
				level = Instantiate(prefab_level1,transform_level,false);
				break;
			case 2:
				level = Instantiate(prefab_level2,transform_level,false);
				break;
			case 3:
				level = Instantiate(prefab_level3,transform_level,false);
				break;
			default:
			break;
		}
	}

	void UpdateHead(){
        if (m_data.robotsData[robotid].robotStatus.connState == false ||
            m_data.LoginStatus != (int)LoginStatus.LOGIN)
		{
			robotHead.atlas = grayAtlas;
			robotHead.spriteName = "No_connection";
			return;
		} 

		// Zero HP selects the gray atlas with the matching class portrait; an unlisted robot type
		// keeps the previous sprite name.
		if (m_data.robotsData[robotid].curHP == 0) {
			robotHead.atlas = grayAtlas;
			switch (m_data.robotsData[robotid].robotType) {
			case RobotType.ROBOT_TYPE_HERO:
				robotHead.spriteName = "Gray_hero_head";
				break;
			case RobotType.ROBOT_TYPE_INFANTRY:
				robotHead.spriteName = "Gray_infantry_head";
				break;
			case RobotType.ROBOT_TYPE_SAPPER:
				robotHead.spriteName = "Gray_sapper_head";
				break;
			case RobotType.ROBOT_TYPE_PLANE:
				robotHead.spriteName = "Gray_plane_head";
				break;
			case RobotType.ROBOT_TYPE_SENTRY:
				robotHead.spriteName = "Gray_sentry_head";
				break;
			default:
				break;
			}
		} else {
			if (robotid < 10) {
				robotHead.atlas = redAtlas;
				switch (m_data.robotsData[robotid].robotType) {
				case RobotType.ROBOT_TYPE_HERO:
					robotHead.spriteName = "Red_hero_head";
					break;
				case RobotType.ROBOT_TYPE_INFANTRY:
					robotHead.spriteName = "Red_infantry_head";
					break;
				case RobotType.ROBOT_TYPE_SAPPER:
					robotHead.spriteName = "Red_sapper_head";
					break;
				case RobotType.ROBOT_TYPE_PLANE:
					robotHead.spriteName = "Red_plane_head";
					break;
				case RobotType.ROBOT_TYPE_SENTRY:
					robotHead.spriteName = "Red_sentry_head";
					break;
				default:
					break;
				}
			} else {
				robotHead.atlas = blueAtlas;
				switch (m_data.robotsData[robotid].robotType) {
				case RobotType.ROBOT_TYPE_HERO:
					robotHead.spriteName = "Blue_hero_head";
					break;
				case RobotType.ROBOT_TYPE_INFANTRY:
					robotHead.spriteName = "Blue_infantry_head";
					break;
				case RobotType.ROBOT_TYPE_SAPPER:
					robotHead.spriteName = "Blue_sapper_head";
					break;
				case RobotType.ROBOT_TYPE_PLANE:
					robotHead.spriteName = "Blue_plane_head";
					break;
				case RobotType.ROBOT_TYPE_SENTRY:
					robotHead.spriteName = "Blue_sentry_head";
					break;
				default:
					break;
				}
			}
		}

	}

    void UpdateBanImage()
    {
        // The ban marker shows only when the client is logged in and the robot is connected,
        // joined and dead by server kill; robotBan may be unassigned, hence the null checks.
        if (m_data.LoginStatus != (int)LoginStatus.LOGIN || m_data.robotsData[robotid].robotStatus.connState == false ||
            m_data.robotsData[robotid].robotStatus.joinState == false)
        {
            if (robotBan != null)
            {
                robotBan.gameObject.SetActive(false);
            }
            return;
        }

        if (m_data.robotsData[robotid].robotStatus.survivalState == false)
        {
            if (m_data.robotsData[robotid].robotStatus.deathSubState == RobotDeathType.DeathByServerKill)
            {
                if (robotBan != null)
                {
                    robotBan.gameObject.SetActive(true);
                }
            }
            else
            {
                if (robotBan != null)
                {
                    robotBan.gameObject.SetActive(false);
                }
            }

        }
        else
        {
            if (robotBan != null)
            {
                robotBan.gameObject.SetActive(false);
            }
        }
    }

	public void SetSlotBaseInfo(int _robotid){
		robotid = _robotid;
		// IDs of 10 and above are shown minus 10, so 3 and 13 both display as "3".
		if (robotid < 10) {
			robotId.text = string.Empty + robotid;
		} else {
			robotId.text = string.Empty + (robotid - 10);
		}
	}
}
