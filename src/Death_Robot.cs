/*
 * Shows a death with no killer for one robot. Play sets the team frame, the shown number, the type
 * icon and the cause text. Update counts showTime down and destroys the object, which lets
 * DeathWidget show its next entry.
 */
using UnityEngine;
//用于个人自杀信息
public class Death_Robot : MonoBehaviour {

    public float showTime;

    public UISprite frame;
    public UISprite icon;

    public UISprite idFrame;
    public UILabel id;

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

    public void Play(DeathInfo info)
    {
        // Play runs right after Instantiate and before Start, so the data manager is fetched here
        // as well.
        m_data = ClientDataManager.Instance;

        string path = string.Empty;
        // Ids 1-7 are red, and ids 11-17 are blue and shown minus 10 (robot 13 shows "3"). Any
        // other id leaves the prefab's frame and number unchanged and gets no icon prefix.
        if (info.robotid_death >= 1 && info.robotid_death <= 7)
        {
            frame.spriteName = "robot_head_red";
            idFrame.spriteName = "red_death_side_frame";
            id.text = ""+info.robotid_death;
            path = "Red_";
        }

        if (info.robotid_death >= 11 && info.robotid_death <= 17)
        {
            frame.spriteName = "robot_head_blue";
            idFrame.spriteName = "blue_death_side_frame";
            id.text = "" + (info.robotid_death - 10);
            path = "Blue_";
        }

        // The icon name is the team prefix plus the type, for example "Blue_hero_head"; a type not
        // listed here leaves only the prefix.
        switch (m_data.robotsData[info.robotid_death].robotType)
        {
            case RobotType.ROBOT_TYPE_INFANTRY:
                path += "infantry_head";
                break;
            case RobotType.ROBOT_TYPE_HERO:
                path += "hero_head";
                break;
            case RobotType.ROBOT_TYPE_SAPPER:
                path += "sapper_head";
                break;
            case RobotType.ROBOT_TYPE_PLANE:
                path += "plane_head";
                break;
            case RobotType.ROBOT_TYPE_SENTRY:
                path += "sentry_head";
                break;
        }

        icon.spriteName = path;

        if (info.isServerKill)
        {
            textDetail.text = "判罚死亡";
        }
        else
        {
            textDetail.text = "阵亡";
        }
    }

}
