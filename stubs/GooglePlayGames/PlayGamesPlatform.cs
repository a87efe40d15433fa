// Stand-in for GooglePlayGames.PlayGamesPlatform, the Play Games sign-in and achievement service (not available here).
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    /// <summary>
    /// Signs the player in at once and logs the achievement progress it is given.
    /// </summary>
    public class PlayGamesPlatform
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
        }

        static PlayGamesPlatform instance;
        readonly LocalUser user = new LocalUser();

        public static PlayGamesPlatform Activate()
        {
            if (instance == null)
                instance = new PlayGamesPlatform();
            return instance;
        }

        public ILocalUser localUser { get { return user; } }

        public void Authenticate(ILocalUser unused, Action<bool, string> callback)
        {
            user.authenticated = true;
            callback(true, "Play Games stand-in: signed in");
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Play Games stand-in: ReportProgress(" + achievementID + ", " + progress + ")");
            if (callback != null)
                callback(true);
        }
    }
}
