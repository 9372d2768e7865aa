using UnityEngine;

/// <summary>
/// Match progress on the client UI: progress 5 enters the fighting state, any other progress only
/// records GameProgressStatus.
/// </summary>
public class BattleState : MonoBehaviour
{
    public GameObject prefabFighting;
    public BattlePanel battlePanel;

    private ProgressBaseState m_state;

    private static BattleState m_instance;
    public static BattleState Instance
    {
        get
        {
            return m_instance;
        }
    }

    void Awake()
    {
        m_instance = this;
    }

    public void SetState(int progress)
    {
        if (m_state != null)
        {
            m_state.OnDestroy();
            m_state = null;
        }

        if (progress == GameProgressType.BATTLE)
        {
            m_state = new BattleFightingState(this);
        }
        else
        {
            ClientDataManager.Instance.GameProgressStatus = progress;
        }
    }
}
