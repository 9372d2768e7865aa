/*
 * Keeps at most one airplane UI prefab instantiated under this object, chosen by the airplane
 * status. OnStatusNotify copies AirplaneStatusNotify fields for this client's robot into
 * ClientDataManager. Update compares that shared status with a cached copy and swaps the prefab
 * when it changes. While the robot is not a plane or has not joined, Update resets the status to 0
 * and destroys the prefab every frame.
 */
using UnityEngine;

//空軍無人機UI
public class AirplaneWidget : MonoBehaviour
{
	private ClientDataManager m_data;

	private int robotType;
	private int airplaneStatus;
	private GameObject curPlane;
	public GameObject prefabAirplaneEnergy;	//prefab for normal mode
	public GameObject prefabAirplaneFill;	//prefab for fill
	public GameObject prefabAirplaneAttack;	//prefab for attack


	private bool bShow;
	private bool bInit;

	private INotifier notifier;

	void Start ()
	{
		notifier = new Notifier (ThreadPool.MainLoop);

		m_data = ClientDataManager.Instance;
		robotType = m_data.rdata.robotType;
		airplaneStatus = m_data.airplaneStatus;

		if(robotType == RobotType.ROBOT_TYPE_PLANE && m_data.rdata.robotStatus.joinState)
		{
			SetStatus(airplaneStatus);
		}

		// The handler is registered after the first SetStatus, so the first prefab comes from the
		// status already stored in ClientDataManager.
		notifier.AddEvent (ProtoDef.AirplaneStatusInfo,OnStatusNotify);
	}

	private void OnStatusNotify (RecvProtoEvent ev)
	{
		var proto = (AirplaneStatusNotify)ev.proto;
		// Notifies for other robots are ignored; only a matching robotID updates the shared values
		// that AirplaneBullet and AirplaneEnery read.
		if (m_data.rdata.robotID == proto.robotid) {
			m_data.airplaneStatus = proto.curStatus;
			m_data.airplaneEnery = proto.curEnery;
			m_data.airplaneAttackBullets = proto.curAttackBullets;
			m_data.airplaneShootTime = proto.curShoorTime;
			m_data.airplaneFixTime = proto.fixShootTime;
		}
	}

	void Update ()
	{
		UpdateRobotType ();
		if (robotType == RobotType.ROBOT_TYPE_PLANE && m_data.rdata.robotStatus.joinState) {
			UpdateAirplaneStatus ();
		}
		else {
			ClearAirplaneData ();
			ClearWidget ();
		}
	}

	void OnDestroy ()
	{
		if (notifier != null) {
			notifier.Clear ();
		}
	}

	void UpdateRobotType ()
	{
		if (robotType != m_data.rdata.robotType) {
			robotType = m_data.rdata.robotType;
		}
	}

	void ClearAirplaneData ()
	{
		m_data.airplaneStatus = 0;	//刪除機體之後回復status
		// The cached copy is reset too, so when the plane rejoins any nonzero status differs from
		// 0 and UpdateAirplaneStatus rebuilds the prefab.
		airplaneStatus = 0;
	}

	void UpdateAirplaneStatus ()
	{
		if (airplaneStatus != m_data.airplaneStatus) {//update the status
			airplaneStatus = m_data.airplaneStatus;
			SetStatus(airplaneStatus);
		}
	}

	void ClearWidget ()
	{
		if (curPlane != null) {
			Destroy (curPlane);
			curPlane = null;
		}
	}

	void SetStatus(int status)
	{
		ClearWidget ();
		GameObject prefab;
		// Statuses 1 and 4 both use the energy prefab, and any other value leaves no prefab shown.
		switch (status) {
		case 1:
			prefab = prefabAirplaneEnergy;
			break;
		case 2:
			prefab = prefabAirplaneFill;
			break;
		case 3:
			prefab = prefabAirplaneAttack;
			break;
		case 4:
			prefab = prefabAirplaneEnergy;
			break;
		default:
			prefab = null;
			break;
		}
		if (prefab != null) {
			curPlane = Instantiate (prefab, transform);
		}
	}
}
