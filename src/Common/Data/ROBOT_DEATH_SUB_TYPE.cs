namespace Common.Data
{
    /// <summary>
    /// Values of RobotStatus.deathSubState; KICK is RobotDeathType.DeathByServerKill.
    /// </summary>
    public enum ROBOT_DEATH_SUB_TYPE
    {
        KICK = 0x08,
    }
}
