using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// A source of contacts (LDAP, Exchange, database, CRM...): how to reach it and how its fields map to a contact.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CDirectory
    {
        /// <summary>
        /// The id is filled in by CGuidGenerator on insert when empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string DomainGuid { get; set; }

        [DataMember]
        public CDomainInfos DomainInfos { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public EDirectoryType Type { get; set; }

        [DataMember]
        public EDirectoryServerType ServerType { get; set; }

        [DataMember]
        public EDirectory TDirectory { get; set; }

        [DataMember]
        public EIntegrationType IntegrationType { get; set; }

        [DataMember]
        public string Host { get; set; }

        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public string Username { get; set; }

        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Password of the PBX directory (PbxA5000).
        /// </summary>
        [DataMember]
        public string PbxPass { get; set; }

        [DataMember]
        public string Token { get; set; }

        [DataMember]
        public string ConnectionString { get; set; }

        [DataMember]
        public string Database { get; set; }

        [DataMember]
        public string Table { get; set; }

        [DataMember]
        public string Domain { get; set; }

        [DataMember]
        public string Filter { get; set; }

        [DataMember]
        public int PageSize { get; set; }

        [DataMember]
        public int SizeLimit { get; set; }

        [DataMember]
        public int Priority { get; set; }

        [DataMember]
        public bool Syncable { get; set; }

        [DataMember]
        public bool UseDialingPlan { get; set; }

        /// <summary>
        /// Template contact: each field holds the name of the directory field it is read from.
        /// </summary>
        [DataMember]
        public CContact Fields { get; set; }

        [DataMember]
        public EUserImportSynchroType SynchroType { get; set; }

        /// <summary>
        /// Guid of the group that imported users are added to.
        /// </summary>
        [DataMember]
        public string AddInGroup { get; set; }

        [DataMember]
        public CSyncResult LastSync { get; set; }
    }
}
