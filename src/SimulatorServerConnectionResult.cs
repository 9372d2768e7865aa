/// <summary>
/// Outcome of SimulatorNetworkManager.ConnectSimulatorServer, posted to MainLoop: result 1 when
/// connected, 0 when not.
/// </summary>
public class SimulatorServerConnectionResult : BaseEvent
{
    public int result;

    public SimulatorServerConnectionResult(int result) : base(1102)
    {
        this.result = result;
    }
}
