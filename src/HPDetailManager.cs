/*
 * Builds the HP breakdown rows once at start, one HPDetailItem per status key in strStatus, each
 * given the colour at the same index.
 */
using UnityEngine;

public class HPDetailManager : MonoBehaviour 
{

    string[] strStatus = new string[] { "被攻击", "超功率", "超热量", "超速", "模块", "警告", "杀死", "撞击", "WIFI" };

    public GameObject prefab_item;

    GameObject[] items;

    /// <summary>
    /// Needs at least as many entries as strStatus has keys, or the colour lookup in CreateItems
    /// throws.
    /// </summary>
    public Color[] colors;

    void Start()
    {
        CreateItems();
    }

    void CreateItems()
    {
        items = new GameObject[strStatus.Length];
        for(int i = 0; i < strStatus.Length; i++)
        {
            items[i] = GameObject.Instantiate(prefab_item, this.transform, false);
            HPDetailItem hpitem = items[i].GetComponent<HPDetailItem>();
            hpitem.Init(strStatus[i], colors[i]);
        }
    }



}
