/*
 * Shows the robot's cached power as a bar out of 60, with a colour rule, and shows its current
 * power as text. Each part redraws only when its own value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnerySlider : MonoBehaviour {

    public UISprite imgSlider;
    public UILabel txt_enery;

    private ClientDataManager m_data;

    private const float MaxEnergy = 60;
    private float m_energy;
    private float m_power;


    public Color red;

    // Use this for initialization
    void Start () {
        m_energy = 0.1f;
        m_data = ClientDataManager.Instance;
    }
	
	// Update is called once per frame
	void Update () {
        if (m_energy != m_data.rdata.cachePower)
        {
            m_energy = m_data.rdata.cachePower;
            imgSlider.fillAmount = m_energy / MaxEnergy;

            if(m_data.rdata.robotType == RobotType.ROBOT_TYPE_SAPPER)
            {
                imgSlider.color = Color.white;
                txt_enery.color = Color.white;
            }
            else
            {
                // A sapper's bar is always white. For other robots it turns red at 80% or less,
                // which is a cached power of 48 or below. The colour is checked again only when
                // cached power changes.
                if (imgSlider.fillAmount > 0.8f)
                {
                    imgSlider.color = Color.white;
                    txt_enery.color = Color.white;
                }
                else
                {
                    imgSlider.color = red;
                    txt_enery.color = red;
                }
            }
         }

        if (m_power != m_data.rdata.curPower)
        {
            m_power = m_data.rdata.curPower;
            // The F format prints a fixed-point number with the culture's default count of
            // decimals.
            txt_enery.text = string.Format("{0:F}w", m_power);
        }
    }
}
