/*
 * Blinks the sprite forever by fading its alpha to 0 over one second and back. An instance named
 * "DeathByWarning(Clone)" destroys itself after 5 seconds. The tween is killed when the object is
 * destroyed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WarningCreditLowWidget : MonoBehaviour
{
    public UISprite img;

    Tween creditTween;

    void Start()
    {
        if (gameObject.name.Equals("DeathByWarning(Clone)"))
        {
            Destroy(gameObject, 5);
        }
        creditTween = img.DoFade(0, 1).SetLoops(-1, LoopType.Yoyo);
    }

    void OnDestroy()
    {
        creditTween.Kill();
        creditTween = null;
    }
}
