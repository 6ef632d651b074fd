using System.Runtime.Serialization;
 
namespace Pellelor.Moments.Server.Contracts.Messages.SubscriptionsService
{
	/// <summary>
	/// Carries no data; success is signalled by the call completing.
	/// </summary>
	[DataContract()]
	public class UpdateResponse : BaseResponse
	{
	}
}
