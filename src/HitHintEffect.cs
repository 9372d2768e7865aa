/*
 * Fades a white overlay sprite. PlayOnce flashes it from full alpha down to 0, PlayLoop repeats
 * its fade without end, and Stop kills the tween and sets the alpha to 0. Each of them kills any
 * running tween first, so only one tween drives the alpha.
 */
using DG.Tweening;
using UnityEngine;

//受击/爆红
public class HitHintEffect : MonoBehaviour {

    public UISprite imgEffect;

    private bool bPlaying = false;

    Tween hitTween;
    // Use this for initialization
   
    void Start () {
        SetAlpha(0);
    }

    private void SetAlpha(float a)
    {
        imgEffect.color = new Color(1, 1, 1, a);
    }

    public void PlayOnce()
    {
        // Single flashes are ignored while a loop is playing, so they do not cut the loop off.
        if (bPlaying)
        {
            return;
        }
        SetAlpha(1);
        if (hitTween!=null)
        {
            hitTween.Kill();
        }
        hitTween = imgEffect.DoFade(0, 1);
    }

    public void Stop()
    {
        bPlaying = false;
        if (hitTween!=null)
        {
            hitTween.Kill();
        }
        hitTween = null;
        SetAlpha(0);
    }

    public void PlayLoop()
    {
        bPlaying = true;
        SetAlpha(1);
        if (hitTween!=null)
        {
            hitTween.Kill();
        }

        hitTween = imgEffect.DoFade(0.3f, 1).SetLoops(-1);
    }
}
