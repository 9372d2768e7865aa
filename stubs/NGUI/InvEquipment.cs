// Stand-in for NGUI's inventory sample InvEquipment: the items a character wears, one per slot.
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
    private InvGameItem[] m_items = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

    // Indexed by InvBaseItem.Slot; null where nothing is worn.
    public InvGameItem[] equippedItems
    {
        get { return m_items; }
    }

    // Puts the item in its slot and gives back the one it replaced (the item itself if it has no slot).
    public InvGameItem Equip(InvGameItem item)
    {
        InvBaseItem.Slot slot = item.baseItem.slot;
        if (slot == InvBaseItem.Slot.None)
        {
            return item;
        }
        InvGameItem previous = m_items[(int)slot];
        m_items[(int)slot] = item;
        return previous;
    }
}
