/*
 * Holds the settings and live state of one race level behind a static instance: the checkpoints in
 * course order, the boats, lap count, state, race start time, rank and revenue. Awake spawns the
 * selected boat prefab at spawn_point, stores it in boats[0] with GameManager's stats for that
 * boat, and copies boats into positions. Start reads this level's revenue and starts its music
 * track.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelData : MonoBehaviour {

    #region Singleton

    private static LevelData Singleton = null;

    public int level_number;

    /// <summary>
    /// Slot 0 is overwritten with the spawned player boat in Awake, so the array needs at least one
    /// entry. Its length is the count of arrivals at which LevelControl ends a race the player has
    /// not finished.
    /// </summary>
    public Boat[] boats;

    public enum BoatsColors
    {
        Red,
        Blue,
        Green,
        Yellow
    }

    public enum LevelState
    {
        Start,
        Game,
        End
    }

    /// <summary>
    /// Start during the countdown, Game while racing and End after the finish; Boat and
    /// LevelControl act on it.
    /// </summary>
    public LevelState state;
    [HideInInspector]
    public float from_timer;

    public string level_music = "cool";

    public enum LevelType
    {
        Classic,
        VersusTimer
    }

    public LevelType level_type;

    public Transform spawn_point;
    [HideInInspector]
    public int revenue;

    void Start()
    {
        revenue = GameManager.Instance.levels_revenues[level_number];
        MusicManager.Instance.PlayTrack(level_music);
    }

    public static LevelData Instance
    {
        get
        {
            return Singleton;
        }
    }

    void Awake()
    {
        Singleton = this;

        // Needs GameManager.Instance to exist already when this Awake runs.
        GameObject player = Instantiate(boats_prefs[GameManager.Instance.selected_boat], spawn_point.position, spawn_point.rotation);

        boats[0] = player.GetComponent<Boat>();
        boats[0].max_speed = GameManager.Instance.boats_speeds[GameManager.Instance.selected_boat];
        boats[0].accelerate = GameManager.Instance.boats_accelerates[GameManager.Instance.selected_boat];
        boats[0].rot_speed = GameManager.Instance.boats_handlings[GameManager.Instance.selected_boat];

        for (int i = 0; i < boats.Length; i++)
        {
            positions.Add(boats[i]);
        }
    }

    #endregion

    /// <summary>
    /// Checkpoints in race order; way[0] is the line whose crossings count laps.
    /// </summary>
    public List<CheckPoint> way = new List<CheckPoint>();

    [HideInInspector]
    public List<Boat> positions = new List<Boat>();

    public int max_laps = 3;

    public List<Boat> arrived_boats = new List<Boat>();

    public GameObject[] boats_prefs = new GameObject[0];

    public int player_rank = 1;
}
