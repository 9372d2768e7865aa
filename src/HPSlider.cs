/*
 * Shows the local robot's current and maximum HP as text on uGUI elements, with a fill and a
 * three-colour rule. Each part redraws only when its value changes. The starting caches of 5000
 * and 3200 only decide whether the first frame redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPSlider : MonoBehaviour {

    public Text textMaxHP;

    public Text textNowHP;

    public Image imgNowHP;
    public Color colorGreen;
    public Color colorYellow;
    public Color colorRed;


    private ClientDataManager m_data;
    private int m_maxHP = 5000;
    private int m_nowHP = 3200;

	// Use this for initialization
	void Start () {

        m_data = ClientDataManager.Instance;
    }
	
	// Update is called once per frame
	void Update () {

		if (m_data.rdata.fixHP != m_maxHP)
        {
            m_maxHP = m_data.rdata.fixHP;

            // Values are padded to three digits below 1000 and shown with four digits at 1000 or
            // more, so 45 shows "045" and 1200 shows "1200".
            if (m_maxHP >= 1000)
            {
                textMaxHP.text= "    /"+m_maxHP.ToString("D4");
            }
            else
            {
                textMaxHP.text = "    /" + m_maxHP.ToString("D3");
            }
        }

		if (m_nowHP != m_data.rdata.curHP)
        {

            m_nowHP = m_data.rdata.curHP;

            if (m_nowHP <=0)
            {
                Debug.Log("current HP is 0");
                
            }
            if (m_nowHP >= 1000)
            {
                textNowHP.text = "" + m_nowHP.ToString("D4");
            }
            else
            {
                textNowHP.text = "" + m_nowHP.ToString("D3");
            }

            // A zero maximum shows a full bar instead of dividing by zero.
            if (m_data.rdata.fixHP == 0)
            {
                imgNowHP.fillAmount = 1;
            }
            else
            {
                float percent = (float)m_data.rdata.curHP / m_data.rdata.fixHP;
                imgNowHP.fillAmount = percent;
            }
           
            // Example: 3200 of 5000 HP is 0.64, which is green; 1000 of 5000 is 0.2, which is red;
            // yellow covers 0.25 up to 0.5. A change of the maximum alone does not recolour the
            // bar.
            if (imgNowHP.fillAmount >= 0.5f)
            {
                imgNowHP.color = colorGreen;
                textNowHP.color = colorGreen;
            }else if (imgNowHP.fillAmount >= 0.25f && imgNowHP.fillAmount < 0.5f)
            {
                imgNowHP.color = colorYellow;
                textNowHP.color = colorYellow;
            }else if (imgNowHP.fillAmount < 0.25f)
            {
                imgNowHP.color = colorRed;
                textNowHP.color = colorRed;
            }
        }
        
	}
}
