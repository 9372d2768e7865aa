// Stand-in for NGUI's inventory sample InvGameItem: one item made from an item kind, with its quality and level.
public class InvGameItem
{
    public enum Quality
    {
        Junk,
        Broken,
        Worn,
        Plain,
        Common,
        Fine,
        Good,
        Superior,
        Rare,
        Epic,
        Legendary,
        Mythic,
    }

    public int itemID;
    public Quality quality = Quality.Common;
    public int itemLevel = 1;

    private InvBaseItem m_baseItem;

    public InvGameItem(int id, InvBaseItem baseItem)
    {
        itemID = id;
        m_baseItem = baseItem;
    }

    public InvBaseItem baseItem
    {
        get { return m_baseItem; }
    }
}
