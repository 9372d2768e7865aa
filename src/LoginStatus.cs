// 登录状态（ClientDataManager.LoginStatus）
public enum LoginStatus
{
    /// <summary>
    /// Default of ClientDataManager.LoginStatus before any login.
    /// </summary>
    LOGOUT = 0,
    /// <summary>
    /// Stored by LoginManager.Login just before the login request is sent.
    /// </summary>
    LOGIN = 1,
}
