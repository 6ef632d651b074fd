/*
 * Subscription deletion message whose only member is a deletion date that may be null.
 */
using System;
using System.Runtime.Serialization;
 
namespace Pellelor.Moments.Server.Contracts.Messages.SubscriptionsService
{
	[DataContract()]
	public class DeleteRequest : BaseRequest
	{
		[DataMember()]
		public DateTime? DeletedDate { get; set; }
	}
}
