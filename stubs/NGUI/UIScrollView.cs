// Stand-in for NGUI's UIScrollView: a vertically scrolled panel; scrolling moves the view's content
// (this object's transform) up by delta * scrollWheelFactor.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public float scrollWheelFactor = 1f;

    public void Scroll(float delta)
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(pos.x, pos.y + delta * scrollWheelFactor, pos.z);
    }
}
