/*
 * Drives the app catalogue site over HTTP through Site's client and checks its list pages, JSON
 * and encrypted feeds, search, download counting and the sign-in guard on deletion, all against
 * seeded AppInfo rows. Tests that change rows with Site.Sql undo the change in a finally block, so
 * the seed data stays as the other tests expect it. The download tests read TalkBox's
 * DownloadTimes through Search_ before and after a request to see whether it was counted.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SoftWareWeb.Tests
{
    public class AppInfoesTests
    {
        /// <summary>
        /// Guids of two seeded apps, used to build download and details URLs.
        /// </summary>
        const string Feiliao = "2c7ed203e8d64b92906104e1be0c9370", TalkBox = "7d1c3a0b5e2f4c6a9b8d0e1f2a3b4c5d";
        /// <summary>
        /// Each test gets its own instance and so its own client; the per-session download limit is
        /// counted against this client.
        /// </summary>
        readonly System.Net.Http.HttpClient web = Site.Client();

        [Fact]
        public void Catalogue_list_shows_apps_categories_and_recent()
        {
            var html = web.Get("/AppInfoes?cid=11");
            // Category 11 holds exactly two seeded apps.
            Assert.Equal(2, Regex.Matches(html, "class=\"app\"").Count);
            Assert.Contains("/AppInfoes/Download/" + TalkBox, html);
            Assert.Contains("视频软件", html);
            // The recent list links to details by Guid with a .html suffix.
            Assert.Contains("class=\"recent\"><a href=\"/appInfoes/Details/" + Feiliao + ".html\"", html);
        }

        /// <summary>
        /// names is the comma-joined list of app names in the order returned, or empty when nothing
        /// matches.
        /// </summary>
        [Theory]
        [InlineData("cid=12", "影音播放器")]                 // sort 1 (default): by sortNo, leaves out sortNo 0
        [InlineData("cid=11&sort=2", "TalkBox,飞聊")]       // sort 2: by poll, best first
        [InlineData("cid=12&ctagid=1201", "影音播放器")]
        [InlineData("cid=11&ctagid=1201", "")]              // a tag counts only under its category
        public void Catalogue_json_filters_and_sorts(string query, string names)
        {
            var (page, items) = web.Paged("/AppInfoes/Index?isSoft=true&" + query);
            Assert.Equal(names, Site.Names(items));
            // TotalItemCount must equal the items returned, so every case fits on one page.
            Assert.Equal(items.Count, (int)page["TotalItemCount"]);
        }

        [Fact]
        public void Catalogue_pages_by_fifty()
        {
            // Adds 55 rows p1 to p55 in category 77 with poll and sortNo both equal to i, so
            // either sort gives a known order; each Guid is "paging" plus 26 padded digits, 32
            // characters.
            Site.Sql("WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i+1 FROM n WHERE i<55) INSERT INTO AppInfo (Guid, id, name, poll, cid, ctagid, sortNo, UpdateTime, CreateTime) SELECT printf('paging%026d', i), 900000+i, 'p'||i, i, 77, 7701, i, '2024-01-01', '2024-01-01' FROM n");
            try
            {
                var (page, items) = web.Paged("/AppInfoes/Index?isSoft=true&cid=77&page=2");
                // At fifty per page, page 1 holds p1 to p50, so page 2 holds the remaining five.
                Assert.Equal("p51,p52,p53,p54,p55", Site.Names(items));
                // With 55 rows, pages = ceil(55 / 50) = 2, and page 2 runs from item 51 to item
                // 55.
                Assert.Equal(new[] { 2, 2, 55, 51, 55 }, new[] { "PageNumber", "PageCount", "TotalItemCount", "FirstItemOnPage", "LastItemOnPage" }.Select(k => (int)page[k]));
                Assert.True((bool)page["HasPreviousPage"] && !(bool)page["HasNextPage"] && (bool)page["IsLastPage"]);
                // Sorting by poll still caps the first page at fifty rows.
                Assert.Equal(50, Site.Paged(web, "/AppInfoes/Index?isSoft=true&cid=77&sort=2").items.Count);
                var html = web.Get("/AppInfoes?cid=77&page=2");
                Assert.Equal(5, Regex.Matches(html, "class=\"app\"").Count);
                // The HTML page 2 links back to page 1.
                Assert.Contains("page=1", html);
            }
            finally { Site.Sql("DELETE FROM AppInfo WHERE cid=77"); }
        }

        [Fact]
        public void Details_shows_app_detail_and_edition()
        {
            var html = web.Get("/appInfoes/Details/" + Feiliao + ".html");
            Assert.Contains("支持单聊、群聊和文件传输。", html);
            Assert.Contains("3.2.0 修复消息同步问题", html);
            Assert.Contains("feiliao_setup.exe", web.Get("/AppInfoes/Details/" + Feiliao));
        }

        [Fact]
        public void Category_feed_is_the_encrypted_category_list()
        {
            // The feed is decrypted with Helper.EncrypHelper.Decrypt before it parses as a JSON
            // array; category 1101 lists 11 as its faid1.
            var cats = JArray.Parse(Helper.EncrypHelper.Decrypt(web.Get("/AppInfoes/Category")));
            Assert.Contains(cats, c => (string)c["cid"] == "1101" && (string)c["faid1"] == "11");
        }

        [Fact]
        public void RecentUpdate_feed_lists_obrevia_apps_then_recent_apps_newest_first()
        {
            // Renames TalkBox so it starts with "Obrevia"; finally restores the seeded name.
            Site.Sql("UPDATE AppInfo SET name=@p0 WHERE Guid=@p1", null, "Obrevia TalkBox", TalkBox); // matched without case, as MySQL does
            try
            {
                var apps = JArray.Parse(Helper.EncrypHelper.Decrypt(web.Get("/AppInfoes/RecentUpdate")));
                // Obrevia apps come first, then the rest newest first.
                Assert.Equal("Obrevia TalkBox,飞聊,影音播放器", Site.Names(apps));
            }
            finally { Site.Sql("UPDATE AppInfo SET name=@p0 WHERE Guid=@p1", null, "TalkBox", TalkBox); }
        }

        [Fact]
        public void Search_gives_template_items_whose_links_reach_details()
        {
            // Without isSoft the search answers a JSON string of HTML items; the upper-case "TALK"
            // still finds TalkBox.
            var html = (string)JToken.Parse(web.Get("/AppInfoes/Search?text=TALK"));
            Assert.StartsWith("<li class=\"soft-item\" data-id=\"1002\">", html);
            // Takes the first details link, whose Guid is 32 hex digits, and follows it.
            var link = Regex.Match(html, "href=\"(/appInfoes/Details/[0-9a-f]{32}\\.html)\"").Groups[1].Value;
            Assert.Contains("Group chat and calls", web.Get(link));
            Assert.Equal("TalkBox", Site.Names(web.Paged("/AppInfoes/Search?isSoft=true&text=chat").items));
            // With no text the search answers an empty JSON string.
            Assert.Equal("\"\"", web.Get("/AppInfoes/Search"));
        }

        [Fact]
        public void Search_and_Prompt_answer_json_matching_whole_characters()
        {
            // Search_ answers a JSON array, while Prompt answers one name as a JSON string.
            Assert.Equal("飞聊", Site.Names(JArray.Parse(web.Get("/AppInfoes/Search_?text=" + Uri.EscapeDataString("飞")))));
            Assert.Equal("\"飞聊\"", web.Get("/AppInfoes/Prompt?keyword=" + Uri.EscapeDataString("飞")));
            Assert.Equal("\"TalkBox\"", web.Get("/AppInfoes/Prompt?keyword=talk"));
        }

        [Fact]
        public void Lists_answer_parallel_requests_and_show_changed_rows()
        {
            // Raises the per-host connection limit so the forty requests can run together.
            ServicePointManager.FindServicePoint(new Uri(Site.Url)).ConnectionLimit = 40;
            // Alternates between categories 11 and 12.
            var lists = Enumerable.Range(0, 40).Select(i => web.GetAsync("/AppInfoes?cid=" + (11 + i % 2))).ToArray();
            Assert.All(lists, t => Assert.Equal(HttpStatusCode.OK, t.Result.StatusCode));
            Assert.Equal(HttpStatusCode.Redirect, web.Send("/AppInfoes/Download/" + TalkBox).StatusCode);
            // The renamed app must show on the next list request, so lists are not served stale
            // after the parallel load.
            Site.Sql("UPDATE AppInfo SET name=@p0 WHERE Guid=@p1", null, "TalkBox Pro", TalkBox);
            try { Assert.Contains("TalkBox Pro", web.Get("/AppInfoes?cid=11")); }
            finally { Site.Sql("UPDATE AppInfo SET name=@p0 WHERE Guid=@p1", null, "TalkBox", TalkBox); }
        }

        /// <summary>
        /// Resolves a Location header that may be relative against the download URL, so tests
        /// compare absolute addresses.
        /// </summary>
        static string Target(System.Net.Http.HttpResponseMessage res, string id) =>
            new Uri(new Uri(Site.Url + "/AppInfoes/Download/" + id), res.Headers.Location).ToString();

        /// <summary>
        /// Reads DownloadTimes from the first Search_ hit for "talkbox".
        /// </summary>
        static int Downloads(System.Net.Http.HttpClient c) => (int)JArray.Parse(c.Get("/AppInfoes/Search_?text=talkbox"))[0]["DownloadTimes"];

        [Fact]
        public void Download_counts_and_redirects_to_the_file()
        {
            var before = Downloads(web);
            var res = web.Send("/AppInfoes/Download/" + TalkBox);
            Assert.Equal(HttpStatusCode.Redirect, res.StatusCode);
            Assert.Equal("https://dl.example.com/talkbox.exe", res.Headers.Location.ToString());
            Assert.Equal(before + 1, Downloads(web));
        }

        [Theory]
        [InlineData("Mozilla/5.0 (compatible; Baiduspider/2.0; +http://www.baidu.com/search/spider.html)", TalkBox)]
        [InlineData("Mozilla/5.0", "00000000000000000000000000000000")]
        public void Download_sends_spiders_and_unknown_ids_back(string userAgent, string id)
        {
            var before = Downloads(web);
            var res = web.Send("/AppInfoes/Download/" + id, userAgent);
            Assert.Equal(Site.Url + "/AppInfoes/", Target(res, id));
            Assert.Equal(before, Downloads(web));
        }

        [Fact]
        public void Download_stops_at_fifty_per_session()
        {
            // Forty-nine downloads on this client each reach an https file address.
            for (int i = 1; i < 50; i++)
                Assert.StartsWith("https://", web.Send("/AppInfoes/Download/" + TalkBox).Headers.Location.ToString());
            // The next download on the same client is sent back to /AppInfoes/.
            Assert.Equal(Site.Url + "/AppInfoes/", Target(web.Send("/AppInfoes/Download/" + TalkBox), TalkBox));
            // A fresh client from Site.Client() still reaches the file, so the limit is kept per
            // client.
            Assert.StartsWith("https://", Site.Client().Send("/AppInfoes/Download/" + TalkBox).Headers.Location.ToString());
        }

        [Fact]
        public void AppInfoes_delete_is_refused_without_sign_in()
        {
            const string guid = "deleteme000000000000000000000001";
            // INSERT OR REPLACE keeps the insert from failing if the row is already there.
            Site.Sql("INSERT OR REPLACE INTO AppInfo (Guid, id, name, UpdateTime, CreateTime) VALUES (@p0, 990001, 'DeleteMe', '2024-01-01', '2024-01-01')", null, guid);
            // Posts the delete without signing in.
            var res = web.PostForm("/Categoryinfoes/Create", "/AppInfoes/Delete/" + guid);
            Assert.StartsWith("/login.aspx?", res.Headers.Location.OriginalString); // the host's sign-in page
            // The row is still served after the refused delete.
            Assert.Contains("DeleteMe", web.Get("/appInfoes/Details/" + guid + ".html"));
        }
    }
}
