//队伍信息（由TeamNameAndLogos解出的文本）
public class TeamUIData
{
    public int team_id;
    /// <summary>
    /// Text fields start as empty strings rather than null.
    /// </summary>
    public string team_name = string.Empty;
    public string team_draw = string.Empty;
    public string emblem = string.Empty;
    public string college_name = string.Empty;
    public string college_logo = string.Empty;
    public int score;
}
