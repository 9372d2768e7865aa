// Stand-in for DOTween's shortcut extensions (DG.Tweening): tweens of a Transform, of a UI Image's or
// Text's alpha, and DOKill on a component.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.position, x => target.position = x, endValue, duration).SetTarget(target);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.position.x,
                x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration).SetTarget(target);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.position.y,
                y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration).SetTarget(target);
        }

        // Turns to the end euler angles, each axis the shortest way.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.ToAngles(() => target.eulerAngles, x => target.eulerAngles = x, endValue, duration).SetTarget(target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localScale, x => target.localScale = x,
                new Vector3(endValue, endValue, endValue), duration).SetTarget(target);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localScale.y,
                y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration).SetTarget(target);
        }

        // Fades an Image's or a Text's alpha.
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(() => target.color.a,
                a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration).SetTarget(target);
        }

        // Kills the component's tweens; complete: shows their end first.
        public static void DOKill(this Component target, bool complete = false)
        {
            DOTween.KillByTarget(target, complete);
        }
    }
}
