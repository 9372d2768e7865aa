/*
 * Shows the red and blue scores, the current round label and a row of round markers. Update polls
 * ClientDataManager every frame and keeps the last shown values, so a label is rewritten only when
 * its value differs. The marker row is rebuilt through ChangeRound when the round, the total or
 * any of the first seven round records changes. While progress is BATTLE_VALIDATE polling is
 * skipped. A CurGameProgressAck reporting BATTLE_VALIDATE resets the view to three empty markers,
 * round 1 and zero scores.
 */
using System.Collections.Generic;
using Common;
using Proto;
using UnityEngine;
using UnityEngine.UI;

public class DisplayRound : MonoBehaviour
{
    public GameObject prefab_rounditem;
    public Transform roundArray;

    public UILabel redScoreText;
    public UILabel blueScoreText;
    public UILabel curRoundText;
    int redScore;
    int blueScore;
    int currentRound;
    int totalRound;

    /// <summary>
    /// Holds a copy of the first seven entries of m_data.records, the most rounds this view tracks;
    /// Update compares it with the source to detect a new round result.
    /// </summary>
    int[] record_data = new int[7];

    INotifier notifier;
    ClientDataManager m_data;

    void Start()
    {
        notifier = new Notifier(ThreadPool.MainLoop);
        m_data = ClientDataManager.Instance;

        notifier.AddEvent(ProtoDef.CurGameProgressAck, OnGameStatusChange);


        InitRound();
    }

    void OnDestroy()
    {
        notifier.Clear();
    }

    void Update()
    {
        // Freezing here keeps the reset values written by OnGameStatusChange on screen until the
        // phase changes.
        if (m_data.GameProgressStatus == GameProgressType.BATTLE_VALIDATE)
        {
            return;
        }

        bool changeround = false;
        if (redScore != m_data.ScoreRed)
        {
            redScore = m_data.ScoreRed;
            redScoreText.text = string.Format("{0}", redScore);
        }
        if (blueScore != m_data.ScoreBlue)
        {
            blueScore = m_data.ScoreBlue;
            blueScoreText.text = string.Format("{0}", blueScore);
        }
        if (currentRound != m_data.currentRound)
        {
            changeround = true;
            currentRound = m_data.currentRound;


            // Picks the ordinal suffix, for example 1 gives "1st", 2 "2nd", 3 "3rd", and any other
            // value "th", so 11 gives "11th" and 0 gives "0th".
            if (currentRound == 1)
            {
                curRoundText.text = string.Format("{0}st", currentRound);
            }
            else if (currentRound == 2)
            {
                curRoundText.text = string.Format("{0}nd", currentRound);
            }
            else if (currentRound == 3)
            {
                curRoundText.text = string.Format("{0}rd", currentRound);
            }
            else
            {
                curRoundText.text = string.Format("{0}th", currentRound);
            }


        }
        if (totalRound != m_data.totalRound)
        {
            changeround = true;
            totalRound = m_data.totalRound;
        }


        // Reads indices 0 to 6 of m_data.records, so that array needs at least seven entries.
        for (int i = 0; i < 7; i++)
        {
            if (record_data[i] != m_data.records[i])
            {
                changeround = true;

                break;
            }
        }
        if (changeround)
        {
            // The copy happens before ChangeRound because ChangeRound draws the markers from
            // record_data, not from m_data.records.
            for (int i = 0; i < 7; i++)
            {
                record_data[i] = m_data.records[i];
            }
            ChangeRound();

        }

    }

    /// <summary>
    ///  start the new match
    ///   reset the scores, the current rounds
    ///   setup the total rounds
    /// </summary>
    /// <param name="ev"></param>
    void OnGameStatusChange(RecvProtoEvent ev)
    {
        var msg = (CurrentProgress)ev.proto;
        // Only the validate phase resets; after this, Update picks up any differing values from
        // m_data once the phase leaves BATTLE_VALIDATE.
        if (msg.curProgress == GameProgressType.BATTLE_VALIDATE)
        {
            InitRound();

            // reset
            currentRound = 1;
            curRoundText.text = string.Format("1st");
            redScore = 0;
            redScoreText.text = string.Format("0");
            blueScore = 0;
            blueScoreText.text = string.Format("0");
        }
    }

    /// <summary>
    /// Rebuilds the row with a fixed three markers, the first shown as in battle. The children are
    /// first gathered into a list so that destroying them does not change roundArray while it is
    /// being enumerated.
    /// </summary>
    public void InitRound()
    {
        totalRound = 3;

        List<Transform> l = new List<Transform>();
        foreach (Transform t in roundArray)
        {
            l.Add(t);
        }

        for (int i = 0; i < l.Count; i++)
        {
            Destroy(l[i].gameObject);
        }

        for (int i = 0; i < totalRound; i++)
        {
            GameObject go = Instantiate(prefab_rounditem, roundArray, false);

            if (i == 0)
            {
                go.GetComponent<UISprite>().spriteName = "game_battling";
            }
        }
    }

    public void ChangeRound()
    {
        List<Transform> l = new List<Transform>();
        foreach (Transform t in roundArray)
        {
            l.Add(t);
        }

        for (int i = 0; i < l.Count; i++)
        {
            Destroy(l[i].gameObject);
        }

        // Draws one marker per round from m_data.totalRound, stopping after seven because
        // record_data holds only seven results; for example a total of 9 draws 7 markers.
        for (int i = 0; i < m_data.totalRound; i++)
        {
            if (i >= 7)
            {
                return;
            }

            GameObject go = Instantiate(prefab_rounditem, roundArray, false);

            if (i < 7)
            {
                // A record that matches none of the three win types keeps the prefab's default
                // sprite, which marks a round not yet played.
                if (record_data[i] == GameWinType.WINNER_RED)
                {
                    go.GetComponent<UISprite>().spriteName = "victory_red";
                }
                else if (record_data[i] == GameWinType.WINNER_BLUE)
                {
                    go.GetComponent<UISprite>().spriteName = "victory_blue";
                }
                else if (record_data[i] == GameWinType.Tie)
                {
                    go.GetComponent<UISprite>().spriteName = "victory_tie";
                }
            }



            // The current round's marker overrides any result sprite. For example currentRound 2
            // marks index 1; a currentRound of 0 marks no marker.
            if (i == m_data.currentRound - 1)
            {
                go.GetComponent<UISprite>().spriteName = "game_battling";
            }
        }
    }
}
