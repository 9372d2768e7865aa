/*
 * Fills an image with the robot's cached power out of a maximum of 60, redrawing only when the
 * value changes; for example, 45 gives a fill of 0.75. Starting the cache at 0.1 makes the first
 * frame draw for most values.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyWidget : MonoBehaviour {
    private float m_energy;
    private ClientDataManager m_data;

    public Image imgslider;

    private const float MaxEnergy = 60;

    // Use this for initialization
    void Start () {
        m_energy = 0.1f;
        m_data = ClientDataManager.Instance;
    }
	
	// Update is called once per frame
	void Update () {
		if (m_energy != m_data.rdata.cachePower)
        {
            m_energy = m_data.rdata.cachePower;
            imgslider.fillAmount = m_energy / MaxEnergy;
        }
    }
}
