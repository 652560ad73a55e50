/*
 * Recomputes the race order of all boats in LevelData every frame and writes it into
 * LevelData.positions, then asks the RankView on the same object to redraw.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(RankView))]
public class RankControl : MonoBehaviour {
    private RankView view;

	void Start () {
        view = GetComponent<RankView>();
	}

	void Update () {
        CheckBoatsRank();
	}

    /// <summary>
    /// check all distances of boats and point names
    /// every frame
    /// </summary>
    void CheckBoatsRank() {
        // check every boats
        for(int bi =0; bi< LevelData.Instance.boats.Length; bi++) {
            int lap = LevelData.Instance.boats[bi].current_lap;
            int way = LevelData.Instance.way.IndexOf(LevelData.Instance.boats[bi].current_waypoint);
            // Waypoint index 0 counts as the end of the lap, so with five waypoints a boat heading
            // to index 0 scores 5 and ranks ahead of a boat heading to index 3 on the same lap.
            if (way == 0) {
                way = LevelData.Instance.way.Count;
            }
            float dist = LevelData.Instance.boats[bi].GetDistance();
              
            // pos starts at the last of four slots and drops by one for each rival this boat is
            // ahead of: a higher lap, else a later waypoint, else a smaller GetDistance value; on
            // a full tie neither boat moves up.
            int pos = 3;
            for (int j = 0; j < LevelData.Instance.boats.Length; j++) {
                if(j == bi) {
                    continue;
                }
                if (lap > LevelData.Instance.boats[j].current_lap) {
                    pos--;
                } else if (lap == LevelData.Instance.boats[j].current_lap) {
                    int enemyway = LevelData.Instance.way.IndexOf(LevelData.Instance.boats[j].current_waypoint);
                    if(enemyway == 0) {
                        enemyway = LevelData.Instance.way.Count;
                    }
                    if (way != enemyway) {
                        if (way > enemyway) {
                            pos--;
                        }
                    } else if (way == enemyway) {
                        float enemydist = LevelData.Instance.boats[j].GetDistance();
                        if (dist < enemydist) {
                            pos--;
                        }
                    }
                }
            }
            // Removing the boat before inserting it keeps each boat in the list only once; the
            // insert index is at most 3, which is valid for the three entries left.
            LevelData.Instance.positions.Remove(LevelData.Instance.boats[bi]);
            LevelData.Instance.positions.Insert(pos, LevelData.Instance.boats[bi]);
        }
        view.RedrawRank();
    }
}
