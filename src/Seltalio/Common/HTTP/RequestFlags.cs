using System;

namespace Seltalio.Common.HTTP {

	/// <summary>
	/// None is value 0, the state of an unset field.
	/// </summary>
	public enum RequestState {
		None,
		Waiting,
		Reading,		// data is being downloaded
		/// <summary>
		/// Done covers success and failure; Canceled, TimedOut and Error are separate states.
		/// </summary>
		Done,			// has returned (successfully or not)
		Canceled,
		TimedOut,
		Error,
	}

	/// <summary>
	/// Unknown is value 0 and matches no status class.
	/// </summary>
	public enum ResponseCategory {
		Unknown,
		Informational,// = 1xx
		Successful,// = 2xx
		Redirection,// = 3xx
		ClientError,// = 4xx
		ServerError,// = 5xx
	}

	/// <summary>
	/// Each option is a distinct bit. ALL_REQUEST is 6, ALL_RESPONSE is 24 and ALL is 31.
	/// </summary>
	[Flags]
	public enum RequestDumpOption {
		STATUS				= 1,
		REQUEST_HEADERS		= 2,
		REQUEST_BODY		= 4,
		RESPONSE_HEADERS	= 8,
		RESPONSE_BODY		= 16,
		ALL_REQUEST			= REQUEST_HEADERS | REQUEST_BODY,
		ALL_RESPONSE		= RESPONSE_HEADERS | RESPONSE_BODY,
		ALL					= STATUS | REQUEST_HEADERS | REQUEST_BODY | RESPONSE_HEADERS | RESPONSE_BODY,
	}
}
