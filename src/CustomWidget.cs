/*
 * Shows three numeric values and a row of six status lights, all taken from ClientDataManager.
 * Start zeroes the cached values and labels, clones the red prefab six times into the grid and
 * fetches the data manager. Update then polls the data every frame and redraws only what changed.
 * The low six bits of the mask drive the lights, read from the lowest bit up, with the green
 * sprite name for a set bit and the red one for a clear bit.
 */
using UnityEngine;


public class CustomWidget : MonoBehaviour {

    public UILabel textCustomData1;
    private float m_customData1;

    public UILabel textCustomData2;

    private float m_customData2;

    public UILabel textCustomData3;
    private float m_customData3;

    private byte m_customData4;


    public GameObject greenPre;
    public GameObject redPre;

    private UISprite greenSprite = null;
    private UISprite redSprite = null;

    private GameObject[] customData4ImageArr = null;

    public Transform customDataGrid;

    private ClientDataManager m_data;

    // Use this for initialization
    void Start () {
        m_customData1 = 0;
        textCustomData1.text = "0";

        m_customData2 = 0;
        textCustomData2.text = "0";

        m_customData3 = 0;
        textCustomData3.text = "0";

        // The cached mask starts at 0 and every clone is a copy of the red prefab, so a mask of 0
        // already matches the lights and needs no first redraw.
        m_customData4 = 0;

        greenSprite = greenPre.GetComponent<UISprite>();
        redSprite = redPre.GetComponent<UISprite>();

        customData4ImageArr = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject imagePre = GameObject.Instantiate(redPre, customDataGrid);
            customData4ImageArr[i] = imagePre;
        }

        m_data = ClientDataManager.Instance;
    }
	
	// Update is called once per frame
	void Update () {
        if (m_customData1 != m_data.data1)
        {
            m_customData1 = m_data.data1;
            textCustomData1.text = "" + m_customData1;
        }

        if (m_customData2 != m_data.data2)
        {
            m_customData2 = m_data.data2;
            textCustomData2.text = ""+m_customData2;
        }

        if (m_customData3 != m_data.data3)
        {
            m_customData3 = m_data.data3;
            textCustomData3.text =""+ m_customData3;
        }

        if (m_customData4 != m_data.mask)
        {
            m_customData4 = m_data.mask;
            // Example: mask 5 (binary 101) gives values 1,0,1,0,0,0, so lights 0 and 2 turn green
            // and the rest turn red; bits 6 and 7 are read but not shown.
            byte[] values = GetBitValues(m_customData4);
            for (int i = 0; i < 6; i++)
            {
                if (values[i] == 1)
                {
                    customData4ImageArr[i].GetComponent<UISprite>().spriteName = greenSprite.spriteName;
                }
                else
                {
                    customData4ImageArr[i].GetComponent<UISprite>().spriteName = redSprite.spriteName;
                }
            }
        }
    }

    //获取srcValue二进制每一位的值 存入result数组中
    private byte[] GetBitValues(byte srcValue)
    {
        // Index 0 holds the lowest bit. Each pass stores the low bit and then shifts the value
        // right, so the eight passes read all eight bits.
        byte[] result = new byte[8];

        for (byte i = 0; i <= 7; i++)
        {
            if (i == 255)
            {
                break;
            }
            result[i] = (byte)(srcValue & 1);//获取最低位的值
            srcValue = (byte)(srcValue >> 1);//右移一位
        }
        return result;
    }

}
