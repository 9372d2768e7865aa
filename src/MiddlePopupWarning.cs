/*
 * Holds one reusable warning banner that starts invisible; each PlayEffectOnce sets both texts,
 * snaps image and texts to full opacity and fades all three out over 2 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MiddlePopupWarning : MonoBehaviour
{
    public Image imgFrame;
    public Text textMaintex;
    public Text textSub;

    void Start()
    {
        SetAlpha(0);
    }

    public void PlayEffectOnce(string strMain, string strSub)
    {
        textMaintex.text = strMain;
        textSub.text = strSub;
        SetAlpha(1.0f);
        // Killing the running fades first means a call made during an earlier fade restarts from
        // full opacity instead of two tweens fighting over the alpha.
        imgFrame.DOKill();
        textSub.DOKill();
        textMaintex.DOKill();
        imgFrame.DOFade(0.0f, 2.0f);
        textSub.DOFade(0.0f, 2.0f);
        textMaintex.DOFade(0.0f, 2.0f);
    }

    private void SetAlpha(float alpha)
    {
        var tempColor = new Color(1.0f, 1.0f, 1.0f, alpha);
        imgFrame.color = tempColor;
        textMaintex.color = tempColor;
        textSub.color = tempColor;
    }
}
