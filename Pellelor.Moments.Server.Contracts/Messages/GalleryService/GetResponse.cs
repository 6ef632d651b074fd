/*
 * Returns a gallery's title, description and photo array with version data. ServerVersion is
 * obsolete but keeps its DataMember attribute, so it still serializes alongside ApiVersion.
 */
using System;
using System.Runtime.Serialization;
using Pellelor.Moments.Server.Contracts.Data;
 
namespace Pellelor.Moments.Server.Contracts.Messages.GalleryService
{
	[DataContract()]
	public class GetResponse : BaseResponse
	{
		[DataMember()]
		public string Title { get; set; }

		[DataMember()]
		public string Description { get; set; }

		[DataMember()]
		public Photo[] Photos { get; set; }

		[DataMember(), Obsolete("Please use ApiVersion")]
		public Version ServerVersion { get; set; }

		[DataMember()]
		public Version ApiVersion { get; set; }
	}
}
