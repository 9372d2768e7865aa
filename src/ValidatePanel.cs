/*
 * Fills the result screen at Start from m_data.ResultInfo: team names, scores, total damage, and
 * base HP as text and a fill bar. It points the guards at slots 7 and 17 and shows a guard's HP
 * only if that robot was connected. It then creates six ValidateRobotInfo rows per team bound to
 * ids 1–6 and 11–16. RobotsInfo and robotsData are indexed by these robot ids: 7 and 17 are the
 * guards, and 8 and 18 are the bases.
 */
using Common.Data;
using UnityEngine;

public class ValidatePanel : MonoBehaviour
{
    public UILabel txt_redName;
    public UILabel txt_blueName;
    public UILabel txt_redScore;
    public UILabel txt_blueScore;
    [TranslateText]
    public UILabel txt_redHits;
    [TranslateText]
    public UILabel txt_blueHits;

    public GameObject prefab_red;
    public GameObject prefab_blue;

    public Transform grid_red;
    public Transform grid_blue;

    public GuardInfo red_guard;
    public GuardInfo blue_guard;
    public UILabel text_red_guardHp;
    public UILabel text_blue_guardHp;


    GameObject[] arr_red;
    GameObject[] arr_blue;

    /// <summary>
    /// HP显示
    /// </summary>
    public UILabel txt_redbaseHP;
    public UILabel txt_bluebaseHP;
    public UISprite spr_redbaseHP;
    public UISprite spr_bluebaseHP;
    ClientDataManager m_data;
    void Start()
    {
        m_data = ClientDataManager.Instance;

        red_guard.SetSlotBaseInfo(7);
        blue_guard.SetSlotBaseInfo(17);

        // Init and the row creation only set labels and ids; each new row reads its own result
        // data later in its own Start.
        Init();
        CreateRobotInfo();

        if (m_data.ResultInfo.RobotsInfo[7].isConnected)
        {
            // Shown as current over maximum, for example "300/500". A guard that was not connected
            // gets an empty label rather than stale numbers.
            text_red_guardHp.text = m_data.ResultInfo.RobotsInfo[7].CurHP + "/" + m_data.ResultInfo.RobotsInfo[7].MaxHP;
        }
        else
        {
            text_red_guardHp.text = string.Empty;
        }

        if (m_data.ResultInfo.RobotsInfo[17].isConnected)
        {
            text_blue_guardHp.text = m_data.ResultInfo.RobotsInfo[17].CurHP + "/" + m_data.ResultInfo.RobotsInfo[17].MaxHP;
        }
        else
        {
            text_blue_guardHp.text = string.Empty;
        }

    }

    void Init()
    {
        // teamInfos index 0 is used for red and index 1 for blue.
        txt_redName.text = m_data.teamInfos[0].team_name;
        txt_blueName.text = m_data.teamInfos[1].team_name;
        txt_redScore.text = m_data.ResultInfo.ScoreRed + string.Empty;
        txt_blueScore.text = m_data.ResultInfo.ScoreBlue + string.Empty;


        txt_redHits.text = LanguageManager.GetString("总伤害") + ":" + m_data.ResultInfo.redHits;
        // The blue text puts the number before the label, mirroring the red side's
        // label-then-number order.
        txt_blueHits.text = m_data.ResultInfo.blueHits + ":" + LanguageManager.GetString("总伤害");

        RobotDataInfo redBase = m_data.ResultInfo.RobotsInfo[8];
        RobotDataInfo blueBase = m_data.ResultInfo.RobotsInfo[18];
        txt_redbaseHP.text = redBase.CurHP + "/" + redBase.MaxHP;
        txt_bluebaseHP.text = blueBase.CurHP + "/" + blueBase.MaxHP;
        // The cast to float keeps the fraction, for example 1500 / 3000 gives 0.5 rather than the
        // integer result 0.
        spr_redbaseHP.fillAmount = (float)redBase.CurHP / (float)redBase.MaxHP;
        spr_bluebaseHP.fillAmount = (float)blueBase.CurHP / (float)blueBase.MaxHP;

    }

    void CreateRobotInfo()
    {
        arr_red = new GameObject[6];
        arr_blue = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            arr_red[i] = Instantiate(prefab_red, grid_red, false);
            arr_red[i].GetComponent<ValidateRobotInfo>().SetSlotBaseInfo(i + 1);


            arr_blue[i] = Instantiate(prefab_blue, grid_blue, false);
            arr_blue[i].GetComponent<ValidateRobotInfo>().SetSlotBaseInfo(i + 11);

        }
    }
}
