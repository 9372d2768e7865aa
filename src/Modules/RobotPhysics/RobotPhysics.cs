/*
 * Simulates a mecanum-wheeled robot with a yawing gimbal and a pitching head, as an IVirtualRobot.
 * Awake finds the wheel, gimbal, head and gun transforms by child path. Move turns throttle and
 * roll into wheel angles, torques and offsets, and rotates the gimbal and head from yaw and pitch.
 * Depending on the underpan mode, it then either swings the chassis toward the gimbal or clamps
 * the gimbal's yaw, and it clamps head pitch in every mode. The remaining properties hold HP,
 * ammunition and identity.
 */
using UnityEngine;

namespace Modules.RobotPhysics
{
    public class RobotPhysics : MonoBehaviour, IVirtualRobot
    {
        public bool IsControlSelf
        {
            get
            {
                return mIsControlSelf;
            }

            set
            {
                mIsControlSelf = value;
            }
        }

        public float HP
        {
            get
            {
                return mHP;
            }
            set
            {
                mHP = value;
                // Needs a child named "Explosion", shown whenever HP is 0 or less and hidden again
                // when HP rises above 0.
                transform.Find("Explosion").gameObject.SetActive(mHP <= 0);
            }
        }

        public float MaxHP
        {
            get
            {
                return mMaxHP;
            }

            set
            {
                mMaxHP = value;
            }
        }

        public ushort Bullets
        {
            get
            {
                return mBullets;
            }

            set
            {
                mBullets = value;
            }
        }

        public ushort MaxBullets
        {
            get
            {
                return mMaxBullets;
            }

            set
            {
                mMaxBullets = value;
            }
        }

        public int RoleID
        {
            get
            {
                return mRoleID;
            }

            set
            {
                mRoleID = value;
                // Renames the GameObject; for example, RoleID 7 gives "Robot-7".
                name = "Robot-" + mRoleID;
            }
        }

        public int TeamNum
        {
            get;
            set;
        }

        public int TeamID
        {
            get
            {
                // Integer division splits 16 role slots evenly among the teams. With TeamNum 2
                // each team has 8 slots, so RoleID 11 is team 1. TeamNum must not be zero, or the
                // division throws.
                return RoleID / (16 / TeamNum);
            }
        }

        public Color LEDColor
        {
            get
            {
                return Color.clear;
            }
        }

        [SerializeField]
        private GameObject mBulletPrefab;

        private bool mIsControlSelf;
        private ushort mBullets;
        private ushort mMaxBullets;
        private int mRoleID;

        private Transform mGimbal;
        private Transform mGimbalHead;
        private Transform mGun;
        private Transform mBullet;
        private Transform mUnderpan;

        private Rigidbody mUnderpanRigidbody;
        private Rigidbody mGimbalRigidbody;

        MecanumWheel flWheel;
        MecanumWheel frWheel;
        MecanumWheel blWheel;
        MecanumWheel brWheel;

        [SerializeField]
        private AnimationCurve mThrottleCurve;
        [SerializeField]
        private AnimationCurve mRollCurve;
        [SerializeField]
        private AnimationCurve mYawCurve;
        [SerializeField]
        private AnimationCurve mPitchCurve;

        /// <summary>
        /// 转动速度系数
        /// </summary>
        [SerializeField]
        private float speed = 1.0f;
        private float wheelAngle = 0f;

        private float mHP = 800f;
        private float mMaxHP = 800f;

        void Awake()
        {
            // The child paths are fixed; if a child is missing, Find returns null and the chained
            // call throws here.
            flWheel = transform.Find("Wheels/WheelFL").GetComponent<MecanumWheel>();
            frWheel = transform.Find("Wheels/WheelFR").GetComponent<MecanumWheel>();
            blWheel = transform.Find("Wheels/WheelBL").GetComponent<MecanumWheel>();
            brWheel = transform.Find("Wheels/WheelBR").GetComponent<MecanumWheel>();
            mUnderpan = transform;
            mGimbal = transform.Find("Gimbal");
            mGimbalHead = mGimbal.Find("Head");
            mGun = mGimbalHead.Find("Gun");
            mBullet = mGun.Find("BulletTransform");

            mUnderpanRigidbody = mUnderpan.GetComponent<Rigidbody>();
            mGimbalRigidbody = mGimbal.GetComponent<Rigidbody>();
        }

        void Update()
        {
            float headPitch = mGimbalHead.localRotation.eulerAngles.x;
            headPitch = headPitch < 180 ? headPitch : headPitch - 360;
            float gimbalYaw = mGimbal.eulerAngles.y;
            gimbalYaw = gimbalYaw < 180 ? gimbalYaw : gimbalYaw - 360;

            float speedToWheel = 0;
        }

        public void Move(float throttle, float roll, float pitch, float yaw, UnderpanMode underpanMode = UnderpanMode.UnderpanModeYawFollow)
        {
            // Pitch does not count. Only when throttle, roll and yaw are all zero do the wheels
            // brake, and then no wheel forces are set.
            bool halt = (throttle == 0 && roll == 0 && yaw == 0);
            flWheel.IsBrake = halt;
            frWheel.IsBrake = halt;
            blWheel.IsBrake = halt;
            brWheel.IsBrake = halt;

            // Each input is divided by the value of the curve's last key, shaped by the curve, and
            // given its sign back. For example, if that value is 30, an input of -30 evaluates the
            // curve at 1 and negates the result.
            var throttleMax = mThrottleCurve.keys[mThrottleCurve.keys.Length - 1].value;
            throttle = mThrottleCurve.Evaluate((Mathf.Abs(throttle) / throttleMax)) * (throttle > 0 ? 1 : -1);
            var rollMax = mRollCurve.keys[mRollCurve.keys.Length - 1].value;
            roll = mRollCurve.Evaluate((Mathf.Abs(roll) / rollMax)) * (roll > 0 ? 1 : -1);

            if (!halt)
            {
                Vector3 flForce = Vector3.zero;
                Vector3 frForce = Vector3.zero;
                Vector3 blForce = Vector3.zero;
                Vector3 brForce = Vector3.zero;

                // All four wheels get the same vector, with throttle on z and roll on negative x,
                // so throttle 1 and roll 1 give (-1, 0, 1).
                flForce = Vector3.forward * throttle - Vector3.right * roll;
                frForce = Vector3.forward * throttle - Vector3.right * roll;
                blForce = Vector3.forward * throttle - Vector3.right * roll;
                brForce = Vector3.forward * throttle - Vector3.right * roll;

                if (underpanMode == UnderpanMode.UnderpanModeYawFollow)
                {
                    // The wheel angle is the unsigned angle from forward, signed by x: (-1, 0, 1)
                    // gives 45, which becomes -45.
                    flWheel.Angle = Vector3.Angle(Vector3.forward, flForce) * (flForce.x > 0 ? 1 : -1);
                    frWheel.Angle = Vector3.Angle(Vector3.forward, frForce) * (frForce.x > 0 ? 1 : -1);
                    blWheel.Angle = Vector3.Angle(Vector3.forward, blForce) * (blForce.x > 0 ? 1 : -1);
                    brWheel.Angle = Vector3.Angle(Vector3.forward, brForce) * (brForce.x > 0 ? 1 : -1);

                    // Torque is the length of the shaped input times speed, for example about 1.41
                    // × speed for throttle 1 and roll 1.
                    var power = Mathf.Sqrt(throttle * throttle + roll * roll);
                    flWheel.Torque = power * speed;
                    frWheel.Torque = power * speed;
                    blWheel.Torque = power * speed;
                    brWheel.Torque = power * speed;
                }

                // Diagonal wheels share a sign: front-left and back-right use throttle minus roll,
                // and the other pair uses throttle plus roll. The left wheels subtract and the
                // right wheels add a yaw term of 0.3 times the chassis angular speed.
                flWheel.Offset = ((throttle - roll) > 0 ? 1 : -1) * mUnderpanRigidbody.velocity.magnitude - (yaw > 0 ? 1 : -1) * mUnderpanRigidbody.angularVelocity.magnitude * 0.3f;
                frWheel.Offset = ((throttle + roll) > 0 ? 1 : -1) * mUnderpanRigidbody.velocity.magnitude + (yaw > 0 ? 1 : -1) * mUnderpanRigidbody.angularVelocity.magnitude * 0.3f;
                blWheel.Offset = ((throttle + roll) > 0 ? 1 : -1) * mUnderpanRigidbody.velocity.magnitude - (yaw > 0 ? 1 : -1) * mUnderpanRigidbody.angularVelocity.magnitude * 0.3f;
                brWheel.Offset = ((throttle - roll) > 0 ? 1 : -1) * mUnderpanRigidbody.velocity.magnitude + (yaw > 0 ? 1 : -1) * mUnderpanRigidbody.angularVelocity.magnitude * 0.3f;
            }

            // Scales against 60 fps frame time: the factor is 1 at 60 fps and 2 at 30 fps.
            yaw *= Time.deltaTime * 60;
            pitch *= Time.deltaTime * 60;

            if (underpanMode != UnderpanMode.UnderpanModeAngularVelocity)
            {
                // In angular-velocity mode, yaw does not turn the gimbal here.
                mGimbalRigidbody.angularVelocity = -mGimbal.up * yaw * 0.5f;
            }

            // Head pitch builds up on the current rotation with each call; the clamp at the end
            // keeps it in range.
            mGimbalHead.localRotation *= Quaternion.Euler(pitch * 0.5f, 0, 0);

            if (underpanMode == UnderpanMode.UnderpanModeYawFollow)
            {
                // The signed angle from chassis forward to gimbal forward about world up, in
                // degrees. It comes from atan2 of the up part of their cross product and their dot
                // product.
                var diffAngle = Mathf.Atan2(Vector3.Dot(Vector3.up, Vector3.Cross(mUnderpan.forward, mGimbal.forward)), Vector3.Dot(mUnderpan.forward, mGimbal.forward)) * Mathf.Rad2Deg;
                // The chassis turn rate is proportional to that gap: a 30° gap at a 1/60 s frame
                // gives 30 × 10 / 60 = 5.
                mUnderpanRigidbody.angularVelocity = mUnderpan.up * diffAngle * Time.deltaTime * 10;
            }
            else if (underpanMode == UnderpanMode.UnderpanModeTank || underpanMode == UnderpanMode.UnderpanModeAngularVelocity)
            {
                // The flag records which side the gimbal last passed through. Yaw from 0 up to 90
                // sets it, yaw strictly between 270 and 360 clears it, and anywhere else it keeps
                // its value.
                if (mGimbal.localRotation.eulerAngles.y >= 0)
                {
                    if (mGimbal.localRotation.eulerAngles.y < 90)
                    {
                        mLimitRotateFlag = true;
                    }
                }
                if (mGimbal.localRotation.eulerAngles.y < 360)
                {
                    if (mGimbal.localRotation.eulerAngles.y > 270)
                    {
                        mLimitRotateFlag = false;
                    }
                }
                // Keeps gimbal yaw within ±170° of the chassis: a gimbal turned 10° past 180 snaps
                // back to the edge it came from.
                if (mLimitRotateFlag == true)
                {
                    // For example, with the flag set, a yaw of 195 is snapped to 170 and its spin
                    // is stopped.
                    if (mGimbal.localRotation.eulerAngles.y > 190)
                    {
                        if (mGimbal.localRotation.eulerAngles.y <= 360)
                        {
                            mGimbalRigidbody.angularVelocity = Vector3.zero;
                            mGimbal.localRotation = Quaternion.Euler(new Vector3(0, 170, 0));
                        }
                    }
                }

                if (mLimitRotateFlag == false)
                {
                    // With the flag clear, a yaw of 165 is set to -170, which reads back as 190.
                    if (mGimbal.localRotation.eulerAngles.y < 170)
                    {
                        if (mGimbal.localRotation.eulerAngles.y >= 0)
                        {
                            mGimbalRigidbody.angularVelocity = Vector3.zero;
                            mGimbal.localRotation = Quaternion.Euler(new Vector3(0, -170, 0));
                        }
                    }
                }
            }

            // Euler x is read in the range 0 to 360. Values above 25 up to 180 are set to 25, and
            // values from 180 to 325 are set to -35, so head pitch stays between -35 and 25
            // degrees.
            if (mGimbalHead.localRotation.eulerAngles.x > 25)
            {
                if (mGimbalHead.localRotation.eulerAngles.x <= 180)
                {
                    mGimbalHead.localRotation = Quaternion.Euler(new Vector3(25, 0, 0));
                }
            }

            if (mGimbalHead.localRotation.eulerAngles.x < 325)
            {
                if (mGimbalHead.localRotation.eulerAngles.x > 180)
                {
                    mGimbalHead.localRotation = Quaternion.Euler(new Vector3(-35, 0, 0));
                }
            }
        }

        /// <summary>
        /// Starts set, so until the gimbal passes through 270 to 360, any yaw over 190 is clamped
        /// to 170.
        /// </summary>
        private bool mLimitRotateFlag = true;
        private Vector3 dir = Vector3.zero;

        public void StopGimbal()
        {
        }

        public void ResetGimbal()
        {
        }

        public void StopUnderpan()
        {
        }

        public void SendInfraredRay(int abilities, int device)
        {
        }

        public void InfraredRayTrigger(int abilities, int device)
        {
        }

        public void SendBuffActive(int senderID, int abilities)
        {
        }

        public void SendCameraDigitalZoom(long zoom, bool isSmooth)
        {
        }

        public void Fire(int value)
        {

        }

        public void ArmorBeHited(int ID, int value, int attackID)
        {
        }

        public void SendRobotColor(Color color)
        {
        }

        public void SendLEDReset()
        {
        }

        public void BattleBegin(int teamCount, int playerID)
        {
        }
    }
}
