using UnityEngine;

namespace Modules.RobotPhysics
{
    /// <summary>
    /// One mecanum wheel of the chassis: RobotPhysics.Move sets its brake, steering angle, drive
    /// torque and speed offset.
    /// </summary>
    public class MecanumWheel : MonoBehaviour
    {
        public bool IsBreak
        {
            get
            {
                return mIsBreak;
            }

            set
            {
                mIsBreak = value;
            }
        }

        public float Angle
        {
            get
            {
                return mAngle;
            }

            set
            {
                mAngle = value;
            }
        }

        public float Torque
        {
            get
            {
                return mTorque;
            }

            set
            {
                mTorque = value;
            }
        }

        public float Offset
        {
            get
            {
                return mOffset;
            }

            set
            {
                mOffset = value;
            }
        }

        private bool mIsBreak;
        private float mAngle;
        private float mTorque;
        private float mOffset;
    }
}
