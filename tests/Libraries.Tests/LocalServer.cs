/*
 * Serves fixed loopback HTTP responses for the library tests and turns callback-style calls into
 * blocking ones. The static constructor picks a port and starts a background thread that answers
 * requests one at a time by path. Await blocks the test thread until a callback fires.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Libraries.Tests
{
    /// <summary>
    /// HttpListener on 127.0.0.1: /text answers UTF-8 text, /bytes answers Body, /post echoes the
    /// request body, anything else is 404.
    /// </summary>
    static class LocalServer
    {
        public const string Text = "你好, ferret";
        public static readonly byte[] Body = { 0, 1, 2, 250, 251, 252 };
        public static readonly string Url;

        static LocalServer()
        {
            // Binding to port 0 lets the OS choose a free port, which the probe then releases so
            // HttpListener can register it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}/";
            var listener = new HttpListener();
            listener.Prefixes.Add(Url);
            listener.Start();
            // Marked as background so that the endless loop does not keep the test process alive.
            new Thread(() =>
            {
                while (true)
                {
                    var ctx = listener.GetContext();
                    byte[] data = null;
                    switch (ctx.Request.Url.AbsolutePath)
                    {
                        case "/text": data = Encoding.UTF8.GetBytes(Text); ctx.Response.ContentType = "text/plain"; break;
                        case "/bytes": data = Body; break;
                        case "/post": data = Encoding.UTF8.GetBytes(new StreamReader(ctx.Request.InputStream).ReadToEnd()); break;
                        default: ctx.Response.StatusCode = 404; break;
                    }
                    if (data != null) ctx.Response.OutputStream.Write(data, 0, data.Length);
                    // Closing ends each response, including 404s with no body, so the client gets
                    // its reply before the next GetContext.
                    ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Runs start, which must call done with the result, and waits for it.
        /// </summary>
        public static T Await<T>(Action<Action<T>> start)
        {
            T result = default(T);
            var ev = new ManualResetEventSlim();
            start(r => { result = r; ev.Set(); });
            // A callback that never arrives fails the test after ten seconds instead of hanging
            // it.
            Assert.True(ev.Wait(10000), "no callback");
            return result;
        }
    }
}
