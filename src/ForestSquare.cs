/*
 * Fills a four-cornered area with tree instances parented to this object. BuildForest clears
 * earlier trees before placing new ones, and the area is given by four corner transforms in
 * points, with points[0] shared by the two edges used for spacing.
 */
using UnityEngine;

public class ForestSquare : MonoBehaviour {

    public GameObject tree_pref;

    public Transform[] points;

	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Places one tree about every 10 units along the edges points[0]→points[1] and
	/// points[0]→points[3], e.g. edges 50 and 30 long give a 5×3 grid, and an edge shorter than 5
	/// gives no trees. Each tree's offset from points[0] is the sum of the two edge offsets scaled
	/// by a random 0.8 to 1, with a random yaw, so points[2] plays no part in placement.
	/// </summary>
	public void BuildForest()
    {
        RemoveForest();

        int k1 = Mathf.RoundToInt(Vector3.Distance(points[0].position, points[1].position) / 10);
        int k2 = Mathf.RoundToInt(Vector3.Distance(points[0].position, points[3].position) / 10);

        for (int i = 0; i < k1; i++)
        {
            for (int j = 0; j < k2; j++)
            {
                Vector3 p4 = Vector3.Lerp(points[0].position, points[1].position, (1.0f / k1) * i);

                Vector3 p5 = Vector3.Lerp(points[0].position, points[3].position, (1.0f / k2) * j);
                Vector3 pp = (p4 - points[0].position) + p5;

                GameObject tree = Instantiate(tree_pref);
                tree.transform.parent = transform;
                tree.transform.localEulerAngles = new Vector3(0, Random.Range(0, 360), 0);
                tree.transform.position = points[0].position + (pp - points[0].position) * Random.Range(0.8f, 1f);
            }
        }
    }

    /// <summary>
    /// Keeps children named p1, p2, p3 or p4 and destroys every other child. It walks from the last
    /// child down, so removals do not shift indices still to be visited; DestroyImmediate lets this
    /// run outside play mode too.
    /// </summary>
    public void RemoveForest()
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            if (transform.GetChild(i).name == "p1" || transform.GetChild(i).name == "p2" || transform.GetChild(i).name == "p3" || transform.GetChild(i).name == "p4")
            {
                continue;
            }
            DestroyImmediate(transform.GetChild(i).gameObject);
            
        }
    }

    /// <summary>
    /// Draws a closed outline through all points. points[3] gets its sphere separately because the
    /// loop only marks points up to the second-to-last.
    /// </summary>
    void OnDrawGizmos()
    {
        if (points.Length > 1)
        {
            for (int i = 1; i < points.Length; i++)
            {
                Gizmos.color = Color.yellow;
                Gizmos.DrawLine(points[i - 1].position, points[i].position);
                Gizmos.DrawSphere(points[i - 1].position, 1);
            }
            Gizmos.DrawLine(points[0].position, points[points.Length - 1].position);
            Gizmos.DrawSphere(points[3].position, 1);
        }

    }
}
