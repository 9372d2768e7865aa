using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// Language keys of the result reasons, indexed by ResultDataInfo.gameOverReasonID; entry 0 is
    /// no reason.
    /// </summary>
    public class WinReasonStr
    {
        public static List<string> winReasonStrList = new List<string>
        {
            "无",
            "摧毁敌方基地",
            "基地剩余血量较多",
            "哨兵剩余血量较多",
            "总伤害较高",
            "对方判负",
        };
    }
}
