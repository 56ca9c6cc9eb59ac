// Stands in for the outside catalogue API that SoftWareWeb's grabber (Handler/GrabAppinfo) calls on
// three hosts. Serves, on 127.0.0.1, the requests the grabber sends, from the JSON files of a data folder:
//   /soft/getCategoryList            categories.json as it is
//   /soft/recentUpdateList           the apps of apps.json with isRecentUpdate
//   /soft/parentSoftList?cid&page&sort   apps of a category (cid 0: all), 50 a page
//   /soft/childSoftList?cid&pid&page     apps of child category cid under pid, 50 a page
//   /soft/getinfo?info=[[id,"",0],...]   details.json entries of those ids, keyed by id
//   /static/json/baoku/list_1_0/0_{offset}_50.json   details.json entries from offset, 50 at most
// Usage: CatalogueApi.exe [port=8091] [dataFolder=data beside the program's project]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace CatalogueApi
{
    static class Program
    {
        const int PageSize = 50;

        static void Main(string[] args)
        {
            var port = args.Length > 0 ? args[0] : "8091";
            var data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "data");
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("catalogue stand-in on http://127.0.0.1:" + port + "/ from " + Path.GetFullPath(data));
            while (true)
            {
                var ctx = listener.GetContext();
                Console.WriteLine(ctx.Request.RawUrl);
                try
                {
                    var body = Answer(ctx.Request.Url.AbsolutePath, ctx.Request.QueryString, data);
                    ctx.Response.StatusCode = body == null ? 404 : 200;
                    var bytes = Encoding.UTF8.GetBytes(body ?? "{\"errno\":404,\"errmsg\":\"not found\"}");
                    ctx.Response.ContentType = "application/json; charset=utf-8";
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    ctx.Response.StatusCode = 500;
                }
                ctx.Response.Close();
            }
        }

        static string Answer(string path, System.Collections.Specialized.NameValueCollection q, string data)
        {
            Func<string, JToken> load = name => JToken.Parse(File.ReadAllText(Path.Combine(data, name), Encoding.UTF8));
            var apps = ((JArray)load("apps.json")).Children<JObject>();
            int page = Math.Max(1, int.TryParse(q["page"], out var p) ? p : 1);
            var m = Regex.Match(path, @"^/static/json/baoku/list_1_0/0_(\d+)_50\.json$");
            switch (path.ToLowerInvariant())
            {
                case "/soft/getcategorylist":
                    return load("categories.json").ToString();
                case "/soft/recentupdatelist":
                    return List(apps.Where(a => (bool?)a["isRecentUpdate"] == true).ToArray(), 1);
                case "/soft/parentsoftlist":
                    var inCid = apps.Where(a => q["cid"] == "0" || (string)a["cid"] == q["cid"]);
                    return List((q["sort"] == "1" ? inCid : inCid.OrderByDescending(a => (double?)a["poll"])).ToArray(), page);
                case "/soft/childsoftlist":
                    return List(apps.Where(a => (string)a["ctagid"] == q["cid"] && (string)a["cid"] == q["pid"]).ToArray(), page);
                case "/soft/getinfo":
                    var ids = JArray.Parse(q["info"] ?? "[]").Select(i => (string)i[0]);
                    return Details(((JObject)load("details.json")).Properties().Where(d => ids.Contains(d.Name)));
            }
            if (m.Success)
                return Details(((JObject)load("details.json")).Properties().Skip(int.Parse(m.Groups[1].Value)).Take(PageSize));
            return null;
        }

        static string List(JObject[] apps, int page)
        {
            var list = new JArray(apps.Skip((page - 1) * PageSize).Take(PageSize));
            return new JObject { ["errno"] = 0, ["errmsg"] = "", ["data"] = new JObject { ["list"] = list, ["total"] = apps.Length } }.ToString();
        }

        static string Details(System.Collections.Generic.IEnumerable<JProperty> details)
        {
            var found = new JObject(details);
            return new JObject { ["errno"] = 0, ["errmsg"] = "", ["data"] = found.Count > 0 ? (JToken)found : new JArray() }.ToString();
        }
    }
}
