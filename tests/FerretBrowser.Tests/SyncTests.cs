using FerretBrowser.entity;
using FerretBrowser.LxModals;
using FerretBrowser.SyncData;
using System;
using System.Linq;
using System.Threading;
using Xunit;

namespace FerretBrowser.Tests
{
    /// <summary>
    /// History sync against the stand-in server (stubs/SyncServer); bookmark sync goes through the
    /// window in AppJobsTests.
    /// </summary>
    public class SyncTests
    {
        public SyncTests() { TestDb.Init(); }

        [Fact]
        public void History_EachBatchSentOnce()
        {
            // Marks every existing row uploaded first, so the first send has nothing pending and
            // the later count sees only the ten rows added here.
            using (var ctx = new LxDbContext())
                BaseOrm.Update("History", ctx.History.Select(h => h.ID).ToArray(), "isUpload", 1);
            int calls = 0;
            HistorySync.SendHistory(() => Interlocked.Increment(ref calls));
            Assert.Equal(1, calls); // nothing pending

            var h = (entity.History)entity.History.getInstanceSingle();
            var ids = Enumerable.Range(0, 10).Select(i => h.Add(new HistoryEntity { Title = "visit " + i, NetAddr = "https://visit.example/" + i, CreateTime = DateTime.Now, Guid = Guid.NewGuid().ToString("N") })).ToArray();
            calls = 0;
            HistorySync.SendHistory(() => Interlocked.Increment(ref calls));
            // WaitFor returns at the first callback. The extra second gives a repeated batch time
            // to call back again before calls is checked.
            TestDb.WaitFor(() => calls > 0);
            Thread.Sleep(1000);
            Assert.Equal(1, calls);
            using (var ctx = new LxDbContext())
                Assert.Equal(10, ctx.History.Count(x => ids.Contains(x.ID) && x.isUpload));
        }
    }
}
