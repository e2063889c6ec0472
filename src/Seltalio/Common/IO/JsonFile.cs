using System;
using System.IO;

using Newtonsoft.Json;

using UnityEngine;

namespace Seltalio.Common.IO {

	/// <summary>
	/// Keeps one object as a JSON file in the player data folder (Application.persistentDataPath).
	/// </summary>
	public static class JsonFile {

		/// <summary>
		/// The stored object, or null when the file is missing or cannot be read.
		/// </summary>
		public static T Read<T>( string fileName ) where T : class {
			var path = Path.Combine( Application.persistentDataPath, fileName );
			if( !File.Exists( path ) ) {
				return null;
			}
			try {
				return JsonConvert.DeserializeObject<T>( File.ReadAllText( path ) );
			} catch( Exception e ) {
				Debug.LogError( "Cannot read " + path + ": " + e.Message );
				return null;
			}
		}

		/// <summary>
		/// Writes to a temporary file first, so an interrupted write leaves the old file whole.
		/// </summary>
		public static void Write( string fileName, object value ) {
			var path = Path.Combine( Application.persistentDataPath, fileName );
			Directory.CreateDirectory( Application.persistentDataPath );
			File.WriteAllText( path + ".tmp", JsonConvert.SerializeObject( value, Formatting.Indented ) );
			File.Move( path + ".tmp", path, true );
		}
	}
}
