/// <summary>
/// Sends protocol messages to the server through the robot-gate worker.
/// </summary>
public class UINetManager
{
    private static UINetManager m_instance;

    public static UINetManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new UINetManager();
            }
            return m_instance;
        }
    }

    public void SendProto(int protoId, byte[] data)
    {
        ThreadPool.RMRobotGateLoop.PostEvent(new SendRobotGateProtoEvent(protoId, data));
    }
}
