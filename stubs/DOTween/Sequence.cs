// Stand-in for DOTween's Sequence (DG.Tweening): a tween that plays other tweens on one timeline.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private class Entry
        {
            public Tween tween;
            public float start;
            public float end;
        }

        private List<Entry> m_entries = new List<Entry>();
        private float m_lastStart;
        private int m_shownLoop;
        private float m_shownPos;

        internal Sequence()
        {
            m_ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            return Insert(m_duration, t);
        }

        // Plays the tween together with the one added last.
        public Sequence Join(Tween t)
        {
            return Insert(m_lastStart, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Remove(t);
            Entry e = new Entry();
            e.tween = t;
            e.start = atPosition;
            e.end = atPosition + t.Duration();
            m_entries.Add(e);
            m_entries.Sort((a, b) => a.start.CompareTo(b.start));
            m_lastStart = atPosition;
            if (e.end > m_duration)
            {
                m_duration = e.end;
            }
            return this;
        }

        internal override void Startup()
        {
        }

        internal override void Apply(int loop, float t)
        {
            float pos = t * m_duration;
            // Finish every loop passed since the last frame, so each child ends where it should.
            while (m_shownLoop < loop)
            {
                bool backward = m_loopType == LoopType.Yoyo && m_shownLoop % 2 == 1;
                Sweep(backward ? 0f : m_duration);
                m_shownLoop++;
                if (m_loopType == LoopType.Restart)
                {
                    Sweep(0f);
                }
            }
            Sweep(pos);
        }

        // Moves the timeline from the shown position to pos, showing every child it crosses, in time order.
        private void Sweep(float pos)
        {
            float from = m_shownPos;
            if (pos >= from)
            {
                for (int i = 0; i < m_entries.Count; i++)
                {
                    Show(m_entries[i], from, pos, pos);
                }
            }
            else
            {
                for (int i = m_entries.Count - 1; i >= 0; i--)
                {
                    Show(m_entries[i], pos, from, pos);
                }
            }
            m_shownPos = pos;
        }

        private void Show(Entry e, float lo, float hi, float pos)
        {
            if (e.end < lo || e.start > hi)
            {
                return;
            }
            e.tween.Goto(System.Math.Max(0f, pos - e.start));
        }
    }
}
