/*
 * Photo metadata update carrying a description and a highlight flag that may be null as well as
 * true or false.
 */
using System.Runtime.Serialization;
 
namespace Pellelor.Moments.Server.Contracts.Messages.PhotosService
{
	[DataContract()]
	public class UpdateMetadataRequest : BaseRequest
	{
		[DataMember()]
		public string Description { get; set; }

		[DataMember()]
		public bool? IsHighlighted { get; set; }
	}
}
