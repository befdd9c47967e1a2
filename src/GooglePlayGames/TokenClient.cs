using System;

namespace GooglePlayGames
{
    /// <summary>
    /// A C# wrapper around Android's GoogleSignInOptions.
    /// </summary>
    internal interface TokenClient
    {
        string GetEmail();
        string GetAuthCode();
        string GetIdToken();
        /// <summary>
        /// Delivers the new code through the callback, not as a return value.
        /// </summary>
        void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded, Action<String> callback);
        void Signout();
        void SetRequestAuthCode(bool flag, bool forceRefresh);
        void SetRequestEmail(bool flag);
        void SetRequestIdToken(bool flag);
        void SetWebClientId(string webClientId);
        void SetAccountName(string accountName);
        void AddOauthScopes(string[] scopes);
        void SetHidePopups(bool flag);
        /// <summary>
        /// FetchTokens reports its result to the callback as an integer. The Set and Add methods
        /// choose what the sign-in requests.
        /// </summary>
        bool NeedsToRun();

        /// <summary>
        /// Triggers the resolution flow for the underlying Google Sign-In, if needed.
        /// Note that no UI will be triggered unless the Google Sign-in native layer tells us that UI is required.
        /// </summary>
        void FetchTokens(Action<int> callback);
    }
}
