// 连接状态（SupplyStatusSync.connect, SupplyWidget）
public enum Connection
{
    Offline = 0,
    Online = 1,
}
