using FerretBrowser.entity;
using FerretBrowser.LxModals;
using FerretBrowser.SyncData;
using HelperUser;
using System;
using System.Linq;
using System.Threading;
using Xunit;

namespace FerretBrowser.Tests
{
    /// <summary>
    /// Bookmark and history sync against the stand-in server (stubs/SyncServer).
    /// </summary>
    public class SyncTests
    {
        public SyncTests() { TestDb.Init(); }

        static bool Uploaded(long[] ids)
        {
            using (var ctx = new LxDbContext())
                return ctx.Bookmark.Count(b => ids.Contains(b.ID) && b.isUpload) == ids.Length;
        }

        [Fact]
        public void Bookmarks_SentLostAndFetchedBack()
        {
            Common.GlobalConfig.AppUser = new ApplicationUser { Id = "user-" + Guid.NewGuid().ToString("N"), UserName = "13800000000" };
            Common.GlobalConfig.IsLogin = true;
            var bm = (entity.Bookmark)entity.Bookmark.getInstanceSingle();
            var ids = Enumerable.Range(0, 12).Select(i => bm.Add(new BookmarkEntity { Title = "sync " + i, NetAddr = "https://sync.example/" + i })).ToArray();

            BookmarkSync.SendBookmark();
            TestDb.WaitFor(() => Uploaded(ids));
            Assert.True(Uploaded(ids));

            bm.Delete(ids);
            Assert.False(bm.IsExist("https://sync.example/11"));
            BookmarkSync.FetchBookmark();
            TestDb.WaitFor(() => bm.IsExist("https://sync.example/11"));
            Assert.All(Enumerable.Range(0, 12), i => Assert.True(bm.IsExist("https://sync.example/" + i)));

            bm.Delete(bm.GetId("https://sync.example/0"));
            Thread.Sleep(500);
            bm.Delete(Enumerable.Range(1, 11).Select(i => bm.GetId("https://sync.example/" + i)).ToArray());
            BookmarkSync.FetchBookmark();
            TestDb.WaitFor(() => bm.IsExist("https://sync.example/1"));
            Assert.False(bm.IsExist("https://sync.example/0"));
        }

        [Fact]
        public void History_EachBatchSentOnce()
        {
            using (var ctx = new LxDbContext())
                BaseOrm.Update("History", ctx.History.Select(h => h.ID).ToArray(), "isUpload", 1);
            int calls = 0;
            HistorySync.SendHistory(() => Interlocked.Increment(ref calls));
            Assert.Equal(1, calls); // nothing pending

            var h = (entity.History)entity.History.getInstanceSingle();
            var ids = Enumerable.Range(0, 10).Select(i => h.Add(new HistoryEntity { Title = "visit " + i, NetAddr = "https://visit.example/" + i, CreateTime = DateTime.Now, Guid = Guid.NewGuid().ToString("N") })).ToArray();
            calls = 0;
            HistorySync.SendHistory(() => Interlocked.Increment(ref calls));
            TestDb.WaitFor(() => calls > 0);
            Thread.Sleep(1000);
            Assert.Equal(1, calls);
            using (var ctx = new LxDbContext())
                Assert.Equal(10, ctx.History.Count(x => ids.Contains(x.ID) && x.isUpload));
        }
    }
}
