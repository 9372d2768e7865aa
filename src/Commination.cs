/// <summary>
/// Kind of party a communication id addresses (CommunicationUtility.GetReceiverType).
/// </summary>
public enum Commination
{
    Server = 0,
    StudentPC = 1,
    RobotClient = 2,
}
