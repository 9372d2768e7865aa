namespace Modules.RobotPhysics
{
    /// <summary>
    /// A robot that Controller can drive: movement, firing and the infrared ray.
    /// </summary>
    public interface IVirtualRobot
    {
        void Move(float throttle, float roll, float pitch, float yaw, UnderpanMode underpanMode = UnderpanMode.UnderpanModeYawFollow);

        void Fire(int value);

        void SendInfraredRay(int abilities, int device);
    }
}
