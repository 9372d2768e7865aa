// Stand-in for DOTween's DOTween class (DG.Tweening): settings, tween creation and the list of playing tweens.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static List<Tween> s_tweens = new List<Tween>();
        private static DOTweenComponent s_driver;

        // Makes the driver; tweens always play as the project's options ask (no recycling, safe mode, errors only).
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
            EnsureDriver();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float>(getter, setter, endValue, duration,
                (a, b) => a + b, (a, b, t) => a + (b - a) * t));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new TweenerCore<Vector3>(getter, setter, endValue, duration,
                (a, b) => a + b, (a, b, t) => a + (b - a) * t));
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        // Tweens of euler angles that turn each axis the shortest way to the end angles.
        internal static Tweener ToAngles(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new TweenerCore<Vector3>(getter, setter, endValue, duration,
                (a, b) => a + b, (a, b, t) => a + (b - a) * t,
                (a, b) => new Vector3(Nearest(a.x, b.x), Nearest(a.y, b.y), Nearest(a.z, b.z))));
        }

        private static float Nearest(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d < -180f)
            {
                d += 360f;
            }
            return from + d;
        }

        // Kills every playing tween whose target is this object.
        internal static void KillByTarget(object target, bool complete)
        {
            foreach (Tween t in s_tweens.ToArray())
            {
                if (t.m_target == target)
                {
                    t.Kill(complete);
                }
            }
        }

        internal static T Add<T>(T t) where T : Tween
        {
            EnsureDriver();
            s_tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            s_tweens.Remove(t);
        }

        // Plays every tween for one frame; one that completes, or whose target was destroyed, is killed.
        internal static void Update(float deltaTime)
        {
            foreach (Tween t in s_tweens.ToArray())
            {
                if (t.m_target is UnityEngine.Object o && o == null || !t.Advance(deltaTime))
                {
                    t.Kill();
                }
            }
        }

        // The driver object ends with its scene; its tweens end with it.
        internal static void DriverDestroyed()
        {
            s_driver = null;
            s_tweens.Clear();
        }

        private static void EnsureDriver()
        {
            if (s_driver == null)
            {
                s_driver = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
        }
    }
}
