/*
 * Shows a blinking warning while the robot's key module is offline. Update polls the login status
 * and the robot connection into flags, then CheckModuleState decides whether to loop or hide the
 * warning. While either flag is false the warning is hidden and forceUpdateOnce is set. That makes
 * the module state re-evaluated on reconnect even if it did not change. PlayOnce fades the warning
 * out once over 1.5 seconds.
 */
using DG.Tweening;
using Proto;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class WarningWidget : MonoBehaviour
{

    public Text textWarning;
    public Image imgWarning;


    ClientDataManager m_data;

    bool bKeyModuleOnline;
    bool m_robotOnline;
    bool m_clientOnline;

    /// <summary>
    /// Starts true so that the first check with client and robot both online applies the module
    /// state even if it equals the default false.
    /// </summary>
    bool forceUpdateOnce = true;

    void Start()
    {
        SetAlphaVal(0f);

        m_data = ClientDataManager.Instance;
    }

    void Update()
    {
        CheckClientState();

        CheckRobotState();

        CheckModuleState();
    }
    void CheckClientState()
    {
        if (m_data.LoginStatus != (int)EnumLoginStatus.LoginSuccess)
        {
            m_clientOnline = false;
        }
        else
        {
            m_clientOnline = true;
        }
    }

    void CheckRobotState()
    {
        if (m_robotOnline != m_data.rdata.robotStatus.connState)
        {
            m_robotOnline = m_data.rdata.robotStatus.connState;
        }
    }

    void CheckModuleState()
    {
        // Hides the warning whenever the client or the robot is offline, since the module state is
        // then not meaningful.
        if (!m_clientOnline | !m_robotOnline)
        {
            forceUpdateOnce = true;
            StopLoop();

        }
        else if (bKeyModuleOnline != m_data.rdata.robotStatus.moduleOnline || forceUpdateOnce)//离线提示
        {
            forceUpdateOnce = false;
            Debug.Log("m_data.rdata.robotStatus.moduleOnline = " + m_data.rdata.robotStatus.moduleOnline);
            bKeyModuleOnline = m_data.rdata.robotStatus.moduleOnline;
            if (bKeyModuleOnline == false)
            {
                PlayLoop("模块离线");
            }
            else
            {
                StopLoop();
            }
        }
    }

    #region Warning Animation
    public void PlayOnce(string txt)
    {
        textWarning.text = txt;
        SetAlphaVal(1);

        imgWarning.DOFade(0, 1.5f);
        textWarning.DOFade(0, 1.5f);
    }

    public void PlayLoop(string txt)
    {
        // Kills the running fades without completing them so that repeated calls do not stack
        // tweens on the same graphics.
        imgWarning.DOKill(false);
        textWarning.DOKill(false);

        textWarning.text = txt;
        SetAlphaVal(1);

        // A Restart loop snaps back to full opacity at the start of each 1.5-second cycle and
        // fades again.
        imgWarning.DOFade(0, 1.5f).SetLoops(-1, LoopType.Restart);
        textWarning.DOFade(0, 1.5f).SetLoops(-1, LoopType.Restart);
    }

    public void StopLoop()
    {
        imgWarning.DOKill(false);
        textWarning.DOKill(false);
        SetAlphaVal(0);
    }

    /// <summary>
    /// Applies the same alpha to both the text and the image so they always appear and fade
    /// together.
    /// </summary>
    void SetAlphaVal(float alpha)
    {
        Color c = textWarning.color;
        c.a = alpha;
        textWarning.color = c;

        c = imgWarning.color;
        c.a = alpha;
        imgWarning.color = c;
    }
    #endregion
}
