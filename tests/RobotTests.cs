// The robot module (scene Robot) and the samples (Tweens, Inventory, PrefabConfig,
// SimulatorClientProto, DataManager), driven through the engine stand-in's hosting API.
using System;
using System.Collections.Generic;
using System.IO;
using Google.Protobuf;
using Modules.RobotPhysics;
using SimulatorClientProto;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit tests that drive the robot scene and the sample content through the EngineHost hosting API
/// and check component state after fixed 1/60 s frames. Most tests reset the host, either directly
/// or through Load, then load a scene or instantiate a resource and step frames with Run. Keys and
/// axes set through SetKey and SetAxis stay held across frames until set back, so tests release
/// them before checking the next state. The protobuf and DataManager tests use no scene or frames.
/// </summary>
public class RobotTests
{
    /// <summary>
    /// Registers a scene holding just this prefab, loads it and runs one frame so objects exist and
    /// have updated before assertions. The prefab's folder is stripped to get the root path:
    /// "Demo/Tweens" gives "Tweens", while "Robot" has no slash, so IndexOf returns -1 and
    /// Substring(0) keeps "Robot".
    /// </summary>
    private static GameObject Load(string scene, string prefab)
    {
        EngineHost.Reset();
        EngineHost.Scenes[scene] = new[] { prefab };
        EngineHost.LoadScene(scene);
        EngineHost.RunFrame(1f / 60);
        return EngineHost.FindPath(prefab.Substring(prefab.IndexOf('/') + 1));
    }

    private static void Run(float seconds)
    {
        // The frame count is seconds times 60, rounded: Run(0.1f) steps 6 frames and Run(0.5f)
        // steps 30.
        for (int i = 0; i < Mathf.RoundToInt(seconds * 60); i++)
        {
            EngineHost.RunFrame(1f / 60);
        }
    }

    private static MecanumWheel Wheel(string name)
    {
        // A suffix such as "FL" resolves to Robot/Chassis/Wheels/WheelFL, so a scene must already
        // be loaded.
        return EngineHost.FindPath("Robot/Chassis/Wheels/Wheel" + name).GetComponent<MecanumWheel>();
    }

    private static float Signed(float angle)
    {
        // Maps Euler angles from [0, 360) to [-180, 180): 350 becomes -10, 35 stays 35 and 180
        // becomes -180.
        return angle < 180 ? angle : angle - 360;
    }

    [Fact]
    public void ControllerKeysDriveTheWheels()
    {
        Load("Robot", "Robot");
        // With no key held, the wheels start braked.
        Assert.True(Wheel("FL").IsBrake);

        EngineHost.SetKey(KeyCode.W, true);
        Run(0.1f);
        foreach (string w in new[] { "FL", "FR", "BL", "BR" })
        {
            // W alone releases every brake and drives each wheel straight ahead (angle 0) with
            // torque 30.
            Assert.False(Wheel(w).IsBrake);
            Assert.Equal(0f, Wheel(w).Angle, 3);
            Assert.Equal(30f, Wheel(w).Torque, 3);
        }

        // Roll -20 (D): force (20, 0, 30), so atan(20/30) = 33.69° and |force| = 36.06.
        EngineHost.SetKey(KeyCode.D, true);
        Run(0.1f);
        Assert.Equal(33.69f, Wheel("BR").Angle, 2);
        Assert.Equal(Mathf.Sqrt(30 * 30 + 20 * 20), Wheel("BR").Torque, 3);

        EngineHost.SetKey(KeyCode.W, false);
        EngineHost.SetKey(KeyCode.D, false);
        EngineHost.SetKey(KeyCode.S, true);
        Run(0.1f);
        // S alone points the wheel backwards, and the angle is compared by absolute value because
        // it can come out as 180 or -180.
        Assert.Equal(180f, Mathf.Abs(Wheel("FR").Angle), 3);
        Assert.Equal(30f, Wheel("FR").Torque, 3);

        EngineHost.SetKey(KeyCode.S, false);
        Run(0.1f);
        // Once every key is released the wheels brake again.
        Assert.True(Wheel("FL").IsBrake);
        Assert.True(Wheel("BR").IsBrake);
    }

    [Fact]
    public void MouseTurnsTheGimbalAndPitchesTheHeadWithinLimits()
    {
        Load("Robot", "Robot");
        Transform chassis = EngineHost.FindPath("Robot/Chassis").transform;
        Transform gimbal = chassis.Find("Gimbal");
        Transform head = gimbal.Find("Head");

        EngineHost.SetAxis("Mouse X", 1);
        Run(0.2f);
        EngineHost.SetAxis("Mouse X", 0);
        float gimbalYaw = Signed(gimbal.eulerAngles.y);
        // Twelve frames of mouse X only need to yaw the gimbal past 5 degrees; no exact value is
        // required.
        Assert.True(gimbalYaw > 5, "gimbal yaw " + gimbalYaw);
        // The chassis turns toward the gimbal and then stops there.
        Run(2f);
        // A precision of 0 compares the yaws to the nearest whole degree after two seconds of
        // following.
        Assert.Equal(Signed(gimbal.eulerAngles.y), Signed(chassis.eulerAngles.y), 0);

        EngineHost.SetAxis("Mouse Y", 1);
        Run(0.5f);
        // Half a second of full mouse Y is enough to reach the pitch limit: -35 degrees upward and
        // 25 degrees downward.
        Assert.Equal(-35f, Signed(head.localEulerAngles.x), 2);
        EngineHost.SetAxis("Mouse Y", -1);
        Run(0.5f);
        Assert.Equal(25f, Signed(head.localEulerAngles.x), 2);

        // Keys 1 and 2 send the infrared ray, the left button fires: no exception is logged.
        TextWriter err = Console.Error;
        // Standard error is captured to detect logged exceptions, and the finally block restores
        // it even if a frame throws.
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            EngineHost.SetKey(KeyCode.Alpha1, true);
            EngineHost.SetKey(KeyCode.Alpha2, true);
            EngineHost.SetMouseButton(0, true);
            Run(0.1f);
        }
        finally
        {
            Console.SetError(err);
        }
        Assert.Equal("", log.ToString());
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void HpRoleIdAndTeamId()
    {
        GameObject robot = Load("Robot", "Robot").transform.Find("Chassis").gameObject;
        RobotPhysics physics = robot.GetComponent<RobotPhysics>();
        GameObject explosion = robot.transform.Find("Explosion").gameObject;
        Assert.False(explosion.activeSelf);
        // Setting HP switches the Explosion child at once, with no frame needed: on at 0 and off
        // again at 100.
        physics.HP = 0;
        Assert.True(explosion.activeSelf);
        physics.HP = 100;
        Assert.False(explosion.activeSelf);

        // RoleID renames the chassis object to "Robot-" followed by the id.
        physics.RoleID = 11;
        Assert.Equal("Robot-11", robot.name);
        physics.TeamNum = 2;
        // TeamNum 2 yields TeamID 1, while TeamNum 0 makes the TeamID getter throw
        // DivideByZeroException.
        Assert.Equal(1, physics.TeamID);
        physics.TeamNum = 0;
        Assert.Throws<DivideByZeroException>(() => physics.TeamID);
    }

    [Fact]
    public void EnergyRuneSetsTheThreeMaterials()
    {
        EngineHost.Reset();
        // The Robot resource is instantiated without loading a scene, so no frame has run yet when
        // SetState is first called.
        GameObject rune = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Robot")).transform.Find("EnergyRune").gameObject;
        EnergyRuneLightState state = rune.GetComponent<EnergyRuneLightState>();
        state.SetState(2);
        MeshRenderer head = state.mHeadArmMeshRender, mid = state.mMidArmMeshRender, arm = state.mArmMeshRender;
        // Before Start: ignored, the shared asset is untouched.
        Assert.Equal(0f, head.sharedMaterial.GetFloat("_State"));

        // After one frame the states map as follows: 1 gives head, mid and arm 1, 2 and 0; 2 sets
        // all three to 1; and 7 resets all three to 0. The material property reads each renderer's
        // own instance rather than the shared asset checked earlier.
        EngineHost.RunFrame(1f / 60);
        state.SetState(1);
        Assert.Equal(new[] { 1f, 2f, 0f }, new[] { head.material.GetFloat("_State"), mid.material.GetFloat("_State"), arm.material.GetFloat("_State") });
        state.SetState(2);
        Assert.Equal(new[] { 1f, 1f, 1f }, new[] { head.material.GetFloat("_State"), mid.material.GetFloat("_State"), arm.material.GetFloat("_State") });
        state.SetState(7);
        Assert.Equal(new[] { 0f, 0f, 0f }, new[] { head.material.GetFloat("_State"), mid.material.GetFloat("_State"), arm.material.GetFloat("_State") });
    }

    [Fact]
    public void TweensMoveAndLoop()
    {
        Load("Tweens", "Demo/Tweens");
        Transform cubeA = EngineHost.FindPath("Tweens/Basics/CubeA").transform;
        Transform cubeB = EngineHost.FindPath("Tweens/Basics/CubeB").transform;
        Transform target = EngineHost.FindPath("Tweens/Sequences/Target").transform;

        // At 30 frames the tweens are partway through their moves.
        Run(0.5f);
        Assert.True(cubeA.position.y > 0.2f && cubeA.position.y < 1.8f, "cubeA " + cubeA.position);
        Assert.True(target.position.y > 0.2f, "target " + target.position);
        Run(0.5f);
        // At one second the forward moves end: cubeA at x -2, cubeB at y 2 and the target at y 2.
        Assert.Equal(-2f, cubeA.position.x, 1);
        Assert.Equal(2f, cubeB.position.y, 1);
        Assert.Equal(2f, target.position.y, 1);
        // Yoyo: one second later the cubes are back where they started, and they keep going.
        Run(1f);
        Assert.Equal(0f, cubeA.position.y, 1);
        Assert.Equal(0f, cubeB.position.x, 1);
        // The sequence's X move runs over its whole 2 s, relative +4, then yoyos back.
        Assert.Equal(4f, target.position.x, 1);
        // At two seconds the target's Y scale has reached 0.2.
        Assert.Equal(0.2f, target.localScale.y, 1);
        Run(1f);
        Assert.Equal(2f, cubeA.position.y, 1);
        // By three seconds the target has started its yoyo back along X.
        Assert.True(target.position.x < 3.9f, "target " + target.position);
    }

    [Fact]
    public void InventoryEquipsAtStartAndRandomlyOnClick()
    {
        TextWriter err = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            Load("Inventory", "Demo/Inventory");
        }
        finally
        {
            Console.SetError(err);
        }
        // Loading the scene logs that item ID 99 cannot be resolved.
        Assert.Contains("Can't resolve the item ID of 99", log.ToString());
        GameObject character = EngineHost.FindPath("Inventory/Character");
        // After the start-time equipping, the character no longer has an EquipItems component.
        Assert.Null(character.GetComponent<EquipItems>());
        InvEquipment equipment = character.GetComponent<InvEquipment>();
        List<string> worn = new List<string>();
        foreach (InvGameItem item in equipment.equippedItems)
        {
            if (item != null)
            {
                worn.Add(item.baseItem.name);
            }
        }
        // The non-null slots are listed in array order.
        Assert.Equal(new[] { "Sword", "Helmet", "Chainmail" }, worn);

        int before = Array.FindAll(equipment.equippedItems, i => i != null).Length;
        // Clone makes a shallow copy of the slot array, so ReferenceEquals can detect which slots
        // received a different item.
        InvGameItem[] old = (InvGameItem[])equipment.equippedItems.Clone();
        EngineHost.Click(EngineHost.FindPath("Inventory/EquipRandomItem"));
        int changed = 0;
        for (int i = 0; i < old.Length; i++)
        {
            if (!ReferenceEquals(old[i], equipment.equippedItems[i]))
            {
                changed++;
            }
        }
        // One click replaces exactly one slot and never lowers the number of filled slots.
        Assert.Equal(1, changed);
        Assert.True(Array.FindAll(equipment.equippedItems, i => i != null).Length >= before);
    }

    [Fact]
    public void PrefabConfigLoadsTheBullet()
    {
        EngineHost.Reset();
        // The PrefabConfig instance supplies the bullet prefab right after a reset, with no scene
        // loaded.
        Assert.NotNull(PrefabConfig.Instance.prefBullet);
        Assert.Equal("prefabBulletGen1", PrefabConfig.Instance.prefBullet.name);
    }

    [Fact]
    public void SimulatorClientProtoMessagesRoundTrip()
    {
        RemoteEvent ev = new RemoteEvent { EventId = 5, UserId = 7, Paras = ByteString.CopyFrom(1, 2, 3) };
        RemoteEvent back = RemoteEvent.Parser.ParseFrom(ev.ToByteArray());
        Assert.Equal(ev, back);
        Assert.Equal(new byte[] { 1, 2, 3 }, back.Paras.ToByteArray());
        Assert.Equal(ev, ev.Clone());
        // Equality compares field values, so a message that differs only in UserId and Paras is
        // not equal.
        Assert.NotEqual(ev, new RemoteEvent { EventId = 5 });
        // ToString prints JSON with camel-case names and bytes in base64, so 1, 2, 3 appear as
        // "AQID".
        Assert.Equal("{ \"eventId\": 5, \"userId\": 7, \"paras\": \"AQID\" }", back.ToString());

        MasterClientValidateAck ack = new MasterClientValidateAck { UserId = 3, NetWorkId = 9 };
        // On the wire each field is a tag, field number times 8 plus varint type 0, followed by
        // the value: 8 then 3 for UserId, and 16 then 9 for NetWorkId.
        Assert.Equal(new byte[] { 8, 3, 16, 9 }, ack.ToByteArray());
        Assert.Equal("{ \"userId\": 3, \"netWorkId\": 9 }", MasterClientValidateAck.Parser.ParseFrom(ack.ToByteArray()).ToString());
    }

    [Fact]
    public void DataManagerAndClearData()
    {
        // The singleton returns the same instance each time and starts with the mouse locked.
        Assert.Same(DataManager.Instance, DataManager.Instance);
        Assert.True(DataManager.Instance.bMouseLock);

        RobotUIData data = new RobotUIData();
        data.robotID = 3;
        data.fixHP = 200;
        data.curHP = 150;
        data.level = 2;
        data.bulletSum = 40;
        data.cachePower = 10;
        // The old robotStatus reference is kept to show that ClearData replaces the object.
        RobotStatus status = data.robotStatus;
        // ClearData zeroes curHP, level and bulletSum, sets cachePower to 60 and warningCredit to
        // 9, and keeps robotID and fixHP.
        data.ClearData();
        Assert.Equal(0, data.curHP);
        Assert.Equal(0, data.level);
        Assert.Equal(0, data.bulletSum);
        Assert.Equal(60f, data.cachePower);
        Assert.Equal(9, data.warningCredit);
        Assert.Equal(3, data.robotID);
        Assert.Equal(200, data.fixHP);
        Assert.NotSame(status, data.robotStatus);
    }
}
