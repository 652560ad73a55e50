using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game from a reset engine with its own PlayerPrefs file.
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.GetTempFileName();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
        Scenes.Start(false);
    }

    // Runs commands as typed at the start and returns what they print.
    protected static string Do(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands)
        {
            Program.Do(command, output);
        }
        return output.ToString();
    }

    protected static string Screen()
    {
        return Do("screen");
    }

    protected static Boat Player
    {
        get { return LevelData.Instance.boats[0]; }
    }

    // From the main menu into a level, through the countdown.
    protected static void StartRace(string level = "Level1")
    {
        Do("click Start", "click " + level, "wait 3.1");
    }

    // Holds the up arrow and steers with the left and right arrows towards the middle of the
    // player's next checkpoint, as a player would, until the race ends or the time runs out.
    protected static void Drive(float seconds)
    {
        Engine.Press(KeyCode.UpArrow);
        for (float t = 0; t < seconds && LevelData.Instance.state == LevelData.LevelState.Game; t += 0.1f)
        {
            Transform[] points = Player.current_waypoint.points;
            Vector3 to = (points[0].position + points[1].position) / 2 - Player.transform.position;
            float side = Vector3.Dot(to.normalized, Player.transform.right);
            Steer(KeyCode.RightArrow, side > 0.1f);
            Steer(KeyCode.LeftArrow, side < -0.1f);
            Engine.Run(0.1f);
        }
        Engine.Release(KeyCode.UpArrow);
    }

    static void Steer(KeyCode key, bool held)
    {
        if (held)
        {
            Engine.Press(key);
        }
        else
        {
            Engine.Release(key);
        }
    }

    public void Dispose()
    {
        Assert.Empty(Engine.exceptions);
        File.Delete(prefs);
    }
}
