/*
 * Variadic object factory delegate, plus an internal interface that exposes a metadata class Type.
 */
using System;
using Newtonsoft.Json.Utilities;

namespace Newtonsoft.Json.Serialization
{
	public delegate object ObjectConstructor<T>(params object[] args);

	internal interface IMetadataTypeAttribute
	{
		Type MetadataClassType { get; }
	}
}
