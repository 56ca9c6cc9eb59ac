/*
 * LxStyleManager is a plain settings object for Json.NET; its two live UI objects are ignored.
 * SkinControl builds a vertical, scrolling panel: radio groups generated from enum names, a theme
 * color picker, a tab bar gradient row and action buttons. User choices become events that carry
 * parsed enum values or colors; the control applies nothing itself. LoadStyleManager fills the
 * controls from a model while mLoading is set, so those changes raise no events. The constructor
 * builds every group before calling LoadStyleManager, because Check needs the radio buttons to
 * exist.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FerretBrowser
{
    /// <summary>
    /// 皮肤设置，存成 JSON(styleManagerFile 或 .skin 文件)。TabStripColor 和 styleManager 是界面上的活对象，不写进 JSON。
    /// </summary>
    public class LxStyleManager
    {
        public eStyle ManagerStyle { get; set; }
        public Color ManagerColorTint { get; set; }
        public eSuperTabStyle TabStyle { get; set; }
        [JsonIgnore]
        public SuperTabColorTable TabStripColor { get; set; }
        public Color TabBgStartColor { get; set; }
        public Color TabBgEndColor { get; set; }
        /// <summary>
        /// Kept at 90 when a new object is made or the key is absent from the JSON.
        /// </summary>
        public int GradientAngle { get; set; } = 90;
        public eTabItemColor TabPredefinedColor { get; set; }
        [JsonIgnore]
        public StyleManager styleManager { get; set; }
    }

    /// <summary>
    /// 换肤页(皮肤标签里)的设置面板：窗口风格、主题色、标签样式、标签颜色、标签栏背景渐变，以及恢复默认、保存和载入皮肤。
    /// 每项改动都以事件交给主窗体去应用和保存。
    /// </summary>
    public class SkinControl : UserControl
    {
        public event Action<eStyle> ManagerStyleChanged;
        public event Action<eTabItemColor> TabColorChanged;
        public event Action<eSuperTabStyle> TabStyleChanged;
        public event Action<Color, Color, int> TabBgColorChanged;
        /// <summary>
        /// Parameterless events raised straight from their buttons.
        /// </summary>
        public event Action ResetTabStripColor, RestoreDefault, SaveSkin, LoadSkin;
        // 主题色取色器的事件，sender 是取色器(ColorPickerDropDown)
        public event EventHandler<ColorPreviewEventArgs> ColorPreview
        {
            // The handler is added to mPicker itself; SkinControl stores none.
            add { mPicker.ColorPreview += value; }
            remove { mPicker.ColorPreview -= value; }
        }
        public event EventHandler SelectedColorChanged
        {
            add { mPicker.SelectedColorChanged += value; }
            remove { mPicker.SelectedColorChanged -= value; }
        }
        public event EventHandler ExpandChange
        {
            add { mPicker.ExpandChange += value; }
            remove { mPicker.ExpandChange -= value; }
        }

        private readonly FlowLayoutPanel mRoot = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Padding = new Padding(20) };
        private readonly ColorPickerDropDown mPicker = new ColorPickerDropDown("colorPicker", "自定义主题色...");
        /// <summary>
        /// Filled by AddGroup in the constructor, with one RadioButton per enum name.
        /// </summary>
        private readonly FlowLayoutPanel mStyles, mTabStyles, mTabColors;
        private readonly Button mStart = new Button { Text = "起始色", Width = 80 }, mEnd = new Button { Text = "结束色", Width = 80 };
        /// <summary>
        /// The range is 0 to 360. Setting Value outside it throws, which is why LoadStyleManager
        /// clamps.
        /// </summary>
        private readonly NumericUpDown mAngle = new NumericUpDown { Maximum = 360, Width = 60 };
        /// <summary>
        /// True only while LoadStyleManager runs.
        /// </summary>
        private bool mLoading;

        public SkinControl(LxStyleManager model)
        {
            BackColor = Color.White;
            Controls.Add(mRoot);
            // Each radio button's Name is the enum name, which Enum.Parse turns back into a value:
            // "Office2007Blue" becomes eStyle.Office2007Blue.
            mStyles = AddGroup("窗口风格", Enum.GetNames(typeof(eStyle)), n => ManagerStyleChanged?.Invoke((eStyle)Enum.Parse(typeof(eStyle), n)));
            var bar = new Bar { Size = new Size(200, 30) };
            bar.Items.Add(mPicker);
            mRoot.Controls.Add(bar);
            mTabStyles = AddGroup("标签样式", Enum.GetNames(typeof(eSuperTabStyle)), n => TabStyleChanged?.Invoke((eSuperTabStyle)Enum.Parse(typeof(eSuperTabStyle), n)));
            mTabColors = AddGroup("标签颜色", Enum.GetNames(typeof(eTabItemColor)), n => TabColorChanged?.Invoke((eTabItemColor)Enum.Parse(typeof(eTabItemColor), n)));
            mStart.Click += PickColor;
            mEnd.Click += PickColor;
            var angle = new Label { Text = "渐变角度", AutoSize = true, Margin = new Padding(3, 8, 3, 3) };
            // Reads the two button colors and the angle at click time, so gradient changes are
            // sent only when Apply is pressed.
            var apply = Btn("应用", () => TabBgColorChanged?.Invoke(mStart.BackColor, mEnd.BackColor, (int)mAngle.Value));
            AddRow("标签栏背景", mStart, mEnd, angle, mAngle, apply, Btn("重置标签栏颜色", () => ResetTabStripColor?.Invoke()));
            AddRow(null, Btn("恢复默认", OnRestoreDefault), Btn("保存皮肤...", () => SaveSkin?.Invoke()), Btn("载入皮肤...", () => LoadSkin?.Invoke()));
            LoadStyleManager(model);
        }

        private void PickColor(object sender, EventArgs e)
        {
            // One handler serves both buttons. The chosen color is stored as the button's
            // BackColor, and Cancel leaves it unchanged.
            var b = (Button)sender;
            using (var d = new ColorDialog { Color = b.BackColor })
            {
                if (d.ShowDialog(this) == DialogResult.OK)
                    b.BackColor = d.Color;
            }
        }

        private void OnRestoreDefault()
        {
            RestoreDefault?.Invoke();
            // Fields not set here take defaults: the first eTabItemColor value, empty colors shown
            // as SystemColors.Control, and angle 90.
            LoadStyleManager(new LxStyleManager { ManagerStyle = eStyle.Office2007Blue, TabStyle = eSuperTabStyle.Office2007 });
        }

        /// <summary>
        /// 把面板的选中项换成 model 的值，不发事件。
        /// </summary>
        public void LoadStyleManager(LxStyleManager model)
        {
            // A null model leaves the panel as it is.
            if (model == null) return;
            mLoading = true;
            Check(mStyles, model.ManagerStyle.ToString());
            Check(mTabStyles, model.TabStyle.ToString());
            Check(mTabColors, model.TabPredefinedColor.ToString());
            // Color.Empty is shown as SystemColors.Control, so pressing Apply without picking
            // sends that color instead of Empty.
            mStart.BackColor = model.TabBgStartColor.IsEmpty ? SystemColors.Control : model.TabBgStartColor;
            mEnd.BackColor = model.TabBgEndColor.IsEmpty ? SystemColors.Control : model.TabBgEndColor;
            // 450 becomes 360 and -10 becomes 0.
            mAngle.Value = Math.Max(0, Math.Min(360, model.GradientAngle));
            mLoading = false;
        }

        private static void Check(Control group, string name)
        {
            // Checks the button whose Name equals the text. If none matches, for example an
            // undefined enum value that prints as a number, nothing is checked.
            foreach (var rb in group.Controls.OfType<RadioButton>()) rb.Checked = rb.Name == name;
        }

        private FlowLayoutPanel AddGroup(string title, string[] names, Action<string> onChecked)
        {
            // The fixed 680-pixel width makes long option lists wrap onto further lines.
            var flow = new FlowLayoutPanel { AutoSize = true, MaximumSize = new Size(680, 0), MinimumSize = new Size(680, 0) };
            foreach (var name in names)
            {
                var rb = new RadioButton { Text = name, Name = name, AutoSize = true };
                // CheckedChanged fires for both the button being unchecked and the one being
                // checked; only the newly checked one reports, and only outside loading.
                rb.CheckedChanged += (s, e) => { if (rb.Checked && !mLoading) onChecked(name); };
                flow.Controls.Add(rb);
            }
            AddRow(title, flow);
            return flow;
        }

        private void AddRow(string title, params Control[] controls)
        {
            // A null title adds the row without a heading, as for the action buttons.
            if (title != null) mRoot.Controls.Add(new Label { Text = title, AutoSize = true, Font = new Font(Font, FontStyle.Bold), Margin = new Padding(3, 12, 3, 3) });
            // WrapContents is false, so a row stays on one line.
            var row = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            row.Controls.AddRange(controls);
            mRoot.Controls.Add(row);
        }

        private static Button Btn(string text, Action click)
        {
            var b = new Button { Text = text, AutoSize = true };
            // Adapts the Action to a Click handler that ignores its arguments.
            b.Click += (s, e) => click();
            return b;
        }
    }
}
