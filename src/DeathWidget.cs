/*
 * Queues kill and base-defence announcements from server messages and shows them one at a time.
 * Start creates a main-loop notifier and registers handlers for game progress, robot death and
 * base defence. The death and defence handlers turn each message into a DeathInfo and enqueue it.
 * Update takes the next entry only while no announcement object exists, and each shown prefab
 * destroys itself on its own timer, which frees the slot. serverKill records which robots already
 * had a penalty death shown; it is cleared at Start and when the battle stage begins.
 */
using Google.Protobuf;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

//击杀播报

public class DeathWidget : MonoBehaviour {

    public GameObject death_robot;
    public GameObject death_normal;
    public GameObject death_first;
    public GameObject death_baseDefence;
    private Queue<DeathInfo> m_deathSequence;
    private GameObject curShowing;

    private ClientDataManager m_dataMgr;

    private INotifier notifier;

    /// <summary>
    /// This array is indexed by the dying robot's id, so death ids must stay below 20.
    /// </summary>
    private bool[] serverKill = new bool[20];

    // Use this for initialization
    void Start () {

        notifier = new Notifier(ThreadPool.MainLoop);

        m_dataMgr = ClientDataManager.Instance;
        m_deathSequence = new Queue<DeathInfo>();

        notifier.AddEvent(ProtoDef.CurGameProgressAck, OnGameProgress);
        notifier.AddEvent(ProtoDef.RobotDeathNotify, OnRobotDeathNotify);
        notifier.AddEvent(ProtoDef.BaseDefenceNotify, OnBaseDefenceNotify);
        ResetServerKill();
    }
	
	// Update is called once per frame
	void Update () {

        // curShowing reads as null once the shown object destroys itself, because Unity's equality
        // check treats destroyed objects as null.
        if (curShowing == null && m_deathSequence.Count > 0)
        {
            CreateDeathInfo(m_deathSequence.Dequeue());
        }
    }

    void OnDestroy()
    {
        // Drops the handlers that Start registered.
        notifier.Clear();
    }

    private void CreateDeathInfo(DeathInfo info)
    {
        // Pure-text entries create no object here, so curShowing stays null and the next entry is
        // taken on the following frame.
        if (info.bPureText)
        {

        }
        else
        {
            if (info.robotid_killer == 0)  //无击杀者
            {
                CreateWithNoKiller(info);
            }
            else if (info.isFirstBlood)   //第一滴血
            {
                CreateWithFirstBlood(info);
            }
            else
            {
                CreateWithNormal(info);
            }
        }
    }

    private void CreateWithNormal(DeathInfo info)
    {
        curShowing = GameObject.Instantiate(death_normal,transform,false);
        Death_Robots killInfo = curShowing.GetComponent<Death_Robots>();
        killInfo.Play(info);
    }

    private void CreateWithFirstBlood(DeathInfo info)
    {
        curShowing = GameObject.Instantiate(death_first, transform, false);
        Death_Robots killInfo = curShowing.GetComponent<Death_Robots>();


        // Ids 11 and up are on the blue side, so a red client told that robot 13 died first reads
        // it as our first blood; the blue branch inverts this. For any other team id the object is
        // created but Play is not called.
        if (m_dataMgr.ClientTeamID == TeamIDType.TeamRed)//红
        {
            if (info.robotid_death >= 11)
            {
                killInfo.Play(info, "我方获得第一滴血");
            }
            else
            {
                killInfo.Play(info, "敌方获得第一滴血");
            }
        }

        if (m_dataMgr.ClientTeamID == TeamIDType.TeamBlue)//蓝
        {
            if (info.robotid_death >= 11)
            {
                killInfo.Play(info, "敌方获得第一滴血");
            }
            else
            {
                killInfo.Play(info, "我方获得第一滴血");
            }
        }
    }

    private void CreateWithNoKiller(DeathInfo info)
    {
        if (info.isServerKill)
        {
            // A penalty death is shown only once per robot until ResetServerKill runs; a repeat
            // returns without creating anything.
            if (serverKill[info.robotid_death])
            {
                return;
            }
            else
            {
                serverKill[info.robotid_death] = true;
                curShowing = GameObject.Instantiate(death_robot, transform,false);
                Death_Robot killInfo = curShowing.GetComponent<Death_Robot>();
                killInfo.Play(info);
            }
        }
        else
        {
            curShowing = GameObject.Instantiate(death_robot, transform, false);
            Death_Robot killInfo = curShowing.GetComponent<Death_Robot>();
            killInfo.Play(info);
        }
    }

    private void OnRobotDeathNotify(RecvProtoEvent ev)
    {
        RobotDeathNotify msg = (RobotDeathNotify)ev.proto;
        // Ids 8 and 18 are the two bases, as OnBaseDefenceNotify treats them, and their deaths are
        // not announced here.
        if (msg.robotid_death == 8 || msg.robotid_death == 18)
        {
            return;
        }
        DeathInfo info = new DeathInfo();
        info.robotid_death = msg.robotid_death;
        info.robotid_killer = msg.robotid_killer;
        info.isFirstBlood = msg.bFirstBlood;
        
        if (msg.deathReason == HpChangeType.SERVER_KILL)
        {
            info.isServerKill = true;
        }
        else
        {
            info.isServerKill = false;
        }
        
        m_deathSequence.Enqueue(info);
    }

    //基地哨兵皆可通知
    private void OnBaseDefenceNotify(RecvProtoEvent ev)
    {
        BaseDefenceNotify msg = (BaseDefenceNotify)ev.proto;
        DeathInfo info = new DeathInfo();
        info.bPureText = true;
        string camp = string.Empty;
        // Base id 8 is the red base, and any other id is treated as blue's. Example: a red client
        // with base 8 and defence type 100 builds "我方基地无敌解除" (our base's invincibility lifted) and
        // then passes it to LanguageManager.
        if (msg.baseid == 8)
        {
            if (m_dataMgr.ClientTeamID == TeamIDType.TeamRed)//红
            {
                camp = "我方";
            }
            else
            {
                camp = "敌方";
            }
        }
        else
        {
            if (m_dataMgr.ClientTeamID == TeamIDType.TeamBlue)//蓝
            {
                camp = "我方";
            }
            else
            {
                camp = "敌方";
            }
        }

        string type = string.Empty;
        if (msg.defenceType == 100)
        {
            type = "无敌";
        }
        else
        {
            type = "防御";
        }
        //我方/敌方基地 无敌/防御解除
        string message = camp + "基地" + type + "解除";
        message = LanguageManager.GetString(message);
        info.message = message;
        m_deathSequence.Enqueue(info);
    }

    private void OnGameProgress(RecvProtoEvent ev)
    {
        CurrentProgress msg = (CurrentProgress)ev.proto;
        // Reaching the battle stage clears serverKill, so each robot's next penalty death is shown
        // again.
        if (msg.curProgress == GameProgressType.BATTLE)
        {
            ResetServerKill();
        }
    }

    //for自杀阵亡
    private void ResetServerKill()
    {
        for (int i = 0; i < 20; i++)
        {
            serverKill[i] = false;
        }
    }
}

/// <summary>
/// Carries one announcement from the handlers to CreateDeathInfo. message serves pure-text entries,
/// and the robot ids and flags serve the rest; a killer id of 0 means there was no killer.
/// </summary>
public class DeathInfo
{
    public bool bPureText;
    public string message;

    public byte robotid_death;
    public byte robotid_killer;

    public bool isServerKill;
    public bool isFirstBlood;
}
