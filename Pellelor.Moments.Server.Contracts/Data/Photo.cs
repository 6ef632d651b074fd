/*
 * Carries one gallery photo as a data contract: its Guid, caption, highlight flag and a creation
 * time held as a double.
 */
using System;
using System.Runtime.Serialization;
 
namespace Pellelor.Moments.Server.Contracts.Data
{
	[DataContract()]
	public class Photo
	{
		[DataMember()]
		public Guid Identifier { get; set; }

		[DataMember()]
		public string Description { get; set; }

		[DataMember()]
		public bool IsHighlighted { get; set; }

		[DataMember()]
		public double CreatedTimestamp { get; set; }
	}
}
