using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using DorsaLix;
using RaldaNo;
using TeltaTor;
using TWS_Context;
using TWS_Interfaces;
using TWS_RulesController;
using TWS_TokensController;
using TWS_UserController;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The rules controller (042) over the real CDatabaseMongo and the MongoDB stand-in, with the
    /// real user (profiles), tokens and dialing plan controllers, and small fakes for parameters,
    /// updates, authorizations and contacts (presences). The previous CContext.Controllers is put back
    /// after each test.
    /// </summary>
    public class RulesTests : IDisposable
    {
        static readonly MongoServer.CWireServer Server = new MongoServer.CWireServer(0);
        static readonly FieldInfo ControllersField = typeof(CContext).GetField("_controllers", BindingFlags.NonPublic | BindingFlags.Static);

        static RulesTests()
        {
            Server.Start();
            CContext.DatabaseConnectionString = "mongodb://127.0.0.1:" + Server.Port;
        }

        readonly object _previousControllers = ControllersField.GetValue(null);
        CPresenceInfo[] _presences = new CPresenceInfo[0];
        static readonly string AuthorizedContact = Guid.NewGuid().ToString();

        public RulesTests()
        {
            var parameters = Fake<IParametersController>.Create(c => c.MethodName == "GetValue" ? c.Args[1] : null);
            var authorizations = Fake<IAuthorizationsController>.Create(c =>
                c.MethodName == "GetAuthorizedSomethingsGuidsByUser" ? new[] { AuthorizedContact } : c.MethodName == "IsUserAuthorizedToApplication" ? (object)false : null);
            var contacts = Fake<IContactsController>.Create(c =>
                c.MethodName == "GetContactActualPresence" ? new CResult<CPresenceInfo[]> { Result = _presences } : null);
            var update = Fake<IUpdateController>.Create(c => null);
            var factory = Fake<IFactory>.Create(c =>
            {
                switch (c.MethodName)
                {
                    case "BuildParametersController": return parameters;
                    case "BuildAuthorizationsController": return authorizations;
                    case "BuildUpdateController": return update;
                    case "BuildContactsController": return contacts;
                    case "BuildUserController": return new CUserController();
                    case "BuildDialingPlanController": return new CDialingPlanController();
                    case "BuildTokensController": return new CTokensController();
                    case "BuildRulesController": return CRulesController.Instance;
                    default: return null;
                }
            });
            ControllersField.SetValue(null, new CControllers(factory));
        }

        public void Dispose()
        {
            ControllersField.SetValue(null, _previousControllers);
        }

        static string NewGuid() => Guid.NewGuid().ToString();

        static CContact NewUser()
        {
            var user = new CContact { Guid = NewGuid(), DomainGuid = NewGuid(), IsUser = true, UserInfos = new CUserInfos { Username = "u" + NewGuid(), Enabled = true } };
            Assert.True(CContext.Database.Save(user).Ok);
            CContext.Controllers.User.CreateDefaultProfile(user.Guid);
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

            _presences = new[] { new CPresenceInfo { Type = EPresenceType.TWS, StatusBusy = ETWSState.Busy.ToString() } };
            Assert.Equal(rule.Guid, rules.FindTheRuleForService(user.Guid, "0298765432", "").Result?.Guid);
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
