using DevComponents.DotNetBar;
using FerretBrowser.Controls;
using FerretBrowser.Forms;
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
        /// Enter: a tab opens with it, the address bar shows it and history records it.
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

            var url = TestDb.Url + "/typed";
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
                Assert.Equal(url, tabs.SelectedTab.Text);
                Assert.Equal(url, form.CurTab.CurURL);
                Assert.Contains("127.0.0.1", addr.Text);
            });
            Assert.Equal(1L, Convert.ToInt64(TestDb.Scalar("select count(*) from History where NetAddr = @p0", false, url)));
        }

        /// <summary>
        /// At the window's start size the address box, the search box with its engine button and the
        /// history, app-centre and main-menu buttons are shown whole inside the window, and the main
        /// menu's button shows all nine tiles inside the menu.
        /// </summary>
        [Fact]
        public void Toolbar_AndMainMenuTiles_AreInsideTheirWindows()
        {
            App.Ui(() =>
            {
                Assert.True(Shown(App.Field<LxTextBox>("mAddrBox")));
                Assert.True(Shown(App.Field<LxTextBox>("tbiSearch")));
                foreach (var name in new[] { "btiSearchEngines", "btiHistory", "btiAppCenter", "btiMenu" })
                    Assert.True(Shown(View(App.Field<BaseItem>(name))), name);

                App.Field<ButtonItem>("btiMenu").RaiseClick();
                var menu = Application.OpenForms.OfType<frmMainMenu>().Last();
                var tiles = App.Field<ItemPanel>(menu, "itemPanel").Items.Cast<BaseItem>().ToList();
                Assert.Equal(9, tiles.Count);
                Assert.All(tiles, t => Assert.True(Shown(View(t)), t.Text));
                menu.Dispose();
            });
        }

        /// <summary>
        /// Of two tabs opened at once only the selected tab's page shows; a right press on the other
        /// tab makes the tab menu's "close this tab" close that tab.
        /// </summary>
        [Fact]
        public void QuickTabs_ShowOnePage_AndTabMenuActsOnTheRightClickedTab()
        {
            var tabs = App.Field<SuperTabStrip>("TabPages");
            var pages = App.Ui(() => new[] { App.Form.AddNewBrowserTab(TestDb.Url + "/quick-a"), App.Form.AddNewBrowserTab(TestDb.Url + "/quick-b") });
            TestDb.WaitFor(() => App.Ui(() => App.Form.CurWebBrowser == pages[1]));
            System.Threading.Thread.Sleep(300); // both tabs' 150 ms selection timers have run
            var tabA = App.Ui(() => tabs.Tabs.OfType<SuperTabItem>().Single(t => ((SharpTab)t.Tag).webBrowser == pages[0]));
            var tabB = App.Ui(() => tabs.SelectedTab);
            App.Ui(() => Assert.All(tabs.Tabs.OfType<SuperTabItem>().Where(t => t.AttachedControl != null), t => Assert.Equal(t == tabB, t.AttachedControl.Visible)));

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

        /// <summary>Visible, wider than a pixel and whole inside each of its parents.</summary>
        static bool Shown(Control c)
        {
            var r = c.RectangleToScreen(c.ClientRectangle);
            for (var p = c.Parent; p != null; p = p.Parent)
                if (!p.RectangleToScreen(p.ClientRectangle).Contains(r))
                    return false;
            return c.Visible && r.Width > 1;
        }
    }
}
