/*
 * Shows a suggestion dropdown under an address text box. Each focused, trimmed edit queries the
 * navigation-station and history stores, merges the hits without repeating a url, and places the
 * list below an anchor control inside the parent. Attach must be called first, and the control
 * must already have a parent, because ShowList returns early without one. Arrow keys move a
 * highlight and write the chosen url into the box, while mSettingText stops that write from
 * rebuilding the list. Hidden items are parked in mOld and disposed on the next ShowList.
 */
using DevComponents.DotNetBar;
using FerretBrowser.Controls;
using FerretBrowser.entity;
using FerretBrowser.MyHelper;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FerretBrowser
{
    /// <summary>
    /// 联想列表的一项：常用网址(导航站)、历史记录或热词。
    /// </summary>
    public class LxButtonItem : ButtonItem
    {
        /// <summary>
        /// Height 26 must match the 26 pixels per row that ShowList uses to size the whole list.
        /// </summary>
        public LxButtonItem(UrlType type, string url, string word, string text) : base("asso", text)
        {
            urlType = type;
            this.url = url;
            this.word = word;
            Stretch = true;
            FixedSize = new Size(1, 26);
        }

        public UrlType urlType { get; }
        public string url { get; }
        public string word { get; }

        protected override Control CreateView()
        {
            // Rows start left-aligned on the window background, and SetSelected later swaps these
            // colours for the highlight.
            var b = (ButtonBase)base.CreateView();
            b.TextAlign = b.ImageAlign = ContentAlignment.MiddleLeft;
            b.BackColor = SystemColors.Window;
            return b;
        }

        internal void SetSelected(bool selected)
        {
            // Before the view is created, nothing changes.
            if (view != null) view.BackColor = selected ? SystemColors.Highlight : SystemColors.Window;
            if (view != null) view.ForeColor = selected ? SystemColors.HighlightText : SystemColors.WindowText;
        }
    }

    /// <summary>
    /// 地址栏下的联想列表：输入时从导航站和历史记录里找含输入文字的网址。上下键选择(选中项的网址填入输入框)，
    /// Esc/回车或离开输入框收起，点击一项发出 OnCellClicked。
    /// </summary>
    public class AssoAddrEx : UserControl
    {
        public delegate void OnCellClickedHandler(LxButtonItem button);
        public event OnCellClickedHandler OnCellClicked;

        /// <summary>
        /// Caps per source: up to 4 navigation hits and 6 history hits, so there are at most 10
        /// rows before duplicates are removed.
        /// </summary>
        private const int MaxOffen = 4, MaxHistory = 6;
        private readonly ItemPanel mPanel = new ItemPanel { Dock = DockStyle.Fill, LayoutOrientation = eOrientation.Vertical, BackColor = SystemColors.Window };
        private TextBox mTextBox;
        private Control mAlign, mAnchor;
        /// <summary>
        /// Items removed by HideList wait here until the next ShowList disposes them.
        /// </summary>
        private readonly List<LxButtonItem> mOld = new List<LxButtonItem>();
        /// <summary>
        /// Index into Items of the highlighted row; -1 means no row is highlighted.
        /// </summary>
        private int mSelected = -1;
        /// <summary>
        /// True while TextBox_KeyDown writes a url into the box, so the TextChanged handler does
        /// not requery using that url.
        /// </summary>
        private bool mSettingText;

        public AssoAddrEx()
        {
            Visible = false;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(mPanel);
            Leave += (s, e) => HideList();
        }

        /// <summary>
        /// textBox: 输入框；alignTo: 列表左边和宽度对齐的控件(null 为输入框)；panel: 列表放在它的下边。
        /// </summary>
        public void Attach(TextBox textBox, Control alignTo, Control panel)
        {
            mTextBox = textBox;
            mAlign = alignTo ?? textBox;
            mAnchor = panel ?? textBox;
            // Only edits made while the box has focus refresh the list, so text set while focus is
            // elsewhere does not open it.
            textBox.TextChanged += (s, e) => { if (!mSettingText && textBox.Focused) ShowList(textBox.Text.Trim()); };
            textBox.KeyDown += TextBox_KeyDown;
            // Deferred with BeginInvoke so focus has already moved when it is checked. If focus
            // went into this list, for example on a click on an item, the list stays open.
            textBox.Leave += (s, e) => BeginInvoke(new Action(() => { if (!ContainsFocus) HideList(); }));
        }

        private List<LxButtonItem> Items
        {
            get { return mPanel.Items.OfType<LxButtonItem>().ToList(); }
        }

        private void ShowList(string input)
        {
            HideList();
            // 上次的项在这里释放，不在它自己的 Click 里
            mOld.ForEach(i => i.Dispose());
            mOld.Clear();
            // Empty input leaves the list hidden.
            if (input.Length == 0) return;
            var items = new List<LxButtonItem>();
            // A failure in either store is swallowed, and the hits collected before the failure
            // are still shown.
            try
            {
                foreach (var e in NaviStation.getEntitys(MaxOffen, input))
                    items.Add(NewItem(UrlType.Offen, e.NetAddr, e.Title, e.FavIcon));
                foreach (var e in History.getEntitys(MaxHistory, input))
                    items.Add(NewItem(UrlType.History, e.NetAddr, e.Title, e.FavIcon));
            }
            catch (Exception) { }
            items = items.Where(i => !string.IsNullOrEmpty(i.url)).GroupBy(i => i.url.ToLower()).Select(g => g.First()).ToList();
            if (items.Count == 0 || Parent == null) return;
            mPanel.Items.AddRange(items.ToArray());
            // Positions go through screen coordinates into the parent's client area, so mAlign and
            // mAnchor may sit in different containers.
            var left = Parent.PointToClient(mAlign.PointToScreen(Point.Empty)).X;
            var top = Parent.PointToClient(mAnchor.PointToScreen(new Point(0, mAnchor.Height))).Y;
            // Width is at least 300. Height is 26 per row plus 2 for the single border, so 3 rows
            // give 80.
            SetBounds(left, top, Math.Max(mAlign.Width, 300), items.Count * 26 + 2);
            Visible = true;
            BringToFront();
        }

        private LxButtonItem NewItem(UrlType type, string url, string title, byte[] icon)
        {
            // Text is "title  -  url", or the url alone when the title is empty. The word argument
            // stays null for these items.
            var item = new LxButtonItem(type, url, null, string.IsNullOrEmpty(title) ? url : title + "  -  " + url)
            {
                Image = FavIconHelper.BytesToImage(icon, 16, 16)
            };
            // Hides before raising the event, so the handler sees a closed list. The clicked item
            // is only moved to mOld here and is disposed later.
            item.Click += (s, e) =>
            {
                HideList();
                OnCellClicked?.Invoke(item);
            };
            return item;
        }

        private void HideList()
        {
            Visible = false;
            Height = 0;
            mSelected = -1;
            mOld.AddRange(Items);
            mPanel.Items.Clear();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            var items = Items;
            // Keys pass through untouched when the list is hidden or empty.
            if (!Visible || items.Count == 0) return;
            // Esc and Enter close the list but are not marked handled, so the text box still
            // receives them.
            if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return)
            {
                HideList();
                return;
            }
            if (e.KeyCode != Keys.Down && e.KeyCode != Keys.Up) return;
            if (mSelected >= 0) items[mSelected].SetSelected(false);
            if (e.KeyCode == Keys.Down)
            {
                // Down wraps around. With 5 rows, -1 goes to 0 and 4 goes back to 0.
                mSelected = (mSelected + 1) % items.Count;
            }
            else if (mSelected < 0)
            {
                // Up with no row selected starts at the last row.
                mSelected = items.Count - 1;
            }
            else
            {
                // Adding Count before subtracting keeps the value non-negative. From 0 with 5
                // rows, this gives 4.
                mSelected = (mSelected + items.Count - 1) % items.Count;
            }
            items[mSelected].SetSelected(true);
            mSettingText = true;
            mTextBox.Text = items[mSelected].url;
            mTextBox.SelectionStart = mTextBox.TextLength;
            mSettingText = false;
            // Marking the key handled stops the text box from also moving the caret for the arrow.
            e.Handled = e.SuppressKeyPress = true;
        }
    }
}
