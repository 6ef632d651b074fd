/*
 * Sets one photo's highlight flag, addressed by photo and subscription Guids, and is not a data
 * contract.
 */
using System;
 
namespace Pellelor.Moments.Server.Contracts.Messages.PhotosService
{
	public class UpdateHighlightedRequest
	{
		public Guid Identifier { get; set; }

		public Guid SubscriptionIdentifier { get; set; }

		public bool IsHighlighted { get; set; }
	}
}
