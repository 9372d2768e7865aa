/*
 * Draws the aiming reticle and the heat ring for the controlled robot. The reticle follows
 * m_data.setGunSight, which Start sets to true, and is updated even while disconnected. The heat
 * ring and overheat text are hidden while disconnected. Otherwise the ring is updated only for
 * infantry and hero robots, using the gun type copied from m_data each frame.
 */
using UnityEngine;

public class ShootWidget : MonoBehaviour {

    public UISprite overHeatBackgroud;
    public UISprite overHeatSprite;

    public UISprite aimSmall;
    public UISprite aimBig;

    public GameObject txt_overHeat;
    ClientDataManager m_data;
    float curHeat;
    private int m_gunType;

    void Start () {
        m_data = ClientDataManager.Instance;
        m_data.setGunSight = true;
        overHeatSprite.gameObject.SetActive(false);
        txt_overHeat.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        UpdateAiming();
        // UpdateAiming runs before this return, so the reticle keeps following setGunSight while
        // disconnected.
        if (m_data.rdata.robotStatus.connState == false)
        {
            overHeatSprite.gameObject.SetActive(false);
            txt_overHeat.gameObject.SetActive(false);
            return;         
        }
   
        UpdateGunPoint();

        if (m_data.rdata.robotType == RobotType.RobotInfantry
            || m_data.rdata.robotType == RobotType.RobotHero)
        {
            UpdateOverHeatCircle(m_gunType);
        }
    }

    void UpdateAiming()
    {
        if (m_data.setGunSight == true)
        {
            aimSmall.gameObject.SetActive(true);
            aimBig.gameObject.SetActive(true);
        }
        else
        {
            aimSmall.gameObject.SetActive(false);
            aimBig.gameObject.SetActive(false);
        }
    }

    void UpdateGunPoint()
    {
        m_gunType=m_data.gunType;
       
    }

    void UpdateOverHeatCircle(int gunType)
    {
        if (gunType == 0)
        {
            // Heat is the current heat divided by twice the fixed heat, so heat equal to the fixed
            // value gives 0.5, the top of the blue band; a gun type other than 0 or 1 reuses the
            // previous frame's value.
            curHeat = m_data.rdata.smallCurHeat/(m_data.rdata.smallFixHeat*2);   
        }
        else if (gunType == 1)
        {
            curHeat = m_data.rdata.bigCurHeat / (m_data.rdata.bigFixHeat * 2);
        }

        // Bands: up to 0.5 blue, above 0.5 up to 0.75 yellow, above 0.75 up to 1 the full-colour
        // ring with the overheat text, and above 1 the max sprite with the fill left at its last
        // value; a negative value matches no band and changes nothing.
        if (curHeat >= 0 && curHeat <= 0.5)
        {
            overHeatSprite.gameObject.SetActive(true);
            overHeatSprite.spriteName = "overheat_circle_blue";
            txt_overHeat.gameObject.SetActive(false);
            overHeatSprite.fillAmount = curHeat;
        }
        else if (curHeat > 0.5 && curHeat <= 0.75)
        {
            overHeatSprite.gameObject.SetActive(true);
            overHeatSprite.spriteName = "overheat_circle_yellow";
            txt_overHeat.gameObject.SetActive(false);
            overHeatSprite.fillAmount = curHeat;
        }
        else if (curHeat > 0.75 && curHeat <= 1)
        {
            overHeatSprite.gameObject.SetActive(true);
            overHeatSprite.spriteName = "overheat_circle";
            txt_overHeat.gameObject.SetActive(true);
            overHeatSprite.fillAmount = curHeat;
        }
        else if (curHeat > 1)
        {
            overHeatSprite.gameObject.SetActive(true);
            overHeatSprite.spriteName = "overheat_circle_max";
            txt_overHeat.gameObject.SetActive(true);
        }
    }
}
