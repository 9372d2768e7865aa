/// <summary>
/// The robot chosen on the login screen and the server address; Login makes it the client's
/// robot and tells the server.
/// </summary>
public class LoginManager
{
    private static LoginManager m_instance;

    // The first robot of the login list until the user picks another.
    public int RobotID = 3;
    public string StrRobotType = "步兵";
    public string ServerIP;

    public static LoginManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LoginManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Ids below 10 are red (team 1), the others blue (team 2).
    /// </summary>
    public void Login(int robotId, int clientType)
    {
        ClientDataManager data = ClientDataManager.Instance;
        data.ClientUserID = robotId;
        data.ClientTeamID = robotId < 10 ? TeamIDType.TeamRed : TeamIDType.TeamBlue;
        data.LoginStatus = (int)LoginStatus.LOGIN;

        LoginReq req = new LoginReq();
        req.robotId = (byte)robotId;
        req.clientType = (byte)clientType;
        UINetManager.Instance.SendProto(ProtoDef.LoginReq, ProtoManager.StructToBytes(req));
    }
}
