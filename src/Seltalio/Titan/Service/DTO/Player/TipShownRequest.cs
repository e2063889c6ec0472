/*
 * Reports that the tip named by the Tip string was shown.
 */
namespace Seltalio.Titan.Service.DTO.Player
{
	public class TipShownRequest
	{
		public TipShownRequest()
		{
		}

		public string Tip { get; set; }
	}
}
