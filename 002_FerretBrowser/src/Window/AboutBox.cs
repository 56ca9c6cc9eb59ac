using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace FerretBrowser
{
    /// <summary>
    /// 关于：程序名、版本、版权和说明，取自程序集的特性。
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            var asm = Assembly.GetExecutingAssembly();
            string Attr<T>(Func<T, string> get) where T : Attribute => asm.GetCustomAttribute<T>() is T a ? get(a) : "";
            var title = Attr<AssemblyTitleAttribute>(a => a.Title);
            Text = "关于 " + (title.Length > 0 ? title : Application.ProductName);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 200);
            var ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(308, 162) };
            Controls.Add(new Label
            {
                Location = new Point(16, 16),
                Size = new Size(368, 136),
                Text = string.Join(Environment.NewLine, Attr<AssemblyProductAttribute>(a => a.Product), "版本 " + asm.GetName().Version,
                    Attr<AssemblyCopyrightAttribute>(a => a.Copyright), Attr<AssemblyCompanyAttribute>(a => a.Company), "", Attr<AssemblyDescriptionAttribute>(a => a.Description))
            });
            Controls.Add(ok);
            AcceptButton = CancelButton = ok;
        }
    }
}
