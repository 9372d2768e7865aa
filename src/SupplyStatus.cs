// 补给站状态（SupplyStatusSync.state）
public enum SupplyStatus
{
    None = 0,
    // 正在补弹
    Feeding = 3,
}
