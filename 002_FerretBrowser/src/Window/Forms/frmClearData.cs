/*
 * A fixed dialog with three check boxes, all checked by default. The clear button runs ClearData
 * and closes with OK; Cancel or Escape closes without clearing. ClearData handles each box on its
 * own: it clears the History singleton, deletes cookies through the global cookie manager, and
 * removes the cache directory.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CefSharp;
using FerretBrowser.entity;
using Helper.AlvoLin;

namespace FerretBrowser.Forms
{
    /// <summary>
    /// 清除浏览数据（设置页 clearBrowserData 打开）：历史记录、Cookie、缓存文件
    /// </summary>
    public class frmClearData : Form
    {
        private readonly CheckBox chkHistory = new CheckBox { Text = "浏览历史记录", Checked = true, AutoSize = true, Left = 20, Top = 20 };
        private readonly CheckBox chkCookies = new CheckBox { Text = "Cookie 及其他网站数据", Checked = true, AutoSize = true, Left = 20, Top = 50 };
        private readonly CheckBox chkCache = new CheckBox { Text = "缓存的图片和文件", Checked = true, AutoSize = true, Left = 20, Top = 80 };

        public frmClearData()
        {
            Text = "清除浏览数据";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, 160);
            var btnClear = new Button { Text = "清除数据", Left = 110, Top = 120, Width = 80 };
            var btnCancel = new Button { Text = "取消", Left = 200, Top = 120, Width = 80, DialogResult = DialogResult.Cancel };
            btnClear.Click += (s, e) =>
            {
                ClearData();
                // Setting DialogResult closes the modal form, which happens only after clearing
                // has finished.
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { chkHistory, chkCookies, chkCache, btnClear, btnCancel });
            AcceptButton = btnClear;
            CancelButton = btnCancel;
        }

        public void ClearData()
        {
            if (chkHistory.Checked)
                ((History)History.getInstanceSingle()).Clear();
            if (chkCookies.Checked)
                Cef.GetGlobalCookieManager()?.DeleteCookies();
            if (chkCache.Checked)
            {
                try
                {
                    var dir = SettingHelper.CacheStoreDirectory;
                    // The delete is recursive, and an exception partway through is swallowed
                    // without a message, so some files can remain.
                    if (Directory.Exists(dir))
                        Directory.Delete(dir, true);
                }
                catch (Exception) { }//缓存文件可能正被占用
            }
        }
    }
}
