/*
 * Spawns centre-screen popups under its own transform: one warning banner created at start and
 * reused, and one-off first-blood and rune or bonus items created per call. Each frame it compares
 * the two attack-rune states in ClientDataManager, index 0 for red and index 1 for blue, with
 * cached copies. When a state changes into Small_Achieved or Big_Achieved for the client's own
 * team, it shows the matching rune popup.
 */
using UnityEngine;

public class MiddlePopupWidget : MonoBehaviour
{
    ClientDataManager m_data;
    public GameObject prefPopupItem;
    public GameObject prefPopupFirstBlood;
    public GameObject prefPopupWarning;
    MiddlePopupWarning middleWarning;
    /// <summary>
    /// Both caches start at 0, so if the manager already holds an achieved state when this starts,
    /// the first Update treats it as a change and shows the popup.
    /// </summary>
    int redRuneStatus = 0;
    int blueRuneStatus = 0;

    void Start()
    {
        m_data = ClientDataManager.Instance;
        // ShowWarning uses this instance, so it cannot work before Start has run.
        middleWarning = Instantiate(prefPopupWarning, transform, false).GetComponent<MiddlePopupWarning>();
    }

    void Update()
    {
        UpdateRuneState();
    }

    public void ShowWarning(string strMain, string strSub)
    {
        middleWarning.PlayEffectOnce(strMain, strSub);
    }

    public void ShowFirstBlood(int deathRobotID)
    {
        var item = Instantiate(prefPopupFirstBlood, transform, false).GetComponent<MiddlePopupFirstBlood>();
        item.PreSetFirstBlood(deathRobotID);
    }

    public void ShowSmallAttackRune()
    {
        var item = Instantiate(prefPopupItem, transform, false).GetComponent<MiddlePopupItem>();
        item.PreSetSprite("SmallAttackRune");

    }

    public void ShowBigAttackRune()
    {
        var item = Instantiate(prefPopupItem, transform, false).GetComponent<MiddlePopupItem>();
        item.PreSetSprite("BigAttackRune");
    }

    public void ShowBonusRecover()
    {
        var item = Instantiate(prefPopupItem, transform, false).GetComponent<MiddlePopupItem>();
        item.PreSetSprite("BonusRecover");
    }

    public void ShowBonusDefense()
    {
        var item = Instantiate(prefPopupItem, transform, false).GetComponent<MiddlePopupItem>();
        item.PreSetSprite("BonusDefense");
    }

    void UpdateRuneState()
    {
        // The cache is updated even when the change belongs to the other team, so each transition
        // is handled once; a state that leaves and later re-enters an achieved value shows its
        // popup again.
        if (redRuneStatus != m_data.attackRuneStatus[0].status)
        {
            redRuneStatus = m_data.attackRuneStatus[0].status;
            if (m_data.ClientTeamID == TeamIDType.TeamRed)
            {
                if (redRuneStatus == AttackRuneLogicState.Small_Achieved)
                {
                    ShowSmallAttackRune();
                }
                else if (redRuneStatus == AttackRuneLogicState.Big_Achieved)
                {
                    ShowBigAttackRune();
                }
            }
        }

        if (blueRuneStatus != m_data.attackRuneStatus[1].status)
        {
            blueRuneStatus = m_data.attackRuneStatus[1].status;
            if (m_data.ClientTeamID == TeamIDType.TeamBlue)
            {
                if (blueRuneStatus == AttackRuneLogicState.Small_Achieved)
                {
                    ShowSmallAttackRune();
                }
                else if (blueRuneStatus == AttackRuneLogicState.Big_Achieved)
                {
                    ShowBigAttackRune();
                }
            }
        }
    }
}
