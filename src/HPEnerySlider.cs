/*
 * Draws the local robot's HP bar and its "current/max" text, and blinks the bar at low HP. Update
 * picks the team sprite, copies HP from rdata, and then writes the text and the fill. The blink
 * reads robotsData for the local robot id instead, and bBlink and hpTween keep at most one looping
 * fade running.
 */
using UnityEngine;
using DG.Tweening;

public class HPEnerySlider : MonoBehaviour {

    private ClientDataManager m_data;
    private int m_maxHP;
    private int m_nowHP;

    public UILabel txt_hp;
    public UISprite image_hp;

    private int robotid;
    Tween hpTween;

    float hpPercent = 0;
    bool bBlink = false;
    private void Start()
    {
        m_data = ClientDataManager.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateHPColor();
        UpdateHPValue();
        UpdateTextInfo();
        UpdateHPSlider();
        LowHpBlink();
    }

    private void UpdateHPColor()
    {
        // Ids 1-8 get the red fill and ids 11-18 the blue one; any other id keeps the current
        // sprite.
        if (m_data.rdata.robotID >= 1 && m_data.rdata.robotID <= 8)
        {
            image_hp.spriteName = "hp_fill_red";
        }
        else if (m_data.rdata.robotID >= 11 && m_data.rdata.robotID <= 18)
        {
            image_hp.spriteName = "hp_fill_blue";
        }
    }

    private void LowHpBlink()
    {
        if (m_data.robotsData[m_data.rdata.robotID].fixHP == 0 || m_data.robotsData[m_data.rdata.robotID].curHP == 0)
        {
            // Full alpha is restored before the tween is killed, so a blink stopped mid-fade does
            // not leave the bar faded.
            image_hp.color = new Color(1, 1, 1, 1);
            if (hpTween!=null)
            {
                hpTween.Kill();
                hpTween = null;
            }
            bBlink = false;
            return;
        }

        hpPercent = (float)m_data.robotsData[m_data.rdata.robotID].curHP / m_data.robotsData[m_data.rdata.robotID].fixHP;

        // Example: 150 of 1000 HP is 0.15, which starts the yoyo fade looping without end. bBlink
        // stops it from restarting each frame, and a rise to 250 HP (0.25) stops it in the branch
        // below.
        if (!bBlink && hpPercent <= 0.2f && hpPercent > 0)
        {
            bBlink = true;
            image_hp.color = new Color(1, 1, 1, 1);
            if (hpTween!=null)
            {
                hpTween.Kill();
                hpTween = null;
            }

            hpTween = image_hp.DoFade(0.3f, 0.5f).SetLoops(-1,LoopType.Yoyo);
        }
        else if (bBlink)
        {
            // hpPercent can never be negative here, so only rising above 20% stops the blink; a
            // zero HP stops it earlier, before the return above.
            if (hpPercent < 0 || hpPercent > 0.2f)
            {
                image_hp.color = new Color(1, 1, 1, 1);
                if (hpTween!=null)
                {
                    hpTween.Kill();
                    hpTween = null;
                }
                bBlink = false;
            }
        }
    }

    private void UpdateHPValue()
    {
        if (m_data.rdata.fixHP != m_maxHP)
        {
            m_maxHP = m_data.rdata.fixHP;
        }

        if (m_nowHP != m_data.rdata.curHP)
        {
            m_nowHP = m_data.rdata.curHP;
        }
    }

    private void UpdateTextInfo()
    {
        txt_hp.text = m_nowHP + "/" + m_maxHP;
    }
    private void UpdateHPSlider()
    {
        // A zero maximum shows an empty bar instead of dividing by zero; 350 of 700 HP gives a
        // fill of 0.5.
        image_hp.fillAmount = m_maxHP == 0 ? 0 : (float)m_nowHP/m_maxHP;
    }
}
