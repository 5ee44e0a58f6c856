extern alias BrideNorLib;

using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using DorsaLix;
using RaldaNo;
using TWS_Context;
using TWS_Interfaces;
using Xunit;
using CWebServicesManager = BrideNorLib::BrideNor.CWebServicesManager;

namespace Backend.Tests
{
    /// <summary>
    /// The client wrappers of 001 (BrideNor.CWebServicesManager and its service clients) calling the
    /// server's web services through WCF: each service is hosted by a real ServiceHost (basicHttp)
    /// on a free local port, at the path the wrapper builds, over the controllers of the program's
    /// own factory (ServerStart) and the MongoDB stand-in. A call only gets its answer when the client contract's namespace,
    /// contract and operation names match the server's. BrideNor is referenced under an alias: its
    /// generated client contracts share full names with the server contracts (SytaTec, ValnoVia).
    /// </summary>
    public class ClientWebServicesTests : IDisposable
    {
        readonly int _port = ServerStart.FreePort();
        ServiceHost _host;

        static ClientWebServicesTests()
        {
            ServerStart.Init();
        }

        public ClientWebServicesTests()
        {
            CWebServicesManager.CleanUp();
            CWebServicesManager.Instance.Initialise(new ZenvoTec.CTwsPorts("{\"WEBSVC\": \"" + _port + "\"}", "localhost"), WEBSERVICES_CONNECTION_TYPE.HTTP);
        }

        public void Dispose()
        {
            if (_host != null)
            {
                _host.Close();
            }
            CWebServicesManager.CleanUp();
        }

        void Host<TContract>(Type service, string path)
        {
            _host = new ServiceHost(service, new Uri("http://localhost:" + _port + path));
            _host.AddServiceEndpoint(typeof(TContract), new BasicHttpBinding(), "");
            _host.Open();
        }

        [Fact]
        public void AdminClientReadsTheApplicationsStoredOnTheServer()
        {
            var application = new CApplication { Guid = Guid.NewGuid().ToString(), Name = "App " + Guid.NewGuid(), ShortName = "T" + Guid.NewGuid().ToString("N").Substring(0, 6) };
            Assert.True(CContext.Database.Save(application).Ok);
            Host<IAdminService>(typeof(TWS_AdminWebSvc.TWS_AdminWebSvc), "/tws/TWS_AdminWebSvc/TWS_AdminWebSvc.svc");

            CApplication[] applications = CWebServicesManager.Instance.Admin.TWS_GetAllApplicationsAsync().Result;

            var read = applications.Single(a => a.Guid == application.Guid);
            Assert.Equal(application.Name, read.Name);
            Assert.Equal(application.ShortName, read.ShortName);
        }

        [Fact]
        public void RulesClientGetsTheServersRefusalOfAnUnknownToken()
        {
            Host<IRulesService>(typeof(TWS_RulesWebSvc.TWS_RulesWebSvc), "/tws/TWS_RulesWebSvc/TWS_RulesWebSvc.asmx");

            CResult<System.Collections.ObjectModel.ObservableCollection<CProfile>> result = CWebServicesManager.Instance.Rules.TWS_GetProfilesAsync(Guid.NewGuid().ToString()).Result;

            // The tokens controller refuses the token (CTwsException) and the service returns its message.
            Assert.Equal("Token not found if you don't use windows authentication", result.ErrorMessage);
            Assert.Null(result.Result);
        }

        [Fact]
        public void WelvoniaUnifiedManagerWithoutARegisteredModuleFindsNoneAndUnInitSucceeds()
        {
            Assert.False(GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.IsRegistered<ZenvoTec.Interfaces.IAkioUnified>());

            Assert.Null(DaldaLia.ViewModels.Main.CWelvoniaUnifiedManager.GetWelvoniaUnifiedInstance());
            Assert.True(DaldaLia.ViewModels.Main.CWelvoniaUnifiedManager.UnInit().Ok);
        }
    }
}
