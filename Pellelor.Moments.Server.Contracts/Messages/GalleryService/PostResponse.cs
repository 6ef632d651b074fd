/*
 * Upload reply that holds only version data. The obsolete ServerVersion keeps its DataMember
 * attribute, so it still serializes beside ApiVersion.
 */
using System;
using System.Runtime.Serialization;
 
namespace Pellelor.Moments.Server.Contracts.Messages.GalleryService
{
	[DataContract()]
	public class PostResponse : BaseResponse
	{
		[DataMember(), Obsolete("Please use ApiVersion")]
		public Version ServerVersion { get; set; }

		[DataMember()]
		public Version ApiVersion { get; set; }
	}
}
