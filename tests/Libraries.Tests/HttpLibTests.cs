/*
 * Drives Ferret.HttpLib's callback-style download and JSON-post helpers against LocalServer. Each
 * test starts a call inside LocalServer.Await, so the helper's success or failure callback must
 * reach done within ten seconds. The test then checks the value that was handed on.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using Ferret.HttpLib;
using Ferret.HttpLib.Download;
using Xunit;

namespace Libraries.Tests
{
    public class HttpLibTests
    {
        [Fact]
        public void DownloadToText_GivesTheBodyAsText()
        {
            var text = LocalServer.Await<string>(done => HttpUtil.DownloadToText(LocalServer.Url + "text", done));
            Assert.Equal(LocalServer.Text, text);
        }

        [Fact]
        public void DownloadFile_WritesTheFileAndHandsItsTextOn()
        {
            var file = Path.GetTempFileName();
            // The callback's file name and text are joined with | so that one Await checks two
            // things: that the temp path comes back and that the body was read as text.
            var result = LocalServer.Await<string>(done => HttpUtil.DownloadFile(LocalServer.Url + "text", file, true, (url, name, text) => done(name + "|" + text)));
            Assert.Equal(file + "|" + LocalServer.Text, result);
            File.Delete(file);
        }

        [Fact]
        public void DownloadToBytes_GivesTheBody()
        {
            var bytes = LocalServer.Await<byte[]>(done => HttpUtil.DownloadToBytes(LocalServer.Url + "bytes", done));
            Assert.Equal(LocalServer.Body, bytes);
        }

        [Fact]
        public void DownloadToText_ReportsAnHttpErrorToOnFailed()
        {
            // Success sends null, so the 404 must arrive as a WebException on the failure
            // callback, with its status read from the response.
            var ex = LocalServer.Await<WebException>(done => HttpUtil.DownloadToText(LocalServer.Url + "missing", t => done(null), done));
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)ex.Response).StatusCode);
        }

        [Fact]
        public void DownloadFile_TellsAnICallback2TheTextInsteadOfTheFile()
        {
            var cb = new Callback2();
            var file = Path.GetTempFileName();
            // cb also implements ICallback2, so completion must go to DownloadTextcomplete; if
            // FileComplete ran instead, done would get "file" and cb.text would stay null.
            LocalServer.Await<string>(done => { cb.done = done; HttpUtil.DownloadFile(LocalServer.Url + "text", file, cb); });
            Assert.Equal(LocalServer.Text, cb.text);
            File.Delete(file);
        }

        class Callback2 : ICallback, ICallback2
        {
            public Action<string> done; public string text;
            public void FileComplete(string url, string FileName) { done("file"); }
            public void DownloadTextcomplete(string url, string text) { this.text = text; done(text); }
        }

        [Fact]
        public void PostAsJsonAsyncEx_PostsJsonAndHandsOnTheResponse()
        {
            var client = LxHttpClien.CreateHttpClient(LocalServer.Url, 1);
            var body = LocalServer.Await<string>(done => client.PostAsJsonAsyncEx("post", new { a = 1 }, res => done(res.Content.ReadAsStringAsync().Result), e => done(e.Message)));
            Assert.Equal("{\"a\":1}", body);
        }

        [Fact]
        public void PostAsJsonAsyncExAsync_GivesContextBackAndReportsFailures()
        {
            var client = LxHttpClien.CreateHttpClient(LocalServer.Url, 1);
            // The string passed after the success callback must come back unchanged as that
            // callback's second argument.
            var ctx = LocalServer.Await<object>(done => client.PostAsJsonAsyncExAsync("post", 1, (res, c) => done(c), "ctx", e => done(e)));
            Assert.Equal("ctx", ctx);
            // The test relies on nothing listening on loopback port 1, so the post fails and the
            // failure callback must get an HttpRequestException.
            var closed = LxHttpClien.CreateHttpClient("http://127.0.0.1:1/", 1);
            var err = LocalServer.Await<Exception>(done => closed.PostAsJsonAsyncExAsync("post", 1, (res, c) => done(null), null, done));
            Assert.IsType<HttpRequestException>(err);
        }
    }
}
