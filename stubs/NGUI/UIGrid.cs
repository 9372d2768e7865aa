// Stand-in for NGUI's UIGrid: lays its children out in a row of cells. Enabling it lays them out once, on
// its next Update, and it turns itself off again.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    void Update()
    {
        int index = 0;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(index++ * cellWidth, 0f, child.localPosition.z);
            }
        }
        enabled = false;
    }
}
