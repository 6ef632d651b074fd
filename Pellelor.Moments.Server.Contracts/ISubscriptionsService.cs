/*
 * Declares synchronous subscription operations keyed by a subscription Guid: renaming its gallery
 * from a RenameRequest, deleting one photo, and a rename options call that returns a raw
 * HttpResponseMessage.
 */
using System;
using System.Net.Http;
using Pellelor.Moments.Server.Contracts.Messages.SubscriptionsService;
 
namespace Pellelor.Moments.Server.Contracts
{
	/// <summary>
	/// Supports operations on the API's Subscriptions Service.
	/// </summary>
	public interface ISubscriptionsService
	{
		HttpResponseMessage RenameHttpOptions(Guid subscriptionIdentifier);

		void Rename(Guid subscriptionIdentifier, RenameRequest request);

		void DeletePhoto(Guid subscriptionIdentifier, Guid photoIdentifier);
	}
}
