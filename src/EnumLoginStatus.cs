// 登录状态（ClientDataManager.LoginStatus），同 LoginStatus
public enum EnumLoginStatus
{
    /// <summary>
    /// Same value as LoginStatus.LOGOUT, the default before any login.
    /// </summary>
    Logout = 0,
    /// <summary>
    /// Same value as LoginStatus.LOGIN, the value Login stores.
    /// </summary>
    LoginSuccess = 1,
}
