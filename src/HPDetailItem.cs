/*
 * One row of an HP-change breakdown: Init gives it a key and a colour, and every frame it reads
 * the matching counter from RTSHpChangeVal, shows its absolute value and fills a bar with that
 * value's share of the total. While the robot has not joined the match, the row is reset to zero
 * each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class HPDetailItem : MonoBehaviour
{

    public UISprite colorCube;
    public UILabel hitLabel;
    public UILabel hitValue;
    public UISprite slider;
    public UISprite sliderBackground;

    Color color;
    int m_value;
    int m_all;
    ClientDataManager m_data;
    /// <summary>
    /// Serves both as the lookup key in UpdateValue and as the key for the localized label, so it
    /// must be one of the strings handled by the switch.
    /// </summary>
    string strKey;

    static Dictionary<string, int> dm;

    // Use this for initialization
    void Start()
    {
        m_data = ClientDataManager.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateValue();
    }

    /// <summary>
    /// Called by the creator right after instantiation, before Start runs; it sets up the visuals
    /// but not the data source.
    /// </summary>
    public void Init(string _label, Color _color)
    {
        color = _color;
        strKey = _label;
        hitValue.text = "0";
        slider.fillAmount = 0;
        colorCube.color = color;
        slider.color = color;
        hitLabel.text = LanguageManager.GetString(strKey);
    }

    void UpdateValue()
    {
        //未加入比赛，退回值为0
        if (m_data.rdata.robotStatus.joinState == false)
        {
            ResetItem();
            return;
        }

        m_all = m_data.rdata.RTSHpChangeVal.all;
        // A key not listed here leaves m_value at its previous value.
        switch (strKey)
        {
            case "被攻击":
                m_value = m_data.rdata.RTSHpChangeVal.byattack;
                break;
            case "超功率":
                m_value = m_data.rdata.RTSHpChangeVal.byoverpower;
                break;
            case "超热量":
                m_value = m_data.rdata.RTSHpChangeVal.byoverheat;
                break;
            case "超速":
                m_value = m_data.rdata.RTSHpChangeVal.byoverspeed;
                break;
            case "模块":
                m_value = m_data.rdata.RTSHpChangeVal.bymoduleoffline;
                break;
            case "警告":
                m_value = m_data.rdata.RTSHpChangeVal.bypunish;
                break;
            case "杀死":
                m_value = m_data.rdata.RTSHpChangeVal.bykill;
                break;
            case "撞击":
                m_value = m_data.rdata.RTSHpChangeVal.bycrash;
                break;
            case "WIFI":
                m_value = m_data.rdata.RTSHpChangeVal.bywifioffline;
                break;
        }
        
        UpdateValueText();
        UpdateValueSlider();
    }

    void UpdateValueText()
    {    
        // The absolute value is shown, so negative counters display without a sign.
        hitValue.text = Mathf.Abs(m_value) + string.Empty;
    }

    void UpdateValueSlider()
    {
        // A zero total clears the bar instead of dividing by zero.
        if(m_all == 0)
        {
            slider.fillAmount = 0;
        } else
        {
            if(m_value == 0)
            {
                return;
            }
            // Absolute values on both sides cancel the signs: a value of -30 with a total of -120
            // fills a quarter of the bar.
            slider.fillAmount = (float)Mathf.Abs(m_value) / (float)Mathf.Abs(m_all);
        }
    }

    void ResetItem()
    {
        m_all = 0;
        m_value = 0;
        hitValue.text = "0";
        slider.fillAmount = 0;
    }


}
