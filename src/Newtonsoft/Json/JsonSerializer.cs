/*
 * Option enums for how the serializer treats nulls, default values, object creation, constructors,
 * type names, references, reference loops and missing members.
 */
using System;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Utilities;

namespace Newtonsoft.Json
{
	public enum NullValueHandling
	{
		Include,
		Ignore
	}

	[Flags]
	public enum DefaultValueHandling
	{
		Include,
		Ignore,
		Populate,
		/// <summary>
		/// Implicitly 3, the bitwise union Ignore | Populate (1 | 2).
		/// </summary>
		IgnoreAndPopulate
	}

	public enum ObjectCreationHandling
	{
		Auto,
		Reuse,
		Replace
	}

	public enum ConstructorHandling
	{
		Default,
		AllowNonPublicDefaultConstructor
	}

	[Flags]
	public enum TypeNameHandling
	{
		None = 0,
		Objects = 1,
		Arrays = 2,
		Auto = 4,
		/// <summary>
		/// All is Objects | Arrays (1 | 2 = 3) and leaves out Auto's bit 4.
		/// </summary>
		All = 3
	}

	[Flags]
	public enum PreserveReferencesHandling
	{
		None = 0,
		Objects = 1,
		Arrays = 2,
		All = 3
	}

	public enum ReferenceLoopHandling
	{
		Error,
		Ignore,
		Serialize
	}

	public enum MissingMemberHandling
	{
		Ignore,
		Error
	}
}
