// Stand-in for DOTween's DOTween class (DG.Tweening): settings, tween creation and the list of playing tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static bool useSafeMode = true;
        internal static LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly;

        internal static List<Tween> s_tweens = new List<Tween>();
        private static DOTweenComponent s_driver;

        public static void Init(bool recycleAllByDefault = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly)
        {
            DOTween.useSafeMode = useSafeMode;
            DOTween.logBehaviour = logBehaviour;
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

        // Kills every playing tween whose target is this object; returns how many.
        internal static int KillByTarget(object target, bool complete)
        {
            int count = 0;
            foreach (Tween t in s_tweens.ToArray())
            {
                if (t.m_target == target)
                {
                    t.Kill(complete);
                    count++;
                }
            }
            return count;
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

        // Plays every tween for one frame; one that fails or whose target was destroyed is killed in safe mode.
        internal static void Update(float deltaTime)
        {
            foreach (Tween t in s_tweens.ToArray())
            {
                if (!t.active || t.m_isSequenced)
                {
                    continue;
                }
                if (t.m_target is UnityEngine.Object o && o == null)
                {
                    t.Kill();
                    continue;
                }
                bool playing;
                if (useSafeMode)
                {
                    try
                    {
                        playing = t.Advance(deltaTime);
                    }
                    catch (Exception e)
                    {
                        if (logBehaviour != LogBehaviour.ErrorsOnly)
                        {
                            Debug.LogWarning("DOTween: a tween failed and was killed: " + e.Message);
                        }
                        playing = false;
                    }
                }
                else
                {
                    playing = t.Advance(deltaTime);
                }
                if (!playing)
                {
                    t.Kill();
                }
            }
        }

        // The driver object ends with its scene; its tweens end with it.
        internal static void DriverDestroyed(DOTweenComponent driver)
        {
            if (s_driver != driver)
            {
                return;
            }
            s_driver = null;
            foreach (Tween t in s_tweens)
            {
                t.active = false;
            }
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
