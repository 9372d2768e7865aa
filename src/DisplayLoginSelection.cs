/*
 * Scrolls the assigned UIScrollView by 50 once, in Awake, before any Start runs; the remaining
 * fields are set in the Inspector.
 */
using UnityEngine;

public class DisplayLoginSelection : MonoBehaviour
{
    public UIScrollView view;
    public Transform warpContent;
    public GameObject prefabSelectionItem;
    public Vector3 redStartPos = new Vector3(0f, 214f, 0f);
    public Vector3 blueStartPos = new Vector3(0f, -136f, 0f);

    private void Awake()
    {
        view.Scroll(50);
    }

	void Update ()
    {
        
	}
}
