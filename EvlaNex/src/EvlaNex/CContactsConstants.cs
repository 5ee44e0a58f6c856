using System;
using TWS_Logger;

namespace EvlaNex
{
    // Names the contacts controller and its readers use.

    /// <summary>
    /// Property names given to IDatabase.Update.
    /// </summary>
    internal static class SqlUpdate
    {
        /// <summary>Contacts re-linked to another person: their PersonGuid is set.</summary>
        public const string eNoUpdatePerson = "PersonGuid";
    }

    internal static class CBase64
    {
        /// <summary>
        /// The password an editor sends back for "unchanged": Save keeps the stored one.
        /// </summary>
        public const string GENERIC_PASSWORD = "********";
    }

    internal static class CDirectories
    {
        /// <summary>
        /// Macros of an Exchange connection string, replaced per user (the Exchange 2003 reader
        /// writes the first two as literals).
        /// </summary>
        internal static class CContactsReaderExchange
        {
            public const string CONNECTION_STRING_MACRO_USERNAME = "{username}";
            public const string CONNECTION_STRING_MACRO_EMAIL = "{email}";
            /// <summary>The part of the e-mail address before '@'.</summary>
            public const string CONNECTION_STRING_MACRO_EMAIL_USERNAME = "{emailusername}";
        }
    }

    /// <summary>
    /// Parameter names.
    /// </summary>
    internal static class EParameter
    {
        /// <summary>A user's Google token.</summary>
        public const string GoogleToken = "GoogleToken";
    }

    internal static class parameter_keys
    {
        internal static class APPLICATION_PARAMETERS
        {
            /// <summary>The main application parameters.</summary>
            public const string MAIN = "MAIN";
        }
    }

    internal static class TWS_Guids
    {
        internal static class LocalPresence
        {
            /// <summary>Parameter name.</summary>
            public const string FORCE_PRESENCE_BACK_HOME = "FORCE_PRESENCE_BACK_HOME";
        }
    }

    internal static class CContactFieldMapMandantory
    {
        /// <summary>
        /// The field map of the picture field, as CContactsReaderBase passes it ("Picture").
        /// </summary>
        public const string MAPPING_FIELDTYPE_IMAGE = "Picture";
    }

    /// <summary>
    /// Key prefixes of the contact infos (phones).
    /// </summary>
    internal static class CContactInfos
    {
        public const string Private = "Private";
        public const string Fax = "Fax";
    }

    /// <summary>
    /// Formats of CContactsController.ToString.
    /// </summary>
    public enum EToStringContactOptions
    {
        Default = 0,
        WithCompanie = 1
    }

    internal static class CExceptionExtensions
    {
        /// <summary>
        /// Logs the exception as an error.
        /// </summary>
        public static void Error(this Exception e)
        {
            CLogger.Error(e);
        }
    }
}
