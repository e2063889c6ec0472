/*
 * Two JSON formatting options: None takes the default value 0, and Indented is 1.
 */
namespace Newtonsoft.Json
{
	public enum Formatting
	{
		None,
		Indented
	}
}
