using System;

/// <summary>
/// Registers handlers on an EventLoop and removes all of them again with Clear.
/// </summary>
public interface INotifier
{
    void AddEvent(int id, Action<RecvProtoEvent> handler);
    void AddEvent<T>(int id, Action<T> handler) where T : BaseEvent;
    void Clear();
}
