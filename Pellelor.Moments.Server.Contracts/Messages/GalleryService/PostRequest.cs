/*
 * Gallery upload message carrying raw photo bytes, a description, the creator and the client
 * version. XmlIgnore keeps the bytes out of XmlSerializer output, while DataContractSerializer
 * still includes them.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
 
namespace Pellelor.Moments.Server.Contracts.Messages.GalleryService
{
	[DataContract()]
	public class PostRequest : BaseRequest
	{
		[DataMember(), XmlIgnore]
		public byte[] Photo { get; set; }

		[DataMember()]
		public string Description { get; set; }

		[DataMember()]
		public string Creator { get; set; }

		[DataMember()]
		public Version ClientVersion { get; set; }
	}
}
