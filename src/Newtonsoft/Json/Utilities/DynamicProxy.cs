/*
 * MethodCall takes a typed target and variadic arguments and returns TResult.
 */
using System.Reflection.Emit;
using Newtonsoft.Json.Serialization;

namespace Newtonsoft.Json.Utilities
{
	public delegate object D1();

	internal delegate TResult MethodCall<T, TResult>(T target, params object[] args);
}
