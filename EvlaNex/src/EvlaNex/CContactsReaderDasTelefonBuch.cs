/*
 * Looks up contacts in the phone-book store through CTelephonebuchManager and turns each hit into
 * a CContact. GetContacts treats a search that starts with a digit as a number search, and any
 * other search as up to three name parts. Each result is stored in _currentDTBContact before the
 * inherited getCurrentContact runs. That call uses the getFieldRawValue override, which reads its
 * values from that stored record. Search and the inherited _directory must be set before
 * enumeration, because the lookup only runs when the sequence is first iterated.
 */
using System;
using System.Collections.Generic;
using DorsaLix;
using RaldaNo;
using TWS_Interfaces;
using TWS_Context;
using TWS_Logger;
using SELDAREX_telephonbuch;
using Telvirex.TWS.GenericClass;

namespace EvlaNex
{
    public class CContactsReaderDasTelefonBuch : CContactsReaderBase, IContactsReader
    {
        public string Search { get => _search; set => _search = value; }
        public int ResultCount { get => _resultCount; set => _resultCount = value; }

        private string _search;
        private int _resultCount;
        /// <summary>
        /// Holds the record being converted, and is shared between GetContacts and
        /// getFieldRawValue. It is only valid while the matching contact is being built.
        /// </summary>
        private CContactsDTB _currentDTBContact;

        public void Connect()
        {
            throw new NotImplementedException();
        }

        public void OpenDatabase()
        {
            throw new NotImplementedException();
        }

        public override DorsaLix.CDirectory Template
        {
            get
            {
                // Builds a sample directory that shows the field names and labels this reader
                // offers. The Key "Address" is the same name that getFieldRawValue handles
                // specially.
                CDirectory directory = new CDirectory();
                directory.Name = "Das Telefonbuch";
                directory.ServerType = EDirectoryServerType.LOCALSQL;

                directory.Fields = new CContact();
                directory.Fields.Firstname = "Vorname";
                directory.Fields.Lastname = "Nachname";
                directory.Fields.Company = "Firma";

                directory.Fields.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                directory.Fields.Emails = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                directory.Fields.Addresses = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                directory.Fields.Urls = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();

                directory.Fields.Phones.Add(new CContactInfo() { Key = "PrivateNumber", Type = EContactInfoType.PHONE, Label = "Privat", Value = "+49 89 666777" });
                directory.Fields.Phones.Add(new CContactInfo() { Key = "BusinessNumber", Type = EContactInfoType.PHONE, Label = "Arbeit", Value = "+49 89 666888" });
                directory.Fields.Phones.Add(new CContactInfo() { Key = "MobileNumber", Type = EContactInfoType.MOBILE, Label = "Handy", Value = "+49 555 66666666" });

                directory.Fields.Emails.Add(new CContactInfo() { Key = "PrivateEMail", Type = EContactInfoType.EMAIL, Label = "Private EMail", Value = "vorname.nachname@firma.example" });
                directory.Fields.Urls.Add(new CContactInfo() { Key = "Homepage", Type = EContactInfoType.URL, Label = "Heimatseite", Value = "firma.example" });

                directory.Fields.Addresses.Add(new CContactInfo() { Key = "Address", Type = EContactInfoType.ADDRESS, Label = "Adresse", Value = "Str" });
                return directory;
            }
        }

        /// <summary>
        /// Runs lazily as an iterator, so the manager setup, the search and the reset of
        /// _resultCount happen only on the first MoveNext. A null Search makes no call and yields
        /// nothing.
        /// </summary>
        public IEnumerable<CContact> GetContacts()
        {
            CTelephonebuchManager manager = new CTelephonebuchManager();
            CContactsDTB[] listDTBContacts = null;

            TWS_Context.CContext.Controllers.Parameters.GetValue<int>("DTBSearchResultCount", 100);

            manager.initialise(this._directory.ConnectionString);
            _resultCount = 0;

            string decoratedSearch = _search;
            // A leading "+" does not count as a digit, so "+49 89" goes down the name path and is
            // split into three parts.
            bool isNumberSearch = decoratedSearch != null && System.Text.RegularExpressions.Regex.IsMatch(decoratedSearch, @"^\d");
            try
            {
                if (isNumberSearch)
                {
                    // Only a search starting with a digit gets here; the outside-line prefix is
                    // cut off only when the search begins with it and at least one character
                    // would be left.
                    CDialingPlan plan = TWS_Context.CContext.Controllers.DialingPlan.GetByDomain(_directory.DomainGuid, true);
                    // For example, with prefix "0" the search "0891234" becomes "891234", while
                    // the search "0" stays as it is because nothing would be left.
                    if (plan?.ExternalPrefix != null && decoratedSearch.Length > plan.ExternalPrefix.Length && decoratedSearch.StartsWith(plan.ExternalPrefix))
                        decoratedSearch = decoratedSearch.Substring(plan.ExternalPrefix.Length);

                    // we will search only phone numbers not names and the name will be empty
                    listDTBContacts = manager.Search(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, decoratedSearch);
                }
                else if (decoratedSearch != null)
                {
                    // Splitting on single spaces keeps empty entries, so "Hans  Meier" with two
                    // spaces yields three parts, one of them empty.
                    string[] partialSearch = decoratedSearch.Split(' ');
                    if (partialSearch.Length == 1)
                    {
                        listDTBContacts = manager.Search(partialSearch[0], string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    } else if (partialSearch.Length == 2)
                    {
                        listDTBContacts = manager.Search(partialSearch[0], partialSearch[1], string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    }
                    else if (partialSearch.Length == 3)
                    {
                        // With three words, such as "Hans Meier Berlin", the third word goes to
                        // the fourth argument and the third argument stays empty.
                        listDTBContacts = manager.Search(partialSearch[0], partialSearch[1], string.Empty, partialSearch[2], string.Empty, string.Empty, string.Empty);
                    }
                    else
                    {
                        // With four or more words, the whole unsplit text is passed as the first
                        // argument.
                        listDTBContacts = manager.Search(decoratedSearch, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed search is logged and not rethrown. listDTBContacts then stays null and
                // the sequence ends empty.
                CLogger.ErrorLog(this.filename, ex);
            }

            if (listDTBContacts == null || listDTBContacts.Length == 0)
            {
                yield break;
            }

            // _resultCount keeps the number of hits even if the caller stops enumerating early.
            _resultCount = listDTBContacts.Length;

            foreach (CContactsDTB dtbContact in listDTBContacts)
            {
                _currentDTBContact = dtbContact;
                CContact contact = this.getCurrentContact();
                // A fresh random id is made for every yielded contact, so enumerating again gives
                // the same entry a different PersonGuid.
                contact.PersonGuid = Guid.NewGuid().ToString().ToLower();
                yield return contact;
            }
        }

        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
        {
            if (fieldName == "Address")
            {
                // Joins street and number on one line and zip code and city on the next. Trim only
                // cuts the ends, so an all-empty record gives "" but a missing street keeps an
                // inner space.
                return (_currentDTBContact.Street + " " + _currentDTBContact.StreetNumber + Environment.NewLine + _currentDTBContact.ZipCode + " " + _currentDTBContact.City).Trim();
            }
            // everything is fine,
            // we do not need a mapping and a converting

            return getObjectFieldValue(_currentDTBContact, fieldName);
        }

        public void Disconnect()
        {
            throw new NotImplementedException();
        }
    } // class
} // namespace
