/*
 * A gate between two points: entering its trigger reports this checkpoint to the boat's
 * NextCheckPoint, and the editor draws the gate as a yellow line with spheres at both ends.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {

    public Transform[] points;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(points[0].position, points[1].position);
        Gizmos.DrawSphere(points[0].position, 0.3f);
        Gizmos.DrawSphere(points[1].position, 0.3f);
    }

    void OnTriggerEnter(Collider _coll)
    {
        if (_coll.CompareTag("Boat"))
        {
            _coll.GetComponent<Boat>().NextCheckPoint(this);
        }
    }
}
