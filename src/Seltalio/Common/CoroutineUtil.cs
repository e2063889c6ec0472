using System.Collections;

using UnityEngine;

namespace Seltalio.Common {

	/// <summary>
	/// Runs coroutines for code that is not a MonoBehaviour, on one hidden object that survives
	/// scene loads and is made on first use.
	/// </summary>
	public static class CoroutineUtil {
		private static MonoBehaviour _runner;

		public static MonoBehaviour _coroutineRunner {
			get {
				if( _runner == null ) {
					var go = new GameObject( "CoroutineUtil" );
					go.hideFlags = HideFlags.HideAndDontSave;
					Object.DontDestroyOnLoad( go );
					_runner = go.AddComponent<Runner>();
				}
				return _runner;
			}
		}

		private class Runner : MonoBehaviour { }

		public static Coroutine StartCoroutine( IEnumerator routine ) {
			return _coroutineRunner.StartCoroutine( routine );
		}
	}
}
