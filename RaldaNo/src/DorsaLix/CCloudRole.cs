/*
 * Defines a cloud user's permissions as a set of boolean Can* flags plus a type and hierarchy
 * level, stored in TWS_CLOUD. And and Or merge two roles flag by flag through reflection, so any
 * bool property added to the class automatically takes part in both merges.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Reflection;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{

    [CTargetDatabase(EDorsaLix.TWS_CLOUD)]
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CCloudRole
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public ERoleType Type { get; set; }
        [DataMember]
        public int Hierarchy { get; set; }
        [DataMember]
        public bool CanLogIn { get; set; }
        [DataMember]
        public bool CanManageCloudUsers { get; set; }
        [DataMember]
        public bool CanManageTwsUsers { get; set; }
        [DataMember]
        public bool CanCreateDeleteTwsUsers { get; set; }
        [DataMember]
        public bool CanManageRoles { get; set; }
        [DataMember]
        public bool CanManagePbxLinks { get; set; }
        [DataMember]
        public bool CanManageDirectories { get; set; }
        [DataMember]
        public bool CanManagePaymentInfos { get; set; }
        [DataMember]
        public bool CanManageCompanies { get; set; }
        [DataMember]
        public bool CanManagePhoneQueues { get; set; }
        [DataMember]
        public bool CanManageDashboard { get; set; }
        [DataMember]
        public bool CanManageApiKeys { get; set; }
        [DataMember]
        public bool CanManageSdaRanges { get; set; }

        /// <summary>
        /// Returns a new role where each bool flag is true only if it is true in both this role and
        /// offerRole; e.g. CanLogIn true here and false there gives false. Type becomes NONE,
        /// Hierarchy is copied from this role only, and Guid and Name stay null. offerRole must not
        /// be null, since reading its properties would throw.
        /// </summary>
        public CCloudRole And(CCloudRole offerRole)
        {
            CCloudRole and_role = new CCloudRole();
            and_role.Type = ERoleType.NONE;
            and_role.Hierarchy = Hierarchy;
            foreach (PropertyInfo p in typeof(CCloudRole).GetProperties())
            {
                if (p.PropertyType == typeof(bool))
                {
                    bool val1 = (bool)p.GetValue(this, null);
                    bool val2 = (bool)p.GetValue(offerRole, null);
                    bool resand = val1 && val2;
                    p.SetValue(and_role, resand, null);
                }
            }
            return and_role;
        }

        /// <summary>
        /// Same construction as And, but each flag is true when either role grants it; e.g.
        /// CanManageRoles false here and true in offerRole gives true. The non-short-circuit |
        /// gives the same result as || for bools.
        /// </summary>
        public CCloudRole Or(CCloudRole offerRole)
        {
            CCloudRole and_role = new CCloudRole();
            and_role.Type = ERoleType.NONE;
            and_role.Hierarchy = Hierarchy;
            foreach (PropertyInfo p in typeof(CCloudRole).GetProperties())
            {
                if (p.PropertyType == typeof(bool))
                {
                    bool val1 = (bool)p.GetValue(this, null);
                    bool val2 = (bool)p.GetValue(offerRole, null);
                    bool resand = val1 | val2;
                    p.SetValue(and_role, resand, null);
                }
            }
            return and_role;
        }

    }
}
