using Seltalio.Common.Facebook;
using Seltalio.Common.Social;
using UnityEngine;

/// <summary>
/// The player's social accounts: the Facebook friends, whose pictures the leaderboards show. A
/// player or friend without a picture gets the placeholder picture.
/// </summary>
public class SocialManager
{
    private const string PLACEHOLDER_PICTURE = "Textures/ProfilePicturePlaceholder";

    public readonly IFriendManager facebookFriendManager = new FacebookFriendManager();

    public Texture GetProfilePicture()
    {
        IUser user = facebookFriendManager.state == FriendManagerState.Ready ? facebookFriendManager.localUser : null;
        return Picture(user);
    }

    public Texture GetProfilePictureForId(string id)
    {
        IUser friend = null;
        if (facebookFriendManager.state == FriendManagerState.Ready && !string.IsNullOrEmpty(id))
        {
            foreach (IUser user in facebookFriendManager.friends)
            {
                if (user.id == id)
                {
                    friend = user;
                }
            }
        }
        return Picture(friend);
    }

    private static Texture Picture(IUser user)
    {
        return user != null && user.portrait != null ? user.portrait : Resources.Load<Texture2D>(PLACEHOLDER_PICTURE);
    }
}
