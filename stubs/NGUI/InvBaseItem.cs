// Stand-in for NGUI's inventory sample InvBaseItem: one kind of item in an item database.
[System.Serializable]
public class InvBaseItem
{
    public enum Slot
    {
        None,
        Weapon,
        Shield,
        Head,
        Body,
        Feet,
    }

    public int id;
    public string name;
    public Slot slot = Slot.None;
    public int minItemLevel = 1;
    public int maxItemLevel = 50;
}
