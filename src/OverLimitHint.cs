using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OverLimitHint : MonoBehaviour {

    public GameObject overLimitHint;

    void Start () {

    }

    // Update is called once per frame
    void Update () {
        
    }

    /// <summary>
    /// Each call spawns a separate hint that fades over 1 s and is then destroyed.
    /// </summary>
    public void Play(string text)
    {
        var overlimit = Instantiate(overLimitHint, transform);
        overlimit.GetComponent<Image>().DOFade(0, 1f);
        overlimit.GetComponentInChildren<Text>().text = text;
        overlimit.GetComponentInChildren<Text>().DOFade(0, 1f);
        Destroy(overlimit, 1f);
    }
}
