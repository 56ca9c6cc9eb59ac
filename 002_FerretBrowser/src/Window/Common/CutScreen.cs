/*
 * Captures the whole virtual screen into a bitmap and shows it in a borderless topmost form
 * covering all monitors. A left-button drag picks a region, which is copied to the clipboard. The
 * mouse and key handlers share start and sel through their closures, and the modal ShowDialog
 * keeps PrintScrn blocked until the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FerretBrowser.Common
{
    /// <summary>
    /// 截图: 先拍下整个屏幕, 铺满屏幕显示, 用鼠标拖出的矩形复制到剪贴板; Esc 或右键取消。
    /// </summary>
    public static class CutScreen
    {
        public static void PrintScrn()
        {
            var bounds = SystemInformation.VirtualScreen;
            using (var shot = new Bitmap(bounds.Width, bounds.Height))
            using (var form = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Bounds = bounds,
                TopMost = true, ShowInTaskbar = false, BackgroundImage = shot, Cursor = Cursors.Cross, KeyPreview = true })
            {
                using (var g = Graphics.FromImage(shot))
                    g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                Point start = Point.Empty;
                Rectangle sel = Rectangle.Empty;
                form.MouseDown += (s, e) =>
                {
                    if (e.Button == MouseButtons.Right) form.Close();
                    start = e.Location;
                };
                form.MouseMove += (s, e) =>
                {
                    if (e.Button != MouseButtons.Left) return;
                    // Normalizes the drag whatever its direction and clips it to the bitmap. For
                    // example, dragging from (50,40) to (10,90) gives a rectangle at x 10, y 40
                    // that is 40 wide and 50 high.
                    sel = Rectangle.Intersect(Rectangle.FromLTRB(Math.Min(start.X, e.X), Math.Min(start.Y, e.Y), Math.Max(start.X, e.X), Math.Max(start.Y, e.Y)),
                        new Rectangle(Point.Empty, shot.Size));
                    form.Invalidate();
                };
                form.Paint += (s, e) =>
                {
                    if (sel.Width > 0) e.Graphics.DrawRectangle(Pens.Red, sel);
                };
                form.MouseUp += (s, e) =>
                {
                    // Drags smaller than 2 pixels in either direction are ignored, and the form
                    // stays open for another try.
                    if (e.Button != MouseButtons.Left || sel.Width < 2 || sel.Height < 2) return;
                    // 剪贴板持有这张图(Mono 在取用时才读它), 所以不在这里释放
                    Clipboard.SetImage(shot.Clone(sel, shot.PixelFormat));
                    form.Close();
                };
                form.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Escape) form.Close();
                };
                form.ShowDialog();
            }
        }
    }
}
