/*
 * Completes a list of rules after they are loaded. It resolves contact and media file references
 * against the database and normalises the date, hour and day filters with their flags. It then
 * builds today's time bounds and the forward action fields, and clears the save and delete flags.
 * When called with ERuleType.Right it also attaches the administrator authorizations of each
 * rights rule. Every step mutates the same rule objects in place, in this order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using RaldaNo;
using DorsaLix;
using TWS_Interfaces;

namespace TWS_RulesController
{
    public partial class CRulesController : IRulesController
    {
        /// <summary>
        /// Does nothing for a null or empty list. eRuleType defaults to None, which skips the
        /// administrator step at the end.
        /// </summary>
        private void ApplyRules(CRules rules, ERuleType eRuleType = ERuleType.None)
        {
            if (rules != null && rules.Count > 0)
            {
                // remplir les rules avec leurs contacts
                rules.ForEach(x => x.RuleContacts = x.RuleContacts ?? new List<CRuleContact>());
                // Collects the distinct contact ids to load. A rule with a non-empty RuleContact
                // guid gives that guid; one with an empty guid gives the ElementGuid of each
                // RuleContacts entry instead, and the two unions over an empty guid cover such
                // rules whether Value is blank or not. Entries with an empty guid and rules with a
                // null RuleContact add nothing, and RuleContacts was made non-null just above so
                // SelectMany never meets null.
                var vContactsIds = rules.Where(x => x.RuleContact != null && x.RuleContact.ElementGuid != Guid.Empty).Select(x => x.RuleContact.ElementGuid.ToString()).Union(rules.Where(x => x.RuleContact != null && x.RuleContact.ElementGuid == Guid.Empty && !string.IsNullOrWhiteSpace(x.RuleContact.Value)).SelectMany(x => x.RuleContacts, (x1, x2) => new { x1, x2 }).Where(x => x.x2.ElementGuid != Guid.Empty).Select(x => x.x2.ElementGuid.ToString())).Union(rules.Where(x => x.RuleContact != null && x.RuleContact.ElementGuid == Guid.Empty && string.IsNullOrWhiteSpace(x.RuleContact.Value)).SelectMany(x => x.RuleContacts, (x1, x2) => new { x1, x2 }).Where(x => x.x2.ElementGuid != Guid.Empty).Select(x => x.x2.ElementGuid.ToString())).Distinct();
                if (vContactsIds != null && vContactsIds.ToList().Count() > 0)
                {
                    // Fetches all matching contacts in one query; PersonGuid is compared as a
                    // string, hence the ToString on each guid.
                    var vContactsInDb = TWS_Context.CContext.Database.Queryable<CContact>().Where(x => vContactsIds.Contains(x.PersonGuid));
                    if (vContactsInDb != null && vContactsInDb.ToList().Count() > 0)
                    {
                        // Swaps each guid reference for the loaded contact; if no contact has that
                        // PersonGuid, FirstOrDefault leaves RuleContact null.
                        rules.Where(x => x.RuleContact != null && x.RuleContact.ElementGuid != Guid.Empty).ToList().ForEach(y => y.RuleContact = vContactsInDb.FirstOrDefault(x => x.PersonGuid == y.RuleContact.ElementGuid.ToString()));
                        // For rules without a single contact guid, each list entry gets its own
                        // loaded contact matched on its ElementGuid, or null when none matches.
                        rules.Where(x => x.RuleContact != null && x.RuleContact.ElementGuid == Guid.Empty && x.RuleContacts != null).SelectMany(x => x.RuleContacts).ToList().ForEach(y => y.RuleContact = vContactsInDb.FirstOrDefault(x => x.PersonGuid == y.ElementGuid.ToString()));
                        rules.Where(x => x.RuleContact != null && x.RuleContact.ElementGuid == Guid.Empty && string.IsNullOrWhiteSpace(x.RuleContact.Value) && x.RuleContacts != null).SelectMany(x => x.RuleContacts).ToList().ForEach(y => y.RuleContact = vContactsInDb.FirstOrDefault(x => x.PersonGuid == y.ElementGuid.ToString()));
                    }
                }

                //remplir les rules avec leurs mediafiles
                var vMediaFilesIds = rules.Where(x => x.RuleMediaFile != null && x.RuleMediaFile.ElementGuid != Guid.Empty).Select(x => x.RuleMediaFile.ElementGuid.ToString());
                if (vMediaFilesIds != null && vMediaFilesIds.ToList().Count() > 0)
                {
                    // Same pattern for media files, matched on CMediaFile.Guid; an unmatched
                    // reference becomes null.
                    var vMediasFileInDb = TWS_Context.CContext.Database.Queryable<CMediaFile>().Where(x => vMediaFilesIds.Contains(x.Guid));
                    if (vMediasFileInDb != null && vMediasFileInDb.ToList().Count() > 0)
                    {
                        rules.Where(x => x.RuleMediaFile != null && x.RuleMediaFile.ElementGuid != Guid.Empty).ToList().ForEach(y => y.RuleMediaFile = vMediasFileInDb.FirstOrDefault(x => x.Guid == y.RuleMediaFile.ElementGuid.ToString()));
                    }
                }

                #region Rule date
                foreach (var rule in rules)
                {
                    // An unfiltered rule is widened to the full date range, full day and every
                    // weekday, so the time bounds computed below span the whole day.
                    if (!rule.IsDateFiltered)
                    {
                        // pas de filtre de date
                        rule.DateStart = CRuleRangeDate.DateMin;
                        rule.DateEnd = CRuleRangeDate.DateMax;
                        rule.TimeStart = CRuleRangeDate.TimeMinInMSecond;
                        rule.TimeEnd = CRuleRangeDate.TimeMaxInMSecond;
                        rule.Days = CRuleRangeDate.GetAllDaysOfWeek();
                    }
                    else
                    {
                        // IsRangeDateFiltered
                        if (rule.DateEnd != CRuleRangeDate.DateMax || rule.DateStart != CRuleRangeDate.DateMin)
                        {
                            // il y a un filtre de date
                            rule.IsRangeDateFiltered = true;
                        }
                        else
                        {
                            // il n'y a pas un filtre de date
                            rule.IsRangeDateFiltered = false;
                        }

                        // hours filter
                        if (rule.TimeEnd != CRuleRangeDate.TimeMaxInMSecond || rule.TimeStart != CRuleRangeDate.TimeMinInMSecond)
                        {
                            // il y a un filtre d'heure
                            rule.IsHourFiltered = true;
                        }
                        else
                        {
                            // il n'y a pas un filtre de d'heure
                            rule.IsHourFiltered = false;
                        }

                        if (rule.Days == null)
                        {
                            rule.Days = CRuleRangeDate.GetAllDaysOfWeek();
                        }

                        // day filter
                        if (rule.Days != null)
                        {
                            // No day filter when every entry is None or all weekdays are present;
                            // an empty Days list also counts as unfiltered because All is true on
                            // an empty sequence. For example {Monday, Friday} sets IsDayFiltered
                            // to true.
                            if (rule.Days.All(x => x == ERuleDaysOfWeek.None) || CRuleRangeDate.GetAllDaysOfWeek().All(x => rule.Days.Contains(x)))
                            {
                                // il n'y a pas de filtre de jour
                                rule.IsDayFiltered = false;
                            }
                            else
                            {
                                // il y a au moins un filtre de jour
                                rule.IsDayFiltered = true;
                            }
                        }
                        else
                        {
                            // il n'y a pas de filtre de jour
                            rule.IsDayFiltered = false;
                        }
                    }

                    // TimeStart and TimeEnd are added as seconds to today's midnight, so a
                    // TimeStart of 3600 gives today at 01:00 local time; the result depends on the
                    // day this runs.
                    rule.TimeStartDate = new DateTime(DateTime.Now.Date.AddSeconds(rule.TimeStart).Ticks, DateTimeKind.Local);
                    rule.TimeEndDate = new DateTime(DateTime.Now.Date.AddSeconds(rule.TimeEnd).Ticks, DateTimeKind.Local);

                    //Populate forwardAction
                    rule.ForwardTypeShort = CRuleForwardAction.GetForwardTypeShort(rule.ForwardType);
                    rule.ForwardTypeOrigin = CRuleForwardAction.GetForwardTypeOrigin(rule.ForwardType);

                    // Rules coming out of this method carry no pending delete or save.
                    rule.ToBeDeleted = false;
                    rule.ToBeSaved = false;
                }
                #endregion

                #region Populate Rule's Administrators if ERuleType.Right
                if(eRuleType == ERuleType.Right)
                {
                    foreach (var rule in rules)
                    {
                        // Even in a Right call, only rules whose own type is Right are queried,
                        // one authorization lookup per rule.
                        if (rule.RuleType == ERuleType.Right)
                        {
                            // Asks the authorizations controller for the untyped, group and
                            // profile entries authorized on this rule within its domain.
                            // AdminAuthorizations is replaced only when something comes back;
                            // otherwise it keeps its previous value.
                            var adminAuths = TWS_Context.CContext.Controllers.Authorizations.GetAuthorizedMiniDataBySomething(EGuidType.Right, rule.Guid , new EGuidType[] { EGuidType.None, EGuidType.Group, EGuidType.Profile }, rule.DomainGuid);
                            if (adminAuths != null && adminAuths.Length > 0)
                            {
                                rule.AdminAuthorizations = new List<CMiniData>(adminAuths);
                            }
                        }
                    }
                }
                #endregion
            }
        }
    }
}
