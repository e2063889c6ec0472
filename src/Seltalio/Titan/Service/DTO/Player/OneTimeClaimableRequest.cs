/*
 * Claims a one-time claimable identified by its type string.
 */
using System;

namespace Seltalio.Titan.Service.DTO.Player
{
	public class OneTimeClaimableRequest
	{
		public OneTimeClaimableRequest()
		{
		}

		public String OneTimeClaimableType { get; set; }
	}
}
