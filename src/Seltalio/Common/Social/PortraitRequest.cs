namespace Seltalio.Common.Social {

	/// <summary>
	/// Asks a friend manager for the portrait of one user.
	/// </summary>
	public class PortraitRequest {
		public readonly IUser user;

		public PortraitRequest( IUser user ) {
			this.user = user;
		}
	}
}
