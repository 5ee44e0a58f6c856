using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// Progress and outcome of a directory synchronisation: status, counts and errors.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CSyncResult
    {
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public EDirectoryUpdateStatus Status { get; set; }

        [DataMember]
        public bool? Successful { get; set; }

        [DataMember]
        public bool AuthenticationError { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public int Total { get; set; }

        [DataMember]
        public int Created { get; set; }

        [DataMember]
        public int Updated { get; set; }

        [DataMember]
        public int Deleted { get; set; }

        [DataMember]
        public int Ignored { get; set; }

        [DataMember]
        public int Failed { get; set; }

        /// <summary>
        /// In seconds.
        /// </summary>
        [DataMember]
        public int Duration { get; set; }

        [DataMember]
        public DateTime DateEnd { get; set; }

        /// <summary>
        /// Contacts handled so far: created, updated, ignored and failed.
        /// </summary>
        public int CurrentTotal()
        {
            return Created + Updated + Ignored + Failed;
        }

        /// <summary>
        /// Sets the counts back to zero before a new run.
        /// </summary>
        public void Reset()
        {
            Total = 0;
            Created = 0;
            Updated = 0;
            Deleted = 0;
            Ignored = 0;
            Failed = 0;
        }
    }
}
