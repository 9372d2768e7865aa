// Stand-in for NGUI's UIWidget: the base of every drawn NGUI element (colour, alpha, pixel snapping).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    // The widget's own alpha, kept in its colour.
    public float alpha
    {
        get { return color.a; }
        set { color = new Color(color.r, color.g, color.b, value); }
    }

    // Snaps the widget onto whole pixels.
    public void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
    }
}
