using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using DorsaLix;
using RaldaNo;
using RenleZo;
using TWS_Context;
using TWS_Controller_Authorizations;
using TWS_Interfaces;
using TWS_ParametersController;
using TWS_UpdateController;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The admin controller (027 RenleZo CAdminController) over the real CDatabaseMongo and the
    /// MongoDB stand-in, reaching the other controllers through CContext.Controllers: the real
    /// Update, Parameters, Authorizations and Security (no licence installed) controllers, and small
    /// fakes for Contacts (deletes in the database) and DialingPlan. CContext builds
    /// its controllers once, so each test puts its own CControllers in place and gives the
    /// previous one back at the end. Every test works on fresh guids and names.
    /// </summary>
    public class AdminTests : IDisposable
    {
        static readonly MongoServer.CWireServer Server = new MongoServer.CWireServer(0);
        static readonly FieldInfo ControllersField = typeof(CContext).GetField("_controllers", BindingFlags.Static | BindingFlags.NonPublic);

        readonly object _previousControllers;
        readonly CAdminController _admin = new CAdminController();
        readonly CUpdateController _update = new CUpdateController();
        readonly List<object[]> _dialingPlansCreated = new List<object[]>();
        readonly List<string> _dialingPlansDeleted = new List<string>();

        static AdminTests()
        {
            Server.Start();
            // Another test class may already have opened the database on its own stand-in: the
            // connection string only counts before the first access.
            CContext.DatabaseConnectionString = "mongodb://127.0.0.1:" + Server.Port;
        }

        public AdminTests()
        {
            // The real controllers read CContext.Controllers in their constructors: they are built
            // once this test's CControllers is in place.
            IParametersController parameters = null;
            IAuthorizationsController authorizations = null;
            var security = new TWS_SecurityController.CSecurityController();
            var contacts = Fake<IContactsController>.Create(c =>
                c.MethodName == "Delete" ? CContext.Database.Delete<CContact>((string[])c.Args[0]) : null);
            var dialingPlan = Fake<IDialingPlanController>.Create(c =>
            {
                if (c.MethodName == "CreateDefault") _dialingPlansCreated.Add(c.Args);
                if (c.MethodName == "Delete") _dialingPlansDeleted.AddRange((string[])c.Args[0]);
                return c.MethodName == "Delete" ? new CResult() : null;
            });
            var factory = Fake<IFactory>.Create(c =>
                c.MethodName == "BuildAdminController" ? _admin :
                c.MethodName == "BuildUpdateController" ? _update :
                c.MethodName == "BuildParametersController" ? parameters :
                c.MethodName == "BuildAuthorizationsController" ? authorizations :
                c.MethodName == "BuildSecurityController" ? security :
                c.MethodName == "BuildContactsController" ? contacts :
                c.MethodName == "BuildDialingPlanController" ? (object)dialingPlan : null);

            _previousControllers = ControllersField.GetValue(null);
            ControllersField.SetValue(null, new CControllers(factory));
            parameters = new CParametersController();
            authorizations = new CAuthorizationsController();
        }

        public void Dispose()
        {
            ControllersField.SetValue(null, _previousControllers);
        }

        static string NewGuid() => Guid.NewGuid().ToString();

        CDomain NewDomain()
        {
            var company = _admin.SaveCompany(new CCompany { Name = "Company " + NewGuid() });
            Assert.True(company.Ok, company.ErrorMessage);
            var domain = _admin.SaveDomain(new CDomain { Name = "Domain", CompanyGuid = company.Result.Guid }, 5, "33", "0", "00");
            Assert.True(domain.Ok, domain.ErrorMessage);
            return domain.Result;
        }

        static CDevice Device(string number) => new CDevice { Guid = NewGuid(), Number = number };

        [Fact]
        public void NewDomainReadsBackUnderItsCompanyWithItsDefaultSetup()
        {
            CDomain domain = NewDomain();

            Assert.Equal(new[] { domain.Guid }, _admin.GetDomainsByCompany(domain.CompanyGuid).Select(d => d.Guid));
            Assert.Equal(new object[] { domain.Guid, 5, "33", "0", "00" }, _dialingPlansCreated.Single());
            Assert.Equal(3, _admin.GetDirectoriesByDomain(domain.Guid).Length);
            Assert.Empty(_admin.GetUserImportsByDomain(domain.Guid));
            // Two default groups, and the group bound to the default intercom group.
            CGroup[] groups = _admin.GetGroupsByDomain(domain.Guid);
            CIntercomGroup intercom = _admin.GetIntercomGroupsByDomain(domain.Guid).Single();
            Assert.Equal(3, groups.Length);
            Assert.Contains(groups, g => g.Guid == intercom.Guid && g.WhatType == EGuidType.INTERCOMGROUP);
        }

        [Fact]
        public void DeletingADomainRemovesItsChildren()
        {
            CDomain domain = NewDomain();
            var queue = _admin.SavePhoneQueue(new CPhoneQueue { Name = "Sales", DomainGuid = domain.Guid, Device = Device("700"), Devices = new List<CDevice>() });
            Assert.True(queue.Ok, queue.ErrorMessage);
            Assert.True(_admin.SaveBotsGroup(new CBotsGroup { DomainGuid = domain.Guid, Devices = new List<CDevice>() }).Ok);
            string directory = _admin.GetDirectoriesByDomain(domain.Guid).First().Guid;
            string contact = NewGuid(), user = NewGuid();
            CContext.Database.Save(new CContact { Guid = contact, DomainGuid = domain.Guid, DirectoryInfos = new CDirectoryInfos { DirectoryGuid = directory } });
            CContext.Database.Save(new CContact { Guid = user, DomainGuid = domain.Guid, IsUser = true });
            var plan = new CDialingPlan { DomainGuid = domain.Guid };
            CContext.Database.Save(plan);

            Assert.True(_admin.DeleteDomains(new[] { domain.Guid }).Ok);

            Assert.Empty(_admin.GetDomainsByCompany(domain.CompanyGuid));
            Assert.Empty(_admin.GetDirectoriesByDomain(domain.Guid));
            Assert.Empty(_admin.GetGroupsByDomain(domain.Guid));
            Assert.Empty(_admin.GetPhoneQueuesByDomain(domain.Guid));
            Assert.Empty(_admin.GetIntercomGroupsByDomain(domain.Guid));
            Assert.Empty(CContext.Database.Queryable<CBotsGroup>().Where(b => b.DomainGuid == domain.Guid).ToList());
            Assert.Empty(CContext.Database.Queryable<CContact>().Where(c => c.DomainGuid == domain.Guid).ToList());
            Assert.Equal(new[] { plan.Guid }, _dialingPlansDeleted);
        }

        [Fact]
        public void AdminUserLogsInWithTheStoredPasswordOrTheTextItIsTheHashOf()
        {
            string name = "admin-" + NewGuid();
            Assert.True(_admin.SaveAdminUser(new CAdminUser { Username = name, Password = CHelps.Md5Hash("s3cret") }).Ok);

            Assert.Equal(name, _admin.CheckAdminUser(name, "s3cret").Result.Username);
            Assert.True(_admin.CheckAdminUser(name, CHelps.Md5Hash("s3cret")).Ok);
            Assert.False(_admin.CheckAdminUser(name, "wrong").Ok);
            Assert.False(_admin.CheckAdminUser("nobody-" + NewGuid(), "s3cret").Ok);

            CAdminUser stored = CContext.Database.Queryable<CAdminUser>().Single(u => u.Username == name);
            stored.IsEnabled = false;
            CContext.Database.Save(stored);
            Assert.False(_admin.CheckAdminUser(name, "s3cret").Ok);
        }

        [Fact]
        public void PhoneQueueKeepsABoundGroupOfItsGuidAndAUniqueNameInItsDomain()
        {
            string domain = NewGuid();
            var saved = _admin.SavePhoneQueue(new CPhoneQueue { Name = "Support", DomainGuid = domain, Device = Device("701"), Devices = new List<CDevice>() });
            Assert.True(saved.Ok, saved.ErrorMessage);

            saved.Result.Name = "Helpdesk";
            Assert.True(_admin.SavePhoneQueue(saved.Result).Ok);
            CGroup bound = _admin.GetGroupsByDomain(domain).Single();
            Assert.Equal(saved.Result.Guid, bound.Guid);
            Assert.Equal("Helpdesk", bound.Name);
            Assert.Equal(EGuidType.PHONEQUEUE, bound.WhatType);

            var twin = _admin.SavePhoneQueue(new CPhoneQueue { Name = "Helpdesk", DomainGuid = domain, Device = Device("702"), Devices = new List<CDevice>() });
            Assert.False(twin.Ok);
            Assert.Single(_admin.GetPhoneQueuesByDomain(domain));

            // A group of the same guid but another kind is not the queue's.
            Assert.True(_admin.DeleteBoundGroups(new[] { saved.Result.Guid }, EGuidType.INTERCOMGROUP).Ok);
            Assert.Single(_admin.GetGroupsByDomain(domain));
            Assert.True(_admin.DeletePhoneQueues(new[] { saved.Result.Guid }).Ok);
            Assert.Empty(_admin.GetGroupsByDomain(domain));
        }

        [Fact]
        public void DeletedDevicesLeaveUsersAndGroupsAndTakeTheQueueThatHeldThem()
        {
            string domain = NewGuid(), user = NewGuid(), intercom = NewGuid(), queue = NewGuid();
            CDevice gone = Device("710"), kept = Device("711");
            CContext.Database.Save(new CContact { Guid = user, DomainGuid = domain, IsUser = true, Devices = new ObservableCollection<CDevice> { gone, kept } });
            CContext.Database.Save(new CIntercomGroup { Guid = intercom, DomainGuid = domain, Devices = new List<CDevice> { gone } });
            CContext.Database.Save(new CPhoneQueue { Guid = queue, DomainGuid = domain, Device = gone, Devices = new List<CDevice>() });

            Assert.True(_admin.DeleteDevices(new[] { gone.Guid }).Ok);

            Assert.Equal(new[] { kept.Guid }, CContext.Database.Queryable<CContact>().Single(c => c.Guid == user).Devices.Select(d => d.Guid));
            Assert.Empty(CContext.Database.Queryable<CIntercomGroup>().Single(g => g.Guid == intercom).Devices);
            Assert.Empty(_admin.GetPhoneQueuesByDomain(domain));
        }

        [Fact]
        public void DeviceUseNamesEveryHolderOfTheNumberInTheDomainOnly()
        {
            string domain = NewGuid(), user = NewGuid(), intercom = NewGuid(), queue = NewGuid();
            CContext.Database.Save(new CContact { Guid = user, DomainGuid = domain, IsUser = true, UserInfos = new CUserInfos { Username = "jdoe" }, Devices = new ObservableCollection<CDevice> { Device("720") } });
            CContext.Database.Save(new CIntercomGroup { Guid = intercom, Name = "Hall", DomainGuid = domain, Devices = new List<CDevice> { Device("720") } });
            CContext.Database.Save(new CPhoneQueue { Guid = queue, Name = "Desk", DomainGuid = domain, Device = Device("721"), Devices = new List<CDevice>() });
            CContext.Database.Save(new CIntercomGroup { Guid = NewGuid(), Name = "Elsewhere", DomainGuid = NewGuid(), Devices = new List<CDevice> { Device("720") } });

            CMiniData[] uses = _admin.GetDeviceUse("720", domain);

            Assert.Equal(new[] { (EGuidType.USER, "jdoe"), (EGuidType.INTERCOMGROUP, "Hall") }, uses.Select(u => (u.Type, u.Label)));
            Assert.Equal("Desk", _admin.GetDeviceUse("721", domain).Single().Label);
            Assert.Empty(_admin.GetDeviceUse("799", domain));
        }

        [Fact]
        public void DirectorySourceIsStoredWhereTheGoogleAppsReaderLooksForIt()
        {
            string domain = NewGuid();
            var saved = _admin.SaveDirectoryWithSource(new CDirectory { DomainGuid = domain, Name = "Google" }, new byte[] { 1, 2, 3 }, ".json");
            Assert.True(saved.Ok, saved.ErrorMessage);
            string path = Path.Combine(CContext.DataPath, "_ClientSecrets", domain, "Cred_" + saved.Result.Guid.Replace("-", "") + ".json");
            try
            {
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));
                Assert.True(_admin.GetGoogleAppsFile(saved.Result.Guid, domain).Result);
                Assert.False(_admin.GetGoogleAppsFile(NewGuid(), domain).Result);
                Assert.Equal("Google", _admin.GetDirectoryByGuid(saved.Result.Guid).Name);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(path), true);
            }
        }

        [Fact]
        public void SavesWithoutTheirDomainAreRefusedAndNothingIsStored()
        {
            Assert.False(_admin.SaveDomain(new CDomain { Name = "orphan-" + NewGuid() }).Ok);
            Assert.False(_admin.SaveGroup(new CGroup { Name = "orphan" }).Ok);
            Assert.False(_admin.SaveDirectory(new CDirectory { Name = "orphan" }).Ok);
            Assert.False(_admin.SaveBotsGroup(new CBotsGroup()).Ok);
            Assert.Empty(CContext.Database.Queryable<CGroup>().Where(g => g.DomainGuid == null && g.Name == "orphan").ToList());
            Assert.Null(_admin.GetBotsGroupByApplicationShortName("no-such-app-" + NewGuid(), NewGuid()));
        }

        [Fact]
        public void UsersJoinAGroupOnceAndOnlyWhenItsApplicationsHaveLicencesForThem()
        {
            string domain = NewGuid(), a = NewGuid(), b = NewGuid();
            var group = _admin.SaveGroup(new CGroup { DomainGuid = domain, Name = "team" });
            Assert.True(group.Ok, group.ErrorMessage);

            Assert.True(_admin.AddUsersToGroup(new[] { a, a }, group.Result.Guid).Ok);
            Assert.True(_admin.AddUserToGroups(a, new[] { group.Result.Guid }).Ok);
            Assert.Equal(new[] { a }, _admin.GetUsersGuidsByGroup(group.Result.Guid));

            // The group now grants a licensed application, of which no licence is installed.
            CContext.Database.Save(new CAuthorization { GuidWho = group.Result.Guid, GuidWhoType = EGuidType.GROUP, GuidWhat = CTwsApplicationsGuids.CAL, GuidWhatType = EGuidType.APPLICATION });
            Assert.Equal(EError.Wrong_Command.ToString(), _admin.AddUsersToGroup(new[] { b }, group.Result.Guid).ErrorMessage);
            Assert.Equal(new[] { a }, _admin.GetUsersGuidsByGroup(group.Result.Guid));
            Assert.Equal(new[] { group.Result.Guid }, _admin.GetGroupsGuidsByUser(a));
        }
    }
}
