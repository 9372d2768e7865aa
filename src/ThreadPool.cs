/// <summary>
/// The program's event loops: MainLoop is pumped each frame by GameManager.Update, the others
/// each belong to one worker thread. Start runs the workers once; Stop posts the quit event (1000)
/// to each worker loop.
/// </summary>
public static class ThreadPool
{
    public static EventLoop MainLoop = new EventLoop();
    public static EventLoop RMRobotGateLoop = new EventLoop();
    public static EventLoop StudentPCLoop = new EventLoop();
    public static EventLoop VideoLoop = new EventLoop();

    private static bool m_started;
    private static object m_lock = new object();

    public static void Start()
    {
        lock (m_lock)
        {
            if (m_started)
            {
                return;
            }
            m_started = true;
        }
        new RobotGateThread(RMRobotGateLoop).Start();
        new StudentPCThread(StudentPCLoop).Start();
        new VideoSerialPortThread(VideoLoop).Start();
    }

    public static void Stop()
    {
        RMRobotGateLoop.PostEvent(new BaseEvent(1000));
        StudentPCLoop.PostEvent(new BaseEvent(1000));
        VideoLoop.PostEvent(new BaseEvent(1000));
    }
}
