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

    public void Dispose()
    {
        Assert.Empty(Engine.exceptions);
        File.Delete(prefs);
    }
}
