/*
 * Checks the main menu, the levels menu and ads through typed commands: clicks, waits and screen
 * dumps that print the scene, the music and each button, text and image. Tests set GameManager
 * fields such as money, won levels and bought boats directly before opening the levels menu. They
 * then compare exact lines of the screen dump, the last one-shot sound in AudioSource.last_shot,
 * and the player's boat once a level loads. Because last_shot keeps the latest effect, some tests
 * set it to null first, so that a later check proves a new click sound played.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Music starts with the delay clip. played_at is unchanged after a second and a click, which
    /// shows the menu change does not restart the music. Going back and forward again must still
    /// leave exactly one GameManager.
    /// </summary>
    [Fact]
    public void The_main_menu_makes_the_managers_once_and_starts_the_levels_menu_with_a_click()
    {
        AudioSource music = MusicManager.Instance.GetComponent<AudioSource>();
        Assert.Equal("delay", music.played.name);
        float started = music.played_at;

        string screen = Do("wait 1", "click Start", "screen");

        Assert.Contains("scene: levels_menu", screen);
        Assert.Equal("click", AudioSource.last_shot.name);
        Assert.Equal(started, music.played_at);
        Do("click Back", "click Start");
        Assert.Single(Engine.objects, go => go.GetComponent<GameManager>() != null);
    }

    [Fact]
    public void Credits_open_and_close_with_a_click()
    {
        Assert.Contains("text CreditsText", Do("click Credits", "screen"));
        Assert.Equal("click", AudioSource.last_shot.name);
        AudioSource.last_shot = null;
        Assert.DoesNotContain("CreditsText", Do("click Close", "screen"));
        Assert.Equal("click", AudioSource.last_shot.name);
    }

    /// <summary>
    /// Turning sound off on the main menu shows music at volume 0 and records no click for Credits.
    /// In a level the boat's engine stays muted until Sound is clicked again from the pause menu,
    /// which brings back volume 0.4 and click sounds.
    /// </summary>
    [Fact]
    public void Sound_off_silences_music_effects_and_engines_until_it_is_turned_on()
    {
        string screen = Do("click Sound", "click Credits", "screen");
        Assert.Contains("music: delay volume 0\n", screen);
        Assert.Null(AudioSource.last_shot);

        Do("click Close", "click Start", "click Level1");
        Assert.True(Player.engine.mute);
        Do("click Pause", "click Sound");
        Assert.False(Player.engine.mute);
        Assert.Contains("volume 0.4", Screen());
        Assert.Equal("click", AudioSource.last_shot.name);
    }

    /// <summary>
    /// Exit only has to set Engine.quit.
    /// </summary>
    [Fact]
    public void Exit_quits_the_game()
    {
        Do("click Exit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void The_levels_menu_shows_money_prices_locks_revenues_and_stars()
    {
        // Indexes are zero-based: these mark level 2 as won and boat 7 as bought, which show up
        // below as Star2 and Price7.
        GameManager.Instance.winned_levels[1] = true;
        GameManager.Instance.purchased_boats[6] = true;

        string screen = Do("click Start", "screen");

        // Each text line gives the object name, then its content, so the text object Money holds
        // "Money: 600". That is the money a fresh save starts with, since nothing sets it here.
        Assert.Contains("text Money: Money: 600", screen);
        Assert.Contains("text Price1: Purchased", screen);
        Assert.Contains("text Price2: $500", screen);
        // A newline right after the name means the button carries no locked mark.
        Assert.Contains("button Boat2\n", screen);
        Assert.Contains("button Boat3 (locked)", screen);
        Assert.Contains("text Price7: Purchased", screen);
        Assert.Contains("button Boat7\n", screen);
        Assert.Contains("text Revenue2: rev: 2000", screen);
        Assert.Contains("image Star1: hidden", screen);
        Assert.Contains("image Star2: shown", screen);
        Assert.Contains("scene: main_menu", Do("click Back", "screen"));
    }

    [Fact]
    public void Buying_a_boat_pays_saves_and_locks_what_the_rest_cannot_buy()
    {
        // With 1300, Boat4 is affordable and Boat5 is not. Buying Boat3 costs 800 and leaves 500,
        // which is too little for Boat4 but still enough for Boat2's $500.
        GameManager.Instance.money = 1300;
        Assert.Contains("button Boat4\n", Do("click Start", "screen"));
        Assert.Equal("Boat5 is locked\n", Do("click Boat5"));

        string screen = Do("click Boat3", "screen");

        Assert.Contains("text Money: Money: 500", screen);
        Assert.Contains("text Price3: Purchased", screen);
        Assert.Contains("button Boat4 (locked)", screen);
        Assert.Contains("button Boat2\n", screen);
        // Restarting the game reloads from this test's own PlayerPrefs file, so the money and the
        // purchase must already have been saved.
        Scenes.Start(false);
        screen = Do("click Start", "screen");
        Assert.Contains("text Money: Money: 500", screen);
        Assert.Contains("text Price3: Purchased", screen);
    }

    [Fact]
    public void A_chosen_boat_shows_its_stats_and_races_with_them()
    {
        // Index 1 is Boat2, so it can be chosen. Its shown stats 8, 13 and 85 must reach the
        // player's max_speed, accelerate and rot_speed.
        GameManager.Instance.purchased_boats[1] = true;

        string screen = Do("click Start", "click Boat2", "screen");

        Assert.Contains("text Speed: 8\ntext Acceleration: 13\ntext Handling: 85", screen);
        Assert.Contains("image BoatPicture: shown boat2", screen);
        Do("click Level1");
        Assert.Equal("boat2(Clone)", Player.name);
        Assert.Equal(new float[] { 8, 13, 85 }, new[] { Player.max_speed, Player.accelerate, Player.rot_speed });
    }

    /// <summary>
    /// last_shot is cleared after the first click so that the check below sees the click on Level2.
    /// level_number counts from zero, so Level2 is 1.
    /// </summary>
    [Fact]
    public void A_level_loads_from_the_levels_menu_with_a_click_and_its_own_music()
    {
        Do("click Start");
        AudioSource.last_shot = null;

        string screen = Do("click Level2", "screen");

        Assert.Contains("scene: level2", screen);
        Assert.Contains("music: cool", screen);
        Assert.Equal("click", AudioSource.last_shot.name);
        Assert.Equal(1, LevelData.Instance.level_number);
    }

    /// <summary>
    /// The last banner made while the game starts must be placed top right and loaded. It is shown
    /// only once ShowAd is called.
    /// </summary>
    [Fact]
    public void A_top_right_banner_is_loaded_at_start_and_shown_on_request()
    {
        BannerView banner = BannerView.last;
        Assert.Equal(AdPosition.TopRight, banner.position);
        Assert.True(banner.loaded);
        Assert.False(banner.shown);

        GameManager.Instance.ShowAd();

        Assert.True(banner.shown);
    }
}
