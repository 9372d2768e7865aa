/*
 * Shows one teammate's health as a filled portrait image and colours its ID label by side. Start
 * takes the sprite sets from a TeamatesHP component on the parent object, so this object must sit
 * under one. Update polls ClientDataManager.robotsData for the public robotid. A change of robot
 * type picks the alive and dead sprites and reloads the maximum HP. A change of current HP
 * refreshes the fill and the label colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamateHeadHP : MonoBehaviour
{
    public Image hpslider;
    public Image imgDead;
    public Text textID;
    public int robotid;

    static Color ColorRed = new Color(253/255f, 73/255f, 63/255f, 1f);
    static Color ColorBlue = new Color(0/255f, 145/255f, 252/255f, 1f);
    /// <summary>
    /// Defaults to 0, so sprites and max HP load on the first frame only when the reported type is
    /// nonzero; a type of 0 keeps the initial 2000 max.
    /// </summary>
    byte robotType;

    /// <summary>
    /// -1 forces the first HP comparison to write the fill and the colour.
    /// </summary>
    private int m_hp = -1;
    private int m_maxHp = 2000;

    ClientDataManager m_data;
    TeamatesHP m_teamates;

    // Use this for initialization
    void Start()
    {
        m_data = ClientDataManager.Instance;
        m_teamates = transform.parent.GetComponent<TeamatesHP>();
        textID.color = Color.gray;
    }

    // Update is called once per frame
    void Update()
    {
        if (robotType != m_data.robotsData[robotid].robotType)
        {
            robotType = m_data.robotsData[robotid].robotType;
            switch (robotType)
            {
                case RobotType.RobotHero:
                    // IDs up to 8 use the red sprites and higher ones the blue.
                    if (robotid <= 8)
                    {
                        hpslider.sprite = m_teamates.spHeroRedAlive;
                    }
                    else
                    {
                        hpslider.sprite = m_teamates.spHeroBlueAlive;
                    }
                    imgDead.sprite = m_teamates.spHeroDead;
                    break;
                case RobotType.RobotInfantry:
                    if (robotid <= 8)
                    {
                        hpslider.sprite = m_teamates.spInfantryRedAlive;
                    }
                    else
                    {
                        hpslider.sprite = m_teamates.spInfantryBlueAlive;
                    }
                    imgDead.sprite = m_teamates.spInfantryDead;
                    break;
                case RobotType.RobotEngineering:
                    if (robotid <= 8)
                    {
                        hpslider.sprite = m_teamates.spSapperRedAlive;
                    }
                    else
                    {
                        hpslider.sprite = m_teamates.spSapperBlueAlive;
                    }
                    imgDead.sprite = m_teamates.spSapperDead;
                    break;
                case RobotType.RobotUnmanned:
                    if (robotid <= 8)
                    {
                        hpslider.sprite = m_teamates.spSapperRedAlive;
                        imgDead.sprite = m_teamates.spSapperDead;
                    }
                    else
                    {
                        hpslider.sprite = m_teamates.spSapperBlueAlive;
                        imgDead.sprite = m_teamates.spSapperDead;
                    }
                    break;
                default:
                    m_maxHp = 2000;
                    if (robotid <= 8)
                    {
                        hpslider.sprite = m_teamates.spInfantryRedAlive;
                    }
                    else
                    {
                        hpslider.sprite = m_teamates.spInfantryBlueAlive;
                    }
                    imgDead.sprite = m_teamates.spInfantryDead;
                    break;
            }
            // Max HP is reloaded only here, when the type changes; a fixHP change alone leaves the
            // old divisor in place.
            m_maxHp = m_data.robotsData[robotid].fixHP;
        }

        if (m_hp != m_data.robotsData[robotid].curHP)
        {
            m_hp = m_data.robotsData[robotid].curHP;
            // A zero maximum shows an empty bar instead of dividing; otherwise, e.g., 1500 of 2000
            // fills 0.75.
            if (m_maxHp == 0)
            {
                hpslider.fillAmount = 0;
            }
            else
            {
                hpslider.fillAmount = (float)m_hp * 1.0f / m_maxHp;
            }
            // Zero HP turns the ID gray; IDs 1–8 turn red and 11–18 blue, and any other ID keeps
            // its current colour.
            if (m_hp == 0)
            {
                textID.color = Color.gray;
            }
            else if (robotid >= 1 && robotid <= 8)
            {
                textID.color = ColorRed;
            }
            else if (robotid >= 11 && robotid <= 18)
            {
                textID.color = ColorBlue;
            }
        }
    }
}
