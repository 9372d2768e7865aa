/*
 * Shows the combined count of both projectile kinds, bulletSum plus golfSum, and rewrites the
 * label only when that total changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShootNum : MonoBehaviour {
    public Text shootNumLabel;

    int shoot_num_count;
    ClientDataManager m_data;
    // Use this for initialization
    void Start () {
        m_data = ClientDataManager.Instance;
        // Because the cache starts at 0, the label keeps its prefab text until the total first
        // differs from 0.
        shoot_num_count = 0;
    }
	
	// Update is called once per frame
	void Update () {
        int allBullets = m_data.rdata.bulletSum + m_data.rdata.golfSum;
        if (shoot_num_count != allBullets)
        {
            shoot_num_count = allBullets;
            shootNumLabel.text = string.Empty + shoot_num_count;
        }
    }
}
