// The start's scenes: the prefabs and what the scene files would hold, put together in code and
// wired to the game's own classes as the inspector and the buttons' OnClick would. The values are
// inspector values a level designer would set.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds every scene in code: Start makes the shared prefabs and registers one builder per scene
/// name with Engine, and a later SceneManager.LoadScene runs that builder at the end of a frame.
/// Builders only make objects and set fields; the behaviours get Awake and OnEnable after the
/// builder returns.
/// </summary>
public static class Scenes
{
    // The course: a closed rectangle of centre line 2L by 2H, W to each side of it.
    const float L = 40, H = 20, W = 8;

    /// <summary>
    /// Made once per Start and shared by every scene build; as prefabs they get no messages and are
    /// not in the scene.
    /// </summary>
    static GameObject manager_pref, buoy_pref, tree_pref;
    static GameObject[] boat_prefs;
    /// <summary>
    /// Set once per Start: level scenes get ScreenControls objects when true, a GamepadController
    /// otherwise.
    /// </summary>
    static bool touch;

    /// <summary>
    /// Engine.Reset has to come first, as it clears the objects and registered scenes of any
    /// earlier run. The first Step carries out the main_menu load at its end, where the scene's
    /// behaviours get Awake and OnEnable; the second gives them Start and their first Update.
    /// </summary>
    public static void Start(bool with_touch)
    {
        Engine.Reset();
        touch = with_touch;
        manager_pref = Engine.Prefab("Manager", MakeManager);
        buoy_pref = Engine.Prefab("buoy", go => go.AddComponent<BoxCollider>());
        tree_pref = Engine.Prefab("tree", go => { });
        // Seven boat prefabs, boat1 to boat7, all Red and all marked as the player's boat; here
        // they differ only in name.
        boat_prefs = Enumerable.Range(1, 7).Select(i => Engine.Prefab("boat" + i, go => MakeBoat(go, LevelData.BoatsColors.Red).is_player = true)).ToArray();
        Engine.RegisterScene("main_menu", MainMenuScene);
        Engine.RegisterScene("levels_menu", LevelsMenuScene);
        // Scene names count from 1, level numbers from 0.
        Engine.RegisterScene("level1", () => LevelScene(0));
        Engine.RegisterScene("level2", () => LevelScene(1));
        SceneManager.LoadScene("main_menu");
        Engine.Step();
        Engine.Step();
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the position, and y is always 0.
        go.transform.parent = parent?.transform;
        go.transform.position = new Vector3(x, 0, z);
        return go;
    }

    static Text Label(string name, GameObject parent = null)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static Image Picture(string name)
    {
        return Make(name).AddComponent<Image>();
    }

    static Button Press(string name, Action click, GameObject parent = null)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        // The action goes into onClick as it is; Program's click command calls it.
        button.onClick.Add(click);
        return button;
    }

    static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// The three boat arrays are indexed by boat, 0 to 6: boat1 has speed 7, acceleration 12 and
    /// handling 80, boat7 has 13, 18 and 110. The revenue and won arrays have one entry per level
    /// scene, level1 and level2.
    /// </summary>
    static void MakeManager(GameObject go)
    {
        GameManager manager = go.AddComponent<GameManager>();
        manager.money = 600;
        manager.boats_speeds = new[] { 7, 8, 9, 10, 11, 12, 13 };
        manager.boats_accelerates = new[] { 12, 13, 14, 15, 16, 17, 18 };
        manager.boats_handlings = new[] { 80, 85, 90, 95, 100, 105, 110 };
        manager.levels_revenues = new[] { 1000, 2000 };
        manager.winned_levels = new bool[2];
        go.AddComponent<InputManager>();

        GameObject music = Make("Music", go);
        MusicManager music_manager = music.AddComponent<MusicManager>();
        music_manager.clip_names = new[] { "delay", "cool" };
        // The music clips are 600 seconds long, so a source playing one counts as playing for 600
        // seconds of game time.
        music_manager.clips = new[] { new AudioClip("delay", 600), new AudioClip("cool", 600) };
        music.AddComponent<AudioSource>().volume = 0.4f;

        GameObject fx = Make("FX", go);
        FXManager fx_manager = fx.AddComponent<FXManager>();
        fx_manager.clip_names = new[] { "click" };
        fx_manager.clips = new[] { new AudioClip("click", 0.2f) };
        fx.AddComponent<AudioSource>();
    }

    // Made at the origin facing +z; the caller places it.
    static Boat MakeBoat(GameObject go, LevelData.BoatsColors clr)
    {
        go.tag = "Boat";
        Boat boat = go.AddComponent<Boat>();
        boat.clr = clr;
        // A solid box 1.5 by 1.5 and 1 high, centred on the boat.
        Box(go, 1.5f, 1, 1.5f);
        Rigidbody body = go.AddComponent<Rigidbody>();
        body.drag = 1;
        body.mass = 10;
        go.AddComponent<AudioSource>();
        boat.sounds_names = new List<string> { "hit", "bonus" };
        boat.clips = new List<AudioClip> { new AudioClip("hit", 0.5f), new AudioClip("bonus", 0.5f) };
        boat.engine = Make("engine", go).AddComponent<AudioSource>();
        // Built at the origin, so these world positions are also offsets: the four corners of a 1
        // by 2 rectangle with its front at +z.
        boat.outer_points = new[] { Make("front_left", go, -0.5f, 1), Make("front_right", go, 0.5f, 1), Make("back_left", go, -0.5f, -1), Make("back_right", go, 0.5f, -1) }
            .Select(p => p.transform).ToArray();
        Make("propeller", go, 0, -1).AddComponent<RotatePropeller>();
        return boat;
    }

    static void MainMenuScene()
    {
        MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
        menu.manager_pref = manager_pref;
        Press("Start", menu.StartGame);
        Press("Sound", menu.Sound);
        Press("Credits", menu.ShowCredits);
        Press("Exit", menu.Exit);
        menu.credits_panel = Make("CreditsPanel");
        Label("CreditsText", menu.credits_panel).text = "A boat-racing game";
        Press("Close", menu.HideCredits, menu.credits_panel);
        // The panel is switched off only after its text and Close button are made under it; while
        // it is inactive, Program's Find skips Close, so clicking it reports no button.
        menu.credits_panel.SetActive(false);
    }

    static void LevelsMenuScene()
    {
        LevelsMenu menu = Make("LevelsMenu").AddComponent<LevelsMenu>();
        menu.money_txt = Label("Money");
        // One price per boat button: boat1 costs 0 and boat7 4000, against the manager's starting
        // money of 600.
        menu.boats_costs = new[] { 0, 500, 800, 1200, 1800, 2500, 4000 };
        for (int i = 0; i < 7; i++)
        {
            // A copy per pass, because the lambda would otherwise capture the loop variable
            // itself, and every button would pass the 7 it holds after the loop.
            int boat = i;
            Button button = Press("Boat" + (i + 1), () => menu.SelectBoat(boat));
            menu.boats_btns.Add(button);
            // Each price label is a child of its button, so it is active only while the button is.
            menu.btns_txt.Add(Label("Price" + (i + 1), button.gameObject));
        }
        menu.selected_boat_img = Picture("BoatPicture");
        menu.boat_sprites = Enumerable.Range(1, 7).Select(i => new Sprite("boat" + i)).ToArray();
        menu.selected_boat_speed = Label("Speed");
        menu.selected_boat_accelerate = Label("Acceleration");
        menu.selected_boat_handling = Label("Handling");
        for (int i = 1; i <= 2; i++)
        {
            string level = "level" + i;
            // level is declared inside the loop, so each button keeps its own scene name: Level1
            // loads level1.
            Press("Level" + i, () => menu.LoadLevel(level));
            menu.lvls_revenues_txt.Add(Label("Revenue" + i));
            menu.lvls_stars_imgs.Add(Picture("Star" + i));
        }
        Press("Back", menu.Back);
    }

    static void LevelScene(int number)
    {
        Make("LevelControl").AddComponent<LevelControl>().manager_pref = manager_pref;

        List<CheckPoint> way = MakeCourse();

        // The start is at x −5, 5 short of the first checkpoint on the start line at x 0, and at z
        // −14, inside the bottom straight that runs from z −28 to −12. A 90 degree turn about y
        // points it along +x, the direction of the course.
        GameObject spawn = Make("SpawnPoint", null, -5, -H + 6);
        spawn.transform.rotation = Quaternion.Euler(0, 90, 0);
        LevelData data = Make("LevelData").AddComponent<LevelData>();
        data.level_number = number;
        data.way = way;
        data.boats_prefs = boat_prefs;
        data.spawn_point = spawn.transform;
        // Slot 0 is left empty here; only slots 1 to 3 get the rivals.
        data.boats = new Boat[4];
        LevelData.BoatsColors[] colours = { LevelData.BoatsColors.Blue, LevelData.BoatsColors.Green, LevelData.BoatsColors.Yellow };
        for (int i = 1; i < 4; i++)
        {
            // The rivals are named Blue, Green and Yellow, the names Program's commands and screen
            // output use.
            GameObject rival = new GameObject(colours[i - 1].ToString());
            Boat boat = MakeBoat(rival, colours[i - 1]);
            // Top speed rises by half a unit per rival: 7.5, 8 and 8.5.
            boat.max_speed = 7 + 0.5f * i;
            boat.accelerate = 14;
            boat.rot_speed = 100;
            rival.AddComponent<AI>();
            // Lined up behind the spawn point in z: rival 1 at −18, rival 2 at −22 and rival 3 at
            // −26, all on the road.
            rival.transform.position = new Vector3(-5, 0, -H + 6 - 4 * i);
            rival.transform.rotation = spawn.transform.rotation;
            data.boats[i] = boat;
        }

        LevelGUI gui = Make("LevelGUI").AddComponent<LevelGUI>();
        gui.laps_txt = Label("Laps");
        gui.timer_txt = Label("Timer");
        gui.countdown_txt = Label("Countdown");
        Press("Pause", gui.Pause);
        gui.pause_menu = Make("PauseMenu");
        Press("Resume", gui.HidePauseMenu, gui.pause_menu);
        Press("Restart", gui.Restart, gui.pause_menu);
        Press("Exit", gui.Exit, gui.pause_menu);
        Press("Sound", gui.Sound, gui.pause_menu);
        // The pause menu and win panel are hidden only after their buttons exist, so the level
        // opens without them.
        gui.pause_menu.SetActive(false);
        gui.win_panel = Make("WinPanel");
        gui.lvl_nmbr_txt = Label("LevelNumber", gui.win_panel);
        gui.rank_txt = Label("Rank", gui.win_panel);
        gui.revenue_txt = Label("Revenue", gui.win_panel);
        Press("Replay", gui.Restart, gui.win_panel);
        Press("Levels", gui.Exit, gui.win_panel);
        gui.win_panel.SetActive(false);

        GameObject rank = Make("RankBoard");
        RankView view = rank.AddComponent<RankView>();
        view.rank1_img = Picture("Rank1");
        view.rank2_img = Picture("Rank2");
        view.rank3_img = Picture("Rank3");
        view.rank4_img = Picture("Rank4");
        rank.AddComponent<RankControl>();

        WayBuilder builder = Make("WayBuilder").AddComponent<WayBuilder>();
        builder.baken_pref = buoy_pref;
        builder.way = way;
        // Called directly while the scene is still being built, before any Awake or Start of the
        // level's behaviours.
        builder.BuildWay();

        ForestSquare forest = Make("Forest").AddComponent<ForestSquare>();
        forest.tree_pref = tree_pref;
        // The forest square spans x 60 to 100 and z −20 to 20, beyond the east border box, which
        // ends at x 58.
        forest.points = new[] { Make("p1", forest.gameObject, 60, -20), Make("p2", forest.gameObject, 100, -20), Make("p3", forest.gameObject, 100, 20), Make("p4", forest.gameObject, 60, 20) }
            .Select(p => p.transform).ToArray();
        forest.BuildForest();

        // On the centre line of the bottom straight, 15 past the start line; its trigger box is 2
        // along the course and 6 across it.
        GameObject bonus = Make("SpeedBonus", null, 15, -H);
        Box(bonus, 2, 2, 6, true);
        SpeedBonus speed_bonus = bonus.AddComponent<SpeedBonus>();
        speed_bonus.map_indicator = Make("map_indicator", bonus, 15, -H);
        speed_bonus.arrow = Make("arrow", bonus, 15, -H);
        speed_bonus.particles = Make("particles", bonus, 15, -H);

        // Borders: outside the outer edge on four sides and over the island inside.
        float[,] borders = { { L + W + 6, 0, 8, 2 * (H + W) + 24 }, { -L - W - 6, 0, 8, 2 * (H + W) + 24 },
            { 0, H + W + 6, 2 * (L + W) + 24, 8 }, { 0, -H - W - 6, 2 * (L + W) + 24, 8 }, { 0, 0, 2 * (L - W) - 4, 2 * (H - W) - 4 } };
        // Each row is x, z, width in x and depth in z. The east border is centred at x 54 and is 8
        // wide, so it covers 50 to 58, just outside the road edge at 48; the island box is 60 by
        // 20, leaving 2 between it and the inner road edges at x ±32 and z ±12. All are triggers
        // 10 high.
        for (int i = 0; i < 5; i++)
        {
            GameObject border = Make("Border" + (i + 1), null, borders[i, 0], borders[i, 1]);
            Box(border, borders[i, 2], 10, borders[i, 3], true);
            border.AddComponent<Borders>();
        }

        // On the top straight at z 26, 2 short of its outer edge at 28.
        GameObject ramp = Make("Ramp", null, 0, H + W - 2);
        ramp.tag = "Tramplin";
        Box(ramp, 4, 1, 2);

        GameObject water = Make("Water");
        water.tag = "Water";
        // A 300 by 300 slab whose top face is at y 0, the height everything else is made at.
        Box(water, 300, 1, 300).center = new Vector3(0, -0.5f, 0);

        if (touch)
        {
            // One object per button type, named after it, so the touch and untouch commands reach
            // each one by that name.
            foreach (ScreenControls.BtnType type in Enum.GetValues(typeof(ScreenControls.BtnType)))
            {
                Make(type.ToString()).AddComponent<ScreenControls>().btn = type;
            }
        }
        else
        {
            Make("Gamepad").AddComponent<GamepadController>();
        }
    }

    // Checkpoints round the course, from the start line; points[0] on the inner (left) edge,
    // points[1] on the outer one.
    static List<CheckPoint> MakeCourse()
    {
        // The eight centres go round the rectangle's corners and midpoints: along +x on the
        // bottom, up the east side, back along the top and down the west side.
        float[,] centres = { { 0, -H }, { L, -H }, { L, 0 }, { L, H }, { 0, H }, { -L, H }, { -L, 0 }, { -L, -H } };
        List<CheckPoint> way = new List<CheckPoint>();
        for (int i = 0; i < 8; i++)
        {
            // The signs point from the centre outwards, so left is moved W inwards and right W
            // outwards. For (40, −20), left is at (32, −12) and right at (48, −28); for (0, −20),
            // whose x sign is 0, they are at (0, −12) and (0, −28).
            float x = centres[i, 0], z = centres[i, 1], sx = Math.Sign(x), sz = Math.Sign(z);
            GameObject go = Make("CheckPoint" + i, null, x, z);
            // On a straight the box is 2 thick along the course and 16 across it; at a corner it
            // is 16 by 16.
            Box(go, x == 0 ? 2 : 2 * W, 10, z == 0 ? 2 : 2 * W, true);
            CheckPoint point = go.AddComponent<CheckPoint>();
            point.points = new[] { Make("left", go, x - W * sx, z - W * sz), Make("right", go, x + W * sx, z + W * sz) }
                .Select(p => p.transform).ToArray();
            way.Add(point);
        }
        // Just past the start line at x 3, across the bottom straight, as a child of checkpoint 0.
        GameObject successor = Make("Successor", way[0].gameObject, 3, -H);
        Box(successor, 2, 10, 2 * W, true);
        successor.AddComponent<CheckPointSuccessor>();
        return way;
    }
}
