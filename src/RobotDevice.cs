/*
 * Rebuilds a status text every frame from the robot's module flags and shows it in red when
 * something is wrong, or a fixed all-clear message in green otherwise. When the wireless module is
 * down, only that line is reported. Otherwise it reports a missing match join and lists the
 * indexes of offline speed-detect and armour modules.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class RobotDevice : MonoBehaviour
{
    private Text textDeviceStatus;
    ClientDataManager m_data;

    // Use this for initialization
    void Start()
    {
        textDeviceStatus = GetComponent<Text>();
        m_data = ClientDataManager.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        DeviceStatusInfo deviceInfo = this.BuildDeviceStatusString();
        if (deviceInfo.hasException)
        {
            textDeviceStatus.color = Color.red;
            textDeviceStatus.text = deviceInfo.status;
        }
        else
        {
            textDeviceStatus.color = Color.green;
            textDeviceStatus.text = "所有模块正常";
        }
    }

    DeviceStatusInfo BuildDeviceStatusString()
    {
        StringBuilder statusSB = new StringBuilder();
        DeviceStatusInfo deviceInfo = new DeviceStatusInfo();
        deviceInfo.hasException = false;

        if (!(m_data.rdata.robotModule.wifiModule))
        {
            statusSB.Append("未连接\n");
            deviceInfo.hasException = true;
        }
        else
        {
            if (!m_data.rdata.robotStatus.joinState)
            {
                statusSB.Append("未加入比赛\n");
                deviceInfo.hasException = true;
            }

            bool isSpeedModOk = true;
            
            // Reads shooterDetect up to shooterDetectNum, so the array must hold at least that
            // many flags. The header is written once, before the first offline index, and each
            // offline index follows on the same line: with flags true, false, false the line reads
            // "测速模块离线 1 2".
            for (int i = 0; i < m_data.rdata.robotModule.shooterDetectNum; i++)
            {
                if (!m_data.rdata.robotModule.shooterDetect[i])
                {
                    if (isSpeedModOk)
                    {
                        isSpeedModOk = false;
                        statusSB.Append("测速模块离线");
                        deviceInfo.hasException = true;
                    }
                    statusSB.Append(" " + i);
                }
            }
            // The line break is added even when all modules are fine; the text is only shown when
            // hasException is set.
            statusSB.Append("\n");

            bool isStrikeModOk = true;
            for (int i = 0; i < m_data.rdata.robotModule.strikeNum; i++)
            {
                if (!m_data.rdata.robotModule.strike[i])
                {
                    if (isStrikeModOk)
                    {
                        isStrikeModOk = false;
                        statusSB.Append("装甲模块离线");
                        deviceInfo.hasException = true;
                    }
                    statusSB.Append(" " + i);
                }
            }
            statusSB.Append("\n");
        }
        deviceInfo.status = statusSB.ToString();
        return deviceInfo;
    }

    /// <summary>
    /// Carries both results of one pass, so the text and the colour come from the same read.
    /// </summary>
    private class DeviceStatusInfo
    {
        //状态异常 true | 状态正常 false
        public bool hasException;
        //设备异常情况
        public string status;
    }
}
