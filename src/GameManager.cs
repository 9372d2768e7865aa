using UnityEngine;

/// <summary>
/// On each scene's root: starts the worker threads (once for the program), pumps MainLoop every
/// frame and stops the workers when the application quits.
/// </summary>
public class GameManager : MonoBehaviour
{
    // Gameplay reads user input only while this is true; the supply panel turns it off.
    public bool bReadUserInput = true;

    private static GameManager m_instance;
    public static GameManager Instance
    {
        get
        {
            return m_instance;
        }
    }

    void Awake()
    {
        m_instance = this;
        ThreadPool.Start();
    }

    void Update()
    {
        ThreadPool.MainLoop.DispatchEvents();
    }

    void OnApplicationQuit()
    {
        ThreadPool.Stop();
    }
}
