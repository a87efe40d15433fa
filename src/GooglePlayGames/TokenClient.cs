/*
 * Declares a token client: the Set and Add methods configure the request (auth code, email, ID
 * token, web client ID, account name, scopes, popups), FetchTokens reports an int through its
 * callback, and getters return the email, auth code and ID token.
 */
using System;

namespace GooglePlayGames
{
    internal interface TokenClient
    {
        string GetEmail();
        string GetAuthCode();
        string GetIdToken();

        void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded, Action<string> callback);
        void Signout();

        void SetRequestAuthCode(bool flag, bool forceRefresh);
        void SetRequestEmail(bool flag);
        void SetRequestIdToken(bool flag);
        void SetWebClientId(string webClientId);
        void SetAccountName(string accountName);
        void AddOauthScopes(string[] scopes);
        void SetHidePopups(bool flag);

        bool NeedsToRun();

        void FetchTokens(Action<int> callback);
    }
}
