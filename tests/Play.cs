/*
 * A new game for each test: the engine stand-in is reset, the data folder is a new temporary folder
 * and a new game server stand-in answers; then the start's commands drive it as a player would.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
    public readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public Play(string player = "tester", string unityAds = null, string server = null)
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("GAME_DATA", data);
        Environment.SetEnvironmentVariable("GAME_PLAYER_ID", player);
        Environment.SetEnvironmentVariable("GAME_UNITY_ADS", unityAds);
        Environment.SetEnvironmentVariable("GAME_ADCOLONY", null);
        Environment.SetEnvironmentVariable("GAME_VUNGLE", null);
        Environment.SetEnvironmentVariable("GAME_SERVER", server ?? new GameServer().url);
        Game.Start();
    }

    /// <summary>Runs the start's commands and returns what they print.</summary>
    public string Do(params string[] commands)
    {
        var output = new StringWriter();
        foreach (string c in commands) Game.Command(c, output);
        return output.ToString();
    }

    /// <summary>Starts a new player and opens Main.</summary>
    public Play InMain()
    {
        Do("wait 2", "click SplashManager GameStart", "wait 0.1");
        Assert.Equal("Main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        return this;
    }

    public static UserInfo User { get { return CsManager.GetInstance().user; } }
    public static CsGameManager Cgm { get { return Object.FindObjectsOfType<CsGameManager>().Single(); } }
}
