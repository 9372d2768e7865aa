// Stand-in for DOTween's Tweener (DG.Tweening): a tween that moves one value from its start to an end
// value through a getter and a setter.
using System;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public abstract class Tweener : Tween
    {
    }

    internal sealed class TweenerCore<T> : Tweener
    {
        private DOGetter<T> m_getter;
        private DOSetter<T> m_setter;
        private T m_endValue;
        private T m_start;
        private T m_end;
        private Func<T, T, T> m_add;
        private Func<T, T, float, T> m_lerp;
        private Func<T, T, T> m_fixEnd;           // adjusts an absolute end value to the start (rotation's shortest way)

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, T> add, Func<T, T, float, T> lerp, Func<T, T, T> fixEnd = null)
        {
            m_getter = getter;
            m_setter = setter;
            m_endValue = endValue;
            m_duration = duration;
            m_add = add;
            m_lerp = lerp;
            m_fixEnd = fixEnd;
        }

        internal override void Startup()
        {
            m_start = m_getter();
            if (m_isRelative)
            {
                m_end = m_add(m_start, m_endValue);
            }
            else
            {
                m_end = m_fixEnd != null ? m_fixEnd(m_start, m_endValue) : m_endValue;
            }
        }

        internal override void Apply(int loop, float t)
        {
            m_setter(m_lerp(m_start, m_end, t));
        }
    }
}
