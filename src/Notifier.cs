/*
 * Forwards each registration to one EventLoop and records its id and handler, so Clear later
 * removes only the handlers this notifier added.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Remembers what it registered on its loop, so Clear (called from OnDestroy) removes exactly
/// those handlers.
/// </summary>
public class Notifier : INotifier
{
    private EventLoop m_loop;
    private List<KeyValuePair<int, Delegate>> m_handlers = new List<KeyValuePair<int, Delegate>>();

    public Notifier(EventLoop loop)
    {
        m_loop = loop;
    }

    public void AddEvent(int id, Action<RecvProtoEvent> handler)
    {
        m_loop.AddEvent(id, handler);
        m_handlers.Add(new KeyValuePair<int, Delegate>(id, handler));
    }

    public void AddEvent<T>(int id, Action<T> handler) where T : BaseEvent
    {
        m_loop.AddEvent<T>(id, handler);
        m_handlers.Add(new KeyValuePair<int, Delegate>(id, handler));
    }

    public void Clear()
    {
        foreach (KeyValuePair<int, Delegate> item in m_handlers)
        {
            // The loop removes one matching registration per call, so a handler added twice under
            // one id is recorded twice here and removed twice.
            m_loop.RemoveEvent(item.Key, item.Value);
        }
        // Emptying the record makes a second Clear remove nothing.
        m_handlers.Clear();
    }
}
