/*
 * Checks history and bookmark sync end to end. The constructor starts the shared test environment
 * through TestDb. The bookmark tests point both data API addresses at a throwaway local
 * HttpListener and restore them in a finally block. Each test waits with TestDb.WaitFor and then
 * sleeps briefly, so a late extra call or write would still show up before the assertions run.
 */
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
    /// History sync against the stand-in server (stubs/SyncServer), and a bookmark a server refuses; the
    /// rest of bookmark sync goes through the window in AppJobsTests.
    /// </summary>
    public class SyncTests
    {
        /// <summary>
        /// Init is empty, but calling it runs TestDb's static constructor before any test body,
        /// which rebuilds the data folder and databases and starts the sync server.
        /// </summary>
        public SyncTests() { TestDb.Init(); }

        [Fact]
        public void History_EachBatchSentOnce()
        {
            // Marks every existing history row as uploaded, so rows from earlier tests are not
            // pending.
            using (var ctx = new LxDbContext())
                BaseOrm.Update("History", ctx.History.Select(h => h.ID).ToArray(), "isUpload", 1);
            int calls = 0;
            // The callback counts completions with Interlocked because it may run on another
            // thread; with nothing pending it must have run before SendHistory returns, since the
            // next assertion does not wait.
            HistorySync.SendHistory(() => Interlocked.Increment(ref calls));
            Assert.Equal(1, calls); // nothing pending

            var h = (entity.History)entity.History.getInstanceSingle();
            // Ten rows with distinct addresses and Guids; Add returns each new row's ID, which is
            // kept for the final check.
            var ids = Enumerable.Range(0, 10).Select(i => h.Add(new HistoryEntity { Title = "visit " + i, NetAddr = "https://visit.example/" + i, CreateTime = DateTime.Now, Guid = Guid.NewGuid().ToString("N") })).ToArray();
            calls = 0;
            HistorySync.SendHistory(() => Interlocked.Increment(ref calls));
            TestDb.WaitFor(() => calls > 0);
            // WaitFor polls every 100 ms for up to about 20 s; the extra second lets a duplicate
            // callback arrive before exactly one call is asserted.
            Thread.Sleep(1000);
            Assert.Equal(1, calls);
            // All ten IDs flagged isUpload after a single callback means they went out together.
            using (var ctx = new LxDbContext())
                Assert.Equal(10, ctx.History.Count(x => ids.Contains(x.ID) && x.isUpload));
        }

        /// <summary>A bookmark the server refuses stays pending, to be sent again.</summary>
        [Fact]
        public void Bookmark_RefusedStaysPending()
        {
            var config = Common.GlobalConfig.RemoteConfig;
            string api = config.DataApiUrl, api2 = config.DataApiUrl2;
            int asked = 0;
            // Both the primary and the secondary address answer 500, so neither address can accept
            // the bookmark.
            config.DataApiUrl = config.DataApiUrl2 = TestDb.Serve(c => { Interlocked.Increment(ref asked); c.Response.StatusCode = 500; });
            try
            {
                long id = ((entity.Bookmark)entity.Bookmark.getInstanceSingle()).Add(new BookmarkEntity { Title = "refused", NetAddr = "https://refused.example/" });
                BookmarkSync.SendBookmark();
                TestDb.WaitFor(() => asked > 0);
                Thread.Sleep(500);
                // Reads the main database (miniDb false) with id bound to @p0; isUpload still 0
                // means the row stays queued.
                Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar("select isUpload from Bookmark where ID = @p0", false, id)));
            }
            finally
            {
                // RemoteConfig is shared global state, so it is restored even when an assertion
                // fails.
                config.DataApiUrl = api;
                config.DataApiUrl2 = api2;
            }
        }

        /// <summary>A fetch answer that is not the server's data changes no bookmark, and its error stays in the fetch.</summary>
        [Fact]
        public void Bookmark_FetchMalformedAnswerIsDropped()
        {
            // Fetches as a logged-in user whose id is new on each run.
            Common.GlobalConfig.AppUser = new HelperUser.ApplicationUser { Id = "fetch-" + Guid.NewGuid().ToString("N"), UserName = "13600000001" };
            Common.GlobalConfig.IsLogin = true;
            var config = Common.GlobalConfig.RemoteConfig;
            string api = config.DataApiUrl, api2 = config.DataApiUrl2;
            int asked = 0;
            // Answers with status 200 and a body that is not JSON.
            config.DataApiUrl = config.DataApiUrl2 = TestDb.Serve(c => { Interlocked.Increment(ref asked); var b = System.Text.Encoding.UTF8.GetBytes("not json"); c.Response.OutputStream.Write(b, 0, b.Length); });
            try
            {
                var count = TestDb.Scalar("select count(*) from Bookmark");
                BookmarkSync.FetchBookmark();
                TestDb.WaitFor(() => asked > 0);
                Thread.Sleep(500);
                // Scalar returns boxed counts, and Assert.Equal compares them by value, so an
                // unchanged count means nothing was inserted.
                Assert.Equal(count, TestDb.Scalar("select count(*) from Bookmark"));
            }
            finally
            {
                config.DataApiUrl = api;
                config.DataApiUrl2 = api2;
            }
        }
    }
}
