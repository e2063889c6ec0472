namespace Seltalio.Common.Social {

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
