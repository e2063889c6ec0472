/*
 * Two member serialization modes: OptOut is the default value 0, and OptIn is 1.
 */
namespace Newtonsoft.Json
{
	public enum MemberSerialization
	{
		OptOut,
		OptIn
	}
}
