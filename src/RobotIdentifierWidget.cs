/*
 * Drives the player's robot identity card: team-coloured frame and number, role caption, head
 * icon, level badge, experience bar and foul-card warning. Update calls each part in a fixed order
 * every frame, and m_robotID, copied from the client's robot data by UpdateRobotID, is the index
 * into robotsData that the other parts read. Each part caches the value it last applied and
 * rebuilds its UI only when the source changes. Disconnection or logout hides or clears parts and
 * resets their caches so they rebuild afterwards.
 */
using UnityEngine;

public class RobotIdentifierWidget : MonoBehaviour {
    public Color colorRed;
    public Color colorBlue;
    public UISprite imgHeadFrame;
    public UISprite imgHeadIcon;
    [TranslateText]
    public UILabel textRobotID;
    [TranslateText]
    public UILabel textRobotType;
    [TranslateText]
    public UILabel textLogoutLabel;
    public GameObject expbar;
    public UISprite expFill;
    public Transform levelTransform;

    ClientDataManager m_data;
    public GameObject prefab_level1;
    public GameObject prefab_level2;
    public GameObject prefab_level3;
    /// <summary>
    /// The badge currently instantiated from one of the three level prefabs, or null; the old one
    /// is destroyed before a new one is made.
    /// </summary>
    GameObject level;
    public GameObject prefab_warningYello;
    public GameObject prefab_warningRed;
    /// <summary>
    /// The foul-card object currently shown, from the yellow or red prefab, or null.
    /// </summary>
    GameObject warning;


    /// <summary>
    /// m_robotID starts at 0, so robotsData[0] is read until the first UpdateRobotID; the other
    /// three hold the last role, level and warning credit applied to the UI.
    /// </summary>
    byte m_robotID;
    byte m_robotType;
    byte m_robotLevel;
    int m_warningCredit;

    /// <summary>
    /// These strings are passed to LanguageManager.GetString as lookup keys when a foul card is
    /// raised.
    /// </summary>
    string strYellowWarn = "黄牌警告、你已严重犯规！";
    string strRedWarn = "红牌警告、再犯规将被罚下!";

    // Use this for initialization
    void Start () {
        m_data = ClientDataManager.Instance;
        textRobotType.text = LanguageManager.GetString("角色") + ":" + LanguageManager.GetString("无");
        textLogoutLabel.text = LanguageManager.GetString("未登录");
        textLogoutLabel.gameObject.SetActive(false);
        expbar.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        // UpdateRobotUIState runs before UpdateRobotID and so checks the previous frame's ID;
        // every later call indexes robotsData with the ID refreshed this frame.
        UpdateRobotUIState();
        UpdateRobotID();
        SetRobotType();
        UpdateLevel();
        UpdateHead();
        UpdateWarning();
        UpdateExpbar();
    }

    void UpdateExpbar()
    {
        // Disconnection or logout hides the bar; when levelUpExp is 0 the bar is left as it was,
        // so no division by zero occurs.
        if (m_data.robotsData[m_robotID].robotStatus.connState == false
            || m_data.LoginStatus != (int)LoginStatus.LOGIN)
        {
            expbar.gameObject.SetActive(false);
            return;
        }

        if (m_data.rdata.levelUpExp != 0)
        {
            expbar.gameObject.SetActive(true);
            expFill.fillAmount = m_data.rdata.exp / m_data.rdata.levelUpExp;
        }
    }

    void UpdateRobotUIState()
    {
        // Only the connection is checked here, not login, so a connected but logged-out robot
        // still shows its frame, number and role.
        if (m_data.robotsData[m_robotID].robotStatus.connState == false)
        {
            imgHeadFrame.gameObject.SetActive(false);
            imgHeadIcon.gameObject.SetActive(false);
            textRobotID.gameObject.SetActive(false);
            textRobotType.gameObject.SetActive(false);
            textLogoutLabel.gameObject.SetActive(true);
        }
        else
        {
            imgHeadFrame.gameObject.SetActive(true);
            imgHeadIcon.gameObject.SetActive(true);
            textRobotID.gameObject.SetActive(true);
            textRobotType.gameObject.SetActive(true);
            textLogoutLabel.gameObject.SetActive(false);
        }
    }
    private void UpdateHead()
    {
        if (m_data.robotsData[m_robotID].robotStatus.connState == false
            || m_data.LoginStatus != (int)LoginStatus.LOGIN)
        {
            // The No_connection icon covers both disconnection and logout; otherwise the icon is
            // chosen by HP first and team second.
            imgHeadIcon.spriteName = "No_connection";
            return;
        }

        // At 0 HP the grey icon for the robot's type is used whatever the team; RobotType.None
        // keeps the current sprite.
        if (m_data.robotsData[m_robotID].curHP == 0)
        {
            switch (m_data.robotsData[m_robotID].robotType)
            {
                case RobotType.RobotHero:
                    imgHeadIcon.spriteName = "Gray_hero_head";
                    break;
                case RobotType.RobotInfantry:
                    imgHeadIcon.spriteName = "Gray_infantry_head";
                    break;
                case RobotType.RobotEngineering:
                    imgHeadIcon.spriteName = "Gray_sapper_head";
                    break;
                case RobotType.RobotSentry:
                    imgHeadIcon.spriteName = "Gray_sentry_head";
                    break;
                case RobotType.RobotUnmanned:
                    imgHeadIcon.spriteName = "Gray_plane_head";
                    break;
                case RobotType.None:
                    break;
            }
            return;
        }

        // IDs below 10 get red icons and all others blue, which agrees with the red range 1–8 and
        // blue range 11–18 in UpdateRobotID.
        if (m_robotID < 10)
        {
            switch (m_data.robotsData[m_robotID].robotType)
            {
                case RobotType.RobotHero:
                    imgHeadIcon.spriteName = "Red_hero_head";
                    break;
                case RobotType.RobotInfantry:
                    imgHeadIcon.spriteName = "Red_infantry_head";
                    break;
                case RobotType.RobotEngineering:
                    imgHeadIcon.spriteName = "Red_sapper_head";
                    break;
                case RobotType.RobotSentry:
                    imgHeadIcon.spriteName = "Red_sentry_head";
                    break;
                case RobotType.RobotUnmanned:
                    imgHeadIcon.spriteName = "Red_plane_head";
                    break;
                case RobotType.None:
                    break;
            }
        }
        else
        {
            switch (m_data.robotsData[m_robotID].robotType)
            {
                case RobotType.RobotHero:
                    imgHeadIcon.spriteName = "Blue_hero_head";
                    break;
                case RobotType.RobotInfantry:
                    imgHeadIcon.spriteName = "Blue_infantry_head";
                    break;
                case RobotType.RobotEngineering:
                    imgHeadIcon.spriteName = "Blue_sapper_head";
                    break;
                case RobotType.RobotSentry:
                    imgHeadIcon.spriteName = "Blue_sentry_head";
                    break;
                case RobotType.RobotUnmanned:
                    imgHeadIcon.spriteName = "Blue_plane_head";
                    break;
                case RobotType.None:
                    break;
            }
        }
    }

    private void UpdateLevel()
    {
        if (m_data.robotsData[m_robotID].robotStatus.connState == false
            || m_data.LoginStatus != (int)LoginStatus.LOGIN)
        {
            // Setting m_robotLevel to 0 makes the first connected frame with a level above 0 count
            // as a change, so the badge is recreated after reconnect or login.
            if(level != null)
            {
                Destroy(level);
            }
            m_robotLevel = 0;
            return;
        }
        // A level change always destroys the old badge; a level outside 1 to 3 matches no case and
        // leaves no badge.
        if (m_robotLevel == m_data.robotsData[m_robotID].level)
        {
            return;
        }
        m_robotLevel = m_data.robotsData[m_robotID].level;
        if (level != null)
        {
            Destroy(level);
        }
        switch (m_robotLevel)
        {
            case 1:
                level = Instantiate(prefab_level1, levelTransform, false);
                break;
            case 2:
                level = Instantiate(prefab_level2, levelTransform, false);
                break;
            case 3:
                level = Instantiate(prefab_level3, levelTransform, false);
                break;
        }
    }


    void UpdateRobotID()
    {
        // The new ID is cached before the range check, so an ID of 0 or above 20 is seen once and
        // leaves the previous colour and number text; IDs 9, 10, 19 and 20 pass the range check
        // but match neither branch.
        if (m_robotID == m_data.rdata.robotID)
        {
            return;
        }
        m_robotID = m_data.rdata.robotID;
        if (m_robotID <= 0 || m_robotID > 20)
        {
            return;
        }
        if (m_robotID >= 1 && m_robotID <= 8)
        {
            imgHeadFrame.color = Color.red;
            textRobotID.color = Color.white;
            textRobotType.color = Color.white;
            string localizeR = LanguageManager.GetString("红方{0}号");
            textRobotID.text = string.Format(localizeR, m_robotID);
        }
        else if (m_robotID >= 11 && m_robotID <= 18)
        {
            imgHeadFrame.color = Color.blue;
            textRobotID.color = Color.white;
            textRobotType.color = Color.white;
            string localizeB = LanguageManager.GetString("蓝方{0}号");
            // Blue IDs are counted from 1, so ID 11 shows as number 1 and ID 15 as number 5.
            textRobotID.text = string.Format(localizeB, m_robotID - 11 + 1);
        }
    }

    void SetRobotType()
    {
        // Only hero, infantry, engineering and unmanned have captions; any other type, sentry
        // included, keeps the previous caption, which before the first match is the "none" caption
        // set in Start.
        if (m_robotType == m_data.rdata.robotType)
        {
            return;
        }
        m_robotType = m_data.rdata.robotType;
        switch (m_robotType)
        {
            case RobotType.RobotHero:
                textRobotType.text = LanguageManager.GetString("角色") + ":" + LanguageManager.GetString("英雄");
                break;
            case RobotType.RobotInfantry:
                textRobotType.text = LanguageManager.GetString("角色") + ":" + LanguageManager.GetString("步兵");
                break;
            case RobotType.RobotEngineering:
                textRobotType.text = LanguageManager.GetString("角色") + ":" + LanguageManager.GetString("工程");
                break;
            case RobotType.RobotUnmanned:
                textRobotType.text = LanguageManager.GetString("角色") + ":" + LanguageManager.GetString("空中");
                break;
        }
    }
    void UpdateWarning()
    {
        if (m_data.robotsData[m_robotID].robotStatus.connState == false
            || m_data.LoginStatus != (int)LoginStatus.LOGIN)
        {
            // The card is destroyed while offline, and m_warningCredit is cleared so that the
            // credit after reconnect brings the card back.
            if (warning != null)
            {
                Destroy(warning);
                warning = null;
            }
            m_warningCredit = 0;
            return;
        }
        // Credit bands: 1–2 shows the red card and its message, 3–5 the yellow card and its
        // message, and any other value only removes the card. Each change inside a band also
        // repeats the message and recreates the card; for example 6 to 4 brings the yellow card, 4
        // to 3 recreates it, and 3 to 2 replaces it with red.
        if (m_warningCredit != m_data.rdata.warningCredit)
        {
            m_warningCredit = m_data.rdata.warningCredit;
            if (m_warningCredit <= 2 && m_warningCredit > 0)
            {
                if (warning != null)
                {
                    Destroy(warning);
                    warning = null;
                }
                MessageWidget.ShowMessage(LanguageManager.GetString(strRedWarn), 1, false);
                warning = Instantiate(prefab_warningRed, transform, false);
            }
            else if (m_warningCredit <= 5 && m_warningCredit > 2)
            {
                if (warning != null)
                {
                    Destroy(warning);
                    warning = null;
                }
                MessageWidget.ShowMessage(LanguageManager.GetString(strYellowWarn), 1, false);
                warning = Instantiate(prefab_warningYello, transform, false);
            }
            else
            {
                if (warning != null)
                {
                    Destroy(warning);
                    warning = null;
                }
            }
        }
    }
}
