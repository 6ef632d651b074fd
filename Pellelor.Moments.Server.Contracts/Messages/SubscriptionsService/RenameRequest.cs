/*
 * Carries the new gallery string for ISubscriptionsService.Rename as its only serialized member.
 */
using System.Runtime.Serialization;
 
namespace Pellelor.Moments.Server.Contracts.Messages.SubscriptionsService
{
	[DataContract()]
	public class RenameRequest : BaseRequest
	{
		[DataMember()]
		public string Gallery { get; set; }
	}
}
