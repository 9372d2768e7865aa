// Stand-in for DOTween's TweenSettingsExtensions (DG.Tweening): the chained settings of a tween.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        // loops -1: forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.m_loops = loops;
            t.m_loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.m_ease = ease;
            return t;
        }

        // The end value is added to the start value.
        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.m_isRelative = true;
            return t;
        }

        // The object the tween belongs to (DOKill finds tweens by it; a destroyed one kills the tween).
        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.m_target = target;
            return t;
        }
    }
}
