/*
 * Internal contracts for the games client. IClientImpl builds the platform configuration, creates
 * a TokenClient per player and loads player stats through a status callback. TokenClient reads the
 * account email, access token and ID token; the ID token and one email overload arrive through
 * callbacks. ReportProgress is the shape for reporting a progress value for an id and learning
 * whether it succeeded.
 */
using System;
using GooglePlayGames.Native.PInvoke;
using UnityEngine;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration();
        TokenClient CreateTokenClient(string playerId, bool reset);

        void GetPlayerStats(IntPtr apiClientPtr, Action<global::GooglePlayGames.BasicApi.CommonStatusCodes, global::GooglePlayGames.BasicApi.PlayerStats> callback);
    }

    internal interface TokenClient
    {
        string GetEmail();
        void GetEmail(Action<global::GooglePlayGames.BasicApi.CommonStatusCodes, string> callback);

        string GetAccessToken();

        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

        void SetRationale(string rationale);
    }

    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
