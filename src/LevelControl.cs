/*
 * Runs one race: a three-second countdown from Start, then the running race clock, then the
 * finish. Update moves LevelData.state from Start to Game when the countdown ends and redraws the
 * timer through LevelGUI while the race is on. BoatArrive ranks finishing boats, pays the player
 * and ends the level. Awake also spawns the manager prefab when no GameManager exists yet.
 */
using UnityEngine;

public class LevelControl : MonoBehaviour {
    #region Singleton

    private static LevelControl Singleton = null;
    
    void Start()
    {
        // Countdown end time; Update shows the ceiling of the remaining time, so 3, 2 and 1 each
        // show for about a second.
        start_timer = Time.time + 3;
    }

    public static LevelControl Instance
    {
        get
        {
            return Singleton;
        }
    }

    void Awake()
    {
        Singleton = this;

        // Instantiate runs the prefab's Awake at once, so GameManager.Instance is set by the time
        // this Awake returns.
        if (GameManager.Instance == null)
        {
            Instantiate(manager_pref);
        }
    }

    #endregion

    float milisec, sec, min;

    float start_timer;

    public GameObject manager_pref;

    // Update is called once per frame
    void Update()
    {
        if (LevelData.Instance.state == LevelData.LevelState.Start)
        {
            if (Time.time > start_timer)
            {
                // from_timer marks the start of the race, and the race clock counts from it.
                ChangeGameState(LevelData.LevelState.Game);
                LevelData.Instance.from_timer = Time.time;

                LevelGUI.Instance.HideCountdown();
            }
            LevelGUI.Instance.ShowCountdown(string.Empty + Mathf.Ceil(start_timer - Time.time));
        }

        if (LevelData.Instance.state == LevelData.LevelState.Game)
        {
            // Elapsed seconds split for display, e.g. t = 75.436 gives min 1, sec 15 and milisec
            // 0.431.
            float t = Time.time - LevelData.Instance.from_timer;
            min = Mathf.Floor(t / 60);
            sec = Mathf.Floor(t % 60);
            // whole hundredths plus a thousandth, so that ms.ToString() always has two digits after "0."
            milisec = Mathf.Floor(t % 1 * 100) / 100 + 0.001f;
            LevelGUI.Instance.RedrawTimer(min, sec, milisec);
        }

        // Escape toggles pause in any race state.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameManager.Instance.Pause();
        }
    }

    /// <summary>
    /// The order of arrived_boats gives the rank. For the player, the level revenue is divided by
    /// the rank with integer division, e.g. 100 at rank 3 becomes 33, then added to money and
    /// saved, and first place also marks the level won. The level ends as soon as the player
    /// arrives, or once every boat in LevelData.boats has arrived.
    /// </summary>
    public void BoatArrive(Boat _boat)
    {
        LevelData.Instance.arrived_boats.Add(_boat);
        if (_boat.is_player)
        {
            LevelData.Instance.player_rank = LevelData.Instance.arrived_boats.IndexOf(_boat) + 1;
            LevelData.Instance.revenue /= LevelData.Instance.player_rank;
            GameManager.Instance.money += LevelData.Instance.revenue;
            if (LevelData.Instance.player_rank == 1)
            {
                GameManager.Instance.winned_levels[LevelData.Instance.level_number] = true;
            }
            GameManager.Instance.SaveGame();
            LevelEnd();
        }
        else
        {
            if (LevelData.Instance.arrived_boats.Count == LevelData.Instance.boats.Length)
            {
                LevelEnd();
            }
        }

    }

    void LevelEnd()
    {
        ChangeGameState(LevelData.LevelState.End);
        LevelGUI.Instance.ShowWinPanel();
    }

    void ChangeGameState(LevelData.LevelState _state)
    {
        LevelData.Instance.state = _state;
    }
}
