using CefSharp;
using CefSharp.WinForms;
using DevComponents.DotNetBar;
using FerretBrowser.Common;
using FerretBrowser.entity;
using Helper;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace FerretBrowser.Tests
{
    /// <summary>
    /// Bookmarks (star, bar, manager and history pages, their bridges), downloads, the page's
    /// context menu and the ferretbrowser: scheme, through the window Program.Main starts.
    /// </summary>
    public class BookmarkDownloadTests
    {
        static BookmarkDownloadTests()
        {
            TestDb.Init();
        }

        static MainForm Form => App.Form;
        static SuperTabStrip Tabs => App.Field<SuperTabStrip>("TabPages");
        static Bar BookmarkBar => App.Field<Bar>("barBookmark");

        /// <summary>Opens (or selects) a tab at url and waits until it is selected and loaded.</summary>
        static ChromiumWebBrowser Open(string url)
        {
            var b = App.Ui(() => Form.AddNewBrowserTab(url));
            WaitSelected(b);
            return b;
        }

        static void WaitSelected(ChromiumWebBrowser b)
        {
            TestDb.WaitFor(() => App.Ui(() => Form.CurWebBrowser == b && b.IsBrowserInitialized && !b.IsLoading));
            Assert.Same(b, App.Ui(() => Form.CurWebBrowser));
        }

        /// <summary>A key pressed while the page has the focus (the engine hands it to the KeyboardHandler).</summary>
        static void Key(Keys keys) => App.Ui(() =>
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form.CurWebBrowser, new object[] { new KeyEventArgs(keys) }));

        static long BookmarkId(string url) => Convert.ToInt64(TestDb.Scalar("select ifnull(max(ID), -1) from Bookmark where NetAddr = @p0", false, url));

        static ButtonItem BarItem(long id) => App.Ui(() => BookmarkBar.Items.OfType<ButtonItem>().FirstOrDefault(i => i.Tag is long t && t == id));

        static bool Starred() => App.Ui(() => App.Field<ButtonItem>("mLeftButton").HoverImage == null);

        static string ReadShared(string path)
        {
            if (!File.Exists(path)) return "";
            using (var r = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return r.ReadToEnd();
        }

        static ResourceHandler Scheme(string url) => (ResourceHandler)Cef.RaiseSchemeRequest(url);

        /// <summary>The page's own calls of its bridge objects (obj.method( in its script) name methods the objects have.</summary>
        static string ServedPage(ChromiumWebBrowser b, string url)
        {
            var h = Scheme(url);
            Assert.NotNull(h.Stream);
            string html;
            using (var r = new StreamReader(h.Stream)) html = r.ReadToEnd();
            h.Dispose();
            var calls = Regex.Matches(html, @"\b(\w+)\.(\w+)\(").Cast<Match>().Where(m => b.BoundObjects.ContainsKey(m.Groups[1].Value)).ToList();
            Assert.NotEmpty(calls);
            foreach (var m in calls)
                Assert.True(b.BoundObjects[m.Groups[1].Value].GetType().GetMethod(m.Groups[2].Value) != null, m.Value);
            return html;
        }

        /// <summary>
        /// Ctrl+D bookmarks the current page: the bar shows it and the star is full, on this page only;
        /// the page menu's "添加到收藏夹" then removes it again.
        /// </summary>
        [Fact]
        public void Star_CtrlD_AddsTheCurrentPage_MenuRemovesIt_BarAndStarFollow()
        {
            var url = TestDb.Url + "/star";
            var b = Open(url);
            Assert.False(Starred());

            Key(Keys.Control | Keys.D);
            var id = BookmarkId(url);
            Assert.True(id > 0);
            TestDb.WaitFor(() => BarItem(id) != null);
            Assert.NotNull(BarItem(id));
            Assert.True(Starred());

            Open(TestDb.Url + "/other");
            Assert.False(Starred());
            Open(url);
            Assert.True(Starred());

            App.Ui(() => b.RaiseContextMenu(new ContextMenuParams { PageUrl = url }, CefMenuCommand.Collections));
            Assert.Equal(-1, BookmarkId(url));
            TestDb.WaitFor(() => BarItem(id) == null);
            Assert.Null(BarItem(id));
            Assert.False(Starred());
        }

        /// <summary>
        /// A right click on a bookmark or a folder on the bar pops its menu; its Delete removes the entry
        /// from the database and the bar.
        /// </summary>
        [Theory]
        [InlineData(false, "menuBookMark")]
        [InlineData(true, "menuFolder")]
        public void BookmarkBar_RightClickMenu_Deletes(bool isFolder, string menuName)
        {
            var id = ((Bookmark)Bookmark.getInstanceSingle()).Add(new BookmarkEntity { FatherID = 0, IsFolder = isFolder, Title = menuName, NetAddr = isFolder ? null : TestDb.Url + "/" + menuName });
            TestDb.WaitFor(() => BarItem(id) != null);
            var menu = App.Field<ButtonItem>(menuName);
            App.Call("btiBm_MouseUp", BarItem(id), new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            App.Ui(() =>
            {
                Assert.True(menu.PopupMenu?.Visible);
                menu.SubItems.OfType<ButtonItem>().Single(i => i.Text == "删除").RaiseClick();
                menu.PopupMenu.Close();
            });
            Assert.Equal(0L, TestDb.Scalar("select count(*) from Bookmark where ID = @p0", false, id));
            TestDb.WaitFor(() => BarItem(id) == null);
            Assert.Null(BarItem(id));
        }

        /// <summary>
        /// Ctrl+Shift+O opens the bookmark manager, served from bookmark\bookmark.html; as the page calls its
        /// bridges, a folder with a bookmark in it is made (the bar shows it, its bookmark opens a tab), a
        /// Netscape bookmark file is imported (known addresses skipped) and the folder's tree is deleted.
        /// </summary>
        [Fact]
        public void BookmarkManager_CtrlShiftO_ServedPage_BridgesEditTheTreeAndTheBar()
        {
            var before = Open(TestDb.Url + "/before-manager?" + Constants.BookmarkUrl);
            Assert.False(before.BoundObjects.ContainsKey("bookmarks")); // an outside page, though its address holds the manager's
            Key(Keys.Control | Keys.Shift | Keys.O);
            TestDb.WaitFor(() => App.Ui(() => Form.CurTab.CurURL) == Constants.BookmarkUrl);
            var page = App.Ui(() => Form.CurWebBrowser);
            WaitSelected(page);
            Assert.Contains("bookmarks.getTree", ServedPage(page, Constants.BookmarkUrl));

            var folder = JObject.Parse((string)page.RaiseJsObjectCall("bookmarks", "create", "{\"parentId\":\"0\",\"title\":\"F\",\"url\":null}"));
            var inside = TestDb.Url + "/in-folder";
            var child = JObject.Parse((string)page.RaiseJsObjectCall("bookmarks", "create", "{\"parentId\":\"" + folder["id"] + "\",\"title\":\"C\",\"url\":\"" + inside + "\"}"));
            long folderId = (long)folder["id"], childId = (long)child["id"];
            var tree = JArray.Parse((string)page.RaiseJsObjectCall("bookmarks", "getTree"));
            var node = tree[0]["children"].Single(n => (long)n["id"] == folderId);
            Assert.Equal(inside, (string)node["children"].Single()["url"]);

            TestDb.WaitFor(() => BarItem(folderId)?.SubItems.Count == 1);
            var sub = App.Ui(() => BarItem(folderId).SubItems[0]);
            Assert.Equal(childId, sub.Tag);
            App.Ui(() => sub.RaiseClick()); // its entry in the folder's popup
            TestDb.WaitFor(() => App.Ui(() => Form.CurTab.CurURL) == inside);
            Assert.Equal(inside, App.Ui(() => Form.CurTab.CurURL));

            var file = Path.Combine(TestDb.Home, "bookmarks.html");
            File.WriteAllText(file, "<DL><p><DT><H3>Imported</H3><DL><p><DT><A HREF=\"" + TestDb.Url + "/imported\">I</A>" +
                "<DT><A HREF=\"" + inside + "\">again</A></DL><p></DL>");
            Assert.Equal(1, page.RaiseJsObjectCall("bookmarkManagerPrivate", "importBookmarks", file));
            var importedId = BookmarkId(TestDb.Url + "/imported");
            Assert.True(importedId > 0);
            Assert.Equal(1L, TestDb.Scalar("select count(*) from Bookmark where NetAddr = @p0", false, inside));

            Assert.True((bool)page.RaiseJsObjectCall("bookmarkManagerPrivate", "removeTrees", new List<object> { folderId.ToString() }));
            Assert.Equal(0L, TestDb.Scalar("select count(*) from Bookmark where ID in (@p0, @p1)", false, folderId, childId));
            TestDb.WaitFor(() => BarItem(folderId) == null);
            Assert.Null(BarItem(folderId));
        }

        /// <summary>
        /// Ctrl+H opens the history page, served from history\history-frame\index.html; its bridge finds the
        /// visited page by text and deletes it.
        /// </summary>
        [Fact]
        public void History_CtrlH_ServedPage_BridgeSearchesAndDeletes()
        {
            var url = TestDb.Url + "/visited-for-history";
            Open(url);
            Key(Keys.Control | Keys.H);
            TestDb.WaitFor(() => App.Ui(() => Form.CurTab.CurURL) == Constants.HistoryUrl);
            var page = App.Ui(() => Form.CurWebBrowser);
            WaitSelected(page);
            Assert.Contains("jsHistory.search", ServedPage(page, Constants.HistoryUrl));

            var found = JArray.Parse((string)page.RaiseJsObjectCall("jsHistory", "search", "{\"text\":\"visited-for-history\",\"maxResults\":200}"));
            var h = Assert.Single(found);
            Assert.Equal(url, (string)h["url"]);
            Assert.Equal(1, page.RaiseJsObjectCall("jsHistory", "removeItems", new List<object> { (string)h["id"] }));
            Assert.Equal(0L, TestDb.Scalar("select count(*) from History where NetAddr = @p0", false, url));
        }

        /// <summary>
        /// ferretbrowser://favicon/URL and fileicon/PATH answer PNG icons; storage/ answers the files in
        /// the program's storage folder and nothing outside it.
        /// </summary>
        [Theory]
        [InlineData("favicon/http://example.test/", "image/png")]
        [InlineData("fileicon/{dir}/outside.txt", "image/png")]
        [InlineData("storage/inside.txt", "text/plain")]
        [InlineData("storage/%2e%2e/outside.txt", null)]
        public void Scheme_ServesIcons_AndOnlyFilesInsideStorage(string path, string mime)
        {
            Assert.NotNull(Form); // the engine's schemes are registered as the window starts
            var dir = Path.GetDirectoryName(typeof(BookmarkDownloadTests).Assembly.Location);
            Directory.CreateDirectory(dir + "/storage");
            File.WriteAllText(dir + "/storage/inside.txt", "inside");
            File.WriteAllText(dir + "/outside.txt", "outside");
            var h = Scheme("ferretbrowser://" + path.Replace("{dir}", dir));
            if (mime == null)
            {
                Assert.Null(h.Stream);
                return;
            }
            Assert.Equal(mime, h.MimeType);
            var body = new MemoryStream();
            h.Stream.CopyTo(body);
            h.Dispose();
            if (mime == "text/plain")
                Assert.Equal("inside", System.Text.Encoding.UTF8.GetString(body.ToArray()));
            else
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, body.ToArray().Take(4));
        }

        /// <summary>
        /// An address whose response is a file, typed in a page's tab: the page and its tab stay (no history row for the
        /// file), the request carries the page's cookie, and a file type on the remote config's list is saved by the
        /// browser itself into the settings' default folder; any other is handed to the outside download manager
        /// (Windows only) with the page as referer: the browser writes the item for it and does not save the file. A tab
        /// opened only for a download closes. A file reached through a redirect (as the site's download route answers)
        /// is saved under its own name, and the redirect's cookie goes with its request. The default path of a download
        /// is LastSavePath plus the file's name.
        /// </summary>
        [Theory]
        [InlineData(".zip", false, false)]
        [InlineData(".bin", false, false)]
        [InlineData(".zip", true, false)]
        [InlineData(".zip", false, true)]
        public void Download_ListedTypeSavedToDefaultFolder_OtherHandedToManager(string type, bool ownTab, bool redirected)
        {
            var dir = Path.Combine(TestDb.Home, "downloads");
            Directory.CreateDirectory(dir);
            Assert.NotNull(Form); // the shipped settings files are in the user's folder once the program has started
            CommonSettings.DefaultSavePath = dir;
            var cookies = new List<string>();
            string url = null, file = null;
            var web = TestDb.Serve(c =>
            {
                if (c.Request.Url.AbsolutePath.EndsWith(".html"))
                    c.Response.AppendHeader("Set-Cookie", "sid=abc123");
                if (c.Request.Url.AbsolutePath == "/dir/download/7")
                {
                    c.Response.AppendHeader("Set-Cookie", "dl=7; Path=/");
                    c.Response.Redirect(file);
                }
                if (!c.Request.Url.AbsolutePath.StartsWith("/dir/file"))
                    return; // the page, its icon, the redirect
                lock (cookies) cookies.Add(c.Request.Headers["Cookie"]);
                TestDb.WaitFor(() => !ownTab || App.Ui(() => Form.CurTab.CurURL) == url); // answers once the tab opened for it is selected (150 ms after it opens)
                c.Response.ContentType = "application/octet-stream";
                c.Response.OutputStream.Write(new byte[] { 1, 2, 3 }, 0, 3);
            });
            var page = web + "/dir/page.html";
            file = web + "/dir/file-" + ownTab + redirected + type; // .zip is on the stand-in's RemoteConfig list
            url = redirected ? web + "/dir/download/7" : file;
            bool listed = type == ".zip";
            var saved = Path.Combine(dir, Path.GetFileName(file));
            DownloadSetting.LastSavePath = dir + "/last";
            Assert.Equal(Path.Combine(dir + "/last", Path.GetFileName(file)), App.Ui(() => Form.CalcDownloadPath(new DownloadItem { Url = file })));

            var b = Open(page);
            if (ownTab)
                App.Ui(() => Form.AddNewBrowserTab(url));
            else
                App.Ui(() =>
                {
                    var addr = App.Field<Controls.LxTextBox>("mAddrBox").TextBox;
                    addr.Text = url;
                    typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(addr, new object[] { new KeyEventArgs(Keys.Return) });
                });
            // read once, sharing the file: Mono truncates a file whose writer then fails on the share of a reader that has it open
            string json = null;
            TestDb.WaitFor(() => (json = ReadShared(CommonSettings.ChromeDownLoadJson)).Contains(file)
                && (File.Exists(saved) && new FileInfo(saved).Length == 3) == listed);
            var handed = JObject.Parse(json);
            Assert.Equal(file, (string)handed["Url"]);
            Assert.Equal(listed, (bool)handed["IsChrome"]);
            Assert.Equal(listed ? new byte[] { 1, 2, 3 } : null, File.Exists(saved) ? File.ReadAllBytes(saved) : null);
            Assert.Equal(redirected ? new[] { "dl=7", "sid=abc123" } : new[] { "sid=abc123" }, Assert.Single(cookies).Split(';').Select(c => c.Trim()).OrderBy(c => c));
            TestDb.WaitFor(() => App.Ui(() => Tabs.Tabs.OfType<SuperTabItem>().Count(t => (t.Tag as SharpTab)?.CurURL == url)) == 0);
            App.Ui(() =>
            {
                Assert.DoesNotContain(Tabs.Tabs.OfType<SuperTabItem>(), t => (t.Tag as SharpTab)?.CurURL == url);
                Assert.Same(b, Form.CurWebBrowser);
                Assert.Equal(page, b.Address);
            });
            if (!listed)
            {
                Assert.Equal(page, (string)handed["Referer"]);
                Assert.Equal("sid=abc123", (string)handed["Cookie"]);
            }
            Assert.Equal(0L, TestDb.Scalar("select count(*) from History where NetAddr in (@p0, @p1)", false, url, file));
        }

        /// <summary>
        /// Save as (link or image) asks for the path in a dialog, then downloads the address there;
        /// from there on: the file is written, the "file saved" alert shows, and its "open file" opens an
        /// image in a tab.
        /// </summary>
        [Fact]
        public void SaveAs_AfterTheDialog_DownloadsToThePath_AlertOpensTheImage()
        {
            var png = new MemoryStream();
            App.Ui(() => new System.Drawing.Bitmap(2, 2).Save(png, System.Drawing.Imaging.ImageFormat.Png));
            var web = TestDb.Serve(png.ToArray());
            var path = Path.Combine(TestDb.Home, "saved.png");
            File.Delete(path);
            // UrlSaveAs after SaveFileDialog.ShowDialog gave the path
            var client = new HttpDldFileUtil();
            client.DownloadFileCompleted += (System.ComponentModel.AsyncCompletedEventHandler)Delegate.CreateDelegate(typeof(System.ComponentModel.AsyncCompletedEventHandler),
                Form, typeof(MainForm).GetMethod("SavaAs_DownloadFileCompleted", BindingFlags.NonPublic | BindingFlags.Instance));
            Task.Run(() => client.DownloadAsync(web + "/pic.png", path, TestDb.Url, true)).Wait();
            FileAlertCustom alert = null;
            TestDb.WaitFor(() => (alert = App.Ui(() => Application.OpenForms.OfType<FileAlertCustom>().FirstOrDefault(a => App.Field<string>(a, "mFileName") == path))) != null);
            Assert.NotNull(alert);
            TestDb.WaitFor(() => App.Ui(() => App.Field<PictureBox>(alert, "picPreView").Image != null));
            Assert.Equal(png.ToArray(), File.ReadAllBytes(path));
            App.Ui(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(App.Field<Control>(alert, "lblOpenFile"), new object[] { EventArgs.Empty }));
            TestDb.WaitFor(() => App.Ui(() => Form.CurTab.CurURL) == "file:///" + path);
            Assert.Equal("file:///" + path, App.Ui(() => Form.CurTab.CurURL));
            App.Ui(() => alert.Close());
        }

        /// <summary>
        /// The outside download manager's window messages: 1131 (with its window handle) opens the
        /// downloads tab with the manager's control in it, 1126 closes it.
        /// </summary>
        [Fact]
        public void DownloadManagerMessages_OpenAndCloseTheDownloadsTab()
        {
            var wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            Action<int, int> send = (msg, lParam) => App.Ui(() => wndProc.Invoke(Form, new object[] { Message.Create(Form.Handle, msg, IntPtr.Zero, (IntPtr)lParam) }));
            Func<bool> downloadsTab = () => App.Ui(() => Tabs.Tabs.OfType<SuperTabItem>().Any(t => (t.Tag as SharpTab)?.CurURL == Constants.DownloadsURL));
            send(1131, 4321);
            TestDb.WaitFor(downloadsTab);
            Assert.Equal((IntPtr)4321, DLCommon.BriteVoHandle);
            Assert.True(downloadsTab());
            Assert.NotNull(App.Call("FindDownLoadControl", App.Field<SuperTabItem>("downloadTab").AttachedControl)); // the download manager's control
            send(1126, 0);
            Assert.False(downloadsTab());
        }

        /// <summary>
        /// The page's menu commands copy the link or the image's address, open the image, the page's
        /// source or a search for the selection in a tab.
        /// </summary>
        [Theory]
        [InlineData(CefMenuCommand.CopyLink, "/link", null)]
        [InlineData(CefMenuCommand.CopyImageLink, "/img.png", null)]
        [InlineData(CefMenuCommand.OpenImageInNewTab, null, "{url}/img.png")]
        [InlineData(CefMenuCommand.ViewSource, null, "view-source:{url}/menu-page")]
        [InlineData(CefMenuCommand.BaiduSearch, null, "ferret%20words")]
        public void ContextMenu_CommandsCopyOrOpen(CefMenuCommand command, string clip, string tab)
        {
            var page = TestDb.Url + "/menu-page";
            var b = Open(page);
            var p = new ContextMenuParams
            {
                PageUrl = page, LinkUrl = TestDb.Url + "/link", SourceUrl = TestDb.Url + "/img.png",
                SelectionText = "ferret words", MediaType = ContextMenuMediaType.Image
            };
            var menu = App.Ui(() => { Clipboard.SetText("-"); return b.RaiseContextMenu(p, command); });
            Assert.Contains(command, Enumerable.Range(0, menu.Count).Select(menu.GetCommandIdAt)); // the menu offers it
            if (clip != null)
                Assert.Equal(TestDb.Url + clip, App.Ui(() => Clipboard.GetText()));
            if (tab != null)
            {
                tab = tab.Replace("{url}", TestDb.Url);
                TestDb.WaitFor(() => App.Ui(() => Form.CurTab.CurURL).Contains(tab));
                Assert.Contains(tab, App.Ui(() => Form.CurTab.CurURL));
            }
        }

        /// <summary>The page's menu opens the developer tools beside the page.</summary>
        [Fact]
        public void ContextMenu_OpensDevTools()
        {
            var page = TestDb.Url + "/devtools-page";
            var b = Open(page);
            var menu = App.Ui(() => b.RaiseContextMenu(new ContextMenuParams { PageUrl = page }, CefMenuCommand.OpenDevTools));
            Assert.Contains(CefMenuCommand.OpenDevTools, Enumerable.Range(0, menu.Count).Select(menu.GetCommandIdAt));
            Assert.True(App.Ui(() => Form.CurTab.HasDevTools));
        }

        /// <summary>
        /// The menu's "自动缓存/填充表单" turns the setting over, then tells so in a message box (raised
        /// from the engine's thread, as the engine does; the box is closed here).
        /// </summary>
        [Fact]
        public void ContextMenu_AutoFillToggle_TurnsTheSettingOver()
        {
            var page = TestDb.Url + "/form-page";
            var b = Open(page);
            var before = GlobalConfig.AutoCacheForm;
            var raised = Task.Run(() => b.RaiseContextMenu(new ContextMenuParams { PageUrl = page }, CefMenuCommand.AutoCacheFillForm));
            Func<Form> box = () => App.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "自动缓存/填充表单"));
            TestDb.WaitFor(() => box() != null);
            try
            {
                Assert.NotNull(box());
                Assert.Equal(!before, GlobalConfig.AutoCacheForm);
            }
            finally
            {
                App.Ui(() => box()?.Close());
                Assert.True(raised.Wait(5000));
                GlobalConfig.AutoCacheForm = before;
            }
        }
    }
}
