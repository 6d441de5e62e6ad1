// Stand-in for the Unity engine: the default social platform (Local) and its user. Sign-in answers what
// SignInService holds (set by the host or a test); nothing is contacted.
using System;

namespace UnityEngine.SocialPlatforms
{
    public class Local : ISocialPlatform
    {
        readonly LocalUser m_User = new LocalUser();

        public ILocalUser localUser { get { return m_User; } }
    }

    public class LocalUser : ILocalUser
    {
        bool m_Authenticated;

        public void Authenticate(Action<bool> callback)
        {
            SignInService.Authenticate(ok => { m_Authenticated = ok; if (callback != null) callback(ok); });
        }

        public string userName { get { return m_Authenticated ? SignInService.UserName : ""; } }
    }
}
