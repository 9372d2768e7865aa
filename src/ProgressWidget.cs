/*
 * Shows one live reading, either shot speed, heat or power as chosen by widgetType, both as text
 * and as a CellSlider fill. The reading is taken from ClientDataManager each frame, and for speed
 * and heat gunType picks between the small and big readings. Nothing is redrawn unless the reading
 * changed. When it did change, the fill becomes the reading divided by 1.25 times its fixed limit,
 * and the text colour follows the fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressWidget : MonoBehaviour 
{
    public Text textValue;
    public Text textLabel;
    public Color colorWhite;
    public Color colorYellow;
    public Color colorRed;

    //1-速度，2-热量，3-功率
    public int widgetType;

    private float m_value;
    private float m_maxSpeed;
    private float m_maxHeat;
    private float m_maxPower;

    ClientDataManager m_data;

    public CellSlider slider;

    // Use this for initialization
    void Start() 
    {
        // A starting value of -1 makes the first real reading differ, so the widget draws on its
        // first frame.
        m_value = -1;
        textValue.text = "-1";
        m_data = ClientDataManager.Instance;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (widgetType == 1)
        {
            UpdateSpeed();    
        }
        else if (widgetType == 2)
        {
            UpdateHeat();
        }
        else if(widgetType == 3)
        {
            UpdatePower();
        }

	}

    void UpdateTextColor()
    {
        // Reads the slider's clamped target rather than its animated fill, so the colour changes
        // at once. Since the limit maps to 1/1.25 = 0.8, readings below 80% of the limit are
        // white, from 80% up to the limit yellow, and at or above the limit red: with a limit of
        // 30, a reading of 23 is white, 24 yellow and 30 red.
        float sliderValue = slider.Value;
        Color color = Color.clear;
        if(sliderValue < 0.64f)
        {
            color = colorWhite;
        } else if(sliderValue < 0.8f)
        {
            color = colorYellow;
        }  else
        {
            color = colorRed;
        }

        textValue.color = color;
        textLabel.color = color;
    }

    void UpdateSpeed()
    {
        if(m_data.gunType == 0)
        {
            if (m_value == m_data.rdata.smallSpeed) return;
            m_value = m_data.rdata.smallSpeed;
            // The scale tops out at 125% of the fixed speed, which leaves room on the bar above
            // the limit.
            m_maxSpeed = m_data.rdata.smallFixSpeed * 1.25f;

        } else
        {
            if (m_value == m_data.rdata.bigSpeed) return;
            m_value = m_data.rdata.bigSpeed;
            m_maxSpeed = m_data.rdata.bigFixSpeed * 1.25f;
        }

        textValue.text = m_value.ToString("F1");
        // A zero limit would divide by zero, so the bar is emptied instead.
        if (m_maxSpeed != 0)
        {
            slider.Value = m_value / m_maxSpeed;
        }
        else
        {
            slider.Value = 0;
        }
        UpdateTextColor();
    }

    void UpdateHeat()
    {
        if (m_data.gunType == 0)
        {
            if (m_value == m_data.rdata.smallCurHeat) return;
            m_value = m_data.rdata.smallCurHeat;
            m_maxHeat = m_data.rdata.smallFixHeat * 1.25f;
        } else
        {
            if (m_value == m_data.rdata.bigCurHeat) return;
            m_value = m_data.rdata.bigCurHeat;
            m_maxHeat = m_data.rdata.bigFixHeat * 1.25f;
        }

        textValue.text = m_value.ToString("F1");
        if (m_maxHeat != 0)
        {
            slider.Value = m_value / m_maxHeat;
        }
        else
        {
            slider.Value = 0;
        }
        UpdateTextColor();
    }

    void UpdatePower()
    {
        // Power has no gun variant; it uses the same change check, 1.25 scaling and colouring as
        // the other two readings.
        if (m_value == m_data.rdata.curPower) return;
        m_value = m_data.rdata.curPower;
        m_maxPower = m_data.rdata.fixPower * 1.25f;
        textValue.text = m_value.ToString("F1");
        if (m_maxPower != 0)
        {
            slider.Value = m_value / m_maxPower;
        }
        else
        {
            slider.Value = 0;
        }
        UpdateTextColor();
    }

}
