/*
 * A dictionary view that also exposes the object it wraps through UnderlyingDictionary.
 */
using System.Collections;

namespace Newtonsoft.Json.Utilities
{
	internal interface IWrappedDictionary : IEnumerable, IDictionary, ICollection
	{
		object UnderlyingDictionary { get; }
	}
}
