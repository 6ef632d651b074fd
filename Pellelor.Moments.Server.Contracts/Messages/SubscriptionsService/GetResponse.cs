/*
 * Describes one subscription: its Guid, title, description, gallery string and a date span.
 * StartDate always holds a value, while EndDate may be null.
 */
using System;
using System.Runtime.Serialization;
 
namespace Pellelor.Moments.Server.Contracts.Messages.SubscriptionsService
{
	[DataContract()]
	public class GetResponse : BaseResponse
	{
		[DataMember()]
		public Guid Identifier { get; set; }

		[DataMember()]
		public string Title { get; set; }

		[DataMember()]
		public string Description { get; set; }

		[DataMember()]
		public DateTime StartDate { get; set; }

		[DataMember()]
		public DateTime? EndDate { get; set; }

		[DataMember()]
		public string Gallery { get; set; }
	}
}
