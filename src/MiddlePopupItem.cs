/*
 * A short-lived popup image: the spawner calls PreSetSprite right after instantiating it, and
 * Start then scales it in with an elastic ease, fades it out, and schedules its destruction.
 */
using DG.Tweening;
using UnityEngine;

public class MiddlePopupItem : MonoBehaviour
{
    public Sprite spSmallAttackRune;
    public Sprite spBigAttackRune;
    public Sprite spBonusRecover;
    public Sprite spBonusDefense;

    void Start()
    {
        var imgFrame = gameObject.GetComponent<UnityEngine.UI.Image>();
        transform.localScale = Vector3.one * 0.3f;
        var seq = DOTween.Sequence();
        seq.Append(transform.DOScale(1.0f, 0.5f).SetEase(Ease.OutElastic));
        seq.Append(imgFrame.DOFade(0f, 3.0f).SetEase(Ease.Linear));
        // The tweens take 0.5 s to scale plus 3 s to fade, 3.5 s in all, so destroying at 4 s
        // removes the object only after it has fully faded.
        Destroy(gameObject, 4.0f);
    }

    public void PreSetSprite(string type)
    {
        var imgFrame = gameObject.GetComponent<UnityEngine.UI.Image>();
        // An unknown type string keeps the prefab's sprite; the image is still resized to native
        // size and made fully opaque.
        if (type == "SmallAttackRune") { imgFrame.sprite = spSmallAttackRune; }
        else if (type == "BigAttackRune") { imgFrame.sprite = spBigAttackRune; }
        else if (type == "BonusRecover") { imgFrame.sprite = spBonusRecover; }
        else if (type == "BonusDefense") { imgFrame.sprite = spBonusDefense; }
        imgFrame.SetNativeSize();
        imgFrame.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }
}
