/*
 * Defines two LDAP contact readers, CContactsReaderA5000Ext and CContactsReaderA5000Int, which
 * change the base reader through preset Template values for server type, filter and field mapping.
 * The Int reader also overrides getFieldRawValue. For each contact it fetches the Picture mapping
 * over HTTP using the Telephone numbers already on that contact, and every other field goes
 * through the base reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaNo;
using DorsaLix;
using TWS_Logger;

namespace EvlaNex
{
    public class CContactsReaderA5000Ext : CContactsReaderLdap
    {
        public override CDirectory Template
        {
            get
            {
                CDirectory template = base.Template;

                template.Name = "A5000_Ext";
                template.Host = "1.2.3.4";
                template.Port = 389;
                template.ServerType = EDirectoryServerType.A5000Ext;
                template.ConnectionString = "O=DEFAULT";
                template.Username = "cn=User,O=DEFAULT";
                template.Password = "userpassword";
                // Keeps Person entries that have a Telephone and whose controlType is not 1.
                template.Filter = "(&(objectClass=Person)(!(controlType=1))(Telephone=*))";

                template.Fields = new CContact();
                template.Fields.Firstname = "givenName";
                template.Fields.Lastname = "displayName";
                template.Fields.Company = "company";
                template.Fields.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                template.Fields.Emails = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                // Key is the attribute name used for lookup; the first two entries carry RedList
                // PRIVATE and the Internal entry has none.
                template.Fields.Phones.Add(new CContactInfo() { Key = "Extension", Label = "Extension", Value = "Extension", RedList = "PRIVATE", Type = EContactInfoType.EPhone });
                template.Fields.Phones.Add(new CContactInfo() { Key = "Telephone", Label = "Telephone", Value = "Telephone", RedList = "PRIVATE", Type = EContactInfoType.EWork });
                template.Fields.Phones.Add(new CContactInfo() { Key = "Interne", Label = "Internal", Value = "Internal", Type = EContactInfoType.EPhone });
                template.Fields.Emails.Add(new CContactInfo() { Key = "Email", Label = "Email", Value = "Email", Type = EContactInfoType.EMail });

                template.Fields.DirectoryInfos = new CDirectoryInfos();
                // Contacts are matched externally on OtherTelephone and internally on the Email
                // entry.
                template.Fields.DirectoryInfos.ExternalKey = "OtherTelephone";
                template.Fields.DirectoryInfos.InternalKeys = new List<string>(new string[] { "Email" });

                return template;
            }
        }
    }
    
    public class CContactsReaderA5000Int : CContactsReaderLdap
    {
        /// <summary>
        /// Tries the phones in order and returns the first picture that downloads. A failure on one
        /// phone is logged and the next is tried, and null comes back when none succeeds or the
        /// contact has no phones.
        /// </summary>
        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
        {
            if (fieldMap == "Picture" && !string.IsNullOrWhiteSpace(fieldName))
            {
                if (currentContact != null && currentContact.Phones != null)
                {
                    // Only keys starting with Telephone match, which in the template below is the
                    // Telephone entry and not JobTelephone1 or JobTelephone2, and blank values are
                    // skipped; the picture therefore depends on phone values already set on
                    // currentContact.
                    foreach (var phone in currentContact.Phones.Where(p => p.Key.StartsWith("Telephone") && !string.IsNullOrWhiteSpace(p.Value)))
                    {
                        try
                        {
                            // fieldName is reassigned, so the host swap and the trailing ? take
                            // effect on the first pass and later passes reuse the result; the host
                            // text in the template's Picture URL is replaced by the configured
                            // _directory.Host.
                            fieldName = fieldName.Replace("1.2.3.4", _directory.Host);
                            if (!fieldName.EndsWith("?"))
                            {
                                fieldName += "?";
                            }
                            // Example: a Picture value ending in getpicture gains a ?, so phone
                            // 1234 gives ...getpicture?1234&format=base64, which is fetched as
                            // JPEG under the contact's Guid.
                            string filter = fieldName + phone.Value + "&format=base64";
                            return downloadPicture(currentContact.Guid, filter, "image/jpeg", false);
                        }
                        catch (Exception xcp)
                        {
                            CLogger.Error(xcp);
                        }
                    }
                }
                return null;
            }
            else
            {
                // Any field other than Picture, and a Picture mapping that is blank, is read by
                // the base LDAP reader.
                return base.getFieldRawValue(fieldName, fieldMap, currentContact);
            }
        }

        public override CDirectory Template
        {
            get
            {
                CDirectory template = base.Template;

                template.Name = "A5000_Int";
                template.Host = "1.2.3.4";
                template.Port = 389;
                template.ServerType = EDirectoryServerType.A5000;
                template.ConnectionString = "o=DEFAULT";
                template.Username = "cn=User,O=DEFAULT";
                template.Password = "userpassword";
                // Keeps Person entries whose controlType is not 1 and that have at least one of
                // the four telephone attributes.
                template.Filter = "(&(objectClass=Person)(!(controlType=1))(|(Telephone=*)(JobTelephone1=*)(JobTelephone2=*)(MobileTelephone=*)))";

                template.Fields = new CContact();
                template.Fields.Firstname = "givenName";
                template.Fields.Lastname = "displayName";
                template.Fields.Company = "company";
                // getFieldRawValue replaces the host part of this URL with the configured host
                // when the picture is read.
                template.Fields.Picture = "http://1.2.3.4/scripts/ThomsonLocate.dll?getpicture";
                template.Fields.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                template.Fields.Emails = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                // Of the phone entries below, only Telephone is used for the picture lookup.
                template.Fields.Phones.Add(new CContactInfo() { Key = "Extension", Label = "Extension", Value = "Extension", RedList = "http://203.0.113.10/scripts/ThomsonLocate.dll?logcall&name=%23name&num=%23use+number", Type = EContactInfoType.EPhone });
                template.Fields.Phones.Add(new CContactInfo() { Key = "JobTelephone1", Label = "Extension", Value = "Professional telephone", RedList = "http://203.0.113.10/scripts/ThomsonLocate.dll?logcall&name=%23name&num=%23use+number", Type = EContactInfoType.EPhone });
                template.Fields.Phones.Add(new CContactInfo() { Key = "JobTelephone2", Label = "Extension", Value = "Professional telephone 2", RedList = "http://203.0.113.10/scripts/ThomsonLocate.dll?logcall&name=%23name&num=%23use+number", Type = EContactInfoType.EPhone });
                template.Fields.Phones.Add(new CContactInfo() { Key = "Telephone", Label = "Telephone", Value = "Telephone", RedList = "http://203.0.113.10/scripts/ThomsonLocate.dll?logcall&name=%23name&num=%23use+number", Type = EContactInfoType.EWork });
                template.Fields.Phones.Add(new CContactInfo() { Key = "Interne", Label = "Internal", Value = "Internal", Type = EContactInfoType.EPhone });
                template.Fields.Emails.Add(new CContactInfo() { Key = "Email", Label = "Email", Value = "Email", Type = EContactInfoType.EMail });

                template.Fields.DirectoryInfos = new CDirectoryInfos();
                template.Fields.DirectoryInfos.ExternalKey = "OtherTelephone";
                template.Fields.DirectoryInfos.InternalKeys = new List<string>(new string[] { "Email" });

                return template;
            }
        }
    }
}
