/*
 * Draws one team's base HP bar, shield icon and label from m_data.robotsData, reading slot 8 for
 * red and slot 18 for blue according to teamID. Every frame Update refreshes the HP bar, shows or
 * hides the shield according to the base's buffs, raises an event when the invincibility state
 * flips, and, for the client's own team, posts an under-attack message at most once every 10
 * seconds. When the HP fill falls to 20% or less it pulses the bar's alpha with a looping tween.
 * Start also points the guard widget at slot 7 or 17. A progress ack for a pre-battle phase clears
 * the shield display and shows the guard and HP label again.
 */
using Common;
using Common.Data;
using DG.Tweening;
using Proto;
using UnityEngine;
public class HorizontalHPSlider : MonoBehaviour
{
    private INotifier notifier;
    public UISprite hpSlider;
    public UILabel hpLabel;
    [TranslateText]
    public UILabel shiledLabel;
    public UISprite shiledUI;
    public GuardInfo guard;
    private ClientDataManager m_data;

    /// <summary>
    /// True while the looping fade tween runs, so CheckBreathEffect does not restart it on every HP
    /// change.
    /// </summary>
    private bool m_isBreathEffect;
    /// <summary>
    /// These hold the last HP values drawn; UpdateHP redraws only when either one differs from
    /// robotsData.
    /// </summary>
    private int m_curHP;
    private int m_fixHP;
    public byte teamID;

    private MessageWidget msgWidget;
    private void Start()
    {
        notifier = new Notifier(ThreadPool.MainLoop);
        m_data = ClientDataManager.Instance;

        hpSlider.fillAmount = 0;
        hpLabel.text = "0";
        shiledLabel.text = string.Empty;

        m_curHP = 0;
        m_fixHP = 0;
        shiledUI.gameObject.SetActive(false);
        msgWidget = FindObjectOfType<MessageWidget>();

        // A teamID other than red or blue leaves the guard widget without a slot.
        if (teamID == TeamIDType.TeamRed)
        {
            guard.SetSlotBaseInfo(7);
        }
        else if (teamID == TeamIDType.TeamBlue)
        {
            guard.SetSlotBaseInfo(17);
        }

        notifier.AddEvent(ProtoDef.CurGameProgressAck, OnCurGameProgress);
    }

    void OnDestroy()
    {
        notifier.Clear();
    }

    void Update()
    {
        UpdateHP();
        UpdateDefenseLabel();
        UpdateShieldStatus();

        UpdateMessage();
    }

    /// <summary>
    /// tempHp is the base HP seen on the previous frame, and time counts seconds since the last
    /// warning. Because time starts at 0, the first warning needs 10 seconds of frames.
    /// </summary>
    private int tempHp;
    private float time = 0;


    private void UpdateMessage()
    {
        // Only the instance whose teamID equals the client's team posts warnings.
        if (teamID == m_data.ClientTeamID)
        {
            RobotUIData mydata = null;
            if (m_data.ClientTeamID == TeamIDType.TeamRed)
            {
                mydata = m_data.robotsData[8];
            }
            else if (m_data.ClientTeamID == TeamIDType.TeamBlue)
            {
                mydata = m_data.robotsData[18];
            }
            else
            {
                return;
            }

            this.time += Time.deltaTime;

            // Warns only when HP dropped since the last frame, at least 10 seconds have passed and
            // the base is not at 0. For example a drop from 2000 to 1950 at time 12 posts the
            // message and resets time; a drop at time 4 is ignored.
            if (tempHp > mydata.curHP && time >= 10 && mydata.curHP != 0)
            {
                tempHp = mydata.curHP;

                time = 0;

                string str = LanguageManager.GetString("我方基地正在被攻击");
                msgWidget.AddMessage(str, 1);
            }

            tempHp = mydata.curHP;
        }
    }

    #region 血条


    private void UpdateHP()
    {
        RobotUIData baseData = null;

        // With any other teamID baseData stays null, so the component needs a red or blue teamID.
        if (teamID == TeamIDType.TeamRed)
        {
            baseData = m_data.robotsData[8];
        }

        if (teamID == TeamIDType.TeamBlue)
        {
            baseData = m_data.robotsData[18];
        }

        if (m_curHP != baseData.curHP || m_fixHP != baseData.fixHP)
        {
            m_curHP = baseData.curHP;
            m_fixHP = baseData.fixHP;

            // Guards against division by zero; a zero current or maximum HP shows "0" and an empty
            // bar.
            if (m_curHP == 0 || m_fixHP == 0)
            {
                hpLabel.text = "0";
                hpSlider.fillAmount = 0;
            }
            else
            {
                hpLabel.text = string.Empty + m_curHP;

                // Float division gives the fill fraction, for example 600 / 3000 = 0.2, which
                // CheckBreathEffect counts as low.
                float v = (float)baseData.curHP / (float)baseData.fixHP;
                hpSlider.fillAmount = v;
            }

            #region 血量闪烁
            // Runs only when HP changed, so the pulse starts or stops only on an HP update.
            CheckBreathEffect();
            #endregion
        }
    }

    #endregion

    #region 能量盾

    private void UpdateDefenseLabel()
    {
        // Outside BATTLE the shield is hidden, but the HP label keeps whatever visibility it had.
        if (m_data.GameProgressStatus != GameProgressType.BATTLE)
        {
            shiledUI.gameObject.SetActive(false);
            return;
        }

        RobotUIData baseData = null;

        if (teamID == TeamIDType.TeamRed)
        {
            baseData = m_data.robotsData[8];
        }

        if (teamID == TeamIDType.TeamBlue)
        {
            baseData = m_data.robotsData[18];
        }

        // The keys are checked in priority order and the first match wins. The first two keys show
        // the full shield "defence_100" and hide the HP number. The next two show "defence_50" and
        // keep the number. With none of them the shield is hidden.
        int index = GetBuffIndexByKey(baseData, "基地永久无敌符");
        if (index != -1)
        {
            shiledLabel.text = LanguageManager.GetString("基地无敌");
            shiledUI.gameObject.SetActive(true);
            shiledUI.spriteName = "defence_100";

            hpLabel.gameObject.SetActive(false);
            return;
        }


        int index1 = GetBuffIndexByKey(baseData, "基地临时无敌符");
        if (index1 != -1)
        {
            shiledLabel.text = LanguageManager.GetString("基地无敌");
            shiledUI.gameObject.SetActive(true);
            shiledUI.spriteName = "defence_100";
            hpLabel.gameObject.SetActive(false);

            return;
        }


        int index2 = GetBuffIndexByKey(baseData, "基地永久防御符");
        if (index2 != -1)
        {
            shiledLabel.text = string.Empty;
            shiledUI.gameObject.SetActive(true);
            shiledUI.spriteName = "defence_50";
            hpLabel.gameObject.SetActive(true);

            return;
        }

        int index3 = GetBuffIndexByKey(baseData, "基地临时防御符");
        if (index3 != -1)
        {
            shiledLabel.text = string.Empty;
            shiledUI.gameObject.SetActive(true);
            shiledUI.spriteName = "defence_50";
            hpLabel.gameObject.SetActive(true);

            return;
        }


        shiledUI.gameObject.SetActive(false);
        shiledLabel.text = string.Empty;
        hpLabel.gameObject.SetActive(true);
    }

    int GetBuffIndexByKey(RobotUIData baseData, string buffKey)
    {
        // Returns the index of the first buff slot whose config key equals buffKey, or -1 if none
        // does. Slots whose buffId has no config are skipped.
        for (int i = 0; i < baseData.buffSlots.Length; i++)
        {
            BuffItem buffItem = baseData.buffSlots[i];
            var config = BuffConfig.GetBuffItem(buffItem.buffId);
            if (config == null)
            {
                continue;
            }

            if (config.buffKey == buffKey)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Starts at 0, so no event is sent until the first time one of the two full-shield buffs
    /// appears.
    /// </summary>
    private int m_shieldStatus;

    /// <summary>
    /// Sends UIBaseDefenceStatusEvent (504) when this base's invincibility buff comes or goes, so
    /// BaseHPSlider turns its bar white and back.
    /// </summary>
    private void UpdateShieldStatus()
    {
        // Any teamID other than red reads slot 18.
        RobotUIData baseData = teamID == TeamIDType.TeamRed ? m_data.robotsData[8] : m_data.robotsData[18];
        // The status is 1 when either of the two keys that UpdateDefenseLabel shows as
        // "defence_100" is present, and 0 otherwise.
        int status = GetBuffIndexByKey(baseData, "基地永久无敌符") != -1 || GetBuffIndexByKey(baseData, "基地临时无敌符") != -1 ? 1 : 0;
        if (status != m_shieldStatus)
        {
            m_shieldStatus = status;
            UIBaseDefenceStatusEvent ev = new UIBaseDefenceStatusEvent();
            ev.shieldTeamID = teamID;
            ev.isShield = status;
            ThreadPool.MainLoop.SendEvent(ev);
        }
    }
    #endregion

    #region 死亡

    /// <summary>
    /// before the match, clear shiledLabel, hide shieldIcon
    /// </summary>
    /// <param name="ev"></param>
    private void OnCurGameProgress(RecvProtoEvent ev)
    {
        var msg = (CurrentProgress)ev.proto;
        // These four phases come before the match, so any shield state left from an earlier match
        // is cleared here.
        if (msg.curProgress == GameProgressType.FREE || msg.curProgress == GameProgressType.PREPARE || msg.curProgress == GameProgressType.FREEZE || msg.curProgress == GameProgressType.SELFCHECK)
        {
            shiledLabel.text = string.Empty;
            shiledUI.gameObject.SetActive(false);

            guard.gameObject.SetActive(true);
            hpLabel.gameObject.SetActive(true);
        }

    }
    #endregion

    #region 呼吸灯

    Tween bloodTween;

    private void CheckBreathEffect()
    {
        // A fill in the range (0, 0.2] starts the pulse and a fill of 0 or above 0.2 stops it. For
        // example 0.15 starts it, 0.25 stops it, and 0 stops it because the base is empty.
        if (hpSlider.fillAmount > 0 && hpSlider.fillAmount <= 0.2f && !m_isBreathEffect)
        {
            m_isBreathEffect = true;
            //播放蓝血 呼吸灯效果
            SetBreathEffect(true);
        }
        else if (hpSlider.fillAmount == 0 || hpSlider.fillAmount > 0.2f)
        {
            if (m_isBreathEffect)
            {
                m_isBreathEffect = false;
                //关闭呼吸灯效果
                SetBreathEffect(false);
            }
        }
    }

    void SetBreathEffect(bool isOn)
    {
        if (isOn)
        {
            //血量 低于两成 播放呼吸灯
            if (bloodTween != null)
            {
                bloodTween.Kill();
                bloodTween = null;
            }

            // Any earlier tween is killed first so that two tweens never drive the same sprite.
            // The new one fades toward alpha 0.5 over 0.3 seconds and ping-pongs forever.
            bloodTween = hpSlider.DoFade(0.5f, 0.3f).SetLoops(-1, LoopType.Yoyo);
        }
        else
        {
            if (bloodTween != null)
            {
                bloodTween.Kill();
                bloodTween = null;
            }

            // Resets the sprite to full opacity after the pulse is stopped, so the bar does not
            // stay partly faded.
            SetAlpha(1);
        }
    }

    void SetAlpha(float value)
    {
        Color c = hpSlider.color;
        c.a = value;
        hpSlider.color = c;
    }
    #endregion
}
