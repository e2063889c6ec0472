using System;

namespace Seltalio.Common.Social {

	/// <summary>
	/// Carries a user whose data (such as the portrait) has just changed.
	/// </summary>
	public class FriendManagerUserChangedEventArgs : EventArgs {
		public readonly IUser user;

		public FriendManagerUserChangedEventArgs( IUser user ) {
			this.user = user;
		}
	}
}
