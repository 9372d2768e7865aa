/*
 * Drives a segmented bar made of the Image children under this object: a clamped target set
 * through Value is approached a little each frame, and the current fill decides how many leading
 * cells are opaque and how many are faded. Children are collected once in Start, so cells added
 * later are not part of the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class CellSlider : MonoBehaviour
{

    /// <summary>
    /// Faded tint for cells beyond the current fill; only the alpha differs from the normal tint.
    /// </summary>
    private Color m_colorTrans = new Color(1F, 1F, 1F, 0.1F);
    private Color m_colorNormal = new Color(1F, 1F, 1F, 1.0F);

    private Image[] imgList;
    /// <summary>
    /// Shown fill, starting at 1 so that after Start sets the target to 0 the bar sweeps down from
    /// full.
    /// </summary>
    private float m_value = 1;
    private float m_targetValue;

    public float Value
    {
        set
        {
            m_targetValue = value;
            if (m_targetValue > 1)
            {
                m_targetValue = 1;
            }
            if (m_targetValue < 0)
            {
                m_targetValue = 0;
            }
        }
        get
        {
            return m_targetValue;
        }
    }

    // Use this for initialization
    void Start()
    {
        imgList = new Image[transform.childCount];
        int i = 0;
        foreach (Transform child in transform)
        {
            imgList[i] = child.GetComponent<Image>();
            i++;
        }

        for (int j = 0; j < imgList.Length; j++)
        {
            imgList[j].color = m_colorNormal;
        }
        Value = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_value < m_targetValue)
        {
            // Moves 1.6 per second toward the target and stops exactly on it, so a full sweep from
            // 0 to 1 takes about 0.625 seconds.
            m_value += Time.deltaTime * 1.6f;
            if (m_value > m_targetValue)
            {
                m_value = m_targetValue;
            }
            ShowSliderProgress();
            return;
        }
        if (m_value > m_targetValue)
        {
            m_value -= Time.deltaTime * 1.6f;
            if (m_value < m_targetValue)
            {
                m_value = m_targetValue;
            }
            ShowSliderProgress();
            return;
        }
    }

    void ShowSliderProgress()
    {
        // Truncates to whole cells: with 10 cells and a fill of 0.37, cells 0 to 2 are opaque and
        // cells 3 to 9 are faded.
        int activeNum = (int)(m_value * imgList.Length);
        for (int i = 0; i < activeNum; i++)
        {
            imgList[i].color = m_colorNormal;
        }
        for (int i = activeNum; i < imgList.Length; i++)
        {
            imgList[i].color = m_colorTrans;
        }

    }
}
