using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using DorsaLix;
using DorsaLix.Cloud;
using RaldaNo;
using Telvirex.TWS.Server.TWS_GenericServices.TWS_DirectoryManager;
using TWS_Context;
using TWS_Interfaces;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The web services of the web-services host written in TWS_WebSvcs (social collaboration
    /// ValnoVia, directory, rules, test) and the admin service, over the controllers of the
    /// program's own factory (ServerStart), the real CDatabaseMongo and the MongoDB stand-in. The
    /// host test serves ValnoVia through the program's CWcfServicesController on free local ports;
    /// the other tests serve their service from a WCF ServiceHost (basicHttp). SMS gateways are
    /// ServicesTests' one-request local gateway.
    /// </summary>
    public class WebHostTests : IDisposable
    {
        static WebHostTests()
        {
            ServerStart.Init();
        }

        public void Dispose()
        {
            _hosts.ForEach(h => h.Close());
        }

        readonly List<ServiceHost> _hosts = new List<ServiceHost>();

        /// <summary>The service on a basicHttp ServiceHost at its path of the web-services host, and a client of it.</summary>
        T Host<T>(Type service, string path)
        {
            string address = "http://localhost:" + ServerStart.FreePort() + path;
            var host = new ServiceHost(service, new Uri(address));
            host.AddServiceEndpoint(typeof(T), new BasicHttpBinding(), "");
            host.Open();
            _hosts.Add(host);
            return new ChannelFactory<T>(new BasicHttpBinding(), new EndpointAddress(address)).CreateChannel();
        }

        IAdminService Admin() => Host<IAdminService>(typeof(TWS_AdminWebSvc.TWS_AdminWebSvc), "/tws/TWS_AdminWebSvc/TWS_AdminWebSvc.svc");

        /// <summary>A domain as the admin creates it, with the installer's default setup.</summary>
        static CDomain NewDomain(IAdminService admin)
        {
            CCompany company = admin.TWS_SaveCompany(new CCompany { Name = "Company " + NewGuid() });
            return admin.TWS_CreateDomain(new CDomain { Name = "Domain", CompanyGuid = company.Guid }, 3, "33", "0", "00");
        }

        /// <summary>A user of a new domain whose SMS go through an SMSEagle gateway at the given address.</summary>
        static CSmsProvider NewSmsProvider(string host, out CContact user)
        {
            user = NewUser();
            var provider = new CSmsProvider { Guid = NewGuid(), DomainGuid = user.DomainGuid, SystemType = "SMSEagle", Host = host, Username = "eagle", Password = "secret", API = NewGuid() };
            Assert.True(CContext.Database.Save(provider).Ok);
            return provider;
        }

        static string NewGuid() => Guid.NewGuid().ToString();

        static CContact NewUser(string domainGuid = null)
        {
            var user = new CContact { Guid = NewGuid(), DomainGuid = domainGuid ?? NewGuid(), IsUser = true, UserInfos = new CUserInfos { Username = "u" + NewGuid(), Enabled = true } };
            Assert.True(CContext.Database.Save(user).Ok);
            return user;
        }

        static CDocument NewDocument(string ownerGuid, EActionType type, params string[] acls)
        {
            var document = new CDocument { Guid = NewGuid(), OwnerGuid = ownerGuid, ActionType = type, CreateOn = DateTime.Now, Acls = acls.ToList() };
            Assert.True(CContext.Database.Save(document).Ok);
            return document;
        }

        [Fact]
        public void WebServicesHostServesTheCallRelationsOnTheXmlEndpoint()
        {
            var ports = new[] { EPortsName.TWS_UnSecured, EPortsName.TWS_Secured, EPortsName.TWS_Tcp, EPortsName.TWS_Admin_UnSecured, EPortsName.TWS_Admin_Secured }.ToDictionary(p => p.ToString(), p => CContext.Ports[p.ToString()]);
            foreach (string port in ports.Keys)
                CContext.Ports[port] = ServerStart.FreePort();
            CResult<string> saved = new ValnoVia.ValnoVia().TWS_SaveRelationCall(new CRelationCall { FromGuid = NewGuid(), FromNumber = "201", ToNumber = "0612345678", TransferCount = 1 });
            Assert.True(saved.Ok, saved.ErrorMessage);
            var controller = new TWS_WebServices.CWcfServicesController(new Dictionary<Type, string> { { typeof(ValnoVia.ValnoVia), "/tws/ValnoVia/ValnoVia.svc" } });
            controller.Start();
            try
            {
                var client = new WebClient();
                client.Headers[HttpRequestHeader.ContentType] = "application/xml";
                string answer = client.UploadString("http://" + Environment.MachineName + ":" + CContext.Ports[EPortsName.TWS_Admin_UnSecured.ToString()] + "/tws/ValnoVia/ValnoVia.svc/Xml/TWS_GetAllRelationsCalls", "<TWS_GetAllRelationsCalls xmlns=\"http://tempuri.org/\" />");
                Assert.Contains(saved.Result, answer);
            }
            finally
            {
                controller.Stop();
                foreach (var port in ports)
                    CContext.Ports[port.Key] = port.Value;
            }
        }

        [Fact]
        public void UserGetsADocumentOfHisDomainButNotOneOfAnotherDomain()
        {
            var user = NewUser();
            var colleague = NewUser(user.DomainGuid);
            var stranger = NewUser();
            var shared = NewDocument(colleague.Guid, EActionType.NOTE, user.DomainGuid);
            var foreign = NewDocument(stranger.Guid, EActionType.NOTE, stranger.Guid, stranger.DomainGuid);
            var service = new ValnoVia.ValnoVia();

            Assert.Equal(shared.Guid, service.TWS_GetDocument(user.Guid, shared.Guid).Guid);
            Assert.Null(service.TWS_GetDocument(user.Guid, foreign.Guid));
            Assert.Null(service.TWS_GetDocument(NewGuid(), shared.Guid));
        }

        [Fact]
        public void DocumentQueriesGiveTheUserHisAndHisDomainsDocumentsButNoneOfAnotherDomain()
        {
            var user = NewUser();
            var colleague = NewUser(user.DomainGuid);
            var stranger = NewUser();
            var own = NewDocument(user.Guid, EActionType.NOTE, user.Guid);
            var shared = NewDocument(colleague.Guid, EActionType.NOTE, user.DomainGuid);
            NewDocument(colleague.Guid, EActionType.NOTE, colleague.Guid);
            var client = Host<ValnoVia.ISocialCollaborationWebSvc>(typeof(ValnoVia.ValnoVia), "/tws/ValnoVia/ValnoVia.svc");

            Assert.Equal(new[] { own.Guid, shared.Guid }.OrderBy(g => g), client.GetMyDocumentsWithAcls(user.Guid, user.Guid, 1, 10, "").Select(d => d.Guid).OrderBy(g => g));
            Assert.Equal(new[] { own.Guid, shared.Guid }.OrderBy(g => g), client.GetMyDocumentsByTypeWithAcls(user.Guid, user.Guid, 1, 10, EActionType.NOTE).Select(d => d.Guid).OrderBy(g => g));
            Assert.Empty(client.GetMyDocumentsWithAcls(stranger.Guid, stranger.Guid, 1, 10, ""));
        }

        [Fact]
        public void DeletingMissedCallsLeavesAnsweredCallsAndOtherUsersCalls()
        {
            var user = NewUser();
            var other = NewUser();
            var missed = NewDocument(user.Guid, EActionType.CALL, user.Guid);
            missed.Call = new CCall { IncomingCall = 1, Success = 0 };
            CContext.Database.Save(missed);
            var answered = NewDocument(user.Guid, EActionType.CALL, user.Guid);
            answered.Call = new CCall { IncomingCall = 1, Success = 1 };
            CContext.Database.Save(answered);
            var othersMissed = NewDocument(other.Guid, EActionType.CALL, other.Guid);
            othersMissed.Call = new CCall { IncomingCall = 1, Success = 0 };
            CContext.Database.Save(othersMissed);
            var service = new ValnoVia.ValnoVia();

            Assert.Equal(new[] { missed.Guid }, service.TWS_DeleteCallLog(user.Guid, ECallLogType.MISSED));
            Assert.Null(CContext.Database.Queryable<CDocument>().FirstOrDefault(d => d.Guid == missed.Guid));
            Assert.NotNull(CContext.Database.Queryable<CDocument>().FirstOrDefault(d => d.Guid == answered.Guid));
            Assert.NotNull(CContext.Database.Queryable<CDocument>().FirstOrDefault(d => d.Guid == othersMissed.Guid));
            // Only the owner deletes a document.
            Assert.Null(service.TWS_DeleteDocument(other.Guid, answered.Guid));
            Assert.Equal(answered.Guid, service.TWS_DeleteDocument(user.Guid, answered.Guid));
        }

        [Fact]
        public void RulesServiceNeedsAKnownTokenAndApplication()
        {
            var user = NewUser();
            CContext.Controllers.User.CreateDefaultProfile(user.Guid);
            string token = ServerStart.StoreToken(user);
            var service = new TWS_RulesWebSvc.TWS_RulesWebSvc();

            Assert.False(service.TWS_GetProfiles(NewGuid()).Ok);
            CResult<CProfile> unknownApplication = service.TWS_GetUserRules("NO-SUCH-APP", NewGuid(), token);
            Assert.Equal(EError.eINVALID_PARAMETER.ToString(), unknownApplication.ErrorMessage);

            // No rule is on for the user yet: his top rule has no name to share.
            CResult<string> sharedName = service.TWS_GetTopUserRuleSharedName(token, user.Guid);
            Assert.True(sharedName.Ok, sharedName.ErrorMessage);
            Assert.Equal("", sharedName.Result);
        }

        [Fact]
        public void DropDatabaseNeedsThePasswordParameter()
        {
            // CCloudCompany is stored in the INTER_API database.
            var company = new CCloudCompany { Guid = NewGuid(), Name = "drop test" };
            Assert.True(CContext.Database.Save(company).Ok);
            Func<bool> stored = () => CContext.Database.Queryable<CCloudCompany>().Any(c => c.Guid == company.Guid);
            var service = new TWS_TestWebSvc.TWS_TestWebSvc();

            Assert.Equal((int)EError.unauthorizedAction, service.TWS_DropDatabase(EDorsaLix.INTER_API, ""));
            Assert.True(stored());

            CContext.Controllers.Parameters.SetValueForInstall(TWS_TestWebSvc.TWS_TestWebSvc.PasswordParameter, "drop-it");
            try
            {
                Assert.Equal((int)EError.unauthorizedAction, service.TWS_DropDatabase(EDorsaLix.INTER_API, "wrong"));
                Assert.Equal((int)EError.ok, service.TWS_DropDatabase(EDorsaLix.INTER_API, "drop-it"));
                Assert.False(stored());
            }
            finally
            {
                CContext.Controllers.Parameters.SetValueForInstall(TWS_TestWebSvc.TWS_TestWebSvc.PasswordParameter, "");
            }
        }

        [Fact]
        public void DirectoryManagerStartsTheSyncOfSyncableDirectoriesOnlyWhenDue()
        {
            DateTime now = DateTime.Now;
            // Each in a domain of its own company: the syncs of one company run 25 s apart.
            Func<DateTime, CDirectory> directory = lastSync =>
            {
                var domain = new CDomain { Guid = NewGuid(), Name = "Domain", CompanyGuid = NewGuid() };
                Assert.True(CContext.Database.Save(domain).Ok);
                return new CDirectory { Guid = NewGuid(), DomainGuid = domain.Guid, Syncable = true, ServerType = EDirectoryServerType.LOCAL, LastSync = lastSync == DateTime.MinValue ? null : new CSyncResult { DateEnd = lastSync } };
            };
            CDirectory never = directory(DateTime.MinValue), old = directory(now.AddDays(-2)), recent = directory(now.AddHours(-1)), notSyncable = directory(DateTime.MinValue);
            notSyncable.Syncable = false;
            foreach (var d in new[] { never, old, recent, notSyncable }) Assert.True(CContext.Database.Save(d).Ok);
            Func<CDirectory, CSyncResult> lastSyncOf = d => CContext.Database.Queryable<CDirectory>().First(x => x.Guid == d.Guid).LastSync;

            new CDirectoryManagerSvc().SyncDueDirectories(now);

            // The syncs run on their own thread and store their result in the directory when they end.
            Assert.True(SpinWait.SpinUntil(() => new[] { never, old }.All(d => lastSyncOf(d)?.DateEnd > now.AddMinutes(-1)), 20000));
            Assert.True(Math.Abs((lastSyncOf(recent).DateEnd - now.AddHours(-1)).TotalSeconds) < 1);
            Assert.Null(lastSyncOf(notSyncable));
        }

        [Fact]
        public void NewDomainListsItsInstalledDirectories()
        {
            var admin = Admin();
            CDomain domain = NewDomain(admin);

            CDirectory[] directories = admin.TWS_GetDirectoriesByDomain(domain.Guid);

            Assert.Equal(3, directories.Length);
            Assert.Equal(2, directories.Count(d => d.ServerType == EDirectoryServerType.LOCAL));
            Assert.All(directories, d => Assert.Equal(EDirectory.None, d.TDirectory));
        }

        [Fact]
        public void DomainListsTheDevicesOfItsGroups()
        {
            var admin = Admin();
            CDomain domain = NewDomain(admin);
            Assert.NotNull(admin.TWS_SavePhoneQueue(new CPhoneQueue { Name = "Sales", DomainGuid = domain.Guid, Device = new CDevice { Guid = NewGuid(), Number = "700" }, Devices = new List<CDevice>() }));

            CDevice device = admin.TWS_GetDevicesByDomain(domain.Guid).Single();

            Assert.Equal("700", device.Number);
            Assert.Equal(EGuidType.PhoneQueue, device.Parent);
        }

        [Fact]
        public void SyncOfTheInternalDirectoryKeepsItsUsers()
        {
            var admin = Admin();
            CDomain domain = NewDomain(admin);
            for (int i = 0; i < 2; i++)
                Assert.NotNull(admin.TWS_SaveUser(new CContact { DomainGuid = domain.Guid, Type = EContactType.USER, Lastname = "User" + i, UserInfos = new CUserInfos { Username = "u" + NewGuid(), Enabled = true } }));
            Func<int> users = () => CContext.Database.Queryable<CContact>().Count(c => c.DomainGuid == domain.Guid && c.IsUser);
            Assert.Equal(2, users());
            CDirectory directory = admin.TWS_GetDirectoriesByDomain(domain.Guid).Single(d => d.Type == EDirectoryType.INTERNAL);
            var service = Host<IDirectoryService>(typeof(TWS_DirectoryWebSvc.TWS_DirectoryWebSvc), "/tws/TWS_DirectoryWebSvc/TWS_DirectoryWebSvc.svc");

            Assert.True(service.TWS_SyncDirectory(directory.Guid).Ok);
            // The sync runs on its own thread and stores its result in the directory when it ends.
            Assert.True(SpinWait.SpinUntil(() => CContext.Database.Queryable<CDirectory>().First(d => d.Guid == directory.Guid).LastSync?.DateEnd > DateTime.MinValue, 20000));
            Assert.Equal(2, users());
        }

        [Fact]
        public void SmsSentThroughTheGatewayIsStoredAsTheUsersSmsDocument()
        {
            using (var gateway = new ServicesTests.CGateway(true, "OK;ID=[7]\n"))
            {
                NewSmsProvider(gateway.Host, out CContact user);
                string token = ServerStart.StoreToken(user);
                var client = Host<ValnoVia.ISocialCollaborationWebSvc>(typeof(ValnoVia.ValnoVia), "/tws/ValnoVia/ValnoVia.svc");

                CResult<CDocument> sent = client.TWS_SendSms(token, null, null, "+33600000001", "Subject", "Hello", EActionPublicStatus.PRIVATE);

                Assert.True(sent.Ok, sent.ErrorMessage);
                Assert.Equal("eagle", gateway.Query["login"]);
                Assert.Equal("+33600000001", gateway.Query["to"]);
                Assert.Equal("Hello", gateway.Query["message"]);
                CDocument document = CContext.Database.Queryable<CDocument>().First(d => d.Guid == sent.Result.Guid);
                Assert.Equal(EActionType.SMS, document.ActionType);
                Assert.Equal(user.Guid, document.OwnerGuid);
                Assert.Equal(new[] { user.Guid }, document.Acls);
            }
        }

        [Fact]
        public void UnreadSmsOfTheDomainsGatewayAreReadAsReceivedSmsOfTheDomain()
        {
            string csv = "originator;receivingdatetime;destination;sender_number;sendingdatetime;modem;delrequested;reportstatus;SMS;id;udh;sender_name;processed_timestamp;sms_group_id\n"
                + "x;2020-01-31 14:05:09;d;+33611111111;s;1;0;0;Call me;17;;n;p;g\n";
            using (var gateway = new ServicesTests.CGateway(true, csv))
            {
                CSmsProvider provider = NewSmsProvider(gateway.Host, out CContact user);

                // What the host does for each domain when it starts.
                Assert.True(CContext.Controllers.Actions.GetUnreadSMS(user.DomainGuid, true).Ok);

                Assert.StartsWith("GET /http_api/get_sms?", gateway.Request);
                CDocument received = new ValnoVia.ValnoVia().TWS_GetDocument(user.Guid, provider.Guid + "-17");
                Assert.Equal(EActionType.SMS, received.ActionType);
                Assert.Equal("+33611111111", received.ToPhone);
                Assert.Equal("Call me", received.Text);
                Assert.Equal(ESMSDirectionType.IN, received.Sms.direction);
            }
        }

        [Fact]
        public void UsersOfAPbxTypeAreSortedByTheirCreationDate()
        {
            string domain = NewGuid(), link = NewGuid();
            Assert.True(CContext.Database.Save(new CPbxLink { Guid = link, DomainGuid = domain, PbxType = EPbxType.ASCOTEL }).Ok);
            CContact User(double daysAgo)
            {
                var user = new CContact
                {
                    Guid = NewGuid(), DomainGuid = domain, IsUser = true, CreatedOn = DateTime.UtcNow.AddDays(-daysAgo),
                    UserInfos = new CUserInfos { Username = "u" + NewGuid(), Enabled = true },
                    Devices = new System.Collections.ObjectModel.ObservableCollection<CDevice> { new CDevice { Number = "201", PbxLinkGuid = link } }
                };
                Assert.True(CContext.Database.Save(user).Ok);
                return user;
            }
            CContact newer = User(1), older = User(2);

            CSearchResult result = Admin().TWS_GetUsersByPbxType(domain, EPbxType.ASCOTEL, 1, 10, "CreatedOn", "asc", null);

            Assert.NotNull(result);
            Assert.Equal(new[] { older.Guid, newer.Guid }, result.Results.Select(u => u.Guid));
        }
    }
}
