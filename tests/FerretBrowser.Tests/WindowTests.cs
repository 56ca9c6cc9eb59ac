using DevComponents.DotNetBar;
using FerretBrowser.Controls;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FerretBrowser.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Starts the browser as Program.Main does, types an address into the address bar and presses
        /// Enter: a tab opens with it, the address bar shows it, and the tab and history show the page's title.
        /// </summary>
        [Fact]
        public void Start_OpensHomeTab_AndTypedAddressLoadsIntoHistory()
        {
            var form = App.Form;
            Assert.True(App.Field<bool>("isLoadFinish"));
            var tabs = App.Field<SuperTabStrip>("TabPages");
            var homeTab = App.Field<LxSuperTabItem>("homeTab");
            var addr = App.Field<LxTextBox>("mAddrBox").TextBox;
            App.Ui(() =>
            {
                Assert.True(form.Visible);
                tabs.SelectedTab = homeTab;
                Assert.NotNull(form.CurWebBrowser);
            });

            var url = TestDb.Serve(System.Text.Encoding.UTF8.GetBytes("<html><head><title>Quokka\n &amp; Co</title></head><body>typed</body></html>")) + "/typed";
            App.Ui(() =>
            {
                addr.Text = url;
                typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(addr, new object[] { new KeyEventArgs(Keys.Return) });
            });
            TestDb.WaitFor(() => Convert.ToInt64(TestDb.Scalar("select count(*) from History where NetAddr = @p0", false, url)) > 0
                && App.Ui(() => tabs.SelectedTab != homeTab)); // the new tab is selected 150 ms later
            App.Ui(() =>
            {
                Assert.NotSame(homeTab, tabs.SelectedTab);
                Assert.Equal("Quokka & Co", tabs.SelectedTab.Text);
                Assert.Equal(url, form.CurTab.CurURL);
                Assert.Contains("127.0.0.1", addr.Text);
            });
            Assert.Equal("Quokka & Co", TestDb.Scalar("select group_concat(Title) from History where NetAddr = @p0", false, url));
        }

        /// <summary>A right press on a tab that is not selected makes the tab menu's "close this tab" close that tab.</summary>
        [Fact]
        public void TabMenu_ClosesTheRightClickedTab()
        {
            var tabs = App.Field<SuperTabStrip>("TabPages");
            var pages = App.Ui(() => new[] { App.Form.AddNewBrowserTab(TestDb.Url + "/quick-a"), App.Form.AddNewBrowserTab(TestDb.Url + "/quick-b") });
            TestDb.WaitFor(() => App.Ui(() => App.Form.CurWebBrowser == pages[1]));
            System.Threading.Thread.Sleep(300); // both tabs' 150 ms selection timers have run
            var tabA = App.Ui(() => tabs.Tabs.OfType<SuperTabItem>().Single(t => ((SharpTab)t.Tag).webBrowser == pages[0]));
            var tabB = App.Ui(() => tabs.SelectedTab);
            App.Ui(() =>
            {
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(View(tabA), new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                App.Field<ToolStripMenuItem>("menuCloseTab").PerformClick();
            });
            App.Ui(() =>
            {
                Assert.DoesNotContain(tabA, tabs.Tabs.Cast<BaseItem>());
                Assert.Contains(tabB, tabs.Tabs.Cast<BaseItem>());
            });
        }

        static Control View(BaseItem item)
        {
            return (Control)typeof(BaseItem).GetField("view", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item);
        }
    }
}
