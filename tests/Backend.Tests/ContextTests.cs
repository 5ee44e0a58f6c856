using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using DorsaLix;
using RaldaNo;
using TWS_Context;
using TWS_Context.Tasks;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The CContext rules server jobs rest on: caches load through the database and drop an entry
    /// on its update notice, CSmartMultiTasks runs every item. CContext is the one ServerStart
    /// sets up: the program's own factory over the real CDatabaseMongo and the MongoDB stand-in.
    /// </summary>
    public class ContextTests
    {
        static ContextTests()
        {
            ServerStart.Init();
        }

        [Fact]
        public void CacheLoadsThroughTheDatabaseAndDropsAnEntryOnItsUpdateNotice()
        {
            string guid = Guid.NewGuid().ToString();
            var directory = new CDirectory { Guid = guid, Name = "first" };
            CContext.Database.Save(directory);
            var cache = new CDirectoryCache();

            Assert.Equal("first", cache.Get(guid).Name);
            Assert.Null(cache.Get(Guid.NewGuid().ToString()));

            directory.Name = "second";
            CContext.Database.Save(directory);
            Assert.Equal("first", cache.Get(guid).Name);

            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DirectoryModify, guid);
            Assert.Equal("second", cache.Get(guid).Name);
        }

        [Fact]
        public void CompanyOfADomainIsReadAgainOnTheCompanysUpdateNotice()
        {
            var company = new CCompany { Guid = Guid.NewGuid().ToString(), Name = "first" };
            var domain = new CDomain { Guid = Guid.NewGuid().ToString(), Name = "domain", CompanyGuid = company.Guid };
            CContext.Database.Save(company);
            CContext.Database.Save(domain);
            var cache = new CCompanyDomainCache();
            Assert.Equal("first", cache.Get(domain.Guid).Name);

            company.Name = "second";
            CContext.Database.Save(company);
            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.CompanyModify, company.Guid);
            Assert.Equal("second", cache.Get(domain.Guid).Name);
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

        [Fact]
        public void SmartMultiTasksRunsAnItemQueuedJustAsTheWorkersFinish()
        {
            // One worker, so no other worker can take the item.
            CContext.Controllers.Parameters.SetValueForInstall("Adhoc_SmartTask_Options", "Mono");
            var tasks = new CSmartMultiTasks<int>("test");
            CContext.Controllers.Parameters.SetValueForInstall("Adhoc_SmartTask_Options", "Auto");
            using (var done = new SemaphoreSlim(0))
            {
                // Each item is queued as soon as the one before it has run.
                for (int i = 0; i < 50000; i++)
                {
                    tasks.Enqueue(i, item => done.Release());
                    Assert.True(done.Wait(TimeSpan.FromSeconds(2)), "item " + i + " was not run");
                }
            }
        }
    }
}
