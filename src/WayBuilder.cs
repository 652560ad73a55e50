/*
 * Lays out the course buoys. BuildWay places copies of baken_pref along the left edge (points[0])
 * and the right edge (points[1]) of each stretch between consecutive checkpoints in way. It then
 * covers the stretch that closes the loop from the last checkpoint back to the first. All buoys go
 * under one new object named lap, and OnDrawGizmos shows the open stretches as yellow lines in the
 * editor.
 */
using System.Collections.Generic;
using UnityEngine;

public class WayBuilder : MonoBehaviour {
    public GameObject baken_pref;
    public List<CheckPoint> way = new List<CheckPoint>();
    public float baken_distant = 3f;
    private GameObject baken_container;

    void Start () {
		
	}
	
	public void BuildWay () {
        // Any earlier lap object is destroyed first, so a rebuild replaces the buoys instead of
        // stacking a second set.
        DestroyImmediate(GameObject.Find("lap"));
        baken_container = new GameObject();
        baken_container.name = "lap";
        int n_of_bakens = 0;

        // lines between
        for (int p = 1; p < way.Count; p++) {
            // left
            n_of_bakens = Mathf.RoundToInt(Vector3.Distance(way[p - 1].points[0].position, way[p].points[0].position)/baken_distant);
            for (int x = 0; x < n_of_bakens; x++) {
                // Buoys sit at t = x / n for x from 0 to n-1, so a stretch's end point gets none
                // and the next stretch's start covers it. For a 10-unit stretch with spacing 3, n
                // = round(3.33) = 3 and the buoys land at 0, 3.33 and 6.67 units. A stretch
                // shorter than half the spacing rounds to zero and gets no buoys.
                Vector3 newPos = Vector3.Lerp(way[p - 1].points[0].position, way[p].points[0].position, (1f / n_of_bakens) * x);
                GameObject baken = Instantiate(baken_pref);
                baken.transform.parent = baken_container.transform;
                baken.transform.position = newPos;
            }
            // right
            n_of_bakens = Mathf.RoundToInt(Vector3.Distance(way[p - 1].points[1].position, way[p].points[1].position) / baken_distant);
            for (int x = 0; x < n_of_bakens; x++) {
                Vector3 newPos = Vector3.Lerp(way[p - 1].points[1].position, way[p].points[1].position, (1f / n_of_bakens) * x);
                GameObject baken = Instantiate(baken_pref);
                baken.transform.parent = baken_container.transform;
                baken.transform.position = newPos;
            }
            
        }
        // last one 
        n_of_bakens = Mathf.RoundToInt(Vector3.Distance(way[0].points[0].position, way[way.Count - 1].points[0].position) / baken_distant);
        for (int x = 0; x < n_of_bakens; x++) {
            Vector3 newPos = Vector3.Lerp(way[way.Count - 1].points[0].position, way[0].points[0].position, (1f / n_of_bakens) * x);
            GameObject baken = Instantiate(baken_pref);
            baken.transform.parent = baken_container.transform;
            baken.transform.position = newPos;
        }
        n_of_bakens = Mathf.RoundToInt(Vector3.Distance(way[0].points[1].position, way[way.Count - 1].points[1].position) / baken_distant);
        for (int x = 0; x < n_of_bakens; x++) {
            Vector3 newPos = Vector3.Lerp(way[way.Count - 1].points[1].position, way[0].points[1].position, (1f / n_of_bakens) * x);
            GameObject baken = Instantiate(baken_pref);
            baken.transform.parent = baken_container.transform;
            baken.transform.position = newPos;
        }
    }

    void OnDrawGizmos() {
        if (way.Count > 1) {
            for (int p = 1; p < way.Count; p++) {
                Gizmos.color = Color.yellow;
                Gizmos.DrawLine(way[p - 1].points[0].position, way[p].points[0].position);
                Gizmos.DrawLine(way[p - 1].points[1].position, way[p].points[1].position);
            }
        }
    }
}
