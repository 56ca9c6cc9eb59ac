using CefSharp;
using DevComponents.DotNetBar;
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
    /// What a new user meets on a fresh profile: the settings page and files the program ships.
    /// </summary>
    public class FreshProfileTests
    {
        static FreshProfileTests()
        {
            // The program's folder (Application.ExecutablePath) is the test runner's here; the build
            // copies the program's files beside the tests instead.
            typeof(MainForm).Assembly.GetType("FerretBrowser.SchemeResourceUtil")
                .GetField("appPath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Path.GetDirectoryName(typeof(FreshProfileTests).Assembly.Location));
        }

        static MainForm Form => App.Form;

        /// <summary>
        /// Main menu → settings opens the shipped page, whose bridge calls keep the download folder
        /// chosen in the dialog in the shipped prefs file and the default engine, both read back by
        /// fetchPrefs; a search from the address bar then uses that engine, and the search box does from
        /// the next start.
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

            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ferret-settings-dl")).FullName;
            AnswerFolderDialog(dir);
            App.Ui(() => page.RaiseJsObjectCall("jsSetting", "send", "selectDownloadLocation", null));
            Assert.Equal(dir, SettingHelper.DefaultSavePath);
            try
            {
                page.RaiseJsObjectCall("jsSetting", "send", "setDefaultSearchEngine", new object[] { 2 }.ToList());
                page.RaiseJsObjectCall("jsSetting", "send", "fetchPrefs", new object[] { "Preferences.prefsFetchedCallback" }.ToList());
                var scripts = App.Ui(() => page.ExecutedScripts.ToArray());
                Assert.Contains(scripts, x => x.StartsWith("Preferences.prefsFetchedCallback(") && x.Contains(dir));
                Assert.Contains(scripts, x => x.StartsWith("BrowserOptions.updateSearchEngines([") && x.EndsWith(",2,false);"));

                var addr = App.Field<LxTextBox>("mAddrBox").TextBox;
                App.Ui(() => { addr.Text = "engine words"; typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(addr, new object[] { new KeyEventArgs(Keys.Return) }); });
                TestDb.WaitFor(() => App.Ui(() => Form.CurTab.CurURL).Contains("engine"));
                Assert.Equal("https://www.sogou.com/web?query=engine%20words", App.Ui(() => Form.CurTab.CurURL));
                App.Call("InitSearchEngines"); // as at the next start
                Assert.Equal("搜狗", App.Ui(() => App.Field<ButtonItem>("btiSearchEngines").Text));
            }
            finally
            {
                page.RaiseJsObjectCall("jsSetting", "send", "setDefaultSearchEngine", new object[] { 0 }.ToList());
                App.Call("InitSearchEngines");
            }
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
