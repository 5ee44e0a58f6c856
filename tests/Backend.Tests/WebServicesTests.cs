using System;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using DorsaLix;
using RaldaNo;
using TWS_Context;
using TWS_Interfaces;
using Xunit;

namespace Backend.Tests
{
	/// <summary>
	/// The user web service (048 BelmeRa) and the toolkit web service (046 SytaTec), each hosted by
	/// a real WCF ServiceHost (basicHttp) on a free local port and called through a WCF client: the
	/// 040 IUserService contract for BelmeRa, the 033 TWS_Context.CServices client (IToolkitService)
	/// for SytaTec. The services build their controllers through the real TWS_Factory.CFactory, over
	/// the real CDatabaseMongo and the MongoDB stand-in; each test puts its own CControllers in place
	/// and gives the previous one back at the end. Users sign in with the NONE method, set on their
	/// own fresh domain, and are granted the CAL application; the one change to the factory is the
	/// security controller's licence count, which keeps the granted applications (no licence file
	/// can be made for this server).
	/// </summary>
	public class WebServicesTests : IDisposable
	{
		static readonly MongoServer.CWireServer Server = new MongoServer.CWireServer(0);
		static readonly FieldInfo ControllersField = typeof(CContext).GetField("_controllers", BindingFlags.Static | BindingFlags.NonPublic);

		readonly object _previousControllers = ControllersField.GetValue(null);
		readonly int _port = FreePort();
		ServiceHost _host;

		static WebServicesTests()
		{
			Server.Start();
			CContext.DatabaseConnectionString = "mongodb://127.0.0.1:" + Server.Port;
		}

		public WebServicesTests()
		{
			ControllersField.SetValue(null, new CControllers(new CTestFactory()));
		}

		class CTestFactory : TWS_Factory.CFactory, IFactory
		{
			ISecurityController IFactory.BuildSecurityController() { return new CTestSecurity(); }
		}

		class CTestSecurity : TWS_SecurityController.CSecurityController, ISecurityController
		{
			string[] ISecurityController.DropUnauthorizedApplications(string guidUser, string[] guidsApplications) { return guidsApplications; }
		}

		public void Dispose()
		{
			if (_host != null)
			{
				_host.Close();
			}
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

		/// <summary>A user with device 720 on a PBX link, signing in without password (NONE method on his domain).</summary>
		static CContact NewUser()
		{
			var pbxLink = new CPbxLink { Guid = NewGuid(), Ip = "pbx.test", Port = 5060 };
			Assert.True(CContext.Database.Save(pbxLink).Ok);
			var user = new CContact
			{
				Guid = NewGuid(), DomainGuid = NewGuid(), IsUser = true,
				UserInfos = new CUserInfos { Username = "u" + NewGuid(), Enabled = true },
				Devices = new ObservableCollection<CDevice> { new CDevice { Guid = NewGuid(), Number = "720", PbxLinkGuid = pbxLink.Guid } }
			};
			Assert.True(CContext.Database.Save(user).Ok);
			Assert.True(CContext.Database.Save(new CAuthorization { Guid = NewGuid(), GuidWho = user.Guid, GuidWhoType = EGuidType.USER, GuidWhat = CTwsApplicationsGuids.CAL, GuidWhatType = EGuidType.APPLICATION }).Ok);
			CContext.Controllers.Parameters.SetValueForDomain("AuthMethods", user.DomainGuid, "NONE");
			return user;
		}

		/// <summary>
		/// The user's token, from the tokens controller: under Mono its sign-in cannot run inside a
		/// WCF call (OperationContext.ServiceSecurityContext throws there).
		/// </summary>
		static string SignIn(CContact user) => CContext.Controllers.Tokens.GetMyToken(user.UserInfos.Username, "").Guid;

		T Host<T>(Type service, string path)
		{
			string address = "http://localhost:" + _port + path;
			_host = new ServiceHost(service, new Uri(address));
			_host.AddServiceEndpoint(typeof(T), new BasicHttpBinding(), "");
			_host.Open();
			return new ChannelFactory<T>(new BasicHttpBinding(), new EndpointAddress(address)).CreateChannel();
		}

		IUserService UserService() => Host<IUserService>(typeof(BelmeRa.BelmeRa), "/tws/BelmeRa/BelmeRa.svc");

		/// <summary>The toolkit service where CServices looks for it: this server's unsecured web-services port.</summary>
		IToolkitService Toolkit(string guidDomain)
		{
			Host<SytaTec.IToolkitWebSvc>(typeof(SytaTec.SytaTec), "/tws/SytaTec/SytaTec.svc");
			CContext.Ports[EPortsName.TWS_UnSecured.ToString()] = _port;
			return new CServices().Toolkit(guidDomain);
		}

		#region BelmeRa
		[Fact]
		public void UserReadsHimselfWithHisToken()
		{
			var user = NewUser();
			var service = UserService();

			var me = service.TWS_GetMyUser(SignIn(user));
			Assert.Equal(user.Guid, me.Guid);
			Assert.Equal("720", me.Devices[0].Number);
		}

		[Fact]
		public void AutoConnectInfosTellTheSignInMethodsTheUsersLoginIsHeldTo()
		{
			var user = NewUser();
			var service = UserService();

			var infos = service.TWS_GetAutoConnectInfos(user.UserInfos.Username);
			Assert.True(infos.IsUser);
			Assert.Equal("NONE", infos.AuthMethods);
			Assert.False(service.TWS_GetAutoConnectInfos("nobody" + NewGuid()).IsUser);
		}

		[Fact]
		public void UnknownTokenReadsNoUserAndNoDevice()
		{
			var service = UserService();

			Assert.Null(service.TWS_GetMyUser(NewGuid()));
			Assert.False(service.TWS_GetUserDevicePassword(NewGuid(), "720", null).Ok);
		}

		[Fact]
		public void UserDeviceInfosTellTheDevicesPbxAndRefuseADeviceNotHis()
		{
			var user = NewUser();
			var service = UserService();
			string token = SignIn(user);

			var infos = service.TWS_GetUserDevicePassword(token, "720", null);
			Assert.True(infos.Ok, infos.ErrorMessage);
			Assert.Equal("720", infos.Result.Device);
			Assert.Equal("pbx.test", infos.Result.Provider);

			var other = service.TWS_GetUserDevicePassword(token, "721", null);
			Assert.False(other.Ok);
			Assert.Equal(EError.deviceNotFound.ToString(), other.ErrorMessage);
		}
		#endregion

		#region SytaTec
		[Fact]
		public void ToolkitNormalizesADialedNumberByTheDialingPlanOfTheUsersDomain()
		{
			var user = NewUser();
			Assert.True(CContext.Database.Save(new CDialingPlan
			{
				DomainGuid = user.DomainGuid, InternalLength = 4, InternalReverseLength = 9,
				InternationalPrefix = "00", LocalCountryPrefix = "33", ExternalPrefix = "0",
				DialingPlanRules = new System.Collections.Generic.List<CDialingPlanRule>()
			}).Ok);
			string token = SignIn(user);
			int previousPort = CContext.Ports[EPortsName.TWS_UnSecured.ToString()];
			try
			{
				var toolkit = Toolkit(user.DomainGuid);

				Assert.Equal("0612345678", toolkit.TWS_NormalizeNumber(token, "0033 6 12 34-56-78"));
				Assert.Equal("1234", toolkit.TWS_NormalizeNumber(token, "1234"));
			}
			finally
			{
				CContext.Ports[EPortsName.TWS_UnSecured.ToString()] = previousPort;
			}
		}

		[Fact]
		public void ToolkitRefusesToSetAForwardWithAnUnknownToken()
		{
			int previousPort = CContext.Ports[EPortsName.TWS_UnSecured.ToString()];
			try
			{
				var toolkit = Toolkit(NewGuid());

				Assert.Equal(Convert.ToInt32(EError.EtwsInvalidToken), toolkit.TWS_SetForwardOnByDevice(NewGuid(), "720", "0612345678", 1));
				Assert.Null(toolkit.TWS_QueryDeviceForwardInfo(NewGuid(), NewGuid()));
			}
			finally
			{
				CContext.Ports[EPortsName.TWS_UnSecured.ToString()] = previousPort;
			}
		}
		#endregion
	}
}
