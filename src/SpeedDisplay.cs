/*
 * Shows the current muzzle speed of the active gun, in red when it exceeds a limit and in a fixed
 * light colour otherwise. Unmanned robots on gun 0 use a fixed limit of 30. Other robots compare
 * smallSpeed with smallFixSpeed on gun 0, or bigSpeed with bigFixSpeed on gun 1.
 */
using UnityEngine;

public class SpeedDisplay : MonoBehaviour {
    ClientDataManager m_data;

    public UILabel textSpeed;
    [TranslateText]
    public UILabel textUnit;

    // Use this for initialization
    void Start()
    {
        m_data = ClientDataManager.Instance;
        textSpeed.text = null;
        textUnit.text = LanguageManager.GetString("射速");
    }

    // Update is called once per frame
    void Update () {
        if (m_data.rdata.robotStatus.connState == false)
        {
            textSpeed.text = null;
            return;
        }
        // This branch is tested first, so an unmanned robot on gun 0 is never compared with
        // smallFixSpeed.
        if (m_data.rdata.robotType == RobotType.RobotUnmanned && m_data.gunType == 0)
        {
            if (m_data.rdata.smallSpeed > 30)
            {
                textSpeed.color = Color.red;
            }
            else
            {
                // Each 0–255 channel value is divided by 255 because Color takes components from 0
                // to 1.
                textSpeed.color = new Color(191f / 255, 218f / 255, 226f / 255f);
            }
            // The F format uses the culture's default number of decimal digits, so under the
            // invariant culture 28.5 shows as 28.50m/s.
            textSpeed.text = string.Format("{0:F}m/s", m_data.rdata.smallSpeed);
        }
        else if (m_data.gunType == 0)
        {

            if (m_data.rdata.smallSpeed > m_data.rdata.smallFixSpeed)
            {
                textSpeed.color = Color.red;
            }
            else
            {
                textSpeed.color = new Color(191f / 255, 218f / 255, 226f / 255f);
            }
            textSpeed.text = string.Format("{0:F}m/s", m_data.rdata.smallSpeed);
        }
        else if (m_data.gunType == 1)
        {

            if (m_data.rdata.bigSpeed > m_data.rdata.bigFixSpeed)
            {
                textSpeed.color = Color.red;
            }
            else
            {
                textSpeed.color = new Color(191f / 255, 218f / 255, 226f / 255f);
            }
            textSpeed.text = string.Format("{0:F}m/s", m_data.rdata.bigSpeed);
        }
    }
}
