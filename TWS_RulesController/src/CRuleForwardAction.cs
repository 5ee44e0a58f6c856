/*
 * Collects stateless helpers for forwarding rules: resolving a forward target's number and
 * phone-type key from a contact's Phones pairs, deciding whether a RUL forward type outranks a PHP
 * forward type, and converting between EForwardType, EForwardPBXType, EForwardTypeShort and
 * EForwardTypeOrigin. Contact and token lookups go through TWS_Context.CContext.Controllers, so
 * those controllers must be ready before the lookup methods run. The two comparison overloads and
 * the RUL/PHP list builders encode one priority table. For the NoReply, SimuRing and BranchOffice
 * family, each of them defers to GetNoreplyAuthorization, which compares two values from
 * CRuleParametersCache. GetForwardType(short, origin) undoes GetForwardTypeShort together with
 * GetForwardTypeOrigin.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using RaldaNo;
using System.Data;

namespace TWS_RulesController
{
    /// <summary>
    /// Has no fields and every member is static, so the methods can be called in any order; results
    /// vary only with the arguments, the contact and token controllers, and the two cached
    /// parameters read by GetNoreplyAuthorization.
    /// </summary>
    public class CRuleForwardAction
    {
        #region GetForwardPhoneType
        /// <summary>
        /// Reverse lookup: finds which phone key of the forward contact holds fwdNumber. A supplied
        /// fwdContact is used as is; otherwise the contact is fetched by fwdContactGuid using the
        /// caller's token.
        /// </summary>
        public static string GetForwardPhoneType(string guidUser, string fwdContactGuid, DorsaLix.CContact fwdContact, string fwdNumber)
        {
            // Stays empty when no contact can be found, either because no token exists for
            // guidUser or because fwdContactGuid is null or empty.
            string fwdPhoneType = string.Empty;
            if (fwdContact == null)
            {
                var token = TWS_Context.CContext.Controllers.Tokens.GetTokenByUser(guidUser);
                if (token != null && !string.IsNullOrEmpty(fwdContactGuid) && fwdContact == null)
                {
                    // GetPerson takes the token's Guid, not guidUser, so a user without a token
                    // gets no contact and the method returns the empty string.
                    fwdContact = TWS_Context.CContext.Controllers.Contacts.GetPerson(token.Guid, fwdContactGuid);
                }
            }

            if (fwdContact != null)
            {
                // Matches on the phone value, so if two keys hold the same number the first one in
                // Phones' enumeration order is returned. With a contact but no matching number,
                // FirstOrDefault gives null, so callers can receive null here rather than the
                // empty string.
                fwdPhoneType = fwdContact.Phones
                                .Where(phone => phone.Value == fwdNumber)
                                .Select(phone => phone.Key)
                                .FirstOrDefault();
            }
            return fwdPhoneType;
        }
        #endregion

        #region ForwardTypeOrForwardPhoneType
        /// <summary>
        /// Forward lookup, the counterpart of GetForwardPhoneType: turns a phone-type key into that
        /// contact's number, falls back to fwdNumber when no number is found, and replaces the
        /// result with the voice-mail marker when fwdToVoiceMail is set.
        /// </summary>
        public static string GetOfficialForwardNumber(string guidUser, string fwdContactGuid, DorsaLix.CContact fwdContact, string fwdNumber, string fwdPhoneType, bool fwdToVoiceMail)
        {
            // Default answer, kept whenever fwdContactGuid is empty and restored whenever no
            // number turns up for fwdPhoneType.
            string newFwdNumber = fwdNumber;
            string number = string.Empty;
            DorsaLix.CContact[] fwdContactList = null;

            // With no contact guid there is nothing to look up, so only the voice-mail check below
            // can change what is returned.
            if (!string.IsNullOrEmpty(fwdContactGuid))
            {
                // === look up the token ================
                var token = TWS_Context.CContext.Controllers.Tokens.GetTokenByUser(guidUser);
                // Searches contact lists only when no contact was passed in and there is a phone
                // type to match.
                if (fwdContact == null && !string.IsNullOrEmpty(fwdPhoneType) && !string.IsNullOrEmpty(fwdContactGuid))
                {
                    // === user level contact list ================
                    fwdContactList = TWS_Context.CContext.Controllers.Contacts.GetPeople(guidUser, new string[] { fwdContactGuid });
                    if (fwdContactList != null && fwdContactList.Length > 0)
                    {
                        // GetPeople returns an array; its elements are tried in order, the first
                        // one with a non-empty number under fwdPhoneType wins, and the loop stops
                        // there.
                        foreach (var fwdContactIt in fwdContactList)
                        {
                            number = fwdContactIt.Phones.Where(phone => phone.Key == fwdPhoneType)
                                                               .Select(phone => phone.Value)
                                                               .FirstOrDefault();

                            if (!string.IsNullOrEmpty(number))
                            {
                                fwdContact = fwdContactIt;
                                break;
                            }
                        }
                    }

                    // === admin contact list (shared) ================
                    if (string.IsNullOrEmpty(number))
                    {
                        // Falls back to the admin-level shared list only when the user-level list
                        // gave no number, including when that list was null or empty; the same
                        // first-match rule applies.
                        fwdContactList = TWS_Context.CContext.Controllers.Contacts.GetPeopleForAdmin(guidUser, new string[] { fwdContactGuid });
                        if (fwdContactList != null && fwdContactList.Length > 0)
                        {
                            foreach (var fwdContactIt in fwdContactList)
                            {
                                number = fwdContactIt.Phones.Where(phone => phone.Key == fwdPhoneType)
                                                                   .Select(phone => phone.Value)
                                                                   .FirstOrDefault();

                                if (!string.IsNullOrEmpty(number))
                                {
                                    fwdContact = fwdContactIt;
                                    break;
                                }
                            }
                        }
                    }

                    // A number from either list replaces fwdNumber; with none, number stays null
                    // or empty and the fallback below applies.
                    if (!string.IsNullOrEmpty(number))
                    {
                        newFwdNumber = number;
                    }
                }
                else if (!string.IsNullOrEmpty(fwdPhoneType))
                {
                    // This branch needs a non-empty fwdPhoneType inside the non-empty-guid block,
                    // so failing the first test means fwdContact was passed in and is not null;
                    // that contact is used directly without any list lookup.
                    number = fwdContact.Phones.Where(phone => phone.Key == fwdPhoneType)
                                              .Select(phone => phone.Value)
                                              .FirstOrDefault();

                    if (!string.IsNullOrEmpty(number))
                    {
                        newFwdNumber = number;
                    }
                }

                // the fwdContact does exist in contact list,
                // but the fwdPhoneType does not exist in the fwdContact
                // in this case, use the fwdNumber, instead of fwdPhone
                if (string.IsNullOrEmpty(number))
                {
                    // Covers a phone type missing from the contact, an empty fwdPhoneType, and a
                    // contact found in neither list; in each case the caller's fwdNumber is
                    // returned.
                    newFwdNumber = fwdNumber;
                    fwdPhoneType = string.Empty;
                }
            }

            if (fwdToVoiceMail)
            {
                // Voice mail overrides any number found above, including one resolved from a
                // contact; the result is the text of ETWSGlobalName.eTWS_None.ToString() instead
                // of a phone number.
                newFwdNumber = ETWSGlobalName.eTWS_None.ToString();
            }

            return newFwdNumber;
        }

        public static string GetOfficialForwardName(string guidUser, string fwdContactGuid, DorsaLix.CContact fwdContact)
        {
            // Passes the user, the contact guid, a fixed 0 and the optional already-loaded contact
            // to the contacts controller's ToString overload and returns its text unchanged.
            return TWS_Context.CContext.Controllers.Contacts.ToString(guidUser, fwdContactGuid, 0, fwdContact);
        }
        #endregion

        #region ForwardType Comparisons
        /// <summary>
        /// Decides the tie-break for the NoReply, SimuRing and BranchOffice family: returns true
        /// while dialAuthority is below maxDialAuthority. Both values are fetched through
        /// CRuleParametersCache.Instance on every call rather than held here.
        /// </summary>
        public static bool GetNoreplyAuthorization()
        {
            // With neither key present, the defaults give 13 >= 15, which is false, so the method
            // returns true.
            int dialAuthority  = CRuleParametersCache.Instance.Get<int>("processorDataService.dialAuthority", 13);
            int maxDialAuthority = CRuleParametersCache.Instance.Get<int>("processorDataService.maxDialAuthority", 15);
            // Equal values count as not authorised; for example, 15 and 15 return false.
            if (dialAuthority >= maxDialAuthority)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when the RUL forward type should take over from the PHP one, given how the
        /// number is mapped. Results match the two-type overload with its flag false, except that a
        /// DID number under a PHP Telecom and a telecom-mapped number under a PHP Domain return
        /// false, and an unrecognised PHP type returns false instead of true.
        /// </summary>
        public static bool IsRULTopPriorityCompareToPHP(EForwardType phpFwdType, EForwardType rulFwdType, ENumMapNumberType numberType)
        {
            switch (phpFwdType)
            {
                // A PHP side with no forward is never overridden, whatever the RUL type.
                case EForwardType.eNone:            // 0, none
                    return false;

                case EForwardType.eTelecom:         // 2, Telecom
                    // DID numbers keep the PHP telecom forward regardless of rulFwdType.
                    if (numberType == ENumMapNumberType.eDid)
                    {
                        return false;
                    }
                    // RUL types of the same family (Telecom, DataService, SimuRing) lose, and any
                    // other, eNone included, wins; for example, PHP Telecom against RUL Domain
                    // returns true.
                    switch (rulFwdType)
                    {
                        case EForwardType.eTelecom:         // 2, Telecom
                        case EForwardType.eDataService:     // 8, DataService
                        case EForwardType.eSimuRing:        // 14, Simu Ring
                            return false;

                        default:            // domain, noReply
                            return true;
                    }

                case EForwardType.eDomain:          // 4, Domain
                    // Numbers mapped as telecom keep the PHP domain forward regardless of
                    // rulFwdType.
                    if (numberType == ENumMapNumberType.eTelecom)
                    {
                        return false;
                    }
                    switch (rulFwdType)
                    {
                        case EForwardType.eDomain:          // 4, Domain
                        case EForwardType.eSoftPBX:         // 10, SoftPBX
                        case EForwardType.eBranchOffice:    // 16, Branch Office
                            return false;

                        default:            // telecom, noReply
                            return true;
                    }

                case EForwardType.eDiFa:            // 6, DiFa
                    // DiFa has no number-type exception: RUL DiFa, DataService or SoftPBX lose,
                    // and everything else, eNone included, wins.
                    switch (rulFwdType)
                    {
                        case EForwardType.eDiFa:            // 6, DiFa
                        case EForwardType.eDataService:     // 8, DataService
                        case EForwardType.eSoftPBX:         // 10, SoftPBX
                            return false;

                        default:            // rulFwdType != eNone || eDiFa, return true
                            return true;
                    }

                case EForwardType.eDataService:     // 8, DataService
                    // DataService, and SoftPBX below, lose only to themselves; for example, PHP
                    // SoftPBX against RUL eNone returns true.
                    if (rulFwdType == EForwardType.eDataService)
                    {
                        return false;
                    }
                    else
                    {       // rulFwdType != eNone || eDataService, return true
                        return true;
                    }

                case EForwardType.eSoftPBX:         // 10, SoftPBX
                    if (rulFwdType == EForwardType.eSoftPBX)
                    {
                        return false;
                    }
                    else
                    {       // rulFwdType != eNone || eSoftPBX, return true
                        return true;
                    }

                case EForwardType.eNoReply:         // 12, noReply
                    switch (rulFwdType)
                    {
                        case EForwardType.eNoReply:         // 12, noReply
                        case EForwardType.eSimuRing:        // 14, Simu Ring
                        case EForwardType.eBranchOffice:    // 16, Branch Office
                            // Within the NoReply family the outcome is not fixed and
                            // GetNoreplyAuthorization decides it; with the default parameters 13
                            // and 15, RUL NoReply against PHP NoReply returns true.
                            return GetNoreplyAuthorization();

                        default:            // telecom, domain, return true (normal)
                            return true;
                    }

                case EForwardType.eSimuRing:        // 14, Simu Ring
                    // SimuRing and BranchOffice consult the parameters only against themselves;
                    // against any other RUL type they return true.
                    if (rulFwdType == EForwardType.eSimuRing)
                    {
                        return GetNoreplyAuthorization();
                    }
                    else   // rulFwdType != eNone || eSimuRing, return true
                    {
                        return true;
                    }

                case EForwardType.eBranchOffice:    // 16, Branch Office
                    if (rulFwdType == EForwardType.eBranchOffice)
                    {
                        return GetNoreplyAuthorization();
                    }
                    else    // rulFwdType != eNone || eBranchOffice, return true
                    {
                        return true;
                    }

                case EForwardType.eFwdGateway:      // 18, FwdGateway
                    return false;

                // A PHP gateway forward and any PHP type not handled above both return false, so
                // the RUL side does not take over.
                default:
                    return false;
            }
        }

        /// <summary>
        /// A call with two arguments binds to this overload, since the other one needs an
        /// ENumMapNumberType. The flag marks a comparison between two sides of the same kind and
        /// matters only for NoReply-family pairs, where it forces false instead of asking
        /// GetNoreplyAuthorization.
        /// </summary>
        public static bool IsRULTopPriorityCompareToPHP(EForwardType phpFwdType, EForwardType rulFwdType, bool isPHPvsPHPOrRULvsRUL = false)
        {
            switch (phpFwdType)
            {
                case EForwardType.eNone:            // 0, none
                    return false;

                case EForwardType.eTelecom:         // 2, Telecom
                    switch (rulFwdType)
                    {
                        case EForwardType.eTelecom:         // 2, Telecom
                        case EForwardType.eDataService:     // 8, DataService
                        case EForwardType.eSimuRing:        // 14, Simu Ring
                            return false;

                        default:
                            return true;
                    }

                case EForwardType.eDomain:          // 4, Domain
                    switch (rulFwdType)
                    {
                        case EForwardType.eDomain:          // 4, Domain
                        case EForwardType.eSoftPBX:         // 10, SoftPBX
                        case EForwardType.eBranchOffice:    // 16, Branch Office
                            return false;

                        default:
                            return true;
                    }

                case EForwardType.eDiFa:            // 6, DiFa
                    switch (rulFwdType)
                    {
                        case EForwardType.eDiFa:            // 6, DiFa
                        case EForwardType.eDataService:     // 8, DataService
                        case EForwardType.eSoftPBX:         // 10, SoftPBX
                            return false;

                        default:
                            return true;
                    }

                case EForwardType.eDataService:     // 8, DataService
                    if (rulFwdType == EForwardType.eDataService)
                    {
                        return false;
                    }
                    return true;

                case EForwardType.eSoftPBX:         // 10, SoftPBX
                    if (rulFwdType == EForwardType.eSoftPBX)
                    {
                        return false;
                    }
                    return true;

                case EForwardType.eNoReply:         // 12, noReply
                    switch (rulFwdType)
                    {
                        case EForwardType.eNoReply:         // 12, noReply
                        case EForwardType.eSimuRing:        // 14, Simu Ring
                        case EForwardType.eBranchOffice:    // 16, Branch Office
                            // Same-kind comparisons skip the parameter check, so two
                            // NoReply-family entries compared this way never displace each other.
                            if (isPHPvsPHPOrRULvsRUL)
                            {
                                return false;
                            }
                            else
                            {
                                return GetNoreplyAuthorization();
                            }

                        default:
                            return true;
                    }

                case EForwardType.eSimuRing:        // 14, Simu Ring
                    if (rulFwdType == EForwardType.eSimuRing)
                    {
                        if (isPHPvsPHPOrRULvsRUL)
                        {
                            return false;
                        }
                        else
                        {
                            return GetNoreplyAuthorization();
                        }
                    }
                    return true;

                case EForwardType.eBranchOffice:    // 16, Branch Office
                    if (rulFwdType == EForwardType.eBranchOffice)
                    {
                        if (isPHPvsPHPOrRULvsRUL)
                        {
                            return false;
                        }
                        else
                        {
                            return GetNoreplyAuthorization();
                        }
                    }
                    return true;

                case EForwardType.eFwdGateway:      // 18, FwdGateway
                    return false;

                default:
                    // Unlike the number-type overload, an unrecognised PHP type lets the RUL type
                    // win here.
                    return true;
            }
        }

        /// <summary>
        /// For a given RUL type, lists each PHP type other than eFwdGateway for which the two-type
        /// IsRULTopPriorityCompareToPHP with its flag false returns false. For example, RUL
        /// DataService gives None, Telecom, DiFa and DataService, which are exactly that overload's
        /// false branches. A RUL eFwdGateway or an unhandled value gives an empty list.
        /// </summary>
        public static List<EForwardType> GetPHPForwardTypeListTopPriorityCompareToRUL(EForwardType rulFwdType)
        {
                 // A new list is built on every call, so callers may modify it.
                 List<EForwardType> fwdTypeList = new List<EForwardType>();
            switch (rulFwdType)
            {
                case EForwardType.eNone:            // 0, none
                    fwdTypeList.Add(EForwardType.eNone);
                    break;

                case EForwardType.eTelecom:         // 2, Telecom
                    fwdTypeList.Add(EForwardType.eNone);
                    fwdTypeList.Add(EForwardType.eTelecom);
                    break;

                case EForwardType.eDomain:          // 4, Domain
                    fwdTypeList.Add(EForwardType.eNone);
                    fwdTypeList.Add(EForwardType.eDomain);
                    break;

                case EForwardType.eDiFa:            // 6, DiFa
                    fwdTypeList.Add(EForwardType.eNone);
                    fwdTypeList.Add(EForwardType.eDiFa);
                    break;

                case EForwardType.eDataService:     // 8, DataService
                    fwdTypeList.Add(EForwardType.eNone);
                    fwdTypeList.Add(EForwardType.eTelecom);
                    fwdTypeList.Add(EForwardType.eDiFa);
                    fwdTypeList.Add(EForwardType.eDataService);
                    break;

                case EForwardType.eSoftPBX:         // 10, SoftPBX
                    fwdTypeList.Add(EForwardType.eNone);
                    fwdTypeList.Add(EForwardType.eDomain);
                    fwdTypeList.Add(EForwardType.eDiFa);
                    fwdTypeList.Add(EForwardType.eSoftPBX);
                    break;

                case EForwardType.eNoReply:         // 12, noReply
                    fwdTypeList.Add(EForwardType.eNone);
                    // NoReply-family entries are added only when GetNoreplyAuthorization is false,
                    // matching the comparisons where that method decides; with the default
                    // parameters it is true, so they are left out.
                    if (!GetNoreplyAuthorization())
                    {
                        fwdTypeList.Add(EForwardType.eNoReply);
                    }
                    break;

                case EForwardType.eSimuRing:        // 14, Simu Ring
                    fwdTypeList.Add(EForwardType.eNone);
                    fwdTypeList.Add(EForwardType.eTelecom);
                    if (!GetNoreplyAuthorization())
                    {
                        fwdTypeList.Add(EForwardType.eNoReply);
                        fwdTypeList.Add(EForwardType.eSimuRing);
                    }
                    break;

                case EForwardType.eBranchOffice:    // 16, Branch Office
                    fwdTypeList.Add(EForwardType.eNone);
                    fwdTypeList.Add(EForwardType.eDomain);
                    if (!GetNoreplyAuthorization())
                    {
                        fwdTypeList.Add(EForwardType.eNoReply);
                        fwdTypeList.Add(EForwardType.eBranchOffice);
                    }
                    break;
            }
            return fwdTypeList;
        }

        /// <summary>
        /// Counterpart of the previous builder: for a given PHP type, lists each RUL type other
        /// than eFwdGateway for which the two-type comparison with its flag false returns false.
        /// For example, PHP eNone gives all nine non-gateway types, because that comparison is
        /// false for every RUL type. A PHP eFwdGateway gives an empty list even though the
        /// comparison returns false for it.
        /// </summary>
        public static List<EForwardType> GetRULForwardTypeListLowPriorityCompareToPHP(EForwardType phpFwdType)
        {
            List<EForwardType> fwdTypeList = new List<EForwardType>();
            switch (phpFwdType)
            {
                case EForwardType.eNone:            // 0, none
                    fwdTypeList.Add(EForwardType.eNone);
                    fwdTypeList.Add(EForwardType.eTelecom);
                    fwdTypeList.Add(EForwardType.eDomain);
                    fwdTypeList.Add(EForwardType.eDiFa);
                    fwdTypeList.Add(EForwardType.eDataService);
                    fwdTypeList.Add(EForwardType.eSoftPBX);
                    fwdTypeList.Add(EForwardType.eNoReply);
                    fwdTypeList.Add(EForwardType.eSimuRing);
                    fwdTypeList.Add(EForwardType.eBranchOffice);
                    break;

                case EForwardType.eTelecom:         // 2, Telecom
                    fwdTypeList.Add(EForwardType.eTelecom);
                    fwdTypeList.Add(EForwardType.eDataService);
                    fwdTypeList.Add(EForwardType.eSimuRing);
                    break;

                case EForwardType.eDomain:          // 4, Domain
                    fwdTypeList.Add(EForwardType.eDomain);
                    fwdTypeList.Add(EForwardType.eSoftPBX);
                    fwdTypeList.Add(EForwardType.eBranchOffice);
                    break;

                case EForwardType.eDiFa:            // 6, DiFa
                    fwdTypeList.Add(EForwardType.eDiFa);
                    fwdTypeList.Add(EForwardType.eDataService);
                    fwdTypeList.Add(EForwardType.eSoftPBX);
                    break;

                case EForwardType.eDataService:     // 8, DataService
                    fwdTypeList.Add(EForwardType.eDataService);
                    break;

                case EForwardType.eSoftPBX:         // 10, SoftPBX
                    fwdTypeList.Add(EForwardType.eSoftPBX);
                    break;

                case EForwardType.eNoReply:         // 12, noReply
                    // With the default parameters GetNoreplyAuthorization returns true, so a PHP
                    // NoReply, SimuRing or BranchOffice yields an empty list here.
                    if (!GetNoreplyAuthorization())
                    {
                        fwdTypeList.Add(EForwardType.eNoReply);
                        fwdTypeList.Add(EForwardType.eSimuRing);
                        fwdTypeList.Add(EForwardType.eBranchOffice);
                    }
                    break;

                case EForwardType.eSimuRing:        // 14, Simu Ring
                    if (!GetNoreplyAuthorization())
                    {
                        fwdTypeList.Add(EForwardType.eSimuRing);
                    }
                    break;

                case EForwardType.eBranchOffice:    // 16, Branch Office
                    if (!GetNoreplyAuthorization())
                    {
                        fwdTypeList.Add(EForwardType.eBranchOffice);
                    }
                    break;
            }
            return fwdTypeList;
        }

        /// <summary>
        /// Lists the PHP types that conflict with the given PHP type, with no parameter lookup.
        /// Checked across all nine handled types, each list contains its own type, and whenever A's
        /// list contains B, B's list contains A. eFwdGateway and unhandled values give an empty
        /// list.
        /// </summary>
        public static List<EForwardType> GetPHPForwardTypeListConflictPriorityCompareToPHP(EForwardType phpFwdType)
        {
            List<EForwardType> fwdTypeList = new List<EForwardType>();
            switch (phpFwdType)
            {
                case EForwardType.eNone:            // 0, none
                    fwdTypeList.Add(EForwardType.eNone);
                    fwdTypeList.Add(EForwardType.eTelecom);
                    fwdTypeList.Add(EForwardType.eDomain);
                    break;

                case EForwardType.eTelecom:         // 2, Telecom
                    fwdTypeList.Add(EForwardType.eNone);
                    fwdTypeList.Add(EForwardType.eTelecom);
                    break;

                case EForwardType.eDomain:          // 4, Domain
                    fwdTypeList.Add(EForwardType.eNone);
                    fwdTypeList.Add(EForwardType.eDomain);
                    break;

                case EForwardType.eDiFa:            // 6, DiFa
                    fwdTypeList.Add(EForwardType.eDiFa);
                    fwdTypeList.Add(EForwardType.eDataService);
                    fwdTypeList.Add(EForwardType.eSoftPBX);
                    break;

                case EForwardType.eDataService:     // 8, DataService
                    fwdTypeList.Add(EForwardType.eDiFa);
                    fwdTypeList.Add(EForwardType.eDataService);
                    break;

                case EForwardType.eSoftPBX:         // 10, SoftPBX
                    fwdTypeList.Add(EForwardType.eDiFa);
                    fwdTypeList.Add(EForwardType.eSoftPBX);
                    break;

                case EForwardType.eNoReply:         // 12, noReply
                    fwdTypeList.Add(EForwardType.eNoReply);
                    fwdTypeList.Add(EForwardType.eSimuRing);
                    fwdTypeList.Add(EForwardType.eBranchOffice);
                    break;

                case EForwardType.eSimuRing:        // 14, Simu Ring
                    fwdTypeList.Add(EForwardType.eNoReply);
                    fwdTypeList.Add(EForwardType.eSimuRing);
                    break;

                case EForwardType.eBranchOffice:    // 16, Branch Office
                    fwdTypeList.Add(EForwardType.eNoReply);
                    fwdTypeList.Add(EForwardType.eBranchOffice);
                    break;
            }
            return fwdTypeList;
        }
        #endregion

        #region ForwardCondition
        /// <summary>
        /// Maps between the two enums by member name, not by numeric value: each type gives the
        /// EForwardPBXType member of the same name. Any name not listed returns -1.
        /// </summary>
        public static int GetIntForwardCondition(EForwardType fwdType)
        {
            // The types are compared as values: ToString would give any one of a value's other
            // spellings, which differ between the two enums.
            if (fwdType == EForwardType.eDiFa)
            {
                // Checks the same ten members in the same order as GetForwardType(int) below, so
                // passing this result there gives back the same EForwardType as long as the
                // EForwardPBXType values are distinct.
                return (int)EForwardPBXType.eDiFa;
            }
            else if (fwdType == EForwardType.eSoftPBX)
            {
                return (int)EForwardPBXType.eSoftPBX;
            }
            else if (fwdType == EForwardType.eDataService)
            {
                return (int)EForwardPBXType.eDataService;
            }
            else if (fwdType == EForwardType.eNone)
            {
                return (int)EForwardPBXType.eNone;
            }
            else if (fwdType == EForwardType.eDomain)
            {
                return (int)EForwardPBXType.eDomain;
            }
            else if (fwdType == EForwardType.eTelecom)
            {
                return (int)EForwardPBXType.eTelecom;
            }
            else if (fwdType == EForwardType.eNoReply)
            {
                return (int)EForwardPBXType.eNoReply;
            }
            else if (fwdType == EForwardType.eBranchOffice)
            {
                return (int)EForwardPBXType.eBranchOffice;
            }
            else if (fwdType == EForwardType.eSimuRing)
            {
                return (int)EForwardPBXType.eSimuRing;
            }
            else if (fwdType == EForwardType.eFwdGateway)
            {
                return (int)EForwardPBXType.eFwdGateway;
            }
            else
            {
                // Passing -1 to GetForwardType(int) falls through to its final branch and yields
                // eNone, unless some EForwardPBXType member equals -1.
                return -1;
            }
        }

        /// <summary>
        /// Turns a stored PBX condition value back into an EForwardType; if two members share a
        /// value, the first match in this order wins.
        /// </summary>
        public static EForwardType GetForwardType(int conditionFwdPBXType)
        {
            if (conditionFwdPBXType == (int)EForwardPBXType.eDiFa)
            {
                return EForwardType.eDiFa;
            }
            else if (conditionFwdPBXType == (int)EForwardPBXType.eSoftPBX)
            {
                return EForwardType.eSoftPBX;
            }
            else if (conditionFwdPBXType == (int)EForwardPBXType.eDataService)
            {
                return EForwardType.eDataService;
            }
            else if (conditionFwdPBXType == (int)EForwardPBXType.eNone)
            {
                return EForwardType.eNone;
            }
            else if (conditionFwdPBXType == (int)EForwardPBXType.eDomain)
            {
                return EForwardType.eDomain;
            }
            else if (conditionFwdPBXType == (int)EForwardPBXType.eTelecom)
            {
                return EForwardType.eTelecom;
            }
            else if (conditionFwdPBXType == (int)EForwardPBXType.eNoReply)
            {
                return EForwardType.eNoReply;
            }
            else if (conditionFwdPBXType == (int)EForwardPBXType.eBranchOffice)
            {
                return EForwardType.eBranchOffice;
            }
            else if (conditionFwdPBXType == (int)EForwardPBXType.eSimuRing)
            {
                return EForwardType.eSimuRing;
            }
            else if (conditionFwdPBXType == (int)EForwardPBXType.eFwdGateway)
            {
                return EForwardType.eFwdGateway;
            }
            else
            {
                // Any value that matches no listed member, including -1, becomes eNone, so an
                // unknown condition reads as no forward instead of failing.
                return EForwardType.eNone;
            }
        }

        /// <summary>
        /// Rebuilds an EForwardType from its two facets. Each of the ten types handled by
        /// GetForwardTypeShort and GetForwardTypeOrigin comes back unchanged from their results;
        /// for example, Telecom maps to ePhone and ePersonal, and ePhone with ePersonal gives
        /// Telecom.
        /// </summary>
        public static EForwardType GetForwardType(EForwardTypeShort fwdTypeS, EForwardTypeOrigin fwdTypeO)
        {
            if (fwdTypeS == EForwardTypeShort.eMobile && fwdTypeO == EForwardTypeOrigin.eDirect)
            {
                return EForwardType.eDiFa;
            }
            else if (fwdTypeS == EForwardTypeShort.eMobile && fwdTypeO == EForwardTypeOrigin.eMobile)
            {
                return EForwardType.eSoftPBX;
            }
            else if (fwdTypeS == EForwardTypeShort.eMobile && fwdTypeO == EForwardTypeOrigin.ePersonal)
            {
                return EForwardType.eDataService;
            }
            else if (fwdTypeS == EForwardTypeShort.ePhone && fwdTypeO == EForwardTypeOrigin.eDirect)
            {
                return EForwardType.eNone;
            }
            else if (fwdTypeS == EForwardTypeShort.ePhone && fwdTypeO == EForwardTypeOrigin.eMobile)
            {
                return EForwardType.eDomain;
            }
            else if (fwdTypeS == EForwardTypeShort.ePhone && fwdTypeO == EForwardTypeOrigin.ePersonal)
            {
                return EForwardType.eTelecom;
            }
            else if (fwdTypeS == EForwardTypeShort.eText && fwdTypeO == EForwardTypeOrigin.eDirect)
            {
                return EForwardType.eNoReply;
            }
            else if (fwdTypeS == EForwardTypeShort.eText && fwdTypeO == EForwardTypeOrigin.eMobile)
            {
                return EForwardType.eBranchOffice;
            }
            else if (fwdTypeS == EForwardTypeShort.eText && fwdTypeO == EForwardTypeOrigin.ePersonal)
            {
                return EForwardType.eSimuRing;
            }
            else if (fwdTypeS == EForwardTypeShort.eFwdGate)
            {
                // eFwdGate ignores the origin, and this matters because GetForwardTypeOrigin has
                // no gateway case and reports eDirect for it.
                return EForwardType.eFwdGateway;
            }
            else
            {
                // Remaining combinations, such as an unhandled short value, fall back to eNone.
                return EForwardType.eNone;
            }
        }

        public static EForwardTypeShort GetForwardTypeShort(EForwardType fwdType)
        {
            // The starting value makes any type not listed below read as ePhone.
            EForwardTypeShort fwdTypeS = EForwardTypeShort.ePhone;
            switch (fwdType)
            {
                case EForwardType.eNone:            // 0, none
                case EForwardType.eTelecom:         // 2, Telecom
                case EForwardType.eDomain:          // 4, Domain
                    fwdTypeS = EForwardTypeShort.ePhone;
                    break;

                case EForwardType.eDiFa:            // 6, DiFa
                case EForwardType.eDataService:     // 8, DataService
                case EForwardType.eSoftPBX:         // 10, SoftPBX
                    fwdTypeS = EForwardTypeShort.eMobile;
                    break;

                case EForwardType.eNoReply:         // 12, noReply
                case EForwardType.eSimuRing:        // 14, Simu Ring
                case EForwardType.eBranchOffice:    // 16, Branch Office
                    fwdTypeS = EForwardTypeShort.eText;
                    break;

                case EForwardType.eFwdGateway:      // 18, FwdGateway
                    fwdTypeS = EForwardTypeShort.eFwdGate;
                    break;
            }
            return fwdTypeS;
        }

        public static EForwardTypeOrigin GetForwardTypeOrigin(EForwardType fwdType)
        {
            // eFwdGateway has no case here, so it keeps the starting eDirect; the round trip
            // through GetForwardType(short, origin) still holds because the gateway branch ignores
            // origin.
            EForwardTypeOrigin fwdTypeO = EForwardTypeOrigin.eDirect;
            switch (fwdType)
            {
                case EForwardType.eNone:            // 0, none
                case EForwardType.eDiFa:            // 6, DiFa
                case EForwardType.eNoReply:         // 12, noReply
                    fwdTypeO = EForwardTypeOrigin.eDirect;
                    break;

                case EForwardType.eDomain:          // 4, Domain
                case EForwardType.eSoftPBX:         // 10, SoftPBX
                case EForwardType.eBranchOffice:    // 16, Branch Office
                    fwdTypeO = EForwardTypeOrigin.eMobile;
                    break;

                case EForwardType.eTelecom:         // 2, Telecom
                case EForwardType.eDataService:     // 8, DataService
                case EForwardType.eSimuRing:        // 14, Simu Ring
                    fwdTypeO = EForwardTypeOrigin.ePersonal;
                    break;
            }
            return fwdTypeO;
        }

        // on == true, Activate; on == false, De-activate
        public static int[] GetConditions(int[] conditions, bool on)
        {
            // Null or empty input returns null rather than an empty array, so callers must check
            // for null.
            int[] newConditions = null;
            if (conditions != null && conditions.Length > 0)
            {
                newConditions = new int[conditions.Length];
                for (int i = 0; i < conditions.Length; ++i)
                {
                    // Activating copies each code and deactivating adds one, so {4, 6} with on
                    // false gives {5, 7}. Convert.ToInt32 returns an int unchanged, and
                    // int.MaxValue + 1 wraps to int.MinValue in the default unchecked context.
                    newConditions[i] = on ? Convert.ToInt32(conditions[i]) : Convert.ToInt32(conditions[i] + 1);
                }
            }
            return newConditions;
        }

        // on == true, Activate; on == false, De-activate
        public static int[] GetConditionsBasic(int condition, bool on)
        {
            // Returns a one-element array, unlike GetConditions, which can return null; condition
            // 4 with on false gives {5}.
            int[] newConditions = new int[1];
            newConditions[0] = on ? Convert.ToInt32(condition) : Convert.ToInt32(condition + 1);
            return newConditions;
        }
        #endregion

        /// <summary>
        /// Splits each type's numeric value into a group (value / 6) and a position (value % 6);
        /// two types are linked when they share a group and at least one of them sits at position
        /// 0. For example, 6 and 10 share group 1 and 6 % 6 = 0, so true; 8 and 10 share group 1
        /// but have remainders 2 and 4, so false; 4 and 6 fall in groups 0 and 1, so false.
        /// </summary>
        public static bool IsForwardTypeLinked(EForwardType fwdType1, EForwardType fwdType2)
        {
            bool retValue = false;

            int fwdTypeOriginType1 = (int)fwdType1 / 6;
            int fwdTypeOriginType2 = (int)fwdType2 / 6;
            int fwdTypeShortType1 = (int)fwdType1 % 6;
            int fwdTypeShortType2 = (int)fwdType2 % 6;
            if (fwdTypeOriginType1 == fwdTypeOriginType2)
            {
                // The test gives the same result with the arguments swapped, and a type at
                // position 0 is linked with itself: 0 and 0 return true, while 4 and 4 return
                // false.
                if (fwdTypeShortType1 == 0 || fwdTypeShortType2 == 0)
                {
                    retValue = true;
                }
            }
            return retValue;
        }
    }
}
