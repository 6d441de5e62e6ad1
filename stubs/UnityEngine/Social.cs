// Stand-in for the Unity engine: Social, the entry to the active social platform (by default Local,
// whose sign-in answers what SocialPlatforms.SignInService holds).
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform s_Active;

        /// <summary>The active platform; setting null brings back the default Local one.</summary>
        public static ISocialPlatform Active
        {
            get { return s_Active ?? (s_Active = new Local()); }
            set { s_Active = value; }
        }
    }
}
