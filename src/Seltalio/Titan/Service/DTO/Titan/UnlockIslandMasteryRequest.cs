/*
 * Unlocks island mastery for the skin SkinId of the titan TitanId.
 */
namespace Seltalio.Titan.Service.DTO.Titan
{
    public class UnlockIslandMasteryRequest
    {
        public UnlockIslandMasteryRequest()
        {
        }

        public int TitanId { get; set; }
        public int SkinId { get; set; }
    }
}
