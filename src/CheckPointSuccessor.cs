/*
 * An extra trigger that reports its parent's CheckPoint to an entering boat, so entering it counts
 * as crossing that checkpoint.
 */
using UnityEngine;

public class CheckPointSuccessor : MonoBehaviour {

	void Start () {
		
	}

    void OnTriggerEnter(Collider _coll)
    {
        if (_coll.CompareTag("Boat"))
        {
            _coll.GetComponent<Boat>().NextCheckPoint(transform.parent.GetComponent<CheckPoint>());
        }
    }
}
