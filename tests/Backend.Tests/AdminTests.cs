using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using DorsaLix;
using RaldaNo;
using RenleZo;
using TWS_Context;
using TWS_Interfaces;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The admin controller (027 RenleZo CAdminController) of the program's own factory, over the
    /// real CDatabaseMongo and the MongoDB stand-in, reaching the other controllers (update,
    /// parameters, authorizations, security with no licence installed, contacts, dialing plan)
    /// through CContext.Controllers. Every test works on fresh guids and names.
    /// </summary>
    public class AdminTests
    {
        static AdminTests()
        {
            ServerStart.Init();
        }

        static IAdminController Admin => CContext.Controllers.Admin;

        static string NewGuid() => Guid.NewGuid().ToString();

        CDomain NewDomain()
        {
            var company = Admin.SaveCompany(new CCompany { Name = "Company " + NewGuid() });
            Assert.True(company.Ok, company.ErrorMessage);
            var domain = Admin.SaveDomain(new CDomain { Name = "Domain", CompanyGuid = company.Result.Guid }, 5, "33", "0", "00");
            Assert.True(domain.Ok, domain.ErrorMessage);
            return domain.Result;
        }

        static CDevice Device(string number) => new CDevice { Guid = NewGuid(), Number = number };

        [Fact]
        public void NewDomainReadsBackUnderItsCompanyWithItsDefaultSetup()
        {
            CDomain domain = NewDomain();

            Assert.Equal(new[] { domain.Guid }, Admin.GetDomainsByCompany(domain.CompanyGuid).Select(d => d.Guid));
            CDialingPlan plan = CContext.Database.Queryable<CDialingPlan>().Single(p => p.DomainGuid == domain.Guid);
            Assert.Equal((5, "33", "0", "00"), (plan.InternalLength, plan.LocalCountryPrefix, plan.ExternalPrefix, plan.InternationalPrefix));
            Assert.Equal(3, Admin.GetDirectoriesByDomain(domain.Guid).Length);
            Assert.Empty(Admin.GetUserImportsByDomain(domain.Guid));
            // Two default groups, and the group bound to the default intercom group.
            CGroup[] groups = Admin.GetGroupsByDomain(domain.Guid);
            CIntercomGroup intercom = Admin.GetIntercomGroupsByDomain(domain.Guid).Single();
            Assert.Equal(3, groups.Length);
            Assert.Contains(groups, g => g.Guid == intercom.Guid && g.WhatType == EGuidType.INTERCOMGROUP);
        }

        [Fact]
        public void DeletingADomainRemovesItsChildren()
        {
            CDomain domain = NewDomain();
            var queue = Admin.SavePhoneQueue(new CPhoneQueue { Name = "Sales", DomainGuid = domain.Guid, Device = Device("700"), Devices = new List<CDevice>() });
            Assert.True(queue.Ok, queue.ErrorMessage);
            Assert.True(Admin.SaveBotsGroup(new CBotsGroup { DomainGuid = domain.Guid, Devices = new List<CDevice>() }).Ok);
            string directory = Admin.GetDirectoriesByDomain(domain.Guid).First().Guid;
            string contact = NewGuid(), user = NewGuid();
            CContext.Database.Save(new CContact { Guid = contact, DomainGuid = domain.Guid, DirectoryInfos = new CDirectoryInfos { DirectoryGuid = directory } });
            CContext.Database.Save(new CContact { Guid = user, DomainGuid = domain.Guid, IsUser = true });

            Assert.True(Admin.DeleteDomains(new[] { domain.Guid }).Ok);

            Assert.Empty(Admin.GetDomainsByCompany(domain.CompanyGuid));
            Assert.Empty(Admin.GetDirectoriesByDomain(domain.Guid));
            Assert.Empty(Admin.GetGroupsByDomain(domain.Guid));
            Assert.Empty(Admin.GetPhoneQueuesByDomain(domain.Guid));
            Assert.Empty(Admin.GetIntercomGroupsByDomain(domain.Guid));
            Assert.Empty(CContext.Database.Queryable<CBotsGroup>().Where(b => b.DomainGuid == domain.Guid).ToList());
            Assert.Empty(CContext.Database.Queryable<CContact>().Where(c => c.DomainGuid == domain.Guid).ToList());
            Assert.Empty(CContext.Database.Queryable<CDialingPlan>().Where(p => p.DomainGuid == domain.Guid).ToList());
        }

        [Fact]
        public void AdminUserLogsInWithTheStoredPasswordOrTheTextItIsTheHashOf()
        {
            string name = "admin-" + NewGuid();
            Assert.True(Admin.SaveAdminUser(new CAdminUser { Username = name, Password = CHelps.Md5Hash("s3cret") }).Ok);

            Assert.Equal(name, Admin.CheckAdminUser(name, "s3cret").Result.Username);
            Assert.True(Admin.CheckAdminUser(name, CHelps.Md5Hash("s3cret")).Ok);
            Assert.False(Admin.CheckAdminUser(name, "wrong").Ok);
            Assert.False(Admin.CheckAdminUser("nobody-" + NewGuid(), "s3cret").Ok);

            CAdminUser stored = CContext.Database.Queryable<CAdminUser>().Single(u => u.Username == name);
            stored.IsEnabled = false;
            CContext.Database.Save(stored);
            Assert.False(Admin.CheckAdminUser(name, "s3cret").Ok);
        }

        [Fact]
        public void PhoneQueueKeepsABoundGroupOfItsGuidAndAUniqueNameInItsDomain()
        {
            string domain = NewGuid();
            var saved = Admin.SavePhoneQueue(new CPhoneQueue { Name = "Support", DomainGuid = domain, Device = Device("701"), Devices = new List<CDevice>() });
            Assert.True(saved.Ok, saved.ErrorMessage);

            saved.Result.Name = "Helpdesk";
            Assert.True(Admin.SavePhoneQueue(saved.Result).Ok);
            CGroup bound = Admin.GetGroupsByDomain(domain).Single();
            Assert.Equal(saved.Result.Guid, bound.Guid);
            Assert.Equal("Helpdesk", bound.Name);
            Assert.Equal(EGuidType.PHONEQUEUE, bound.WhatType);

            var twin = Admin.SavePhoneQueue(new CPhoneQueue { Name = "Helpdesk", DomainGuid = domain, Device = Device("702"), Devices = new List<CDevice>() });
            Assert.False(twin.Ok);
            Assert.Single(Admin.GetPhoneQueuesByDomain(domain));

            // A group of the same guid but another kind is not the queue's.
            Assert.True(Admin.DeleteBoundGroups(new[] { saved.Result.Guid }, EGuidType.INTERCOMGROUP).Ok);
            Assert.Single(Admin.GetGroupsByDomain(domain));
            Assert.True(Admin.DeletePhoneQueues(new[] { saved.Result.Guid }).Ok);
            Assert.Empty(Admin.GetGroupsByDomain(domain));
        }

        [Fact]
        public void DeletedDevicesLeaveUsersAndGroupsAndTakeTheQueueThatHeldThem()
        {
            string domain = NewGuid(), user = NewGuid(), intercom = NewGuid(), queue = NewGuid();
            CDevice gone = Device("710"), kept = Device("711");
            CContext.Database.Save(new CContact { Guid = user, DomainGuid = domain, IsUser = true, Devices = new ObservableCollection<CDevice> { gone, kept } });
            CContext.Database.Save(new CIntercomGroup { Guid = intercom, DomainGuid = domain, Devices = new List<CDevice> { gone } });
            CContext.Database.Save(new CPhoneQueue { Guid = queue, DomainGuid = domain, Device = gone, Devices = new List<CDevice>() });

            Assert.True(((CAdminController)Admin).DeleteDevices(new[] { gone.Guid }).Ok);

            Assert.Equal(new[] { kept.Guid }, CContext.Database.Queryable<CContact>().Single(c => c.Guid == user).Devices.Select(d => d.Guid));
            Assert.Empty(CContext.Database.Queryable<CIntercomGroup>().Single(g => g.Guid == intercom).Devices);
            Assert.Empty(Admin.GetPhoneQueuesByDomain(domain));
        }

        [Fact]
        public void DeviceUseNamesEveryHolderOfTheNumberInTheDomainOnly()
        {
            string domain = NewGuid(), user = NewGuid(), intercom = NewGuid(), queue = NewGuid();
            CContext.Database.Save(new CContact { Guid = user, DomainGuid = domain, IsUser = true, UserInfos = new CUserInfos { Username = "jdoe" }, Devices = new ObservableCollection<CDevice> { Device("720") } });
            CContext.Database.Save(new CIntercomGroup { Guid = intercom, Name = "Hall", DomainGuid = domain, Devices = new List<CDevice> { Device("720") } });
            CContext.Database.Save(new CPhoneQueue { Guid = queue, Name = "Desk", DomainGuid = domain, Device = Device("721"), Devices = new List<CDevice>() });
            CContext.Database.Save(new CIntercomGroup { Guid = NewGuid(), Name = "Elsewhere", DomainGuid = NewGuid(), Devices = new List<CDevice> { Device("720") } });

            CMiniData[] uses = Admin.GetDeviceUse("720", domain);

            Assert.Equal(new[] { (EGuidType.USER, "jdoe"), (EGuidType.INTERCOMGROUP, "Hall") }, uses.Select(u => (u.Type, u.Label)));
            Assert.Equal("Desk", Admin.GetDeviceUse("721", domain).Single().Label);
            Assert.Empty(Admin.GetDeviceUse("799", domain));
        }

        [Fact]
        public void DirectorySourceIsStoredWhereTheGoogleAppsReaderLooksForIt()
        {
            string domain = NewGuid();
            var saved = Admin.SaveDirectoryWithSource(new CDirectory { DomainGuid = domain, Name = "Google" }, new byte[] { 1, 2, 3 }, ".json");
            Assert.True(saved.Ok, saved.ErrorMessage);
            string path = Path.Combine(CContext.DataPath, "_ClientSecrets", domain, "Cred_" + saved.Result.Guid.Replace("-", "") + ".json");
            try
            {
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));
                Assert.True(Admin.GetGoogleAppsFile(saved.Result.Guid, domain).Result);
                Assert.False(Admin.GetGoogleAppsFile(NewGuid(), domain).Result);
                Assert.Equal("Google", Admin.GetDirectoryByGuid(saved.Result.Guid).Name);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(path), true);
            }
        }

        [Fact]
        public void SavesWithoutTheirDomainAreRefusedAndNothingIsStored()
        {
            Assert.False(Admin.SaveDomain(new CDomain { Name = "orphan-" + NewGuid() }).Ok);
            Assert.False(Admin.SaveGroup(new CGroup { Name = "orphan" }).Ok);
            Assert.False(Admin.SaveDirectory(new CDirectory { Name = "orphan" }).Ok);
            Assert.False(Admin.SaveBotsGroup(new CBotsGroup()).Ok);
            Assert.Empty(CContext.Database.Queryable<CGroup>().Where(g => g.DomainGuid == null && g.Name == "orphan").ToList());
            Assert.Null(Admin.GetBotsGroupByApplicationShortName("no-such-app-" + NewGuid(), NewGuid()));
        }

        [Fact]
        public void UsersJoinAGroupOnceAndOnlyWhenItsApplicationsHaveLicencesForThem()
        {
            string domain = NewGuid(), a = NewGuid(), b = NewGuid();
            var group = Admin.SaveGroup(new CGroup { DomainGuid = domain, Name = "team" });
            Assert.True(group.Ok, group.ErrorMessage);

            Assert.True(Admin.AddUsersToGroup(new[] { a, a }, group.Result.Guid).Ok);
            Assert.True(Admin.AddUserToGroups(a, new[] { group.Result.Guid }).Ok);
            Assert.Equal(new[] { a }, Admin.GetUsersGuidsByGroup(group.Result.Guid));

            // The group now grants a licensed application, of which no licence is installed.
            CContext.Database.Save(new CAuthorization { GuidWho = group.Result.Guid, GuidWhoType = EGuidType.GROUP, GuidWhat = CTwsApplicationsGuids.CAL, GuidWhatType = EGuidType.APPLICATION });
            Assert.Equal(EError.Wrong_Command.ToString(), Admin.AddUsersToGroup(new[] { b }, group.Result.Guid).ErrorMessage);
            Assert.Equal(new[] { a }, Admin.GetUsersGuidsByGroup(group.Result.Guid));
            Assert.Equal(new[] { group.Result.Guid }, Admin.GetGroupsGuidsByUser(a));
        }

        [Fact]
        public void UsernamesOfAPbxLinkNameTheUsersWithAnyDeviceOnIt()
        {
            string domain = NewGuid(), link = NewGuid();
            var user = new CContact
            {
                Guid = NewGuid(), DomainGuid = domain, IsUser = true, UserInfos = new CUserInfos { Username = "u" + NewGuid() },
                Devices = new ObservableCollection<CDevice> { new CDevice { Number = "201", PbxLinkGuid = NewGuid() }, new CDevice { Number = "202", PbxLinkGuid = link } }
            };
            Assert.True(CContext.Database.Save(user).Ok);
            Assert.True(CContext.Database.Save(new CContact { Guid = NewGuid(), DomainGuid = domain, IsUser = true, UserInfos = new CUserInfos { Username = "u" + NewGuid() } }).Ok);

            CResult<string[]> usernames = Admin.GetUsernamesUsedPbxLink(link);

            Assert.True(usernames.Ok, usernames.ErrorMessage);
            Assert.Equal(new[] { user.UserInfos.Username }, usernames.Result);
        }
    }
}
