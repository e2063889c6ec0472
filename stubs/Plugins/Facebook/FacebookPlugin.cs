// Stand-in for Seltalio.Common.Facebook (the Facebook sign-in plugin): nobody is logged in, so
// there is no profile and the token and profile events never fire.
using System;

namespace Seltalio.Common.Facebook {
    public interface IFacebookAccessToken { }

    public interface IFacebookProfile {
        string userID { get; }
    }

    public class FacebookPlugin {
        public static FacebookPlugin instance { get; } = new FacebookPlugin();
        public static bool isLoggedIn { get { return false; } }

#pragma warning disable CS0067 // never raised: no login happens on this device
        public static event Action<bool, IFacebookAccessToken, IFacebookAccessToken> accessTokenChanged;
        public static event Action<IFacebookProfile, IFacebookProfile> profileChanged;
#pragma warning restore CS0067

        /// <summary>The logged-in user's profile; null, as nobody is logged in.</summary>
        public IFacebookProfile profile { get { return null; } }
    }
}
