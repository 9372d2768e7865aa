/// <summary>
/// One match progress state of BattleState. OnDestroy runs when BattleState leaves it.
/// </summary>
public class ProgressBaseState
{
    protected BattleState m_parent;
    protected ClientDataManager m_data;

    public ProgressBaseState(BattleState parent)
    {
        m_parent = parent;
        m_data = ClientDataManager.Instance;
    }

    public virtual void OnDestroy()
    {
    }
}
