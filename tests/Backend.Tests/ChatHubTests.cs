using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using DorsaLix;
using RaldaNo;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.AspNet.SignalR.Client.Transports;
using Newtonsoft.Json.Linq;
using TWS_Context;
using TWS_Interfaces;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The chat hub (047): its UCCServices self-hosts MessagesHub, AkioHub and UCCHub (over the SignalR
    /// stand-in of stubs/SignalRServer), and the tests talk to it with the served SignalR 2 client,
    /// as the clients of 041 and 014 do, over the program's own factory (ServerStart): users and
    /// their tokens are stored in the database.
    /// </summary>
    public class ChatHubTests : IDisposable
    {
        static readonly int Port;
        static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        static ChatHubTests()
        {
            ServerStart.Init();
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            CContext.Ports[EPortsName.SignalR.ToString()] = Port;
            new TorroVia.UCCServices().OnStart(null);
        }

        readonly List<CClient> _clients = new List<CClient>();

        public void Dispose()
        {
            foreach (CClient client in _clients) client.Dispose();
        }

        static CContact NewUser(string firstname)
        {
            string guid = Guid.NewGuid().ToString();
            var user = new CContact { Guid = guid, PersonGuid = guid, DomainGuid = "dom-chat", IsUser = true, Firstname = firstname, UserInfos = new CUserInfos { Username = firstname + guid } };
            Assert.True(CContext.Database.Save(user).Ok);
            return user;
        }

        static CContact NewGroup(CContact owner, params CContact[] members)
        {
            var group = CContext.Controllers.GroupCollab.Create("dom-chat", "team", new[] { owner.Guid }, members.Select(m => m.Guid).ToArray());
            Assert.True(group.Ok, group.ErrorMessage);
            return group.Result;
        }

        /// <summary>A signed-in client of MessagesHub (its token in the tokenguid header), in its rooms.</summary>
        CClient Connect(CContact user, bool joinRooms = true)
        {
            string token = user != null ? ServerStart.StoreToken(user) : "no-such-token";
            var client = new CClient("MessagesHub", token, "ProcessMessage", "Notification", "UpdateGroup", "IsWriting");
            _clients.Add(client);
            if (joinRooms)
            {
                Assert.True(client.Hub.Invoke<CResult>("JoinRooms").Result.Ok);
            }
            return client;
        }

        [Fact]
        public void MessageSentByOneMemberReachesTheOtherMemberAndIsStored()
        {
            CContact alice = NewUser("alice"), bob = NewUser("bob");
            CContact group = NewGroup(alice, bob);
            CClient aliceClient = Connect(alice), bobClient = Connect(bob);

            aliceClient.Hub.Invoke("SendMessage", group.Guid, "hello bob", null).Wait();

            CDocument received = bobClient.Next("ProcessMessage")[0].ToObject<CDocument>();
            Assert.Equal("hello bob", received.Text);
            Assert.Equal(alice.Guid, received.OwnerGuid);
            Assert.Equal(group.Guid, received.ToGuid);
            CNotification notification = bobClient.Next("Notification")[0].ToObject<CNotification>();
            Assert.Equal("hello bob", notification.Summary);
            Assert.Equal(new[] { bob.Guid }, notification.Acls);

            CDocument stored = CContext.Database.Queryable<CDocument>().Single(d => d.Acls.Contains(group.Guid));
            Assert.Equal("hello bob", stored.Text);
            Assert.Equal(EActionType.DOCUMENT, stored.ActionType);
        }

        [Fact]
        public void MessageSentAsJsonReachesTheOtherMemberUnderTheSendersRootGuid()
        {
            CContact alice = NewUser("alice"), bob = NewUser("bob");
            CContact group = NewGroup(alice, bob);
            CClient aliceClient = Connect(alice), bobClient = Connect(bob);

            aliceClient.Hub.Invoke("SendMessage2", group.Guid, "{\"Message\":\"hello bob\",\"RootGuid\":\"local-1\"}").Wait();

            CDocument received = bobClient.Next("ProcessMessage")[0].ToObject<CDocument>();
            Assert.Equal("hello bob", received.Text);
            Assert.Equal("local-1", received.RootGuid);
            Assert.Equal(EActionType.ChatV4, CContext.Database.Queryable<CDocument>().Single(d => d.Acls.Contains(group.Guid)).ActionType);
        }

        [Fact]
        public void RemoteControlLinkIsRelayedButNeitherStoredNorNotified()
        {
            CContact alice = NewUser("alice"), bob = NewUser("bob");
            CContact group = NewGroup(alice, bob);
            CClient aliceClient = Connect(alice), bobClient = Connect(bob);
            string link = "Alice|https://pc1:9016/RemoteControl?sessionID=42";

            aliceClient.Hub.Invoke("SendMessage", group.Guid, link, null).Wait();
            aliceClient.Hub.Invoke("SendMessage", group.Guid, "after", null).Wait();

            Assert.Equal(link, bobClient.Next("ProcessMessage")[0].ToObject<CDocument>().Text);
            Assert.Equal("after", bobClient.Next("ProcessMessage")[0].ToObject<CDocument>().Text);
            // Calls reach a client in order: the first notification is the stored message's.
            Assert.Equal("after", bobClient.Next("Notification")[0].ToObject<CNotification>().Summary);
            Assert.Equal(new[] { "after" }, CContext.Database.Queryable<CDocument>().Where(d => d.Acls.Contains(group.Guid)).ToList().Select(d => d.Text));
        }

        [Fact]
        public void WritingStatusGoesToTheOtherMembersOnly()
        {
            CContact alice = NewUser("alice"), bob = NewUser("bob");
            CContact group = NewGroup(alice, bob);
            CClient aliceClient = Connect(alice), bobClient = Connect(bob);

            aliceClient.Hub.Invoke("IsWriting", group.Guid, true).Wait();
            bobClient.Hub.Invoke("IsWriting", group.Guid, false).Wait();

            IList<JToken> atBob = bobClient.Next("IsWriting");
            Assert.Equal(group.Guid, (string)atBob[0]);
            Assert.Equal(alice.Guid, atBob[1].ToObject<CContact>().Guid);
            Assert.True((bool)atBob[2]);
            IList<JToken> atAlice = aliceClient.Next("IsWriting");
            Assert.Equal(bob.Guid, atAlice[1].ToObject<CContact>().Guid);
            Assert.False((bool)atAlice[2]);
        }

        [Fact]
        public void CreatedGroupHoldsTheCreatorAndTheAddedUsersWhoAreToldOfIt()
        {
            CContact alice = NewUser("alice"), bob = NewUser("bob");
            CClient aliceClient = Connect(alice), bobClient = Connect(bob);

            CResult<CContact> created = aliceClient.Hub.Invoke<CResult<CContact>>("CreateGroup", "project", new[] { bob.Guid }).Result;

            Assert.True(created.Ok, created.ErrorMessage);
            Assert.Equal(new[] { alice.Guid }, created.Result.GroupCollab.Ownerguids);
            Assert.Equal(new[] { alice.Guid, bob.Guid }.OrderBy(g => g), created.Result.GroupCollab.Userguids.OrderBy(g => g));
            CContact told = bobClient.Next("UpdateGroup")[0].ToObject<CContact>();
            Assert.Equal(created.Result.Guid, told.Guid);
            Assert.Equal("project", told.Firstname);
        }

        [Fact]
        public void DuoStartedByAMessageIsNamedForEachMemberAfterTheOtherOne()
        {
            CContact alice = NewUser("alice"), bob = NewUser("bob");
            CClient aliceClient = Connect(alice), bobClient = Connect(bob);

            aliceClient.Hub.Invoke("SendMessage", bob.Guid, "hello bob", null).Wait();

            Assert.Equal("alice", bobClient.Next("UpdateGroup")[0].ToObject<CContact>().Firstname);
            Assert.Equal("bob", aliceClient.Next("UpdateGroup")[0].ToObject<CContact>().Firstname);
        }

        [Fact]
        public void CallsOfAClientWithoutAValidTokenFailWithUserNotFound()
        {
            CClient stranger = Connect(null, false);

            CResult joined = stranger.Hub.Invoke<CResult>("JoinRoom", "any-group").Result;

            Assert.False(joined.Ok);
            Assert.Equal("User not found", joined.ErrorMessage);
            Assert.Equal(-1, stranger.Hub.Invoke<int>("DeleteGroup", "any-group").Result);
        }

        [Fact]
        public void AgentStatesCountReadyAgentsAndDropAgentsThatLeave()
        {
            var first = new CClient("AkioHub", null, "onAgentStates");
            var second = new CClient("AkioHub", null, "onAgentStates");
            _clients.Add(first);
            _clients.Add(second);
            string s1 = Guid.NewGuid().ToString(), s2 = Guid.NewGuid().ToString();
            Func<CClient, string> states = c => string.Join("/", c.Next("onAgentStates").Select(a => (int)a));

            first.Hub.Invoke("onAgentMessage", "{\"messageType\":\"LoginResult\",\"sessionUuid\":\"" + s1 + "\",\"stateIdSelected\":3}").Wait();
            Assert.Equal("1/0", states(second));
            second.Hub.Invoke("onAgentMessage", "{\"messageType\":\"StateChangeResult\",\"sessionUuid\":\"" + s2 + "\",\"stateId\":2}").Wait();
            Assert.Equal("1/1", states(second));
            first.Hub.Invoke("onAgentMessage", "{\"messageType\":\"IncomingChatInteractionDTO\",\"sessionUuid\":\"" + s1 + "\"}").Wait();
            Assert.Equal("0/2", states(second));
            first.Connection.Stop();
            Assert.Equal("0/1", states(second));
            second.Hub.Invoke("onAgentMessage", "{\"messageType\":\"LogoutResult\",\"sessionUuid\":\"" + s2 + "\"}").Wait();
            Assert.Equal("0/0", states(second));
        }

        [Fact]
        public void InvitationReachesTheConnectionOfTheInvitedPerson()
        {
            var from = new CClient("UCCHub", null, "OnInvite");
            var to = new CClient("UCCHub", null, "OnInvite");
            _clients.Add(from);
            _clients.Add(to);
            from.Hub.Invoke("SetUserGuid", "p-from").Wait();
            to.Hub.Invoke("SetUserGuid", "p-to").Wait();

            from.Hub.Invoke("InviteParticipant", "p-from", "p-to").Wait();

            Assert.Equal(new[] { "p-from", "p-to" }, to.Next("OnInvite").Select(a => (string)a));
        }

        /// <summary>A SignalR client of one hub, keeping the calls it gets by method name.</summary>
        class CClient : IDisposable
        {
            readonly ConcurrentDictionary<string, BlockingCollection<IList<JToken>>> _received = new ConcurrentDictionary<string, BlockingCollection<IList<JToken>>>();
            public readonly HubConnection Connection = new HubConnection("http://127.0.0.1:" + Port + "/signalr");
            public readonly IHubProxy Hub;

            public CClient(string hubName, string token, params string[] methods)
            {
                if (token != null) Connection.Headers.Add("tokenguid", token);
                Hub = Connection.CreateHubProxy(hubName);
                foreach (string method in methods)
                {
                    var queue = _received.GetOrAdd(method, m => new BlockingCollection<IList<JToken>>());
                    Hub.Subscribe(method).Received += args => queue.Add(args);
                }
                Connection.Start(new LongPollingTransport()).Wait();
            }

            public IList<JToken> Next(string method)
            {
                IList<JToken> args;
                Assert.True(_received[method].TryTake(out args, Wait), method + " not received");
                return args;
            }

            public void Dispose()
            {
                Connection.Dispose();
            }
        }
    }
}
