/*
 * Empty data-contract reply to account creation that adds no members to BaseResponse.
 */
using System.Runtime.Serialization;
 
namespace Pellelor.Moments.Server.Contracts.Messages.AccountsService
{
	[DataContract()]
	public class CreateResponse : BaseResponse
	{
	}
}
