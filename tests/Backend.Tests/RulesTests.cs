using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DorsaLix;
using RaldaNo;
using TWS_Context;
using TWS_RulesController;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The rules controller (042) of the program's own factory, over the real CDatabaseMongo and the
    /// MongoDB stand-in, with the real controllers it calls (user profiles, contacts presences,
    /// dialing plan, authorizations, parameters). Each test works on fresh users.
    /// </summary>
    public class RulesTests
    {
        static RulesTests()
        {
            ServerStart.Init();
        }

        static string NewGuid() => Guid.NewGuid().ToString();

        static CContact NewUser()
        {
            var user = new CContact { Guid = NewGuid(), DomainGuid = NewGuid(), IsUser = true, UserInfos = new CUserInfos { Username = "u" + NewGuid(), Enabled = true } };
            Assert.True(CContext.Database.Save(user).Ok);
            CContext.Controllers.User.CreateDefaultProfile(user.Guid);
            // A user holding a grant on a contact has the rules of the rules application (RUL)
            // loaded beside those of his phone (PHP).
            var grant = new CAuthorization { GuidWhat = NewGuid(), GuidWhatType = EGuidType.CONTACT, GuidWho = user.Guid, GuidWhoType = EGuidType.USER, GuidWhoDomainGuid = user.DomainGuid };
            Assert.True(CContext.Controllers.Authorizations.AddAuthorizations(new[] { grant }).Ok);
            return user;
        }

        /// <summary>An immediate forward of the phone application, in force (as SetRuleActivation leaves a rule that applies now).</summary>
        static CRule NewRule(CContact user, string forwardNumber)
        {
            return new CRule
            {
                UserGuid = user.Guid,
                DomainGuid = user.DomainGuid,
                ApplicationGuid = CTwsApplicationsGuids.PHP,
                ApplicationShortName = "CAL",
                Name = "forward " + forwardNumber,
                IsEnabled = true,
                ActivationState = ERuleActivationState.Active,
                ForwardType = EForwardType.IMMEDIATE_ALL,
                ForwardNumber = forwardNumber,
                CallDirection = ECallDirectionType.BOTH,
                DateStart = DateTime.UtcNow.AddDays(-1),
                DateEnd = DateTime.UtcNow.AddDays(1),
                TimeStart = -1,
                TimeEnd = -1,
            };
        }

        static CRule Save(CRule rule)
        {
            Assert.True(CContext.Database.Save(rule).Ok);
            return rule;
        }

        [Fact]
        public void RuleSavedForAUserIsTheOneFoundForHisIncomingCall()
        {
            var user = NewUser();
            var rules = CContext.Controllers.Rules;

            // As the caller client sends it: a CAL rule filtered on a date range (so played by the
            // rules application, RUL), to be enabled.
            var rule = NewRule(user, "0612345678");
            rule.ActivationState = ERuleActivationState.Enabled;
            rule.IsDateFiltered = rule.IsRangeDateFiltered = true;
            var saved = rules.SaveRule(CTwsApplicationsGuids.CAL, "", rule);
            Assert.True(saved.Ok, saved.ErrorMessage);

            var found = rules.FindTheRuleForService(user.Guid, "0298765432", "");
            Assert.True(found.Ok, found.ErrorMessage);
            Assert.Equal("0612345678", found.Result.ForwardNumber);
            Assert.Null(rules.FindTheRuleForService(NewUser().Guid, "0298765432", "").Result);
        }

        [Fact]
        public void ExceptFilterLeavesOutTheCallersItNames()
        {
            var user = NewUser();
            var rule = NewRule(user, "0612345678");
            rule.RuleFiltersExclude = new List<CRuleFilter> { new CRuleFilter { FilterType = ERuleFilterType.Exclusion, SearchType = ERuleSearchType.ByNumberFrom, WhatType = ERuleFilterWhatType.PhoneNumber, PhoneNumber = "0298*" } };
            Save(rule);

            Assert.Null(CContext.Controllers.Rules.FindTheRuleForService(user.Guid, "0298765432", "").Result);
            Assert.Equal(rule.Guid, CContext.Controllers.Rules.FindTheRuleForService(user.Guid, "0312345678", "").Result.Guid);
        }

        [Fact]
        public void PbxForwardFindsTheAllRuleOnlyForNumbersItDoesNotExcept()
        {
            var user = NewUser();
            Assert.True(CContext.Database.Save(new CDialingPlan { DomainGuid = user.DomainGuid, InternalLength = 4 }).Ok);
            CRule AllExcept(EPhoneNumberType except)
            {
                var rule = NewRule(user, "0612345678");
                rule.ActivationState = ERuleActivationState.Enabled;
                rule.CallFilterExceptNberType = except;
                return Save(rule);
            }
            var exceptExternal = AllExcept(EPhoneNumberType.External);
            var exceptInternal = AllExcept(EPhoneNumberType.Internal);
            var rules = (CRulesController)CContext.Controllers.Rules;

            Assert.Equal(new[] { exceptExternal.Guid }, rules.GetEnabledUserRuleBasedOnFwdInfo(user.Guid, CTwsApplicationsGuids.PHP, "201", (int)EForwardType.IMMEDIATE_ALL).Select(r => r.Guid));
            Assert.Equal(new[] { exceptInternal.Guid }, rules.GetEnabledUserRuleBasedOnFwdInfo(user.Guid, CTwsApplicationsGuids.PHP, "0298765432", (int)EForwardType.IMMEDIATE_ALL).Select(r => r.Guid));
        }

        [Fact]
        public void RuleAppliesOnlyInsideItsHours()
        {
            var user = NewUser();
            int now = (int)DateTime.Now.TimeOfDay.TotalSeconds;
            CRule Hours(int fromHours, int toHours)
            {
                var rule = NewRule(user, "06" + fromHours);
                rule.IsDateFiltered = true;
                rule.TimeStart = (now + fromHours * 3600 + 86400) % 86400;
                rule.TimeEnd = (now + toHours * 3600 + 86400) % 86400;
                return Save(rule);
            }
            Hours(2, 3);
            Assert.Null(CContext.Controllers.Rules.FindTheRuleForService(user.Guid, "0298765432", "").Result);

            var inside = Hours(-1, 1);
            Assert.Equal(inside.Guid, CContext.Controllers.Rules.FindTheRuleForService(user.Guid, "0298765432", "").Result?.Guid);
        }

        [Fact]
        public void PresenceRuleNeedsAPresenceOfTheUser()
        {
            var user = NewUser();
            var rule = NewRule(user, "0612345678");
            rule.InstantType = EPresenceType.TWS;
            rule.InstantEnum = (int)ETWSState.Busy;
            Save(rule);
            var rules = CContext.Controllers.Rules;

            Assert.Null(rules.FindTheRuleForService(user.Guid, "0298765432", "").Result);

            user.Presences = new ObservableCollection<CPresenceInfo> { new CPresenceInfo { Type = EPresenceType.TWS, StatusBusy = ETWSState.Busy.ToString() } };
            Assert.True(CContext.Database.Save(user).Ok);
            Assert.Equal(rule.Guid, rules.FindTheRuleForService(user.Guid, "0298765432", "").Result?.Guid);
        }

        [Fact]
        public void PresenceRuleIsLeftOutWhileThePresenceIsInAnotherState()
        {
            var user = NewUser();
            var rule = NewRule(user, "0612345678");
            rule.InstantType = EPresenceType.TWS;
            rule.InstantEnum = (int)ETWSState.Busy;
            Save(rule);
            var rules = CContext.Controllers.Rules;

            // Beside his phone presence the user has a mobile one, of another type.
            var tws = new CPresenceInfo { Type = EPresenceType.TWS, StatusBusy = ETWSState.Available.ToString() };
            user.Presences = new ObservableCollection<CPresenceInfo> { tws, new CPresenceInfo { Type = EPresenceType.Mobile, StatusBusy = EMobileState.Connected.ToString() } };
            Assert.True(CContext.Database.Save(user).Ok);
            Assert.Null(rules.FindTheRuleForService(user.Guid, "0298765432", "").Result);

            tws.StatusBusy = ETWSState.Busy.ToString();
            Assert.True(CContext.Database.Save(user).Ok);
            Assert.Equal(rule.Guid, rules.FindTheRuleForService(user.Guid, "0298765432", "").Result?.Guid);
        }

        [Fact]
        public void RuleSavedThroughThePhoneApplicationIsKept()
        {
            var user = NewUser();
            var rules = CContext.Controllers.Rules;

            var rule = NewRule(user, "0612345678");
            rule.ApplicationShortName = "PHP";
            var saved = rules.SaveRule(CTwsApplicationsGuids.PHP, "", rule);
            Assert.True(saved.Ok, saved.ErrorMessage);
            Assert.NotNull(saved.Result);

            Assert.Contains(CContext.Database.Queryable<CRule>().Where(r => r.UserGuid == user.Guid), r => r.ForwardNumber == "0612345678");
        }

        [Fact]
        public void ForwardToAContactGoesToHisNumberOfTheChosenType()
        {
            var user = NewUser();
            var contact = new CContact { Guid = NewGuid() };
            contact.Phones.Add(new CContactInfo { Key = "Mobile", Value = "0611111111" });

            Assert.Equal("0611111111", CContext.Controllers.Rules.GetOfficialForwardNumber(user.Guid, contact.Guid, contact, "0622222222", "Mobile", false));
        }

        [Fact]
        public void RuleKeepsTheContactsOfItsList()
        {
            var user = NewUser();
            var contact = new CContact { Guid = NewGuid(), PersonGuid = NewGuid(), DomainGuid = user.DomainGuid };
            Assert.True(CContext.Database.Save(contact).Ok);
            // A rule for a list of contacts: its own contact id is empty.
            var rule = NewRule(user, "0612345678");
            rule.RuleContact = new CRuleContact { ElementGuid = Guid.Empty, Value = "list" };
            rule.RuleContacts = new List<CRuleContact> { new CRuleContact { ElementGuid = new Guid(contact.PersonGuid) } };
            Save(rule);

            var found = CContext.Controllers.Rules.FindTheRuleForService(user.Guid, "0298765432", "").Result;
            Assert.Equal(rule.Guid, found?.Guid);
            Assert.Equal(contact.PersonGuid, Assert.Single(found.RuleContacts).RuleContact?.PersonGuid);
        }

        [Fact]
        public void PresenceStatesGiveTheirCodesAndDoNotDisturbOverrideIsDoNotDisturb()
        {
            var rules = CContext.Controllers.Rules;
            int doNotDisturb = rules.GetInstantIntByPresenceString(EPresenceType.TWS, ETWSState.DoNotDisturb.ToString());

            Assert.Equal(20 + (int)ETWSState.DoNotDisturb + 1, doNotDisturb);
            Assert.Equal(doNotDisturb, rules.GetInstantIntByPresenceString(EPresenceType.TWS, "DoNotDisturbOverride"));
            Assert.Equal(-1, rules.GetInstantIntByPresenceString(EPresenceType.Calendar, "NoSuchState"));
        }

        [Fact]
        public void ForwardConditionsGoToThePbxForwardOfTheSameName()
        {
            Assert.Equal((int)EForwardPBXType.BUSY_ALL, CRuleForwardAction.GetIntForwardCondition(EForwardType.BUSY_ALL));
            Assert.Equal((int)EForwardPBXType.NOANSWER_EXTERNAL, CRuleForwardAction.GetIntForwardCondition(EForwardType.NOANSWER_EXTERNAL));
            Assert.Equal(EForwardType.BUSY_ALL, CRuleForwardAction.GetForwardType(CRuleForwardAction.GetIntForwardCondition(EForwardType.BUSY_ALL)));
        }
    }
}
