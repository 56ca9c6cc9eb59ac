/*
 * Helpers for tests against the running site. They cover an HttpClient factory and extension
 * methods that GET with a status check, post forms carrying the page's hidden fields, and decrypt
 * paged lists. A SQLite query helper checks the rows the site wrote.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SoftWareWeb.Tests
{
    /// <summary>The host scripts/site.sh starts: SITE_URL (default http://127.0.0.1:8080), its database SITE_DB.</summary>
    static class Site
    {
        public static readonly string Url = (Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080").TrimEnd('/');
        /// <summary>
        /// Four levels up from the test binaries' folder; the script and database paths are built
        /// from it.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
        public static readonly string Db = Environment.GetEnvironmentVariable("SITE_DB") ?? Path.Combine(Root, "006_SoftWareWeb", "App_Data", "SoftWareWeb.db");

        /// <summary>
        /// The cookie container carries cookies from a form's GET to its POST, and with redirects
        /// off a successful post reports the redirect itself.
        /// </summary>
        public static HttpClient Client(string url = null) =>
            new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() })
            { BaseAddress = new Uri(url ?? Url), Timeout = TimeSpan.FromSeconds(120) };

        public static HttpResponseMessage Send(this HttpClient c, string path, string userAgent = null)
        {
            var req = new HttpRequestMessage(HttpMethod.Get, path);
            if (userAgent != null) req.Headers.TryAddWithoutValidation("User-Agent", userAgent);
            // Blocks on the task, so a failed request throws an AggregateException here instead of
            // giving a status.
            return c.SendAsync(req).Result;
        }

        public static string Get(this HttpClient c, string path, HttpStatusCode status = HttpStatusCode.OK)
        {
            var res = c.Send(path);
            var body = res.Content.ReadAsStringAsync().Result;
            Assert.True(status == res.StatusCode, path + " gave " + (int)res.StatusCode);
            return body;
        }

        /// <summary>Posts a form with the hidden fields (antiforgery token and such) taken from the page at formPath.</summary>
        public static HttpResponseMessage PostForm(this HttpClient c, string formPath, string action, params string[] fields)
        {
            // The regex needs name, type and value in exactly that order with double quotes, so
            // hidden inputs written otherwise are missed; values are HTML-decoded because the page
            // escapes them.
            var form = Regex.Matches(c.Get(formPath), "name=\"([^\"]+)\" type=\"hidden\" value=\"([^\"]*)\"").Cast<Match>()
                .Select(m => new KeyValuePair<string, string>(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value))).ToList();
            // Each field is split at its first = only, so values may contain =, while a field
            // without = throws when p[1] is read.
            form.AddRange(fields.Select(f => f.Split(new[] { '=' }, 2)).Select(p => new KeyValuePair<string, string>(p[0], p[1])));
            return c.PostAsync(action, new FormUrlEncodedContent(form)).Result;
        }

        /// <summary>The encrypted list in the isSoft JSON form, and the page data around it.</summary>
        public static (JObject page, JArray items) Paged(this HttpClient c, string path)
        {
            var page = JObject.Parse(c.Get(path));
            return (page, JArray.Parse(Helper.EncrypHelper.Decrypt((string)page["Json"])));
        }

        /// <summary>
        /// Joins names in list order, so one string comparison checks both membership and order.
        /// </summary>
        public static string Names(JArray items) => string.Join(",", items.Select(i => (string)i["name"]));

        /// <summary>Runs sql on db (default Db) with args as @p0, @p1, ...</summary>
        public static List<object[]> Sql(string sql, string db = null, params object[] args)
        {
            using (var cn = new SQLiteConnection("Data Source=" + (db ?? Db)))
            using (var cmd = new SQLiteCommand(sql, cn))
            {
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                cn.Open();
                using (var r = cmd.ExecuteReader())
                {
                    var rows = new List<object[]>();
                    // Each row is copied into its own object array, because the reader's current
                    // values are replaced on the next Read.
                    while (r.Read()) { var row = new object[r.FieldCount]; r.GetValues(row); rows.Add(row); }
                    return rows;
                }
            }
        }
    }
}
