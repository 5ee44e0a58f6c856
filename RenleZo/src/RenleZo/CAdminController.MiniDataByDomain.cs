/*
 * Gathers lightweight guid and label pairs for a list of entity kinds, scoped to one domain, for
 * the admin controller. For each requested kind, a switch picks a database query, loads the rows,
 * projects them into CMiniData, and appends them in the order the kinds were requested. Some kinds
 * read only the given domain, some widen to the sibling domains returned by GetSiblingDomains, and
 * companies and applications ignore the domain entirely. Any exception is logged and the whole
 * call returns null instead of a partial list.
 */
using RaldaNo;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;
using TWS_Context;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace RenleZo {
    public partial class CAdminController : IAdminController {
        /// <summary>
        /// Output order follows guidTypes, so repeating a kind repeats its entries; an empty array
        /// yields an empty result, while a null array throws inside the foreach and ends in the
        /// null return.
        /// </summary>
        public CMiniData[] GetMiniDataByDomain(EGuidType[] guidTypes, string guidDomain) {
            try {
                List<CMiniData> miniData = new List<CMiniData>();
                foreach (EGuidType guidType in guidTypes) {
                    // Stays null for kinds the switch does not handle, which the null check after
                    // the switch then skips.
                    CMiniData[] miniDataTmp = null;
                    switch (guidType) {
                        case EGuidType.COMPANY: {
                                // Companies are read across the whole database with no domain
                                // filter; this projection leaves Type unset, and the loop after
                                // the switch fills it in.
                                miniDataTmp = TWS_Context.CContext.Database
                                    .Queryable<CCompany>()
                                    .OrderBy(row => row.Name)
                                    .ToList()
                                    .Select(row => new CMiniData() {
                                        Guid = row.Guid,
                                        Label = row.Name
                                    }).ToArray();
                                break;
                            }
                        // These three kinds share one query, enabled user contacts of this domain
                        // only, labelled by username and tagged with whichever of the three kinds
                        // was requested.
                        case EGuidType.USER:
                        case EGuidType.FOOTSTEP_DEVICE:
                        case EGuidType.SIP_DEVICE: {
                                // ToList runs the filtered, sorted query first, so the CMiniData
                                // projection happens in memory on the loaded rows.
                                miniDataTmp = TWS_Context.CContext.Database
                                    .Queryable<CContact>()
                                    .Where(row => row.IsUser && row.UserInfos.Enabled && row.DomainGuid == guidDomain)
                                    .OrderBy(row => row.UserInfos.Username)
                                    .ToList()
                                    .Select(row => new CMiniData() {
                                        Guid = row.Guid,
                                        Label = row.UserInfos.Username,
                                        Type = guidType
                                    }).ToArray();
                                break;
                            }
                        case EGuidType.GROUP: {
                                // Only groups whose DomainGuid equals guidDomain; the DOMAIN_GROUP
                                // case below widens this to sibling domains.
                                miniDataTmp = TWS_Context.CContext.Database
                                    .Queryable<CGroup>()
                                    .Where(row => row.DomainGuid == guidDomain)
                                    .OrderBy(row => row.Name)
                                    .ToList()
                                    .Select(row => new CMiniData() {
                                        Guid = row.Guid,
                                        Label = row.Name,
                                        Type = guidType
                                    }).ToArray();
                                break;
                            }
                        case EGuidType.QUEUE: {
                                miniDataTmp = TWS_Context.CContext.Database
                                    .Queryable<CPhoneQueue>()
                                    .Where(row => row.DomainGuid == guidDomain)
                                    .OrderBy(row => row.Name)
                                    .ToList()
                                    .Select(row => new CMiniData() {
                                        Guid = row.Guid,
                                        Label = row.Name,
                                        Type = guidType
                                    }).ToArray();
                                break;
                            }
                        case EGuidType.DOMAIN: {
                                // Matches on the domain's own Guid, so this returns the domain
                                // record itself rather than anything inside it.
                                miniDataTmp = TWS_Context.CContext.Database
                                    .Queryable<CDomain>()
                                    .Where(row => row.Guid == guidDomain)
                                    .OrderBy(row => row.Name)
                                    .ToList()
                                    .Select(row => new CMiniData() {
                                        Guid = row.Guid,
                                        Label = row.Name,
                                        Type = guidType
                                    }).ToArray();
                                break;
                            }
                        case EGuidType.APPLICATION: {
                                // Applications are listed globally, with no domain filter.
                                miniDataTmp = TWS_Context.CContext.Database
                                    .Queryable<CApplication>()
                                    .OrderBy(row => row.Name)
                                    .ToList()
                                    .Select(row => new CMiniData() {
                                        Guid = row.Guid,
                                        Label = row.Name,
                                        Type = guidType
                                    }).ToArray();
                                break;
                            }
                        case EGuidType.INTERCOM: {
                                // The sibling domain guids become the filter set; rows are loaded
                                // first and then sorted by Label in memory after projection.
                                string[] domainsGuid = GetSiblingDomains(guidDomain).Select(x => x.Guid).ToArray();
                                miniDataTmp = TWS_Context.CContext.Database
                                    .Queryable<CIntercomGroup>()
                                    .Where(row => domainsGuid.Contains(row.DomainGuid))
                                    .ToArray()
                                    .Select(row => new CMiniData() {
                                        Guid = row.Guid,
                                        Label = row.Name,
                                        Type = guidType
                                    })
                                    .OrderBy(row => row.Label).ToArray();
                                break;
                            }
                        case EGuidType.CONTACT: {
                                string[] domainsGuid = GetSiblingDomains(guidDomain).Select(x => x.Guid).ToArray();
                                // The filter here matches only enabled user contacts of guidDomain
                                // itself, so this returns the same rows as the USER case, tagged
                                // CONTACT.
                                miniDataTmp = TWS_Context.CContext.Database
                                    .Queryable<CContact>()
                                    .Where(row => row.IsUser && row.UserInfos.Enabled && row.DomainGuid == guidDomain)
                                    .OrderBy(row => row.UserInfos.Username)
                                    .ToArray()
                                    .Select(row => new CMiniData() {
                                        Guid = row.Guid,
                                        Label = row.UserInfos.Username,
                                        Type = guidType
                                    })
                                    .ToArray();
                                break;
                            }
                        case EGuidType.DIRECTORY: {
                                string[] domainsGuid = GetSiblingDomains(guidDomain).Select(x => x.Guid).ToArray();
                                // Directories from all sibling domains, with no ordering step, so
                                // entries keep the order the database returns.
                                miniDataTmp = TWS_Context.CContext.Database
                                    .Queryable<CDirectory>()
                                    .Where(row => domainsGuid.Contains(row.DomainGuid))
                                    .ToArray()
                                    .Select(row => new CMiniData() {
                                        Guid = row.Guid,
                                        Label = row.Name,
                                        Type = guidType
                                    })
                                    .ToArray();
                                break;
                            }
                        case EGuidType.DOMAIN_GROUP: {
                                // Same sibling-domain scope as INTERCOM and DIRECTORY, applied to
                                // groups, and left unsorted.
                                string[] domainsGuid = GetSiblingDomains(guidDomain).Select(x => x.Guid).ToArray();
                                miniDataTmp = TWS_Context.CContext.Database
                                    .Queryable<CGroup>()
                                    .Where(row => domainsGuid.Contains(row.DomainGuid))
                                    .ToArray()
                                    .Select(row => new CMiniData() {
                                        Guid = row.Guid,
                                        Label = row.Name,
                                        Type = guidType
                                    })
                                    .ToArray();
                                break;
                            }
                        default: {
                                // Rules are handled inside default: only in-service rules of this
                                // domain are returned, with no explicit ordering, and any other
                                // unlisted kind leaves miniDataTmp null.
                                if (guidType == EGuidType.RULE) {
                                    // Unlike the other cases, Select is applied directly to the
                                    // query with no ToList before it, so the projection is part of
                                    // the query itself.
                                    miniDataTmp = TWS_Context.CContext.Database
                                            .Queryable<CRule>()
                                            .Where(row => row.DomainGuid == guidDomain && row.RuleType == ERuleType.INSERVICE)
                                            .Select(row => new CMiniData {
                                                Guid = row.Guid,
                                                Label = row.Name,
                                                Type = EGuidType.RULE,
                                            })
                                            .ToArray();
                                }

                                break;
                            }
                    }
                    // Null means the kind was not handled; an empty array from a query is still
                    // appended, which changes nothing.
                    if (miniDataTmp != null) {
                        foreach (CMiniData miniDataItem in miniDataTmp) {
                            // Stamps the requested kind on every entry; this is what gives company
                            // entries a Type, and for the other cases it rewrites the value
                            // already set.
                            miniDataItem.Type = guidType;
                        }

                        miniData.AddRange(miniDataTmp);
                    }
                }

                return miniData.ToArray();
            }
            catch (Exception e) {
                // The exception is logged here and not rethrown, so callers see only the return
                // value.
                CLogger.Error(e);
                // Null signals failure, so callers must tell it apart from an empty array, which
                // means the queries ran and found nothing.
                return null;
            }
        }
    }
}
