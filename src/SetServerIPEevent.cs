/// <summary>
/// Tells the robot-gate worker (RMRobotGateLoop) the server address to use.
/// </summary>
public class SetServerIPEevent : BaseEvent
{
    public string IpAddress;

    public SetServerIPEevent() : base(1100)
    {
    }
}
