/*
 * Runs the middle panel of a supply UI owned by a SupplyWidget, which must call InitParent before
 * the first Update because Update reads the parent without a null check. While connected it shows
 * the parent's bullet total, then either the feeding view or a prompt about forced supply, chosen
 * by the left supply's state. The prompt explains forcing when neither supply's RFID list contains
 * this client's robot ID and hides when one does. SetMiddleMessage shows red warnings in the same
 * label and frame, and disabling the object resets the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SupplyMiddle : MonoBehaviour {
    public UILabel middle_leftBulletsLabel;
    public UILabel middle_supplyStateLabel;//加弹中
    public UISprite middle_messageFrame;
    public UILabel middle_messgeLabel;//提示消息

    SupplyWidget m_parent;
    ClientDataManager m_data;
    /// <summary>
    /// -1 until the first update and after ResetData, so it never equals the empty-stock value 0
    /// before real data arrives.
    /// </summary>
    int m_bullets = -1;

	// Use this for initialization
	void Start () {
        m_data = ClientDataManager.Instance;
    }
	
	// Update is called once per frame
	void Update () {
		if(m_parent.clientConnection == Connection.Offline)
        {
            // While offline nothing is redrawn, so the not-connected warning set by ResetData
            // stays.
            return;
        }

        UpdateBulletNumber();
        // Only the left supply's state decides between the feeding view and the forced-supply
        // prompt.
        if(m_parent.leftData.Supply.state == (int)SupplyStatus.Feeding)
        {
            UpdateFeeding();
        }
        else
        {
            UpdateCompelState();
        }
    }

    void UpdateBulletNumber()
    {
        m_bullets = m_parent.allBullets;
        middle_leftBulletsLabel.text = string.Empty + m_bullets;
        // With 0 bullets the red warning is shown and the state label cleared; UpdateCompelState
        // returns early on 0, so the prompt does not replace the warning.
        if (m_bullets == 0)
        {
            SetMiddleMessage("余弹不足");
            middle_supplyStateLabel.text = string.Empty;
        }
    }

    void UpdateFeeding()
    {
        // The colour is compared first so the label is assigned only when it differs.
        if (middle_leftBulletsLabel.color != m_parent.yellowColor)
        {
            middle_leftBulletsLabel.color = m_parent.yellowColor;
        }

        // During feeding the message text is emptied, but its label and frame stay active.
        if (!string.IsNullOrEmpty(middle_messgeLabel.text))
        {
            middle_messgeLabel.text = string.Empty;
        }
    }

    void UpdateCompelState()
    {
        if (m_parent == null)
        {
            return;
        }
        if (middle_supplyStateLabel.color != Color.white)
        {
            middle_supplyStateLabel.color = Color.white;
        }
        if (middle_leftBulletsLabel.color != Color.white)
        {
            middle_leftBulletsLabel.color = Color.white;
        }
        if (m_bullets == 0)
        {
            return;
        }

        // With no robot detected at either supply, the forced-supply explanation is shown.
        if (m_parent.leftData.rfidArr == null && m_parent.rightData.rfidArr == null)
        {
            ShowCompel();
            return;
        }

        // True when this client's robot ID is in either list; for example left {3} and right {15}
        // hide the prompt for robot 15 and show it for robot 4.
        bool hasSelf = false;
        if (m_parent.leftData.rfidArr != null)
        {
            for (int i = 0; i < m_parent.leftData.rfidArr.Length; i++)
            {
                if (m_parent.leftData.rfidArr[i] == m_data.rdata.robotID)
                {
                    hasSelf = true;
                    break;
                }
            }
        }
        if (m_parent.rightData.rfidArr != null)
        {
            for (int i = 0; i < m_parent.rightData.rfidArr.Length; i++)
            {
                if (m_parent.rightData.rfidArr[i] == m_data.rdata.robotID)
                {
                    hasSelf = true;
                    break;
                }
            }
        }

        if (hasSelf)
        {
            HideCompel();
        }
        else
        {
            ShowCompel();
        }
    }

    void ShowCompel()
    {
        if (middle_messgeLabel.gameObject.activeSelf == false)
        {
            middle_messgeLabel.gameObject.SetActive(true);
        }
        if (middle_messageFrame.gameObject.activeSelf == false)
        {
            middle_messageFrame.gameObject.SetActive(true);
        }
        middle_messgeLabel.color = Color.white;
        middle_messageFrame.spriteName = "supply_middle_explain_frame";
        middle_messgeLabel.text = "\n点击强制加弹按钮可在检测不到\n车辆的情况下强行打开加弹闸\n口，请谨慎使用";
        middle_messageFrame.MakePixelPerfect();
    }

    void HideCompel()
    {
        middle_messgeLabel.gameObject.SetActive(false);
        middle_messageFrame.gameObject.SetActive(false);
        middle_messgeLabel.text = "准备就绪，选择加弹数";
        middle_messgeLabel.color = m_parent.greenColor;
    }

    public void InitParent(SupplyWidget _parent)
    {
        m_parent = _parent;
    }

    public void SetMiddleMessage(string msg)
    {
        // A message that is already visible is not rewritten, so the empty-stock warning raised
        // every frame does not reset the label and frame each time.
        if (middle_messgeLabel.gameObject.activeSelf == true && msg == middle_messgeLabel.text)
        {
            return;
        }
        middle_messgeLabel.gameObject.SetActive(true);
        middle_messageFrame.gameObject.SetActive(true);
        middle_messgeLabel.color = m_parent.redColor;
        middle_messgeLabel.text = msg;
        middle_messageFrame.spriteName = "supply_warningpanel";
        // After the sprite swap the frame is resized to the new sprite's own size.
        middle_messageFrame.MakePixelPerfect();
    }

    public void HideMiddleMessage()
    {
        if (middle_messgeLabel.gameObject.activeSelf == true)
        {
            middle_messgeLabel.gameObject.SetActive(false);
        }
        if (middle_messageFrame.gameObject.activeSelf == true)
        {
            middle_messageFrame.gameObject.SetActive(false);
        }
    }

    public void ResetData()
    {
        // With the cache at -1 and the message hidden, the next connected Update redraws from
        // scratch; while the parent reports Offline, the not-connected warning is shown instead.
        m_bullets = -1;
        HideMiddleMessage();
        if (m_parent == null)
        {
            return;
        }
        if (m_parent.clientConnection == Connection.Offline)
        {
            SetMiddleMessage("未连接服务器");
        }
    }

    void OnDisable()
    {
        // Each time the panel is disabled it is reset, so it reopens without stale messages.
        ResetData();
    }
}
