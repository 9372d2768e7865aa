/*
 * Holds four plain values for one chassis wheel: brake, steering angle, drive torque and speed
 * offset. Each property only stores and returns its backing field. No clamping, unit conversion or
 * physics happens here, so whatever is written is read back unchanged.
 */
using UnityEngine;

namespace Modules.RobotPhysics
{
    /// <summary>
    /// One mecanum wheel of the chassis: RobotPhysics.Move sets its brake, steering angle, drive
    /// torque and speed offset.
    /// </summary>
    public class MecanumWheel : MonoBehaviour
    {
        public bool IsBrake
        {
            get
            {
                return mIsBrake;
            }

            set
            {
                mIsBrake = value;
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

        /// <summary>
        /// Until first set, the brake is false and the angle, torque and offset are zero.
        /// </summary>
        private bool mIsBrake;
        private float mAngle;
        private float mTorque;
        private float mOffset;
    }
}
