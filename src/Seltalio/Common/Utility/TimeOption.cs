namespace Seltalio.Common.Utility {
	/// <summary>
	/// Option enumerator to decide which time to used across Unity scripts. Secure against platforms that do not support non-scaled times.
	/// </summary>
	public enum TimeOption {
		/// <summary>
		/// ScaledTime is 0, so an unset field uses scaled time.
		/// </summary>
		ScaledTime		= 0,
		UnscaledTime	= 1
	}
}
