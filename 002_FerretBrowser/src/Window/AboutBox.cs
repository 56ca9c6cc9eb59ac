/*
 * Builds a fixed-size about dialog whose label lines come from the executing assembly's
 * attributes, read through Attr. A missing attribute gives an empty line instead of an error, so
 * the label keeps the same line layout.
 */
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
            var title = Attr<AssemblyTitleAttribute>(asm, a => a.Title);
            // An empty or absent title attribute falls back to the application's product name.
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
                Text = string.Join(Environment.NewLine, Attr<AssemblyProductAttribute>(asm, a => a.Product), "版本 " + asm.GetName().Version,
                    Attr<AssemblyCopyrightAttribute>(asm, a => a.Copyright), Attr<AssemblyCompanyAttribute>(asm, a => a.Company), "", Attr<AssemblyDescriptionAttribute>(asm, a => a.Description))
            });
            Controls.Add(ok);
            // Using one button as both accept and cancel button means Enter and Esc both close the
            // dialog with OK.
            AcceptButton = CancelButton = ok;
        }

        // 程序集的特性 T 经 get 取出的文字; 没有该特性时为 ""
        private static string Attr<T>(Assembly asm, Func<T, string> get) where T : Attribute
        {
            var attr = asm.GetCustomAttribute<T>();
            return attr != null ? get(attr) : "";
        }
    }
}
