/*
 * Account creation message whose only serialized member is the email address.
 */
using System.Runtime.Serialization;
 
namespace Pellelor.Moments.Server.Contracts.Messages.AccountsService
{
	[DataContract()]
	public class CreateRequest : BaseRequest
	{
		[DataMember()]
		public string Email { get; set; }
	}
}
