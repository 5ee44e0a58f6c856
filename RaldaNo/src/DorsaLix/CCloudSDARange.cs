/*
 * Stores a range bounded by the Start and End strings and assigned to a domain in TWS_CLOUD, with
 * Taken marking whether it is in use.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
	[CTargetDatabase(EDorsaLix.TWS_CLOUD)]
	[BsonIgnoreExtraElements]
	[DataContract]
	public class CCloudSDARange
	{
		[BsonId(IdGenerator = typeof(CGuidGenerator))]
		[DataMember]
		public string Guid { get; set; }
		[DataMember]
		public string Start { get; set; }
		[DataMember]
		public string End { get; set; }
		[DataMember]
		public bool Taken { get; set; }
		[DataMember]
		public string DomainGuid { get; set; }
	}
}
