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

    // Puts the item in its slot and gives back the one it replaced.
    public InvGameItem Equip(InvGameItem item)
    {
        int slot = (int)item.baseItem.slot;
        InvGameItem previous = m_items[slot];
        m_items[slot] = item;
        return previous;
    }
}
