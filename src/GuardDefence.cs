/*
 * Each frame reads from ClientDataManager the survival state of the bases (robots 8 and 18) and
 * the sentries (robots 7 and 17). It also checks whether each base carries the no-sentry
 * damage-reduction buff. The flags are kept per side, with index 0 for red and index 1 for blue. A
 * side's defence flag is true while its sentry lives or its base has that buff, and bShowBuff is
 * cleared for any side whose base is down.
 */
using DG.Tweening;
using UnityEngine;

public class GuardDefence : MonoBehaviour
{


    MessageWidget _msgWidget;

    private ClientDataManager m_data;
    private bool[] hasBase = new bool[2];//基地状态
    private bool[] bGuardAliveBuff = new bool[2];//哨兵存活
    private bool[] bGuardTimeBuff = new bool[2];//哨兵时间

    private bool[] bShowBuff = new bool[2];
    private bool[] bDefenceBuff = new bool[2];

    // Use this for initialization
    void Start ()
    {
        m_data = ClientDataManager.Instance;
        _msgWidget = FindObjectOfType<MessageWidget>();
    }
	
	// Update is called once per frame
	void Update () {
        ReadStatusData();
    }

    private void ReadStatusData()
    {
        if (hasBase[0] != m_data.robotsData[8].robotStatus.survivalState)
        {
            hasBase[0] = m_data.robotsData[8].robotStatus.survivalState;

        }

        if (hasBase[1] != m_data.robotsData[18].robotStatus.survivalState)
        {
            hasBase[1] = m_data.robotsData[18].robotStatus.survivalState;

        }

        //自己基地挂了
        for (int i = 0; i < hasBase.Length; i++)
        {
            if (!hasBase[i])
            {
                bShowBuff[i] = false;
            }
        }

        if (bGuardAliveBuff[0] != m_data.robotsData[7].robotStatus.survivalState)
        {
            bGuardAliveBuff[0] = m_data.robotsData[7].robotStatus.survivalState;
        }

        if (bGuardAliveBuff[1] != m_data.robotsData[17].robotStatus.survivalState)
        {
            bGuardAliveBuff[1] = m_data.robotsData[17].robotStatus.survivalState;
        }

        //通过基地的buff判断
        bool bRedBuff = HaveBuff(8, "无哨兵基地减伤符");
        bool bBlueBuff = HaveBuff(18, "无哨兵基地减伤符");
        if (bGuardTimeBuff[0] != bRedBuff)
        {
            bGuardTimeBuff[0] = bRedBuff;
        }

        if (bGuardTimeBuff[1] != bBlueBuff)
        {
            bGuardTimeBuff[1] = bBlueBuff;
        }

        //基地防御buff更新
        for (int i = 0; i < bDefenceBuff.Length; i++)
        {
            // Example: a dead red sentry (false) with the red base buff present (true) keeps
            // bDefenceBuff[0] true; it turns false only when both flags are false.
            if (bDefenceBuff[i] != (bGuardAliveBuff[i] | bGuardTimeBuff[i]))
            {
                bDefenceBuff[i] = bGuardAliveBuff[i] | bGuardTimeBuff[i];
                int team = i + 1;
                if (bDefenceBuff[i] == false)
                {
                    if (bShowBuff[i] && m_data.ClientTeamID == team)
                    {
                        continue;
                    }
                }
            }
        }
    }

    private bool HaveBuff(int robotid,string buffkey)
    {
        // Returns false for a missing robot entry or a null slot array. Slots whose buff id
        // BuffConfig does not know are skipped, and the first slot whose key matches returns true.
        if (m_data.robotsData[robotid] == null)
        {
            return false;
        }

        var buffslot = m_data.robotsData[robotid].buffSlots;

        if (buffslot == null || buffslot.Length < 0)
        {
            return false;
        }
        else
        {
            for (int i = 0; i < buffslot.Length; i++)
            {
                BuffConfigItem item = BuffConfig.GetBuffItem(buffslot[i].buffId);
                if (item == null)
                {
                    continue;
                }
                if (item.buffKey == buffkey)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
