/*
 * Stand-ins for the ad services, which can't be had here: Unity Ads (UnityEngine.Advertisements),
 * AdColony and Vungle. Nothing is shown. GAME_UNITY_ADS names what a Unity ad reports: Finished
 * (the default), Skipped, Failed, or none (no ad ready). AdColony and Vungle have no ad unless
 * GAME_ADCOLONY or GAME_VUNGLE is "available"; then an ad plays to its end and says so.
 */
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static string Setting { get { return Environment.GetEnvironmentVariable("GAME_UNITY_ADS") ?? "Finished"; } }
        public static bool IsReady(string placementId) { return Setting != "none"; }
        public static void Show(string placementId, ShowOptions showOptions)
        {
            showOptions.resultCallback?.Invoke(Enum.Parse<ShowResult>(Setting));
        }
    }
}

public static class AdColony
{
    public static Action OnVideoStarted;
    public static Action<bool> OnVideoFinished;
    public static bool IsVideoAvailable(string zoneId) { return Environment.GetEnvironmentVariable("GAME_ADCOLONY") == "available"; }
    public static void ShowVideoAd(string zoneId)
    {
        OnVideoStarted?.Invoke();
        OnVideoFinished?.Invoke(true);
    }
}

public class AdFinishedEventArgs
{
    public bool IsCompletedView { get; set; }
}

public static class Vungle
{
    public static event Action onAdStartedEvent;
    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
    public static event Action<bool> adPlayableEvent;
    public static event Action<string> onLogEvent;
    public static bool isAdvertAvailable() { return Environment.GetEnvironmentVariable("GAME_VUNGLE") == "available"; }
    public static void playAd(bool incentivized, string user, int orientation)
    {
        onAdStartedEvent?.Invoke();
        onAdFinishedEvent?.Invoke(new AdFinishedEventArgs { IsCompletedView = true });
    }
}
