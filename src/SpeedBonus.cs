/*
 * Gives a touching boat a speed boost, then hides the pickup and turns off its collider; once
 * three seconds pass, Update brings everything back.
 */
using UnityEngine;

public class SpeedBonus : MonoBehaviour {

	float timer;
	bool active = true;
	public GameObject map_indicator;
	public GameObject arrow;
	public GameObject particles;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!active)
		if(Time.time > timer) 
		{
			active = true;
			GetComponent<BoxCollider>().enabled = true;
			map_indicator.SetActive(true);
			arrow.SetActive(true);
			particles.SetActive(true);
		}
	}

	void OnTriggerEnter(Collider _coll)
	{
		if(_coll.CompareTag("Boat")) 
		{
			_coll.GetComponent<Boat>().TakeSpeedBonus();
			active = false;
			// A pickup at time 10 makes Update restore it once the time passes 13.
			timer = Time.time + 3f;
			// Turning off the collider stops further triggers while hidden.
			GetComponent<BoxCollider>().enabled = false;
			map_indicator.SetActive(false);
			arrow.SetActive(false);
			particles.SetActive(false);
		}
	}
}
