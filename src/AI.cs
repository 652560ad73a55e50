/*
 * Drives a rival boat round the course: while the race runs it steers the boat towards the middle
 * of the boat's current waypoint. Boat turns it off when the boat finishes.
 */
using UnityEngine;

[RequireComponent(typeof(Boat))]
public class AI : MonoBehaviour
{
    Boat boat;
    Transform tr;

    // The waypoint counts as straight ahead within this share of a right angle.
    public float straight = 0.1f;

    void Start()
    {
        boat = GetComponent<Boat>();
        tr = transform;
    }

    void Update()
    {
        if (LevelData.Instance.state != LevelData.LevelState.Game)
        {
            return;
        }

        CheckPoint target = boat.current_waypoint;
        Vector3 to_target = (target.points[0].position + target.points[1].position) / 2 - tr.position;
        to_target.y = 0;
        float side = Vector3.Dot(to_target.normalized, tr.right);
        bool behind = Vector3.Dot(to_target, tr.forward) < 0;

        if (side > straight || (behind && side >= 0))
        {
            boat.MoveRight();
        }
        else if (side < -straight || behind)
        {
            boat.MoveLeft();
        }
        else
        {
            boat.UnLeft();
            boat.UnRight();
        }
    }
}
