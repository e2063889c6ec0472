/*
 * Internal contract for the analytics backend. It covers starting a session with an API key and
 * ending it, logging plain, parametrized and timed events with string-to-string parameters, page
 * views and errors. It also sets user profile fields, session continuation time and exception
 * capture, and turns debug logging on or off.
 */
using UnityEngine;
using System.Collections.Generic;

using Seltalio.Common.Social;
using Seltalio.Common.FlurryAnalytics.Internal;

namespace Seltalio.Common.FlurryAnalytics.Internal {

	internal interface IFlurryAnalyticsBridge {
		void StartSession( string apiKey );
		void EndSession();
		void LogEvent( string eventName );
		void LogEventWithParams( string eventName, Dictionary<string, string> parameters );
		void LogTimedEvent( string eventName );
		void LogTimedEventWithParams( string eventName, Dictionary<string, string> parameters );
		void EndTimedEvent( string eventName );
		void LogPageView();
		void LogError( string errorId, string message, string errorClass );
		void SetUserId( string userId );
		void SetAge( int age );
		void SetGender( Gender gender );
		void SetContinueSessionMillis( long milliseconds );
		void SetCaptureUncaughtExceptions( bool value );
		void SetDebugLogsEnabled( bool value );
	}
}
