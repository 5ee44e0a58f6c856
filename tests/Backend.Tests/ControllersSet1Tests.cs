using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DorsaLix;
using RaldaNo;
using TWS_ActionsController;
using TWS_Context;
using TWS_Controller_Authorizations;
using TWS_NotificationsController;
using TWS_ParametersController;
using TWS_UpdateController;
using TWS_UserController;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The Parameters, Authorizations, Update, User, Notifications and Actions controllers
    /// (TWS_Controllers) over the real CDatabaseMongo and the MongoDB stand-in, with the other
    /// controllers CContext.Controllers builds from the program's own factory (ServerStart): the
    /// security controller has no licence installed. Each test works on its own fresh guids.
    /// </summary>
    public class ControllersSet1Tests
    {
        static ControllersSet1Tests()
        {
            ServerStart.Init();
        }

        static string NewGuid() => Guid.NewGuid().ToString();

        /// <summary>A user of a new domain, member of a new group.</summary>
        static (string user, string group, string domain) NewUserInGroupAndDomain()
        {
            string user = NewGuid(), group = NewGuid(), domain = NewGuid();
            Assert.True(CContext.Database.Save(new CContact { Guid = user, DomainGuid = domain, IsUser = true, UserInfos = new CUserInfos() }).Ok);
            Assert.True(CContext.Database.Save(new CGroup { Guid = group, DomainGuid = domain, Name = "g", UsersGuids = new List<string> { user } }).Ok);
            return (user, group, domain);
        }

        [Fact]
        public void ParameterSetForTheInstallReadsBackConvertedOrAsTheDefault()
        {
            var parameters = new CParametersController();
            string name = "P_" + NewGuid();

            Assert.Equal(42, parameters.GetValue<int>(name, 42));
            parameters.SetValueForInstall<int>(name, 7);
            Assert.Equal(7, parameters.GetValue<int>(name, 42));
            Assert.Equal("7", parameters.GetValue(name, "x"));
            Assert.Equal("7", parameters.GetDefaultValue(name));

            parameters.SetValueForInstall(name, "not a number");
            Assert.Equal(42, parameters.GetValue<int>(name, 42, null, null, false));
            parameters.SetValueForInstall(name, "1");
            Assert.True(parameters.GetValue<bool>(name, false));
            parameters.SetValueForInstall(name, "TELVIREX");
            Assert.Equal(ETwsVariant.TELVIREX, parameters.GetValue<ETwsVariant>(name, default(ETwsVariant)));
        }

        [Fact]
        public void UserValueComesFromTheNarrowestLevelThatHasOne()
        {
            var parameters = new CParametersController();
            var (user, group, domain) = NewUserInGroupAndDomain();
            string name = "P_" + NewGuid();

            parameters.SetValueForInstall(name, "install");
            Assert.Equal("install", parameters.GetValue(name, "d", user));
            parameters.SetValueForDomain(name, domain, "domain");
            Assert.Equal("domain", parameters.GetValue(name, "d", user));
            parameters.SetValueForParametersGroup(group, new CMiniParameter { Name = name, Value = "group" });
            Assert.Equal("group", parameters.GetValue(name, "d", user));
            parameters.SetValueForUser<bool>(name, user, true);
            Assert.True(parameters.GetValue<bool>(name, false, user));

            // Another user of no group and no domain still gets the install value.
            Assert.Equal("install", parameters.GetValue(name, "d", NewGuid()));
            Assert.Equal("domain", parameters.GetParameterValueByDomain(domain, "", name, "d"));
            Assert.Equal("install", parameters.GetParameterValueByDomain(NewGuid(), "", name, "d"));
            Assert.Equal("d", parameters.GetParameterValueByDomain(domain, CTwsApplicationsGuids.RUL, name, "d"));

            var targeted = parameters.GetTargetedParametersByParameter(parameters.GetAll().Single(p => p.Name == name).Guid, domain);
            Assert.Equal(new[] { (int)EGuidType.USER, (int)EGuidType.DOMAIN, (int)EGuidType.PARAMETERGROUP }, targeted.Select(t => (int)t.GuidWhoType).OrderBy(t => t).ToArray());
        }

        [Fact]
        public void AuthorizationGrantedToAGroupReachesItsMembers()
        {
            var authorizations = new CAuthorizationsController();
            var (user, group, domain) = NewUserInGroupAndDomain();
            string directory = NewGuid(), other = NewGuid();

            Assert.Empty(authorizations.GetAuthorizedSomethingsGuidsByUser(user, EGuidType.DIRECTORY));
            var added = authorizations.AddAuthorizations(new[]
            {
                new CAuthorization { GuidWho = group, GuidWhoType = EGuidType.GROUP, GuidWhat = directory, GuidWhatType = EGuidType.DIRECTORY, GuidWhoDomainGuid = domain },
                new CAuthorization { GuidWho = domain, GuidWhoType = EGuidType.DOMAIN, GuidWhat = other, GuidWhatType = EGuidType.DIRECTORY },
            });
            Assert.True(added.Ok);

            Assert.Equal(new[] { directory, other }.OrderBy(g => g), authorizations.GetAuthorizedSomethingsGuidsByUser(user, EGuidType.DIRECTORY).OrderBy(g => g));
            Assert.Empty(authorizations.GetAuthorizedSomethingsGuidsByUser(user, EGuidType.PHONEQUEUE));
            Assert.Equal(new[] { user }, authorizations.GetAuthorizedUsersGuidsBySomething(directory, EGuidType.DIRECTORY));
            Assert.Equal(new[] { user }, authorizations.GetAuthorizedUsersGuidsBySomething(other, EGuidType.DIRECTORY));
            Assert.Equal(new[] { group }, authorizations.GetAuthorizedMiniDataBySomething(EGuidType.DIRECTORY, directory, new[] { EGuidType.GROUP }, domain).Select(m => m.Guid));

            Assert.True(authorizations.RemoveAuthorizations(new[] { group }, directory, EGuidType.DIRECTORY).Ok);
            Assert.Equal(new[] { other }, authorizations.GetAuthorizedSomethingsGuidsByUser(user, EGuidType.DIRECTORY));
        }

        [Fact]
        public void AuthorizationThatExistsAlreadyRefusesTheWholeBatch()
        {
            var authorizations = new CAuthorizationsController();
            string user = NewGuid(), first = NewGuid(), second = NewGuid();
            var grant = new CAuthorization { GuidWho = user, GuidWhoType = EGuidType.USER, GuidWhat = first, GuidWhatType = EGuidType.PHONEQUEUE };
            Assert.True(authorizations.AddAuthorizations(new[] { grant }).Ok);

            var again = authorizations.AddAuthorizations(new[]
            {
                new CAuthorization { GuidWho = user, GuidWhoType = EGuidType.USER, GuidWhat = second, GuidWhatType = EGuidType.PHONEQUEUE },
                new CAuthorization { GuidWho = user, GuidWhoType = EGuidType.USER, GuidWhat = first, GuidWhatType = EGuidType.PHONEQUEUE },
            });
            Assert.False(again.Ok);
            Assert.Equal(new[] { first }, authorizations.GetAuthorizedSomethingsGuidsByUser(user, EGuidType.PHONEQUEUE, false));

            Assert.True(authorizations.DeleteAuthorizations(new[] { grant.Guid }).Ok);
            Assert.Empty(authorizations.GetAuthorizedSomethingsGuidsByUser(user, EGuidType.PHONEQUEUE));
        }

        [Fact]
        public void ApplicationWithoutFreeLicencesIsNotGrantedNorHeld()
        {
            var authorizations = CContext.Controllers.Authorizations;
            string user = NewUserInGroupAndDomain().user, other = NewGuid();
            var grant = new CAuthorization { GuidWho = user, GuidWhoType = EGuidType.USER, GuidWhat = CTwsApplicationsGuids.REC, GuidWhatType = EGuidType.APPLICATION };

            var refused = authorizations.AddAuthorizations(new[] { grant });
            Assert.Equal(EError.licenceLimitOverflow.ToString(), refused.ErrorMessage);
            Assert.Empty(authorizations.GetAuthorizedUsersGuidsBySomething(CTwsApplicationsGuids.REC, EGuidType.APPLICATION, false));

            Assert.True(authorizations.AddAuthorizations(new[]
            {
                grant,
                new CAuthorization { GuidWho = user, GuidWhoType = EGuidType.USER, GuidWhat = CTwsApplicationsGuids.CAS, GuidWhatType = EGuidType.APPLICATION },
            }, true).Ok);
            // An application that needs no licence is held; a licensed one is not, even when stored.
            Assert.True(authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.CAS, user));
            Assert.False(authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.REC, user));
            Assert.False(authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.CAS, other));
        }

        [Fact]
        public void SignalledUpdateReachesItsSubscribersAndIsLogged()
        {
            var update = new CUpdateController();
            var heard = new List<string>();
            update.Subscribe(EUpdateWhat.DialingPlan, heard.Add);
            string first = NewGuid(), second = NewGuid(), silent = NewGuid();

            update.SignalUpdate(EUpdateWhat.DialingPlan, new[] { first, second });
            update.SignalUpdate(EUpdateWhat.DialingPlanDelete, NewGuid());
            update.SignalUpdate(EUpdateWhat.DialingPlan, silent, false);
            update.SignalUpdate(EUpdateWhat.DialingPlan);

            Assert.Equal(new[] { first, second, null }, heard);
            Assert.Equal(EUpdateWhat.DialingPlan.ToString(), CContext.Database.Queryable<CUpdate>().Single(u => u.Parameter == silent).What);
        }

        [Fact]
        public void UpdateSignalledInAnotherProcessComesThroughTheLogOnce()
        {
            // Two controllers over one database stand for two processes.
            var there = new CUpdateController();
            var here = new CUpdateController();
            var heardThere = new List<string>();
            string guid = NewGuid();
            using (var heardHere = new ManualResetEventSlim())
            {
                there.Subscribe(EUpdateWhat.DirectoryModify, g => { lock (heardThere) heardThere.Add(g); });
                here.Subscribe(EUpdateWhat.DirectoryModify, g => { if (g == guid) heardHere.Set(); });
                there.SignalUpdate(EUpdateWhat.DirectoryModify, guid);

                Assert.True(heardHere.Wait(TimeSpan.FromSeconds(15)));
            }
            // Their polling timers live as long as they do.
            GC.KeepAlive(here);
            GC.KeepAlive(there);
            Thread.Sleep(500);
            lock (heardThere) Assert.Equal(new[] { guid }, heardThere.Where(g => g == guid));
        }

        [Fact]
        public void MailGoesThroughTheUsersSmtpServer()
        {
            string user = NewGuid();
            using (var smtp = new OneMailSmtpServer())
            {
                CContext.Controllers.Parameters.SetValueForUser("SmtpServer", user, "127.0.0.1:" + smtp.Port);
                var sent = CContext.Controllers.Actions.SendEmail(user, "me@example.org", "Me", "you@example.org", "You", "Hello", "See you at noon");

                Assert.Equal(EError.ok, sent);
                Assert.True(smtp.Mail.Wait(TimeSpan.FromSeconds(10)));
                Assert.Contains("Subject: Hello", smtp.Mail.Result);
                Assert.Contains("See you at noon", smtp.Mail.Result);
            }
            Assert.Equal(EError.sendEmailException, CContext.Controllers.Actions.SendEmail(NewGuid(), "me@example.org", "Me", "you@example.org", "You", "Hello", "text"));
        }

        [Fact]
        public void NoAnswerMailNeedsAUserWithAMailAddress()
        {
            var actions = new CActionsController();
            string user = NewGuid();
            Assert.Equal(EError.contactNotFound, actions.SendEmailForNoAnswerCall(user, NewGuid(), "Bob", "0601", DateTime.Now));
            CContext.Database.Save(new CContact { Guid = user, IsUser = true, UserInfos = new CUserInfos() });
            Assert.Equal(EError.sendEmailException, actions.SendEmailForNoAnswerCall(user, NewGuid(), "Bob", "0601", DateTime.Now));
        }

        [Fact]
        public void ProfileOfTheTokensUserGathersHisApplicationsProfilesAndParameters()
        {
            string user = NewGuid(), name = "P_" + NewGuid();
            var contact = new CContact { Guid = user, IsUser = true, UserInfos = new CUserInfos { Username = "u", Password = "crypted" } };
            CContext.Database.Save(contact);
            string token = ServerStart.StoreToken(contact);
            CContext.Controllers.Authorizations.AddAuthorizations(new[] { new CAuthorization { GuidWho = user, GuidWhoType = EGuidType.USER, GuidWhat = CTwsApplicationsGuids.CAS, GuidWhatType = EGuidType.APPLICATION } });
            CContext.Database.Save(new CParameter { Name = name, DefaultValue = "install", Level = 3 });
            CContext.Controllers.Parameters.SetValueForUser(name, user, "mine");
            var users = new CUserController();
            users.CreateDefaultProfile(user);

            var profile = users.GetProfile(token);
            Assert.Equal(user, profile.User.Guid);
            Assert.Equal("", profile.User.UserInfos.Password);
            Assert.Equal(new[] { CTwsApplicationsGuids.CAS }, profile.AuthorizedApplications);
            Assert.Single(profile.Profiles);
            var parameter = profile.Parameters.Single(p => p.Name == name);
            Assert.Equal("mine", parameter.Value);
            Assert.True(parameter.IsEditable);
            Assert.Throws<CTwsException>(() => users.GetProfile(NewGuid()));
        }

        [Fact]
        public void ActiveProfileHoldsTheRulesAndTheOutNumber()
        {
            var users = new CUserController();
            string user = NewGuid(), rule = NewGuid();
            var contact = new CContact { Guid = user, IsUser = true, UserInfos = new CUserInfos() };
            contact.Devices.Add(new CDevice { Number = "1234" });
            CContext.Database.Save(contact);

            Assert.Null(users.GetActiveProfile(user));
            var byDefault = users.CreateDefaultProfile(user);
            Assert.Equal(byDefault.Guid, users.GetActiveProfile(user).Guid);
            Assert.Equal("1234", users.GetActualOutNumber(user));

            var away = users.SaveProfile(user, new CProfile { Name = "away", OutNumber = "0600" }).Result;
            Assert.True(users.SetActiveProfile(user, away.Guid).Ok);
            Assert.Equal("0600", users.GetActualOutNumber(user));
            Assert.Equal(EError.ok, users.AddRuleToProfile(user, "", rule));
            Assert.Equal(new[] { rule }, users.GetActiveProfile(user).RulesGuids);
            Assert.Empty(users.GetDefaultProfile(user).RulesGuids);

            Assert.Equal(EError.ok, users.RemoveRulesFromAllProfile(user, new[] { rule }));
            Assert.Empty(users.GetActiveProfile(user).RulesGuids);
        }

        [Fact]
        public void ProfileOfAnotherUserOrTheDefaultOneIsNotTouched()
        {
            var users = new CUserController();
            string owner = NewGuid(), intruder = NewGuid();
            CContext.Database.Save(new CContact { Guid = owner, IsUser = true, UserInfos = new CUserInfos() });
            var byDefault = users.CreateDefaultProfile(owner);
            var away = users.SaveProfile(owner, new CProfile { Name = "away" }).Result;

            Assert.False(users.SaveProfile(intruder, new CProfile { Guid = away.Guid, Name = "mine" }).Ok);
            Assert.False(users.SetActiveProfile(intruder, away.Guid).Ok);
            Assert.Equal(EError.GuidNotFound, users.AddRuleToProfile(intruder, away.Guid, NewGuid()));
            Assert.False(users.DeleteProfile(owner, byDefault.Guid).Ok);
            Assert.True(users.DeleteProfile(owner, away.Guid).Ok);
            Assert.Equal(new[] { byDefault.Guid }, users.GetProfiles(owner).Select(p => p.Guid));
        }

        [Fact]
        public void NotificationStaysUntilEveryRecipientAcknowledgesIt()
        {
            var notifications = new CNotificationsController();
            string owner = NewGuid(), to = NewGuid();
            var notification = new CNotification { NotifGuid = NewGuid(), OwnerGuid = owner, ToGuid = to, ActionType = EActionType.VoiceCall, Summary = "1" };

            Assert.True(notifications.SendNotification(notification, true).Ok);
            Assert.Single(notifications.GetNotificationViews(owner));
            Assert.Single(notifications.GetNotificationViews(to));

            Assert.True(notifications.AcknowledgeNotifications(to, new[] { notification.NotifGuid }).Ok);
            Assert.Empty(notifications.GetNotificationViews(to));
            Assert.Single(notifications.GetNotificationViews(owner));

            notifications.AcknowledgeNotifications(owner, new[] { notification.NotifGuid });
            Assert.Empty(notifications.GetNotifications(owner));
        }

        /// <summary>An SMTP server on this machine for one mail, keeping the mail it gets.</summary>
        class OneMailSmtpServer : IDisposable
        {
            readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            public readonly System.Threading.Tasks.Task<string> Mail;
            public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

            public OneMailSmtpServer()
            {
                _listener.Start();
                Mail = System.Threading.Tasks.Task.Run(() =>
                {
                    using (var client = _listener.AcceptTcpClient())
                    using (var stream = client.GetStream())
                    {
                        var reader = new StreamReader(stream);
                        var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" };
                        var mail = new System.Text.StringBuilder();
                        writer.WriteLine("220 localhost");
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
                            {
                                writer.WriteLine("354 go on");
                                while ((line = reader.ReadLine()) != null && line != ".") mail.AppendLine(line);
                                writer.WriteLine("250 queued");
                            }
                            else if (line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase))
                            {
                                writer.WriteLine("221 bye");
                                break;
                            }
                            else writer.WriteLine("250 ok");
                        }
                        return mail.ToString();
                    }
                });
            }

            public void Dispose() => _listener.Stop();
        }
    }
}
