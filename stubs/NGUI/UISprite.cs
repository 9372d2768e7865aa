// Stand-in for NGUI's UISprite: a widget that shows one named sprite of an atlas, optionally filled in part.
using UnityEngine;

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = "";

    [SerializeField] private float m_fillAmount = 1f;

    // Filled part of the sprite, 0 to 1.
    public float fillAmount
    {
        get { return m_fillAmount; }
        set { m_fillAmount = Mathf.Clamp01(value); }
    }
}
