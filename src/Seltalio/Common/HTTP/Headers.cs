using System;
using System.Collections.Generic;

namespace Seltalio.Common.HTTP {

	/// <summary>
	/// Header fields of a request or response by name; names compare without regard to case, as in
	/// HTTP.
	/// </summary>
	public class Headers : Dictionary<string, string> {
		public Headers() : base( StringComparer.OrdinalIgnoreCase ) { }
	}
}
