/*
 * Holds one API key record together with the outcome of checking it: ErrorMessage carries any
 * failure and drives both IsValid and ThrowIfError.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using RaldaNo;

namespace DorsaLix
{
    public class CApiKey
    {
        public string Guid { get; set; }
        public DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public string Key { get; set; }
        public string CompanyGuid { get; set; }
        public string AdminUserGuid { get; set; }
        public int CountRequest { get; set; }
        /// <summary>
        /// Computed from ErrorMessage: true when it is null, empty or whitespace; the setter
        /// discards whatever is assigned.
        /// </summary>
        public bool IsValid { get { return string.IsNullOrWhiteSpace(ErrorMessage); } set { } }
        public string ErrorMessage { get; set; }
        public string ServerName { get; set; }
        public string App { get; set; }
        public EApiKeyType Type { get; set; }
        public EApiKeyScope Scope { get; set; }
        public DateTime TimeReference { get; set; }
        /// <summary>
        /// Throws CTwsException with ErrorMessage as its message when ErrorMessage is non-empty;
        /// otherwise returns.
        /// </summary>
        public void ThrowIfError()
        {
            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                throw new CTwsException(ErrorMessage);
            }
        }
    }
}
