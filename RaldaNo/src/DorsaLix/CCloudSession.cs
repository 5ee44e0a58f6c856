/*
 * Persists a logged-in cloud user's session in TWS_CLOUD, keyed by its token, with the user's
 * container, company, domains, offer, an embedded copy of the role and activity timestamps.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using RaldaNo;

namespace DorsaLix
{
    [CTargetDatabase(EDorsaLix.TWS_CLOUD)]
    [BsonIgnoreExtraElements]
    public class CCloudSession
    {
        /// <summary>
        /// Token is the _id, so an empty token is replaced with a generated lowercase guid on
        /// insert.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string Token { get; set; }
        public string Email { get; set; }
        public string CloudUserGuid { get; set; }
        public string ContainerGuid { get; set; }
        public string CompanyGuid { get; set; }
        public string[] DomainsGuids { get; set; }
        public string Offer { get; set; }
        public CCloudRole Role { get; set; }
        public DateTime Start { get; set; }
        public DateTime LastActivity { get; set; }
        public ECloudState CloudState { get; set; }
    }
}
