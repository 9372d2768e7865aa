/*
 * Shows a localized notice and, when the H key is pressed, sends an AirplaneCtrlReq for this
 * client's robot through UINetManager, serialized with ProtoManager.StructToBytes.
 */
using UnityEngine;

public class AirplaneFullEnergy : MonoBehaviour
{
    [TranslateText]
    public UILabel textNotice;
    
    public string mainText = "使用攻击技能：";
    // Use this for initialization
    void Start()
    {
        textNotice.text = LanguageManager.GetString(mainText); 
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so holding H sends one request
        // per press.
        if(Input.GetKeyDown(KeyCode.H) )
        {
            SendAirplaneCtrlReq();
        }   
    }

    void SendAirplaneCtrlReq()
    {
        var req = new AirplaneCtrlReq {
            robotid = ClientDataManager.Instance.rdata.robotID,    
            controlCode = 1         //作為驗證使用
        };

        var buffer = ProtoManager.StructToBytes(req);
        UINetManager.Instance.SendProto(ProtoDef.AirplaneCtrlReq,buffer);
    }
}
