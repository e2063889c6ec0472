/*
 * A collection view that also exposes the object it wraps through UnderlyingCollection.
 */
using System.Collections;

namespace Newtonsoft.Json.Utilities
{
	internal interface IWrappedCollection : IEnumerable, ICollection, IList
	{
		object UnderlyingCollection { get; }
	}
}
