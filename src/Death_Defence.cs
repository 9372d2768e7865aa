using UnityEngine;

/// <summary>
/// Self-destructs once the accumulated frame time exceeds showTime.
/// </summary>
public class Death_Defence : MonoBehaviour {

    public float showTime;
    private float time;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        time += Time.deltaTime;
        if (time > showTime)
        {
            Destroy(this.gameObject);
        }
	}
}
