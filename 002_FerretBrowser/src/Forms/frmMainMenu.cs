/*
 * A popup main menu that lets the user pick a browser action and either reports the choice to its
 * owner through MainMenuClick or, for the default-browser item, handles it itself. The constructor
 * fills in the login header, and Load then builds one tile per MenuTile by cloning the designer's
 * template tile before sizing the form. Every choice disposes the form before acting, and losing
 * focus hides and disposes it too, so each instance serves a single opening. Setting the default
 * browser writes the http command under HKEY_CLASSES_ROOT and the UserChoice Progid for http and
 * https, then rewrites open commands for three types.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Metro;
using DevComponents.DotNetBar.Controls;
using FerretBrowser.Common;
using Microsoft.Win32;

namespace FerretBrowser.Forms
{
    public partial class frmMainMenu : TabParentForm
    {
        /// <summary>
        /// 异常
        /// </summary>
        private Exception ex = null;

        public frmMainMenu()
        {
            InitializeComponent();

            // Runs after InitializeComponent so the logged-in name and state replace the
            // designer's default label texts; when not logged in those defaults stay.
            InitByLoginState();
        }

        private void InitByLoginState()
        {
            ///已登录
            if (GlobalConfig.IsLogin)
            {
               lblUser.Text = GlobalConfig.UserName;
               lblState.Text = "已登录";
            }
        }

        /// <summary>
        /// 初始化按钮
        /// </summary>
        private void InitTile()
        {
            // The later Height assignment wins, so the tile panel ends as tall as the form is
            // wide.
            itemPanel.ItemSpacing = 0;
            itemPanel.MultiLine = true;
            itemPanel.Height = 300;

            itemPanel.Height = this.Width;

            if(menuPanel.Items.Count>0)
            {
                // Fits the form to the bottom of the docked menu list plus 16 pixels; e.g. a Top
                // of 323 and a Height of 211 give a form height of 550.
                this.Height = menuPanel.Top + menuPanel.Height + /*按钮下部空间*/16;
            }
        }


        /// <summary>
        /// Closing on Deactivate makes the menu dismiss itself as soon as focus moves elsewhere;
        /// after Dispose the instance can't be shown again.
        /// </summary>
        private void frmMainMenu_Deactivate(object sender, EventArgs e)
        {
            this.Visible = false;
            this.Dispose(true);
        }

        /// <summary>
        /// Indexed by position from Tiles, so its order must match TileLisTooltips and the Tiles
        /// initializer; each has nine entries.
        /// </summary>
        static string[] TileLisStrings = {
            "历史","书签","换肤","清理痕迹","下载","打印","设置","信奥查分","关于"
        };

        static string[] TileLisTooltips = {
            "打开历史记录","打开书签","打开换肤","清理痕迹","打开下载管理","打印当前网页","打开设置","打开信奥查分助手","里讯浏览器版本信息"
        };

        /// <summary>
        /// Carries a tile's action, caption, tooltip and icon, and is stored in the ButtonItem Tag
        /// so click and hover handlers can recover the action.
        /// </summary>
        class MenuTile
        {
            public MainMenuAction TileId;
            public string Title;
            public string Tooltip;

            public Bitmap Icon;
        }

        /// <summary>
        /// The array order is the order the tiles appear in itemPanel.
        /// </summary>
        private MenuTile[] Tiles = new MenuTile[] {
            new MenuTile{ TileId = MainMenuAction.History , Title = TileLisStrings[0],Tooltip= TileLisTooltips[0] ,Icon=Properties.Resources.menu_history  },
            new MenuTile{ TileId = MainMenuAction.Bookmark, Title = TileLisStrings[1], Icon = Properties.Resources.menu_Favorite,Tooltip = TileLisTooltips[1]},
            new MenuTile{ TileId = MainMenuAction.Skin, Title = TileLisStrings[2], Icon = Properties.Resources.menu_skin ,Tooltip = TileLisTooltips[2]},
            new MenuTile{ TileId = MainMenuAction.Clear, Title = TileLisStrings[3], Icon = Properties.Resources.menu_Clear ,Tooltip = TileLisTooltips[3]},


            new MenuTile{ TileId = MainMenuAction.Download, Title = TileLisStrings[4], Icon = Properties.Resources.menu_Download ,Tooltip = TileLisTooltips[4]},
            new MenuTile{ TileId = MainMenuAction.Print, Title = TileLisStrings[5], Icon = Properties.Resources.menu_Print ,Tooltip = TileLisTooltips[5]},
            new MenuTile{ TileId = MainMenuAction.Setting, Title = TileLisStrings[6], Icon = Properties.Resources.menu_setting ,Tooltip = TileLisTooltips[6]},
            
            

            new MenuTile{ TileId = MainMenuAction.AccountHelper, Title = TileLisStrings[7], Icon = Properties.Resources.menu_Account ,Tooltip = TileLisTooltips[7]},
            new MenuTile{ TileId = MainMenuAction.About, Title = TileLisStrings[8], Icon = Properties.Resources.menu_About ,Tooltip = TileLisTooltips[8]},
        };

        /// <summary>
        /// Raised with the chosen action after the form has already been disposed, so subscribers
        /// must not touch this form's controls.
        /// </summary>
        public event MainMenuClickDelegate MainMenuClick;
        public delegate void MainMenuClickDelegate(MainMenuAction action);

        private void InitActions()
        {
            // Clearing also removes the designer's template tile from the panel; the metroTileItem
            // field still references it, so it can be cloned below.
            itemPanel.Items.Clear();
            foreach (MenuTile t in this.Tiles)
            {
                // Each tile is a clone of the template, so it keeps the template's 72x72 size, top
                // image layout and styling while getting its own icon, text, tooltip and Click
                // handler.
                ButtonItem item = metroTileItem.Clone() as ButtonItem;
                item.Image = t.Icon;
                item.Text = t.Title;
                item.Tag = t;
                item.Tooltip = t.Tooltip;
                item.Click += Item_Click;

                itemPanel.Items.Add(item);
            }
        }

        private void Item_Click(object sender, EventArgs e)
        {
            ButtonItem item = sender as ButtonItem;
            MenuTile t = (MenuTile)item.Tag;

            // Dispose comes first, so the menu is gone before the owner reacts to the action.
            this.Dispose(true);
            MainMenuClick?.Invoke(t.TileId);
        }

        /// <summary>
        /// Scans every item and keeps the last whose tile action matches, returning null when none
        /// does; it casts each Tag to MenuTile, so every item must carry one.
        /// </summary>
        private BaseItem findItem(MainMenuAction tile)
        {
            BaseItem item = null;
            foreach (BaseItem i in itemPanel.Items)
            {
                if (((MenuTile)i.Tag).TileId == tile)
                {
                    item = i;
                }
            }
            return item;
        }

        private void metroTileItem_MouseLeave(object sender, EventArgs e)
        {
            ButtonItem item = sender as ButtonItem;
            var tile = (MenuTile)item.Tag;
            // Resets the hovered tile's text to the system control text colour.
            item.ForeColor =  SystemColors.ControlText;
        }

        private void metroTileItem_MouseEnter(object sender, EventArgs e)
        {
            ButtonItem item = sender as ButtonItem;
            var tile = (MenuTile)item.Tag;
        }

        /// <summary>
        /// The header panel, both labels and the picture share this handler, so a click anywhere in
        /// the login area requests the Login action.
        /// </summary>
        private void panelLogin_Click(object sender, EventArgs e)
        {
            this.Dispose(true);
            MainMenuClick?.Invoke(MainMenuAction.Login);
        }

        private void frmMainMenu_Load(object sender, EventArgs e)
        {
            
            // InitActions must run before InitTile, which sizes the form from the panels once the
            // tiles exist.
            InitActions();
            InitTile();
        }

        /// <summary>
        /// 跨线程调用，防止线程错误
        /// </summary>
        /// <param name="action"></param>
        public void InvokeIfNeeded(Action action)
        {
            // BeginInvoke queues the action on the UI thread and returns at once, so from another
            // thread the caller continues before it runs; on the UI thread the action runs
            // synchronously.
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        private void defaultMenuItem_MouseEnter(object sender, EventArgs e)
        {
            ButtonItem item = sender as ButtonItem;
        }

        private void defaultMenuItem_MouseLeave(object sender, EventArgs e)
        {
        }

        private void menuItemHelps_Click(object sender, EventArgs e)
        {
            this.Dispose(true);
            MainMenuClick?.Invoke(MainMenuAction.Helps);
        }

        private void menuItemFeeds_Click(object sender, EventArgs e)
        {
            this.Dispose(true);
            MainMenuClick?.Invoke(MainMenuAction.Feeds);
        }

        private void menuItemDevTools_Click(object sender, EventArgs e)
        {
            this.Dispose(true);
            MainMenuClick?.Invoke(MainMenuAction.DevTools);
        }

        private void menuItemDefaultBrowser_Click(object sender, EventArgs e)
        {
            this.Dispose(true);
            // Unlike the other items this raises no MainMenuClick; the prompt is owned by
            // MainForm.Instance, since this form has just been disposed.
            var result = MessageBox.Show(MainForm.Instance,"要将" + Application.ProductName + "设置为默认浏览器吗？","设置默认浏览器",MessageBoxButtons.OKCancel,MessageBoxIcon.Question);
            if(result == DialogResult.OK)
            {
                if(!this.SetDefaultBrowser())
                {
                    // A null ex gives an empty message body.
                    MessageBox.Show(ex?.Message ?? "", "错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void menuItemPageSearch_Click(object sender, EventArgs e)
        {
            this.Dispose(true);
            MainMenuClick?.Invoke(MainMenuAction.PageSearch);
        }

        private void menuItemPageZoom_Click(object sender, EventArgs e)
        {
            this.Dispose(true);
            MainMenuClick?.Invoke(MainMenuAction.PageZoom);
        }

        private void btnCheckNewVersion_Click(object sender, EventArgs e)
        {
            this.Dispose(true);
            MainMenuClick?.Invoke(MainMenuAction.CheckNewVersion);
        }

        /// <summary>
        /// 设置为默认浏览器
        /// </summary>
        /// <returns></returns>
        private bool SetDefaultBrowser()
        {
            string exePath = Application.ExecutablePath;
            string regPath1 = "http\\shell\\open\\command";
            string regPath2 = "http\\shell\\open\\ddeexec\\Application";
            string progId = "LxBrowser.Protocol";
            // Becomes true only when the HKEY_CLASSES_ROOT http command key exists and is written;
            // a later failure in the UserChoice writes is stored in ex but leaves the result true.
            bool isSuccess = false;
            RegistryKey key = null;
            try
            {
                key = Registry.ClassesRoot.OpenSubKey(regPath1, true);
                if (key != null)
                {
                    // The command has the form "exe" -- "%1", passing the URL after a --
                    // separator.
                    key.SetValue("", "\"" + exePath + "\" -- " + "\"%1\"");
                    key.Close();

                    key = Registry.ClassesRoot.OpenSubKey(regPath2, true);
                    if (key != null)
                    {
                        key.SetValue("", Application.ProductName);
                        key.Close();
                    }
                    isSuccess = true;
                }
                //重新设置www会关联的程序

                //位置 HKEY_CURRENT_USER\Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice
                RegistryKey urlKey = Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("Microsoft", true).OpenSubKey("Windows", true)
                    .OpenSubKey("Shell", true).OpenSubKey("Associations", true).OpenSubKey("UrlAssociations", true);
                // Any missing key along this chain makes OpenSubKey return null, and the next call
                // throws, which the catch below records in ex.
                urlKey.OpenSubKey("http", true).OpenSubKey("UserChoice", true).SetValue("Progid", progId);
                urlKey.OpenSubKey("https", true).OpenSubKey("UserChoice", true).SetValue("Progid", progId);
            }
            catch (Exception e)
            {
                if (key != null)
                    key.Close();
                // Only the last key opened is closed here; the exception is kept for the caller's
                // error message.
                ex = e;
            }
            ///尝试注册程序关联
            this.RegAllFileExt();
            return isSuccess;
        }

        /// <summary>
        /// 判断是否存在子节点
        /// </summary>
        /// <param name="key"></param>
        /// <param name="subKeyName"></param>
        /// <returns></returns>
        private static bool IsExistSubKey(RegistryKey key, string subKeyName)
        {
            // Compares names exactly with ==, so a name differing only in letter case is not
            // found, although registry names ignore case.
            string[] subKeyNames = key.GetSubKeyNames();
            foreach (string keyName in subKeyNames)
            {
                if (keyName == subKeyName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 文件类型
        /// </summary>
        private string[] MyTypes = new string[] { "htmlfile", "http", "https" };

        /// <summary>
        /// Calls RegFileExt for htmlfile, http and https, in that order.
        /// </summary>
        private void RegAllFileExt()
        {
            foreach (string mt in MyTypes)
            {
                RegFileExt(mt);
            }
        }

        /// <summary>
        /// 登记文件扩展名
        /// </summary>
        /// <returns></returns>
        private void RegFileExt(string MyType)
        {
            try
            {
                string programPath = Application.ExecutablePath; //应用程序路径
                // Skips the type entirely if the running executable's path doesn't exist as a
                // file.
                if (!File.Exists(programPath))
                {
                    return;
                }

                string Attribute = "\"" + programPath + "\" \"%1\"";

                RegistryKey classPath = Registry.ClassesRoot;

                // The type key is opened read-only; only its Shell\Open\Command subkey is opened
                // for writing.
                RegistryKey rkApp = classPath.OpenSubKey(MyType);

                if (rkApp != null)
                {
                    RegistryKey Key = rkApp.OpenSubKey("Shell\\Open\\Command", true);
                    if (Key != null)
                    {
                        // Writes only when the default value is absent or differs, so repeated
                        // calls leave an already matching command untouched.
                        if (Key.GetValue("") == null || Key.GetValue("").ToString() != Attribute)
                        {
                            Key.SetValue("", Attribute);
                            Key.Close();
                        }
                    }
                }
            }
            catch (Exception) { }
        }
    }
}
