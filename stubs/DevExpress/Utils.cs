// Stand-in for the DevExpress WinForms suite (not DevExpress code): DevExpress.Data, DevExpress.Utils and the namespaces only named by using directives.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    /// <summary>
    /// The event arguments carry no members in this stub, unlike DevExpress, whose selection
    /// arguments report the change action and the row it touched.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs { }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.Data.Filtering { internal static class NamespaceHolder { } }
namespace DevExpress.Data.Summary { internal static class NamespaceHolder { } }
namespace DevExpress.LookAndFeel { internal static class NamespaceHolder { } }
namespace DevExpress.Skins { internal static class NamespaceHolder { } }
namespace DevExpress.Utils.Menu { internal static class NamespaceHolder { } }
namespace DevExpress.XtraRichEdit.Fields.Expression { internal static class NamespaceHolder { } }

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum FormatType { None, Numeric, DateTime, Custom }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseImage { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    /// <summary>
    /// This stub has no Font or other appearance members. Its colours and horizontal alignment
    /// reach the screen only through ApplyTo, which copies them onto a WinForms
    /// DataGridViewCellStyle.
    /// </summary>
    public class AppearanceObject
    {
        readonly AppearanceOptions options = new AppearanceOptions();
        readonly TextOptions textOptions = new TextOptions();
        Color backColor = Color.Empty, foreColor = Color.Empty;
        public Color BackColor { get { return backColor; } set { backColor = value; options.UseBackColor = !value.IsEmpty; } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; options.UseForeColor = !value.IsEmpty; } }
        public AppearanceOptions Options { get { return options; } }
        public TextOptions TextOptions { get { return textOptions; } }

        internal Color Back { get { return options.UseBackColor ? backColor : Color.Empty; } }
        internal Color Fore { get { return options.UseForeColor ? foreColor : Color.Empty; } }
        internal DataGridViewContentAlignment? Alignment
        {
            get
            {
                switch (options.UseTextOptions ? textOptions.HAlignment : HorzAlignment.Default)
                {
                    case HorzAlignment.Near: return DataGridViewContentAlignment.MiddleLeft;
                    case HorzAlignment.Center: return DataGridViewContentAlignment.MiddleCenter;
                    case HorzAlignment.Far: return DataGridViewContentAlignment.MiddleRight;
                    default: return null;
                }
            }
        }
        internal void ApplyTo(DataGridViewCellStyle style)
        {
            if (!Back.IsEmpty && Back != Color.Transparent) style.BackColor = Back;
            if (!Fore.IsEmpty) style.ForeColor = Fore;
            if (Alignment.HasValue) style.Alignment = Alignment.Value;
        }
    }

    public class AppearanceObjectEx : AppearanceObject { }
    public class SerializableAppearanceObject : AppearanceObject { }
    /// <summary>
    /// SuperToolTip has an empty body here, unlike DevExpress, where it holds the tooltip's items.
    /// </summary>
    public class SuperToolTip { }

    public class FormatInfo
    {
        public string FormatString { get; set; }
        public FormatType FormatType { get; set; }

        internal bool IsSet { get { return FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString); } }
        internal string Format(object value)
        {
            if (value == null || value == DBNull.Value) return string.Empty;
            if (IsSet)
            {
                try
                {
                    if (FormatString.Contains("{0")) return string.Format(FormatString, value);
                    IFormattable f = value as IFormattable;
                    if (f != null) return f.ToString(FormatString, null);
                }
                catch (FormatException) { }
            }
            return DefaultText(value);
        }
        internal static string DefaultText(object value)
        {
            if (value == null || value == DBNull.Value) return string.Empty;
            if (value is DateTime)
            {
                DateTime d = (DateTime)value;
                return d.TimeOfDay == TimeSpan.Zero ? d.ToShortDateString() : d.ToString("g");
            }
            return value.ToString();
        }
    }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        /// <summary>
        /// Key is internal in this stub, while DevExpress exposes it publicly.
        /// </summary>
        internal Keys Key { get; private set; }
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object @object, string text) { Object = @object; Text = text; }
        internal object Object { get; private set; }
        internal string Text { get; private set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        internal ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point position)
        {
            SelectedControl = control;
            ControlMousePosition = position;
        }
        public Control SelectedControl { get; private set; }
        public Point ControlMousePosition { get; private set; }
        public ToolTipControlInfo Info { get; set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>
    /// This stub shows text in a WinForms ToolTip, and only for controls passed to Attach. In
    /// DevExpress, a control takes a controller through its ToolTipController property.
    /// </summary>
    public class ToolTipController : Component
    {
        readonly ToolTip tip = new ToolTip();
        object shownFor;
        string shownText;

        public ToolTipController() { }
        public ToolTipController(IContainer container) { if (container != null) container.Add(this); }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        // owner: the control the user sees (grid, tree list); source: the child that gets the mouse.
        internal void Attach(Control owner, Control source)
        {
            source.MouseMove += (s, e) => Hover(owner, source, owner.PointToClient(source.PointToScreen(e.Location)));
            source.MouseLeave += (s, e) => Hide(source);
        }

        void Hover(Control owner, Control source, Point p)
        {
            ToolTipControllerGetActiveObjectInfoEventArgs e = new ToolTipControllerGetActiveObjectInfoEventArgs(owner, p);
            if (GetActiveObjectInfo != null) GetActiveObjectInfo(this, e);
            if (e.Info == null || string.IsNullOrEmpty(e.Info.Text)) { Hide(source); return; }
            if (Equals(e.Info.Object, shownFor) && e.Info.Text == shownText) return;
            shownFor = e.Info.Object; shownText = e.Info.Text;
            tip.Show(e.Info.Text, source, source.PointToClient(owner.PointToScreen(p)) + new Size(12, 18), 5000);
        }

        void Hide(Control source)
        {
            if (shownText == null) return;
            shownFor = null; shownText = null;
            tip.Hide(source);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) tip.Dispose();
            base.Dispose(disposing);
        }
    }
}
