// Stand-in for DOTween's Tween (DG.Tweening): a timed animation with loops and an ease, played in frame
// time by DOTweenComponent; it is killed when it completes.
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float m_duration;
        internal int m_loops = 1;                 // -1: forever
        internal LoopType m_loopType = LoopType.Restart;
        internal Ease m_ease = Ease.OutQuad;
        internal bool m_isRelative;
        internal object m_target;
        internal bool m_started;
        internal float m_elapsed;

        // Length of all loops (infinite if it loops forever).
        public float Duration()
        {
            return m_loops < 0 ? float.PositiveInfinity : m_duration * m_loops;
        }

        // complete: shows the end first (not for infinite loops).
        public void Kill(bool complete = false)
        {
            if (complete && m_loops >= 0)
            {
                Goto(Duration());
            }
            DOTween.Remove(this);
        }

        // Called by the driver each frame; returns false when the tween is done.
        internal bool Advance(float deltaTime)
        {
            m_elapsed += deltaTime;
            bool complete = m_loops >= 0 && m_elapsed >= Duration();
            Goto(complete ? Duration() : m_elapsed);
            return !complete;
        }

        // Shows the tween at this time from its start, counting every loop.
        internal void Goto(float time)
        {
            if (!m_started)
            {
                m_started = true;
                Startup();
            }
            int loop = (int)(time / m_duration);
            float pos = time - loop * m_duration;
            if (m_loops >= 0 && loop >= m_loops)
            {
                loop = m_loops - 1;
                pos = m_duration;
            }
            float t = pos / m_duration;
            if (m_loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1f - t;
            }
            Apply(loop, EaseValue(m_ease, t));
        }

        // Takes the start values (first time the tween plays).
        internal abstract void Startup();

        // Shows the tween at loop number `loop`, eased position `t` (0 start, 1 end).
        internal abstract void Apply(int loop, float t);

        internal static float EaseValue(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutElastic:
                    if (t <= 0f || t >= 1f)
                    {
                        return t;
                    }
                    // Decaying sine that overshoots the end and settles on it (period 0.3).
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * (2 * Math.PI) / 0.3) + 1);
                default:
                    return t * (2f - t);
            }
        }
    }
}
