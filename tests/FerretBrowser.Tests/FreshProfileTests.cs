using CefSharp;
using FerretBrowser.Common;
using FerretBrowser.Controls;
using Helper.AlvoLin;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FerretBrowser.Tests
{
    /// <summary>
    /// What a new user meets on a fresh profile: the settings page and files the program ships, the
    /// main menu's 信奥查分 and About, the address suggestions' Esc.
    /// </summary>
    public class FreshProfileTests
    {
        static MainForm Form => App.Form;

        /// <summary>
        /// Main menu → settings opens the shipped page, whose bridge calls keep the download folder
        /// chosen in the dialog in the shipped prefs file and the default engine; a search from the
        /// address bar then uses that engine.
        /// </summary>
        [Fact]
        public void SettingsPage_Shipped_KeepsFolderAndEngine_AddressBarSearchesWithIt()
        {
            App.Call("OnMainMenuClick", MainMenuAction.Setting);
            TestDb.WaitFor(() => App.Ui(() => Form.CurTab?.CurURL) == Constants.SettingUrl);
            var page = App.Ui(() => Form.CurWebBrowser);
            var h = (ResourceHandler)Cef.RaiseSchemeRequest(Constants.SettingUrl);
            string html;
            using (var r = new StreamReader(h.Stream))
                html = r.ReadToEnd();
            foreach (var action in new[] { "fetchPrefs", "selectDownloadLocation", "setDefaultSearchEngine" })
                Assert.Contains("send('" + action + "'", html);

            var dir = Directory.CreateDirectory(Path.Combine(TestDb.Home, "settings-dl")).FullName;
            AnswerFolderDialog(dir);
            App.Ui(() => page.RaiseJsObjectCall("jsSetting", "send", "selectDownloadLocation", null));
            Assert.Equal(dir, SettingHelper.DefaultSavePath);
            try
            {
                page.RaiseJsObjectCall("jsSetting", "send", "setDefaultSearchEngine", new object[] { 2 }.ToList());
                var addr = App.Field<LxTextBox>("mAddrBox").TextBox;
                App.Ui(() => { addr.Text = "engine words"; typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(addr, new object[] { new KeyEventArgs(Keys.Return) }); });
                TestDb.WaitFor(() => App.Ui(() => Form.CurTab.CurURL).Contains("engine"));
                Assert.Equal("https://www.sogou.com/web?query=engine%20words", App.Ui(() => Form.CurTab.CurURL));
            }
            finally
            {
                page.RaiseJsObjectCall("jsSetting", "send", "setDefaultSearchEngine", new object[] { 0 }.ToList());
            }
        }

        /// <summary>The 信奥查分 tile's window finds the scores in the database's csp table.</summary>
        [Fact]
        public void Chafen_FindsScoresInTheCspTable()
        {
            TestDb.Scalar("insert into csp (ProvinceCode, Name, Code, GroupName, number, transfer, souvenir, work, Total, Sort, Grade, Awards) " +
                "values ('GD', @p0, 'GD-0001', 'J', 100, 90, 80, 70, 340, 1, 8, 1)", false, "查分测试");
            var chafen = OpenFromMenu<frmChafen>(MainMenuAction.AccountHelper);
            var list = App.Ui(() =>
            {
                chafen.Controls.OfType<TextBox>().Single().Text = "查分";
                chafen.Controls.OfType<Button>().Single().PerformClick();
                var items = chafen.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + " " + i.SubItems[8].Text).ToArray();
                chafen.Close();
                return items;
            });
            Assert.Equal(new[] { "查分测试 340" }, list);
        }

        /// <summary>About shows the product version.</summary>
        [Fact]
        public void About_ShowsTheProductVersion()
        {
            var about = OpenFromMenu<AboutBox>(MainMenuAction.About);
            var text = App.Ui(() => { var t = about.Controls.OfType<Label>().Single().Text; about.Close(); return t; });
            Assert.Contains("版本 8.0.9.15", text);
        }

        /// <summary>Esc in the address bar closes its suggestions.</summary>
        [Fact]
        public void AddressSuggestions_EscClosesThem()
        {
            var list = App.Field<AssoAddrEx>("mAssoAddr");
            var addr = App.Field<LxTextBox>("mAddrBox").TextBox;
            // a key pressed in the address bar reaches the window first (its hot keys), then the box
            Action<Keys> key = k => App.Ui(() => typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(addr, new object[] { Message.Create(addr.Handle, 0x100 /* WM_KEYDOWN */, (IntPtr)(int)k, IntPtr.Zero) }));
            var page = App.Ui(() => Form.AddNewBrowserTab("http://esc.test/"));
            TestDb.WaitFor(() => App.Ui(() => Form.CurWebBrowser == page && page.IsBrowserInitialized));
            App.Ui(() => addr.Focus());
            App.Ui(() => addr.Text = "sogou");
            Assert.True(App.Ui(() => list.Visible));
            key(Keys.Escape);
            Assert.False(App.Ui(() => list.Visible));
        }

        /// <summary>Runs the main menu's action for a tile that opens a modal window, and returns that window.</summary>
        static T OpenFromMenu<T>(MainMenuAction action) where T : Form
        {
            Form.BeginInvoke(new Action(() => typeof(MainForm).GetMethod("OnMainMenuClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { action })));
            T shown = null;
            TestDb.WaitFor(() => (shown = App.Ui(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible))) != null);
            Assert.NotNull(shown);
            return shown;
        }

        /// <summary>Answers the next folder dialog the window shows as the user would: the folder, then OK.</summary>
        static void AnswerFolderDialog(string path) => new Thread(() =>
        {
            Form d = null;
            TestDb.WaitFor(() => (d = App.Ui(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible && f.Modal))) != null);
            Thread.Sleep(500); // the dialog fills its lists first
            d.Invoke((Action)(() =>
            {
                var owner = (FolderBrowserDialog)d.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d);
                owner.SelectedPath = path;
                d.DialogResult = DialogResult.OK;
            }));
        }) { IsBackground = true }.Start();
    }
}
