/*
 * Stores a user's subscription request in the TWS_CLOUDADMIN database: name, email, domain, three
 * phone numbers and whether it was accepted.
 */
using MongoDB.Bson.Serialization.Attributes;
using System.Runtime.Serialization;
using RaldaNo;
using DorsaLix;

namespace DorsaLix.Cloud
{
	[CTargetDatabase(EDorsaLix.TWS_CLOUDADMIN)]
	[BsonIgnoreExtraElements]
	[DataContract]
	public class CCloudUserRequestSubcription
	{
		/// <summary>
		/// userGuid is the _id; since CGuidGenerator looks for a property named Guid, an empty
		/// userGuid always gets a fresh guid.
		/// </summary>
		[BsonId(IdGenerator = typeof(CGuidGenerator))]
		[DataMember]
		public string userGuid { get; set; }
		[DataMember]
		public string lastName { get; set; }
		[DataMember]
		public string firstName { get; set; }
		[DataMember]
		public string email { get; set; }
		[DataMember]
		public string domain { get; set; }
		[DataMember]
		public string professionalNumber { get; set; }
		[DataMember]
		public string mobileNumber { get; set; }
		[DataMember]
		public string privateNumber { get; set; }
		[DataMember]
		public bool accepted { get; set; }
	}
}
