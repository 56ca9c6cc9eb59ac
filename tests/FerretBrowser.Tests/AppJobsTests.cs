using DevComponents.DotNetBar;
using FerretBrowser.Common;
using FerretBrowser.Forms;
using Helper;
using Helper.AlvoLin;
using HelperUser;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FerretBrowser.Tests
{
    /// <summary>
    /// The window's own jobs: skins, the main menu, the settings page bridge, login, sync, remote
    /// config and notice, messages between instances.
    /// </summary>
    public class AppJobsTests
    {
        public AppJobsTests() { Assert.NotNull(App.Form); }

        static SuperTabItem Tab(string url) => (SuperTabItem)App.Call("findSuperTabItem", url);

        static void WaitSelected(string url) => TestDb.WaitFor(() => App.Ui(() => Tab(url) != null && Tab(url).IsSelected));

        /// <summary>Opens the main menu as its button does and clicks a tile (by action) or a named item.</summary>
        static frmMainMenu ClickMenu(string what)
        {
            App.Call("btiMenu_Click", null, EventArgs.Empty);
            return App.Ui(() =>
            {
                var menu = Application.OpenForms.OfType<frmMainMenu>().Last();
                var tile = App.Field<ItemPanel>(menu, "itemPanel").Items.Cast<BaseItem>()
                    .FirstOrDefault(i => App.Field<MainMenuAction>(i.Tag, "TileId").ToString() == what);
                if (tile != null)
                    tile.RaiseClick();
                else if (App.Field<object>(menu, what) is BaseItem item)
                    item.RaiseClick();
                else
                    typeof(frmMainMenu).GetMethod("panelLogin_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { null, EventArgs.Empty });
                return menu;
            });
        }

        /// <summary>Each tile and item of the main menu that opens a page opens it in a tab, and the menu goes away.</summary>
        [Theory]
        [InlineData("History", Constants.HistoryUrl)]
        [InlineData("Bookmark", Constants.BookmarkUrl)]
        [InlineData("Skin", Constants.SkinURL)]
        [InlineData("Setting", Constants.SettingUrl)]
        [InlineData("menuItemFeeds", "/feeds")]
        [InlineData("menuItemHelps", "/help")]
        [InlineData("panelLogin", "/account/login")]
        public void MainMenu_EachItemOpensItsPage(string item, string url)
        {
            url = url.StartsWith("/") ? TestDb.Url.Replace("127.0.0.1", "localhost") + url : url; // the stand-in's pages
            var menu = ClickMenu(item);
            WaitSelected(url);
            Assert.True(App.Ui(() => Tab(url).IsSelected));
            Assert.True(menu.IsDisposed);
        }

        /// <summary>The menu's zoom and find items show the zoom window and the current page's find bar.</summary>
        [Fact]
        public void MainMenu_ZoomAndFindItems()
        {
            ClickMenu("menuItemPageZoom");
            Assert.True(App.Ui(() => frmPageZoom.instance.Visible));
            ClickMenu("menuItemPageSearch");
            Assert.True(App.Ui(() => App.Form.CurWebBrowser.FindSearchControl()?.Visible == true));
        }

        static RadioButton Radio(SkinControl skin, string group, string name) =>
            App.Field<FlowLayoutPanel>(skin, group).Controls.OfType<RadioButton>().Single(r => r.Name == name);

        /// <summary>
        /// The skin tab's choices are saved to the style file at once and put back by the read the
        /// window makes at start; the skin menu saves its window style and tab style the same way.
        /// </summary>
        [Fact]
        public void Skin_ChoicesSavedToStyleFile_AndRestoredAtStart()
        {
            var form = App.Form;
            var tabs = App.Field<SuperTabStrip>("TabPages");
            var file = App.Field<string>("styleManagerFile");
            ClickMenu("Skin");
            TestDb.WaitFor(() => App.Field<SkinControl>("mSkinControl") != null);
            var skin = App.Field<SkinControl>("mSkinControl");
            try
            {
                App.Ui(() =>
                {
                    Radio(skin, "mStyles", "Office2007Black").Checked = true;
                    Radio(skin, "mTabStyles", "Office2010").Checked = true;
                    Radio(skin, "mTabColors", "Green").Checked = true;
                    App.Field<ColorPickerDropDown>(skin, "mPicker").SelectedColor = Color.Teal;
                });
                var saved = JsonConvert.DeserializeObject<LxStyleManager>(File.ReadAllText(file));
                Assert.Equal(eStyle.Office2007Black, saved.ManagerStyle);
                Assert.Equal(eSuperTabStyle.Office2010, saved.TabStyle);
                Assert.Equal(eTabItemColor.Green, saved.TabPredefinedColor);
                Assert.Equal(Color.Teal.ToArgb(), saved.ManagerColorTint.ToArgb());

                App.Ui(() =>
                {
                    form.styleManager.ManagerStyle = eStyle.Office2007Blue;
                    form.styleManager.ManagerColorTint = Color.Empty;
                    tabs.TabStyle = eSuperTabStyle.Office2007;
                    foreach (var t in tabs.Tabs.OfType<SuperTabItem>()) t.PredefinedColor = eTabItemColor.Default;
                });
                App.Call("ReadStyleFromFile", new object[] { null });
                App.Ui(() =>
                {
                    Assert.Equal(eStyle.Office2007Black, form.styleManager.ManagerStyle);
                    Assert.Equal(Color.Teal.ToArgb(), form.styleManager.ManagerColorTint.ToArgb());
                    Assert.Equal(eSuperTabStyle.Office2010, tabs.TabStyle);
                    Assert.All(tabs.Tabs.OfType<SuperTabItem>(), t => Assert.Equal(eTabItemColor.Green, t.PredefinedColor));
                });
                var empty = Path.GetTempFileName();
                Assert.Null(App.Call("ReadStyleFromFile", empty)); // a chosen skin file with no style is not loaded, nor copied
                File.Delete(empty);

                var menuItem = App.Ui(() => App.Field<ButtonX>("btnSkin").SubItems.OfType<CheckBoxItem>().Single(i => i.Name == "Office2007Silver"));
                App.Ui(() => menuItem.RaiseClick());
                Assert.Equal(eStyle.Office2007Silver, JsonConvert.DeserializeObject<LxStyleManager>(File.ReadAllText(file)).ManagerStyle);
                var tabStyles = App.Ui(() => App.Field<ButtonX>("btnSkin").SubItems.Cast<BaseItem>().Single(i => i.Name == "CustomTabStyle").SubItems.OfType<CheckBoxItem>().ToList());
                App.Ui(() => tabStyles.Single(i => i.Name == "Office2010").RaiseClick()); // the saved one first, so that Office2007 is a change
                App.Ui(() => tabStyles.Single(i => i.Name == "Office2007").RaiseClick());
                Assert.Equal(eSuperTabStyle.Office2007, JsonConvert.DeserializeObject<LxStyleManager>(File.ReadAllText(file)).TabStyle);
            }
            finally
            {
                App.Call("SkinControl_RestoreDefault");
            }
            Assert.Equal(eStyle.Office2007Blue, JsonConvert.DeserializeObject<LxStyleManager>(File.ReadAllText(file)).ManagerStyle);
        }

        /// <summary>
        /// The settings page's bridge ("jsSetting", bound on the settings tab) writes GlobalConfig keys
        /// and the prefs file, answers fetchPrefs with what is stored, and it and Helper's
        /// SettingHelper each keep the other's changes to the prefs file.
        /// </summary>
        [Fact]
        public void SettingsPage_WritesConfigAndPrefs_KeepingSettingHelpersChanges()
        {
            var prefs = FileHelper.SettingsPath + "\\Preferences.prefsFetchedCallback.json";
            string dl = Path.Combine(TestDb.Home, "dl"), pics = Path.Combine(TestDb.Home, "pics");
            SettingHelper.DefaultSavePath = dl; // in the shipped prefs file
            ClickMenu("Setting");
            WaitSelected(Constants.SettingUrl);
            var page = App.Ui(() => App.Form.CurWebBrowser);
            Action<string, object[]> send = (action, args) => page.RaiseJsObjectCall("jsSetting", "send", action, args.ToList());

            send("setIntegerPref", new object[] { "Snap.AutoSaveFormat", 2 });
            SettingHelper.PictureSavePath = pics;
            send("setIntegerPref", new object[] { "webkit.webprefs.default_fixed_font_size", 20 });
            send("setDefaultSearchEngine", new object[] { 1 });
            send("defaultFontSizeAction", new object[] { 18 });
            send("setBooleanPref", new object[] { "AutoCache", false });

            var json = JObject.Parse(File.ReadAllText(prefs));
            Assert.Equal(2, (int)json.SelectToken("Snap.AutoSaveFormat.value"));
            Assert.Equal(pics, (string)json.SelectToken("Snap.PictureSavePath.value"));
            Assert.Equal(20, (int)json.SelectToken("webkit.webprefs.default_font_size.value"));
            Assert.Equal(dl, SettingHelper.DefaultSavePath);
            Assert.Equal("2", GlobalConfig.ReadKey("Snap.AutoSaveFormat"));
            Assert.Equal("1", GlobalConfig.ReadKey("DefaultSearchEngineIndex"));
            Assert.False(GlobalConfig.AutoCacheForm);

            send("fetchPrefs", new object[] { "Preferences.prefsFetchedCallback" });
            var scripts = App.Ui(() => page.ExecutedScripts.ToArray());
            Assert.Contains(scripts, x => x.StartsWith("Preferences.prefsFetchedCallback({") && x.Contains(pics));
            Assert.Contains(scripts, x => x.StartsWith("BrowserOptions.updateSearchEngines(") && x.EndsWith(",1,false);"));
            Assert.Contains(scripts, x => x.StartsWith("BrowserOptions.setFontSize(") && x.Contains("18"));
            send("setDefaultSearchEngine", new object[] { 0 }); // the default engine again
        }
        static string Balloons() => App.Ui(() => string.Join("|", Application.OpenForms.OfType<LxBalloon>().Select(b => b.Text)));

        /// <summary>
        /// The login page's sign-in reaches the window as the account API's answer (headers Action and
        /// jsonUser): the user is kept in GlobalConfig, shown by the main menu and the account bridge,
        /// and the login form then offers to log out.
        /// </summary>
        [Fact]
        public void Login_ByTheAccountPage_KeepsAndShowsTheUser()
        {
            var user = new ApplicationUser { Id = "u-" + Guid.NewGuid().ToString("N"), UserName = "13912345678" };
            ClickMenu("panelLogin");
            var loginUrl = GlobalConfig.RemoteConfig.UserLoginUrl;
            WaitSelected(loginUrl);
            var page = App.Ui(() => App.Form.CurWebBrowser);
            var headers = new NameValueCollection { ["Action"] = "SignIn", ["jsonUser"] = AesUtils.Encrypt(JsonConvert.SerializeObject(user)) };
            App.Ui(() => page.RaiseResourceLoadComplete("https://api.vendor.example:8008/api/Account/SignIn", headers));

            Assert.True(GlobalConfig.IsLogin);
            Assert.Equal(user.Id, GlobalConfig.AppUser.Id);
            Assert.Equal(user.UserName, GlobalConfig.UserName);
            App.Call("btiMenu_Click", null, EventArgs.Empty);
            App.Ui(() =>
            {
                var menu = Application.OpenForms.OfType<frmMainMenu>().Last();
                Assert.Equal(user.UserName, App.Field<LabelX>(menu, "lblUser").Text);
                Assert.Equal("已登录", App.Field<LabelX>(menu, "lblState").Text);
                menu.Dispose();
                using (var login = new frmLogin())
                    Assert.Equal("退出登录(&O)", App.Field<ButtonX>(login, "btnLogin").Text);
            });
        }

        /// <summary>
        /// The SMS login form: the code is sent and the phone number signed in through the account
        /// API of the stand-in; the form then stores the user and closes.
        /// </summary>
        [Fact]
        public void LoginForm_SendsSmsCodeAndLogsIn()
        {
            var form = App.Ui(() => { var f = new frmLogin(); f.Show(); return f; });
            App.Ui(() =>
            {
                App.Field<TextBox>(form, "txtPhone").Text = "13700000001";
                App.Field<TextBox>(form, "textYzm").Text = App.Field<YZMHelper>(form, "yzmHelper").Text;
                Invoke(form, "txtActiveCode_ButtonCustomClick");
            });
            TestDb.WaitFor(() => Balloons().Contains("动态密码已经下发"));
            Assert.Contains("动态密码已经下发", Balloons());
            App.Ui(() =>
            {
                App.Field<TextBox>(form, "txtActiveCode").Text = "123456";
                Invoke(form, "btnLogin_Click");
            });
            TestDb.WaitFor(() => form.IsDisposed);
            Assert.True(form.IsDisposed);
            Assert.Equal("1", GlobalConfig.ReadKey("IsLogin"));
            Assert.Equal("13700000001", GlobalConfig.UserName);
            Assert.Equal("13700000001", (string)JObject.Parse(GlobalConfig.ReadKey("LoginUser"))["UserName"]);
        }

        /// <summary>The login form checks the phone number, the picture code and the SMS code's length before it calls the API.</summary>
        [Theory]
        [InlineData("1370000", true, "123456", "手机号不正确")]
        [InlineData("13700000002", false, "123456", "验证码不正确")]
        [InlineData("13700000002", true, "1234", "动态不正确")]
        public void LoginForm_ChecksItsInput(string phone, bool rightPicture, string code, string balloon)
        {
            using (var form = App.Ui(() => { var f = new frmLogin(); f.Show(); return f; }))
            {
                var picture = App.Field<YZMHelper>(form, "yzmHelper");
                App.Ui(() =>
                {
                    App.Field<TextBox>(form, "txtPhone").Text = phone;
                    App.Field<TextBox>(form, "textYzm").Text = rightPicture ? picture.Text : picture.Text + "x";
                    App.Field<TextBox>(form, "txtActiveCode").Text = code;
                    Invoke(form, "btnLogin_Click");
                });
                Assert.Contains(balloon, Balloons());
                Assert.False(form.IsDisposed);
                Assert.Equal(rightPicture, picture == App.Field<YZMHelper>(form, "yzmHelper"));
                App.Ui(() => form.Close());
            }
        }

        static void Invoke(object o, string method) =>
            o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
        /// <summary>
        /// Bookmarks the window adds are sent to the sync server, ones it deletes are deleted there,
        /// and at login (OnLogin) the window sends what is pending and fetches the rest back.
        /// </summary>
        [Fact]
        public void Sync_WindowSendsDeletesAndFetchesBookmarks()
        {
            GlobalConfig.AppUser = new ApplicationUser { Id = "sync-" + Guid.NewGuid().ToString("N"), UserName = "13600000000" };
            GlobalConfig.IsLogin = true;
            var bm = (entity.Bookmark)entity.Bookmark.getInstanceSingle();
            string kept = TestDb.Url + "/kept", deleted = TestDb.Url + "/deleted";
            var ids = new[] { kept, deleted }.Select(u => (long)App.Call("AddBookMark", u, "sync", false, 0L)).ToArray();
            Func<bool> uploaded = () => Convert.ToInt64(TestDb.Scalar("select count(*) from Bookmark where isUpload = 1 and ID in (@p0, @p1)", false, ids[0], ids[1])) == 2;
            TestDb.WaitFor(uploaded);
            Assert.True(uploaded());

            App.Form.AddNewBrowserTab(deleted);
            WaitSelected(deleted);
            App.Call("BookMarkAddOrDelUrl");
            Assert.False(bm.IsExist(deleted));
            Thread.Sleep(300); // the delete is posted in the background
            TestDb.Scalar("delete from Bookmark where ID = @p0", false, ids[0]);
            Assert.False(bm.IsExist(kept));

            App.Call("OnLogin", "13600000000");
            TestDb.WaitFor(() => bm.IsExist(kept));
            Assert.True(bm.IsExist(kept));
            Assert.False(bm.IsExist(deleted));
        }
        /// <summary>
        /// From the sync server: the site sort numbers (SortNo.json) that the database update at start
        /// fetches for a database older than 8.0.9.15, the remote config fetched when the account API answers AdSelector, and the notice
        /// page the window opens (once per notice URL) from that config.
        /// </summary>
        [Fact]
        public void RemoteConfig_SortNumbersForOldDatabase_ConfigOnAdSelector_NoticeOpened()
        {
            Func<long> sites = () => Convert.ToInt64(TestDb.Scalar("select count(*) from NaviStation where domain like 'sortno-%'"));
            GlobalConfig.DbVersion = "8.0.9.14"; // a database from before the 2020 sort numbers
            GlobalConfig.UpdateDataBaseBySql(); // as Program.Main does at start
            TestDb.WaitFor(() => sites() == 3);
            Assert.Equal(3, sites());
            Assert.Equal("Sort A", TestDb.Scalar("select Title from NaviStation where domain = 'sortno-a.example'"));
            Assert.Equal(1009999L, Convert.ToInt64(TestDb.Scalar("select Times from NaviStation where domain = 'sortno-a.example'")));
            Assert.Equal(42L, Convert.ToInt64(TestDb.Scalar("select Times from NaviStation where domain = 'sortno-c.example'")));

            var before = GlobalConfig.RemoteConfig;
            var notice = TestDb.Url + "/notice/" + Guid.NewGuid().ToString("N");
            before.NoticeUrl = notice; // what the server (this process) now serves
            try
            {
                App.Ui(() => App.Form.CurWebBrowser.RaiseResourceLoadComplete("https://api.vendor.example:8008/api/Ad", new NameValueCollection { ["Action"] = "AdSelector" }));
                TestDb.WaitFor(() => GlobalConfig.RemoteConfig != before);
                Assert.NotSame(before, GlobalConfig.RemoteConfig);
                Assert.Equal(notice, GlobalConfig.RemoteConfig.NoticeUrl);
                Assert.Contains(notice, AesUtils.Decrypt(GlobalConfig.ReadKey("PCActiveConfig")));

                App.Call("OpenNotice");
                WaitSelected(notice);
                Assert.True(App.Ui(() => Tab(notice).IsSelected));
                Assert.Equal(notice, GlobalConfig.ReadKey("LastNoticeUrl"));
            }
            finally
            {
                before.NoticeUrl = GlobalConfig.RemoteConfig.NoticeUrl = null;
            }
        }

        /// <summary>
        /// A second start of the program hands its arguments to the running window (named mutex,
        /// MainFormArgs file, OnMessageReceived); a WM_COPYDATA to the window's message form opens its
        /// URL too. The download manager's messages keep its window handle, and sending to it without
        /// user32 gives false instead of stopping the caller.
        /// </summary>
        [Fact]
        public void Messages_SecondStartAndOutsideMessagesOpenTheirUrls()
        {
            var url = TestDb.Url + "/second-start";
            var main = typeof(MainForm).Assembly.GetType("FerretBrowser.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            var second = new Thread(() => main.Invoke(null, new object[] { new[] { "--", url } }));
            second.Start();
            Assert.True(second.Join(5000));
            WaitSelected(url);
            Assert.True(App.Ui(() => Tab(url).IsSelected));

            var url2 = TestDb.Url + "/copydata";
            var cds = new COPYDATASTRUCT { dwData = (IntPtr)(int)ActionMsg.OpenNormalBrowser, cbData = (url2.Length + 1) * Marshal.SystemDefaultCharSize, lpData = url2 };
            var p = Marshal.AllocHGlobal(Marshal.SizeOf(cds));
            try
            {
                Marshal.StructureToPtr(cds, p, false);
                var msg = App.Field<frmMsg>("frmMsg");
                var args = App.Ui(() =>
                {
                    var a = new object[] { Message.Create(msg.Handle, wApi.WM_COPYDATA, IntPtr.Zero, p) };
                    typeof(frmMsg).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(msg, a);
                    return a;
                });
                Assert.Equal((IntPtr)1, ((Message)args[0]).Result);
                WaitSelected(url2);
                Assert.True(App.Ui(() => Tab(url2).IsSelected));
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }

            try
            {
                App.Ui(() =>
                {
                    var m = Message.Create(App.Form.Handle, 1124, IntPtr.Zero, (IntPtr)4242);
                    typeof(MainForm).GetMethod("DefWndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(App.Form, new object[] { m });
                });
                Assert.Equal((IntPtr)4242, DLCommon.BriteVoHandle);
                Assert.False(DLCommon.SendMessage(1124, App.Form.Handle));
            }
            finally
            {
                DLCommon.BriteVoHandle = IntPtr.Zero;
            }
        }
        /// <summary>
        /// Making the browser the default (behind the menu's confirmation box) registers the program
        /// as the open command of HKCR\http (Mono's registry) when that key is there; without it
        /// nothing is registered and the result is false.
        /// </summary>
        [Fact]
        public void MainMenu_DefaultBrowser_RegistersTheHttpCommand()
        {
            Func<bool> setDefault = () => App.Ui(() =>
            {
                using (var menu = new frmMainMenu())
                    return (bool)typeof(frmMainMenu).GetMethod("SetDefaultBrowser", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, null);
            });
            Assert.Null(Registry.ClassesRoot.OpenSubKey("http"));
            Assert.False(setDefault());
            try
            {
                Registry.ClassesRoot.CreateSubKey("http\\shell\\open\\command").Close();
                Assert.True(setDefault());
                using (var key = Registry.ClassesRoot.OpenSubKey("http\\shell\\open\\command"))
                    Assert.Equal("\"" + Application.ExecutablePath + "\" \"%1\"", key.GetValue("")); // RegFileExt writes last
            }
            finally
            {
                Registry.ClassesRoot.DeleteSubKeyTree("http");
            }
        }
    }
}
