/*
 * Shows the currently chosen robot's team icon and numbered name, and watches LoginManager each
 * frame for a new ID. Its button opens the selection popup through LoginPanel.bPopup.
 * LoginListItem writes the choice back into LoginManager.
 */
using UnityEngine;
//机器人选择UI
public class LoginCurSelection : MonoBehaviour
{
    public UIButton btnSelect;
    public int robotid = 1;
    public string robotType;
    public UISprite spHead;
    public UILabel headName;
    // Use this for initialization
    void Start()
    {
        btnSelect.onClick.Add(new EventDelegate(OnSet));
    }

    void OnSet()
    {
        // LoginPanel.Update sees the flag change and swaps this panel for the popup.
        LoginPanel.Instance.bPopup = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Polling compares only the ID, so a type change under the same ID shows only after
        // Refresh.
        if (LoginManager.Instance.RobotID != robotid)
        {
            robotid = LoginManager.Instance.RobotID;
            robotType = LoginManager.Instance.StrRobotType;
            SetItem(robotid,robotType);

        }
    }

    void SetItem(int robotid, string  robotType)
    {
        // IDs of 10 and up are blue and numbered from 0 again. For example, ID 12 gives the "blue"
        // sprite and the name followed by 2, while ID 3 stays red and is numbered 3.
        if (robotid >= 10)
        {
            spHead.spriteName = "blue" + "_" + RobotTypeMap(robotType) + "_icon";
            headName.text = string.Format("{0}", LanguageManager.GetString(robotType))+ string.Format("{0}",robotid-10);
        }
        else
        {
            spHead.spriteName = "red" + "_" + RobotTypeMap(robotType) + "_icon";
            headName.text = string.Format("{0}", LanguageManager.GetString(robotType))+string.Format("{0}", robotid);
        }
    }

    /// <summary>
    /// Re-reads the ID and type; used at start and after a language switch to rebuild the label.
    /// </summary>
    public void Refresh()
    {
        robotid = LoginManager.Instance.RobotID;
        robotType = LoginManager.Instance.StrRobotType;
        SetItem(robotid, robotType);
    }

    /// <summary>
    /// Turns a robot type into the sprite-name fragment. Unknown types give an empty fragment, so
    /// the sprite name becomes, for example, "red__icon".
    /// </summary>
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
