/*
 * Photo upload message made of a description and raw bytes. XmlIgnore keeps the bytes out of
 * XmlSerializer output.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
 
namespace Pellelor.Moments.Server.Contracts.Messages.PhotosService
{
	[DataContract()]
	public class PostRequest
	{
		[DataMember()]
		public string Description { get; set; }

		[DataMember(), XmlIgnore]
		public byte[] Photo { get; set; }
	}
}
