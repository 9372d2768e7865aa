using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Buff table from a CSV file: a header line, then buffId,buffKey rows (ids decimal or 0x hex).
/// </summary>
public class BuffConfig
{
    private static Dictionary<int, BuffConfigItem> m_items = new Dictionary<int, BuffConfigItem>();

    public static void LoadConfig(string csvPath)
    {
        m_items.Clear();
        string[] lines = File.ReadAllLines(csvPath);
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cols = lines[i].Split(',');
            if (cols.Length < 2)
            {
                continue;
            }
            BuffConfigItem item = new BuffConfigItem();
            string id = cols[0].Trim();
            item.buffId = id.StartsWith("0x") ? Convert.ToInt32(id, 16) : int.Parse(id);
            item.buffKey = cols[1].Trim();
            m_items[item.buffId] = item;
        }
    }

    /// <summary>
    /// Null for an id the table does not hold.
    /// </summary>
    public static BuffConfigItem GetBuffItem(int buffId)
    {
        BuffConfigItem item;
        m_items.TryGetValue(buffId, out item);
        return item;
    }
}
