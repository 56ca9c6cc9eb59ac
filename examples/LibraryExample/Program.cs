using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ferret.HttpLib.Download;
using Helper;

namespace LibraryExample
{
    /// <summary>
    /// Calls one job of each library and prints what it gives.
    /// </summary>
    class Program
    {
        static void Main()
        {
            // 005: a save-as name from a download address.
            Console.WriteLine("005 GetFileName: " + LandaVex.App.Helper.UrlHelper.GetFileName("http://h.example/get?filename=a%26b.zip"));

            // 004: the task runner's callback.
            new ZipTools.Utils().ExecTasks("zip", r => Console.WriteLine("004 ExecTasks: " + (r ?? "null")));

            // 003: a file name from a link, written to a file and read back.
            string name = "http://h.example/dl?id=3&filename=%22report.pdf%22".GetFileName();
            string file = Path.Combine(Path.GetTempPath(), "LibraryExample.txt");
            FileHelper.WriteText(file, "saved as " + name);
            Console.WriteLine("003 UrlHelper/FileHelper: " + FileHelper.FileToString(file));
            FileHelper.DeleteFile(file);

            // 001: a page as text from an HTTP listener on 127.0.0.1.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            listener.BeginGetContext(ar =>
            {
                var ctx = listener.EndGetContext(ar);
                var body = Encoding.UTF8.GetBytes("hello from " + url);
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }, null);
            var done = new ManualResetEvent(false);
            HttpUtil.DownloadToText(url, text => { Console.WriteLine("001 DownloadToText: " + text); done.Set(); },
                ex => { Console.WriteLine("001 DownloadToText failed: " + ex.Message); done.Set(); });
            done.WaitOne(10000);
            listener.Stop();
        }
    }
}
