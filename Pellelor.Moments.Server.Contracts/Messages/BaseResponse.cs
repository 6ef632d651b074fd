/*
 * Empty data-contract root that each response class here inherits.
 */
using System.Runtime.Serialization;
 
namespace Pellelor.Moments.Server.Contracts.Messages
{
	[DataContract()]
	public class BaseResponse
	{
	}
}
