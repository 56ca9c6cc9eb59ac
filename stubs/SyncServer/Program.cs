// Stands in for the browser's sync server (api/CommonApi, api/PCActiveConfig) and its account
// API (api/Account/SendSms, api/Account/Login), which can't be had. It listens on
// http://127.0.0.1:PORT/ and keeps what it receives in memory. At start it points the current
// user's browser at itself: RemoteConfig (key PCActiveConfig of the mini database) gets
// DataApiUrl http://127.0.0.1:PORT and ApiOnline, and its pages (home, cannot-connect, login, office,
// feeds, help) where unset, at http://localhost:PORT (it serves no pages), and the file types the
// browser downloads itself where unset. It also serves the site
// sort numbers (UpGradeDataBase/Json/SortNo.json).
// Usage: mono SyncServer.exe [PORT]   (PORT defaults to 8700)
using FerretBrowser;
using FerretBrowser.Common;
using Helper;
using HelperBean;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace SyncServer
{
    public static class Program
    {
        // bookmarks by user (UserGuid), then by bookmark Guid; history rows as received
        static readonly Dictionary<string, Dictionary<string, JToken>> bookmarks = new Dictionary<string, Dictionary<string, JToken>>();
        static readonly List<JToken> historys = new List<JToken>();

        public static void Main(string[] args)
        {
            var url = Start(args.Length > 0 ? int.Parse(args[0]) : 8700);
            Console.WriteLine("SyncServer on " + url);
            Thread.Sleep(Timeout.Infinite);
        }

        public static string Start(int port)
        {
            var url = "http://127.0.0.1:" + port;
            var listener = new HttpListener();
            listener.Prefixes.Add(url + "/");
            listener.Start();
            var config = GlobalConfig.RemoteConfig;
            config.DataApiUrl = url;
            config.ApiOnline = true;
            // the pages come from another host than the API, as real pages do: the window skips
            // every address that contains DataApiUrl (MainForm Browser_URLChanged)
            var pages = "http://localhost:" + port;
            config.HomePage = config.HomePage ?? pages + "/home";
            config.HomePage2 = config.HomePage2 ?? pages + "/home";
            config.CannotConnectURL = config.CannotConnectURL ?? pages + "/cannotconnect";
            config.UserLoginUrl = config.UserLoginUrl ?? pages + "/account/login";
            config.OfficeUrl = config.OfficeUrl ?? pages + "/office";
            config.OfficeCorp = config.OfficeCorp ?? pages + "/feeds";
            config.OfficeHelp = config.OfficeHelp ?? pages + "/help";
            // the file types the browser saves itself (the others go to the outside download manager)
            config.ChromeDownLoadList = config.ChromeDownLoadList ?? new List<string> { ".zip", ".rar", ".7z", ".exe", ".msi", ".pdf" };
            GlobalConfig.WriteKey("PCActiveConfig", AesUtils.Encrypt(JsonHelper.ObjToJsonString(config)), true);
            new Thread(() => { while (true) { var ctx = listener.GetContext(); ThreadPool.QueueUserWorkItem(_ => Handle(ctx)); } }) { IsBackground = true }.Start();
            return url;
        }

        static void Handle(HttpListenerContext ctx)
        {
            string reply;
            try
            {
                var body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                switch (ctx.Request.Url.AbsolutePath)
                {
                    case "/api/CommonApi":
                        reply = Common(JsonConvert.DeserializeObject<CommonParamBean>(body));
                        break;
                    case "/api/PCActiveConfig": // SyncServerInfo.GetPCActiveConfigAsync
                        reply = AesUtils.Encrypt(JsonHelper.ObjToJsonString(GlobalConfig.RemoteConfig));
                        break;
                    case "/api/Account/SendSms":
                        reply = JsonConvert.SerializeObject(new ResultBean { resultCode = 200 });
                        break;
                    case "/api/Account/Login": // any code signs the phone number in
                        var p = JObject.Parse(AesUtils.Decrypt(ctx.Request.QueryString["Params"]));
                        var user = AesUtils.Encrypt(new JObject { ["UserName"] = p["phoneNum"] }.ToString(Formatting.None));
                        reply = JsonConvert.SerializeObject(new ResultBean { resultCode = 200, resultType = 20, user = user });
                        break;
                    case "/UpGradeDataBase/Json/SortNo.json": // GlobalConfig.UpdateDataBaseBySql: site sort numbers
                        reply = SortNo;
                        break;
                    default:
                        ctx.Response.StatusCode = 404;
                        reply = "";
                        break;
                }
            }
            catch (Exception e)
            {
                ctx.Response.StatusCode = 500;
                reply = e.Message;
            }
            try
            {
                var bytes = Encoding.UTF8.GetBytes(reply);
                ctx.Response.ContentType = "application/json";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (Exception)
            {
                // the listener already answered (e.g. 411) or the client went away
            }
        }

        // two sites by rank (alexaBeans) and one by clicks (clicksBeans)
        const string SortNo = "{\"Count\":2,\"alexaBeans\":[{\"SortNo\":1,\"data\":{\"domain\":\"sortno-a.example\",\"icp_no\":\"ICP-1\",\"web_name\":\"Sort A\"}}," +
            "{\"SortNo\":2,\"data\":{\"domain\":\"sortno-b.example\",\"icp_no\":\"ICP-2\",\"web_name\":\"Sort B\"}}]," +
            "\"clicksBeans\":[{\"domain\":\"www.sortno-c.example\",\"SortNo\":\"3\",\"Times\":\"42\"}]}";

        /// <summary>
        /// Unpacks the request as SyncUtil.CreateCommonParamBean packed it and does what pType says.
        /// </summary>
        static string Common(CommonParamBean req)
        {
            var data = req.IsZip ? GZipUtils.Decompress(req.bytesdata) : req.bytesdata;
            var bean = JObject.Parse(AesUtil.DecryptFromBytes(data, AesUtils.getCsPassword()));
            var reply = new CommonParamBean { pType = req.pType, currentTimeMillis = req.currentTimeMillis };
            lock (bookmarks)
            {
                var key = (string)bean["UserGuid"] ?? "";
                if (!bookmarks.ContainsKey(key))
                    bookmarks[key] = new Dictionary<string, JToken>();
                var mine = bookmarks[key];
                switch (req.pType)
                {
                    case ParamsType.Bookmark:
                        foreach (var bm in bean["bookmarks"])
                            mine[(string)bm["Guid"]] = bm;
                        break;
                    case ParamsType.DeleteBookmark:
                        foreach (var bm in bean["bookmarks"])
                            mine.Remove((string)bm["Guid"] ?? "");
                        break;
                    case ParamsType.FetchBookmark:
                        reply.data = AesUtils.Encrypt(new JArray(mine.Values).ToString());
                        break;
                    case ParamsType.UploadHistory:
                        historys.AddRange(bean["historys"]);
                        break;
                }
            }
            return JsonConvert.SerializeObject(reply);
        }
    }
}
