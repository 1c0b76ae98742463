/*
 * A new game for each test: the engine stand-in is reset, the data folder is a new temporary folder
 * (or a given one, to start again) and a new game server stand-in answers; then the start's commands
 * drive it as a player would.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
    public readonly string data;

    public Play(string player = "tester", string ads = null, string server = null, string data = null)
    {
        this.data = data ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Engine.Reset();
        Environment.SetEnvironmentVariable("GAME_DATA", this.data);
        Environment.SetEnvironmentVariable("GAME_PLAYER_ID", player);
        Environment.SetEnvironmentVariable("GAME_UNITY_ADS", ads);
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

    /// <summary>Starts a new player, whose record the setup may change, and opens Main.</summary>
    public static Play InMain(Action<UserInfo> setup = null, string player = "tester", string ads = null)
    {
        var play = new Play(player, ads);
        play.Do("wait 2");
        setup?.Invoke(User);
        play.Do("click SplashManager GameStart", "wait 0.1");
        Assert.Equal("Main", Scene);
        return play;
    }

    public static string Scene { get { return SceneManager.GetActiveScene().name; } }
    public static UserInfo User { get { return CsManager.GetInstance().user; } }
    public static CsGameManager Cgm { get { return Object.FindObjectsOfType<CsGameManager>().Single(); } }
    public static CsDungeonManager Cdm { get { return Object.FindObjectsOfType<CsDungeonManager>().Single(); } }
    public static DevCharacter Hero { get { return Object.FindObjectsOfType<DevCharacter>().Single(); } }

    /// <summary>Whether an object of that name is shown.</summary>
    public static bool Shown(string name) { return Object.FindObjectsOfType<Transform>().Any(t => t.name == name); }

    /// <summary>The saved record, as the next start reads it.</summary>
    public UserInfo Saved()
    {
        string prefs = File.ReadAllText(Path.Combine(data, "PlayerPrefs.json"));
        string xml = System.Text.Json.JsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, string>>(prefs)["userInfo"];
        return (UserInfo)new System.Xml.Serialization.XmlSerializer(typeof(UserInfo)).Deserialize(new StringReader(xml));
    }
}

public static class Printed
{
    /// <summary>What the game prints while the commands run.</summary>
    public static string By(Play play, params string[] commands)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { play.Do(commands); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
