using System;
using System.Drawing;

namespace FerretBrowser
{
    /// <summary>
    /// 图形验证码: 4 位数字 Text 和画着它的 Image(加干扰线)。
    /// </summary>
    public class YZMHelper
    {
        public string Text { get; }
        public Image Image { get; }

        public YZMHelper()
        {
            Text = Rand.Number(4);
            var random = new Random(Guid.NewGuid().GetHashCode());
            var bmp = new Bitmap(72, 24);
            using (var g = Graphics.FromImage(bmp))
            using (var font = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold | FontStyle.Italic))
            {
                g.Clear(Color.White);
                for (int i = 0; i < 6; i++)
                    g.DrawLine(Pens.Silver, random.Next(bmp.Width), random.Next(bmp.Height), random.Next(bmp.Width), random.Next(bmp.Height));
                for (int i = 0; i < Text.Length; i++)
                    g.DrawString(Text[i].ToString(), font, Brushes.DarkBlue, 4 + i * 16, random.Next(0, 4));
            }
            Image = bmp;
        }
    }
}
