using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;
using DorsaLix;
using RaldaNo;
using TeltaTor;
using TWS_Context;
using TWS_Interfaces;
using TWS_SecurityController;
using TWS_TokensController;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The tokens (045), security and API keys (044) and dialing plan (035) controllers over the real
    /// CDatabaseMongo and the MongoDB stand-in. Each test gets its own CContext.Controllers, built
    /// from a fake IFactory that returns the real controller under test and small fakes for the
    /// others (parameters, update, authorizations, admin); the previous CContext.Controllers is put
    /// back after the test, so other test classes keep theirs.
    /// </summary>
    public class ControllersTests : IDisposable
    {
        static readonly MongoServer.CWireServer Server = new MongoServer.CWireServer(0);
        static readonly FieldInfo ControllersField = typeof(CContext).GetField("_controllers", BindingFlags.NonPublic | BindingFlags.Static);

        static ControllersTests()
        {
            Server.Start();
            CContext.DatabaseConnectionString = "mongodb://127.0.0.1:" + Server.Port;
        }

        readonly object _previousControllers = ControllersField.GetValue(null);
        readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        readonly Dictionary<EUpdateWhat, List<Action<string>>> _subscribers = new Dictionary<EUpdateWhat, List<Action<string>>>();
        string[] _authorizedApps = { CTwsApplicationsGuids.CAL };

        public ControllersTests()
        {
            var parameters = Fake<IParametersController>.Create(c =>
                c.MethodName == "GetValue" && _parameters.ContainsKey((string)c.Args[0]) ? _parameters[(string)c.Args[0]] : c.MethodName == "GetValue" ? c.Args[1] : null);
            var update = Fake<IUpdateController>.Create(c =>
            {
                var what = (EUpdateWhat)c.Args[0];
                if (!_subscribers.ContainsKey(what)) _subscribers[what] = new List<Action<string>>();
                if (c.MethodName == "Subscribe") _subscribers[what].Add((Action<string>)c.Args[1]);
                if (c.MethodName == "SignalUpdate" && c.ArgCount > 1)
                    foreach (string parameter in c.Args[1] as string[] ?? new[] { (string)c.Args[1] })
                        foreach (var action in _subscribers[what]) action(parameter);
                return null;
            });
            var authorizations = Fake<IAuthorizationsController>.Create(c =>
                c.MethodName == "GetAuthorizedSomethingsGuidsByUser" ? _authorizedApps : c.MethodName == "IsUserAuthorizedToApplication" ? (object)true : null);
            var admin = Fake<IAdminController>.Create(c =>
                c.MethodName == "SaveAdminUser" ? new CResult<CAdminUser> { Result = new CAdminUser { Guid = NewGuid() } } :
                c.MethodName == "GetGroupsGuidsByUser" ? (object)new string[0] : null);
            var factory = Fake<IFactory>.Create(c =>
            {
                switch (c.MethodName)
                {
                    case "BuildParametersController": return parameters;
                    case "BuildUpdateController": return update;
                    case "BuildAuthorizationsController": return authorizations;
                    case "BuildAdminController": return admin;
                    case "BuildTokensController": return new CTokensController();
                    case "BuildApiKeysController": return new CApiKeysController();
                    case "BuildDialingPlanController": return new CDialingPlanController();
                    case "BuildSecurityController": return new CSecurityController();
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

        static CContact NewUser(string password = null)
        {
            var user = new CContact { Guid = NewGuid(), DomainGuid = NewGuid(), IsUser = true, UserInfos = new CUserInfos { Username = "u" + NewGuid(), Enabled = true, Password = password } };
            Assert.True(CContext.Database.Save(user).Ok);
            return user;
        }

        #region Tokens
        [Fact]
        public void UserSignsInByHisAuthMethodWithAnApiKeyAndHisTokenChecksBack()
        {
            _parameters["AuthMethods"] = "NONE";
            var user = NewUser();
            string apiKey = CContext.Controllers.ApiKeys.Create(EApiKeyType.Dynamic, EApiKeyScope.Login, user.DomainGuid, CHelps.GetServerNameCached()).Key;
            var tokens = CContext.Controllers.Tokens;

            var signIn = tokens.GetMyToken2(apiKey, user.UserInfos.Username, "");
            Assert.True(signIn.Ok, signIn.ErrorMessage);
            Assert.Equal(user.Guid, signIn.Result.UserGuid);
            Assert.Equal(signIn.Result.Guid, tokens.GetMyToken2(apiKey, " " + user.UserInfos.Username + " ", "").Result.Guid);

            var check = tokens.CheckToken(signIn.Result.Guid);
            Assert.True(check.Ok);
            Assert.Equal("USER_LOGOUT", check.InfoMessage);
            Assert.Equal(user.Guid, tokens.GetUserGuidByToken(signIn.Result.Guid));

            Assert.False(tokens.GetMyToken2("p1U5" + apiKey, user.UserInfos.Username, "").Ok);
        }

        [Fact]
        public void AdminPasswordMethodGivesATokenOnlyForTheUsersOwnPassword()
        {
            _parameters["AuthMethods"] = "ADMIN";
            var user = NewUser(CHelps.Crypt("right-pass", CConstantes.Key));
            var tokens = CContext.Controllers.Tokens;

            Assert.Null(tokens.GetMyToken(user.UserInfos.Username, CHelps.Crypt("wrong-pass", CConstantes.Key)));
            Assert.Equal(user.Guid, tokens.GetMyToken(user.UserInfos.Username, CHelps.Crypt("right-pass", CConstantes.Key)).UserGuid);
        }

        [Fact]
        public void LdapMethodGivesATokenOnlyWhenTheDirectoryAcceptsTheUsersBind()
        {
            var user = NewUser();
            _parameters["AuthMethods"] = "LDAP";
            _parameters["AuthLdapServerName"] = "127.0.0.1";
            _parameters["AuthLdapServerPort"] = StartDirectory(user.UserInfos.Username, "dir-pass");
            string apiKey = CContext.Controllers.ApiKeys.Create(EApiKeyType.Dynamic, EApiKeyScope.Login, user.DomainGuid, CHelps.GetServerNameCached()).Key;
            var tokens = CContext.Controllers.Tokens;

            Assert.False(tokens.GetMyToken2(apiKey, user.UserInfos.Username, CHelps.Crypt("bad-pass", CConstantes.Key)).Ok);
            var signIn = tokens.GetMyToken2(apiKey, user.UserInfos.Username, CHelps.Crypt("dir-pass", CConstantes.Key));
            Assert.True(signIn.Ok, signIn.ErrorMessage);
            Assert.Equal(user.Guid, signIn.Result.UserGuid);
        }

        /// <summary>
        /// A directory on a free local port that answers LDAP simple binds: success for this name
        /// and password, invalidCredentials (49) else.
        /// </summary>
        static int StartDirectory(string name, string password)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                    using (var client = listener.AcceptTcpClient())
                    using (var stream = client.GetStream())
                    {
                        // LDAPMessage { messageID, BindRequest [APPLICATION 0] { version, name, simple [0] } }
                        byte[] message = ReadTlv(stream, out _);
                        int pos = 0;
                        byte[] id = Element(message, ref pos);
                        byte[] bind = Element(message, ref pos);
                        pos = 0;
                        Element(bind, ref pos);
                        string bindName = Encoding.UTF8.GetString(Element(bind, ref pos));
                        string bindPassword = Encoding.UTF8.GetString(Element(bind, ref pos));
                        byte code = (byte)(bindName == name && bindPassword == password ? 0 : 49);
                        var reply = new List<byte> { 0x30, (byte)(id.Length + 11), 0x02, (byte)id.Length };
                        reply.AddRange(id);
                        reply.AddRange(new byte[] { 0x61, 0x07, 0x0A, 0x01, code, 0x04, 0x00, 0x04, 0x00 });
                        stream.Write(reply.ToArray(), 0, reply.Count);
                        try { ReadTlv(stream, out _); } catch (Exception) { }
                    }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        static byte[] ReadTlv(Stream stream, out int tag)
        {
            tag = stream.ReadByte();
            int length = stream.ReadByte();
            if ((length & 0x80) != 0)
            {
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++) length = (length << 8) | stream.ReadByte();
            }
            var value = new byte[length];
            for (int read = 0; read < length;) read += stream.Read(value, read, length - read);
            return value;
        }

        static byte[] Element(byte[] data, ref int pos)
        {
            var stream = new MemoryStream(data, pos, data.Length - pos);
            byte[] value = ReadTlv(stream, out _);
            pos += (int)stream.Position;
            return value;
        }

        [Fact]
        public void UserNotAuthorizedToACallerApplicationGetsNoToken()
        {
            _parameters["AuthMethods"] = "NONE";
            _authorizedApps = new[] { CTwsApplicationsGuids.RUL };
            var user = NewUser();
            string apiKey = CContext.Controllers.ApiKeys.Create(EApiKeyType.Dynamic, EApiKeyScope.Login, user.DomainGuid, CHelps.GetServerNameCached()).Key;

            var signIn = CContext.Controllers.Tokens.GetMyToken2(apiKey, user.UserInfos.Username, "");
            Assert.False(signIn.Ok);
            Assert.Contains("not authorized to app", signIn.ErrorMessage);
        }

        [Fact]
        public void WebTokenChecksOnceAndOnlyWithinThreeMinutes()
        {
            var fresh = new CToken { DeliveryTime = DateTime.Now };
            var old = new CToken { DeliveryTime = DateTime.Now.AddMinutes(-4) };
            CContext.Database.Save(fresh);
            CContext.Database.Save(old);
            var tokens = CContext.Controllers.Tokens;

            var check = tokens.CheckToken(fresh.Guid);
            Assert.True(check.Ok);
            Assert.Equal("WEB_USER_LOGOUT", check.InfoMessage);
            Assert.False(tokens.CheckToken(fresh.Guid).Ok);
            Assert.Equal("Web Token expired", tokens.CheckToken(old.Guid).ErrorMessage);
        }
        #endregion

        #region API keys
        [Fact]
        public void StaticApiKeyChecksOnlyForItsScopeApplicationAndAdminUser()
        {
            string company = NewGuid(), server = CHelps.GetServerNameCached();
            var apiKeys = CContext.Controllers.ApiKeys;
            CApiKey key = apiKeys.Create(EApiKeyType.Static, EApiKeyScope.Login, company, server, null, "cal");

            Assert.True(apiKeys.Check(key.Key, server, company, EApiKeyScope.Login, key.AdminUserGuid, "CAL").IsValid);
            Assert.Equal("CAL", apiKeys.Decrypt(key.Key).App);
            Assert.Equal("api_key_scope_mismatch", apiKeys.Check(key.Key, server, company, EApiKeyScope.Admin).ErrorMessage);
            Assert.Equal("api_key_application_mismatch", apiKeys.Check(key.Key, server, company, EApiKeyScope.Login, null, "RUL").ErrorMessage);
            Assert.Equal("api_key_static_key_bad_user", apiKeys.Check(key.Key, server, company, EApiKeyScope.Login, NewGuid()).ErrorMessage);
        }

        [Fact]
        public void DynamicApiKeyBehaviourPutsAFreshAdminKeyOnOutgoingRequestsButKeepsOneAlreadySet()
        {
            var inspector = new CDynamicApiKeyMessageInspector();
            var request = Message.CreateMessage(MessageVersion.None, "action");
            inspector.BeforeSendRequest(ref request, null);
            string sent = ((HttpRequestMessageProperty)request.Properties[HttpRequestMessageProperty.Name]).Headers["ApiKey"];
            Assert.True(CContext.Controllers.ApiKeys.Check(sent, CHelps.GetServerNameCached(), "all", EApiKeyScope.Admin).IsValid);

            var withKey = Message.CreateMessage(MessageVersion.None, "action");
            var property = new HttpRequestMessageProperty();
            property.Headers["ApiKey"] = "caller-key";
            withKey.Properties.Add(HttpRequestMessageProperty.Name, property);
            inspector.BeforeSendRequest(ref withKey, null);
            Assert.Equal("caller-key", property.Headers["ApiKey"]);
        }
        #endregion

        #region Licences
        [Fact]
        public void WithoutALicenceNoUserIsGivenALicencedApplication()
        {
            var security = CContext.Controllers.Security;
            var user = NewUser();

            Assert.False(security.CanAddSomeonesToApplication(new[] { user.Guid }, CTwsApplicationsGuids.CAL));
            Assert.Null(CContext.Database.Queryable<CUserLicence>().FirstOrDefault(l => l.Guid == user.Guid));
            // An application that needs no licence is not counted, and only such applications are held.
            Assert.True(security.CanAddSomeonesToApplication(new[] { user.Guid }, CTwsApplicationsGuids.CAS));
            Assert.Equal(new[] { CTwsApplicationsGuids.CAS }, security.DropUnauthorizedApplications(NewGuid(), new[] { CTwsApplicationsGuids.CAL, CTwsApplicationsGuids.CAS }));
        }

        [Fact]
        public void LicenceFileWhoseKeyIsNotMadeForThisServerGivesNoLicence()
        {
            var security = CContext.Controllers.Security;
            string file = Path.Combine(CContext.ConfigPath, "TWS_Key.Config.xml");
            Directory.CreateDirectory(CContext.ConfigPath);
            try
            {
                Assert.Equal(0, security.SaveLicenceFile("<TWS_Key><TWS_Key><Application>TWS-CAL</Application><SerialNumber>TWS0000000A5200</SerialNumber><Key>0123456789ABCDEF0123456789ABCDEF</Key></TWS_Key></TWS_Key>"));

                int[] available = new CSecurityManagerSvc().GetAvailableLicences();
                Assert.Equal(0, available[CLicencesManager.Instance.LicencedApplications.IndexOf("TWS-CAL")]);
                Assert.False(security.CanAddSomeonesToApplication(new[] { NewUser().Guid }, CTwsApplicationsGuids.CAL));
            }
            finally
            {
                File.Delete(file);
            }
        }
        #endregion

        #region Dialing plan
        static CDialingPlan NewPlan(params CDialingPlanRule[] rules)
        {
            var plan = new CDialingPlan
            {
                DomainGuid = NewGuid(), InternalLength = 4, InternalReverseLength = 9,
                InternationalPrefix = "00", LocalCountryPrefix = "33", ExternalPrefix = "0",
                DialingPlanRules = rules.ToList()
            };
            Assert.True(CContext.Database.Save(plan).Ok);
            return plan;
        }

        static CDialingPlanRule Rule(int priority, string pattern, string value, EDialingPlanRuleDirection direction = EDialingPlanRuleDirection.Out) =>
            new CDialingPlanRule { Guid = NewGuid(), Priority = priority, Pattern = pattern, Value = value, Direction = direction, Type = EDialingPlanRuleType.Call };

        [Fact]
        public void DialedNumberIsNormalizedForThePbxByTheDomainPlan()
        {
            var plan = NewPlan();
            var dialingPlan = CContext.Controllers.DialingPlan;

            // International numbers of the plan's own country become national ones, others keep their
            // international prefix; both get the external prefix. Extensions and SIP addresses stay.
            Assert.Equal("0612345678", dialingPlan.NormalizeNumberFromCallerToPbx(plan.DomainGuid, "0033 6 12 34-56-78"));
            Assert.Equal("00049301234", dialingPlan.NormalizeNumberFromCallerToPbx(plan.DomainGuid, "0049.30.1234"));
            Assert.Equal("1234", dialingPlan.NormalizeNumberFromCallerToPbx(plan.DomainGuid, "1234"));
            Assert.Equal("sip:bob@example.org", dialingPlan.NormalizeNumberFromCallerToPbx(plan.DomainGuid, "sip:bob@example.org"));
        }

        [Fact]
        public void FirstMatchingRuleByPriorityRewritesThePbxNumber()
        {
            var plan = NewPlan(Rule(2, "InternationalPrefix", "+"), Rule(1, "InternationalPrefixLocalCountryPrefix", "ExternalPrefix"), Rule(3, @"[^(\d{2})$]", "*$1"));
            var dialingPlan = CContext.Controllers.DialingPlan;

            Assert.Equal("0612345678", dialingPlan.NormalizeNumberFromPbxToCaller(plan.DomainGuid, "0033612345678"));
            Assert.Equal("+49301234", dialingPlan.NormalizeNumberFromPbxToCaller(plan.DomainGuid, "0049301234"));
            Assert.Equal("*42", dialingPlan.NormalizeNumberFromPbxToCaller(plan.DomainGuid, "42"));
        }

        [Fact]
        public void SavedPlanReplacesTheCachedOneOnItsUpdateNotice()
        {
            var plan = NewPlan();
            var dialingPlan = CContext.Controllers.DialingPlan;
            Assert.Equal("0612345678", dialingPlan.NormalizeNumberFromCallerToPbx(plan.DomainGuid, "0033612345678"));

            plan.ExternalPrefix = "9";
            CContext.Database.Save(plan);
            Assert.Equal("0612345678", dialingPlan.NormalizeNumberFromCallerToPbx(plan.DomainGuid, "0033612345678"));

            Assert.True(dialingPlan.Save(plan).Ok);
            Assert.Equal("9612345678", dialingPlan.NormalizeNumberFromCallerToPbx(plan.DomainGuid, "0033612345678"));
        }

        [Fact]
        public void ImportedRulesReplaceOnlyTheRulesOfTheirType()
        {
            var ocsRule = Rule(1, "1", "2");
            ocsRule.Type = EDialingPlanRuleType.OCS;
            var plan = NewPlan(Rule(1, "00", "+"), ocsRule);
            var dialingPlan = CContext.Controllers.DialingPlan;

            Assert.Equal(0, dialingPlan.ImportDialingPlanRules(plan.DomainGuid, EDialingPlanRuleType.Call,
                "<Rules><Inbound><Name>in</Name><Priority>1</Priority><Pattern>9</Pattern><Value>0</Value></Inbound>" +
                "<Outbound><Name>out</Name><Priority>1</Priority><Pattern>0</Pattern><Value>+33</Value></Outbound></Rules>"));

            var rules = dialingPlan.GetByDomain(plan.DomainGuid, false).DialingPlanRules;
            Assert.Equal(new[] { "in", "out" }, rules.Where(r => r.Type == EDialingPlanRuleType.Call).OrderBy(r => r.Direction).Select(r => r.Name));
            Assert.Equal(EDialingPlanRuleDirection.In, rules.Single(r => r.Name == "in").Direction);
            Assert.Contains(rules, r => r.Type == EDialingPlanRuleType.OCS && r.Guid == ocsRule.Guid);
            Assert.Equal("+33612345678", dialingPlan.NormalizeNumberFromPbxToCaller(plan.DomainGuid, "0612345678"));
        }
        #endregion
    }
}
