/*
 * Black-box checks against the running site through a cookie-keeping client, one per test
 * instance. They cover create, edit and delete round trips for categories and software, with the
 * database read directly to confirm edits. They also cover antiforgery refusal, 404 and 400
 * responses, a blocked data folder and home page text.
 */
using System.Net;
using System.Net.Http;
using Xunit;

namespace SoftWareWeb.Tests
{
    public class SiteTests
    {
        readonly HttpClient web = Site.Client();

        [Fact]
        public void Categoryinfoes_create_list_edit_delete()
        {
            // Test rows use t9xx ids; each round trip deletes its row at the end, which happens
            // only if every step before it passes.
            Assert.Equal(HttpStatusCode.Redirect, web.PostForm("/Categoryinfoes/Create", "/Categoryinfoes/Create", "cid=t901", "faid1=11", "name=TestCat", "icon=testicon").StatusCode);
            Assert.Contains("TestCat", web.Get("/Categoryinfoes"));
            Assert.Equal(HttpStatusCode.Redirect, web.PostForm("/Categoryinfoes/Edit/t901", "/Categoryinfoes/Edit/t901", "cid=t901", "faid1=11", "name=TestCat2", "icon=testicon").StatusCode);
            // Joining the row's columns checks both the new name and that icon is kept as posted.
            Assert.Equal("TestCat2|testicon", string.Join("|", Site.Sql("SELECT name, icon FROM Categoryinfo WHERE cid=@p0", null, "t901")[0]));
            Assert.Equal(HttpStatusCode.Redirect, web.PostForm("/Categoryinfoes/Delete/t901", "/Categoryinfoes/Delete/t901").StatusCode);
            web.Get("/Categoryinfoes/Details/t901", HttpStatusCode.NotFound);
        }

        [Fact]
        public void SoftWares_create_list_edit_delete()
        {
            // The same field set is used for create and edit, so only Name differs between the two
            // posts; sid=77 is read back later.
            string[] fields(string name) => new[] { "Guid=t902", "Name=" + name, "UpdateTime=2024-02-01", "CreateTime=2024-01-01", "SoftType=1", "Score=7", "AppSize=1024", "No=1", "DownloadTimes=0", "Platform=2", "sid=77" };
            Assert.Equal(HttpStatusCode.Redirect, web.PostForm("/SoftWares/Create", "/SoftWares/Create", fields("TestSoft")).StatusCode);
            Assert.Contains("TestSoft", web.Get("/SoftWares"));
            // Icon is written straight into the database because the posted fields carry no icon;
            // the edit below must leave these bytes in place.
            Site.Sql("UPDATE SoftWare SET Icon=@p0 WHERE Guid=@p1", null, new byte[] { 137, 80, 78, 71 }, "t902");
            Assert.Equal(HttpStatusCode.Redirect, web.PostForm("/SoftWares/Edit/t902", "/SoftWares/Edit/t902", fields("TestSoft2")).StatusCode);
            Assert.Equal(new object[] { "TestSoft2", 77, new byte[] { 137, 80, 78, 71 } }, Site.Sql("SELECT Name, sid, Icon FROM SoftWare WHERE Guid=@p0", null, "t902")[0]);
            Assert.Equal(HttpStatusCode.Redirect, web.PostForm("/SoftWares/Delete/t902", "/SoftWares/Delete/t902").StatusCode);
            web.Get("/SoftWares/Details/t902", HttpStatusCode.NotFound);
        }

        [Fact]
        public void Posts_without_the_antiforgery_token_are_refused()
        {
            // Posts raw form text with no hidden token and no cookie from a form page; any answer
            // but a redirect counts as refused, and the later 404 shows no row was made.
            var res = web.PostAsync("/Categoryinfoes/Create", new StringContent("cid=t903&name=NoToken", System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
            Assert.NotEqual(HttpStatusCode.Redirect, res.StatusCode);
            web.Get("/Categoryinfoes/Details/t903", HttpStatusCode.NotFound);
        }

        [Theory]
        [InlineData("/appInfoes/Details/00000000000000000000000000000000.html", HttpStatusCode.NotFound)]
        [InlineData("/AppInfoes/Details/nope", HttpStatusCode.NotFound)]
        [InlineData("/Categoryinfoes/Edit/nope", HttpStatusCode.NotFound)]
        [InlineData("/SoftWares/Delete/nope", HttpStatusCode.NotFound)]
        [InlineData("/Categoryinfoes/Details", HttpStatusCode.BadRequest)]
        [InlineData("/SoftWares/Edit", HttpStatusCode.BadRequest)]
        public void Unknown_ids_are_not_found_and_missing_ids_bad_requests(string path, HttpStatusCode status)
        {
            web.Get(path, status);
        }

        [Fact]
        public void Host_refuses_the_folders_without_page_content()
        {
            // App_Data holds the database that the other tests read through Site.Sql, and the host
            // must not serve it.
            web.Get("/App_Data/SoftWareWeb.db", HttpStatusCode.NotFound);
        }

        [Theory]
        [InlineData("/", "软件下载")]
        [InlineData("/Home/About", "Your application description page.guid=e3b0c44298fc4c149afbf4c8996fb924")]
        [InlineData("/Home/Contact", "Your contact page.")]
        public void Home_pages(string path, string text)
        {
            // Uses Contains, not equality, so the layout around the text can change without
            // breaking the test.
            Assert.Contains(text, web.Get(path));
        }
    }
}
