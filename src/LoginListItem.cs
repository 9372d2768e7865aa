/*
 * One entry in the robot-selection popup, showing a fixed robot ID and type with a team-coloured
 * icon and a localized name. Clicking it stores the choice in LoginManager and closes the popup.
 * LoginCurSelection then sees the new ID in its Update.
 */
using UnityEngine;

public class LoginListItem : MonoBehaviour
{
    public string robotType;
    public int robotId;
    public UISprite headIcon;
    public UILabel headName;
    public UIButton btnSelect;

    // Use this for initialization
    void Start()
    {
        string strTeam;
        // Uses the same split as the current-selection view: ID 10 and above is blue and shown as
        // the ID minus 10, so 11 becomes 1.
        if (robotId >= 10)
        {
            strTeam = "blue";
            headIcon.spriteName = strTeam + "_" + RobotTypeMap(robotType) + "_icon";
            headName.text = string.Format("{0}", LanguageManager.GetString(robotType)) + string.Format("{0}", robotId - 10);
        }
        else
        {
            strTeam = "red";
            headIcon.spriteName = strTeam + "_" + RobotTypeMap(robotType) + "_icon";
            headName.text = string.Format("{0}", LanguageManager.GetString(robotType)) + string.Format("{0}", robotId);
        }
        btnSelect.onClick.Add(new EventDelegate(OnChooseID));
    }

    void OnChooseID()
    {
        LoginManager.Instance.RobotID = robotId;
        LoginManager.Instance.StrRobotType = robotType;
        // Clearing bPopup lets LoginPanel.Update hide this list and show the current selection
        // again.
        LoginPanel.Instance.bPopup = false;
    }


    // Update is called once per frame
    void Update()
    {
        // The label is rebuilt every frame so a language switch shows at once; the icon is set
        // only in Start.
        if (robotId >= 10)
        {
            headName.text = string.Format("{0}", LanguageManager.GetString(robotType)) + string.Format("{0}", robotId - 10);
        }
        else
        {
            headName.text = string.Format("{0}", LanguageManager.GetString(robotType)) + string.Format("{0}", robotId);
        }
    }
    string RobotTypeMap(string type)
    {
        if (type == "空中")
        {
            return "aerial";
        }
        else if (type == "步兵")
        {
            return "infantary";
        }

        return string.Empty;
    }
}
