/*
 * Exercises the Helper library: detecting and keeping a file's text encoding, cutting file names
 * from paths and URLs, splitting and editing query strings, round-tripping text through an
 * encrypted file, and the timing utilities in utils. The timer and animation tests run actions on
 * other threads. They observe those actions through counters and wait handles with bounded waits,
 * plus a short extra sleep so that a second, unwanted run would be caught.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Helper;
using Xunit;

namespace Libraries.Tests
{
    public class HelperTests
    {
        [Fact]
        public void FileHelper_ReadsAndRewritesAFileInItsDetectedEncoding()
        {
            // The text is written in GB18030 with no byte order mark, so FileToString has to infer
            // the encoding from the bytes alone.
            var gbk = Encoding.GetEncoding("GB18030");
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            string text = "浏览器的设置页面保存下载目录和字体大小，书签与历史记录同步到服务器。";
            File.WriteAllBytes(file, gbk.GetBytes(text));
            Assert.Equal(text, FileHelper.FileToString(file));
            // With a null encoding, WriteText is expected to keep the detected GB18030 and add no
            // byte order mark, which is why the raw bytes are compared.
            FileHelper.WriteText(file, text + "完成", null);
            Assert.Equal(gbk.GetBytes(text + "完成"), File.ReadAllBytes(file));
            File.Delete(file);
        }

        [Theory]
        [InlineData("my.report.pdf", "my.report")]
        [InlineData(".gitignore", "")]
        public void FileHelper_GetFileNameNoExtension_CutsOnlyTheLastExtension(string name, string expected)
        {
            // ".gitignore" yields an empty name because only the text after the last dot is cut,
            // even when nothing precedes it.
            Assert.Equal(expected, FileHelper.GetFileNameNoExtension(Path.Combine(Path.GetTempPath(), name)));
        }

        /// <summary>
        /// The cases cover a name taken from the path, a filename query parameter with its encoded
        /// quotes stripped, %20 decoded to a space, and the given extension appended when the path
        /// has none.
        /// </summary>
        [Theory]
        [InlineData("http://h.example/dl/setup.exe?v=1", null, "setup.exe")]
        [InlineData("http://h.example/dl?id=3&filename=%22report.pdf%22", null, "report.pdf")]
        [InlineData("http://h.example/dl?filename=a%20b.zip&x=1", null, "a b.zip")]
        [InlineData("http://h.example/img/photo", ".png", "photo.png")]
        public void UrlHelper_GetFileName(string url, string ext, string expected)
        {
            Assert.Equal(expected, url.GetFileName(ext));
        }

        [Fact]
        public void UrlHelper_GetFileName_FallsBackToAGuidName()
        {
            // The last segment decodes to "<x>", which is not accepted as a name; the fallback has
            // the 32 lowercase hex digit form of Guid.ToString("N").
            Assert.Matches("^[0-9a-f]{32}$", "http://h.example/%3Cx%3E".GetFileName());
        }

        [Fact]
        public void UrlHelper_ParseUrl_SplitsBaseAndParameters()
        {
            // The repeated key "a" keeps both values in order, the empty "b=" reads as null, and
            // values stay percent-encoded.
            UrlHelper.ParseUrl("http://h.example/p?a=1&b=&c=x%20y&a=2", out string baseUrl, out NameValueCollection nvc);
            Assert.Equal("http://h.example/p", baseUrl);
            Assert.Equal(new[] { "1", "2" }, nvc.GetValues("a"));
            Assert.Null(nvc["b"]);
            Assert.Equal("x%20y", nvc["c"]);
            // AddParamToUrl gives "?c=3", the raw "&d=4" is appended, and RemoveParamToUrl drops
            // only d.
            Assert.Equal("http://h.example/p?c=3", UrlHelper.RemoveParamToUrl(UrlHelper.AddParamToUrl("http://h.example/p", "c", "3") + "&d=4", "d"));
        }

        [Fact]
        public void EncrypHelper_RoundTripsThroughAnEncryptedFile()
        {
            var json = "{\"name\":\"软件\",\"size\":12}";
            var file = Path.GetTempFileName();
            File.WriteAllText(file, EncrypHelper.Encrypt(json));
            Assert.Equal(json, FileHelper.EncrypFileToString(file));
            // Differing file text shows the content was stored encrypted, not as plain JSON.
            Assert.NotEqual(json, File.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void Utils_RandNum_CallsInTheSameMillisecondDiffer()
        {
            var values = new HashSet<int>();
            for (int i = 0; i < 20; i++)
                values.Add(utils.randNum(0, 1000000));
            // Twenty calls in a tight loop can share a millisecond; asking for more than two
            // distinct values, not twenty, tolerates chance repeats.
            Assert.True(values.Count > 2, values.Count + " values");
        }

        [Fact]
        public void Utils_RunOnceAfter_RunsTheActionOnce()
        {
            int n = 0;
            var ev = new ManualResetEventSlim();
            utils.RunOnceAfter(50, () => { Interlocked.Increment(ref n); ev.Set(); });
            Assert.True(ev.Wait(5000));
            // The extra 100 ms after the event gives a second run time to happen before n is
            // checked.
            Thread.Sleep(100);
            Assert.Equal(1, n);
        }

        /// <summary>An action that registers itself again runs again: the timer that fired removes only its own
        /// entry, not a later one under the same key (as a tab opened right after another is still selected). After
        /// DisposeAllTimer actions still run, untracked.</summary>
        [Fact]
        public void Utils_RunOnceAfter_RegisteredAgainRunsAgain_AndStillRunsAfterDisposeAllTimer()
        {
            int runs = 0;
            var again = new ManualResetEventSlim();
            Action act = null;
            // On its first run the action registers itself again, with true as the third argument;
            // the second run sets the event, so a successful wait proves the re-registered timer
            // fired.
            act = () => { if (Interlocked.Increment(ref runs) == 1) utils.RunOnceAfter(20, act, true); else again.Set(); };
            utils.RunOnceAfter(20, act, true);
            Assert.True(again.Wait(2000));
            var ev = new ManualResetEventSlim();
            utils.DisposeAllTimer();
            utils.RunOnceAfter(10, () => ev.Set());
            Assert.True(ev.Wait(5000));
        }

        /// <summary>Animations started and ended at once on several threads (one per download) all complete: the
        /// running animations' table is no longer shared unguarded, whose corruption left ticks looping for good and the
        /// pool without threads (no later tab got selected).</summary>
        [Fact]
        public void Utils_AnimateOnControlThread_AnimationsAtOnceAllComplete()
        {
            var done = new HashSet<int>();
            var ctrl = new Control();
            // Each round uses its own block of 10000 ids (round 2 covers 20000 to 29999), so 50000
            // distinct ids mean every animation completed once.
            for (int round = 0; round < 5; round++, Thread.Sleep(200)) // a round starts as the last one's animations end
                System.Threading.Tasks.Parallel.For(round * 10000, round * 10000 + 10000, id => utils.AnimateOnControlThread(ctrl, 0, 200, 1, null, () => { lock (done) done.Add(id); }));
            for (int i = 0; i < 100 && done.Count < 50000; i++)
                Thread.Sleep(100);
            // The lock is taken because completions may still be arriving from other threads.
            lock (done) Assert.Equal(50000, done.Count);
        }
    }
}
