/*
 * Reads keyboard and mouse input each frame and turns it into drive, gimbal, fire and infrared
 * commands. These go to the IVirtualRobot component found on the same object, and only while Type
 * is Control.
 */
using UnityEngine;

namespace Modules.RobotPhysics
{
    public class Controller : MonoBehaviour
    {
        public ControlType Type;

        private IVirtualRobot mRobot;

        void Start()
        {
            // Null if no component on this object implements IVirtualRobot.
            mRobot = GetComponent<IVirtualRobot>();
        }

        void Update()
        {
            if (Type == ControlType.Control)
            {
                // 按ESC显示鼠标
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    Cursor.visible = true;
                }
                else if (Input.GetMouseButton(0))
                {
                    // A left click while the cursor is free hides and locks it again. ESC only
                    // shows it and leaves the lock state as it was.
                    Cursor.visible = false;
                    Cursor.lockState = CursorLockMode.Locked;
                }

                float throttle = 0f;
                float roll = 0f;
                float pitch = 0f;
                float yaw = 0f;
                if (Input.GetKey(KeyCode.W))
                {
                    throttle = 30f;
                }
                // Checked after W, so holding both keys gives -30; in the same way, D overrides A
                // below.
                if (Input.GetKey(KeyCode.S))
                {
                    throttle = -30f;
                }
                if (Input.GetKey(KeyCode.A))
                {
                    roll = 20f;
                }
                if (Input.GetKey(KeyCode.D))
                {
                    roll = -20f;
                }

                if (Input.GetKeyDown(KeyCode.Alpha1))
                {
                    mRobot.SendInfraredRay(4, 1);
                }
                if (Input.GetKeyDown(KeyCode.Alpha2))
                {
                    mRobot.SendInfraredRay(1, 6);
                }

                // Fire is sent every frame: 1 while the left button is held and 0 otherwise.
                if (Input.GetMouseButton(0))
                {
                    mRobot.Fire(1);
                }
                else
                {
                    mRobot.Fire(0);
                }
                // Mouse axes are inverted and scaled, pitch by 10 and yaw by 5, before Move shapes
                // them further.
                pitch = -Input.GetAxis("Mouse Y")*10;
                yaw = -Input.GetAxis("Mouse X")*5;

                // The underpan mode stays at its default, yaw-follow.
                mRobot.Move(throttle, roll, pitch, yaw);
            }
        }

        public enum ControlType
        {
            None = 0,
            Control = 1,
            AI = 2,
        }
    }
}
