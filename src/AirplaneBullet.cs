using UnityEngine;

//空中支援瞄準准心上方子彈提示
public class AirplaneBullet : MonoBehaviour
{
	//UI
	public GameObject bullets;
	public UILabel text_bulletNum; //數值text
	public UILabel text_time; //基地字樣上方CD時間
	public UISprite timebar; //基地字樣上方CD條
	private UISprite[] bulletFill; //底下九格子圖片
	//資料
	public int fixNum; //最大子彈數量
	public int curNum; //先設一個測試數值
	public string totalShootTime; //先設一個測試數值
	private float time;
	private ClientDataManager m_data;
	private int attackBullets;
	private int curShootTime;
	private int fixTime;

	void Start ()
	{
		text_bulletNum.text = curNum + "/" + fixNum;
		text_time.text = totalShootTime;
		timebar.fillAmount = 1.0f;
		bulletFill = bullets.GetComponentsInChildren<UISprite> ();
		m_data = ClientDataManager.Instance;
	}

	void Update ()
	{
		UpdateInfoFromServer ();
		UpdateBulletNum ();
		UpdateTextTimeAndTimebar ();
		UpdateBulletInfo ();
	}

	void UpdateInfoFromServer ()
	{
		attackBullets = m_data.airplaneAttackBullets;
		// Capped at 500 before it is used for the slot count and the label.
		if (attackBullets > 500) {
			attackBullets = 500;
		}

		if (m_data.airplaneShootTime != curShootTime) {
			curShootTime = m_data.airplaneShootTime;
		}

		if (m_data.airplaneFixTime != fixTime) {
			fixTime = m_data.airplaneFixTime;
		}
	}

	void UpdateBulletNum ()
	{
		// The ratio is clamped to 0..1, so counts above fixNum fill every slot. If fixNum is 0,
		// the division gives infinity or NaN rather than throwing.
		var valueBullet = Mathf.Clamp01 ((float)attackBullets / (float)fixNum);
		// Truncates toward zero. For example, 9 slots with 250 of 500 gives (int)4.5 = 4 slots.
		var emptySlots = (int)(bulletFill.Length * valueBullet);
		// When no slot is counted, every slot shows as filled, the same as a full gauge.
		if (emptySlots == 0) {
			for (int i = 0; i < bulletFill.Length; i++) {   //fill
				bulletFill [i].spriteName = "bullet_fill";
			}
			return;
		}
		// The first Length-emptySlots slots are drawn filled and the last emptySlots are drawn empty, so the
		// empty slots grow from the end as attackBullets rises.
		for (int i = 0; i < bulletFill.Length - emptySlots; i++) {   //fill
			bulletFill [i].spriteName = "bullet_fill";
		}
		for (int i = bulletFill.Length - emptySlots; i < bulletFill.Length; i++) {   //空
			bulletFill [i].spriteName = "bullet_empty";
		}
	}

	void UpdateTextTimeAndTimebar ()
	{
		//時間條跟數值跑(先以時間為主)
		//先決定 time barj長度
		var nowTimer = fixTime - curShootTime;
		// With no cooldown length, the bar is emptied and the label keeps its last text.
		if (fixTime <= 0) {
			timebar.fillAmount = 0;
			nowTimer = 0;
			return;
		}
		// Shows time remaining. With fixTime 10 and curShootTime 3, the label shows 7 and the bar
		// is 0.7 full.
		var valueTime = Mathf.Clamp01 ((float)nowTimer / (float)fixTime);
		text_time.text = "" + nowTimer; //直接修改Time Bar數值
		timebar.fillAmount = valueTime; //時間條
	}

	void UpdateBulletInfo ()
	{
		//最後寫最大子彈量與子彈量 
		text_bulletNum.text = (fixNum - attackBullets) + "/" + fixNum;
	}



}
