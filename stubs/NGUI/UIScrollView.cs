// Stand-in for NGUI's UIScrollView: a vertically scrolled panel; scrolling moves the view's content
// (this object's transform) up by delta.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public void Scroll(float delta)
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(pos.x, pos.y + delta, pos.z);
    }
}
