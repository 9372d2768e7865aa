/*
 * On click, equips a random item from the first InvDatabase list onto the assigned equipment, with
 * a random quality from 0 to 11 and a random level.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	/// <summary>
	/// Inventory script that will receive new items.
	/// </summary>
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Get the itmes
		List<InvBaseItem> items = InvDatabase.list[0].items;
        
        // An empty list returns here, before Random.Range would give 0 and index past the end.
        if (items.Count == 0) return;

        // Create the item
        int qualityLevels = 12;
        int rand = Random.Range(0, items.Count);
        InvBaseItem baseItem = items[rand];
        // The list index, not an ID read from the item, is passed as the item ID.
        InvGameItem item = new InvGameItem(rand, baseItem);
        item.quality = (InvGameItem.Quality)Random.Range(0, qualityLevels);
        item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
        equipment.Equip(item);
	}
}
