/// <summary>
/// An event posted to an EventLoop; handlers are found by id.
/// </summary>
public class BaseEvent
{
    public int id;

    public BaseEvent(int id)
    {
        this.id = id;
    }
}
