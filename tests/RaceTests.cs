/*
 * Plays races through text commands passed to Do, such as clicks, key presses, touches and waits,
 * and checks the results in the screen text it returns and in LevelData, GameManager and the
 * player's Boat. The tests cover the countdown and timer, keyboard and on-screen steering, rival
 * AI, checkpoint lap counting, rank images, payouts at the finish and the pause menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    [Fact]
    public void The_race_starts_after_a_countdown_and_its_timer_counts()
    {
        string screen = Do("click Start", "click Level1", "screen");
        Assert.Contains("text Countdown: 3", screen);
        Assert.Contains("text Laps: Lap: 1/3", screen);
        // Waiting 1.1 rather than 1 puts the check just past the tick, and the later one-second
        // waits keep that offset.
        Assert.Contains("text Countdown: 2", Do("wait 1.1", "screen"));
        Assert.Contains("text Countdown: 1", Do("wait 1", "screen"));
        Assert.Equal(LevelData.LevelState.Start, LevelData.Instance.state);

        // 4.6 seconds after the level opens, a three-second countdown leaves about 1.6 seconds of
        // race, which the timer's minutes:seconds prefix shows as 0:1:.
        screen = Do("wait 2.5", "screen");

        Assert.DoesNotContain("Countdown", screen);
        Assert.Contains("text Timer: 0:1:", screen);
    }

    [Fact]
    public void Arrow_keys_drive_the_players_boat_forward_back_left_and_right()
    {
        StartRace();
        float x = Player.transform.position.x;
        Do("press UpArrow", "wait 1");
        // Forward is +x here, and a yaw near 90 degrees matches that, so half a second of steering
        // moves the angle into 40–60 for a left turn and back to 80–100 for a right one.
        Assert.True(Player.transform.position.x > x + 2);
        Assert.True(Player.engine.pitch > 1.2f);

        Do("press LeftArrow", "wait 0.5", "release LeftArrow");
        Assert.InRange(Player.transform.localEulerAngles.y, 40, 60);
        Do("press RightArrow", "wait 0.5", "release RightArrow");
        Assert.InRange(Player.transform.localEulerAngles.y, 80, 100);

        Do("release UpArrow", "wait 1");
        // Engine pitch rises above 1.2 with the throttle held and drops to at most 1 once it is
        // released.
        Assert.True(Player.engine.pitch <= 1);
        x = Player.transform.position.x;
        Do("press DownArrow", "wait 1");
        Assert.True(Player.transform.position.x < x - 1);
    }

    [Fact]
    public void On_screen_buttons_steer_the_players_boat()
    {
        Scenes.Start(true);
        StartRace();

        // LeftAcc turns and drives forward together, which the x check shows, while Right turns
        // with _up cleared.
        Do("touch LeftAcc", "wait 0.5");
        Assert.InRange(Player.transform.localEulerAngles.y, 40, 60);
        Assert.True(Player.transform.position.x > -4);
        Do("untouch LeftAcc", "touch Right", "wait 0.5");
        Assert.InRange(Player.transform.localEulerAngles.y, 80, 100);
        Assert.False(Player._up);
        // Releasing Right sets _up again and clears _right.
        Do("untouch Right");
        Assert.True(Player._up);
        Assert.False(Player._right);
    }

    [Fact]
    public void Rivals_drive_their_laps_and_stop_when_they_finish()
    {
        StartRace();

        Do("wait 125");

        // Skipping boats[0] leaves the rivals; a current_lap of 4 means all three laps are done.
        Boat[] rivals = LevelData.Instance.boats.Skip(1).ToArray();
        Assert.All(rivals, rival => Assert.Equal(4, rival.current_lap));
        Assert.All(rivals, rival => Assert.False(rival.GetComponent<AI>().enabled));
        // Three boats have arrived, but the state stays Game because the player has not finished.
        Assert.Equal(3, LevelData.Instance.arrived_boats.Count);
        Assert.Equal(LevelData.LevelState.Game, LevelData.Instance.state);
        Do("wait 3");
        // Three seconds after their AI switches off, the rivals have slowed to almost zero speed.
        Assert.All(rivals, rival => Assert.True(rival.GetComponent<Rigidbody>().velocity.magnitude < 0.1f));
    }

    [Fact]
    public void Crossing_the_checkpoints_in_order_counts_laps()
    {
        StartRace();
        Drive(2);
        Assert.Equal(1, Player.current_lap);
        Assert.Same(LevelData.Instance.way[1], Player.current_waypoint);

        // Jumping straight to way[4] skips the checkpoints in between, so the target waypoint does
        // not move on.
        Player.transform.position = LevelData.Instance.way[4].transform.position;
        Do("wait 0.1");
        Assert.Same(LevelData.Instance.way[1], Player.current_waypoint);

        Player.transform.position = new Vector3(-5, 0, -20);
        Drive(40);
        Assert.Equal(2, Player.current_lap);
        Assert.Contains("text Laps: Lap: 2/3", Screen());
    }

    [Fact]
    public void The_rank_images_show_the_boats_in_race_order_and_the_finishers_first()
    {
        StartRace();
        Do("wait 20");

        LevelData level = LevelData.Instance;
        // Rank order is lap first, then progress through the lap, then distance. Shifting each
        // index back by one puts way[0], the last target of a lap, at the top: with five
        // checkpoints, way[0] scores 4 and way[1] scores 0.
        Boat[] order = level.boats.OrderByDescending(b => b.current_lap)
            .ThenByDescending(b => (level.way.IndexOf(b.current_waypoint) + level.way.Count - 1) % level.way.Count)
            .ThenBy(b => b.GetDistance()).ToArray();
        Assert.Equal(order, level.positions);
        Assert.Equal(LevelData.BoatsColors.Red, level.positions[3].clr);
        string screen = Screen();
        for (int i = 0; i < 4; i++)
        {
            Assert.Contains("image Rank" + (i + 1) + ": shown " + level.positions[i].clr, screen);
        }

        // Two boats on the same lap heading for a checkpoint across the course (a line along z).
        Do("click Pause");
        // The pause stops the boats from moving while their lap, waypoint and position are
        // overwritten.
        Boat near = level.boats[2], far = level.boats[1];
        foreach (Boat boat in new[] { near, far })
        {
            boat.current_lap = 1;
            boat.current_waypoint = level.way[4];
        }
        near.transform.position = new Vector3(3, 0, 20);
        far.transform.position = new Vector3(10, 0, 20);
        Do("wait 0.1", "click Resume");
        // Both boats have the same lap and target, so distance alone decides, and the boat 7 units
        // nearer in x must rank ahead.
        Assert.True(level.positions.IndexOf(near) < level.positions.IndexOf(far));

        // Finishers take the first rank images in the order they arrive, not in their race order,
        // so the boat that was third is shown first.
        LevelControl.Instance.BoatArrive(level.positions[2]);
        LevelControl.Instance.BoatArrive(level.positions[0]);
        screen = Do("wait 0.1", "screen");
        Assert.Contains("image Rank1: shown " + level.arrived_boats[0].clr, screen);
        Assert.Contains("image Rank2: shown " + level.arrived_boats[1].clr, screen);
    }

    [Fact]
    public void A_player_who_finishes_first_is_paid_wins_the_level_and_sees_the_win_panel()
    {
        GameManager.Instance.money = 5000;
        // Starting from 5000, a 1000 payout that ends at 2000 means Boat7 cost 4000.
        Do("click Start", "click Boat7", "click Level1", "wait 3.1");

        Drive(150);

        string screen = Screen();
        Assert.Equal(LevelData.LevelState.End, LevelData.Instance.state);
        Assert.Contains("text LevelNumber: Level: 1\ntext Rank: Rank: 1\ntext Revenue: Revenue: 1000", screen);
        Assert.Equal(2000, GameManager.Instance.money);
        Assert.True(GameManager.Instance.winned_levels[0]);
        // Each level flag is written with a trailing comma.
        Assert.Equal("True,False,", PlayerPrefs.GetString("levels"));
        // After the finish the timer line stays the same a second later, so the timer has stopped.
        string timer = screen.Split('\n').First(l => l.StartsWith("text Timer"));
        Assert.Contains(timer, Do("wait 1", "screen"));
    }

    [Fact]
    public void A_player_who_is_not_first_gets_the_revenue_divided_by_the_rank_and_no_win()
    {
        StartRace();
        LevelControl.Instance.BoatArrive(LevelData.Instance.boats[2]);
        Assert.Equal(LevelData.LevelState.Game, LevelData.Instance.state);

        LevelControl.Instance.BoatArrive(Player);

        Assert.Equal(LevelData.LevelState.End, LevelData.Instance.state);
        Assert.Contains("text Rank: Rank: 2\ntext Revenue: Revenue: 500", Screen());
        // The payout of 500 is 1000 divided by rank 2, so money stood at 600 before it.
        Assert.Equal(1100, GameManager.Instance.money);
        Assert.False(GameManager.Instance.winned_levels[0]);
    }

    [Fact]
    public void Pause_stops_the_race_and_its_menu_resumes_restarts_or_exits()
    {
        StartRace();
        float x = Player.transform.position.x;
        // Escape pauses the game, and UpArrow pressed during the pause neither sets _up nor moves
        // the boat.
        Do("press Escape", "release Escape", "press UpArrow", "wait 1");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("button Resume", Screen());
        Assert.False(Player._up);
        Assert.Equal(x, Player.transform.position.x);

        Do("release UpArrow", "press Escape", "release Escape");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("Resume", Screen());
        Assert.Contains("button Resume", Do("click Pause", "screen"));
        Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("Resume", Screen());

        // Restart sets the time scale back to 1 and starts the countdown again from 3.
        Do("click Pause", "click Restart", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("text Countdown: 3", Screen());

        Do("wait 1", "click Pause", "click Exit");
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameManager.Instance.pause);
        Assert.Contains("scene: levels_menu", Screen());
    }
}
