/*
 * Resolves a phone number to a contact, copies the result onto a caller-supplied contact, and
 * builds a supervision lookup on top of that. Resolve tries these in order: a configured visitor
 * number, a bot group device number, a contact search scoped to the user and, for phone queues, a
 * wider search. It then copies the writable properties of whichever contact was chosen, or of a
 * blank one, into speaker. ResolveForSupervision calls Resolve once to identify the supervised
 * party and, if that party is in a group listed in the agent's SupSetting parameter, again for the
 * searched number. SupSetting strings can be cached per user GUID in stringCache, gated by a flag
 * read once into pendingIndex.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Reflection;


namespace EvlaNex
{
    public partial class CContactsController : TWS_Interfaces.IContactsController
    {
        /// <summary>
        /// Creates stringCache on first use so callers never get null; it maps a user GUID to the
        /// SupSetting string read for that user.
        /// </summary>
        private Dictionary<string, string> GetSupInfoCache()
        {
            if (stringCache == null)
                stringCache = new Dictionary<string, string>();
            return stringCache;
        }

        /// <summary>
        /// pendingIndex works as a three-state memo: -1 means the SupSetting flag has not been
        /// read, 1 means caching is on and 0 means off. Once it is set, this getter stops querying
        /// the parameter, e.g. a stored false sets it to 0 and every later call returns false.
        /// </summary>
        private bool UseSupInfoSettingCache
        {
            get
            {
                if (pendingIndex == -1)
                    pendingIndex = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>("SupSetting", true) ? 1 : 0;
                if (pendingIndex == 0)
                    return false;
                return true;
            }
        }
        /// <summary>
        /// 解析联系人
        /// </summary>
        /// <param name="speaker">联系人模型</param>
        /// <param name="phoneNumber">电话号码</param>
        /// <param name="guidUser">用户GUID</param>
        /// <param name="guidDomain">域GUID</param>
        /// <returns>结果</returns>
        public DorsaLix.CResult Resolve(ref DorsaLix.CContact speaker, string phoneNumber, string guidUser,
            string guidDomain)
        {
            // No exception reaches the caller: failures, including the argument checks below, end
            // up in result.ErrorMessage, and speaker then misses the property copy at the end.
            DorsaLix.CResult result = new DorsaLix.CResult();
            try
            {
                TWS_Logger.CLogger.Info("Doing an Telvirex.TWS.ContactsController.CController.Resolve(speaker, phoneNumber)...%");
                if (string.IsNullOrWhiteSpace(phoneNumber))
                {
                    throw new RaldaNo.CTwsException("Telvirex.TWS.ContactsController.CController.Resolve(Wrong param phoneNumber)");
                }

                if (string.IsNullOrWhiteSpace(guidUser))
                {
                    throw new RaldaNo.CTwsException("Telvirex.TWS.ContactsController.CController.Resolve(Wrong param guidUser)");
                }
                // The public number is normalized in place before any lookup, and this change
                // stays on speaker even if a later step throws.
                if (speaker is CGenericUser)
                {
                    (speaker as CGenericUser).m_publicUserNumber = TWS_Context.CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(
                        guidDomain, (speaker as CGenericUser).m_publicUserNumber);
                }
                DorsaLix.CContact contacttmp = null;
                string visitorNumber = TWS_Context.CContext.Controllers.Parameters.GetValue("DefaultVisitor", "", guidUser, null);

                // A number equal to the user's DefaultVisitor parameter skips all database lookups
                // and yields a placeholder visitor contact; its fresh PersonGuid lets
                // ResolveForSupervision treat it as resolved.
                if (phoneNumber == visitorNumber)
                {
                    contacttmp = new DorsaLix.CContact();
                    contacttmp.Lastname = "访客";
                    contacttmp.PersonGuid = Guid.NewGuid().ToString().ToLower();
                }
                if (contacttmp == null)
                {
                    // Takes the first bot group in the same domain that owns a device with this
                    // number; its ApplicationGuid is parsed into Firstname of a placeholder bot
                    // contact.
                    var group = TWS_Context.CContext.Database.Queryable<DorsaLix.CBotsGroup>().Where(m => m.DomainGuid == guidDomain && m.Devices != null && m.Devices.Any(m1=>m1.Number== phoneNumber)).Select(m => m.ApplicationGuid).FirstOrDefault();
                    if (group != null)
                    {
                        contacttmp = new DorsaLix.CContact();
                        contacttmp.Lastname = "机器人";
                        contacttmp.Firstname = RaldaNo.CTwsApplicationsGuids.Parse(group);
                        contacttmp.PersonGuid = Guid.NewGuid().ToString().ToLower();
                    }
                }

                if (contacttmp == null)
                {
                    TWS_Logger.CLogger.Info("visitor num=" + phoneNumber);
                    // The first search is scoped to guidUser. Only if it finds nothing and
                    // guidUser is the Guid of a CPhoneQueue is the search repeated with the flag
                    // set to true and no user. In both cases the first match wins.
                    DorsaLix.CContact[] contacts = this.GetByPhoneNumber(phoneNumber, guidDomain, false, guidUser);
                    if (contacts != null && contacts.Count() > 0)
                    {
                        contacttmp = contacts[0];
                    }
                    else
                    {
                        var paging = TWS_Context.CContext.Database.Queryable<DorsaLix.CPhoneQueue>().Where(m => m.Guid == guidUser).FirstOrDefault();
                        if (paging != null)
                        {
                            contacts = this.GetByPhoneNumber(phoneNumber, guidDomain, true, null);
                            if (contacts != null && contacts.Count() > 0)
                            {
                                contacttmp = contacts[0];
                            }
                        }
                    }

                    // Runs only for contacts found by search, not for visitors or bots, and only
                    // when speaker is a CGenericUser.
                    if (contacttmp != null && contacttmp.Phones != null && speaker is CGenericUser)
                    {
                        TWS_Logger.CLogger.Info("resolve use local number " + phoneNumber + " " + contacttmp.Firstname + " " + contacttmp.Lastname);
                        // user existed in dataset by user number.phone may fit for network user number
                        // so if fit with user number use 58530.
                        string usernumber = NormalizeNumber(guidDomain, (speaker as CGenericUser).m_publicUserNumber);
                        // If any phone of the contact equals the normalized user number and
                        // carries any of the three IndicateUse flags, the speaker's public number
                        // is replaced by the fixed value 58530.
                        if (contacttmp.Phones.Exists(m => (m.PhoneNumber == usernumber && m.IndicateUse1))
                            || contacttmp.Phones.Exists(m => (m.PhoneNumber == usernumber && m.IndicateUse2))
                            || contacttmp.Phones.Exists(m => (m.PhoneNumber == usernumber && m.IndicateUse3)))
                        {
                            (speaker as CGenericUser).m_publicUserNumber = "58530";
                        }
                    }
                }

                if (contacttmp == null)
                {
                    TWS_Logger.CLogger.Info("cantact is null" + phoneNumber);

                    // With no match, an empty contact is still copied below, so the writable
                    // CContact properties of speaker take a new contact's values instead of
                    // keeping their own.
                    contacttmp = new DorsaLix.CContact();
                }

                // Reflection copies every writable public property declared on CContact or its
                // base types; read-only properties and members declared only on a subclass are
                // left as they were on speaker.
                PropertyInfo[] propInfos = typeof(DorsaLix.CContact).GetProperties();

                foreach (PropertyInfo propInfo in propInfos)
                {
                    if (propInfo.CanWrite)
                    {
                        object value = propInfo.GetValue(contacttmp, null);

                        propInfo.SetValue(speaker, value, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and returned through result, so callers must check ErrorMessage to detect
                // failure.
                TWS_Logger.CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
                TWS_Logger.CLogger.Info("Resolve  message =" + ex.Message);
            }

            TWS_Logger.CLogger.Info("Exit Telvirex.TWS.ContactsController.CController.Resolve(speaker, phoneNumber)");

            return result;
        }
        /// <summary>
        /// 为了监听专用简易履行Resolve接口
        /// </summary>
        /// <param name="userGuid">用户GUID</param>
        /// <param name="supervisedNumber">被监听的电话</param>
        /// <param name="searchNumber">搜索的电话</param>
        /// <returns>监听的电话或者监听号码</returns>
        public DorsaLix.CContact ResolveForSupervision(string userGuid, string supervisedNumber, string searchNumber)
        {
            //根据座席的GUID获取座席的代码
            DorsaLix.CContact useContact = null;
            // The agent is looked up as a CContact by Guid; its Guid and DomainGuid serve as user
            // and domain for both Resolve calls.
            if (!string.IsNullOrEmpty(userGuid))
                useContact = TWS_Context.CContext.Database.Queryable<DorsaLix.CContact>().Where(m => m.Guid == userGuid).FirstOrDefault();
            if (useContact != null && !string.IsNullOrEmpty(searchNumber))
            {
                //获取指定座席被允许监听的对象
                string supSetting = "";
                // With caching on, the first value read for a user, even an empty one, is reused
                // on every later call; with caching off the parameter is read each time.
                if (UseSupInfoSettingCache && GetSupInfoCache().ContainsKey(userGuid))
                    supSetting = GetSupInfoCache()[userGuid];
                else
                {
                    supSetting = TWS_Context.CContext.Controllers.Parameters.GetValue<string>("SupSetting", "", userGuid);
                    if (UseSupInfoSettingCache && !GetSupInfoCache().ContainsKey(userGuid))
                    {
                        GetSupInfoCache().Add(userGuid, supSetting);
                    }
                }

                // An empty SupSetting leads straight to the null return.
                if (!string.IsNullOrEmpty(supSetting))
                {
                    DorsaLix.CContact resolvedResult = new DorsaLix.CContact();
                    // The ErrorMessage of Resolve is ignored here; only Guid and PersonGuid on the
                    // copied contact decide whether to go on.
                    this.Resolve(ref resolvedResult, supervisedNumber, useContact.Guid, useContact.DomainGuid);
                    if (!string.IsNullOrEmpty(resolvedResult.Guid) || !string.IsNullOrEmpty(resolvedResult.PersonGuid))
                    {
                        //如果是普通用户，那么直接返回结果，如果被搜索的事加入队列的用户，那么需要根据权限再次搜索
                        string[] groupguids = TWS_Context.CContext.Controllers.Admin.GetGroupsGuidsByUser(resolvedResult.Guid);
                        if (groupguids != null && groupguids.Count() > 0)
                        {
                            List<DorsaLix.CGroup> configuredGroups = new List<DorsaLix.CGroup>();
                            // SupSetting is split on commas into group names, each matched
                            // case-insensitively by upper-casing both sides, e.g. "Sales,support"
                            // matches groups named "SALES" and "Support"; entries are not trimmed,
                            // so " support" with a leading space does not match.
                            var groups = supSetting.Split(",".ToCharArray());
                            for (int i = 0; i < groups.Length; i++)
                            {
                                string groupName = groups[i];
                                var matchingGroups = TWS_Context.CContext.Database.Queryable<DorsaLix.CGroup>().Where(m => m.Name.ToUpper() == groupName.ToUpper());
                                if (matchingGroups != null && matchingGroups.Count() > 0)
                                {
                                    configuredGroups.AddRange(matchingGroups);
                                }
                            }

                            // Continues only if at least one configured group's Guid is among the
                            // groups of the supervised contact.
                            if (configuredGroups != null && configuredGroups.Count() > 0 && configuredGroups.Count(m=>groupguids.Contains(m.Guid))>0)
                            {
                                DorsaLix.CContact newresolvedResult = new DorsaLix.CContact();
                                this.Resolve(ref newresolvedResult, searchNumber, useContact.Guid, useContact.DomainGuid);
                                // When searchNumber resolves to no person, the number itself goes
                                // into Lastname so the returned contact still carries it.
                                if (string.IsNullOrEmpty(newresolvedResult.PersonGuid))
                                    newresolvedResult.Lastname = searchNumber;
                                return newresolvedResult;//do查询重新解析searchNumber
                            }
                        }
                    }
                }
            }
            // Null covers every rejected case: unknown agent, empty searchNumber, empty
            // SupSetting, unresolved supervised number, no group memberships, or no overlap with
            // the configured groups.
            return null;
        }


    }

}
