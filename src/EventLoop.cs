using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handlers per event id (several per id) and a thread-safe queue. Any thread may PostEvent; the
/// loop's owner takes events with GetEvent or DispatchEvents. A handler's exception is logged and
/// the other handlers still run.
/// </summary>
public class EventLoop
{
    private ConcurrentQueue<BaseEvent> m_queue = new ConcurrentQueue<BaseEvent>();
    // per id: the handler as registered, and the call that casts the event to its type
    private Dictionary<int, List<KeyValuePair<Delegate, Action<BaseEvent>>>> m_handlers = new Dictionary<int, List<KeyValuePair<Delegate, Action<BaseEvent>>>>();
    private object m_lockHandlers = new object();

    public void AddEvent(int id, Action<RecvProtoEvent> handler)
    {
        AddEvent<RecvProtoEvent>(id, handler);
    }

    public void AddEvent<T>(int id, Action<T> handler) where T : BaseEvent
    {
        lock (m_lockHandlers)
        {
            List<KeyValuePair<Delegate, Action<BaseEvent>>> list;
            if (!m_handlers.TryGetValue(id, out list))
            {
                list = new List<KeyValuePair<Delegate, Action<BaseEvent>>>();
                m_handlers[id] = list;
            }
            list.Add(new KeyValuePair<Delegate, Action<BaseEvent>>(handler, ev => handler((T)ev)));
        }
    }

    /// <summary>
    /// Removes one registration of handler for id.
    /// </summary>
    public void RemoveEvent(int id, Delegate handler)
    {
        lock (m_lockHandlers)
        {
            List<KeyValuePair<Delegate, Action<BaseEvent>>> list;
            if (!m_handlers.TryGetValue(id, out list))
            {
                return;
            }
            int index = list.FindIndex(item => item.Key.Equals(handler));
            if (index >= 0)
            {
                list.RemoveAt(index);
            }
        }
    }

    public void PostEvent(BaseEvent ev)
    {
        m_queue.Enqueue(ev);
    }

    /// <summary>
    /// The next queued event, or null when the queue is empty.
    /// </summary>
    public BaseEvent GetEvent()
    {
        BaseEvent ev;
        if (m_queue.TryDequeue(out ev))
        {
            return ev;
        }
        return null;
    }

    /// <summary>
    /// Runs every handler of ev.id now, on the calling thread, in registration order.
    /// </summary>
    public void SendEvent(BaseEvent ev)
    {
        KeyValuePair<Delegate, Action<BaseEvent>>[] handlers;
        lock (m_lockHandlers)
        {
            List<KeyValuePair<Delegate, Action<BaseEvent>>> list;
            if (!m_handlers.TryGetValue(ev.id, out list))
            {
                return;
            }
            handlers = list.ToArray();
        }

        foreach (KeyValuePair<Delegate, Action<BaseEvent>> item in handlers)
        {
            try
            {
                item.Value(ev);
            }
            catch (Exception e)
            {
                Debug.LogError(string.Format("event {0}: {1}", ev.id, e));
            }
        }
    }

    /// <summary>
    /// Dispatches everything queued, including what the handlers post meanwhile (the main thread's
    /// pump).
    /// </summary>
    public void DispatchEvents()
    {
        BaseEvent ev;
        while ((ev = GetEvent()) != null)
        {
            SendEvent(ev);
        }
    }
}
