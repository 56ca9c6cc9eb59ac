using CefSharp;
using CefSharp.WinForms;
using DevComponents.DotNetBar;
using FerretBrowser.Common;
using FerretBrowser.Controls;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FerretBrowser.Tests
{
    /// <summary>
    /// Tabs, navigation, the search box, address suggestions, zoom and the page tools of the main window, used as the
    /// user does (buttons, keys, the address bar); what only a page or the engine starts goes through the CefSharp
    /// stand-in's Raise... methods.
    /// </summary>
    public class NavigationTests
    {
        // ---- tabs

        /// <summary>The + button and Ctrl+T each open a selected tab on the second home page, before the + button; the
        /// address bar stays empty for it.</summary>
        [Fact]
        public void NewTab_PlusButtonAndCtrlT_OpenSelectedHomeTabs()
        {
            int before = Ui(() => Tabs.Tabs.Count);
            var old = Ui(() => Form.CurTab);
            Click("btiPlus");
            TestDb.WaitFor(() => Ui(() => Form.CurTab != old));
            old = Ui(() => Form.CurTab);
            Key(Keys.Control | Keys.T);
            TestDb.WaitFor(() => Ui(() => Form.CurTab != old));
            App.Ui(() =>
            {
                Assert.Equal(before + 2, Tabs.Tabs.Count);
                Assert.Same(App.Field<ButtonItem>("btiPlus"), Tabs.Tabs[Tabs.Tabs.Count - 1]);
                Assert.Equal(GlobalConfig.HomePage2, Url(Form.CurTab));
                Assert.Equal("", Addr.Text);
            });
        }

        /// <summary>The tab's close button, a double click on it, Ctrl+W and the tab menu each close the selected tab,
        /// select its left neighbour and dispose its page.</summary>
        [Theory]
        [InlineData("button")]
        [InlineData("double-click")]
        [InlineData("Ctrl+W")]
        [InlineData("menu")]
        public void CloseTab_EachWay_ClosesItAndSelectsTheLeftTab(string way)
        {
            var left = Open("http://tabs.test/left-" + way);
            var tab = Open("http://tabs.test/close-" + way);
            var view = F<Control>(tab.Tab, "view");
            if (way == "button") Call(view.Controls[0], "OnClick", EventArgs.Empty);
            else if (way == "double-click") Call(view, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
            else if (way == "Ctrl+W") Key(Keys.Control | Keys.W);
            else App.Ui(() => App.Field<ToolStripMenuItem>("menuCloseTab").PerformClick());
            App.Ui(() =>
            {
                Assert.DoesNotContain(tab.Tab, Tabs.Tabs.Cast<BaseItem>());
                Assert.Same(left.Tab, Tabs.SelectedTab);
                Assert.True(tab.webBrowser.IsDisposed);
            });
        }

        /// <summary>"Close the other tabs" keeps the selected and the home tab; Ctrl+Shift+W then closes all but the home tab.</summary>
        [Fact]
        public void CloseOthersThenCloseAll_KeepTheHomeTab()
        {
            var a = Open("http://tabs.test/others-a");
            var b = Open("http://tabs.test/others-b");
            var home = App.Field<LxSuperTabItem>("homeTab");
            App.Ui(() => App.Field<ToolStripMenuItem>("menuCloseOtherTabs").PerformClick());
            App.Ui(() => Assert.Equal(new SuperTabItem[] { home, b.Tab }, Tabs.Tabs.OfType<SuperTabItem>()));
            Key(Keys.Control | Keys.Shift | Keys.W);
            App.Ui(() => Assert.Equal(new SuperTabItem[] { home }, Tabs.Tabs.OfType<SuperTabItem>()));
            Assert.True(a.webBrowser.IsDisposed && b.webBrowser.IsDisposed);
        }

        /// <summary>Ctrl+Tab and Ctrl+Shift+Tab go round the tabs in their order, also after a tab was dragged to another
        /// place (its page stays).</summary>
        [Fact]
        public void NextPreviousTab_FollowTheOrder_AlsoAfterDragging()
        {
            var a = Open("http://tabs.test/order-a");
            var b = Open("http://tabs.test/order-b");
            Key(Keys.Control | Keys.Tab);
            Assert.Same(Tabs.Tabs[0], Ui(() => Tabs.SelectedTab));
            Key(Keys.Control | Keys.Shift | Keys.Tab);
            Assert.Same(b.Tab, Ui(() => Tabs.SelectedTab));
            Control from = F<Control>(b.Tab, "view"), to = F<Control>(a.Tab, "view");
            Call(from, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            var p = Ui(() => from.PointToClient(to.PointToScreen(new Point(5, 5))));
            Call(from, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            Assert.Equal(Ui(() => Tabs.Tabs.IndexOf(a.Tab)) - 1, Ui(() => Tabs.Tabs.IndexOf(b.Tab)));
            Key(Keys.Control | Keys.Tab);
            Assert.Same(a.Tab, Ui(() => Tabs.SelectedTab));
            Key(Keys.Control | Keys.Shift | Keys.Tab);
            Assert.Same(b.Tab, Ui(() => Tabs.SelectedTab));
            Assert.Equal("http://tabs.test/order-b", Url(b));
            TestDb.WaitFor(() => !App.Field<bool>("mTabMoving")); // tabs closed while it is set keep their pages
        }

        /// <summary>Selecting a tab shows its address, title and zoom: each tab keeps its own zoom.</summary>
        [Fact]
        public void SwitchingTabs_ShowsTheTabsAddressTitleAndZoom()
        {
            var a = Open("http://switch.test/a");
            Key(Keys.Control | Keys.Oemplus);
            Zoomed(a, 1.05);
            Open("http://switch.test/b");
            Assert.Equal(100, Ui(() => Slider.Value));
            App.Ui(() => Tabs.SelectedTab = a.Tab);
            Assert.Equal("http://switch.test/a", Ui(() => Addr.Text));
            Assert.Equal("http://switch.test/a", App.Field<string>("currentTitle"));
            Assert.Equal(105, Ui(() => Slider.Value));
            Key(Keys.Control | Keys.D0);
        }

        /// <summary>Opening an address a tab already shows selects that tab, and the pages still follow the window's
        /// size.</summary>
        [Fact]
        public void NewTab_AnOpenAddress_SelectsItsTab()
        {
            var a = Open("http://again.test/a");
            Open("http://again.test/b");
            Assert.Same(a.webBrowser, Ui(() => Form.AddNewBrowserTab("http://again.test/a")));
            TestDb.WaitFor(() => Ui(() => Form.CurTab == a));
            Assert.Same(a, Ui(() => Form.CurTab));
            var pages = App.Field<Control>("panelAllPages");
            App.Ui(() => Form.Height -= 40);
            try
            {
                Assert.Equal(Ui(() => pages.ClientSize), Ui(() => a.SplitContainer.Size));
            }
            finally
            {
                App.Ui(() => Form.Height += 40);
            }
        }

        // ---- navigation

        /// <summary>Enter in the address bar of a page's tab loads an address there, or searches other words with the
        /// default engine; the tab shows the page's title and history records it once.</summary>
        [Theory]
        [InlineData("addr.test/enter", "http://addr.test/enter")]
        [InlineData("two words", null)]
        public void AddressBar_Enter_LoadsTheAddressOrSearchesTheWords(string typed, string loaded)
        {
            loaded = loaded ?? GlobalConfig.SearchURL + "two%20words";
            var tab = Open("http://addr.test/start-" + typed.Length);
            Enter(Addr, typed);
            Func<long> rows = () => Convert.ToInt64(TestDb.Scalar("select count(*) from History where NetAddr = @p0", false, loaded));
            TestDb.WaitFor(() => rows() > 0);
            Assert.Same(tab, Ui(() => Form.CurTab));
            Assert.Equal(loaded, Url(tab));
            Assert.Equal(loaded, Ui(() => tab.Tab.Text));
            Assert.Equal(1L, rows());
        }

        /// <summary>Back and forward walk the tab's pages (address bar and buttons follow), F5 loads the page again, the
        /// home button shows the home page in the home tab.</summary>
        [Fact]
        public void BackForwardReloadHome_NavigateTheTab()
        {
            var tab = Open("http://nav.test/one");
            Enter(Addr, "http://nav.test/two");
            Loaded(tab, "http://nav.test/two");
            Click("btiBack");
            Assert.Equal("http://nav.test/one", Loaded(tab, "http://nav.test/one"));
            Assert.Equal("http://nav.test/one", Ui(() => Addr.Text));
            Assert.True(Ui(() => App.Field<ButtonItem>("btiForward").Enabled));
            Click("btiForward");
            Assert.Equal("http://nav.test/two", Loaded(tab, "http://nav.test/two"));
            int loads = 0;
            App.Ui(() => tab.webBrowser.FrameLoadEnd += (s, e) => loads++);
            Key(Keys.F5);
            TestDb.WaitFor(() => loads > 0);
            Assert.Equal(1, loads);
            Assert.Equal("http://nav.test/two", Url(tab));
            Click("btiHome");
            Assert.Same(App.Field<LxSuperTabItem>("homeTab"), Ui(() => Tabs.SelectedTab));
            Assert.Equal(GlobalConfig.RemoteConfig.HomePage, Url(Ui(() => Form.CurTab)));
        }

        /// <summary>A page the user asked for that cannot be loaded gives way to the cannot-connect page with the error;
        /// an aborted load keeps the page.</summary>
        [Theory]
        [InlineData(CefErrorCode.NameNotResolved, "域名无法解析")]
        [InlineData(CefErrorCode.AccessDenied, "denied")]
        [InlineData(CefErrorCode.Aborted, null)]
        public void LoadError_ShowsTheCannotConnectPage(CefErrorCode code, string error)
        {
            var url = "http://err.test/" + code;
            var tab = Open(url);
            App.Ui(() => tab.webBrowser.RaiseLoadError(url, code, "denied"));
            var expected = error == null ? url : GlobalConfig.RemoteConfig.CannotConnectURL
                + $"?ErrorCode={code}&Error={Uri.EscapeDataString(error)}&path={Uri.EscapeDataString(url)}";
            Assert.Equal(expected, Loaded(tab, expected));
        }

        /// <summary>A server that cannot be reached (502) gives the cannot-connect page; a missing page (404) stays and
        /// becomes the tab's error address.</summary>
        [Theory]
        [InlineData(502)]
        [InlineData(404)]
        public void ServerResponse_CannotConnectOrNotFound(int status)
        {
            var url = "http://down.test/" + status;
            var tab = Open(url);
            App.Ui(() => tab.webBrowser.RaiseResponse(url, status));
            var expected = status == 502 ? GlobalConfig.RemoteConfig.CannotConnectURL + "?path=" + url : url;
            Assert.Equal(expected, Loaded(tab, expected));
            Assert.Equal(status == 502 ? null : url, tab.ErrorURL);
        }

        /// <summary>A link to a new window opens it in a tab of its own; window.open with a size gets a popup tab that
        /// hosts the engine's popup browser.</summary>
        [Theory]
        [InlineData(0)]
        [InlineData(400)]
        public void Popup_OpensInATab(int width)
        {
            var opener = Open("http://popup.test/opener-" + width);
            var target = "http://popup.test/target-" + width;
            var cancelled = Ui(() => opener.webBrowser.RaisePopup(target, WindowOpenDisposition.NewForegroundTab, true, new PopupFeatures { Width = width, Height = width }));
            TestDb.WaitFor(() => Ui(() => Form.CurTab != opener));
            var tab = Ui(() => Form.CurTab);
            Assert.Equal(width == 0, cancelled);
            Assert.Equal(width > 0, tab.webBrowser is ChromiumWebBrowserPopup && Ui(() => Form.CurBrowser.IsPopup));
            Assert.Equal(target, Loaded(tab, target));
            Assert.Equal(target, Ui(() => tab.Tab.Text));
            Assert.Equal(target, Ui(() => Addr.Text));
        }

        /// <summary>F11 shows only the page (bars hidden); Esc brings the bars back.</summary>
        [Fact]
        public void FullScreen_F11HidesTheBars_EscRestoresThem()
        {
            Open("http://full.test/");
            var bars = new[] { "panelTab", "panelAddrSearch", "panelBookmark" }.Select(n => App.Field<Control>(n)).ToArray();
            var heights = Ui(() => bars.Select(b => b.Height).ToArray());
            Key(Keys.F11);
            Assert.True(App.Field<bool>("mIsFullscreenMode"));
            Assert.All(Ui(() => bars.Select(b => b.Height).ToArray()), h => Assert.Equal(0, h));
            Assert.False(Ui(() => App.Field<Control>("PanelStatus").Visible));
            Key(Keys.Escape);
            Assert.False(App.Field<bool>("mIsFullscreenMode"));
            Assert.Equal(heights, Ui(() => bars.Select(b => b.Height).ToArray()));
            Assert.True(Ui(() => App.Field<Control>("PanelStatus").Visible));
        }

        // ---- search box, suggestions

        /// <summary>Choosing an engine from the list shows it and opens its page; the search box then searches its words
        /// with it in a new tab.</summary>
        [Fact]
        public void SearchBox_SearchesWithTheChosenEngine()
        {
            var tab = Open("http://search.test/box");
            App.Ui(() => App.Field<ButtonItem>("btiSearchEngines").SubItems.OfType<ButtonItem>().Single(i => i.Text == "必应").RaiseClick());
            Assert.Equal("必应", Ui(() => App.Field<ButtonItem>("btiSearchEngines").Text));
            Assert.Equal("https://cn.bing.com/search?q=", Loaded(tab, "https://cn.bing.com/search?q="));
            var box = App.Field<LxTextBox>("tbiSearch").TextBox;
            App.Ui(() => box.Text = "a&b");
            Call(box, "OnKeyPress", new KeyPressEventArgs('\r'));
            TestDb.WaitFor(() => Ui(() => Form.CurTab != tab));
            Assert.Equal("https://cn.bing.com/search?q=a%26b", Loaded(Ui(() => Form.CurTab), "https://cn.bing.com/search?q=a%26b"));
            App.Ui(() => App.Field<ButtonItem>("btiSearchEngines").SubItems.OfType<ButtonItem>().Single(i => i.Text == "百度").RaiseClick());
        }

        /// <summary>The engine marked default in the database is the one chosen at start and searches the address bar's words.</summary>
        [Fact]
        public void DefaultEngine_FromTheDatabase_SearchesTheAddressBarsWords()
        {
            var tab = Open("http://search.test/default");
            TestDb.Scalar("update SearchEngines set IsDefault = (title = '搜狗')");
            try
            {
                App.Call("InitSearchEngines");
                Assert.Equal("搜狗", Ui(() => App.Field<ButtonItem>("btiSearchEngines").Text));
                Enter(Addr, "default words");
                Assert.Equal("https://www.sogou.com/web?query=default%20words", Loaded(tab, "https://www.sogou.com/web?query=default%20words"));
            }
            finally
            {
                TestDb.Scalar("update SearchEngines set IsDefault = (title = '百度')");
                App.Call("InitSearchEngines");
            }
        }

        /// <summary>Typing in the address bar lists the navigation sites and visited pages that contain the text; clicking
        /// one opens it in a new tab.</summary>
        [Theory]
        [InlineData("sogou", "www.sogou.com", "http://www.sogou.com")]
        [InlineData("asso.test", "http://asso.test/seen", "http://asso.test/seen")]
        public void AddressSuggestions_FromSitesAndHistory_ClickOpensIt(string typed, string item, string opened)
        {
            TestDb.Scalar("insert into History (Title, NetAddr, CreateTime) values ('seen', 'http://asso.test/seen', datetime('now'))");
            var tab = Open("http://asso.test/typing-" + typed);
            var list = App.Field<AssoAddrEx>("mAssoAddr");
            App.Ui(() => { Addr.Focus(); Addr.Text = typed; });
            var hit = Ui(() => F<ItemPanel>(list, "mPanel").Items.OfType<LxButtonItem>().FirstOrDefault(i => i.url == item));
            Assert.NotNull(hit);
            App.Ui(() => hit.RaiseClick());
            TestDb.WaitFor(() => Ui(() => Form.CurTab != tab));
            Assert.False(Ui(() => list.Visible));
            Assert.Equal(opened, Url(Ui(() => Form.CurTab)));
        }

        // ---- zoom and page tools

        /// <summary>Ctrl+= and Ctrl+- (in the window or the page) zoom the page by 5%, shown on the status bar's slider;
        /// Ctrl+0 sets every tab back to 100%.</summary>
        [Fact]
        public void Zoom_CtrlPlusMinusAndZero()
        {
            var a = Open("http://zoom.test/keys-a");
            Key(Keys.Control | Keys.Oemplus);
            Zoomed(a, 1.05);
            var b = Open("http://zoom.test/keys-b");
            Key(Keys.Control | Keys.Oemplus);
            Zoomed(b, 1.05);
            Key(Keys.Control | Keys.Oemplus);
            Zoomed(b, 1.10);
            Assert.Equal(110, Ui(() => Slider.Value));
            Call(b.webBrowser, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.OemMinus)); // pressed in the page
            Zoomed(b, 1.05);
            Assert.Equal(LevelOf(1.05), Level(b), 6);
            Key(Keys.Control | Keys.D0);
            Assert.Equal(0, Level(a), 6);
            Assert.Equal(0, Level(b), 6);
            Assert.Equal(100, Ui(() => Slider.Value));
        }

        /// <summary>Clicking the status bar's zoom opens the zoom window: its slider zooms the tab, or every tab with "all
        /// pages" (kept in the settings); "100%" restores them.</summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ZoomWindow_ZoomsTheTabOrEveryTab(bool allPages)
        {
            var other = Open("http://zoom.test/window-other-" + allPages);
            var tab = Open("http://zoom.test/window-" + allPages);
            Call(F<Control>(Slider, "view").Controls[1], "OnClick", EventArgs.Empty); // the user's click on its label
            var zoom = Forms.frmPageZoom.instance;
            Assert.True(Ui(() => zoom.Visible));
            App.Ui(() => F<CheckBox>(zoom, "mAllPage").Checked = allPages);
            App.Ui(() => F<TrackBar>(zoom, "mTrack").Value = 150);
            Assert.Equal(LevelOf(1.5), Level(tab), 6);
            Assert.Equal(allPages ? LevelOf(1.5) : 0, Level(other), 6);
            Assert.Equal(allPages ? "1" : "0", GlobalConfig.ReadKey("isAllPage"));
            App.Ui(() => F<Button>(zoom, "mRestore").PerformClick());
            Assert.Equal(0, Level(tab), 6);
            App.Ui(() => F<CheckBox>(zoom, "mAllPage").Checked = false);
        }

        /// <summary>Ctrl+F opens the find bar on the page and counts the word in the page as the user types; Enter goes to
        /// the next match; Esc closes it, F3 opens it again.</summary>
        [Fact]
        public void FindInPage_CtrlFFinds_EscCloses_F3Reopens()
        {
            var tab = Open(TestDb.Serve(System.Text.Encoding.UTF8.GetBytes("<p>Ferret finds: a ferret, two ferrets, four ferret words</p>")));
            Key(Keys.Control | Keys.F);
            var bar = Ui(() => tab.webBrowser.FindSearchControl());
            Assert.True(Ui(() => bar.Visible));
            App.Ui(() => F<TextBox>(bar, "textSearch").Text = "ferret");
            TestDb.WaitFor(() => Ui(() => F<Label>(bar, "lblResult").Text) == "1/4");
            Assert.Equal("1/4", Ui(() => F<Label>(bar, "lblResult").Text));
            Call(F<TextBox>(bar, "textSearch"), "OnKeyDown", new KeyEventArgs(Keys.Enter));
            TestDb.WaitFor(() => Ui(() => F<Label>(bar, "lblResult").Text) == "2/4");
            Assert.Equal("2/4", Ui(() => F<Label>(bar, "lblResult").Text));
            Key(Keys.Escape);
            Assert.False(Ui(() => bar.Visible));
            Key(Keys.F3);
            Assert.True(Ui(() => bar.Visible));
        }

        /// <summary>A tab of an http page shows the icon its site serves.</summary>
        [Fact]
        public void Favicon_TheSitesIconShowsOnTheTab()
        {
            var tab = Open(Web.Value + "/page");
            TestDb.WaitFor(() => Ui(() => tab.Tab.Image?.Width) == 12);
            Assert.Equal(12, Ui(() => tab.Tab.Image?.Width));
        }

        /// <summary>F12 opens the developer tools beside the page with their close button; the tools button closes them,
        /// and so does the page menu's "close developer tools".</summary>
        [Fact]
        public void DevTools_F12Opens_ToolsButtonAndPageMenuClose()
        {
            var tab = Open("http://dev.test/");
            Func<bool> open = () => Ui(() => tab.HasDevTools && !tab.SplitContainer.Panel2Collapsed && App.Field<ButtonX>("btnCloseDT").Visible);
            Key(Keys.F12);
            Assert.True(open());
            Click("btiDevTools");
            Assert.False(open() || tab.HasDevTools);
            Key(Keys.F12);
            App.Ui(() => tab.webBrowser.RaiseContextMenu(new ContextMenuParams { PageUrl = "http://dev.test/" }, CefMenuCommand.CloseDevTools));
            Assert.False(open() || tab.HasDevTools);
        }

        /// <summary>Ctrl+U opens the page's source in a new tab, its address bar showing view-source:.</summary>
        [Fact]
        public void ViewSource_CtrlU_OpensTheSourceInANewTab()
        {
            var tab = Open("http://source.test/page");
            Key(Keys.Control | Keys.U);
            TestDb.WaitFor(() => Ui(() => Form.CurTab != tab));
            Assert.Equal("view-source:http://source.test/page", Url(Ui(() => Form.CurTab)));
            Assert.Equal("view-source:http://source.test/page", Ui(() => Addr.Text));
        }

        /// <summary>Ctrl+S asks where to save the page and saves it there.</summary>
        [Fact]
        public void SavePage_CtrlS_SavesWhereTheUserChose()
        {
            Open(Web.Value + "/saved.png");
            var file = Path.Combine(NewFolder(), "page.png");
            AnswerDialog(file);
            Key(Keys.Control | Keys.S);
            TestDb.WaitFor(() => File.Exists(file) && new FileInfo(file).Length > 0);
            Assert.Equal(Png, File.ReadAllBytes(file));
        }

        /// <summary>The page menu's copy-picture command puts the picture at its address on the clipboard.</summary>
        [Fact]
        public void CopyPicture_PutsThePictureOnTheClipboard()
        {
            var tab = Open(Web.Value + "/pictures");
            App.Ui(() => Clipboard.SetText("before"));
            var p = new ContextMenuParams { PageUrl = Web.Value + "/pictures", SourceUrl = Web.Value + "/image/a.png", MediaType = ContextMenuMediaType.Image };
            App.Ui(() => tab.webBrowser.RaiseContextMenu(p, CefMenuCommand.CopyPic));
            TestDb.WaitFor(() => Ui(() => Clipboard.ContainsImage()));
            Assert.True(Ui(() => Clipboard.ContainsImage()));
        }

        /// <summary>Ctrl+Shift+X shows the whole screen once; the rectangle dragged on it goes to the clipboard.</summary>
        [Fact]
        public void Screenshot_CopiesTheDraggedRectangle()
        {
            int shown = 0;
            bool done = false;
            App.Ui(() => Clipboard.SetText("before"));
            new Thread(() =>
            {
                for (Form cut, last = null; !done; last = cut ?? last)
                {
                    Thread.Sleep(100);
                    cut = Ui(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Cursor == Cursors.Cross && f.Visible && f != last));
                    if (cut == null) continue;
                    shown++;
                    Call(cut, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                    Call(cut, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 60, 40, 0));
                    Call(cut, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 60, 40, 0));
                }
            }) { IsBackground = true }.Start();
            Key(Keys.Control | Keys.Shift | Keys.X);
            done = true;
            Assert.Equal(1, shown);
            Assert.True(Ui(() => Clipboard.ContainsImage())); // Mono's clipboard hands no image back in the same program
        }

        /// <summary>A page's "save all images" hands their addresses to host.getAllImageUrls: the user picks a folder and
        /// the images are saved in a folder of the site's name under it.</summary>
        [Fact]
        public void SaveAllImages_SavesThemUnderTheChosenFolder()
        {
            var tab = Open("http://img.test/gallery");
            var dir = NewFolder();
            AnswerDialog(dir);
            App.Ui(() => tab.webBrowser.RaiseJsObjectCall("host", "getAllImageUrls", Web.Value + "/a.png\r\n" + Web.Value + "/b.png", "http://img.test/gallery", "img.test"));
            TestDb.WaitFor(() => Directory.GetFiles(dir, "*.png", SearchOption.AllDirectories).Length == 2);
            Assert.Equal(new[] { "a.png", "b.png" }, Directory.GetFiles(Path.Combine(dir, "img.test"), "*", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(n => n));
        }

        /// <summary>The "save photos" button asks for a folder and turns the option on (kept in the settings); the next
        /// click turns it off.</summary>
        [Fact]
        public void SavePhotosToggle_OnWithAFolder_OffOnTheNextClick()
        {
            var button = App.Field<ButtonItem>("btiPhotos");
            var dir = NewFolder();
            if (Ui(() => button.Checked))
                Click("btiPhotos");
            new Thread(() =>
            {
                frmPhotoOption f = null;
                TestDb.WaitFor(() => (f = Ui(() => Application.OpenForms.OfType<frmPhotoOption>().FirstOrDefault(x => x.Visible))) != null);
                App.Ui(() => { F<TextBox>(f, "mPath").Text = dir; f.Controls.OfType<Button>().First(b => b.Text == "打开").PerformClick(); });
            }) { IsBackground = true }.Start();
            Click("btiPhotos");
            Assert.True(Ui(() => button.Checked) && GlobalConfig.OpenPhotoSave);
            Assert.Equal("1", GlobalConfig.ReadKey("DefaultOpenPhotoSave"));
            Assert.Equal(dir, Helper.CommonSettings.DefaultPhotoSavePath);
            Click("btiPhotos");
            Assert.False(Ui(() => button.Checked) || GlobalConfig.OpenPhotoSave);
            Assert.Equal("0", GlobalConfig.ReadKey("DefaultOpenPhotoSave"));
        }

        // ---- helpers

        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        static MainForm Form => App.Form;
        static SuperTabStrip Tabs => App.Field<SuperTabStrip>("TabPages");
        static TextBox Addr => App.Field<LxTextBox>("mAddrBox").TextBox;
        static SliderItem Slider => App.Field<SliderItem>("sliderPageZoom");
        static T Ui<T>(Func<T> f) => App.Ui(f);
        static string Url(SharpTab t) => Ui(() => Form.GetBrowserByTab(t)?.MainFrame?.Url);
        // the tab's address once it has loaded url and stopped loading (the engine answers a load later)
        static string Loaded(SharpTab t, string url)
        {
            TestDb.WaitFor(() => Ui(() => Form.GetBrowserByTab(t) is IBrowser b && !b.IsLoading && b.MainFrame.Url == url));
            return Url(t);
        }
        static double Level(SharpTab t) => Ui(() => Form.GetBrowserByTab(t).GetZoomLevelAsync().Result);
        static double LevelOf(double percent) => Math.Log(percent, 1.2);
        // waits until the tab's delayed zoom is applied and the window takes the next zoom key (mZoomLevel cleared after it)
        static void Zoomed(SharpTab t, double percent) =>
            TestDb.WaitFor(() => Math.Abs(Level(t) - LevelOf(percent)) < 1e-6 && Ui(() => F<double>(Form, "mZoomLevel")) == -100);

        // a private field, also one declared by a base class
        static T F<T>(object o, string name)
        {
            for (var t = o.GetType(); ; t = t.BaseType)
                if (t.GetField(name, Any) is FieldInfo f)
                    return (T)f.GetValue(o);
        }

        static void Call(object o, string method, params object[] args) => App.Ui(() => o.GetType().GetMethod(method, Any).Invoke(o, args));
        static void Click(string item) => App.Ui(() => App.Field<BaseItem>(item).RaiseClick());

        // A key pressed in the window: its KeyDown runs the hot keys.
        static void Key(Keys keys) => Call(Form, "OnKeyDown", new KeyEventArgs(keys));

        static void Enter(TextBox box, string text) => App.Ui(() => { box.Text = text; Call(box, "OnKeyUp", new KeyEventArgs(Keys.Return)); });

        // Opens url in a new tab as the window does and waits until the tab is selected with its browser made and its page loaded.
        static SharpTab Open(string url)
        {
            var wb = Ui(() => Form.AddNewBrowserTab(url));
            TestDb.WaitFor(() => Ui(() => Form.CurWebBrowser == wb && wb.IsBrowserInitialized && !wb.IsLoading));
            return Ui(() => Form.CurTab);
        }

        // Answers the next folder or file dialog the window shows as the user would: the path, then OK.
        static void AnswerDialog(string path) => new Thread(() =>
        {
            Form d = null;
            TestDb.WaitFor(() => (d = Ui(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible && f.Modal))) != null);
            Thread.Sleep(500); // the dialog fills its lists first
            d.Invoke((Action)(() =>
            {
                var owner = F<CommonDialog>(d, "owner");
                if (owner is FolderBrowserDialog fb) { fb.SelectedPath = path; d.DialogResult = DialogResult.OK; return; }
                F<ComboBox>(owner, "fileNameComboBox").Text = path;
                F<Button>(owner, "openSaveButton").PerformClick();
            }));
        }) { IsBackground = true }.Start();

        // A web server on 127.0.0.1 for what the window fetches itself: every path answers a 1x1 PNG.
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");
        static readonly Lazy<string> Web = new Lazy<string>(() => TestDb.Serve(Png));

        static string NewFolder() => Directory.CreateDirectory(Path.Combine(TestDb.Home, "nav-" + Guid.NewGuid().ToString("N"))).FullName;
    }
}
