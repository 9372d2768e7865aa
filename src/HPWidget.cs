/*
 * Hides the HP widget while the local robot type is unmanned or none and shows it for any other
 * type. The type is checked at Start and again whenever it changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPWidget : MonoBehaviour {

    public GameObject hpWidght;
    ClientDataManager m_data;
    int robotType;

    // Use this for initialization
    void Start () {

        m_data = ClientDataManager.Instance;
        robotType = m_data.rdata.robotType;

        if (robotType== RobotType.RobotUnmanned || robotType == RobotType.None)
        {
            hpWidght.SetActive(false);
        }
        else
        {
            hpWidght.SetActive(true);
        }
    }
	
	// Update is called once per frame
	void Update () {

        // robotType caches the last type seen, so SetActive is called only on a change and not on
        // every frame.
        if (robotType != m_data.rdata.robotType)
        {
            robotType = m_data.rdata.robotType;
            if (robotType == RobotType.RobotUnmanned || robotType == RobotType.None)
            {
                hpWidght.SetActive(false);
            }
            else
            {
                hpWidght.SetActive(true);
            }
           
        }
    }
}
