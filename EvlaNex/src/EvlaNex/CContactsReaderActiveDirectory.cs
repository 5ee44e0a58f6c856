/*
 * Supplies preset directory settings for an Active Directory source. It takes the LDAP reader's
 * base template and overwrites its connection, filter and field mappings, and leaves the reading
 * itself to the inherited LDAP reader.
 */
#region Imports

using System.Collections.Generic;
using RaldaNo;
using DorsaLix;

#endregion

namespace EvlaNex
{
    public class CContactsReaderActiveDirectory : CContactsReaderLdap
    {
        #region Properties

        /// <summary>
        /// Each get calls base.Template and overwrites its values before returning it, so any
        /// setting not listed here keeps the base value.
        /// </summary>
        public override CDirectory Template
        {
            get
            {
                CDirectory template = base.Template;

                template.Name = "Active directory";
                template.Host = "1.2.3.4";
                template.Port = 389;
                template.ServerType = EDirectoryServerType.ActiveDirectory;
                template.ConnectionString = "";
                template.Username = "username@domain.local";
                template.Password = "";
                // Keeps person-category user objects that have a mail attribute, and excludes
                // entries that match the useraccountcontrol clause.
                template.Filter = "(&(&(objectClass=user)(objectcategory=person)(!(useraccountcontrol:1.2.840.113556.1.4.803:=2)))(mail=*))";
                template.PageSize = 1000;

                template.Fields = new CContact();
                template.Fields.Firstname = "givenName";
                template.Fields.Lastname = "sn";
                template.Fields.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                template.Fields.Emails = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                template.Fields.Emails.Add(new CContactInfo() { Key = "Email", Label = "Email", Value = "Email", Type = EContactInfoType.EMail });

                template.Fields.DirectoryInfos = new CDirectoryInfos();
                // Entries are matched externally by cn, and the single internal key refers to the
                // Email entry added above by its Key.
                template.Fields.DirectoryInfos.ExternalKey = "cn";
                template.Fields.DirectoryInfos.InternalKeys = new List<string>(new string[] { "Email" });

                return template;
            }
        }

        #endregion
    }
}
