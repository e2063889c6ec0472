/*
 * Reports that the video with the given VideoId was seen.
 */
namespace Seltalio.Titan.Service.DTO.Player
{
	public class VideoAdSeenRequest
	{
		public VideoAdSeenRequest()
		{
		}

		public int VideoId { get; set; }
	}
}
