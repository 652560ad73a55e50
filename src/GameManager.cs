/*
 * Holds game-wide state that persists across scene loads: pause, the sound switch, money, boat and
 * level tables, saving and loading through PlayerPrefs, and a banner ad. Awake publishes the
 * instance and marks it DontDestroyOnLoad, and Start loads saved progress and requests the banner.
 * Pause freezes time and toggles the level's pause menu, and LoadLevel and RestartLevel clear any
 * pause so the next scene starts at normal time. Wins and purchases are stored as comma-separated
 * True/False strings, and money as an int.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class GameManager : MonoBehaviour {

    #region Singleton

    private static GameManager Singleton = null;

    void Start()
    {
        LoadGame();
        RequestBanner();
    }

    BannerView _bannerView;

    /// <summary>
    /// Creates a standard banner in the top-right corner and starts loading it; ShowAd later shows
    /// this same view.
    /// </summary>
    public void RequestBanner()
    {
        string unit_id = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        _bannerView = new BannerView(unit_id, AdSize.Banner, AdPosition.TopRight);
        AdRequest request = new AdRequest.Builder().Build();
        _bannerView.LoadAd(request);
    }

    [HideInInspector]
    public bool pause;
    

    public void Pause()
    {
        // Pausing is ignored in the two menu scenes, so the LevelGUI calls below only run in level
        // scenes.
        if (SceneManager.GetActiveScene().name == "main_menu" || SceneManager.GetActiveScene().name == "levels_menu")
        {
            return;
        }

        // pause is cleared before HidePauseMenu runs. HidePauseMenu calls back into Pause only
        // while pause is still true, so the two calls do not loop.
        if (pause)
        {
            Time.timeScale = 1;
            pause = false;
            LevelGUI.Instance.HidePauseMenu();
        }
        else
        {
            // With timeScale 0, physics and Time.time stop; Boat and InputManager also check pause
            // directly.
            Time.timeScale = 0;
            pause = true;
            LevelGUI.Instance.ShowPauseMenu();
        }
    }

    public void LoadLevel(string level)
    {
        SceneManager.LoadScene(level);
        // LoadScene takes effect on the next frame, so the pause can still be undone here against
        // the current scene's LevelGUI, restoring timeScale for the new scene.
        if (pause)
        {
            Pause();
        }
    }

    public void RestartLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        if (pause)
        {
            Pause();
        }
    }

    public static GameManager Instance
    {
        get
        {
            return Singleton;
        }
    }

    void Awake()
    {
        Singleton = this;
        DontDestroyOnLoad(gameObject);
    }

    #endregion

    public int money;

    public int selected_boat;

    /// <summary>
    /// Per-boat stat tables indexed by selected_boat; LevelData copies speed, acceleration and
    /// handling from them onto the player's boat.
    /// </summary>
    public int[] boats_speeds;

    public int[] boats_accelerates;

    public int[] boats_handlings;

    /// <summary>
    /// Indexed by LevelData.level_number. levels_revenues holds each level's base prize and
    /// winned_levels marks levels finished in first place.
    /// </summary>
    public int[] levels_revenues;

    public bool[] winned_levels;

    /// <summary>
    /// Only the first boat is owned by default; LoadGame overwrites these entries from saved data.
    /// </summary>
    public bool[] purchased_boats = { true, false, false, false, false, false, false };

    public void SwitchSound()
    {
        // Toggles sound and music together. The click plays only when switching on, because snd is
        // set to true first and FXManager plays nothing while it is false.
        if (snd)
        {
            snd = false;
            MusicManager.Instance.MusicSwitch(false);
        }
        else
        {
            snd = true;
            MusicManager.Instance.MusicSwitch(true);
            FXManager.Instance.PlaySound("click");
        }
    }

    /// <summary>
    /// Read by Boat every frame and before every effect. SaveGame does not store it, so it starts
    /// as true on each launch.
    /// </summary>
    [HideInInspector]
    public bool snd = true;

    public void SaveGame()
    {
        // Every value is followed by a comma, so {true, false} is saved as "True,False,". Split
        // then yields a trailing empty entry, which LoadGame never reads.
        string save_str = string.Empty;
        for (int i = 0; i < winned_levels.Length; i++)
        {
            save_str += winned_levels[i] + ",";
        }
        PlayerPrefs.SetString("levels", save_str);

        save_str = string.Empty;
        for (int i = 0; i < purchased_boats.Length; i++)
        {
            save_str += purchased_boats[i] + ",";
        }
        PlayerPrefs.SetString("boats", save_str);

        PlayerPrefs.SetInt("money", money);
    }

    public void LoadGame()
    {
        string load_string = string.Empty;

        if (PlayerPrefs.HasKey("levels"))
        {
            load_string = PlayerPrefs.GetString("levels");
        }

        // Only as many entries as the current array holds are parsed; a missing key leaves the
        // Inspector defaults in place.
        if (load_string != string.Empty)
        {
            string[] data = load_string.Split(',');

            for (int i = 0; i < winned_levels.Length; i++)
            {
                winned_levels[i] = bool.Parse(data[i]);
            }
        }

        load_string = string.Empty;
        if (PlayerPrefs.HasKey("boats"))
        {
            load_string = PlayerPrefs.GetString("boats");
        }
        if (load_string != string.Empty)
        {
            string[] data = load_string.Split(',');

            for (int i = 0; i < purchased_boats.Length; i++)
            {
                purchased_boats[i] = bool.Parse(data[i]);
            }
            

        }

        if (PlayerPrefs.HasKey("money"))
        {
            money = PlayerPrefs.GetInt("money");
        }
    }

    public void ShowAd()
    {
        _bannerView.Show();
    }
}
