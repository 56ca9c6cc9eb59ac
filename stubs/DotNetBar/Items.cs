// Stands in for DevComponents DotNetBar (not served): the items (BaseItem, ButtonItem, LabelItem, ...) as a small
// working replacement on plain WinForms. Each item shows as an ordinary control on a bar and as a menu entry in a popup.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class SubItemsCollection : CollectionBase
    {
        internal BaseItem Owner;
        internal event Action Changed;
        public SubItemsCollection(BaseItem owner) { Owner = owner; }
        public BaseItem this[int index] => (BaseItem)List[index];
        public int Add(BaseItem item) => List.Add(item);
        public void AddRange(BaseItem[] items) { foreach (var i in items) List.Add(i); }
        public void Insert(int index, BaseItem item) => List.Insert(index, item);
        public void Remove(BaseItem item) { if (List.Contains(item)) List.Remove(item); }
        public void RemoveRange(BaseItem[] items) { foreach (var i in items) Remove(i); }
        public bool Contains(BaseItem item) => List.Contains(item);
        public new System.Collections.Generic.IEnumerator<BaseItem> GetEnumerator() { foreach (BaseItem i in InnerList) yield return i; }
        public int IndexOf(BaseItem item) => List.IndexOf(item);
        internal void Move(BaseItem item, int index) { InnerList.Remove(item); InnerList.Insert(index, item); Changed?.Invoke(); }
        protected override void OnInsertComplete(int index, object value) { var i = (BaseItem)value; i.Parent = Owner; i.Collection = this; Changed?.Invoke(); }
        protected override void OnRemoveComplete(int index, object value) { var i = (BaseItem)value; if (i.Collection == this) { i.Parent = null; i.Collection = null; } Changed?.Invoke(); }
        protected override void OnClear() { foreach (BaseItem i in InnerList) if (i.Collection == this) { i.Parent = null; i.Collection = null; } }
        protected override void OnClearComplete() => Changed?.Invoke();
    }

    public class BaseItem : Component
    {
        private string text = "";
        private bool visible = true, enabled = true;
        protected internal Control view;
        public BaseItem()
        {
            SubItems = new SubItemsCollection(this);
            // the expand part comes with the first sub-item and goes with the last: only then does the item's look change
            SubItems.Changed += () => { if (SubItems.Count <= 1) { view?.Invalidate(); Host?.Relayout(); } };
        }
        public BaseItem(string name, string text) : this() { Name = name; this.text = text ?? ""; }
        public string Name { get; set; } = "";
        public object Tag { get; set; }
        private string tip;
        public string Tooltip { get => tip; set { tip = value; if (view != null) ItemHost.Tips.SetToolTip(view, value); } }
        public string KeyTips { get; set; }
        public bool BeginGroup { get; set; }
        public bool GlobalItem { get; set; }
        public bool Stretch { get; set; }
        public eItemAlignment ItemAlignment { get; set; }
        public Cursor Cursor { get; set; }
        public BaseItem Parent { get; internal set; }
        internal SubItemsCollection Collection;
        public object ContainerControl { get; internal set; }
        public SubItemsCollection SubItems { get; private set; }
        public bool IsDisposed { get; private set; }
        public virtual string Text { get => text; set { text = value ?? ""; if (view != null) view.Text = ShownText; } }
        internal virtual string ShownText => text;
        public bool Visible { get => visible; set { visible = value; if (view != null) view.Visible = value; Host?.Relayout(); } }
        public bool Enabled { get => enabled; set { enabled = value; if (view != null) view.Enabled = value; } }
        public Rectangle Bounds => view != null && view.Parent != null ? view.Bounds : Rectangle.Empty;
        public Size Size => view != null ? view.Size : GetView().PreferredSize;
        public int Width { get => Size.Width; set => GetView().Width = value; }
        public int Height { get => Size.Height; set => GetView().Height = value; }
        public event EventHandler Click, DoubleClick, MouseEnter, MouseLeave, TextChanged;
        public event MouseEventHandler MouseUp, MouseDown;

        internal ItemHost Host => ContainerControl as ItemHost;
        internal Control GetView()
        {
            if (view == null)
            {
                view = CreateView();
                if (!(this is ControlContainerItem)) view.Text = ShownText;
                view.Visible = visible; view.Enabled = enabled;
                view.MouseEnter += (s, e) => MouseEnter?.Invoke(this, e);
                view.MouseLeave += (s, e) => MouseLeave?.Invoke(this, e);
                view.MouseUp += (s, e) => MouseUp?.Invoke(this, e);
                // a button view raises no DoubleClick of its own: its second press stands for it
                view.MouseDown += (s, e) => { MouseDown?.Invoke(this, e); if (e.Clicks == 2 && view is ButtonBase) DoubleClick?.Invoke(this, e); };
                view.DoubleClick += (s, e) => DoubleClick?.Invoke(this, e);
                view.TextChanged += (s, e) => TextChanged?.Invoke(this, e);
                if (!string.IsNullOrEmpty(tip)) ItemHost.Tips.SetToolTip(view, tip);
            }
            return view;
        }
        protected virtual Control CreateView()
        {
            var l = new Label { AutoSize = true, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(2, 4, 2, 4) };
            l.Click += (s, e) => RaiseClick();
            return l;
        }
        internal virtual ToolStripItem CreateMenuItem()
        {
            var m = new ToolStripMenuItem(Text) { Enabled = enabled, Visible = visible, ToolTipText = Tooltip, Tag = this };
            if (SubItems.Count == 0) { m.Click += (s, e) => RaiseClick(); return m; }
            m.DropDownItems.Add(new ToolStripSeparator());
            m.DropDownOpening += (s, e) => { if (OnPopupOpen()) return; m.DropDownItems.Clear(); foreach (BaseItem i in SubItems) AddMenuItem(m.DropDownItems, i); };
            return m;
        }
        internal virtual Size PreferredSize() { var v = GetView(); return v is ButtonBase || v is Label ? v.PreferredSize : v.Size; }
        internal static void AddMenuItem(ToolStripItemCollection items, BaseItem i)
        {
            if (i.BeginGroup && items.Count > 0) items.Add(new ToolStripSeparator());
            items.Add(i.CreateMenuItem());
        }
        public virtual void RaiseClick() => OnClick(EventArgs.Empty);
        internal virtual bool OnPopupOpen() => false;
        protected virtual void OnClick(EventArgs e) => Click?.Invoke(this, e);
        public virtual void Focus() => GetView().Focus();
        public void RecalcSize() => Host?.Relayout();
        public virtual BaseItem Copy()
        {
            var c = (BaseItem)MemberwiseClone();
            c.view = null; c.Parent = null; c.Collection = null; c.ContainerControl = null;
            c.SubItems = new SubItemsCollection(c);
            foreach (BaseItem i in SubItems) c.SubItems.Add(i.Copy());
            return c;
        }
        public object Clone() => Copy();
        protected override void Dispose(bool disposing) { IsDisposed = true; if (disposing) view?.Dispose(); base.Dispose(disposing); }
    }

    public class ImageItem : BaseItem
    {
        private Image image;
        public ImageItem() { }
        public ImageItem(string name, string text) : base(name, text) { }
        public Image Image { get => image; set { image = value; if (view is ButtonBase b) { b.Image = value; b.Text = ShownText; } Host?.Relayout(); } }
        public int ImageIndex { get; set; } = -1;
        /// <summary>
        /// Stored only in this stub. DotNetBar shows this image while the mouse is over the item.
        /// </summary>
        public Image HoverImage { get; set; }
        public bool EnableImageAnimation { get; set; }
    }

    public class PopupItem : ImageItem
    {
        public PopupItem() { }
        public PopupItem(string name, string text) : base(name, text) { }
        public int PopupWidth { get; set; }
        public event EventHandler<PopupOpenEventArgs> PopupOpen;
        public ContextMenuStrip PopupMenu { get; private set; }
        internal override bool OnPopupOpen()
        {
            var e = new PopupOpenEventArgs();
            PopupOpen?.Invoke(this, e);
            return e.Cancel;
        }
        public void Popup(Point p)
        {
            if (OnPopupOpen()) return;
            PopupMenu = new ContextMenuStrip();
            foreach (BaseItem i in SubItems) AddMenuItem(PopupMenu.Items, i);
            PopupMenu.Show(p);
        }
    }

    public class ButtonItem : PopupItem
    {
        private Size fixedSize;
        public ButtonItem() { }
        public ButtonItem(string name, string text) : base(name, text) { }
        public bool AutoExpandOnClick { get; set; }
        public bool Checked { get; set; }
        public eButtonStyle ButtonStyle { get; set; }
        public eImagePosition ImagePosition { get; set; }
        public eHotTrackingStyle HotTrackingStyle { get; set; }
        public Size FixedSize { get => fixedSize; set { fixedSize = value; Host?.Relayout(); } }
        public Size ImageFixedSize { get; set; }
        public int ImagePaddingHorizontal { get; set; }
        public int SubItemsExpandWidth { get; set; } = 12;
        public bool HotFontBold { get; set; }
        public bool HotFontUnderline { get; set; }
        public Color ForeColor { get; set; }
        public Color HotForeColor { get; set; }
        /// <summary>
        /// Stored only in this stub. DotNetBar draws the symbol glyph on the button in place of an
        /// image.
        /// </summary>
        public string Symbol { get; set; }
        public Color SymbolColor { get; set; }
        public float SymbolSize { get; set; }
        public string OptionGroup { get; set; }
        public bool SuspendLayout { get; set; }
        public bool IsPulsing { get; private set; }
        public int PulseSpeed { get; set; }
        public bool StopPulseOnMouseOver { get; set; }
        /// <summary>
        /// Only sets the flag in this stub and draws nothing. DotNetBar animates a pulsing glow on
        /// the button until StopPulse is called.
        /// </summary>
        public void Pulse() => IsPulsing = true;
        public void StopPulse() => IsPulsing = false;
        // In the default style a button with an image shows the image alone; ImageAndText shows both.
        internal override string ShownText => ButtonStyle == eButtonStyle.Default && Image != null ? "" : Text;
        public override string Text { get => base.Text; set { base.Text = value; Host?.Relayout(); } }
        // A side of FixedSize that is 0 is sized automatically.
        internal override Size PreferredSize()
        {
            var v = GetView(); var t = TextRenderer.MeasureText(ShownText, v.Font);
            var s = new Size((ShownText.Length > 0 ? t.Width + 8 : 0) + (Image != null ? Image.Width + 8 : 0) + (SubItems.Count > 0 ? SubItemsExpandWidth : 0) + 4, Math.Max(t.Height, Image?.Height ?? 0) + 8);
            return new Size(fixedSize.Width > 0 ? fixedSize.Width : s.Width, fixedSize.Height > 0 ? fixedSize.Height : s.Height);
        }
        protected override Control CreateView()
        {
            var b = new Button { FlatStyle = FlatStyle.Flat, Image = Image, TextImageRelation = TextImageRelation.ImageBeforeText };
            b.FlatAppearance.BorderSize = 0;
            int pressedX = -1;
            b.MouseDown += (s, e) => pressedX = e.X;
            b.Click += (s, e) => { var x = pressedX; pressedX = -1; if (!OnSplitClick(b, x)) RaiseClick(); };
            b.Paint += (s, e) => DrawExpand(e.Graphics, b);
            return b;
        }
        // With sub-items and AutoExpandOnClick false a button is split: a click on its body raises Click only, a click on its
        // expand part (its last SubItemsExpandWidth pixels, drawn with ▾) pops the sub-items; AutoExpandOnClick pops them on any click.
        // Returns whether the click popped them.
        internal bool OnSplitClick(Control b, int x)
        {
            if (SubItems.Count == 0 || (!AutoExpandOnClick && x < b.Width - SubItemsExpandWidth)) return false;
            Popup(b.PointToScreen(new Point(0, b.Height)));
            return true;
        }
        internal void DrawExpand(Graphics g, Control b)
        {
            if (SubItems.Count > 0) TextRenderer.DrawText(g, "▾", b.Font, new Rectangle(b.Width - SubItemsExpandWidth, 0, SubItemsExpandWidth, b.Height), b.ForeColor);
        }
        internal override ToolStripItem CreateMenuItem()
        {
            var m = (ToolStripMenuItem)base.CreateMenuItem();
            m.Image = Image; m.Checked = Checked;
            return m;
        }
        public override void RaiseClick()
        {
            if (OptionGroup != null && Collection != null)
                foreach (var b in Collection.OfType<ButtonItem>().Where(b => b.OptionGroup == OptionGroup)) b.Checked = b == this;
            base.RaiseClick();
        }
    }

    public class LabelItem : BaseItem
    {
        public LabelItem() { }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public string Symbol { get; set; }
        public Color SymbolColor { get; set; }
        public float SymbolSize { get; set; }
        internal override ToolStripItem CreateMenuItem() => new ToolStripLabel(Text) { Visible = Visible };
    }

    public class CheckBoxItem : BaseItem
    {
        private bool isChecked;
        public CheckBoxItem() { }
        public CheckBoxItem(string name, string text) : base(name, text) { }
        public eCheckBoxStyle CheckBoxStyle { get; set; }
        public Color TextColor { get; set; }
        public event EventHandler<CheckBoxChangeEventArgs> CheckedChanged;
        // A radio item that becomes checked unchecks the others of its collection and reports itself as NewChecked.
        public bool Checked
        {
            get => isChecked;
            set
            {
                if (value == isChecked) return;
                if (value && CheckBoxStyle == eCheckBoxStyle.RadioButton && Collection != null)
                    foreach (var c in Collection.OfType<CheckBoxItem>().Where(c => c != this && c.isChecked && c.CheckBoxStyle == eCheckBoxStyle.RadioButton)) c.SetView(c.isChecked = false);
                SetView(isChecked = value);
                if (value || CheckBoxStyle != eCheckBoxStyle.RadioButton)
                    CheckedChanged?.Invoke(this, new CheckBoxChangeEventArgs { NewChecked = value ? this : null });
            }
        }
        private void SetView(bool v) { if (view is CheckBox c) c.Checked = v; if (view is RadioButton r) r.Checked = v; }
        protected override Control CreateView()
        {
            ButtonBase b = CheckBoxStyle == eCheckBoxStyle.RadioButton ? new RadioButton { Checked = isChecked, AutoCheck = false } : (ButtonBase)new CheckBox { Checked = isChecked, AutoCheck = false };
            b.AutoSize = true; b.Text = Text;
            b.Click += (s, e) => RaiseClick();
            return b;
        }
        internal override ToolStripItem CreateMenuItem()
        {
            var m = new ToolStripMenuItem(Text) { Checked = isChecked, Tag = this, ToolTipText = Tooltip };
            if (!TextColor.IsEmpty) m.ForeColor = TextColor;
            m.Click += (s, e) => RaiseClick();
            return m;
        }
        public override void RaiseClick()
        {
            Checked = CheckBoxStyle == eCheckBoxStyle.RadioButton || !Checked;
            base.RaiseClick();
        }
    }

    public class ControlContainerItem : BaseItem
    {
        private Control control;
        public ControlContainerItem() { }
        public bool AllowItemResize { get; set; }
        public eMenuVisibility MenuVisibility { get; set; }
        public Control Control { get => control; set { control = value; view = value; if (value != null) { value.Visible = Visible; } Host?.Relayout(); } }
        protected override Control CreateView() => control ?? new Panel { Size = new Size(1, 1) };
        internal override ToolStripItem CreateMenuItem() => new ToolStripControlHost(GetView());
    }

    public class TextBoxItem : BaseItem
    {
        public TextBoxItem() { }
        public TextBoxItem(string name, string text) : base(name, text) { }
        public TextBox TextBox => (TextBox)GetView();
        public override string Text { get => view != null ? view.Text : base.Text; set { base.Text = value; } }
        public int TextBoxWidth { get => GetView().Width; set => GetView().Width = value; }
        /// <summary>
        /// Stored only in this stub and never drawn. DotNetBar's TextBoxItem shows the watermark
        /// while its text box is empty.
        /// </summary>
        public string WatermarkText { get; set; }
        public Color WatermarkColor { get; set; }
        public Image WatermarkImage { get; set; }
        public eWatermarkBehavior WatermarkBehavior { get; set; }
        public event KeyEventHandler KeyDown;
        public void SelectAll() => TextBox.SelectAll();
        protected override Control CreateView()
        {
            var t = new TextBox { Width = 120 };
            t.KeyDown += (s, e) => KeyDown?.Invoke(this, e);
            return t;
        }
        internal override ToolStripItem CreateMenuItem() => new ToolStripControlHost(GetView());
    }

    public class SliderItem : BaseItem
    {
        private int value, min, max = 100;
        public SliderItem() { }
        public bool EnableMarkup { get; set; }
        public int LabelWidth { get; set; }
        public int Step { get; set; } = 1;
        public int Minimum { get => min; set { min = value; if (view != null) Track.Minimum = value; } }
        public int Maximum { get => max; set { max = value; if (view != null) Track.Maximum = value; } }
        public event CancelIntValueEventHandler ValueChanging;
        public event EventHandler ValueChanged;
        public int Value
        {
            get => value;
            set
            {
                value = Math.Max(min, Math.Min(max, value));
                if (value == this.value) return;
                this.value = value;
                if (view != null) Track.Value = value;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public bool ChangeValue(int newValue, eEventSource source)
        {
            var e = new CancelIntValueEventArgs { NewValue = newValue, EventSource = source };
            ValueChanging?.Invoke(this, e);
            if (!e.Cancel) Value = e.NewValue;
            return !e.Cancel;
        }
        // the item's Click is the user's click on its label (the track, pressed or dragged, changes the value)
        private TrackBar Track => (TrackBar)GetView().Controls[0];
        public override string Text { get => base.Text; set { base.Text = value; if (view != null) view.Controls[1].Text = value; } }
        protected override Control CreateView()
        {
            var t = new TrackBar { Minimum = min, Maximum = max, Value = value, Dock = DockStyle.Fill, TickStyle = TickStyle.None, AutoSize = false };
            var l = new Label { Text = Text, Dock = DockStyle.Left, Width = LabelWidth > 0 ? LabelWidth : 90, TextAlign = ContentAlignment.MiddleLeft };
            t.Scroll += (s, e) => { var v = t.Value; t.Value = value; ChangeValue(v, eEventSource.Mouse); };
            l.Click += (s, e) => OnClick(e);
            var p = new Panel { Size = new Size(l.Width + 120, 26) };
            p.Controls.Add(t); p.Controls.Add(l);
            return p;
        }
        internal override ToolStripItem CreateMenuItem() => new ToolStripControlHost(GetView());
    }

    public class ColorPickerDropDown : ButtonItem
    {
        private Color color;
        public ColorPickerDropDown(string name, string text) : base(name, text) { }
        public event EventHandler ExpandChange, SelectedColorChanged;
        public event EventHandler<ColorPreviewEventArgs> ColorPreview;
        public Color SelectedColor { get => color; set { color = value; SelectedColorChanged?.Invoke(this, EventArgs.Empty); } }
        public void PreviewColor(Color c) => ColorPreview?.Invoke(this, new ColorPreviewEventArgs(c));
        /// <summary>
        /// This stub opens the standard ColorDialog instead of DotNetBar's drop-down colour
        /// palette. ColorPreview is raised once, with the colour chosen in the dialog, rather than
        /// as the mouse moves over the palette's colours.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ExpandChange?.Invoke(this, EventArgs.Empty);
            using (var d = new ColorDialog { Color = color })
                if (d.ShowDialog() == DialogResult.OK) { PreviewColor(d.Color); SelectedColor = d.Color; }
            ExpandChange?.Invoke(this, EventArgs.Empty);
        }
    }
}
