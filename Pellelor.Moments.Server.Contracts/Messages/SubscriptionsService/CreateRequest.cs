/*
 * Subscription creation message with all UpdateRequest fields plus an email address.
 */
using System.Runtime.Serialization;
 
namespace Pellelor.Moments.Server.Contracts.Messages.SubscriptionsService
{
	[DataContract()]
	public class CreateRequest : UpdateRequest
	{
		[DataMember()]
		public string Email { get; set; }
	}
}
