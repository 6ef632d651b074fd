/*
 * Subscription edit message and base of the subscription CreateRequest: a title, a description and
 * an upload window. The window's start is a plain DateTime and its end may be null.
 */
using System;
using System.Runtime.Serialization;
 
namespace Pellelor.Moments.Server.Contracts.Messages.SubscriptionsService
{
	[DataContract()]
	public class UpdateRequest : BaseRequest
	{
		[DataMember()]
		public string Title { get; set; }

		[DataMember()]
		public string Description { get; set; }

		[DataMember()]
		public DateTime UploadStartDate { get; set; }

		[DataMember()]
		public DateTime? UploadEndDate { get; set; }
	}
}
