//机器人死亡序列
public class RobotDeathSequence
{
    /// <summary>
    /// Empty because the sequence holds no objects, so releasing it does nothing.
    /// </summary>
    public void Release()
    {
    }
}
