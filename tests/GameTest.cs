/*
 * Starts the main scene as the start does, on a PlayerPrefs file of the test's own, and plays it
 * by the player's commands, with frames of a fixed length instead of real time.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
        UnityEngine.Random.InitState(1);
        Player.FixedDeltaTime = 0.05f;
    }

    protected void Start() { Player.LoadScene("Main", Program.BuildMainScene); }

    // Closes the game as a person would and starts it again on the same saved progress.
    protected void Restart()
    {
        Assert.Empty(Player.Exceptions);
        Player.Unload();
        Start();
    }

    protected string Do(string command) { return Player.Execute(command); }

    protected string Text(string path) { return Player.Find(path).GetComponent<Text>().text; }

    protected static bool Shown(string path) { return Player.Find(path).activeInHierarchy; }

    protected static void SetPref(string key, string value) { PlayerPrefs.SetString(key, value); }

    public void Dispose()
    {
        Exception[] exceptions = Player.Exceptions;
        Player.Unload();
        File.Delete(prefs);
        Assert.Empty(exceptions);
    }
}
