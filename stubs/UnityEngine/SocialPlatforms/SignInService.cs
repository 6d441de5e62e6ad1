// Stand-in for the Unity engine: the outcome of signing in to the social platform (there is no sign-in
// service here). Only the host or a test sets these; the default is "not signed in". The default
// platform (Local) answers from here, and another ISocialPlatform (e.g. Google Play Games' stand-in)
// may call Authenticate below to answer the same way.
using System;

namespace UnityEngine.SocialPlatforms
{
    public static class SignInService
    {
        /// <summary>What every Authenticate answers. Default false: the sign-in fails.</summary>
        public static bool Outcome { get; set; }

        /// <summary>The name of the signed-in user.</summary>
        public static string UserName { get; set; } = "Player";

        /// <summary>Answers a sign-in with Outcome: marks the user and calls the callback at once.</summary>
        public static bool Authenticate(Action<bool> callback)
        {
            bool ok = Outcome;
            Debug.Log("Social: sign-in " + (ok ? "succeeded as " + UserName : "failed"));
            if (callback != null) callback(ok);
            return ok;
        }

        /// <summary>Back to the defaults: not signed in, "Player", the default platform active.</summary>
        public static void Reset()
        {
            Outcome = false;
            UserName = "Player";
            Social.Active = null;
        }
    }
}
