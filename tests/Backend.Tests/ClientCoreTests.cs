using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;
using DorsaLix;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using RaldaNo;
using TelriVel;
using TWS_Context;
using Xunit;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using ZenvoTec.Tools;

namespace Backend.Tests
{
    /// <summary>
    /// The client core (005 ZenvoTec, 006 PlugIn, 002 TelriVel) in what runs without WPF: server
    /// ports, parameters, local settings, softphone command messages, headset events.
    /// </summary>
    public class ClientCoreTests
    {
        [Fact]
        public void PortsAreReadFromTheServerJsonWithTheirHostsAndDefaults()
        {
            string json = "{\"UseHTTP\":true,\"WEBSVC\":\"8000\",\"WEBAPI\":\"8001\",\"WEBAPI_IP\":\"api.local\",\"SIGNALR\":\"chat.local:4502\",\"JSON\":\"9011:x:1\"}";

            CTwsPorts ports = new CTwsPorts(json, "tws.local");

            Assert.True(ports.UseSSL);
            Assert.True(ports.UseHTTP);
            Assert.Equal("tws.local:8000", ports.WEBSVC.ToString());
            Assert.Equal("api.local:8001", ports.WEBAPI.ToString());
            Assert.Equal("chat.local:4502", ports.SIGNALR.ToString());
            Assert.Equal(":0", ports.JSON.ToString());
            Assert.Equal(":0", ports.NETTCP.ToString());

            // The ports file the server's web folder ships (tws/tws_config) gives the server's ports.
            ports = new CTwsPorts(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../tws/tws_config/defaultports.json")), "tws.local");

            Assert.False(ports.UseSSL);
            Assert.Equal("tws.local:" + (int)EPortsName.TWS_Admin_UnSecured, ports.WEBSVC.ToString());
            Assert.Equal((int)EPortsName.JSONListenerPort, ports.JSON.Port);
            Assert.Equal((int)EPortsName.SignalR, ports.SIGNALR.Port);
        }

        [Fact]
        public void SettingsAreSavedToTheLocalDatabaseOnlyWhenChangedAndLoadedBack()
        {
            string folder = Path.Combine(Path.GetTempPath(), "clientcore-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            if (!SimpleIoc.Default.IsRegistered<IDispatcherHelper>())
            {
                IDispatcherHelper helper = Fake<IDispatcherHelper>.Create(call =>
                    call.MethodName == "GetUserFolder" ? folder : call.MethodName == "GetMyIp" ? "127.0.0.1" : (object)EApplication.TWS_CALLER);
                SimpleIoc.Default.Register(() => helper);
            }

            CSettings.Load();
            Assert.False(CSettings.Instance.IsDirty());

            CSettings.Instance.LastServerUsed = "tws.local";
            CSettings.Instance.LoginInfos.Add(new CSettingsLoginInfo { Servername = "tws.local", Username = "alice" });
            Assert.True(CSettings.Instance.IsDirty());
            CSettings.Instance.Save();
            Assert.False(CSettings.Instance.IsDirty());

            CSettings.Load();
            Assert.Equal("tws.local", CSettings.Instance.LastServerUsed);
            Assert.Equal("alice", CSettings.Instance.LastLoginInfo.Username);
        }

        [Fact]
        public void AHeadsetHookButtonSendsOneEventPerHookChange()
        {
            List<EHeadsetEvent> events = new List<EHeadsetEvent>();
            object recipient = new object();
            CMessengerManager.HEADSET_EVENT.Receive(recipient, "HeadsetEvent", m => events.Add(m.Content.headsetEvent));
            try
            {
                SELDAREX_JabraManager jabra = new SELDAREX_JabraManager();
                jabra.SetRccButtonStatus(1, "OffHook", true);
                jabra.SetRccButtonStatus(1, "OffHook", true);
                jabra.SetRccButtonStatus(1, "PseudoOffHook", false);
                jabra.SetRccButtonStatus(1, "OffHook", false);
            }
            finally
            {
                Messenger.Default.Unregister(recipient);
            }

            Assert.Equal("OFFHOOK,ONHOOK", string.Join(",", events));
        }

        [Fact]
        public void AnInvitationOnOneFutureDayKeepsItsDayWhenTheStartHourPassesTheEndHour()
        {
            DateTime day = DateTime.Today.AddDays(3);
            DaldaLia.ViewModels.Conversation.CPrattleManageInvitation invitation = new DaldaLia.ViewModels.Conversation.CPrattleManageInvitation();
            invitation.SendInvitDateEndDay = day.AddDays(1);
            invitation.SendInvitDateEndHour = "10:00";
            invitation.SendInvitDateStartDay = day;
            invitation.SendInvitDateStartHour = "09:00";
            invitation.SendInvitDateEndDay = day;

            invitation.SendInvitDateStartHour = "11:00";

            Assert.Equal(day, invitation.SendInvitDateStartDay.Date);
            Assert.Equal(day, invitation.SendInvitDateEndDay.Date);
            Assert.Equal("11:00", invitation.SendInvitDateStartHour);
            Assert.Equal("12:00", invitation.SendInvitDateEndHour);
        }

        [Fact]
        public void ALocalDatabaseThatCannotBeOpenedIsKeptOnDisk()
        {
            if (!SimpleIoc.Default.IsRegistered<IDispatcherHelper>())
            {
                string folder = Path.Combine(Path.GetTempPath(), "clientcore-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                IDispatcherHelper helper = Fake<IDispatcherHelper>.Create(call =>
                    call.MethodName == "GetUserFolder" ? folder : call.MethodName == "GetMyIp" ? "127.0.0.1" : (object)EApplication.TWS_CALLER);
                SimpleIoc.Default.Register(() => helper);
            }

            // A database written under another machine name has another password.
            string name = "renamed-" + Guid.NewGuid().ToString("N") + ".db";
            string file = Path.Combine(CLocalDatabaseManager.UserFolder, name);
            using (var other = new LiteDB.LiteDatabase(new LiteDB.ConnectionString(file) { Password = "other-machine" }))
            {
                other.GetCollection<CSettings>().Upsert(new CSettings { LastServerUsed = "tws.local" });
            }

            CLocalDatabaseManager manager = new CLocalDatabaseManager();
            manager.Init(name);

            Assert.Null(manager.GetAll<CSettings>());
            Assert.True(File.Exists(file));
        }

        [Fact]
        public void AnOutgoingCallKeepsItsDeliveredStateWhenAddedAgainWithoutOne()
        {
            try
            {
                CBlacklist.Add("c-1", "0123456789", "delivered", "outgoing");
                CBlacklist.Add("c-1", "0123456789", "", "");

                Assert.True(CBlacklist.ContainsDeliveredOut());
            }
            finally
            {
                CBlacklist.Clear();
            }
        }

        [Fact]
        public void AnOutNumberCallThatEndsUnansweredDoesNotTransferALaterHeldCall()
        {
            List<string> transfers = new List<string>();
            ISoftphone softphone = Fake<ISoftphone>.Create(call => { if (call.MethodName == "SingleStepTransfer") transfers.Add((string)call.Args[2]); return null; });
            Type type = typeof(DaldaLia.ViewModelLocator).Assembly.GetType("DaldaLia.ViewModels.Main.CallManager.CCurrentNumberAction");
            object action = Activator.CreateInstance(type, softphone, "201", "300");
            Func<EConnectionState, Telvirex.TWS.GenericClass.CGenericCCo[]> call = state => new[] { new Telvirex.TWS.GenericClass.CGenericCCo { m_Connections = new[] { new Telvirex.TWS.GenericClass.CGenericConnection {
                m_connectionId = "1", m_deviceNumber = "201", m_currentState = state, m_Users = new[] { new Telvirex.TWS.GenericClass.CGenericUser { m_publicUserNumber = "300" } } } } } };
            try
            {
                type.GetMethod("MakeCall").Invoke(action, new object[] { "400" });
                CMessengerManager.GENERICEVENT_CALL.Send(call(EConnectionState.cleared));
                CMessengerManager.GENERICEVENT_CALL.Send(call(EConnectionState.held));
            }
            finally
            {
                Messenger.Default.Unregister(action);
            }

            Assert.Empty(transfers);
        }

        [Fact]
        public void ACallQueueTheListDidNotHoldIsAddedWhenTheQueuesAreRebuilt()
        {
            CUser user = new CUser(new CToken(), new CUserProfile { User = new CContact { Devices = { new CDevice { Number = "201" } } }, PhoneQueues = new[] { new CPhoneQueue { Guid = "queue-1" } } }, "tws.local", "http://127.0.0.1");
            user.Parameters = ZenvoTec.CParameters.Instance;
            user.Parameters.CallQueuesPosition = user.Parameters.CallQueuesPosition ?? new CMiniParameterExt<string>(new CMiniParameter { Name = "CallQueuesPosition" }, "");
            user.Parameters.DisplayCallQueues = user.Parameters.DisplayCallQueues ?? new CMiniParameterExt<string>(new CMiniParameter { Name = "DisplayCallQueues" }, "");
            user.Parameters.DisplayExternalCallQueues = user.Parameters.DisplayExternalCallQueues ?? new CMiniParameterExt<string>(new CMiniParameter { Name = "DisplayExternalCallQueues" }, "");
            user.Parameters.DisplayCustomsInfosQueues = user.Parameters.DisplayCustomsInfosQueues ?? new CMiniParameterExt<string>(new CMiniParameter { Name = "DisplayCustomsInfosQueues" }, "");
            DaldaLia.ViewModelLocator.Instance.Main.MyUser = user;
            DaldaLia.ViewModels.Main.CCallQueues queues = new DaldaLia.ViewModels.Main.CCallQueues();

            queues.UpdateDisplay();

            Assert.Equal("queue-1", Assert.Single(queues.AllCallQueues).PhoneQueue.Guid);
        }

        [Fact]
        public void AContactCenterStateWithNoRightsIsSelectedInThePresenceMenu()
        {
            DaldaLia.ViewModelLocator.Instance.Main.MyUser = DaldaLia.ViewModelLocator.Instance.Main.MyUser ?? new CUser(new CToken(), new CUserProfile { User = new CContact { Devices = { new CDevice { Number = "201" } } } }, "tws.local", "http://127.0.0.1");
            CMenuItem pause = new CMenuItem { Parameter = ETwsPresences.BUSY, CustomGuid = "7", PresenceType = EPresenceType.akio };
            DaldaLia.ViewModels.Main.CPresenceManager.Instance.PresencesMenu = new System.Collections.ObjectModel.ObservableCollection<IMenuItem> { pause };

            CMessengerManager.AKIOCLIENT_STATE.Send(new AkioState { stateId = 7, stateLabel = "Pause", rights = new Rights() });

            Assert.True(pause.IsSelected);
        }

        [Fact]
        public void ChoosingTheCallWebcamKeepsTheConferenceWebcam()
        {
            CUser user = new CUser(new CToken(), new CUserProfile { User = new CContact { Devices = { new CDevice { Number = "201" } } } }, "tws.local", "http://127.0.0.1") { LocalSettings = new ZenvoTec.LocalDatabase.CUserSettingsDb() };
            DaldaLia.ViewModelLocator.Instance.Main.MyUser = user;
            ICamera camera = Fake<ICamera>.Create(call => call.MethodName == "GetWebcams"
                ? new System.Collections.ObjectModel.ObservableCollection<CComputerDevice> { new CComputerDevice { Id = 1, Name = "front" }, new CComputerDevice { Id = 2, Name = "desk" } } : null);
            SimpleIoc.Default.Register(() => camera);
            try
            {
                DaldaLia.ViewModels.Preferences.CDevicesParameters devices = new DaldaLia.ViewModels.Preferences.CDevicesParameters();
                devices.SelectedConfVideoDeviceId = 1;
                devices.SelectedVideoDeviceId = 2;
            }
            finally
            {
                SimpleIoc.Default.Unregister<ICamera>();
            }

            Assert.Equal(1, user.LocalSettings.SelectedConfVideoDevice.Id);
        }

        [Fact]
        public void TheContactsScreenShowsItsLoadingStateWhenItsSetupRunsOnTheUiThread()
        {
            IDispatcherHelper before = SimpleIoc.Default.IsRegistered<IDispatcherHelper>() ? SimpleIoc.Default.GetInstance<IDispatcherHelper>() : null;
            // On the UI thread the dispatcher runs each action at once.
            IDispatcherHelper inline = Fake<IDispatcherHelper>.Create(call =>
            {
                if (call.MethodName != "CheckBeginInvokeOnUiAsync")
                    return before == null ? (object)EApplication.TWS_CALLER : call.MethodBase.Invoke(before, call.Args);
                ((Action)call.Args[0])();
                return System.Threading.Tasks.Task.CompletedTask;
            });
            if (before != null) SimpleIoc.Default.Unregister<IDispatcherHelper>();
            SimpleIoc.Default.Register(() => inline);
            DaldaLia.ViewModels.Contacts.CContactsManagerViewModel contacts;
            try
            {
                contacts = new DaldaLia.ViewModels.Contacts.CContactsManagerViewModel();
            }
            finally
            {
                SimpleIoc.Default.Unregister<IDispatcherHelper>();
                if (before != null) SimpleIoc.Default.Register(() => before);
            }

            // The lists cannot load here, so the loading state stays on.
            Assert.True(contacts.IsLoading);
        }
    }
}
