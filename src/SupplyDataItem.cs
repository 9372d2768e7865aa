/// <summary>
/// Wraps one SupplyStatusSync record with decoded fields: assigning Supply, also through the
/// one-argument constructor, casts state and connect to enums and rebuilds rfidArr from
/// rfid_robotIdArr without zero entries, null when the source is null or all zeros. The
/// parameterless constructor sets only the backing field, so the decoded fields keep their
/// defaults.
/// </summary>
public class SupplyDataItem
{
    SupplyStatusSync supply;
    public SupplyStatus status;
    public Connection connect;
    public int[] rfidArr;

    public SupplyDataItem()
    {
        supply = new SupplyStatusSync();
    }
    public SupplyDataItem(SupplyStatusSync _data)
    {
        Supply = _data;
    }

    public SupplyStatusSync Supply
    {
        get
        {
            return supply;
        }

        set
        {
            supply = value;
            status = (SupplyStatus)supply.state;
            connect = (Connection)supply.connect;
            SearchRFIDRobots();
        }
    }

    public void SearchRFIDRobots()
    {
        if (supply.rfid_robotIdArr == null)
        {
            rfidArr = null;
            return;
        }

        System.Collections.Generic.List<int> rfid = new System.Collections.Generic.List<int>();
        for (int i = 0; i < supply.rfid_robotIdArr.Length; i++)
        {
            // Zero entries are skipped, so a source of {3, 0, 15} yields {3, 15}.
            if (supply.rfid_robotIdArr[i] == 0)
            {
                continue;
            }
            rfid.Add(supply.rfid_robotIdArr[i]);
        }
        if (rfid.Count == 0)
        {
            rfidArr = null;
        }
        else
        {
            rfidArr = rfid.ToArray();
        }
    }

}
