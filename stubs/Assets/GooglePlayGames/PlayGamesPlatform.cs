// Stands in for the Google Play Games plugin's PlayGamesPlatform: the social platform that signs the player in.
// Activate makes it UnityEngine.Social.Active. Headless there is no account picker: sign-in answers what the
// engine stand-in's SignInService holds (set by the host or a test; not signed in by default).
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        static PlayGamesClientConfiguration configuration;

        /// <summary>When set, the platform logs what it does.</summary>
        public static bool DebugLogEnabled { get; set; }

        readonly LocalUser user = new LocalUser();

        public ILocalUser localUser { get { return user; } }

        /// <summary>Sets the configuration the platform starts with; it is created on the next Activate.</summary>
        public static void InitializeInstance(PlayGamesClientConfiguration config)
        {
            configuration = config;
            instance = null;
            Log("initialized");
        }

        /// <summary>Makes the platform the active social platform (created with the default configuration if none was given).</summary>
        public static PlayGamesPlatform Activate()
        {
            if (configuration == null) configuration = new PlayGamesClientConfiguration.Builder().Build();
            if (instance == null) instance = new PlayGamesPlatform();
            Social.Active = instance;
            Log("activated as Social.Active");
            return instance;
        }

        internal static void Log(string message)
        {
            if (DebugLogEnabled) Debug.Log("[Play Games] " + message);
        }
    }
}
