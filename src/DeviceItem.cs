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
            case 2:
                name = "装甲";
                break;
            case 3:
                name = "测速";
                break;
            case 4:
                name = "RFID";
                break;
            case 5:
                name = "血量";
                break;
            case 6:
                name = "相机";
                break;
            case 8:
                name = "WIFI";
                break;
            case 14:
                name = "UWB";
                break;
        }
        txt_name.text = LanguageManager.GetString(name) + (index + 1);
    }

    void Update()
    {
        RobotModuleStatus module = m_data.rdata.robotModule;
        bool online = false;
        switch (m_deviceType)
        {
            case 2:
                online = module.strike[m_index];
                break;
            case 3:
                online = module.shooterDetect[m_index];
                break;
            case 4:
                online = module.rfid[m_index];
                break;
            case 5:
                online = module.blood[m_index];
                break;
            case 6:
                online = module.camera;
                break;
            case 8:
                online = module.wifiModule;
                break;
            case 14:
                online = module.uwb;
                break;
        }
        spr_state.spriteName = online ? "device_online" : "device_offline";
    }
}
