namespace Seltalio.Common.Backend.Authentication {

	/// <summary>
	/// Why signing in to the game's server failed; None when it did not.
	/// </summary>
	public enum SeltalioAuthError {
		None,
		Unknown,
		NoConnection,
		NotAuthorized,
	}
}
