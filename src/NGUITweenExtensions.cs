using DG.Tweening;

/// <summary>
/// DOTween shortcuts for NGUI widgets: DoFade tweens a widget's alpha, as DOFade does for UGUI.
/// </summary>
public static class NGUITweenExtensions
{
    public static Tweener DoFade(this UIWidget widget, float endValue, float duration)
    {
        return DOTween.To(() => widget.alpha, x => widget.alpha = x, endValue, duration).SetTarget(widget);
    }
}
