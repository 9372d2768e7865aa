/*
 * Marks the shared client data as in battle when constructed and adds a fighting prefab as the
 * parent's last child, drawn on top. OnDestroy removes that object and releases the battle panel's
 * pending destroy sequence, clearing it so it is released only once.
 */
using Proto;
using UnityEngine;

public class BattleFightingState : ProgressBaseState
{
    private GameObject m_fightObj;

    public BattleFightingState(BattleState parent) : base(parent)
    {
        m_data.GameProgressStatus = GameProgressType.BATTLE;
        m_fightObj = GameObject.Instantiate(m_parent.prefabFighting, m_parent.transform, false);
        m_fightObj.transform.SetAsLastSibling();
    }

    public override void OnDestroy()
    {
        GameObject.Destroy(m_fightObj);

        if (m_parent.battlePanel.destroySeq != null)
        {
            m_parent.battlePanel.destroySeq.Release();
            m_parent.battlePanel.destroySeq = null;
        }
    }
}
