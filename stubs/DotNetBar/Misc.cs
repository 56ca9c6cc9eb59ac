// Stands in for DevComponents DotNetBar (not served): enums, event args and style holders the browser sets. The style
// values are kept, not drawn.
using System;
using System.ComponentModel;
using System.Drawing;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Many of these enums hold only a few of DotNetBar's members, so their order, and with it
    /// their numeric values, need not match the library's.
    /// </summary>
    public enum eAlertAnimation { None, TopToBottom, BottomToTop }
    public enum eBackgroundImagePosition { Stretch, Right }
    public enum eBallonStyle { Balloon, Office2007Alert, BalloonAlignCenter }
    public enum eBarType { Toolbar, StatusBar }
    public enum eBorderType { None, SingleLine }
    public enum eButtonColor { BlueWithBackground, Flat, BlueOrb }
    public enum eButtonStyle { Default, ImageAndText }
    public enum eCheckBoxStyle { CheckBox, RadioButton }
    public enum eColorSchemePart { None, PanelBorder, PanelBackground, PanelText, ItemPressedBackground }
    public enum eCornerType { Inherit, Square, Rounded }
    public enum eDockSide { None, Top, Left }
    public enum eDotNetBarStyle { StyleManagerControlled, Office2007, Office2010 }
    public enum eEventSource { Code, Mouse }
    public enum eGradientType { Linear }
    public enum eHotTrackingStyle { Default, Underline }
    public enum eImagePosition { Left, Top }
    public enum eItemAlignment { Near, Far }
    public enum eMenuVisibility { VisibleAlways }
    public enum eOrientation { Horizontal, Vertical }
    public enum eScrollBarAppearance { Default, ApplicationScroll }
    public enum eStyle { Office2007Blue, Office2007Silver, Office2007Black }
    public enum eStyleBorderType { None, Solid }
    public enum eStyleTextAlignment { Near }
    public enum eSuperTabStyle { Office2007, Office2010 }
    public enum eTabItemColor { Default, Blue, Green, Red }
    public enum eWatermarkBehavior { HideOnFocus, HideNonEmpty }

    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    public class ElementStyle
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public int BackColorGradientAngle { get; set; }
        public eGradientType BackColorGradientType { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public Image BackgroundImage { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public int BorderTopWidth { get; set; }
        public eColorSchemePart BorderColorSchemePart { get; set; }
        public string Class { get; set; }
        public int CornerDiameter { get; set; }
        public eCornerType CornerType { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
        public eStyleTextAlignment TextLineAlignment { get; set; }
    }

    public class ItemStyle
    {
        public StringAlignment Alignment { get; set; }
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public Image BackgroundImage { get; set; }
        public eBackgroundImagePosition BackgroundImagePosition { get; set; }
        public eBorderType Border { get; set; }
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public int GradientAngle { get; set; }
    }

    public class ShapeDescriptor { }
    public class RoundRectangleShapeDescriptor : ShapeDescriptor
    {
        /// <summary>
        /// The corner size is dropped in this stub, while DotNetBar's class keeps it for the
        /// shape's corners.
        /// </summary>
        public RoundRectangleShapeDescriptor(int cornerSize) { }
    }

    public delegate void CancelIntValueEventHandler(object sender, CancelIntValueEventArgs e);
    public class CancelIntValueEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
        public int NewValue { get; set; }
        public eEventSource EventSource { get; set; }
    }
    public class CheckBoxChangeEventArgs : EventArgs
    {
        public CheckBoxItem NewChecked { get; set; }
    }
    public class ColorPreviewEventArgs : EventArgs
    {
        public ColorPreviewEventArgs(Color color) { Color = color; }
        public Color Color { get; }
    }
    public class PopupOpenEventArgs : EventArgs { public bool Cancel { get; set; } }
    public class BarStateChangedEventArgs : EventArgs { }
    public class SuperTabMeasureTabItemEventArgs : EventArgs
    {
        public SuperTabMeasureTabItemEventArgs(SuperTabItem tab) { Tab = tab; }
        public SuperTabItem Tab { get; }
    }
    public class SuperTabStripSelectedTabChangedEventArgs : EventArgs
    {
        public SuperTabStripSelectedTabChangedEventArgs(BaseItem oldValue, BaseItem newValue, eEventSource source) { OldValue = oldValue; NewValue = newValue; EventSource = source; }
        public BaseItem OldValue { get; }
        public BaseItem NewValue { get; }
        public eEventSource EventSource { get; }
    }
    public class SuperTabStripSelectedTabChangingEventArgs : CancelEventArgs
    {
        public SuperTabStripSelectedTabChangingEventArgs(BaseItem oldValue, BaseItem newValue, eEventSource source) { OldValue = oldValue; NewValue = newValue; EventSource = source; }
        public BaseItem OldValue { get; }
        public BaseItem NewValue { get; }
        public eEventSource EventSource { get; }
    }
    public class SuperTabStripTabItemCloseEventArgs : CancelEventArgs
    {
        public SuperTabStripTabItemCloseEventArgs(BaseItem tab) { Tab = tab; }
        public BaseItem Tab { get; }
    }
    public class SuperTabStripTabMovedEventArgs : EventArgs
    {
        public SuperTabStripTabMovedEventArgs(BaseItem tab) { Tab = tab; }
        public BaseItem Tab { get; }
    }
    public class SuperTabStripTabRemovedEventArgs : EventArgs
    {
        public SuperTabStripTabRemovedEventArgs(BaseItem tab) { Tab = tab; }
        public BaseItem Tab { get; }
    }
}

namespace DevComponents.DotNetBar.Rendering
{
    public class SuperTabColorTable
    {
        public SuperTabLinearGradientColorTable Background { get; set; }
    }
    public class SuperTabLinearGradientColorTable
    {
        public SuperTabLinearGradientColorTable(Color start, Color end, int gradientAngle) { Colors = new[] { start, end }; GradientAngle = gradientAngle; }
        public Color[] Colors { get; set; }
        public int GradientAngle { get; set; } = 90;
    }
}

namespace DevComponents.DotNetBar.Metro.ColorTables
{
    public class MetroColorGeneratorParameters
    {
        /// <summary>
        /// baseColor is ignored in this stub; DotNetBar's class keeps it as BaseColor as well as
        /// the canvas color.
        /// </summary>
        public MetroColorGeneratorParameters(Color canvasColor, Color baseColor) { CanvasColor = canvasColor; }
        public Color CanvasColor { get; set; }
    }
}
