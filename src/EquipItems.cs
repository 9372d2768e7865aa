/*
 * On start, equips each listed item ID on this object's InvEquipment, adding one if absent. Each
 * item gets a random quality and level, and then the component removes itself.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Equip Items")]

public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// Item IDs to add.
	/// </summary>

	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equip = GetComponent<InvEquipment>();

			if (equip == null) equip = gameObject.AddComponent<InvEquipment>();

			// Random.Range with ints excludes the upper bound, so quality runs from 0 to 11.
			int qualityLevels = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];

				InvBaseItem baseItem = InvDatabase.FindByID(id);

				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(id, baseItem);
					item.quality = (InvGameItem.Quality)Random.Range(0, qualityLevels);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					equip.Equip(item);
				}
				else
				{
                    Debug.LogWarning("Can't resolve the item ID of " + id);
				}
			}
		}

		// Also runs when itemIDs is null or empty, so the component always lasts for one Start
		// only.
		Destroy(this);
	}
}
