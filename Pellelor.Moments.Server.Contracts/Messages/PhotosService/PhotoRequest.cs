/*
 * Names one photo by its subscription and photo Guids and has no data-contract attributes.
 */
using System;
 
namespace Pellelor.Moments.Server.Contracts.Messages.PhotosService
{
	public class PhotoRequest
	{
		public Guid SubscriptionIdentifier { get; set; }

		public Guid Identifier { get; set; }
	}
}
