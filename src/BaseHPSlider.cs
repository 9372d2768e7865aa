/*
 * Shows one team's base HP as a number and a fill bar. The bar sprite turns white while this
 * team's shield event reports on, and otherwise uses the team colour. Update polls robotsData
 * entry 8 for the red team or entry 18 for the blue team, and refreshes only when curHP changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseHPSlider : MonoBehaviour {
    public Image imgLock;
    public Image hpslider;

    public Sprite spRed;
    public Sprite spBlue;
    public Sprite spWhite;
    public Text textBaseHP;

    public byte m_teamID;
    private int m_hp;

    private byte m_baseInvincible;

    private ClientDataManager m_data;

    private INotifier notifier;

    void Start () {
	    notifier = new Notifier(ThreadPool.MainLoop);
        m_hp = 0;
        hpslider.fillAmount = 0;
        m_data = ClientDataManager.Instance;
        textBaseHP.text = string.Empty + 0;
        m_baseInvincible = 0;

        // Event 504 is routed to OnShield100Status; notifier.Clear in OnDestroy removes the
        // handler when this object goes away.
        notifier.AddEvent(504, new System.Action<UIBaseDefenceStatusEvent>(OnShield100Status));
    }	

    void OnDestroy()
    {
        notifier.Clear();
    }

    void OnShield100Status(UIBaseDefenceStatusEvent ev)
    {
        int team =  ev.shieldTeamID;
        int status = ev.isShield;
        if(team != m_teamID)
        {
            return;
        }
        if(status > 0)
        {
            hpslider.sprite = spWhite;
        }
        else
        {
            // While m_baseInvincible is nonzero, a shield-off event keeps the current sprite.
            if(m_baseInvincible > 0)
            {
                return;
            }
            // Any team other than red, including an unset m_teamID, gets the blue sprite.
            if(m_teamID == TeamIDType.TeamRed)
            {
                hpslider.sprite = spRed;
            }
            else
            {
                hpslider.sprite = spBlue;
            }
        }
    }

    // Update is called once per frame
    void Update () {
        // m_hp starts at 0, so a base whose curHP is still 0 keeps the text and bar values set in
        // Start until curHP changes.
        if(m_teamID == TeamIDType.TeamRed)
        {
            if(m_hp != m_data.robotsData[8].curHP)
            {
                m_hp = m_data.robotsData[8].curHP;
                textBaseHP.text = string.Empty + m_hp;
                if(m_data.robotsData[8].fixHP == 0)
                {
                    hpslider.fillAmount = 0;
                }
                else
                {
                    // The cast to float avoids integer division; e.g. curHP 1500 of fixHP 2000
                    // gives 0.75. The fixHP 0 case is handled above, so there is no division by
                    // zero.
                    hpslider.fillAmount = m_hp / (float)m_data.robotsData[8].fixHP;
                }
            }
        }
        else if(m_teamID == TeamIDType.TeamBlue)
        {
            if(m_hp !=  m_data.robotsData[18].curHP)
            {
                m_hp = m_data.robotsData[18].curHP;
                textBaseHP.text = string.Empty + m_hp;
                if(m_data.robotsData[18].fixHP == 0)
                {
                    hpslider.fillAmount = 0;
                }
                else
                {
                    hpslider.fillAmount = m_hp / (float)m_data.robotsData[18].fixHP;
                }
            }
        }
    }
}
