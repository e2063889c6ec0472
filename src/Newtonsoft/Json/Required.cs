/*
 * Three requirement levels for a value: Default (0), AllowNull and Always.
 */
namespace Newtonsoft.Json
{
	public enum Required
	{
		Default,
		AllowNull,
		Always
	}
}
