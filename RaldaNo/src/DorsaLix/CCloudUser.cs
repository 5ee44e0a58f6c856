/*
 * Persists a cloud portal user in TWS_CLOUD: login details, language, container and role links,
 * signup information and MFA status. AuthorizedCompanies lives only in memory, while
 * IsDisplayedTuto defaults to true both for new objects and for stored documents that lack the
 * field.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using RaldaNo;
using DorsaLix.Cloud;

namespace DorsaLix
{
    [CTargetDatabase(EDorsaLix.TWS_CLOUD)]
    [BsonIgnoreExtraElements]
    public class CCloudUser
    {
        #region Serializable Properties

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string Guid { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public bool IsEnabled { get; set; }
        public string Name { get; set; }

        public string Language { get; set; }
        public string ContainerGuid { get; set; }
        public string RoleGuid { get; set; }

        public string RoleName { get; set; }

        public DateTime CreatedAt { get; set; }

        public string InitialOffer { get; set; }

        public string InitialContainerName { get; set; }

        public string SubscriptionToken { get; set; }

        public bool HasMFA { get; set; }

        #endregion
        #region temporary fields

        /// <summary>
        /// Excluded from the stored document, so it is null after loading until code fills it.
        /// </summary>
        [BsonIgnore]
        public CCloudCompany[] AuthorizedCompanies { get; set; }

        /// <summary>
        /// BsonDefaultValue(true) makes a missing element read back as true, matching the field
        /// initializer below.
        /// </summary>
        [BsonDefaultValue(true)]
        public bool IsDisplayedTuto
        {
            get { return _isDisplayedTuto; }
            set { _isDisplayedTuto = value; }
        }

        private bool _isDisplayedTuto = true;

        #endregion
    }
}
