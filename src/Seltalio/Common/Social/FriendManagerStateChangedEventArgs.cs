using System;

namespace Seltalio.Common.Social {

	/// <summary>
	/// Carries the state a friend manager has just entered.
	/// </summary>
	public class FriendManagerStateChangedEventArgs : EventArgs {
		public readonly FriendManagerState state;

		public FriendManagerStateChangedEventArgs( FriendManagerState state ) {
			this.state = state;
		}
	}
}
