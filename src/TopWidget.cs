/*
 * Builds the top bar at Start with six red and six blue HeadShootInfo rows, bound to robot slots
 * 1–6 and 11–16, then enables both grids. Awake stores the instance in a static field, so Instance
 * refers to the most recently awakened TopWidget.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopWidget : MonoBehaviour
{
    public GameObject prefab_redInfo;
    public GameObject prefab_blueInfo;

    public Transform grid_red;
    public Transform grid_blue;


    [HideInInspector]
    public GameObject[] arr_red;


    [HideInInspector]
    public GameObject[] arr_blue;



    public static TopWidget Instance { get { return m_instance; } }
    static TopWidget m_instance = null;


    void Awake()
    {
        m_instance = this;
    }

    void Start()
    {
        arr_red = new GameObject[6];
        arr_blue = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            arr_red[i] = Instantiate(prefab_redInfo, grid_red, false);
            // Red rows use ids i + 1 and blue rows use i + 11, for example index 0 gives ids 1 and
            // 11.
            arr_red[i].GetComponent<HeadShootInfo>().SetSlotBaseInfo(i + 1);


            arr_blue[i] = Instantiate(prefab_blueInfo, grid_blue, false);
            arr_blue[i].GetComponent<HeadShootInfo>().SetSlotBaseInfo(i + 11);

        }
        grid_red.GetComponent<UIGrid>().enabled = true;
        grid_blue.GetComponent<UIGrid>().enabled = true;
    }
}
