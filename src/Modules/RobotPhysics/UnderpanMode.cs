namespace Modules.RobotPhysics
{
    /// <summary>
    /// How the chassis (underpan) follows the gimbal in RobotPhysics.Move.
    /// </summary>
    public enum UnderpanMode
    {
        UnderpanModeYawFollow = 0,
        UnderpanModeTank = 1,
        UnderpanModeAngularVelocity = 2,
    }
}
