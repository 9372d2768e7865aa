/*
 * Shows the match clock and a red or blue team marker by polling ClientDataManager each frame.
 * Update copies the countdown only during BATTLE and only when it changes. When the battle state
 * ends, it resets the label to 0:00 once. The team marker switches whenever a nonzero team ID
 * differs from the cached one.
 */
using UnityEngine;

public class GameTimeWidget : MonoBehaviour
{
    public UISprite redimg;
    public UISprite blueimg;
    public UILabel time;

    ClientDataManager m_data;
    int m_seconds = 0;
    /// <summary>
    /// Starts at 0, so the first nonzero ClientTeamID triggers SetTeamColor; IDs other than red or
    /// blue are cached but leave both sprites as they are.
    /// </summary>
    byte m_teamID = 0;

    // Use this for initialization
    void Start()
    {
        m_teamID = 0;
        m_seconds = 0;
        time.text = "0:00";
        m_data = ClientDataManager.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_data.ClientTeamID != 0 && m_teamID != m_data.ClientTeamID)
        {
            m_teamID = m_data.ClientTeamID;
            if (m_teamID == TeamIDType.TeamRed)
            {
                SetTeamColor("red");
            }
            else if (m_teamID == TeamIDType.TeamBlue)
            {
                SetTeamColor("blue");
            }
        }

        if (m_data.GameProgressStatus == GameProgressType.BATTLE)
        {
            if (m_seconds != m_data.GameCountDownTime)
            {
                m_seconds = m_data.GameCountDownTime;
                SetTime(m_seconds);
            }
        }
        else
        {
            // The zero check keeps the label from being rewritten every frame outside battle.
            if (m_seconds== 0)
            {
                return;
            }
            m_seconds = 0;
            SetTime(m_seconds);
        }
    }  

    public void SetTime(int seconds)
    {
        m_seconds = seconds;
        // Minutes are unpadded and seconds are padded to two digits, e.g. 125 gives "2:05".
        time.text = string.Format("{0}:{1:D2}", seconds / 60, seconds % 60);
    }

    public void SetTeamColor(string strColor)
    {
        // Any string other than "blue" shows the red sprite.
        if (strColor == "blue")
        {
            blueimg.gameObject.SetActive(true);
            redimg.gameObject.SetActive(false);
        }
        else
        {
            blueimg.gameObject.SetActive(false);
            redimg.gameObject.SetActive(true);
        }
    }
}
