using UnityEngine;

/// <summary>
/// The result screen: MiddleData (winner and reason) and ValidatePanel (scores and robot rows) on
/// the MainCanvas, until Release destroys them.
/// </summary>
public class ResultSequence
{
    private GameObject m_middleData;
    private GameObject m_validatePanel;

    public ResultSequence()
    {
        Transform canvas = Object.FindObjectOfType<MainCanvas>().transform;
        m_middleData = Object.Instantiate(Resources.Load<GameObject>("UI/MiddleData"), canvas, false);
        m_validatePanel = Object.Instantiate(Resources.Load<GameObject>("UI/ValidatePanel"), canvas, false);
    }

    public void Release()
    {
        Object.Destroy(m_middleData);
        Object.Destroy(m_validatePanel);
    }
}
