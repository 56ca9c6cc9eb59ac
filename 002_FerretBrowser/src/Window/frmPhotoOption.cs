using FerretBrowser.Common;
using Helper;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FerretBrowser
{
    /// <summary>
    /// 打开"保存网页图片"功能的对话框：选保存图片的文件夹。确定后打开功能并记下设置，回调 true；否则回调 false。
    /// </summary>
    public class frmPhotoOption : Form
    {
        private readonly Action<bool> mCallback;
        private readonly TextBox mPath = new TextBox { Location = new Point(12, 56), Width = 300 };
        private bool mOpen;

        public frmPhotoOption(Action<bool> callback)
        {
            mCallback = callback;
            Text = "保存图片";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 130);
            var browse = new Button { Text = "浏览...", Location = new Point(318, 54), AutoSize = true };
            var ok = new Button { Text = "打开", Location = new Point(228, 94), AutoSize = true };
            var cancel = new Button { Text = "取消", Location = new Point(312, 94), AutoSize = true, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] {
                new Label { Text = "打开后，将保存浏览网页中的所有图片到下面的文件夹：", Location = new Point(12, 20), AutoSize = true },
                mPath, browse, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            mPath.Text = CommonSettings.DefaultPhotoSavePath;
            browse.Click += (s, e) =>
            {
                var path = FileHelper.GetPathByFolderDialog("图片保存位置", mPath.Text, this);
                if (path.NoEmpty()) mPath.Text = path;
            };
            ok.Click += (s, e) =>
            {
                var path = mPath.Text.Trim();
                if (path.isEmpty()) return;
                FileHelper.CreateDirectory(path);
                CommonSettings.DefaultPhotoSavePath = path;
                GlobalConfig.OpenPhotoSave = true;
                GlobalConfig.WriteKey("DefaultOpenPhotoSave", "1");
                mOpen = true;
                Close();
            };
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            mCallback?.Invoke(mOpen);
        }
    }
}
