/*
 * Empty data-contract root that several request messages here derive from.
 */
using System.Runtime.Serialization;
 
namespace Pellelor.Moments.Server.Contracts.Messages
{
	[DataContract()]
	public class BaseRequest
	{
	}
}
