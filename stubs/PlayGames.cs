/*
 * Stand-in for the Google Play Games plug-in's parts that src/ names but lacks, a sign-in and
 * cloud service that can't be had here. Sign-in gives the local player GAME_PLAYER_ID ("player1"
 * when unset) and is refused when that setting is "none"; leaderboards keep each player's best scores
 * in Leaderboards.txt in the data folder, read at sign-in and written when a best is beaten; saved
 * games are files in the data folder. Types that nothing calls are bare declarations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        readonly LocalUser user = new LocalUser();

        public static PlayGamesPlatform Instance { get { return instance ??= new PlayGamesPlatform(); } }
        /// <summary>
        /// The configuration is ignored here, while the plug-in applies its options to the platform
        /// it sets up.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { instance = new PlayGamesPlatform(); }
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }
        public ISavedGameClient SavedGame { get { return new SavedGames(user); } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // Scores go to a local file, not to the Play Games servers, and the callback reports
            // only whether a player is signed in.
            if (user.authenticated && (!user.best.ContainsKey(board) || user.best[board] < score))
            {
                user.best[board] = score;
                user.Keep();
            }
            callback?.Invoke(user.authenticated);
        }

        public void ShowLeaderboardUI()
        {
            // Prints the stored bests to the console instead of opening the plug-in's leaderboard
            // screen.
            Console.WriteLine("Leaderboards:");
            foreach (var pair in user.best) Console.WriteLine("  " + pair.Key + ": " + pair.Value);
        }

        class LocalUser : ILocalUser
        {
            string player = "";
            internal readonly SortedDictionary<string, long> best = new SortedDictionary<string, long>();
            static string Store { get { return Path.Combine(Application.persistentDataPath, "Leaderboards.txt"); } }
            static string[] Lines { get { return File.Exists(Store) ? File.ReadAllLines(Store) : new string[0]; } }

            public string id { get { return player; } }
            public bool authenticated { get { return player != ""; } }
            public void Authenticate(Action<bool> callback)
            {
                string setting = Environment.GetEnvironmentVariable("GAME_PLAYER_ID");
                player = setting == "none" ? "" : string.IsNullOrEmpty(setting) ? "player1" : setting;
                foreach (string[] word in Lines.Select(line => line.Split('\t')).Where(word => word[0] == player))
                    best[word[1]] = long.Parse(word[2]);
                callback(authenticated);
            }

            internal void Keep()
            {
                var lines = Lines.Where(line => line.Split('\t')[0] != player).Concat(best.Select(pair => player + "\t" + pair.Key + "\t" + pair.Value)).ToList();
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllLines(Store, lines);
            }
        }

        class SavedGames : ISavedGameClient
        {
            readonly LocalUser user;
            internal SavedGames(LocalUser user) { this.user = user; }

            class Metadata : ISavedGameMetadata
            {
                internal string path;
                /// <summary>
                /// These values are fixed here, while the plug-in reports what the saved game
                /// holds.
                /// </summary>
                public bool IsOpen { get { return true; } }
                public string Filename { get; internal set; }
                public string Description { get { return ""; } }
                public string CoverImageURL { get { return ""; } }
                public TimeSpan TotalTimePlayed { get { return TimeSpan.Zero; } }
                public DateTime LastModifiedTimestamp { get { return File.GetLastWriteTime(path); } }
            }

            /// <summary>
            /// The data source and conflict strategy are ignored, and each name maps to one local
            /// file, so no conflict arises.
            /// </summary>
            public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
            {
                if (!user.authenticated) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
                string dir = Path.Combine(Application.persistentDataPath, "SavedGames", user.id);
                Directory.CreateDirectory(dir);
                callback(SavedGameRequestStatus.Success, new Metadata { Filename = filename, path = Path.Combine(dir, filename) });
            }

            public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
            {
                string path = ((Metadata)metadata).path;
                completedCallback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
            }

            public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
            {
                // The metadata update is ignored, and only the bytes are written.
                File.WriteAllBytes(((Metadata)metadata).path, updatedBinaryData);
                callback(SavedGameRequestStatus.Success, metadata);
            }

            /// <summary>
            /// This and the three methods below throw NotSupportedException, where the plug-in
            /// lists, picks or deletes saved games.
            /// </summary>
            public void OpenWithManualConflictResolution(string filename, DataSource source, bool prefetchDataOnConflict, ConflictCallback conflictCallback, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback) { throw new NotSupportedException(); }
            public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback) { throw new NotSupportedException(); }
            public void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback) { throw new NotSupportedException(); }
            public void Delete(ISavedGameMetadata metadata) { throw new NotSupportedException(); }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames() { return this; }
            public Builder RequireGooglePlus() { return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }

    public enum CommonStatusCodes { Success = 0 }
    public enum ResponseStatus { Success = 1 }
    public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
    public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public struct SavedGameMetadataUpdate { }
}

namespace GooglePlayGames.Native.PInvoke
{
    class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class PendingResult<R> { }
    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats { }
}
