using System;

namespace Seltalio.Common.Utility {
	/// <summary>
	/// Time helpers shared by the game's screens.
	/// </summary>
	public static class TimeUtility {
		/// <summary>
		/// The device time zone's offset from UTC at the given time, daylight saving included.
		/// </summary>
		public static TimeSpan GetCurrentTimeZoneUTCOffset( DateTime time ) {
			return TimeZoneInfo.Local.GetUtcOffset( time );
		}
	}
}
