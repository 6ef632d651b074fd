/*
 * Empty data-contract reply to a photo upload that adds nothing to BaseResponse.
 */
using System.Runtime.Serialization;
 
namespace Pellelor.Moments.Server.Contracts.Messages.PhotosService
{
	[DataContract()]
	public class PostResponse : BaseResponse
	{
	}
}
