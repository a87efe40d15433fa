/*
 * Declares the platform hooks a client uses: loading player stats through a status-and-stats
 * callback, setting popup gravity, building a platform configuration and creating a token client.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
        PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);
    }
}
