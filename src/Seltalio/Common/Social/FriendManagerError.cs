namespace Seltalio.Common.Social {

	/// <summary>
	/// Why a friend manager is in its Error or AuthenticationError state; None otherwise.
	/// </summary>
	public enum FriendManagerError {
		None,
		AuthenticationFailed,
		RequestFailed
	}

	/// <summary>
	/// Uninitialized is value 0, the state of an unset field.
	/// </summary>
	public enum FriendManagerState {
		Uninitialized,

		Error,
		AuthenticationError,
		NotConnected,
		Refreshing,
		Ready
	}

	/// <summary>
	/// Undetermined is value 0, so an unset gender reads as that.
	/// </summary>
	public enum Gender {
		Undetermined,
		Male,
		Female
	}
}
