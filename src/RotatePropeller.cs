/*
 * Spins the object about its local Z axis every frame.
 */
using UnityEngine;

public class RotatePropeller : MonoBehaviour {

	private Transform tr;
	public int dir = 1;

	// Use this for initialization
	void Start () {
		tr = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 500 degrees per second times dir, so dir = -1 reverses the spin.
		tr.localEulerAngles = new Vector3(tr.localEulerAngles.x, tr.localEulerAngles.y, tr.localEulerAngles.z + Time.deltaTime*500*dir);
	}
}
