/*
 * Tests the data layer against the test database: bookmarks, history search and paging, stored
 * site icons, navigation-site lookups, search engines, the GlobalConfig key cache, and recovery of
 * a damaged database file. The class constructor prepares the database before every test, and the
 * static properties reach the shared singleton tables. History tests add their own rows and keep
 * only titles with their "zq-" prefix, so rows left by other tests don't change their results.
 * Tests that change shared state, such as the default engine, put it back at the end.
 */
using FerretBrowser.Common;
using FerretBrowser.entity;
using FerretBrowser.MyHelper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Xunit;

namespace FerretBrowser.Tests
{
    public class DataTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so TestDb.Init runs before every test.
        /// </summary>
        public DataTests() { TestDb.Init(); }

        static Bookmark Bookmarks => (Bookmark)Bookmark.getInstanceSingle();
        static History Histories => (History)History.getInstanceSingle();

        [Fact]
        public void Bookmarks_AddGetMoveDeleteAndStar()
        {
            var bm = Bookmarks;
            long folder = bm.Add(new BookmarkEntity { Title = "Folder A", IsFolder = true });
            long other = bm.Add(new BookmarkEntity { Title = "Folder B", IsFolder = true });
            var url = "https://example.org/star";
            long id = bm.Add(new BookmarkEntity { Title = "Star", NetAddr = url, FatherID = folder });

            Assert.Equal(folder, bm.GetFolder(0, "Folder A").ID);
            Assert.Equal(id, bm.GetEntity(folder, url).ID);
            // The spaces around the address must not matter: IsExist is expected to trim its
            // argument.
            Assert.True(bm.IsExist(" " + url + " "));
            Assert.Equal(id, bm.GetId(url));

            // Moves the bookmark by rewriting its FatherID column, giving the new parent id as
            // text with its column type.
            bm.Update("FatherID", other.ToString(), DbType.Int64, id);
            Assert.Empty(bm.GetChildrenByFather(folder));
            Assert.Equal(id, ((BookmarkEntity)bm.GetChildrenByFather(other).Single()).ID);

            // Deleting the folder must also remove its child, which is why the address lookups
            // fail afterwards and GetId returns -1.
            bm.DeleteTree(new[] { other });
            Assert.False(bm.IsExist(url));
            Assert.Equal(-1, bm.GetId(url));
            Assert.Empty(bm.GetChildrenByFather(other));
        }

        static DateTime Day1 = new DateTime(2101, 2, 3); // later than the visits the other tests make: history's pages hold the newest 100
        /// <summary>
        /// Milliseconds since the Unix epoch, with no time-zone shift; for example, 1970-01-02
        /// gives 86,400,000.
        /// </summary>
        static long Ms(DateTime t) => (long)(t - new DateTime(1970, 1, 1)).TotalMilliseconds;

        /// <summary>
        /// Adds two rows on Day1, at 10:00 and 11:00, and one on the next day at 09:00, and returns
        /// their ids in that order.
        /// </summary>
        static List<long> AddHistories()
        {
            var h = Histories;
            var rows = new[] { ("zq-alpha news", Day1.AddHours(10)), ("zq-beta", Day1.AddHours(11)), ("zq-alpha sport", Day1.AddDays(1).AddHours(9)) };
            return rows.Select(r => h.Add(new HistoryEntity { Title = r.Item1, NetAddr = "https://h.example/" + r.Item1, CreateTime = r.Item2 })).ToList();
        }

        /// <summary>
        /// An hour of 0 leaves that bound at 0 (unset). A fromHour of 24 starts at Day1 00:00, and
        /// a toHour of 24 ends at Day1 23:59:59. Results come newest first, and a max of 0 sets no
        /// limit.
        /// </summary>
        [Theory]
        [InlineData("zq-alpha", 0, 0, 0, "zq-alpha sport,zq-alpha news")]
        [InlineData("zq-alpha", 0, 0, 1, "zq-alpha sport")]
        [InlineData(null, 0, 24, 0, "zq-beta,zq-alpha news")]
        [InlineData("zq-", 24, 0, 0, "")] // a start without an end matches nothing
        public void History_Search(string text, int fromHour, int toHour, int max, string expected)
        {
            AddHistories();
            var hits = Histories.GetAll(new searchParam
            {
                text = text,
                startTime = fromHour == 0 ? 0 : Ms(Day1.AddHours(fromHour - 24)),
                endTime = toHour == 0 ? 0 : Ms(Day1.AddHours(toHour) - TimeSpan.FromSeconds(1)),
                maxResults = max
            });
            // Distinct keeps one of each title, so the expected list holds however often these
            // rows were added.
            var titles = hits.Cast<HistoryEntity>().Select(e => e.Title).Where(t => t.StartsWith("zq-")).Distinct();
            Assert.Equal(expected, string.Join(",", titles));
        }

        [Fact]
        public void History_VisitedDaysAndPages()
        {
            var ids = AddHistories();
            Assert.Contains("2101-02-03", Histories.getVisitedDays());
            Assert.Contains("2101-02-04", Histories.getVisitedDays());
            // The next page after the newest row holds the older rows but not that row itself; the
            // previous page before the oldest row mirrors this.
            var next = Histories.GetNextPage(ids[2]).Cast<HistoryEntity>().Select(e => e.ID).ToList();
            Assert.Contains(ids[0], next);
            Assert.DoesNotContain(ids[2], next);
            var pre = Histories.GetPrePage(ids[0]).Cast<HistoryEntity>().Select(e => e.ID).ToList();
            Assert.Contains(ids[2], pre);
            Assert.DoesNotContain(ids[0], pre);
        }

        /// <summary>
        /// Encodes a blank square bitmap as PNG bytes, so a test can check the stored icon by its
        /// width.
        /// </summary>
        static byte[] Png(int size)
        {
            var ms = new MemoryStream();
            new Bitmap(size, size).Save(ms, ImageFormat.Png);
            return ms.ToArray();
        }

        [Fact]
        public void FavIcon_StoredPerDomainAndFound()
        {
            long id = NaviStation.SaveFavIcon(-1, "www.ferret-icon.org", Png(4));
            Assert.True(id > 0);
            Assert.Equal(id, NaviStation.SaveFavIcon(-1, "ferret-icon.org", Png(6)));
            // A subdomain finds the icon stored for its parent domain.
            Assert.Equal(6, FavIconHelper.GetFaviconFromDB("img.ferret-icon.org").Width);
            // The icon found by page address is returned at the requested 16×16 size.
            Assert.Equal(16, FavIconHelper.GetFaviconByUrlFromDb("https://www.ferret-icon.org/a", 16, 16).Width);
        }

        [Theory]
        [InlineData("news.baidu.com", 1L)]
        [InlineData("baidu.com.cn", -1L)]
        [InlineData("xbaidu.com", -1L)] // another site whose name only ends the same
        public void NaviStation_IconIdMatchesDomainSuffix(string domain, long expected)
        {
            // Only a real subdomain matches by suffix: "xbaidu.com" ends in the same letters but
            // is another site, and "baidu.com.cn" has a longer ending.
            Assert.Equal(expected, NaviStation.getIconID(domain));
        }

        [Fact]
        public void NaviStation_Suggestions()
        {
            Assert.Equal(new[] { "baidu.com" }, NaviStation.getEntitys(5, "www.bai").Select(e => e.domain));
        }

        [Fact]
        public void SearchEngines_DefaultComesFirst()
        {
            var se = (SearchEngines)SearchEngines.getInstanceSingle();
            var all = se.GetAll().Cast<SearchEnginesEntity>().ToList();
            Assert.Equal(4, all.Count);
            Assert.True(all[0].IsDefault);
            Assert.StartsWith("https://www.baidu.com/", all[0].netaddr);
            // The default is cleared before a new one is set. The last two calls bring back the
            // first engine as default, because later tests expect it.
            se.Update(all[0].ID, false);
            se.Update(all[2].ID, true);
            Assert.Equal(all[2].ID, ((SearchEnginesEntity)se.GetAll()[0]).ID);
            se.Update(all[2].ID, false);
            se.Update(all[0].ID, true);
        }

        [Fact]
        public void GlobalConfig_WritesLaterOrNowAndReadsFromCache()
        {
            // This read fills the cache from the table before any write is made.
            GlobalConfig.ReadKey("first read loads the table");
            GlobalConfig.WriteKey("T.Later", "1");
            Assert.Equal("1", GlobalConfig.ReadKey("T.Later"));
            // A write without the flag stays in the cache only.
            Assert.Null(TestDb.Scalar("select KeyValue from GlobalConfig where KeyName='T.Later'", true));

            GlobalConfig.WriteKey("T.Now", "2", true);
            // A flushing write also saves the keys still pending.
            Assert.Equal("1", TestDb.Scalar("select KeyValue from GlobalConfig where KeyName='T.Later'", true));
            Assert.Equal("2", TestDb.Scalar("select KeyValue from GlobalConfig where KeyName='T.Now'", true));

            TestDb.Scalar("update GlobalConfig set KeyValue='3' where KeyName='T.Now'", true);
            // Reads come from the cache, so a change made straight in the database is not seen.
            Assert.Equal("2", GlobalConfig.ReadKey("T.Now"));
            Assert.Equal("dflt", GlobalConfig.ReadKey("T.Missing", "dflt"));
        }

        /// <summary>Keys written on one thread while another flushes the pending ones all reach the database.</summary>
        [Fact]
        public void GlobalConfig_KeysWrittenDuringAFlushAreAllSaved()
        {
            // A key unique to this run means the count below sees only this run's rows; "like
            // key.%" matches the 2000 sub-keys and not the flush key itself.
            var key = "T.Race." + Guid.NewGuid().ToString("N");
            var writer = new System.Threading.Thread(() => { for (int i = 0; i < 2000; i++) GlobalConfig.WriteKey(key + "." + i, "v"); });
            writer.Start();
            while (writer.IsAlive)
                GlobalConfig.WriteKey(key, "flush", true);
            // One more flush after the writer ends saves whatever it wrote after the loop's last
            // flush.
            GlobalConfig.WriteKey(key, "flush", true);
            Assert.Equal(2000L, Convert.ToInt64(TestDb.Scalar("select count(*) from GlobalConfig where KeyName like @p0", true, key + ".%")));
        }

        [Fact]
        public void GlobalConfig_RemoteConfigIsReadEncrypted()
        {
            var stored = (string)TestDb.Scalar("select KeyValue from GlobalConfig where KeyName='PCActiveConfig'", true);
            Assert.DoesNotContain("127.0.0.1", stored);
            // Clearing the cached value makes the next access decode it from the table again.
            GlobalConfig.RemoteConfig = null;
            Assert.Equal(TestDb.Url, GlobalConfig.RemoteConfig.DataApiUrl);
            Assert.Equal(TestDb.Url + "/api/Account/", GlobalConfig.RemoteConfig.getApiUrl());
        }

        [Fact]
        public void UpgradDataBase_NextStartKeepsTheDatabase()
        {
            Bookmarks.Add(new BookmarkEntity { Title = "kept over restart", NetAddr = "https://keep.example/" });
            GlobalConfig.UpgradDataBase();
            Assert.Equal(1L, TestDb.Scalar("select count(*) from Bookmark where Title='kept over restart'"));
        }

        [Fact]
        public void SQLiteHelper_DamagedDatabaseIsRestoredFromBackup()
        {
            string db = GlobalConfig.GetDataBasePath(), bak = GlobalConfig.GetBackupDataBasePath();
            // Closing first makes the next connection open the file anew.
            SQLiteHelper.CloseDatabase();
            Directory.CreateDirectory(Path.GetDirectoryName(bak));
            File.Copy(db, bak, true);
            // Overwrites the database with 100 zero bytes so it no longer opens; the backup copy
            // made just before must then be restored, which the four engines show.
            File.WriteAllBytes(db, new byte[100]);
            SQLiteHelper.GetDBConnection();
            Assert.Equal(4, ((SearchEngines)SearchEngines.getInstanceSingle()).GetAll().Count);
        }
    }
}
