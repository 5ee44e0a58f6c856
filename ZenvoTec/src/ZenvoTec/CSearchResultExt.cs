/*
 * Wraps a search result in one of three shapes: contact results turned into CContactExt items
 * sorted by display name, mini-data results turned into CRuleFilterContact entries, or a single
 * rule-filter entry. Each constructor fills only one of the two collections. ResultContacts stays
 * null for the last two constructors, and ResultRuleFilterContacts stays null for the first.
 * SortByPriority works only on the contact collection and swaps it for a newly ordered one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DorsaLix;
using ZenvoTec.Extensions;

namespace ZenvoTec
{
    public class CSearchResultExt
    {
        /// <summary>
        /// Kept from construction and passed into each CContactExt built from the search results.
        /// </summary>
        CUser _user;

        public CSearchResult SearchResult { get; set; }

        public ObservableCollection<CContactExt> ResultContacts { get; private set; }

        public ObservableCollection<CRuleFilterContact> ResultRuleFilterContacts { get; private set; }

        public CSearchResultExt(CSearchResult searchResult, CUser user)
        {
            this.SearchResult = searchResult;
            this._user = user;

            if (searchResult?.Results != null)
            {
                this.ResultContacts = new ObservableCollection<CContactExt>();
                var list = new List<CContactExt>();
                foreach (var itemContactDb in searchResult.Results)
                {
                    list.Add(new CContactExt(itemContactDb, this._user, null));
                }
                // Sorting by DisplayName is stable, so contacts with the same name keep their
                // order from Results; e.g. Carol, Alice gives Alice, Carol.
                this.ResultContacts = list.OrderBy(u => u.DisplayName).ToObservableCollection();
            }
        }

        public void SortByPriority()
        {
            // Assigns a new collection rather than reordering in place, so code holding the
            // previous ResultContacts reference keeps the name order; a null collection stays
            // null.
            this.ResultContacts = this.ResultContacts?.OrderBy(u => u.Contact.MergedInfos.Priority).ToObservableCollection();
        }

        public CSearchResultExt(ObservableCollection<CMiniData> searchMiniDataResult, CUser user, string valueToSearch)
        {
            this.SearchResult = new CSearchResult { SearchValue = valueToSearch };
            this._user = user;

            // Null or empty input leaves Count at 0 and ResultRuleFilterContacts null, not an
            // empty collection.
            if (searchMiniDataResult == null || searchMiniDataResult.Count < 1)
            {
                this.SearchResult.Count = 0;
                return;
            }
            this.SearchResult.Count = searchMiniDataResult.Count;

            this.ResultRuleFilterContacts = new ObservableCollection<CRuleFilterContact>();
            foreach (var itemResult in searchMiniDataResult)
            {
                // A type other than User, GlobalConfigApp or Contact matches none of the checks
                // below and keeps WhatType at its default value.
                var tmpRuleFilterContact = new CRuleFilterContact();
                // mini result is myUserConfig
                if (itemResult.Type == RaldaNo.EGuidType.User)
                {
                    tmpRuleFilterContact.WhatType = RaldaNo.ERuleFilterWhatType.MyUserConfig;
                }

                // mini result is myUserGenericConfig 
                if (itemResult.Type == RaldaNo.EGuidType.GlobalConfigApp) // Global config app stand for MyUserGenericConfig
                {
                    tmpRuleFilterContact.WhatType = RaldaNo.ERuleFilterWhatType.MyUserGenericConfig;
                }

                // mini result is Contact
                if (itemResult.Type == RaldaNo.EGuidType.Contact)
                {
                    tmpRuleFilterContact.WhatType = RaldaNo.ERuleFilterWhatType.Person;
                }

                tmpRuleFilterContact.Guid = itemResult.Guid;
                tmpRuleFilterContact.Name = itemResult.Label;
                tmpRuleFilterContact.IsNotDefault = false; // enable in the ui

                this.ResultRuleFilterContacts.Add(tmpRuleFilterContact);
            }
        }

        public CSearchResultExt(CRuleFilterContact rulefilterContact, CUser user, string valueToSearch)
        {
            this.SearchResult = new CSearchResult {SearchValue = valueToSearch};
            this._user = user;
            // Count is fixed at 1 to match the single entry; the argument isn't checked for null,
            // so a null entry is stored as is.
            this.SearchResult.Count = 1;
            this.ResultRuleFilterContacts = new ObservableCollection<CRuleFilterContact>();
            this.ResultRuleFilterContacts.Add(rulefilterContact);
        }
    }
}
