namespace Seltalio.Common.HTTP {

	/// <summary>
	/// One canned outcome a request can be given in place of a real fetch, for testing error
	/// handling (IRequest.simulatedRequestResults).
	/// </summary>
	public class SimulatedRequestResult {
	}
}
