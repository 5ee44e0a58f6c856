using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;
using DorsaLix;
using RaldaNo;
using TWS_Context;
using TWS_SecurityController;
using TWS_TokensController;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The tokens (045), security and API keys (044) and dialing plan (035) controllers, as
    /// CContext.Controllers builds them from the program's own factory (ServerStart), over the real
    /// CDatabaseMongo and the MongoDB stand-in. Each test works on its own users and domains, and
    /// sets the parameters it needs for its own domain.
    /// </summary>
    public class ControllersTests
    {
        static ControllersTests()
        {
            ServerStart.Init();
        }

        static string NewGuid() => Guid.NewGuid().ToString();

        static CContact NewUser(string password = null)
        {
            var user = new CContact { Guid = NewGuid(), DomainGuid = NewGuid(), IsUser = true, UserInfos = new CUserInfos { Username = "u" + NewGuid(), Enabled = true, Password = password } };
            Assert.True(CContext.Database.Save(user).Ok);
            return user;
        }

        /// <summary>
        /// What a sign-in that passed the user's auth method answers: no licence is installed, so the
        /// user holds no caller application (CAL, SRV, OMK, SMT) and is refused, as he must be.
        /// </summary>
        static string NotAuthorized(CContact user) => "This user is not authorized to app " + user.UserInfos.Username;

        static string NewLoginKey(CContact user, string app = null) =>
            CContext.Controllers.ApiKeys.Create(EApiKeyType.Dynamic, EApiKeyScope.Login, user.DomainGuid, CHelps.GetServerNameCached(), null, app).Key;

        #region Tokens
        [Fact]
        public void SignInWithAnApiKeyPassesTheUsersAuthMethodUpToTheLicenceAndHisTokenChecksBack()
        {
            var user = NewUser();
            CContext.Controllers.Parameters.SetValueForDomain("AuthMethods", user.DomainGuid, "NONE");
            string apiKey = NewLoginKey(user);
            var tokens = CContext.Controllers.Tokens;

            Assert.Equal(NotAuthorized(user), tokens.GetMyToken2(apiKey, user.UserInfos.Username, "").ErrorMessage);
            Assert.Equal(NotAuthorized(user), tokens.GetMyToken2(apiKey, " " + user.UserInfos.Username + " ", "").ErrorMessage);
            var badKey = tokens.GetMyToken2("p1U5" + apiKey, user.UserInfos.Username, "");
            Assert.False(badKey.Ok);
            Assert.NotEqual(NotAuthorized(user), badKey.ErrorMessage);

            string token = ServerStart.StoreToken(user);
            var check = tokens.CheckToken(token);
            Assert.True(check.Ok);
            Assert.Equal("USER_LOGOUT", check.InfoMessage);
            Assert.Equal(user.Guid, tokens.GetUserGuidByToken(token));
        }

        [Fact]
        public void AdminPasswordMethodLetsOnlyTheUsersOwnPasswordThrough()
        {
            var user = NewUser(CHelps.Crypt("right-pass", CConstantes.Key));
            CContext.Controllers.Parameters.SetValueForDomain("AuthMethods", user.DomainGuid, "ADMIN");
            string apiKey = NewLoginKey(user);
            var tokens = CContext.Controllers.Tokens;

            Assert.Equal("Wrong admin password for user " + user.UserInfos.Username, tokens.GetMyToken2(apiKey, user.UserInfos.Username, CHelps.Crypt("wrong-pass", CConstantes.Key)).ErrorMessage);
            Assert.Equal(NotAuthorized(user), tokens.GetMyToken2(apiKey, user.UserInfos.Username, CHelps.Crypt("right-pass", CConstantes.Key)).ErrorMessage);
        }

        [Fact]
        public void LdapMethodLetsTheUserThroughOnlyWhenTheDirectoryAcceptsHisBind()
        {
            var user = NewUser();
            var parameters = CContext.Controllers.Parameters;
            parameters.SetValueForDomain("AuthMethods", user.DomainGuid, "LDAP");
            parameters.SetValueForDomain("AuthLdapServerName", user.DomainGuid, "127.0.0.1");
            parameters.SetValueForDomain("AuthLdapServerPort", user.DomainGuid, StartDirectory(user.UserInfos.Username, "dir-pass"));
            string apiKey = NewLoginKey(user);
            var tokens = CContext.Controllers.Tokens;

            var refused = tokens.GetMyToken2(apiKey, user.UserInfos.Username, CHelps.Crypt("bad-pass", CConstantes.Key));
            Assert.False(refused.Ok);
            Assert.DoesNotContain(NotAuthorized(user), refused.ErrorMessage);
            Assert.StartsWith(NotAuthorized(user), tokens.GetMyToken2(apiKey, user.UserInfos.Username, CHelps.Crypt("dir-pass", CConstantes.Key)).ErrorMessage);
        }

        [Fact]
        public void OpenLdapMethodRefusesAPasswordTheDirectoryRefuses()
        {
            var user = NewUser();
            var parameters = CContext.Controllers.Parameters;
            parameters.SetValueForDomain("AuthMethods", user.DomainGuid, "OPENLDAP");
            parameters.SetValueForDomain("AuthLdapServerName", user.DomainGuid, "127.0.0.1");
            parameters.SetValueForDomain("AuthLdapServerPort", user.DomainGuid, StartDirectory(user.UserInfos.Username, "dir-pass"));

            var refused = CContext.Controllers.Tokens.GetMyToken2(NewLoginKey(user), user.UserInfos.Username, CHelps.Crypt("bad-pass", CConstantes.Key));
            Assert.False(refused.Ok);
            Assert.DoesNotContain(NotAuthorized(user), refused.ErrorMessage);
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
        public void UserNotAuthorizedToTheApiKeysApplicationGetsNoToken()
        {
            var user = NewUser();
            string apiKey = NewLoginKey(user, "cal");

            var signIn = CContext.Controllers.Tokens.GetMyToken2(apiKey, user.UserInfos.Username, "");
            Assert.False(signIn.Ok);
            Assert.Equal("This user is not authorized to app cal, username: " + user.UserInfos.Username, signIn.ErrorMessage);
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
            // A leading "+" stands for the international prefix; a short service code keeps its leading "*".
            Assert.Equal("0612345678", dialingPlan.NormalizeNumberFromCallerToPbx(plan.DomainGuid, "+33 6 12 34 56 78"));
            Assert.Equal("00049301234", dialingPlan.NormalizeNumberFromCallerToPbx(plan.DomainGuid, "+49 30 1234"));
            Assert.Equal("*42", dialingPlan.NormalizeNumberFromCallerToPbx(plan.DomainGuid, "*42"));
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
            // A domain without a plan is cached too, as a null entry.
            Assert.Null(dialingPlan.GetByDomain(NewGuid(), true));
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
