/*
 * Shows the controlled robot's projectile count each frame from the shared ClientDataManager
 * instance, with a localized caption set once at start; gunType 0 shows bulletSum and gunType 1
 * shows golfSum.
 */
using UnityEngine;

public class BulletsDisplay : MonoBehaviour {
    ClientDataManager m_data;

    public UILabel textBullets;
    [TranslateText]
    public UILabel textUnit;

    // Use this for initialization
    void Start()
    {
        m_data = ClientDataManager.Instance;
        textBullets.text = null;
        textUnit.text = LanguageManager.GetString("发弹量");
    }

    // Update is called once per frame
    void Update()
    {
        // While disconnected the count is blanked every frame, and any gunType other than 0 or 1
        // keeps whatever text was last shown.
        if (m_data.rdata.robotStatus.connState == false)
        {
            textBullets.text = null;
            return;
        }
        if (m_data.gunType == 0)
        {
            textBullets.text = m_data.rdata.bulletSum.ToString() + "pcs";
        }
        else if (m_data.gunType == 1)
        {
            textBullets.text = m_data.rdata.golfSum.ToString() + "pcs";
        }
    }
}
