using FerretBrowser.Common;
using System;
using System.Data.SQLite;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace FerretBrowser.Tests
{
    /// <summary>
    /// Starts the program's data as Program.Main does, in a fresh user folder: the main database is
    /// copied from the built template (.\data\ferretdb.fb), and the sync stand-in listens on
    /// 127.0.0.1 with RemoteConfig pointing at it.
    /// </summary>
    static class TestDb
    {
        public static readonly string Url;
        /// <summary>What the tests write: $TMPDIR/ferret-tests, deleted at each start.</summary>
        public static readonly string Home = Path.Combine(Path.GetTempPath(), "ferret-tests");

        static TestDb()
        {
            var home = Home;
            if (Directory.Exists(home))
                Directory.Delete(home, true);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            Environment.CurrentDirectory = Path.GetDirectoryName(typeof(TestDb).Assembly.Location);
            GlobalConfig.UpgradDataBase();
            // SQLiteHelper.CheckDataBase takes the mini template from the program's folder
            // (Application.StartupPath), which here is the test runner's.
            File.Copy("ferretdb_mini.fb", GlobalConfig.GetDataBasePath(true));
            Url = SyncServer.Program.Start(FreePort());
        }

        public static void Init() { }

        /// <summary>A port on 127.0.0.1 that nothing listens on.</summary>
        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>A web server on 127.0.0.1 that answers every path with body; returns its address.</summary>
        public static string Serve(byte[] body) => Serve(c => c.Response.OutputStream.Write(body, 0, body.Length));

        /// <summary>A web server on 127.0.0.1 that answers each request with answer; returns its address.</summary>
        public static string Serve(Action<HttpListenerContext> answer)
        {
            var url = "http://127.0.0.1:" + FreePort();
            var l = new HttpListener();
            l.Prefixes.Add(url + "/");
            l.Start();
            new Thread(() =>
            {
                while (true)
                {
                    var c = l.GetContext();
                    answer(c);
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return url;
        }

        /// <summary>
        /// Runs a scalar query on a database file through a connection of its own.
        /// </summary>
        public static object Scalar(string sql, bool miniDb = false, params object[] args)
        {
            using (var cn = new SQLiteConnection("Data Source=" + GlobalConfig.GetDataBasePath(miniDb)))
            {
                cn.Open();
                var cmd = new SQLiteCommand(sql, cn);
                for (int i = 0; i < args.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                return cmd.ExecuteScalar();
            }
        }

        public static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++)
                Thread.Sleep(100);
        }
    }
}
