/*
 * Account activation message that pairs an email with its activation key, serialized as a data
 * contract.
 */
using System.Runtime.Serialization;
 
namespace Pellelor.Moments.Server.Contracts.Messages.AccountsService
{
	[DataContract()]
	public class ActivateRequest : BaseRequest
	{
		[DataMember()]
		public string Email { get; set; }

		[DataMember()]
		public string ActivationKey { get; set; }
	}
}
