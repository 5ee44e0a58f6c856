/*
 * Orders contacts for display by adding weighted partial comparisons into one integer whose sign
 * decides the order. The sort keys in the list only switch criteria on or off; their position in
 * the list does not matter. The fixed weights set the precedence: enabled state, then availability
 * or presence, then company, then number, then display name.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using RaldaNo;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Interfaces;

namespace DaldaLia.ViewModels.Contacts
{
    internal class CompareContactExt : IComparer<CContactExt>
    {
        #region attributs
        private List<ESortContact> sortContact;
        #endregion

        #region constructeur
        public CompareContactExt(List<ESortContact> sortContact)
        {
            this.sortContact = sortContact;
        }
        #endregion

        #region methods

        public int Compare(CContactExt x, CContactExt y)
        {
            int result = 0;
            try
            {
                var comparePresence = new CompareContactsPresences();

                // With no sort keys, the order is a plain DisplayName comparison.
                if (this.sortContact == null|| this.sortContact.Count==0)
                {
                    return x.DisplayName.CompareTo(y.DisplayName);
                }

                // Enabled contacts come first. With x enabled and y disabled,
                // false.CompareTo(true) = -1, times 15000 gives -15000.
                result += y.IsEnabled.CompareTo(x.IsEnabled) * 15000;

                if (SimpleIoc.Default.GetInstance<IDispatcherHelper>().GetApplication() != EApplication.SmartContacts)
                {
                    if (this.sortContact.Contains(ESortContact.WithPresencePresent) ||
                    this.sortContact.Contains(ESortContact.WithPresenceAbsent))
                    {
                        if (ViewModelLocator.IsSmartAttendant)
                        {
                            // SmartAttendant mode sorts on the IsAvailable flag; other modes use
                            // the TWS presence ranking at a tenth of the weight.
                            // WithPresencePresent puts available contacts first and wins if both
                            // keys are present; WithPresenceAbsent alone reverses the sign.
                            result += (this.sortContact.Contains(ESortContact.WithPresencePresent) ? 1: -1) * y.IsAvailable.CompareTo(x.IsAvailable) * 10000;
                        }
                        else
                        {
                            result += (this.sortContact.Contains(ESortContact.WithPresencePresent) ? 1 : -1) * comparePresence.Compare(x, y) * 1000;
                        }
                    }
                }

                if (this.sortContact.Contains(ESortContact.CompanyDesc) ||
                this.sortContact.Contains(ESortContact.CompanyAsc))
                {
                    // A null company compares as an empty string. With CompanyDesc the factor is
                    // +1, so "Alpha" (x) against "Beta" (y) adds a negative amount and x sorts
                    // first; CompanyAsc alone reverses this.
                    result += (this.sortContact.Contains(ESortContact.CompanyDesc) ? 1 : -1) * (x.Contact.Company ?? "").CompareTo((y.Contact.Company ?? "")) * 100;
                }

                if (this.sortContact.Contains(ESortContact.LASTCALL_DESC) || this.sortContact.Contains(ESortContact.LASTCALL_ASC))
                {
                    double valueX = 0;
                    double valueY = 0;
                    if (x.CurrentDefaultNumber != null && !string.IsNullOrWhiteSpace(x.CurrentDefaultNumber.Value))
                    {
                        // Every non-digit is stripped before parsing, so "+33 1 23" becomes 33123;
                        // a missing or blank number counts as 0.
                        valueX = double.Parse(System.Text.RegularExpressions.Regex.Replace(x.CurrentDefaultNumber.Value, "[^\\d]", ""));
                    }
                    if (y.CurrentDefaultNumber != null && !string.IsNullOrWhiteSpace(y.CurrentDefaultNumber.Value))
                    {
                        valueY = double.Parse(System.Text.RegularExpressions.Regex.Replace(y.CurrentDefaultNumber.Value, "[^\\d]", ""));
                    }
                    if (valueX != valueY)
                    {
                        // With LASTCALL_DESC the larger number adds +10 and so sorts after the
                        // smaller one; LASTCALL_ASC alone does the opposite. Equal numbers add
                        // nothing.
                        if (this.sortContact.Contains(ESortContact.LASTCALL_DESC))
                        {
                            if (valueX > valueY)
                            {
                                result += 10;
                            }
                            else
                            {
                                result += -10;
                            }
                        }
                        else
                        {
                            if (valueX > valueY)
                            {
                                result += -10;
                            }
                            else
                            {
                                result += 10;
                            }
                        }
                    }
                }

                if (this.sortContact.Contains(ESortContact.NameLastName) ||
                this.sortContact.Contains(ESortContact.NameLastNameInv))
                {
                    // Display name carries the lowest weight and breaks ties between contacts that
                    // are equal on every other enabled key.
                    result += (this.sortContact.Contains(ESortContact.NameLastName) ? 1 : -1) * (x.DisplayName ?? "").CompareTo((y.DisplayName ?? ""));
                }

                return result;
            }
            catch (System.Exception r)
            {
                // Any exception, for example a presence status missing from the presence
                // comparer's table, is logged, and the pair is treated as equal.
                CLogger.Error(r);
                result = 0;
            }
            return result;
        }
        #endregion
    }
}
