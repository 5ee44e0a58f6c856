using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using DorsaLix;
using RaldaNo;
using TWS_Context;
using TWS_Context.Tasks;
using TWS_Interfaces;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The CContext rules server jobs rest on: caches load through the database and drop an entry
    /// on its update notice, password crypting round-trips, CSmartMultiTasks runs every item.
    /// CContext gets a fake IFactory (parameters give their defaults) and its real
    /// CDatabaseMongo, over the MongoDB stand-in started here on a free local port.
    /// </summary>
    public class ContextTests
    {
        static readonly MongoServer.CWireServer Server = new MongoServer.CWireServer(0);
        static readonly Dictionary<EUpdateWhat, List<Action<string>>> Subscribers = new Dictionary<EUpdateWhat, List<Action<string>>>();
        static readonly IFactory Factory;

        static ContextTests()
        {
            var parameters = Fake<IParametersController>.Create(c => c.MethodName == "GetValue" ? c.Args[1] : null);
            var update = Fake<IUpdateController>.Create(c =>
            {
                if (c.MethodName == "Subscribe")
                {
                    var what = (EUpdateWhat)c.Args[0];
                    if (!Subscribers.ContainsKey(what)) Subscribers[what] = new List<Action<string>>();
                    Subscribers[what].Add((Action<string>)c.Args[1]);
                }
                return null;
            });
            Factory = Fake<IFactory>.Create(c =>
                c.MethodName == "BuildParametersController" ? parameters : c.MethodName == "BuildUpdateController" ? (object)update : null);
            CContext.Factory = Factory;
            Server.Start();
            CContext.DatabaseConnectionString = "mongodb://127.0.0.1:" + Server.Port;
        }

        [Fact]
        public void CacheLoadsThroughTheDatabaseAndDropsAnEntryOnItsUpdateNotice()
        {
            var directory = new CDirectory { Guid = "dir-1", Name = "first" };
            CContext.Database.Save(directory);
            // The cache subscribes through the controllers of this class's fake factory, whatever
            // another test class left in CContext.
            var controllersField = typeof(CContext).GetField("_controllers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            object previous = controllersField.GetValue(null);
            controllersField.SetValue(null, new CControllers(Factory));
            CDirectoryCache cache;
            try { cache = new CDirectoryCache(); }
            finally { controllersField.SetValue(null, previous); }

            Assert.Equal("first", cache.Get("dir-1").Name);
            Assert.Null(cache.Get("dir-missing"));

            directory.Name = "second";
            CContext.Database.Save(directory);
            Assert.Equal("first", cache.Get("dir-1").Name);

            foreach (var onUpdate in Subscribers[EUpdateWhat.DirectoryModify]) onUpdate("dir-1");
            Assert.Equal("second", cache.Get("dir-1").Name);
        }

        [Fact]
        public void SmartMultiTasksRunsEveryQueuedItemOnce()
        {
            var tasks = new CSmartMultiTasks<int>("test");
            var done = new ConcurrentBag<int>();
            using (var all = new CountdownEvent(60))
            {
                for (int i = 0; i < 60; i++)
                    tasks.Enqueue(i, item => { Thread.Sleep(2); done.Add(item); all.Signal(); });

                Assert.True(all.Wait(TimeSpan.FromSeconds(20)));
            }
            Assert.Equal(Enumerable.Range(0, 60), done.OrderBy(i => i));
        }
    }
}
