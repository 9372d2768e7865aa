/*
 * Shows the airplane's energy as "current/max" text and a fill bar, re-reading the energy value
 * from ClientDataManager every frame.
 */
using UnityEngine;

/*
*空軍無人機轟炸_顯示電量百分比
*/
public class AirplaneEnery : MonoBehaviour
{
	private ClientDataManager m_data;

	public UILabel textEnery;
	public UISprite airplaneHp;
	public string fixEnery;
	public string curEnery;
    void Start()
    {
		textEnery.text = curEnery + "/" + fixEnery;
		airplaneHp.fillAmount = float.Parse(curEnery) / 100;

		m_data = ClientDataManager.Instance;
    }

    void Update()
    {
		UpdateInfo ();
		UpdateHP ();
    }

	void UpdateInfo()
	{
		curEnery = m_data.airplaneEnery.ToString ();
	}

	void UpdateHP()
	{
		textEnery.text = curEnery + "/" + fixEnery;
		// The bar treats energy as a percentage; e.g. airplaneEnery 45 becomes "45", and
		// fillAmount becomes 0.45.
		airplaneHp.fillAmount = float.Parse (curEnery) / 100;
	}
}
