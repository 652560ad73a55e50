/*
 * A trigger that puts any boat entering it back on the track between checkpoints.
 */
using UnityEngine;

public class Borders : MonoBehaviour {

	void Start () {
		
	}

    void OnTriggerEnter(Collider _coll)
    {
        if (_coll.CompareTag("Boat"))
        {
            _coll.GetComponent<Boat>().ReturnToTrack();
        }
    }
}
