/*
 * Combines contacts that share a PersonGuid into one contact per person and returns them sorted by
 * directory priority. The sources of each person are ordered by priority. Empty text fields take
 * the first non-empty value, and phones, emails, addresses, URLs, custom fields and presences are
 * joined with duplicate checks. Before a source is merged, CopyDirectoryLabels overwrites its
 * infos' labels and types from the directory's field definitions, and AssignPhoneKey renames a
 * phone key that collides with one already merged. ApplyPersonalContacts attaches owner-specific
 * personal data, loading it from the database when none is passed in, and RefreshContacts only
 * reapplies directory labels.
 */
using Lucene.Net.Index;
using Microsoft.Graph;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using RaldaNo;
using RaldaNo.Utilities;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;
using System.Dynamic;
using System.Web;
using System.Collections.Concurrent;
using System.ComponentModel;
using Novell.Directory.Ldap;
using ContactSorting;

namespace EvlaNex
{
    public partial class CContactsController : IContactsController
    {
        private CContact[] MergeContacts(ICollection<CContact> contacts)
        {
            // The first group whose best source has a DomainGuid fixes this value. It is then used
            // for the private-contacts-first parameter of every later group.
            var directoryId = "";
            // Contacts with equal PersonGuid values form one group, and each group yields exactly
            // one merged contact.
            var g = contacts.GroupBy(c => c.PersonGuid).ToArray();
            List<CContact> result = new List<CContact>();
            foreach (var item in g)
            {
                // The sort is ascending, so the source with the lowest Priority value fills fields
                // first.
                var items = item.OrderBy(i => i.DirectoryInfos.Priority).ToList();
                directoryId = string.IsNullOrEmpty(directoryId) && items.Count > 0 ? items.FirstOrDefault().DomainGuid : directoryId;
                var privateContactsFirst = CContext.Controllers.Parameters.GetValue<bool>(ParametersConstants.Search_Private_Contacts_First, false, directoryId);

                var c = new CContact();
                c.PersonGuid = item.Key;
                c.MergedInfos = new CMergedInfos();
                c.MergedInfos.DirectoriesGuids = items.Select(i => i.DirectoryInfos.DirectoryGuid).ToList();
                c.MergedInfos.DirectoriesNames = items.Select(i => CContext.Caches.Directory.Get(i.DirectoryInfos.DirectoryGuid)?.Name).ToList();
                c.MergedInfos.ContactsGuids = items.Select(i => i.Guid).ToList();
                // Because items is already sorted, this equals the first item's priority. The
                // final result is ordered by it.
                c.MergedInfos.Priority = items.Min(i => i.DirectoryInfos.Priority);
                c.MergedInfos.InternalKeys.Clear();
                // Keys from every source are concatenated, and duplicates are kept. A source whose
                // InternalKeys is null is skipped.
                foreach (var i in items.Select(i => i.MergedInfos.InternalKeys))
                {
                    if (i != null)
                        c.MergedInfos.InternalKeys.AddRange(i);
                }

                var cptIndex = 0;
                foreach (var itemc in items)
                {
                    // The type is copied from the best source only when there is a single source
                    // or all sources share one type. Otherwise it stays at its default.
                    if (cptIndex == 0)
                    {
                        if (items.Count == 1)
                            c.Type = itemc.Type;
                        else if (items.Select(i => i.Type).Distinct().ToList().Count() == 1)
                            c.Type = itemc.Type;
                    }
                    ++cptIndex;

                    // This mutates the source's own info objects. Their Type values then come from
                    // the directory fields, and the mobile check below relies on those types.
                    CopyDirectoryLabels(itemc);

                    // The first non-empty value in priority order wins. For example, if the best
                    // source has no first name and the second has "Ann", the result is "Ann".
                    if (string.IsNullOrEmpty(c.Firstname))
                        c.Firstname = itemc.Firstname;
                    if (string.IsNullOrEmpty(c.Lastname))
                        c.Lastname = itemc.Lastname;
                    if (string.IsNullOrEmpty(c.Company))
                        c.Company = itemc.Company;
                    if (string.IsNullOrEmpty(c.Picture))
                        c.Picture = itemc.Picture;
                    if (string.IsNullOrEmpty(c.DomainGuid))
                        c.DomainGuid = itemc.DomainGuid;

                    if (itemc.Phones != null)
                    {
                        foreach (var p in itemc.Phones)
                        {
                            var index = -1;
                            CContactInfo removed = null;
                            // An incoming mobile takes the slot of the first merged phone that is
                            // not a mobile or fax. For example, with [Office A, Mobile B] and a
                            // new mobile C, Office A is pulled out at index 0 and C is inserted
                            // there, giving [C, Mobile B]. If C turns out to be a duplicate,
                            // Office A is put back at index 0.
                            if(p.Type == EContactInfoType.Mobile)
                            {
                                var cp = c.Phones.FirstOrDefault(c1 => c1.Type != EContactInfoType.Mobile && c1.Type != EContactInfoType.Fax && c1.Type != EContactInfoType.Fax2);
                                if(cp != null)
                                {
                                    index = c.Phones.IndexOf(cp);
                                    c.Phones.RemoveAt(index);
                                    removed = cp;
                                }
                            }

                            // A phone counts as a duplicate on the same Mangled value, the same
                            // Value, or, when it has a RawValue, a RawValue equal to another
                            // phone's RawValue or Value. Masked phones keep their real number in
                            // RawValue, so they are still matched. The removal above runs first,
                            // so a mobile equal to the removed phone is not treated as a
                            // duplicate.
                            if (!string.IsNullOrWhiteSpace(p.Value) && !c.Phones.Exists(x => x.Mangled == p.Mangled || (!string.IsNullOrEmpty(p.RawValue) && (x.RawValue == p.RawValue || x.Value == p.RawValue)) || x.Value == p.Value))
                            {
                                // The real number moves to RawValue and Value is masked. The phone
                                // object is shared with the source contact, so the source is
                                // masked as well.
                                if (p.RedList == "true")
                                {
                                    p.RawValue = p.Value;
                                    p.Value = "***RED LIST***";
                                }

                                try
                                {
                                    // A key collision renames the incoming phone's key. A failure
                                    // there is only logged, and the phone is still added under its
                                    // old key.
                                    if (c.Phones.Exists(x => x.Key == p.Key))
                                        AssignPhoneKey(itemc, p);
                                }
                                catch (Exception e)
                                {
                                    e.Error();
                                }

                                if (index == -1)
                                    c.Phones.Add(p);
                                else
                                    c.Phones.Insert(index, p);
                            }
                            else if (removed != null)
                                c.Phones.Insert(index, removed);
                        }
                    }
                    if (itemc.Emails != null)
                    {
                        foreach (var e in itemc.Emails)
                        {
                            if (!string.IsNullOrWhiteSpace(e.Value) && !c.Emails.Exists(x => x.Mangled == e.Mangled || (!string.IsNullOrEmpty(e.RawValue) && x.RawValue == e.RawValue ) || x.Value == e.Value))
                            {
                                c.Emails.Add(e);
                            }
                        }
                    }
                    if (itemc.Addresses != null)
                    {
                        foreach (var a in itemc.Addresses)
                        {
                            if (!string.IsNullOrWhiteSpace(a.Value) && !c.Addresses.Exists(x => x.Mangled == a.Mangled || (!string.IsNullOrEmpty(a.RawValue) && x.RawValue == a.RawValue ) || x.Value == a.Value))
                            {
                                c.Addresses.Add(a);
                            }
                        }
                    }
                    if (itemc.Urls != null)
                    {
                        foreach (var u in itemc.Urls)
                        {
                            if (!string.IsNullOrWhiteSpace(u.Value) && !c.Urls.Exists(x => x.Mangled == u.Mangled || (!string.IsNullOrEmpty(u.RawValue) && x.RawValue == u.RawValue) || x.Value == u.Value))
                            {
                                c.Urls.Add(u);
                            }
                        }
                    }
                    if(itemc.Customs != null)
                    {
                        foreach(var cp in itemc.Customs)
                        {
                            if(!string.IsNullOrWhiteSpace(cp.Value))
                            {
                                c.Customs.Add(cp);
                            }
                        }
                    }
                    if (itemc.Presences != null)
                    {
                        foreach (var cp in itemc.Presences)
                        {
                            if (cp is not null && !c.Presences.Exists(x => x.Type == cp.Type && x.Status == cp.Status))
                            {
                                c.Presences.Add(cp);
                            }
                        }
                    }

                    // DateTime.MinValue is treated as unset. UpdatedOn ends at the latest source
                    // value and CreatedOn at the earliest.
                    if (c.UpdatedOn == DateTime.MinValue || itemc.UpdatedOn > c.UpdatedOn)
                    {
                        c.UpdatedOn = itemc.UpdatedOn;
                    }
                    if (c.CreatedOn == DateTime.MinValue || itemc.CreatedOn < c.CreatedOn)
                    {
                        c.CreatedOn = itemc.CreatedOn;
                    }

                    // The first source with a username makes the merged contact a user. Its Guid,
                    // DomainGuid, devices and any non-empty picture replace values taken from
                    // earlier sources.
                    if (itemc.UserInfos != null && !string.IsNullOrWhiteSpace(itemc.UserInfos.Username) && string.IsNullOrWhiteSpace(c.UserInfos.Username))
                    {
                        c.IsUser = true;
                        c.UserInfos = itemc.UserInfos;
                        c.Devices = itemc.Devices;
                        c.Guid = itemc.Guid;
                        c.DomainGuid = itemc.DomainGuid;
                        if (!string.IsNullOrWhiteSpace(itemc.Picture))
                            c.Picture = itemc.Picture;
                    }

                    // Union drops entries already present by default equality, and the collection
                    // is rebuilt on each source.
                    if (itemc.ExternalUserInfos != null && itemc.ExternalUserInfos.Count > 0)
                    {
                        if (c.ExternalUserInfos == null)
                            c.ExternalUserInfos = new System.Collections.ObjectModel.ObservableCollection<CExternalUserInfos>();
                        c.ExternalUserInfos = new System.Collections.ObjectModel.ObservableCollection<CExternalUserInfos>(c.ExternalUserInfos.Union(itemc.ExternalUserInfos));
                    }
                }

                // The phone list is rebuilt with personal contacts first. OrderByDescending starts
                // a new sort, but LINQ sorting is stable, so sources of the same kind keep their
                // priority order.
                if (privateContactsFirst)
                {
                    items = item.OrderBy(i => i.DirectoryInfos.Priority).OrderByDescending(i => i.Type == EContactType.Personal).ToList();
                    if (c.Phones != null)
                    {
                        c.Phones.Clear();
                        foreach (var itemc in items)
                        {
                            if (itemc.Phones != null)
                            {
                                foreach (var p in itemc.Phones)
                                {
                                    // The first pass masked these same phone objects. Restoring
                                    // Value here lets the duplicate checks compare real numbers,
                                    // and masking is applied again below.
                                    if (p.RedList == "true" && p.Value == "***RED LIST***")
                                        p.Value = p.RawValue;
                                    var index = -1;
                                    CContactInfo removed = null;
                                    if (p.Type == EContactInfoType.Mobile)
                                    {
                                        var cp = c.Phones.FirstOrDefault(c1 => c1.Type != EContactInfoType.Mobile && c1.Type != EContactInfoType.Fax && c1.Type != EContactInfoType.Fax2);
                                        if (cp != null)
                                        {
                                            index = c.Phones.IndexOf(cp);
                                            c.Phones.RemoveAt(index);
                                            removed = cp;
                                        }
                                    }

                                    if (!string.IsNullOrWhiteSpace(p.Value) && !c.Phones.Exists(x => x.Mangled == p.Mangled || (!string.IsNullOrEmpty(p.RawValue) && (x.RawValue == p.RawValue || x.Value == p.RawValue)) || x.Value == p.Value))
                                    {
                                        if (p.RedList == "true")
                                        {
                                            p.RawValue = p.Value;
                                            p.Value = "***RED LIST***";
                                        }

                                        try
                                        {
                                            if (c.Phones.Exists(x => x.Key == p.Key))
                                                AssignPhoneKey(itemc, p);
                                        }
                                        catch (Exception e)
                                        {
                                            e.Error();
                                        }

                                        if (index == -1)
                                            c.Phones.Add(p);
                                        else
                                            c.Phones.Insert(index, p);
                                    }
                                    else if (removed != null)
                                        c.Phones.Insert(index, removed);
                                }
                            }
                        }
                    }
                }

                // The comparer is given a copy of the list as it stands before sorting.
                if (c.Phones != null)
                    c.Phones.Sort(new ContactKeyComparer(c.Phones.ToList()));

                result.Add(c);
            }

            // Groups are ordered by their best priority, ascending.
            return result.OrderBy(c => c.MergedInfos.Priority).ToArray();
        }

        /// <summary>
        /// Increments the numeric part of a phone key and keeps or adds a suffix. For example,
        /// "Nummer2_X" becomes "Nummer3_X". "Nummer2" with no underscore becomes "Nummer3_"
        /// followed by the contact's directory GUID. "Nummer" alone becomes "Nummer0_" plus the
        /// GUID. The key is renamed only once, without checking again for collisions.
        /// </summary>
        private void AssignPhoneKey(CContact contact, CContactInfo phone)
        {
            var prefixes = new string[] { "Nummer", "Address", "Message", "Fax", "_" };
            // The list order decides the match, and "_" is tried last as the fallback prefix.
            var keyPrefix = prefixes.FirstOrDefault(p => phone.Key.StartsWith(p));
            var split = phone.Key.Split('_');
            if (split is null || split.Length == 0)
                return;

            // Only the part before the first underscore is parsed. A non-numeric remainder makes
            // int.Parse throw, and MergeContacts catches and logs that exception.
            var prefix = split[0].Replace(keyPrefix, "");
            var id = 0;
            if (!string.IsNullOrEmpty(prefix))
                id = int.Parse(prefix) + 1;

            phone.Key = keyPrefix + id.ToString() + (split.Length > 1 && split[1] is not null ? "_" + split[1] : "_" + contact.DirectoryInfos.DirectoryGuid);
        }

        /// <summary>
        /// Reapplies the directory labels and types to each contact in place. Nothing is merged
        /// here.
        /// </summary>
        private void RefreshContacts(CContact[] contacts)
        {
            foreach (var c in contacts)
            {
                CopyDirectoryLabels(c);
            }
        }

        /// <summary>
        /// Overwrites the label and type of each keyed info with those of the first field
        /// definition that has the same key in the contact's directory. Custom fields only get the
        /// label. Any exception ends the pass and is only logged, so infos handled before it keep
        /// their new labels.
        /// </summary>
        private void CopyDirectoryLabels(CContact contact)
        {
            try
            {
                var orderedFields = CContext.Caches.Directory.Get(contact.DirectoryInfos.DirectoryGuid).Fields;
                if (contact.Phones != null)
                {
                    // Infos with a blank key are never matched and keep their own label and type.
                    foreach (var p in contact.Phones.Where(p => !string.IsNullOrWhiteSpace(p.Key)))
                    {
                        var c = orderedFields.Phones.Where(cp => cp.Key == p.Key).FirstOrDefault();
                        if (c != null)
                        {
                            p.Label = c.Label;
                            p.Type = c.Type;
                        }
                    }
                }
                if (contact.Emails != null)
                {
                    foreach (var e in contact.Emails.Where(e => !string.IsNullOrWhiteSpace(e.Key)))
                    {
                        if (!string.IsNullOrWhiteSpace(e.Key))
                        {
                            var p = orderedFields.Emails.Where(ce => ce.Key == e.Key).FirstOrDefault();
                            if (p != null)
                            {
                                e.Label = p.Label;
                                e.Type = p.Type;
                            }
                        }
                    }
                }
                if (contact.Addresses != null)
                {
                    foreach (var a in contact.Addresses.Where(a => !string.IsNullOrWhiteSpace(a.Key)))
                    {
                        var c = orderedFields.Addresses.Where(ca => ca.Key == a.Key).FirstOrDefault();
                        if (c != null)
                        {
                            a.Label = c.Label;
                            a.Type = c.Type;
                        }
                    }
                }
                if (contact.Urls != null)
                {
                    foreach (var u in contact.Urls.Where(c => !string.IsNullOrWhiteSpace(c.Key)))
                    {
                        var c = orderedFields.Urls.Where(cu => cu.Key == u.Key).FirstOrDefault();
                        if (c != null)
                        {
                            u.Label = c.Label;
                            u.Type = c.Type;
                        }
                    }
                }
                if(contact.Customs != null)
                {
                    foreach(var cs in contact.Customs.Where(c => !string.IsNullOrWhiteSpace(c.Key)))
                    {
                        if (!string.IsNullOrWhiteSpace(cs.Key))
                        {
                            var cf = orderedFields.Customs.Where(cc => cc.Key == cs.Key).FirstOrDefault();
                            if (cf != null)
                            {
                                cs.Label = cf.Label;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                e.Error();
            }
        }

        /// <summary>
        /// Fills PersonalInfos for each contact that has a personal record, matching the record's
        /// PersonGuid to the contact's Guid. The array is changed in place and returned as is.
        /// </summary>
        private CContact[] ApplyPersonalContacts(string directoryId, CContact[] contacts, CPersonalContact[] pcontacts)
        {
            // Without supplied records, the code loads those owned by directoryId whose PersonGuid
            // is among the contacts' Guids.
            if (pcontacts is null)
            {
                var contactsGuids = contacts.Select(c => c.Guid).ToArray();
                pcontacts = CContext.Database.Queryable<CPersonalContact>().Where(c => c.OwnerGuid == directoryId && contactsGuids.Contains(c.PersonGuid)).ToArray();
            }

            foreach (var c in contacts)
            {
                // Only the first matching record is used. Contacts without a match keep their
                // existing PersonalInfos.
                var pc = pcontacts.Where(pc => pc.PersonGuid == c.Guid).FirstOrDefault();
                if(pc is not null)
                {
                    c.PersonalInfos = new();
                    c.PersonalInfos.DisplayName = pc.DisplayName;
                    c.PersonalInfos.DefaultPhone = pc.DefaultPhone;
                    // A null list becomes an empty list, so callers can enumerate it without a
                    // null check.
                    c.PersonalInfos.ContactsListsGuids = pc.ContactsListsGuids != null ? pc.ContactsListsGuids.ToList() : new();
                }
            }

            return contacts;
        }
    }
}
