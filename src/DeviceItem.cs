/*
 * Shows one module of the own robot as a numbered, localized label and an online/offline sprite.
 * Init fixes the module kind and slot, builds the label and caches the ClientDataManager
 * reference. Update then re-reads rdata.robotModule every frame and picks the sprite. Init must
 * run before the first Update, because Update reads the cached data reference.
 */
using UnityEngine;

/// <summary>
/// One module of the own robot in the device list: its name and number, and each frame its online
/// state from rdata.robotModule (2 strike, 3 shooter detect, 4 RFID, 5 blood, 6 camera, 8 wifi,
/// 14 UWB).
/// </summary>
public class DeviceItem : MonoBehaviour
{
    public UILabel txt_name;
    public UISprite spr_state;

    private int m_deviceType;
    /// <summary>
    /// Zero-based slot into the module's per-slot arrays; the label shows it one-based.
    /// </summary>
    private int m_index;
    private ClientDataManager m_data;

    public void Init(int deviceType, int index)
    {
        m_deviceType = deviceType;
        m_index = index;
        m_data = ClientDataManager.Instance;

        string name = string.Empty;
        switch (deviceType)
        {
            case DeviceType.STRIKE_SENSOR:
                name = "装甲";
                break;
            case DeviceType.SPEED_CHECKER:
                name = "测速";
                break;
            case DeviceType.RFID:
                name = "RFID";
                break;
            case DeviceType.BLOOD_BAR:
                name = "血量";
                break;
            case DeviceType.CAMERA:
                name = "相机";
                break;
            case DeviceType.WIRELESS_LINK:
                name = "WIFI";
                break;
            case DeviceType.UWB:
                name = "UWB";
                break;
        }
        // Appends index + 1 to the translated name, so index 2 shows as the name followed by 3.
        txt_name.text = LanguageManager.GetString(name) + (index + 1);
    }

    void Update()
    {
        // Read again each frame so the sprite follows the latest server sync. For the array-backed
        // kinds, m_index must be inside that array.
        RobotModuleStatus module = m_data.rdata.robotModule;
        // An unlisted device type leaves this false, so it always shows offline.
        bool online = false;
        switch (m_deviceType)
        {
            case DeviceType.STRIKE_SENSOR:
                online = module.strike[m_index];
                break;
            case DeviceType.SPEED_CHECKER:
                online = module.shooterDetect[m_index];
                break;
            case DeviceType.RFID:
                online = module.rfid[m_index];
                break;
            case DeviceType.BLOOD_BAR:
                online = module.blood[m_index];
                break;
            case DeviceType.CAMERA:
                online = module.camera;
                break;
            case DeviceType.WIRELESS_LINK:
                online = module.wifiModule;
                break;
            case DeviceType.UWB:
                online = module.uwb;
                break;
        }
        // Only these two sprite names are used, one per state.
        spr_state.spriteName = online ? "device_online" : "device_offline";
    }
}
