//增益配置项：增益ID与其键名
public class BuffConfigItem
{
    /// <summary>
    /// Parsed from decimal or 0x hex, and also the table's dictionary key.
    /// </summary>
    public int buffId;
    /// <summary>
    /// Second CSV column, trimmed.
    /// </summary>
    public string buffKey;
}
