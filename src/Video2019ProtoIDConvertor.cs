using System;
using System.Collections.Generic;


/// <summary>
/// ProtoDef ids of the messages the video link carries, to the video command ids (Cmd_Id of
/// command set 9) and back. An id without an entry gives 0; 97 is the keep-alive and maps to no
/// proto.
/// </summary>
public class Video2019ProtoIDConvertor
{
    public const int KeepAliveCmdID = 97;

    private static Dictionary<int, int> m_protoToVideo = new Dictionary<int, int>()
    {
        {ProtoDef.StudentPCToClient, 0x64},
    };

    public static int GetVideoCmdID(int protoDefID)
    {
        int cmdID;
        if (m_protoToVideo.TryGetValue(protoDefID, out cmdID))
        {
            return cmdID;
        }
        return 0;
    }

    public static int GetProtoDefCmdID(int videoCmdID)
    {
        foreach (KeyValuePair<int, int> pair in m_protoToVideo)
        {
            if (pair.Value == videoCmdID)
            {
                return pair.Key;
            }
        }
        return 0;
    }
}
