// Stands in for DevComponents DotNetBar (not served): the bars, tab strip and controls as a small working replacement
// on plain WinForms. Items are laid out as ordinary controls; no custom drawing beyond the tab buttons and the ▾ of split buttons.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class ItemHost : Control, ISupportInitialize
    {
        internal static readonly ToolTip Tips = new ToolTip { ShowAlways = true };
        private int init;
        private HashSet<Control> shown = new HashSet<Control>();
        private readonly Button overflow = new Button { Text = "»", FlatStyle = FlatStyle.Flat, Visible = false };
        private readonly List<BaseItem> overflowItems = new List<BaseItem>();
        public ItemHost()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true); Items = new SubItemsCollection(null); Items.Changed += OnItemsChanged;
            // the overflow button pops the items the bar has no room for
            overflow.FlatAppearance.BorderSize = 0;
            overflow.Click += (s, e) => { var m = new ContextMenuStrip(); foreach (var i in overflowItems) BaseItem.AddMenuItem(m.Items, i); m.Show(overflow, new Point(0, overflow.Height)); };
        }
        public SubItemsCollection Items { get; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
        public bool AntiAlias { get; set; }
        public bool ContainerControlProcessDialogKey { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }
        public int PaddingBottom { get; set; }
        protected virtual bool Vertical => false;
        protected virtual bool Wrap => false;
        protected virtual int Spacing => 1;
        public void BeginInit() => init++;
        public void EndInit() { if (--init <= 0) { init = 0; Relayout(); } }
        public void BeginUpdate() => init++;
        public void EndUpdate() => EndInit();
        public void RecalcSize() => Relayout();
        protected virtual void OnItemsChanged() { foreach (BaseItem i in Items) i.ContainerControl = this; Relayout(); }
        protected override void OnResize(EventArgs e) { base.OnResize(e); Relayout(); }
        protected virtual System.Collections.Generic.IEnumerable<BaseItem> LaidOut() => Items.Cast<BaseItem>();
        public override Size GetPreferredSize(Size proposed)
        {
            int w = PaddingLeft + PaddingRight, h = 0;
            foreach (var i in LaidOut().Where(i => i.Visible)) { var s = ItemSize(i); w += s.Width + Spacing; h = Math.Max(h, s.Height); }
            return new Size(w, h + PaddingTop + PaddingBottom);
        }
        protected virtual Size ItemSize(BaseItem i) => i.PreferredSize();
        const int MinStretch = 100, OverflowWidth = 16;
        internal virtual void Relayout()
        {
            if (init > 0 || IsDisposed) return;
            SuspendLayout();
            var items = LaidOut().ToList();
            var views = new HashSet<Control>(items.Select(i => i.GetView()));
            foreach (var v in shown.Where(v => !views.Contains(v)).ToList()) if (v.Parent == this) Controls.Remove(v);
            shown = views;
            foreach (var i in items) { var v = i.GetView(); i.ContainerControl = this; if (v.Parent != this) Controls.Add(v); }
            int x = PaddingLeft, y = PaddingTop, right = Width - PaddingRight, line = 0;
            var visible = items.Where(i => i.Visible).ToList();
            var sizes = visible.ToDictionary(i => i, i => ItemSize(i));
            // on one line the Stretch items share the width the others leave; a wrapped panel flows its Far items too
            int stretch = visible.Count(i => i.Stretch), rest = right - x - visible.Sum(i => (i.Stretch ? 0 : sizes[i].Width) + Spacing);
            // as in DotNetBar, the last items that leave a Stretch item under MinStretch go out of the bar (its overflow)
            foreach (var i in visible) i.GetView().Visible = true;
            overflowItems.Clear();
            for (var k = visible.Count - 1; !Vertical && !Wrap && stretch > 0 && rest / stretch < MinStretch && k >= 0; k--)
                if (!visible[k].Stretch && visible[k].ItemAlignment != eItemAlignment.Far)
                {
                    rest += sizes[visible[k]].Width + Spacing - (overflowItems.Count == 0 ? OverflowWidth + Spacing : 0);
                    visible[k].GetView().Visible = false; overflowItems.Insert(0, visible[k]); visible.RemoveAt(k);
                }
            foreach (var i in visible.Where(i => Wrap || i.ItemAlignment != eItemAlignment.Far))
            {
                var s = sizes[i];
                if (!Vertical && !Wrap && i.Stretch) s.Width = Math.Max(0, rest / stretch);
                if (Vertical) { i.GetView().SetBounds(x, y, i.Stretch || s.Width < 10 ? Math.Max(s.Width, Width - x - PaddingRight) : s.Width, s.Height); y += s.Height + Spacing; continue; }
                if (Wrap && x + s.Width > right && x > PaddingLeft) { x = PaddingLeft; y += line + Spacing; line = 0; }
                i.GetView().SetBounds(x, y + Math.Max(0, (Height - PaddingTop - PaddingBottom - s.Height) / 2) * (Wrap ? 0 : 1), s.Width, s.Height);
                x += s.Width + Spacing; line = Math.Max(line, s.Height);
            }
            overflow.Visible = overflowItems.Count > 0;
            if (overflow.Visible && overflow.Parent != this) Controls.Add(overflow);
            if (overflow.Visible) overflow.SetBounds(x, PaddingTop, OverflowWidth, Height - PaddingTop - PaddingBottom);
            foreach (var i in visible.Where(i => !Wrap && i.ItemAlignment == eItemAlignment.Far).Reverse())
            {
                var s = sizes[i]; right -= s.Width;
                i.GetView().SetBounds(right, PaddingTop + Math.Max(0, (Height - PaddingTop - PaddingBottom - s.Height) / 2), s.Width, s.Height);
                right -= Spacing;
            }
            ResumeLayout(false);
        }
    }

    public class Bar : ItemHost
    {
        public eBarType BarType { get; set; }
        public int DockLine { get; set; }
        public eDockSide DockSide { get; set; }
        public bool IsMaximized { get; set; }
        public Color SingleLineColor { get; set; }
        public bool Stretch { get; set; }
        public bool WrapItemsDock { get; set; }
    }

    // The context menus of DotNetBar live on a hidden bar; each of its ButtonItems pops its SubItems.
    public class ContextMenuBar : Bar
    {
        public ContextMenuBar() { Visible = false; }
    }

    public class ItemPanel : ItemHost
    {
        public bool DragDropSupport { get; set; }
        public int ItemSpacing { get; set; }
        public eOrientation LayoutOrientation { get; set; }
        public bool MultiLine { get; set; }
        protected override bool Vertical => LayoutOrientation == eOrientation.Vertical;
        protected override bool Wrap => MultiLine;
        protected override int Spacing => ItemSpacing;
    }

    public class SuperTabItem : BaseItem
    {
        private Image image;
        private bool closeButtonVisible = true;
        public SuperTabStrip TabStrip => ContainerControl as SuperTabStrip;
        public Control AttachedControl { get; set; }
        public Image Image { get => image; set { image = value; if (view is Button b) b.Image = value; } }
        public bool EnableImageAnimation { get; set; }
        public eTabItemColor PredefinedColor { get; set; }
        public Icon Icon { get; set; }
        public bool CloseButtonVisible { get => closeButtonVisible; set { closeButtonVisible = value; TabStrip?.Relayout(); } }
        public Size FixedTabSize { get; set; }
        public eItemAlignment TextAlignment { get; set; }
        public bool IsSelected => TabStrip?.SelectedTab == this;
        public void ResetTabColor() => PredefinedColor = eTabItemColor.Default;
        protected override Control CreateView()
        {
            var b = new Button { FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true, UseMnemonic = false, TextImageRelation = TextImageRelation.ImageBeforeText };
            b.Image = Image;
            var close = new Label { Text = "×", AutoSize = false, Size = new Size(16, 16), Dock = DockStyle.Right, TextAlign = ContentAlignment.MiddleCenter, Cursor = Cursors.Hand };
            close.Click += (s, e) => TabStrip?.CloseTab(this);
            b.Controls.Add(close);
            // a left or right press selects the tab (so the tab strip's menu acts on it); a left press may start a drag
            b.MouseDown += (s, e) => { if ((e.Button == MouseButtons.Left || e.Button == MouseButtons.Right) && TabStrip != null) { TabStrip.SelectedTab = this; if (e.Button == MouseButtons.Left) TabStrip.BeginDrag(this); } };
            b.MouseUp += (s, e) => TabStrip?.EndDrag(b.PointToScreen(e.Location));
            b.Click += (s, e) => RaiseClick();
            return b;
        }
        internal void UpdateLook(bool closeVisible, Font font, Font selFont)
        {
            var b = (Button)GetView();
            b.Image = Icon?.ToBitmap() ?? Image; b.Text = Text; // as in DotNetBar, the Icon goes before the Image
            b.Controls[0].Visible = closeVisible && CloseButtonVisible;
            b.BackColor = IsSelected ? SystemColors.Window : SystemColors.Control;
            b.Font = IsSelected ? selFont ?? font ?? b.Font : font ?? b.Font;
            if (!string.IsNullOrEmpty(Tooltip)) Tips.SetToolTip(b, Tooltip);
        }
        private static ToolTip Tips => ItemHost.Tips;
    }

    public class SuperTabControlBox : BaseItem
    {
        public ButtonItem MenuBox { get; } = new ButtonItem("menuBox", "▾") { Visible = false };
        public ButtonItem CloseBox { get; } = new ButtonItem("closeBox", "×") { Visible = false };
    }

    public class SuperTabStrip : ItemHost
    {
        private BaseItem selected;
        private BaseItem dragged;
        public SuperTabStrip()
        {
            ControlBox.SubItems.Changed += () => { foreach (BaseItem i in ControlBox.SubItems) i.ItemAlignment = eItemAlignment.Far; Relayout(); };
            // the menu box pops one entry per tab; choosing one selects that tab
            ControlBox.MenuBox.Click += (s, e) =>
            {
                var m = new ContextMenuStrip();
                foreach (var t in Tabs.OfType<SuperTabItem>().Where(t => t.Visible)) m.Items.Add(new ToolStripMenuItem(t.Text, t.Icon?.ToBitmap() ?? t.Image, (o, a) => SelectedTab = t) { Checked = t.IsSelected });
                m.Show(ControlBox.MenuBox.view, new Point(0, ControlBox.MenuBox.view.Height));
            };
        }
        public SubItemsCollection Tabs => Items;
        public SuperTabControlBox ControlBox { get; } = new SuperTabControlBox();
        public bool AutoCloseTabs { get; set; } = true;
        public bool AutoSelectAttachedControl { get; set; } = true;
        public bool CloseButtonOnTabsAlwaysDisplayed { get; set; }
        public bool CloseButtonOnTabsVisible { get; set; }
        public Size FixedTabSize { get; set; }
        public bool ReorderTabsEnabled { get; set; }
        public Font SelectedTabFont { get; set; }
        public Font TabFont { get; set; }
        public Image TabCloseButtonHot { get; set; }
        public Rendering.SuperTabColorTable TabStripColor { get; set; } = new Rendering.SuperTabColorTable();
        public eSuperTabStyle TabStyle { get; set; }
        public int TabVerticalSpacing { get; set; }
        public event EventHandler<SuperTabMeasureTabItemEventArgs> MeasureTabItem;
        public event EventHandler<SuperTabStripSelectedTabChangedEventArgs> SelectedTabChanged;
        public event EventHandler<SuperTabStripSelectedTabChangingEventArgs> SelectedTabChanging;
        public event EventHandler<SuperTabStripTabItemCloseEventArgs> TabItemClose;
        public event EventHandler<SuperTabStripTabMovedEventArgs> TabMoved;
        public event EventHandler<SuperTabStripTabRemovedEventArgs> TabRemoved;
        public void ResetTabStripColor() => TabStripColor = new Rendering.SuperTabColorTable();

        public SuperTabItem SelectedTab { get => selected as SuperTabItem; set => SelectTab(value); }
        public int SelectedTabIndex { get => selected == null ? -1 : Tabs.IndexOf(selected); set { if (value >= 0 && value < Tabs.Count) SelectTab(Tabs[value]); } }
        private void SelectTab(BaseItem tab)
        {
            if (tab == selected || (tab != null && !Tabs.Contains(tab))) return;
            SelectTab(tab, selected);
        }
        private void SelectTab(BaseItem tab, BaseItem old)
        {
            if (tab != null && !(tab is SuperTabItem)) return;
            var e = new SuperTabStripSelectedTabChangingEventArgs(old, tab, eEventSource.Code);
            SelectedTabChanging?.Invoke(this, e);
            if (e.Cancel) return;
            selected = tab;
            // the selected tab's page shows alone (AutoSelectAttachedControl is about focus)
            foreach (var t in Tabs.OfType<SuperTabItem>().Concat(new[] { old as SuperTabItem }).Where(t => t?.AttachedControl != null)) t.AttachedControl.Visible = t == tab;
            Relayout();
            SelectedTabChanged?.Invoke(this, new SuperTabStripSelectedTabChangedEventArgs(old, tab, eEventSource.Code));
        }
        public bool CloseTab(SuperTabItem tab)
        {
            var e = new SuperTabStripTabItemCloseEventArgs(tab);
            TabItemClose?.Invoke(this, e);
            if (e.Cancel || !AutoCloseTabs) return false;
            Tabs.Remove(tab);
            return true;
        }
        private BaseItem[] last = new BaseItem[0];
        protected override void OnItemsChanged()
        {
            var now = Tabs.Cast<BaseItem>().ToArray();
            foreach (var t in last.Except(now))
            {
                t.view?.Parent?.Controls.Remove(t.view);
                if (t == selected)
                {
                    selected = null;
                    int at = Array.IndexOf(last, t);
                    var next = last.Take(at).Reverse().Concat(last.Skip(at + 1)).OfType<SuperTabItem>().FirstOrDefault(n => now.Contains(n));
                    if (next != null) SelectTab(next, t); else SelectedTabChanged?.Invoke(this, new SuperTabStripSelectedTabChangedEventArgs(t, null, eEventSource.Code));
                }
                TabRemoved?.Invoke(this, new SuperTabStripTabRemovedEventArgs(t)); // a moved tab is never among the removed
            }
            last = now;
            if (selected == null && now.OfType<SuperTabItem>().Any()) { base.OnItemsChanged(); SelectTab(now.OfType<SuperTabItem>().First()); return; }
            base.OnItemsChanged();
        }
        internal void BeginDrag(BaseItem t) { if (ReorderTabsEnabled) dragged = t; }
        internal void EndDrag(Point screen)
        {
            var t = dragged;
            if (t == null) return;
            var p = PointToClient(screen);
            var target = Tabs.Cast<BaseItem>().FirstOrDefault(i => i is SuperTabItem && i != t && i.view != null && i.view.Bounds.Contains(p.X, i.view.Top + 1));
            if (target != null) MoveTab(t, Tabs.IndexOf(target));
            dragged = null;
        }
        public void MoveTab(BaseItem tab, int index)
        {
            var old = Tabs.IndexOf(tab);
            if (old < 0 || old == index) return;
            dragged = tab;
            Tabs.Move(tab, index);
            dragged = null;
            TabMoved?.Invoke(this, new SuperTabStripTabMovedEventArgs(tab));
        }
        protected override System.Collections.Generic.IEnumerable<BaseItem> LaidOut() => Tabs.Cast<BaseItem>().Concat(ControlBox.SubItems.Cast<BaseItem>());
        private bool measuring;
        protected override Size ItemSize(BaseItem i)
        {
            if (!(i is SuperTabItem t)) return base.ItemSize(i);
            if (!measuring) { measuring = true; try { MeasureTabItem?.Invoke(this, new SuperTabMeasureTabItemEventArgs(t)); } finally { measuring = false; } }
            t.UpdateLook(CloseButtonOnTabsVisible, TabFont, SelectedTabFont);
            var f = t.FixedTabSize.Width > 0 ? t.FixedTabSize : FixedTabSize;
            int w = f.Width > 0 ? f.Width : Math.Min(200, t.GetView().PreferredSize.Width + 20);
            return new Size(w, t.FixedTabSize.Height > 0 ? t.FixedTabSize.Height : FixedTabSize.Height > 0 ? FixedTabSize.Height : Math.Max(24, Height - PaddingTop - PaddingBottom - 2));
        }
    }

    public class ButtonX : Button
    {
        private readonly ButtonItem popup = new ButtonItem();
        private int pressedX = -1;
        public ButtonX() { FlatStyle = FlatStyle.Flat; popup.PopupOpen += (s, e) => PopupOpen?.Invoke(this, e); }
        public eButtonColor ColorTable { get; set; }
        public bool FadeEffect { get; set; }
        public bool FocusCuesEnabled { get; set; }
        public Image HoverImage { get; set; }
        public ShapeDescriptor Shape { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public SubItemsCollection SubItems => popup.SubItems;
        public event EventHandler PopupOpen;
        private string tip;
        public string Tooltip { get => tip; set { tip = value; ItemHost.Tips.SetToolTip(this, value); } }
        /// <summary>
        /// An empty body in this stub, unlike DotNetBar's ButtonX, whose StopPulse ends the pulsing
        /// glow animation of the button.
        /// </summary>
        public void StopPulse() { }
        public void MoveToRightTop() { if (Parent != null) Location = new Point(Parent.ClientSize.Width - Width, 0); }
        protected override void OnMouseDown(MouseEventArgs e) { pressedX = e.X; base.OnMouseDown(e); }
        // split as a ButtonItem: the body raises Click, the expand part (▾) opens the sub-items
        protected override void OnClick(EventArgs e)
        {
            var x = pressedX; pressedX = -1;
            if (!popup.OnSplitClick(this, x)) base.OnClick(e);
        }
        protected override void OnPaint(PaintEventArgs e) { base.OnPaint(e); popup.DrawExpand(e.Graphics, this); }
    }

    public class LabelX : Label
    {
        // DotNetBar draws the text markup (<b>, <a>, <br/>); the stand-in keeps the text as set and draws and sizes it without its tags
        private bool drawing;
        public override string Text { get => drawing ? System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(base.Text, "<br ?/?>", "\n"), "<[^>]+>", "") : base.Text; set => base.Text = value; }
        protected override void OnPaint(PaintEventArgs e) { drawing = true; try { base.OnPaint(e); } finally { drawing = false; } }
        public override Size GetPreferredSize(Size proposedSize) { drawing = true; try { return base.GetPreferredSize(proposedSize); } finally { drawing = false; } }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
    }

    public class PanelEx : Panel
    {
        public ItemStyle Style { get; } = new ItemStyle();
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color DisabledBackColor { get; set; }
        public eScrollBarAppearance ScrollBarAppearance { get; set; }
        public bool TextMarkupEnabled { get; set; }
        /// <summary>
        /// Only Style.BackgroundImage is drawn here, either stretched over the client area or at
        /// its top right corner. DotNetBar's PanelEx also paints its style's background colours and
        /// border.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var img = Style.BackgroundImage;
            if (img != null) e.Graphics.DrawImage(img, Style.BackgroundImagePosition == eBackgroundImagePosition.Stretch ? ClientRectangle : new Rectangle(Width - img.Width, 0, img.Width, img.Height));
        }
    }

    public class StyleManager : Component
    {
        public StyleManager(IContainer container) { container?.Add(this); }
        public Color ManagerColorTint { get; set; }
        /// <summary>
        /// Stored only in this stub. DotNetBar's StyleManager applies this style to the DotNetBar
        /// controls of the application.
        /// </summary>
        public eStyle ManagerStyle { get; set; }
        public Metro.ColorTables.MetroColorGeneratorParameters MetroColorParameters { get; set; }
    }

    /// <summary>
    /// An empty component in this stub, unlike DotNetBar, whose SuperTooltip shows rich tooltips on
    /// the controls and items it is given.
    /// </summary>
    public class SuperTooltip : Component { }

    /// <summary>
    /// Only holds settings in this stub and never shows anything. DotNetBar's BalloonTip pops a
    /// balloon next to the controls that are given balloon text.
    /// </summary>
    public class BalloonTip : Component
    {
        public eAlertAnimation AlertAnimation { get; set; }
        public int AlertAnimationDuration { get; set; }
        public int DefaultBalloonWidth { get; set; }
        public bool ShowCloseButton { get; set; }
    }

    // A small borderless form showing its caption and text near the control or item it points at; it closes on a click
    // or after AutoCloseTimeOut seconds.
    public class Balloon : Form
    {
        private readonly Timer timer = new Timer();
        public Balloon()
        {
            FormBorderStyle = FormBorderStyle.None; ShowInTaskbar = false; TopMost = true; StartPosition = FormStartPosition.Manual;
            BackColor = SystemColors.Info; Size = new Size(220, 80);
            timer.Tick += (s, e) => { timer.Stop(); Close(); };
        }
        public bool AutoClose { get; set; }
        public int AutoCloseTimeOut { get; set; }
        /// <summary>
        /// Stored only in this stub: the balloon appears at once. DotNetBar's Balloon can animate
        /// its appearance.
        /// </summary>
        public eAlertAnimation AlertAnimation { get; set; }
        public int AlertAnimationDuration { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Font CaptionFont { get; set; }
        public Image CaptionImage { get; set; }
        public string CaptionText { get; set; }
        /// <summary>
        /// No close button is drawn in this stub; a click anywhere on the balloon closes it
        /// instead.
        /// </summary>
        public bool ShowCloseButton { get; set; }
        public eBallonStyle Style { get; set; }
        public override string Text { get => base.Text; set { base.Text = value; Invalidate(); } }
        private int CaptionHeight => string.IsNullOrEmpty(CaptionText) && CaptionImage == null ? 0 : 24;
        public void AutoResize()
        {
            var s = TextRenderer.MeasureText(Text ?? "", Font, new Size(300, 0), TextFormatFlags.WordBreak);
            Size = new Size(Math.Max(s.Width, TextRenderer.MeasureText(CaptionText ?? "", CaptionFont ?? Font).Width + 24) + 16, s.Height + CaptionHeight + 16);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = 6;
            if (CaptionImage != null) { e.Graphics.DrawImage(CaptionImage, 4, 4, 16, 16); x = 24; }
            TextRenderer.DrawText(e.Graphics, CaptionText ?? "", CaptionFont ?? new Font(Font, FontStyle.Bold), new Point(x, 6), ForeColor);
            TextRenderer.DrawText(e.Graphics, Text ?? "", Font, new Rectangle(6, CaptionHeight + 6, Width - 12, Height - CaptionHeight - 12), ForeColor, TextFormatFlags.WordBreak);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, BorderColor.IsEmpty ? SystemColors.ControlDark : BorderColor, ButtonBorderStyle.Solid);
        }
        protected override void OnClick(EventArgs e) { base.OnClick(e); Close(); }
        public void Show(bool focus) => ShowAt(Rectangle.Empty);
        public void Show(Control c) => Show(c, true);
        public void Show(Control c, bool focus) => ShowAt(c == null ? Rectangle.Empty : c.RectangleToScreen(c.ClientRectangle));
        public void Show(BaseItem item, bool focus)
        {
            var v = item?.view;
            ShowAt(v != null && v.Parent != null ? v.RectangleToScreen(v.ClientRectangle) : Rectangle.Empty);
        }
        private void ShowAt(Rectangle r)
        {
            if (StartPosition == FormStartPosition.Manual) Location = r.IsEmpty ? Cursor.Position : new Point(r.Left, r.Bottom);
            if (AutoClose && AutoCloseTimeOut > 0) { timer.Interval = AutoCloseTimeOut * 1000; timer.Start(); }
            base.Show();
        }
        protected override void Dispose(bool disposing) { if (disposing) timer.Dispose(); base.Dispose(disposing); }
    }

    public class ExpandableSplitter : Splitter
    {
        /// <summary>
        /// Stored only in this stub, a plain Splitter. DotNetBar's ExpandableSplitter collapses and
        /// expands this control when the splitter is clicked.
        /// </summary>
        public Control ExpandableControl { get; set; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class TabParentForm : Form { public bool Sizable { get; set; } }

    /// <summary>
    /// A plain GroupBox in this stub, so the three styles are never drawn. DotNetBar's GroupPanel
    /// paints its background, border and caption from them.
    /// </summary>
    public class GroupPanel : GroupBox
    {
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color DisabledBackColor { get; set; }
    }

    /// <summary>
    /// A plain PictureBox in this stub. DotNetBar's ReflectionImage also draws a mirrored
    /// reflection under the image.
    /// </summary>
    public class ReflectionImage : PictureBox
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
    }

    public class TextBoxX : TextBox
    {
        public TextBoxX()
        {
            ButtonCustom.Clicked += () => ButtonCustomClick?.Invoke(this, EventArgs.Empty);
        }
        public ElementStyle Border { get; } = new ElementStyle();
        public InputButtonSettings ButtonCustom { get; } = new InputButtonSettings();
        public InputButtonSettings ButtonCustom2 { get; } = new InputButtonSettings();
        public Color DisabledBackColor { get; set; }
        public bool PreventEnterBeep { get; set; }
        public Image WatermarkImage { get; set; }
        /// <summary>
        /// Stored only in this stub and never drawn. DotNetBar's TextBoxX shows the watermark while
        /// the box is empty.
        /// </summary>
        public string WatermarkText { get; set; }
        public event EventHandler ButtonCustomClick;
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            foreach (var b in new[] { ButtonCustom2, ButtonCustom }) Controls.Add(b.Button);
        }
    }

    public class InputButtonSettings
    {
        internal readonly Button Button = new Button { Dock = DockStyle.Right, Width = 22, FlatStyle = FlatStyle.Flat, Visible = false, Cursor = Cursors.Hand };
        internal event Action Clicked;
        public InputButtonSettings() { Button.FlatAppearance.BorderSize = 0; Button.Click += (s, e) => { if (Button.Enabled) Clicked?.Invoke(); }; }
        public bool Enabled { get => Button.Enabled; set => Button.Enabled = value; }
        public bool Visible { get => Button.Visible; set { Button.Visible = value; if (value && Button.Width < 22) Button.Width = 22; } }
        public string Text { get => Button.Text; set { Button.Text = value; if (!string.IsNullOrEmpty(value)) Button.Width = Math.Max(22, TextRenderer.MeasureText(value, Button.Font).Width + 8); } }
        public Image Image { get => Button.Image; set => Button.Image = value; }
        public string Symbol { get; set; }
        public Color SymbolColor { get; set; }
        public BaseItem ItemReference { get; set; }
        public string Tooltip { get => tip; set { tip = value; ItemHost.Tips.SetToolTip(Button, value); } }
        private string tip;
    }
}
