using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// First-blood popup: names the robot that fell, then removes itself after 4 s like the other
/// middle popups.
/// </summary>
public class MiddlePopupFirstBlood : MonoBehaviour
{
    public Text textRobot;

    void Start()
    {
        Destroy(gameObject, 4.0f);
    }

    /// <summary>
    /// Runs right after Instantiate, before Start. Ids below 10 are red (R1), others blue (B1 for 11).
    /// </summary>
    public void PreSetFirstBlood(int deathRobotID)
    {
        if (deathRobotID < 10)
        {
            textRobot.text = "R" + deathRobotID;
        }
        else
        {
            textRobot.text = "B" + (deathRobotID - 10);
        }
    }
}
