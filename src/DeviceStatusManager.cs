/*
 * Keeps a grid of device tiles in step with the robot's module counts held by ClientDataManager.
 * Each frame it watches the robot connection flag, the login status and six cached counts. The
 * robot connecting, or any count changing while connected and logged in, rebuilds every tile;
 * losing the connection or leaving the logged-in state zeroes the cache and destroys the tiles. A
 * rebuild destroys the old tiles, caches the current counts, then instantiates one tile per module
 * of each kind plus a single wireless-link tile, so the cached counts describe what is on screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeviceStatusManager : MonoBehaviour
{
    public GameObject prefab_device;

    public UIGrid grid_device;

    /// <summary>
    /// Tiles owned by this component; null when none exist, and replaced by a fresh list on each
    /// rebuild.
    /// </summary>
    private List<GameObject> list_deviceItem;

    ClientDataManager m_data;

    /// <summary>
    /// Counts used for the last rebuild, compared each frame against live data to spot changes.
    /// </summary>
    private int strikeNum;
    private int shooterDetectNum;
    private int bloodNum;
    private int rfidNum;
    private int uwbNum;
    private int cameraNum;
    private bool robot_conn = false;
    /// <summary>
    /// Last seen login status; starts at 0, so the first frame compares it against the live value.
    /// </summary>
    private int client_conn;

    // Use this for initialization
    void Start()
    {
        m_data = ClientDataManager.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        // Acts only when the connection flag changes, so tiles are rebuilt once on connect rather
        // than every frame.
        if (robot_conn != m_data.rdata.robotStatus.connState)
        {
            robot_conn = m_data.rdata.robotStatus.connState;
            if (robot_conn == true)
            {
                UpdateAllDeviceItem();
            }
            else
            {
                ClearData();
                DestroyAllItem();
            }
        }

        if (client_conn != m_data.LoginStatus)
        {
            client_conn = m_data.LoginStatus;
            if (client_conn != (int)LoginStatus.LOGIN)
            {
                ClearData();
                DestroyAllItem();
            }
        }

        // If several counts differ, only the first mismatch rebuilds: the rebuild re-caches all
        // six counts, so the later checks in the same frame compare equal.
        if (robot_conn == true && client_conn == (int)LoginStatus.LOGIN)
        {
            if (strikeNum != m_data.rdata.robotModule.strikeNum)
            {
                UpdateAllDeviceItem();
            }
            if (shooterDetectNum != m_data.rdata.robotModule.shooterDetectNum)
            {
                UpdateAllDeviceItem();
            }
            if (bloodNum != m_data.rdata.robotModule.bloodNum)
            {
                UpdateAllDeviceItem();
            }
            if (rfidNum != m_data.rdata.robotModule.rfidNum)
            {
                UpdateAllDeviceItem();
            }
            if (uwbNum != m_data.rdata.robotModule.uwbNum)
            {
                UpdateAllDeviceItem();
            }
            if (cameraNum != m_data.rdata.robotModule.cameraNum)
            {
                UpdateAllDeviceItem();
            }
        }

    }

    void UpdateAllDeviceItem()
    {
        // Old tiles go first so a rebuild never leaves duplicates in the grid; the helpers below
        // then fill the new list in a fixed order: strike, shooter detect, blood, RFID, UWB,
        // camera, wireless link.
        DestroyAllItem();
        list_deviceItem = new List<GameObject>();
        strikeNum = m_data.rdata.robotModule.strikeNum;
        shooterDetectNum = m_data.rdata.robotModule.shooterDetectNum;
        bloodNum = m_data.rdata.robotModule.bloodNum;
        rfidNum = m_data.rdata.robotModule.rfidNum;
        uwbNum = m_data.rdata.robotModule.uwbNum;
        cameraNum = m_data.rdata.robotModule.cameraNum;
        UpdateStrikeItem();
        UpdateShooterDetectItem();
        UpdateBloodItem();
        UpdateRFIDItem();
        UpdateUWBItem();
        UpdateCameraItem();
        CreateWIFIItem();
        // Enabled only after every new tile has been instantiated under the grid.
        grid_device.enabled = true;
    }

    /// <summary>
    /// Each tile is parented to the grid without keeping its world position, and the loop index
    /// becomes the tile's per-kind number starting at 0; the other per-kind helpers below follow
    /// the same pattern.
    /// </summary>
    private void UpdateStrikeItem()
    {
        for (int i = 0; i < m_data.rdata.robotModule.strikeNum; i++)
        {
            GameObject obj = GameObject.Instantiate(prefab_device, grid_device.transform, false);
            DeviceItem item = obj.GetComponent<DeviceItem>();
            item.Init(DeviceType.STRIKE_SENSOR, i);
            list_deviceItem.Add(obj);
        }
    }

    private void UpdateShooterDetectItem()
    {
        for (int i = 0; i < m_data.rdata.robotModule.shooterDetectNum; i++)
        {
            GameObject obj = GameObject.Instantiate(prefab_device, grid_device.transform, false);
            DeviceItem item = obj.GetComponent<DeviceItem>();
            item.Init(DeviceType.SPEED_CHECKER, i);
            list_deviceItem.Add(obj);
        }
    }

    private void UpdateBloodItem()
    {
        for (int i = 0; i < m_data.rdata.robotModule.bloodNum; i++)
        {
            GameObject obj = GameObject.Instantiate(prefab_device, grid_device.transform, false);
            DeviceItem item = obj.GetComponent<DeviceItem>();
            item.Init(DeviceType.BLOOD_BAR, i);
            list_deviceItem.Add(obj);
        }
    }

    private void UpdateRFIDItem()
    {
        for (int i = 0; i < m_data.rdata.robotModule.rfidNum; i++)
        {
            GameObject obj = GameObject.Instantiate(prefab_device, grid_device.transform, false);
            DeviceItem item = obj.GetComponent<DeviceItem>();
            item.Init(DeviceType.RFID, i);
            list_deviceItem.Add(obj);
        }
    }

    private void UpdateUWBItem()
    {
        for (int i = 0; i < m_data.rdata.robotModule.uwbNum; i++)
        {
            GameObject obj = GameObject.Instantiate(prefab_device, grid_device.transform, false);
            DeviceItem item = obj.GetComponent<DeviceItem>();
            item.Init(DeviceType.UWB, i);
            list_deviceItem.Add(obj);
        }
    }

    private void UpdateCameraItem()
    {
        for (int i = 0; i < m_data.rdata.robotModule.cameraNum; i++)
        {
            GameObject obj = GameObject.Instantiate(prefab_device, grid_device.transform, false);
            DeviceItem item = obj.GetComponent<DeviceItem>();
            item.Init(DeviceType.CAMERA, i);
            list_deviceItem.Add(obj);
        }
    }

    private void CreateWIFIItem()
    {
        GameObject obj = GameObject.Instantiate(prefab_device, grid_device.transform, false);
        DeviceItem item = obj.GetComponent<DeviceItem>();
        // One wireless-link tile is made per rebuild, always numbered 0, whatever the module
        // counts are.
        item.Init(DeviceType.WIRELESS_LINK, 0);
        list_deviceItem.Add(obj);
    }

    private void ClearData()
    {
        // Zeroing the cache means any nonzero count seen after reconnecting or logging back in
        // differs from it and forces a rebuild.
        strikeNum = 0;
        shooterDetectNum = 0;
        bloodNum = 0;
        rfidNum = 0;
        uwbNum = 0;
        cameraNum = 0;
    }

    private void DestroyAllItem()
    {
        // Can be called repeatedly: with no list there is nothing to destroy.
        if (list_deviceItem == null) return;
        for (int i = 0; i < list_deviceItem.Count; i++)
        {
            // Entries already destroyed and nulled are skipped.
            if (list_deviceItem[i] == null)
                continue;
            GameObject.Destroy(list_deviceItem[i]);
            list_deviceItem[i] = null;
        }
        // Dropping the list marks the component as having no tiles until the next rebuild.
        list_deviceItem = null;
    }

}
