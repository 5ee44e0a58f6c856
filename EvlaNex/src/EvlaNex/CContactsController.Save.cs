/*
 * Normalizes a contact, links it to other records that share its first email, and saves it through
 * CContext.Database. Save mutates the caller's CContact in place: it cleans and renumbers the
 * collections, fills SIP settings for new devices and resolves PersonGuid from matching records.
 * It then restores or clears password placeholder values and saves. After the save it updates the
 * login token, search index, profiles and update signals that depend on the stored row. The class
 * flags settingFlagOne and settingFlagTwo widen the match lookup beyond the domain and enable the
 * company-level record step. GenerateSipPassword only feeds the SIP auto-configuration branch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using Telvirex.TWS.GenericClass;
using TWS_Interfaces;
using TWS_Logger;

namespace EvlaNex
{
    public partial class CContactsController : IContactsController
    {
        /// <summary>
        /// Builds a random secret as lowercase hex. For example, the bytes 0x0A,0xFF become "0A-FF"
        /// from BitConverter, then "0aff" once the dashes are removed and the text is lowercased.
        /// With 16 bytes the result is always 32 characters.
        /// </summary>
        private static string GenerateSipPassword()
        {
            byte[] bytes = new byte[16];
            // Fills all 16 bytes from the platform's cryptographic random generator. The provider
            // is disposed as soon as the bytes are read.
            using (var rng = new RNGCryptoServiceProvider()) rng.GetBytes(bytes);
            return BitConverter.ToString(bytes).Replace("-", "").ToLower();
        }

        /// <summary>
        /// Validates, normalizes and persists a contact, and returns the saved entity in the
        /// CResult. Any exception, including the missing DomainGuid check and a failed database
        /// save, is caught at the end and reported through ErrorMessage instead of being thrown.
        /// When index is false the search index is not refreshed, and the same flag is passed to
        /// the nested save of the company record.
        /// </summary>
        public CResult<CContact> Save(CContact contact, bool index = true)
        {
            CResult<CContact> result = new CResult<CContact>();
            try
            {
                // A domain is required because the directory lookup, the duplicate lookup and the
                // company record all filter on DomainGuid.
                if (String.IsNullOrEmpty(contact.DomainGuid)) throw new CTwsException("Missing domain Guid");
                // A contact with a non-empty username is treated as a user, and IsUser is forced
                // to true here. Usernames and email values are lowercased so later comparisons and
                // internal keys do not depend on case.
                if (contact.UserInfos != null && !String.IsNullOrEmpty(contact.UserInfos.Username))
                {
                    contact.UserInfos.Username = contact.UserInfos.Username.ToLower();
                    contact.IsUser = true;
                    if (contact.Devices != null && contact.Devices.Count > 0) contact.Devices.ForEach(w => { w.Number = CTools.RemoveBeginPhoneSeparator(w.Number); });
                    if (contact.Emails != null) foreach (var item in contact.Emails) { if (item != null && item.Value != null && !String.IsNullOrWhiteSpace(item.Value)) item.Value = item.Value.ToLower(); }

                    if (contact.DirectoryInfos == null) contact.DirectoryInfos = new CDirectoryInfos();
                    // When no directory is set, the contact is placed in the domain's eLocal
                    // directory. FirstOrDefault leaves the Guid null if the domain has none.
                    if (String.IsNullOrWhiteSpace(contact.DirectoryInfos.DirectoryGuid)) contact.DirectoryInfos.DirectoryGuid = CContext.Database.Queryable<CDirectory>().Where(w => w.DomainGuid == contact.DomainGuid && w.ServerType == EDirectoryServerType.eLocal).Select(s => s.Guid).FirstOrDefault();
                    // Only in the TWS variant are device numbers passed through
                    // RemoveEmergencyNumbers, after the separator cleanup above.
                    if (CContext.Variant == ETwsVariant.TWS && contact.Devices != null && contact.Devices.Count > 0) contact.Devices.ForEach(w => w.Number = CTools.RemoveEmergencyNumbers(w.Number));
                }
                // Non-user contacts also need DirectoryInfos, because the phone renumbering and
                // the cache lookup below read DirectoryGuid from it.
                if (contact.DirectoryInfos == null) contact.DirectoryInfos = new CDirectoryInfos();

                // Entries with a blank Key or Value are dropped from every collection. This also
                // guarantees that the Key.Contains calls in the renumbering loop never see a null
                // key.
                if (contact.Phones != null) contact.Phones.RemoveAll(w => String.IsNullOrWhiteSpace(w.Key) || String.IsNullOrWhiteSpace(w.Value));
                if (contact.Emails != null) contact.Emails.RemoveAll(w => String.IsNullOrWhiteSpace(w.Key) || String.IsNullOrWhiteSpace(w.Value));
                if (contact.Urls != null) contact.Urls.RemoveAll(w => String.IsNullOrWhiteSpace(w.Key) || String.IsNullOrWhiteSpace(w.Value));
                if (contact.Addresses != null) contact.Addresses.RemoveAll(w => String.IsNullOrWhiteSpace(w.Key) || String.IsNullOrWhiteSpace(w.Value));
                if (contact.Customs != null) contact.Customs.RemoveAll(w => String.IsNullOrWhiteSpace(w.Key) || String.IsNullOrWhiteSpace(w.Value));

                // Collections that end up empty are stored as null rather than as empty lists.
                if (contact.Phones != null && contact.Phones.Count == 0) contact.Phones = null;
                if (contact.Emails != null && contact.Emails.Count == 0) contact.Emails = null;
                if (contact.Urls != null && contact.Urls.Count == 0) contact.Urls = null;
                if (contact.Addresses != null && contact.Addresses.Count == 0) contact.Addresses = null;
                if (contact.Customs != null && contact.Customs.Count == 0) contact.Customs = null;
                // A contact with no phones but with at least one device gets the first device
                // number as a "PHONE_W" phone labelled "WorkDevice". This only happens when a
                // directory is known. Without one, Phones is left as an empty collection. Failures
                // here are logged and the save continues.
                if (contact.Phones == null || contact.Phones.Count == 0)
                {
                    try
                    {
                        if (contact.Devices != null && contact.Devices.Count > 0)
                        {
                            if (contact.Phones == null) contact.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                            if (contact.DirectoryInfos != null && !String.IsNullOrWhiteSpace(contact.DirectoryInfos.DirectoryGuid))
                            {
                                CContactInfo info = new CContactInfo() { Key = "PHONE_W", RawValue = contact.Devices[0].Number, Type = EContactInfoType.eNumber, Value = contact.Devices[0].Number, Label = "WorkDevice" };
                                contact.Phones.Add(info);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                    }
                }

                // Phones are sorted by Key and re-keyed per prefix as prefix, running index,
                // underscore, DirectoryGuid. For example, "PHONE_W" and "PHONE_H" in directory d
                // become "PHONE_W0_d" and "PHONE_H0_d". The list is then rebuilt in the order W,
                // E, F, H, M. Entries whose key matches none of the five prefixes are removed by
                // the Clear and not added back.
                if (contact.Phones != null)
                {
                    List<CContactInfo> newnumbers = new List<CContactInfo>();
                    List<CContactInfo> newnumberse = new List<CContactInfo>();
                    List<CContactInfo> newnumberss = new List<CContactInfo>();
                    List<CContactInfo> newnumbensp = new List<CContactInfo>();
                    List<CContactInfo> newnumbenspd = new List<CContactInfo>();
                    // Because keys are sorted first, an existing "PHONE_W1_x" keeps its order
                    // relative to "PHONE_W2_x" and takes the next free index.
                    foreach (var item in contact.Phones.OrderBy(w => w.Key))
                    {
                        if (item.Key.Contains("PHONE_W"))
                        {
                            item.Key = "PHONE_W" + newnumbers.Count + "_" + contact.DirectoryInfos.DirectoryGuid;
                            newnumbers.Add(item);
                        }
                        else if (item.Key.Contains("PHONE_E"))
                        {
                            item.Key = "PHONE_E" + newnumberse.Count + "_" + contact.DirectoryInfos.DirectoryGuid;
                            newnumberse.Add(item);
                        }
                        else if (item.Key.Contains("PHONE_H"))
                        {
                            item.Key = "PHONE_H" + newnumberss.Count + "_" + contact.DirectoryInfos.DirectoryGuid;
                            newnumberss.Add(item);
                        }
                        else if (item.Key.Contains("PHONE_F"))
                        {
                            item.Key = "PHONE_F" + newnumbensp.Count + "_" + contact.DirectoryInfos.DirectoryGuid;
                            newnumbensp.Add(item);
                        }
                        else if (item.Key.Contains("PHONE_M"))
                        {
                            item.Key = "PHONE_M" + newnumbenspd.Count + "_" + contact.DirectoryInfos.DirectoryGuid;
                            newnumbenspd.Add(item);
                        }
                    }
                    contact.Phones.Clear();
                    contact.Phones.AddRange(newnumbers);
                    contact.Phones.AddRange(newnumberse);
                    contact.Phones.AddRange(newnumbensp);
                    contact.Phones.AddRange(newnumberss);
                    contact.Phones.AddRange(newnumbenspd);
                }

                // CreatedOn must be set before a Guid is assigned further down, since an empty
                // Guid is what marks the contact as new here. UpdatedOn is refreshed on every
                // save.
                if (String.IsNullOrEmpty(contact.Guid) || contact.CreatedOn == DateTime.MinValue) contact.CreatedOn = DateTime.UtcNow;
                contact.UpdatedOn = DateTime.UtcNow;
                // The cached directory supplies the ServerType and the field templates used for
                // internal keys and custom fields below.
                CDirectory directory = CContext.Caches.Directory.Get(contact.DirectoryInfos.DirectoryGuid);


                if (contact.DirectoryInfos == null) contact.DirectoryInfos = new CDirectoryInfos();
                if (contact.DirectoryInfos.InternalKeys == null) contact.DirectoryInfos.InternalKeys = new List<string>();
                // sqllog collects a trace of the linking decision and is written once, at debug
                // level, after PersonGuid is settled.
                string sqllog = contact.Lastname + " " + contact.Firstname + " ";
                bool selectbyintkeys = false;
                // For eLocal and eContacts directories, or when the directory template defines
                // internal keys, the contact's internal keys are rebuilt from scratch. The only
                // key used is the first email, and only if it is valid. A valid key turns on
                // linking by internal key.
                if (directory.ServerType == EDirectoryServerType.eLocal || directory.ServerType == EDirectoryServerType.eContacts || (directory.Fields.DirectoryInfos.InternalKeys != null && directory.Fields.DirectoryInfos.InternalKeys.Count > 0))
                {
                    contact.DirectoryInfos.InternalKeys.Clear();
                    if (contact.Emails != null && contact.Emails.Count > 0)
                    {
                        if (CTools.IsValidEmail(contact.Emails[0].Value))
                        {
                            selectbyintkeys = true;
                            contact.DirectoryInfos.InternalKeys.Add(contact.Emails[0].Value);
                            sqllog += " / " + contact.Emails[0].Value + " ";
                        }
                        else sqllog += " / BadEmail";
                    }
                    // A new contact in an eContacts directory that arrives with a PersonGuid also
                    // selects key-based linking, even without an email key. In that case its
                    // supplied PersonGuid is kept unless a match changes it.
                    if (selectbyintkeys == false && directory.ServerType == EDirectoryServerType.eContacts && String.IsNullOrEmpty(contact.Guid) && !String.IsNullOrWhiteSpace(contact.PersonGuid)) selectbyintkeys = true;
                }
                // Without key-based linking, any caller-supplied internal keys are discarded. So
                // the duplicate lookup below only runs when selectbyintkeys is true.
                if (selectbyintkeys == false && contact.DirectoryInfos.InternalKeys.Count > 0) contact.DirectoryInfos.InternalKeys.Clear();
                if (contact.DirectoryInfos.InternalKeys != null && contact.DirectoryInfos.InternalKeys.Count > 0)
                {
                    contact.DirectoryInfos.InternalKeys = contact.DirectoryInfos.InternalKeys.Where(w => !String.IsNullOrWhiteSpace(w)).Select(w => w.Trim().ToLower()).ToList();
                    sqllog += " / " + String.Join(",", contact.DirectoryInfos.InternalKeys) + " ";
                }
                else sqllog += " / NONE";
                try
                {
                    // SIP auto-configuration applies only to new contacts that have at least one
                    // device, and only when the SIP_AUTO_CONFIG parameter is true (the default is
                    // false). It only touches the first device.
                    if (contact.Devices != null && contact.Devices.Count > 0)
                    {
                        CLogger.Info("UTC Start user sip config");
                        bool activeAutoSipServer = CContext.Controllers.Parameters.GetValue("SIP_AUTO_CONFIG", false);

                        if (contact.IsNew && activeAutoSipServer)
                        {
                            CLogger.Info("UTC Start user sip config 2");

                            // The proxy and username are filled only when blank, but the password
                            // is always replaced by a fresh generated value passed through
                            // CHelps.Crypt. Exceptions are logged so the contact is still saved.
                            if (String.IsNullOrWhiteSpace(contact.Devices[0].SipConfiguration.Proxy)) contact.Devices[0].SipConfiguration.Proxy = CContext.Controllers.Parameters.GetValue("SIP_PROXY", "");
                            if (String.IsNullOrWhiteSpace(contact.Devices[0].SipConfiguration.Username)) contact.Devices[0].SipConfiguration.Username = contact.Devices[0].Number;
                            contact.Devices[0].SipConfiguration.Password = CHelps.Crypt(GenerateSipPassword(), null);

                        }
                    }
                }
                catch (Exception _ex)
                {
                    CLogger.Error(_ex);
                }



                // The Guid is assigned before the duplicate lookup so the query can exclude this
                // contact from its own matches.
                if (String.IsNullOrEmpty(contact.Guid)) contact.Guid = Guid.NewGuid().ToString().ToLower();
                List<CContact> exist = new List<CContact>();

                // For each internal key, other contacts holding the same key are collected as
                // lightweight copies with only Guid, PersonGuid and CreatedOn. The search stays
                // within the contact's domain unless settingFlagOne is set.
                foreach (var item in contact.DirectoryInfos.InternalKeys)
                {
                    var existList = CContext.Database.Queryable<CContact>().Where(w => w.DirectoryInfos.InternalKeys.Contains(item) && w.Guid != contact.Guid);
                    if (!settingFlagOne) existList = existList.Where(w => w.DomainGuid == contact.DomainGuid);
                    exist.AddRange(existList.Select(_s => new CContact() { Guid = _s.Guid, PersonGuid = _s.PersonGuid, CreatedOn = _s.CreatedOn }));
                }
                if (exist.Count > 0)
                {
                    sqllog += " / EXIST " + exist.Count + " " + String.Join(",", exist.Select(w => w.PersonGuid)) + " ";
                    if (selectbyintkeys == true)
                    {
                        // When a user shares a key, the Guids of matching contacts whose
                        // PersonGuid contains "U_" are passed to Database.Update with
                        // eNoUpdatePerson and this contact's Guid. The user itself always takes
                        // its own Guid as PersonGuid further down.
                        if (contact.IsUser)
                        {
                            var existsers = exist.Where(w => w.PersonGuid.Contains("U_")).Select(w => w.Guid).ToArray();
                            if (existsers.Length > 0) CContext.Database.Update<CContact>(existsers, SqlUpdate.eNoUpdatePerson, contact.Guid);
                            sqllog += " LinkedUser";
                        }
                        else
                        {
                            // A non-user joins the existing group. Its PersonGuid is chosen by
                            // putting entries whose PersonGuid contains "U_" first, then the
                            // earliest CreatedOn. For example, with matches holding "P1" and
                            // "U_7", the contact takes "U_7". The contact itself is in the list,
                            // so a blank result falls back to its own Guid.
                            sqllog += " AttachToExisting";
                            exist.Add(contact);
                            contact.PersonGuid = exist.OrderByDescending(w => w.PersonGuid != null && w.PersonGuid.Contains("U_")).ThenBy(w => w.CreatedOn).Select(w => w.PersonGuid).FirstOrDefault();
                        }
                    }
                    else
                    {
                        string firstuser = exist.OrderByDescending(w => w.PersonGuid.Contains("U_")).ThenBy(w => w.CreatedOn).Select(w => w.PersonGuid).FirstOrDefault();
                        if (!String.IsNullOrEmpty(firstuser))
                        {
                            if (firstuser != exist[0]?.PersonGuid)
                            {
                                var existsers = exist.Where(w => w.PersonGuid != firstuser).Select(w => w.Guid).ToArray();
                                if (existsers.Length > 0) CContext.Database.Update<CContact>(existsers, SqlUpdate.eNoUpdatePerson, firstuser);
                            }
                        }
                        sqllog += " Unlinked with existing " + exist.Count + " " + firstuser + " / ";
                        contact.PersonGuid = "";
                    }
                }
                else if (selectbyintkeys == false)
                {
                    contact.PersonGuid = "";
                    sqllog += " Unlinked";
                }
                // Users, and every contact left without a PersonGuid, use their own Guid as
                // PersonGuid.
                if (String.IsNullOrWhiteSpace(contact.PersonGuid) || contact.IsUser) contact.PersonGuid = contact.Guid;
                sqllog = "SQL Contact Guid:" + contact.Guid + ",PersonGuid:" + contact.PersonGuid + " " + sqllog;
                CLogger.Debug(sqllog);

                // BuildReverseNumbers runs on the final phone list, after renumbering and linking
                // and before the save.
                BuildReverseNumbers(contact);
                if (String.IsNullOrWhiteSpace(contact.Guid) == false)
                {
                    if (contact.Devices != null && contact.Devices.Count > 0)
                    {
                        // The first stored device number is compared with the incoming first
                        // device number. If they differ, the user's profiles are updated: an
                        // OutNumber or AnswerNumber equal to the old number is switched to the new
                        // one and saved through User.SaveProfile. When nothing is stored, the old
                        // number is null.
                        var cntc = CContext.Database.Queryable<CContact>().Where(w => w.Guid == contact.Guid).Select(s => s.Devices).FirstOrDefault();
                        string number = cntc != null ? cntc.Select(w => w.Number).FirstOrDefault() : null;
                        string newnumber = contact.Devices[0].Number;
                        if (newnumber != number)
                        {
                            foreach (var profile in CContext.Database.Queryable<CProfile>().Where(w => w.UserGuid == contact.Guid).ToArray())
                            {
                                bool save = false;
                                if (profile.OutNumber == number)
                                {
                                    profile.OutNumber = newnumber;
                                    save = true;
                                }
                                if (profile.AnswerNumber == number)
                                {
                                    profile.AnswerNumber = newnumber;
                                    save = true;
                                }
                                if (save) CContext.Controllers.User.SaveProfile(contact.Guid, profile);
                            }
                        }
                    }
                }

                // If the directory defines a "MOBAPP_OPTIONS" custom field, the contact's entry
                // with that key is typed ePassword. Any custom entry whose value is "SECONDPHONE"
                // is typed ePassword too, and every other entry is reset to eString. The else-if
                // skips the MOBAPP_OPTIONS entry so its type is not overwritten.
                if (contact.Customs != null)
                {
                    CContactInfo cus = directory.Fields.Customs.FirstOrDefault(w => w.Key == "MOBAPP_OPTIONS");
                    if (cus != null && contact.Customs.FirstOrDefault(w => w.Key == cus.Key) is CContactInfo tmp) tmp.Type = EContactInfoType.ePassword;

                    foreach (var info in contact.Customs.Where(w => String.IsNullOrWhiteSpace(w.Key) == false && String.IsNullOrWhiteSpace(w.Value) == false))
                    {
                        if (info != null && info.Value == "SECONDPHONE") info.Type = EContactInfoType.ePassword;
                        else if (cus == null || info.Key != cus.Key) info.Type = EContactInfoType.eString;
                    }
                }

                CContact prevContact = null;
                bool devicesNumberChanged = false;
                // The stored record is loaded only for users. devicesNumberChanged is set when
                // devices appear or disappear. It is also set when the first device's Number,
                // PbxLinkGuid or Protocole changes, or when UserInfos.Enabled changes while both
                // versions have devices. It later selects the eUsersDevicesChanged signal.
                if (contact.IsUser && String.IsNullOrWhiteSpace(contact.Guid) == false)
                {
                    prevContact = CContext.Database.Queryable<CContact>().Where(w => w.Guid == contact.Guid).FirstOrDefault();
                    if (prevContact != null)
                    {
                        if ((prevContact.Devices == null || prevContact.Devices.Count == 0) && contact.Devices != null && contact.Devices.Count > 0)
                        {
                            devicesNumberChanged = true;
                        }
                        else if ((contact.Devices == null || contact.Devices.Count == 0) && prevContact.Devices != null && prevContact.Devices.Count > 0)
                        {
                            devicesNumberChanged = true;
                        }
                        else if ((prevContact.Devices != null && prevContact.Devices.Count > 0) && (contact.Devices != null && contact.Devices.Count > 0))
                        {
                            if ((contact.Devices[0].Number != prevContact.Devices[0].Number) || (contact.Devices[0].PbxLinkGuid != prevContact.Devices[0].PbxLinkGuid) || (contact.Devices[0].Protocole != prevContact.Devices[0].Protocole) || (contact.UserInfos?.Enabled != prevContact.UserInfos?.Enabled)) devicesNumberChanged = true;
                        }
                    }
                }

                // A password equal to CBase64.GENERIC_PASSWORD is replaced by the stored value
                // when a previous record was loaded. Otherwise it is cleared to an empty string.
                // prevContact is only loaded for users, so non-users always take the clearing
                // branch.
                if (prevContact != null)
                {
                    if (prevContact.UserInfos != null && contact.UserInfos != null && contact.UserInfos.Password == CBase64.GENERIC_PASSWORD) contact.UserInfos.Password = prevContact.UserInfos.Password;
                    if (prevContact.Devices != null && prevContact.Devices.Count > 0 && contact.Devices != null && contact.Devices.Count > 0 && contact.Devices[0].Pass == CBase64.GENERIC_PASSWORD) contact.Devices[0].Pass = prevContact.Devices[0].Pass;
                    if (prevContact.Devices != null && prevContact.Devices.Count > 0 && prevContact.Devices[0].SipConfiguration != null && contact.Devices != null && contact.Devices.Count > 0 && contact.Devices[0].SipConfiguration != null && contact.Devices[0].SipConfiguration.Password == CBase64.GENERIC_PASSWORD) contact.Devices[0].SipConfiguration.Password = prevContact.Devices[0].SipConfiguration.Password;
                }
                else
                {
                    if (contact.UserInfos != null && contact.UserInfos.Password == CBase64.GENERIC_PASSWORD) contact.UserInfos.Password = String.Empty;
                    if (contact.Devices != null && contact.Devices.Count > 0 && contact.Devices[0].Pass == CBase64.GENERIC_PASSWORD) contact.Devices[0].Pass = String.Empty;
                    if (contact.Devices != null && contact.Devices.Count > 0 && contact.Devices[0].SipConfiguration != null && contact.Devices[0].SipConfiguration.Password == CBase64.GENERIC_PASSWORD) contact.Devices[0].SipConfiguration.Password = String.Empty;
                }


                // Every non-blank device password and SIP password is passed through
                // CHelps.Uncrypt and then CHelps.Crypt before storage. This includes the SIP
                // password generated above.
                if (contact.Devices != null)
                {
                    foreach (var d in contact.Devices)
                    {
                        if (d != null && !String.IsNullOrWhiteSpace(d.Pass)) d.Pass = CHelps.Crypt(CHelps.Uncrypt(d.Pass, null), null);
                        if (d != null && d.SipConfiguration != null && !String.IsNullOrWhiteSpace(d.SipConfiguration.Password)) d.SipConfiguration.Password = CHelps.Crypt(CHelps.Uncrypt(d.SipConfiguration.Password, null), null);
                    }
                }



                // A user left without a password gets the DEFAULT_PASSWORD parameter (fallback
                // "123456") through Crypt with "G_". This happens only when the GENERIC_PASS
                // parameter for this contact contains "R_".
                if (contact.IsUser && String.IsNullOrWhiteSpace(contact.UserInfos.Password) && CContext.Controllers.Parameters.GetValue("GENERIC_PASS", "", contact.Guid).Contains("R_"))
                {
                    string pass = CContext.Controllers.Parameters.GetValue("DEFAULT_PASSWORD", "123456");
                    contact.UserInfos.Password = CHelps.Crypt(pass, "G_");
                }

                // ThrowIfError sends a failed save to the outer catch. From here on, contact is
                // the saved entity returned by the database.
                result = CContext.Database.Save(contact);
                result.ThrowIfError();
                contact = result.Result;

                // If a user's username differs from the one in the earlier stored record, the
                // user's token is given the new username and saved. A token save failure is logged
                // under "CreateToken" and does not fail the contact save.
                if (contact.IsUser && String.IsNullOrWhiteSpace(contact.Guid) == false)
                {
                    if (prevContact == null)
                    {
                        // For users that were not loaded before the save, this reads the row just
                        // written.
                        prevContact = CContext.Database.Queryable<CContact>().Where(w => w.Guid == contact.Guid).FirstOrDefault();
                    }
                    if (contact.UserInfos != null)
                    {
                        if (prevContact.UserInfos == null || contact.UserInfos.Username != prevContact.UserInfos.Username)
                        {
                            CToken token = CContext.Controllers.Tokens.GetTokenByUser(contact.Guid);
                            if (token != null)
                            {
                                try
                                {
                                    token.Username = contact.UserInfos.Username;
                                    CContext.Database.Save(token).ThrowIfError();
                                }
                                catch (Exception ex)
                                {
                                    CLogger.Error(ex, "CreateToken");
                                }
                            }
                        }
                    }
                }

                // Indexing uses the saved Guid and only runs when the caller asked for it.
                if (index) IndexContact(result.Result.Guid);




                // When settingFlagTwo is set, a named contact with a company and a "PHONE_W" phone
                // feeds a nameless record for that company in the same directory and owner. The
                // record is found or created here. Its own names are blank, so the nested Save
                // fails this name check and the recursion stops after one level.
                if (settingFlagTwo && contact != null && contact.Phones != null && contact.Phones.Exists(w => w.Key.Contains("PHONE_W")) && !String.IsNullOrWhiteSpace(contact.Firstname + contact.Lastname) && !String.IsNullOrWhiteSpace(contact.Company))
                {
                    // The type lock keeps concurrent saves in this process from creating two
                    // company records at once.
                    lock (typeof(CContact))
                    {
                        var matchContact = CContext.Database.Queryable<CContact>().Where(w => w.DirectoryInfos.DirectoryGuid == contact.DirectoryInfos.DirectoryGuid && w.DirectoryInfos.OwnerGuid == contact.DirectoryInfos.OwnerGuid && (w.Firstname == null || w.Firstname == "") && (w.Lastname == null || w.Lastname == "") && w.Company == contact.Company).FirstOrDefault();
                        if (matchContact == null)
                        {
                            matchContact = new CContact
                            {
                                Company = contact.Company,
                                DomainGuid = contact.DomainGuid,
                                DirectoryInfos = new DorsaLix.CDirectoryInfos()
                                {
                                    DirectoryGuid = contact.DirectoryInfos.DirectoryGuid,
                                    OwnerGuid = contact.DirectoryInfos.OwnerGuid,
                                }
                            };
                        }
                        // The company record is reset to priority 0 on every pass.
                        matchContact.DirectoryInfos.Priority = 0;
                        if (matchContact.Phones == null) matchContact.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                        // Only phones whose value the company record lacks are added. These are
                        // the same CContactInfo instances, so the nested Save re-keys them in this
                        // contact's list as well. The nested result is ignored, and its errors are
                        // logged inside that call.
                        foreach (var item in contact.Phones.Where(w => w.Key.Contains("PHONE_W")))
                        {
                            if (!matchContact.Phones.Exists(w => w.Value == item.Value)) matchContact.Phones.Add(item);
                        }
                        Save(matchContact, index);
                    }
                }
                // Follow-up work runs only for contacts with a username. A new user gets a default
                // profile and an eContacts signal. An existing user gets eContact_User, plus
                // eUsersDevicesChanged when the device check above found a change. The
                // authorization cache is cleared in both cases.
                if (result.Result != null && result.Result.UserInfos != null && String.IsNullOrWhiteSpace(result.Result.UserInfos.Username) == false)
                {
                    if (result.WasNew)
                    {
                        CContext.Controllers.User.CreateDefaultProfile(result.Result.Guid);
                        CContext.Controllers.Update.SignalUpdate(EUpdateWhat.eContacts, result.Result.Guid);
                    }
                    else
                    {
                        CContext.Controllers.Update.SignalUpdate(EUpdateWhat.eContact_User, result.Result.Guid);
                        if (devicesNumberChanged)
                        {
                            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.eUsersDevicesChanged, result.Result.Guid);
                        }
                    }
                    CContext.Controllers.Authorizations.ClearAuthorizationsCache();
                }
            }
            catch (Exception ex)
            {
                // If a failure comes after a successful save, the returned result still holds the
                // saved entity alongside the ErrorMessage.
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }
    }
}
