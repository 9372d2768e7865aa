/*
 * Shows a killer-and-victim announcement. Play looks up both robots through GetRobotInfo, which
 * maps an id to its shown number and to its frame, id-frame and icon sprite names, and then writes
 * the results to the victim and killer widgets. The two-argument Play sets the detail text first;
 * the one-argument form keeps the prefab's text. Update counts showTime down and destroys the
 * object once it drops below zero.
 */
using UnityEngine;

public class Death_Robots : MonoBehaviour {

    public float showTime;

    public UISprite deathFrame;
    public UISprite deathIcon;
    public UISprite deathIdFrame;
    public UILabel deathId;


    public UISprite killerFrame;
    public UISprite killerIcon;
    public UISprite killerIdFrame;
    public UILabel killerId;

    [TranslateText]
    public UILabel textDetail;

    ClientDataManager m_data;
    // Use this for initialization
    void Start () {
        
        m_data = ClientDataManager.Instance;
    }
	
	// Update is called once per frame
	void Update () {
        showTime -= Time.deltaTime;
        if (showTime < 0)
        {
            Destroy(gameObject);
        }
    }

    public void Play(DeathInfo info,string detail)
    {
        textDetail.text = detail;

        Play(info);
    }

    public void Play(DeathInfo info)
    {
        // The data manager is fetched here too, because Play runs right after Instantiate and
        // before Start.
        m_data = ClientDataManager.Instance;

        string deathIdstr, deathIconPath, deathFramePath, deathIDFramePath;
        GetRobotInfo(info.robotid_death, out deathIdstr,out deathIconPath, out deathFramePath, out deathIDFramePath);
        string killerIdstr, killerIconPath, killerFramePath, killerIDFramePath;
        GetRobotInfo(info.robotid_killer, out killerIdstr, out killerIconPath, out killerFramePath, out killerIDFramePath);

        deathId.text = deathIdstr;
        deathIcon.spriteName = deathIconPath;
        deathFrame.spriteName = deathFramePath;
        deathIdFrame.spriteName = deathIDFramePath;

        killerId.text = killerIdstr;
        killerIcon.spriteName = killerIconPath;
        killerFrame.spriteName = killerFramePath;
        killerIdFrame.spriteName = killerIDFramePath;

    }

    private void GetRobotInfo(byte robotId,out string id, out string iconPath, out string framePath, out string idFramePath)
    {
        // The outputs start empty. An id outside 1-7 and 11-17 therefore yields an empty number
        // and empty frames, and its icon is only the type suffix, such as "hero_head".
        id = string.Empty;
        iconPath = string.Empty;
        framePath = string.Empty;
        idFramePath = string.Empty;

        string iconPrefix = string.Empty;
      
        if (robotId >= 1 && robotId <= 7)
        {
            framePath = "robot_head_red";
            idFramePath = "red_death_side_frame";
            iconPrefix = "Red_";
            id = "" + robotId;
        }

        if (robotId >= 11 && robotId <= 17)
        {
            framePath = "robot_head_blue";
            idFramePath = "blue_death_side_frame";
            // Blue ids are shown by their number within the team, so 15 becomes "5".
            id = "" + (robotId - 10);
            iconPrefix = "Blue_";
        }

        // Both the victim id and the killer id index robotsData, so each must be a valid index. A
        // type not listed here leaves iconPath empty.
        switch (m_data.robotsData[robotId].robotType)
        {
            case RobotType.ROBOT_TYPE_INFANTRY:
                iconPath = iconPrefix + "infantry_head";
                break;
            case RobotType.ROBOT_TYPE_HERO:
                iconPath = iconPrefix + "hero_head";
                break;
            case RobotType.ROBOT_TYPE_SAPPER:
                iconPath = iconPrefix + "sapper_head";
                break;
            case RobotType.ROBOT_TYPE_PLANE:
                iconPath = iconPrefix + "plane_head";
                break;
            case RobotType.ROBOT_TYPE_SENTRY:
                iconPath = iconPrefix + "sentry_head";
                break;
        }
    }
}
