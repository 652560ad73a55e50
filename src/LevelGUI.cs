/*
 * Shows the HUD and menu panels of a race level behind a static instance: lap counter, race timer,
 * countdown, pause menu and result panel. LevelControl, Boat and GameManager push values into it,
 * and its parameterless Pause, Restart, Exit and Sound methods forward to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelGUI : MonoBehaviour
{
    #region Singleton

    private static LevelGUI Singleton = null;

    void Start()
    {
        // Shows lap 1 before any boat has crossed the start line.
        RedrawLaps(1);
    }

    public static LevelGUI Instance
    {
        get
        {
            return Singleton;
        }
    }

    void Awake()
    {
        Singleton = this;
    }

    #endregion

    public Text laps_txt;

    public Text timer_txt;

    public Text countdown_txt;

    public void RedrawTimer(float m, float s, float ms)
    {
        // Minutes and seconds are not padded, e.g. 1:5:43. For ms, the two characters after "0."
        // are shown, e.g. 0.431 gives "43", which relies on LevelControl passing a value below 1
        // with at least two decimals.
        timer_txt.text = string.Empty + m + ":" + s + ":" + ms.ToString().Substring(2, 2);
    }

    public void ShowCountdown(string s)
    {
        countdown_txt.text = s;
    }

    public void HideCountdown()
    {
        countdown_txt.gameObject.SetActive(false);
    }

    public void RedrawLaps(int lap)
    {
        laps_txt.text = "Lap: " + lap + "/" + LevelData.Instance.max_laps;
    }

    public GameObject pause_menu;

    public void ShowPauseMenu()
    {
        pause_menu.SetActive(true);
    }

    /// <summary>
    /// Hiding the menu also resumes a paused game, so a menu button can continue the race. When
    /// GameManager.Pause itself hides the menu, pause is already false, so no second toggle
    /// happens.
    /// </summary>
    public void HidePauseMenu()
    {
        pause_menu.SetActive(false);
        if (GameManager.Instance.pause)
        {
            GameManager.Instance.Pause();
        }
    }

    public void Pause()
    {
        GameManager.Instance.Pause();
    }

    public void Restart()
    {
        GameManager.Instance.RestartLevel();
    }

    public void Exit()
    {
        GameManager.Instance.LoadLevel("levels_menu");
    }

    public void Sound()
    {
        GameManager.Instance.SwitchSound();
    }

    public GameObject win_panel;

    public Text lvl_nmbr_txt;
    public Text rank_txt;
    public Text revenue_txt;

    public void ShowWinPanel()
    {
        // level_number is zero-based, so level 0 shows as "Level: 1"; revenue is the value already
        // divided by rank in BoatArrive.
        lvl_nmbr_txt.text = "Level: " + (LevelData.Instance.level_number + 1);
        rank_txt.text = "Rank: " + LevelData.Instance.player_rank;
        revenue_txt.text = "Revenue: " + LevelData.Instance.revenue;
        win_panel.SetActive(true);
    }
    
}
