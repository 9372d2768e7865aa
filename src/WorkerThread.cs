using System.Threading;

/// <summary>
/// A background thread running WorkerProc, which serves the events posted to m_loop.
/// </summary>
public abstract class WorkerThread
{
    protected EventLoop m_loop;
    private Thread m_thread;

    public WorkerThread(EventLoop loop)
    {
        m_loop = loop;
    }

    protected abstract void WorkerProc();

    public void Start()
    {
        m_thread = new Thread(WorkerProc);
        m_thread.IsBackground = true;
        m_thread.Name = GetType().Name;
        m_thread.Start();
    }
}
