using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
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
	/// ValnoVia, rules, test), over the real TWS_Factory.CFactory controllers, the real
	/// CDatabaseMongo and the MongoDB stand-in. The host test serves ValnoVia through the program's
	/// CWcfServicesController on free local ports. Each test puts its own CControllers in place
	/// and gives the previous one back at the end. The directory manager of the host runs over
	/// fakes of the parameters and contacts controllers.
	/// </summary>
	public class WebHostTests : IDisposable
	{
		static readonly MongoServer.CWireServer Server = new MongoServer.CWireServer(0);
		static readonly FieldInfo ControllersField = typeof(CContext).GetField("_controllers", BindingFlags.Static | BindingFlags.NonPublic);

		readonly object _previousControllers = ControllersField.GetValue(null);

		static WebHostTests()
		{
			Server.Start();
			CContext.DatabaseConnectionString = "mongodb://127.0.0.1:" + Server.Port;
		}

		public WebHostTests()
		{
			ControllersField.SetValue(null, new CControllers(new TWS_Factory.CFactory()));
		}

		public void Dispose()
		{
			ControllersField.SetValue(null, _previousControllers);
		}

		static string NewGuid() => Guid.NewGuid().ToString();

		static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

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
			foreach (EPortsName port in new[] { EPortsName.TWS_UnSecured, EPortsName.TWS_Secured, EPortsName.TWS_Tcp, EPortsName.TWS_Admin_UnSecured, EPortsName.TWS_Admin_Secured })
				CContext.Ports[port.ToString()] = FreePort();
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
			var token = new CToken { Guid = NewGuid(), UserGuid = user.Guid, DomainGuid = user.DomainGuid, DeliveryTime = DateTime.Now };
			Assert.True(CContext.Database.Save(token).Ok);
			var service = new TWS_RulesWebSvc.TWS_RulesWebSvc();

			Assert.False(service.TWS_GetProfiles(NewGuid()).Ok);
			CResult<CProfile> unknownApplication = service.TWS_GetUserRules("NO-SUCH-APP", NewGuid(), token.Guid);
			Assert.Equal(EError.eINVALID_PARAMETER.ToString(), unknownApplication.ErrorMessage);

			// No rule is on for the user yet: his top rule has no name to share.
			CResult<string> sharedName = service.TWS_GetTopUserRuleSharedName(token.Guid, user.Guid);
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
			var synced = new List<string>();
			var parameters = Fake<IParametersController>.Create(c => c.MethodName == "GetValue" ? c.Args[1] : null);
			var contacts = Fake<IContactsController>.Create(c =>
			{
				if (c.MethodName == "SyncDirectory") synced.Add((string)c.Args[0]);
				return new CResult();
			});
			ControllersField.SetValue(null, new CControllers(Fake<IFactory>.Create(c =>
				c.MethodName == "BuildParametersController" ? parameters : c.MethodName == "BuildContactsController" ? (object)contacts : null)));
			DateTime now = DateTime.Now;
			var never = new CDirectory { Guid = NewGuid(), Syncable = true };
			var old = new CDirectory { Guid = NewGuid(), Syncable = true, LastSync = new CSyncResult { DateEnd = now.AddDays(-2) } };
			var recent = new CDirectory { Guid = NewGuid(), Syncable = true, LastSync = new CSyncResult { DateEnd = now.AddHours(-1) } };
			var notSyncable = new CDirectory { Guid = NewGuid(), Syncable = false };
			foreach (var directory in new[] { never, old, recent, notSyncable }) Assert.True(CContext.Database.Save(directory).Ok);
			var manager = new CDirectoryManagerSvc();
			var mine = new[] { never.Guid, old.Guid, recent.Guid, notSyncable.Guid };

			manager.SyncDueDirectories(now);
			Assert.Equal(new[] { never.Guid, old.Guid }.OrderBy(g => g), synced.Where(mine.Contains).OrderBy(g => g));

			// A sync it started a minute ago is not due again.
			synced.Clear();
			manager.SyncDueDirectories(now.AddMinutes(1));
			Assert.Empty(synced.Where(mine.Contains));
		}
	}
}
