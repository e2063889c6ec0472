using ErrorKind = Seltalio.Common.Backend.Authentication.SeltalioAuthError;

namespace Seltalio.Common.Backend.Authentication {

	public static class SeltalioAuthErrorExtensions {

		/// <summary>
		/// Sorts a failed sign-in by its HTTP status: 0 (no answer), 401 or 403, anything else.
		/// </summary>
		public static ErrorKind SeltalioAuthError( this HttpAdapter.AuthError error ) {
			switch( error.status ) {
				case 0:
					return ErrorKind.NoConnection;
				case 401:
				case 403:
					return ErrorKind.NotAuthorized;
				default:
					return ErrorKind.Unknown;
			}
		}
	}
}
