/*
 * Fills the match-result texts from m_data.ResultInfo once at Start: a reason label and a winner
 * label. The reason comes from a localized list when gameOverReasonID indexes it, and otherwise
 * from the raw reason bytes. InitRound is a public method that Start does not call. It adds up to
 * seven round markers whose sprites come from result_records. UpdateCircle has an empty body.
 */
using Common;
using Common.Data;
using Proto;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class MiddleData : MonoBehaviour
{
    [TranslateText]
    public UILabel txt_winnerLabel;
    public UILabel txt_baseLabel;


    public Sprite[] roundImgArr;
    public Transform roundArray;

    ClientDataManager m_data;

    public GameObject prefab_rounditem;

    void Start()
    {
        m_data = ClientDataManager.Instance;

        InitWinnerLabel();

        UpdateCircle();
    }

    void InitWinnerLabel()
    {
        byte winner = m_data.ResultInfo.winner;
        int gameOverReasonID = m_data.ResultInfo.gameOverReasonID;
        // IDs from 1 to Count - 1 use the localized list. An ID of 0, a negative ID or an ID that
        // is too large falls back to decoding gameOverReason as UTF-8. For example with a list of
        // 5, ID 4 is looked up and ID 5 uses the bytes.
        if (gameOverReasonID >= 1 && gameOverReasonID < WinReasonStr.winReasonStrList.Count)
        {
            txt_baseLabel.text = LanguageManager.GetString(WinReasonStr.winReasonStrList[gameOverReasonID]);
        }
        else
        {
            string reasonStr = Encoding.UTF8.GetString(m_data.ResultInfo.gameOverReason);
            txt_baseLabel.text = reasonStr;
        }

        // The text depends only on the winner; both branches for a red win and both for a blue win
        // show the same key whatever the client's team. Any other winner value, including a tie,
        // gets the last key.
        if (winner == GameWinType.WINNER_RED && m_data.ClientTeamID == TeamIDType.TeamRed)
        {
            txt_winnerLabel.text = LanguageManager.GetString("红方胜利");
        }
        else if (winner == GameWinType.WINNER_BLUE && m_data.ClientTeamID == TeamIDType.TeamBlue)
        {
            txt_winnerLabel.text = LanguageManager.GetString("蓝方胜利");
        }
        else if (winner == GameWinType.WINNER_RED && m_data.ClientTeamID == TeamIDType.TeamBlue)
        {
            txt_winnerLabel.text = LanguageManager.GetString("红方胜利");
        }
        else if (winner == GameWinType.WINNER_BLUE && m_data.ClientTeamID == TeamIDType.TeamRed)
        {
            txt_winnerLabel.text= LanguageManager.GetString("蓝方胜利");
        }
        else
        {
            txt_winnerLabel.text = LanguageManager.GetString("平局");
        }
    }

    void UpdateCircle()
    {
    }

    public void InitRound()
    {
        // Adds at most seven markers. Each marker first takes its sprite name from roundImgArr[i],
        // so that array needs an entry per drawn round. A uGUI Image sprite is then chosen from
        // the round's result; an unknown result keeps the prefab's default.
        for (int i = 0; i < m_data.result_total_round; i++)
        {
            if (i >= 7)
            {
                return;
            }

            GameObject go = Instantiate(prefab_rounditem, roundArray, false);
            go.GetComponent<UISprite>().spriteName = roundImgArr[i].name;

            if (i < 7)
            {
                Debug.Log(m_data.result_records[i]);
                if (m_data.result_records[i] == GameWinType.WINNER_RED)
                {
                    go.GetComponent<Image>().sprite = SpritesManager.GetSprite_Static("Red_Logo");
                }
                else if (m_data.result_records[i] == GameWinType.WINNER_BLUE)
                {
                    go.GetComponent<Image>().sprite = SpritesManager.GetSprite_Static("Blue_Logo");
                }
                else if (m_data.result_records[i] == GameWinType.Tie)
                {
                    go.GetComponent<Image>().sprite = SpritesManager.GetSprite_Static("game_validate_tie");
                }
            }
        }
    }
}
