/// <summary>
/// Login state as the UI changes it.
/// </summary>
public class UILoginManager
{
    private static UILoginManager m_instance;

    public static UILoginManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new UILoginManager();
            }
            return m_instance;
        }
    }

    public void Logout()
    {
        ClientDataManager.Instance.LoginStatus = (int)LoginStatus.LOGOUT;
    }
}
