/*
 * Runs one side (left or right) of a supply station panel, showing the station's state and letting
 * the local robot request 50, 100 or 200 bullets. SupplyWidget must call InitParent first. Each
 * frame, Update reads the parent's per-side data and takes one branch in priority order: feeding
 * in progress, then the robot's ID found in the station's RFID list (normal state, with buttons
 * enabled by available bullets), then the forced mode entered through the compel button. Pressing
 * an amount button remembers that button, sends a freed-bullets message and then an export message
 * for this side's station, and deactivates the parent object. Disabling the component returns it
 * to the dark, buttons-off state.
 */
using Google.Protobuf;
using UnityEngine;

public class SupplyUIItem : MonoBehaviour
{
    /// <summary>
    /// Selects whether this item reads leftData and leftIndex or rightData and rightIndex from the
    /// parent.
    /// </summary>
    public enum ItemState
    {
        left = 0,
        right = 1
    }

    public ItemState itemstate;
    public UISprite sp_robot;
    public UISprite sp_compel;
    public UILabel label_state;
    public UIButton btn_compel;
    public UISprite sp_colorBar;

    #region ADD BUTTON
    public UIButton btn_add50;
    public UIButton btn_add100;
    public UIButton btn_add200;

    private UISprite sp_add50;
    private UISprite sp_add100;
    private UISprite sp_add200;

    private UILabel label_add50;
    private UILabel label_add100;
    private UILabel label_add200;

    private BoxCollider collider_add50;
    private BoxCollider collider_add100;
    private BoxCollider collider_add200;

    private UIButton btn_select;
    private UISprite sp_select;
    private UILabel label_select;
    #endregion

    #region PrivateParam
    private SupplyWidget m_parent;
    private ClientDataManager m_data;
    /// <summary>
    /// -1 until UpdateBulletNumber first copies the parent's count; Disable sets it back.
    /// </summary>
    private int m_bullets = -1;
    /// <summary>
    /// Set by the compel button and cleared by Disable; while true and the robot is not at the
    /// station, the amount buttons are offered.
    /// </summary>
    private bool  inCompel;
    #endregion
    
    void Start()
    {
        // Stays null until an amount handler stores the pressed button; Disable does not clear it.
        btn_select = null;
        m_data = ClientDataManager.Instance;

        #region Supply Button
        sp_add50 = btn_add50.GetComponent<UISprite>();
        sp_add100 = btn_add100.GetComponent<UISprite>();
        sp_add200 = btn_add200.GetComponent<UISprite>();

        collider_add50 = btn_add50.GetComponent<BoxCollider>();
        collider_add100 = btn_add100.GetComponent<BoxCollider>();
        collider_add200 = btn_add200.GetComponent<BoxCollider>();

        label_add50 = btn_add50.GetComponentInChildren<UILabel>();
        label_add100 = btn_add100.GetComponentInChildren<UILabel>();
        label_add200 = btn_add200.GetComponentInChildren<UILabel>();
        #endregion

        btn_compel.onClick.Add(new EventDelegate(OnCompelAddBullet));
        btn_add50.onClick.Add(new EventDelegate(OnAdd50Bullets));
        btn_add100.onClick.Add(new EventDelegate(OnAdd100Bullets));
        btn_add200.onClick.Add(new EventDelegate(OnAdd200Bullets));
        
        // Start assigns the sprite and collider fields before this call, so Disable's guards pass
        // and the buttons start disabled.
        Disable();
    }

    void Update()
    {
        // The branches below read parent data, so nothing runs until InitParent has been called
        // and the parent is online.
        if (m_parent == null || m_parent.clientConnection == Connection.Offline)
            return;
        if (CheckIsAddingBullets() == true)
        {
            UpdateAddingBullets();
            return;
        }

        if (CheckNormalState() == true)
        {
            UpdateNormalState();
            UpdateBulletNumber();
            return;
        }

        if (inCompel == false)
        {
            UpdateUnCompelState();
        }
        else
        {
            UpdateCompelState();
        }
    }

    /// <summary>
    /// Relies on m_parent being set, which Update checks first; returns true when this side's
    /// station reports Feeding.
    /// </summary>
    bool CheckIsAddingBullets()
    {
        bool result = false;
        if (itemstate == ItemState.left && m_parent.leftData.Supply.state == (int)SupplyStatus.Feeding)
        {
            result = true;
        }
        if (itemstate == ItemState.right && m_parent.rightData.Supply.state == (int)SupplyStatus.Feeding)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// True only when the local robot's ID appears in this side's RFID array; a null array counts
    /// as not present.
    /// </summary>
    bool CheckNormalState()
    {
        if (m_parent == null)
            return false;
        bool result = false;
        if (itemstate == ItemState.left)
        {
            if (m_parent.leftData.rfidArr == null) return false;
            for (int i = 0; i < m_parent.leftData.rfidArr.Length; i++)
            {
                if (m_parent.leftData.rfidArr[i] == m_data.rdata.robotID)
                {
                    result = true;
                    break;
                }
            }
        }
        if (itemstate == ItemState.right)
        {
            if (m_parent.rightData.rfidArr == null) return false;
            for (int j = 0; j < m_parent.rightData.rfidArr.Length; j++)
            {
                if (m_parent.rightData.rfidArr[j] == m_data.rdata.robotID)
                {
                    result = true;
                    break;
                }
            }
        }
        return result;
    }
    #region NO USE

    /// <summary>
    /// Puts the item into the dark offline look, with all amount buttons and both compel elements
    /// turned off.
    /// </summary>
    void UpdateWithOffline()
    {
        if (collider_add50.enabled == true)
            DisableButton50();
        if (collider_add100.enabled == true)
            DisableButton100();
        if (collider_add200.enabled == true)
            DisableButton200();
        if (sp_compel.gameObject.activeSelf == true)
            sp_compel.gameObject.SetActive(false);
        if (btn_compel.gameObject.activeSelf == true)
            btn_compel.gameObject.SetActive(false);

        sp_robot.spriteName = "supply_robot_dark";
        sp_colorBar.spriteName = "supply_lamp_gray";
    }

    #endregion

    /// <summary>
    /// An item with no pressed amount button returns without changing its display.
    /// </summary>
    void UpdateAddingBullets()
    {
        if (btn_select == null)//选中补弹量按键
        {
            return;
        }

        // The chosen button is made active before its sprite, label and the status text are
        // restyled in the feeding look.
        if (btn_select.gameObject.activeSelf == false)
        {
            btn_select.gameObject.SetActive(true);//解放选中按键
        }
        if (label_state.gameObject.activeSelf == false)
            label_state.gameObject.SetActive(true);
        label_state.text = "正在补弹中";
        label_state.color = m_parent.yellowColor;
        sp_colorBar.spriteName = "supply_lamp_yellow";
        sp_select.spriteName = "supply_button_addbulleting";
        sp_select.color = Color.white;
        label_select.color = Color.white;
    }

    /// <summary>
    /// Normal state hides the status label and the compel button; UpdateBulletNumber, called right
    /// after, decides which amount buttons are clickable.
    /// </summary>
    void UpdateNormalState()
    {
        sp_robot.spriteName = "supply_robot_light";
        sp_colorBar.spriteName = "supply_lamp_green";
        if (label_state.gameObject.activeSelf == true)
            label_state.gameObject.SetActive(false);
        if (btn_compel.gameObject.activeSelf == true)
            btn_compel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Outside the station and without compel, all amount buttons are off and only the compel
    /// button is shown.
    /// </summary>
    void UpdateUnCompelState()
    {
        if (collider_add50.enabled == true)
            DisableButton50();
        if (collider_add100.enabled == true)
            DisableButton100();
        if (collider_add200.enabled == true)
            DisableButton200();


        sp_robot.spriteName = "supply_robot_dark";
        if (btn_compel.gameObject.activeSelf == false)
            btn_compel.gameObject.SetActive(true);
        if (sp_compel.gameObject.activeSelf == true)
            sp_compel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Compel mode swaps the compel button for its indicator sprite and enables all three buttons;
    /// UpdateBulletNumber then disables those the stock cannot cover.
    /// </summary>
    void UpdateCompelState()
    {
        if (btn_compel.gameObject.activeSelf == true)
            btn_compel.gameObject.SetActive(false);
        if (sp_compel.gameObject.activeSelf == false)
            sp_compel.gameObject.SetActive(true);
        if (collider_add50.enabled == false)
            ActivableButton50();
        if (collider_add100.enabled == false)
            ActivableButton100();
        if (collider_add200.enabled == false)
            ActivableButton200();


        UpdateBulletNumber();
    }

    void UpdateBulletNumber()
    {
        // allBullets is chosen by SupplyWidget.UpdateData; each button is enabled only when the
        // stock reaches its amount, e.g. 150 enables 50 and 100 but not 200.
        m_bullets = m_parent.allBullets;
        // Fewer than 50 bullets cover no button.
        if (m_bullets < 50)
        {
            DisableButton50();
            DisableButton100();
            DisableButton200();
        }
        else if (m_bullets >= 50 && m_bullets < 100)
        {
            ActivableButton50();
            DisableButton100();
            DisableButton200();
        }
        else if (m_bullets >= 100 && m_bullets < 200)
        {
            ActivableButton50();
            ActivableButton100();
            DisableButton200();
        }
        else if (m_bullets >= 200)
        {
            ActivableButton50();
            ActivableButton100();
            ActivableButton200();
        }
    }

    private void OnCompelAddBullet()
    {
        inCompel = true;
        Debug.Log("进入强制加弹状态");
    }

    public void InitParent(SupplyWidget _parent)
    {
        m_parent = _parent;
    }

    /// <summary>
    /// Resets the request state and the look; called from Start and from OnDisable.
    /// </summary>
    public void Disable()
    {
        m_bullets = -1;
        inCompel = false;

        sp_robot.spriteName = "supply_robot_dark";
        sp_compel.gameObject.SetActive(false);
        label_state.gameObject.SetActive(false);
        btn_compel.gameObject.SetActive(false);
        // The sprite fields are set only in Start; if OnDisable runs before Start, these guards
        // keep the helpers from reaching unassigned colliders.
        if (sp_add50 != null)
            DisableButton50();
        if (sp_add100 != null)
            DisableButton100();
        if (sp_add200 != null)
            DisableButton200();
    }

    public void Activable()
    {

    }

    void OnDisable()
    {
        Disable();
    } 

    #region Button_50
    /// <summary>
    /// Sets the button's Disabled state and turns off its collider, skipping each write that is
    /// already in place.
    /// </summary>
    public void DisableButton50()
    {
        if (btn_add50.state != UIButtonColor.State.Disabled)
            btn_add50.state = UIButtonColor.State.Disabled;
        if (collider_add50.enabled != false)
            collider_add50.enabled = false;
    }
    /// <summary>
    /// Only a Disabled button is set back to Normal, so other button states are left alone; the
    /// collider is re-enabled so it can take clicks.
    /// </summary>
    public void ActivableButton50()
    {
        if (btn_add50.state == UIButtonColor.State.Disabled)
            btn_add50.state = UIButtonColor.State.Normal;
        if (collider_add50.enabled != true)
            collider_add50.enabled = true;
    }
    #endregion

    #region Button_100
    void DisableButton100()
    {
        if (btn_add100.state != UIButtonColor.State.Disabled)
            btn_add100.state = UIButtonColor.State.Disabled;
        if (collider_add100.enabled != false)
            collider_add100.enabled = false;
    }
    public void ActivableButton100()
    {
        if (btn_add100.state == UIButtonColor.State.Disabled)
            btn_add100.state = UIButtonColor.State.Normal;
        if (collider_add100.enabled != true)
            collider_add100.enabled = true;
    }
    #endregion

    #region Button_200
    void DisableButton200()
    {
        if (btn_add200.state != UIButtonColor.State.Disabled)
            btn_add200.state = UIButtonColor.State.Disabled;
        if (collider_add200.enabled != false)
            collider_add200.enabled = false;
    }
    public void ActivableButton200()
    {
        if (btn_add200.state == UIButtonColor.State.Disabled)
            btn_add200.state = UIButtonColor.State.Normal;
        if (collider_add200.enabled != true)
            collider_add200.enabled = true;
    }
    #endregion

    #region  Button EVENT

    private void OnAdd50Bullets()
    {
        Debug.Log("请求加弹50");
        // The button and its sprite and label are stored for UpdateAddingBullets to style while
        // the station feeds.
        btn_select = btn_add50;
        sp_select = btn_select.GetComponent<UISprite>();
        label_select = btn_select.GetComponentInChildren<UILabel>();

        PostAddBulletsProto(50);
        // Deactivating the parent object hides the panel, and Unity then runs this item's
        // OnDisable, which calls Disable.
        transform.parent.gameObject.SetActive(false);
    }

    private void OnAdd100Bullets()
    {
        Debug.Log("请求加弹100");
        btn_select = btn_add100;
        sp_select = btn_select.GetComponent<UISprite>();
        label_select = btn_select.GetComponentInChildren<UILabel>();

        PostAddBulletsProto(100);
        transform.parent.gameObject.SetActive(false);
    }

    private void OnAdd200Bullets()
    {
        Debug.Log("请求加弹200");
        btn_select = btn_add200;
        sp_select = btn_select.GetComponent<UISprite>();
        label_select = btn_select.GetComponentInChildren<UILabel>();

        PostAddBulletsProto(200);
        transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// 请求加子弹协议
    /// </summary>
    private void PostAddBulletsProto(int bullets)
    {
        // Two messages go out in order for the station chosen by itemstate: the bullet amount with
        // the robot ID, then an export command with value 1.
        SupplyControl_FreedBullets bulletsProto = new SupplyControl_FreedBullets();

        bulletsProto.bulletsNum = bullets;
        bulletsProto.robotid = m_data.rdata.robotID;
        if (itemstate == ItemState.left)
        {
            // The parent's index is cast to byte; ClientOnline sets it to a value from 1 to 4.
            bulletsProto.supplyId = (byte)m_parent.leftIndex;
        }
        if (itemstate == ItemState.right)
        {
            bulletsProto.supplyId = (byte)m_parent.rightIndex;
        }

        UINetManager.Instance.SendProto(ProtoDef.SupplyControl_FreedBullets, ProtoManager.StructToBytes(bulletsProto));

        SupplyControl_Export exportProto = new SupplyControl_Export();
        exportProto.command = 1;
        exportProto.robotid = m_data.rdata.robotID;
        if (itemstate == ItemState.left)
        {
            exportProto.supplyId = (byte)m_parent.leftIndex;
        }
        if (itemstate == ItemState.right)
        {
            exportProto.supplyId = (byte)m_parent.rightIndex;
        }
        UINetManager.Instance.SendProto(ProtoDef.SupplyControl_Export, ProtoManager.StructToBytes(exportProto));
    }

    #endregion
}
