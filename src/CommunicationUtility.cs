using System;


/// <summary>
/// Communication ids: 1..0xFF are robots (their student PCs, same number as the robot id),
/// 0x101..0x1FF are the robots' clients (0x100 + robot id), anything else is the server.
/// </summary>
public class CommunicationUtility
{
    public const int ClientIDBase = 0x100;

    /// <summary>
    /// The party a communication id addresses, as int of Commination.
    /// </summary>
    public static int GetReceiverType(int id)
    {
        if (id > 0 && id < ClientIDBase)
        {
            return (int)Commination.StudentPC;
        }
        if (id > ClientIDBase && id < ClientIDBase * 2)
        {
            return (int)Commination.RobotClient;
        }
        return (int)Commination.Server;
    }

    /// <summary>
    /// A client's user id (robot id) to its communication id and back: 3 gives 0x103 and 0x103
    /// gives 3.
    /// </summary>
    public static int TransformCommunicationID(int id)
    {
        if (id >= ClientIDBase)
        {
            return id - ClientIDBase;
        }
        return id + ClientIDBase;
    }
}
