// Stand-in for the Unity engine: the social platform interfaces (ISocialPlatform, ILocalUser, IUserProfile),
// with the members the scripts and the Google Play Games stand-in use.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        /// <summary>Signs the user in; the callback gets whether it worked.</summary>
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}
