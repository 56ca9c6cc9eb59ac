/*
 * Starts the night copy of the site with its launch script and waits for the grab to write its
 * rows. It then checks the night host's listing, details, category and recent-update endpoints,
 * and the row counts in that copy's own database. Reads go through Site's client and SQL helpers,
 * pointed at the night URL and database.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SoftWareWeb.Tests
{
    /// <summary>
    /// The grabber runs only at night (hours 0-6). `scripts/site.sh night` starts a second copy of the site, with its
    /// own database, under faketime at 03:00; its first request starts GrabAppinfo, which reads the catalogue
    /// stand-in (stubs/CatalogueApi/data).
    /// </summary>
    public class GrabberTests
    {
        static readonly string NightUrl = Environment.GetEnvironmentVariable("SITE_NIGHT_URL") ?? "http://127.0.0.1:8081";
        /// <summary>
        /// The night copy's database sits under the build output and is read directly instead of
        /// Site.Db.
        /// </summary>
        static readonly string NightDb = Path.Combine(Site.Root, "006_SoftWareWeb", "obj", "site", "night", "App_Data", "SoftWareWeb.db");

        /// <summary>
        /// Takes the first column of the first row as a long, so it suits single-value COUNT
        /// queries and throws if the query returns no rows.
        /// </summary>
        static long Count(string sql) => (long)Site.Sql(sql, NightDb)[0][0];

        [Fact]
        public void Grabber_fills_the_catalogue_from_the_api_at_night()
        {
            var p = Process.Start(new ProcessStartInfo("bash", Path.Combine(Site.Root, "scripts", "site.sh") + " night") { UseShellExecute = false });
            // The script must exit with code 0 within three minutes; a timeout or a failure stops
            // the test before any polling starts.
            Assert.True(p.WaitForExit(180000) && p.ExitCode == 0, "site.sh night failed");
            var until = DateTime.Now.AddSeconds(90);
            // Edition 3002 and category 1302 each add one to the sum, so 2 means both were
            // written; after ninety seconds the asserts run anyway and show what is missing.
            while (DateTime.Now < until && Count("SELECT (SELECT COUNT(*) FROM Default_edition WHERE id=3002) + (SELECT COUNT(*) FROM Categoryinfo WHERE cid='1302')") < 2)
                Thread.Sleep(1000);

            var night = Site.Client(NightUrl);
            // With cid=13 and sort=2 the list must be exactly MusicBox then TuneCut, and the
            // details page is fetched by the first entry's Guid.
            var (page, apps) = night.Paged("/AppInfoes/Index?isSoft=true&cid=13&sort=2");
            Assert.Equal("MusicBox,TuneCut", Site.Names(apps));
            Assert.Equal("https://dl.example.com/musicbox_2.1.0.exe", (string)apps[0]["soft_download"]);
            var details = night.Get("/appInfoes/Details/" + (string)apps[0]["Guid"] + ".html");
            Assert.Contains("Plays local files and radio.", details);
            Assert.Contains("2.1.0 faster start", details);

            var cats = JArray.Parse(Helper.EncrypHelper.Decrypt(night.Get("/AppInfoes/Category")));
            Assert.Contains(cats, c => (string)c["cid"] == "13" && (string)c["cname"] == "yinyue" && (string)c["icon"] == "yinle");
            Assert.Contains(cats, c => (string)c["cid"] == "1302" && (string)c["faid1"] == "13");
            // recent: new ones and 飞聊, updated in this run, in; the seeded 影音播放器, updated long ago, dropped by the TO_DAYS(NOW()) update
            var recent = Site.Names(JArray.Parse(Helper.EncrypHelper.Decrypt(night.Get("/AppInfoes/RecentUpdate"))));
            Assert.Contains("MusicBox", recent);
            Assert.Contains("飞聊", recent);
            Assert.DoesNotContain("影音播放器", recent);

            Assert.Equal("3.3.0", (string)Site.Sql("SELECT version FROM AppInfo WHERE id=1001", NightDb)[0][0]);
            Assert.Equal(3, Count("SELECT COUNT(*) FROM AppInfoDetail WHERE soft_id IN (1001,3001,3002)"));
            Assert.Equal(3, Count("SELECT COUNT(*) FROM Logo WHERE id=soft_id AND logo32 LIKE 'https://img.example.com/%'"));
            Assert.Equal(3, Count("SELECT COUNT(*) FROM TheDefault WHERE id IN (1001,3001,3002) AND durl LIKE 'https://dl.example.com/%'"));
            Assert.Equal(3, Count("SELECT COUNT(*) FROM Default_edition WHERE id IN (1001,3001,3002)"));
            Assert.Equal(6, Count("SELECT COUNT(*) FROM AppInfo"));
        }
    }
}
