// Stand-in for the DevExpress WinForms suite (not DevExpress code): repository items (editor settings shared by grid/tree columns), their buttons, items and masks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.DXErrorProvider { internal static class NamespaceHolder { } }
namespace DevExpress.XtraEditors.Popup { internal static class NamespaceHolder { } }

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Numeric, DateTime, RegEx, Simple }

    public class MaskProperties
    {
        public string EditMask { get; set; }
        public MaskType MaskType { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Ellipsis, Combo, DropDown, Close, OK, Delete, Plus, Minus, SpinUp, SpinDown, Search, Clear }
    public enum CheckStyles { Standard, Radio }
    public enum ShowDropDown { Never, SingleClick, DoubleClick }
    public enum StyleIndeterminate { Unchecked, Grayed, Inactive }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public class EditorButton
    {
        internal EditorButtonCollection Owner;
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; Visible = true; Enabled = true; }
        /// <summary>
        /// This constructor drops imageLocation, shortcut, appearance, superTip and
        /// enableImageTransparency, all of which DevExpress keeps on the button.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, KeyShortcut shortcut, SerializableAppearanceObject appearance,
            string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
        {
            Kind = kind; Caption = caption; Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft;
            Image = image; ToolTip = toolTip; Tag = tag;
        }
        public int Index { get { return Owner == null ? -1 : Owner.IndexOf(this); } }
        public object Tag { get; set; }
        public bool Visible { get; set; }
        internal ButtonPredefines Kind;
        internal string Caption, ToolTip;
        internal int Width;
        internal bool Enabled, IsLeft;
        internal Image Image;
    }

    public class EditorButtonCollection
    {
        readonly List<EditorButton> list = new List<EditorButton>();
        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton b in buttons) { b.Owner = this; list.Add(b); }
        }
        public int Count { get { return list.Count; } }
        public EditorButton this[int index] { get { return list[index]; } }
        internal int IndexOf(EditorButton b) { return list.IndexOf(b); }
        internal IEnumerable<EditorButton> Items { get { return list; } }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        internal ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; private set; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ComboBoxItemCollection
    {
        internal readonly List<object> List = new List<object>();
        public void Add(object item) { List.Add(item); }
        public void AddRange(object[] items) { List.AddRange(items); }
        public void Clear() { List.Clear(); }
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(object description, object value, int imageIndex)
        {
            Description = description == null ? string.Empty : description.ToString();
            Value = value; ImageIndex = imageIndex;
        }
        internal string Description;
        internal object Value;
        internal int ImageIndex;
        public override string ToString() { return Description; }
    }

    public class ImageComboBoxItemCollection
    {
        internal readonly List<ImageComboBoxItem> List = new List<ImageComboBoxItem>();
        public void AddRange(ImageComboBoxItem[] items) { List.AddRange(items); }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        readonly AppearanceObject appearance = new AppearanceObject();
        readonly FormatInfo displayFormat = new FormatInfo(), editFormat = new FormatInfo();
        bool readOnly;

        public string Name { get; set; }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnChanged(); } }
        public bool AllowFocused { get; set; }
        public AppearanceObject Appearance { get { return appearance; } }
        public FormatInfo DisplayFormat { get { return displayFormat; } }
        public FormatInfo EditFormat { get { return editFormat; } }

        public event EventHandler Click, EditValueChanged, Enter, Leave, Modified;
        public event KeyEventHandler KeyDown;
        public event CancelEventHandler Validating;

        /// <summary>
        /// Both do nothing here, so every setting change during initialization raises Changed at
        /// once; DevExpress suppresses change notifications until EndInit.
        /// </summary>
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        internal event EventHandler Changed;
        internal void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }

        internal void RaiseClick(object editor) { if (Click != null) Click(editor, EventArgs.Empty); }
        internal void RaiseEnter(object editor) { if (Enter != null) Enter(editor, EventArgs.Empty); }
        internal void RaiseLeave(object editor) { if (Leave != null) Leave(editor, EventArgs.Empty); }
        internal void RaiseKeyDown(object editor, KeyEventArgs e) { if (KeyDown != null) KeyDown(editor, e); }
        internal void RaiseValidating(object editor, CancelEventArgs e) { if (Validating != null) Validating(editor, e); }
        internal void RaiseValueChanged(object editor)
        {
            if (EditValueChanged != null) EditValueChanged(editor, EventArgs.Empty);
            if (Modified != null) Modified(editor, EventArgs.Empty);
        }

        // The in-place editor for a cell; null when the item only displays.
        internal virtual BaseEdit CreateEditor() { return new TextEdit(new RepositoryItemTextEdit()); }
        internal virtual string GetDisplayText(object value) { return displayFormat.Format(value); }
        internal virtual string GetEditText(object value) { return editFormat.IsSet ? editFormat.Format(value) : GetDisplayText(value); }
        // Draws the cell content itself (check box, image, bar); false leaves the text to the grid.
        internal virtual bool PaintCell(Graphics g, Rectangle bounds, object value, DataGridViewCellStyle style, bool selected) { return false; }
        internal virtual int EditorHeight { get { return 0; } }
        /// <summary>
        /// MemberwiseClone is a shallow copy, so the clone shares Appearance, DisplayFormat,
        /// EditFormat and the event subscribers with the source, unlike the independent copy that
        /// DevExpress builds; only RepositoryItemTextEdit replaces its mask.
        /// </summary>
        public virtual object Clone() { return MemberwiseClone(); }
    }

    public class RepositoryItemCollection
    {
        readonly List<RepositoryItem> list = new List<RepositoryItem>();
        public void AddRange(RepositoryItem[] items) { list.AddRange(items); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        MaskProperties mask = new MaskProperties();
        public MaskProperties Mask { get { return mask; } }
        public int MaxLength { get; set; }
        public override object Clone()
        {
            RepositoryItemTextEdit oCopy = (RepositoryItemTextEdit)base.Clone();
            oCopy.mask = new MaskProperties { EditMask = mask.EditMask, MaskType = mask.MaskType };
            return oCopy;
        }
        internal override BaseEdit CreateEditor() { return new TextEdit(this); }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public RepositoryItemMemoEdit() { ScrollBars = ScrollBars.Vertical; }
        public ScrollBars ScrollBars { get; set; }
        internal override BaseEdit CreateEditor() { return new MemoEdit(this, ScrollBars); }
        internal override int EditorHeight { get { return 80; } }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        readonly EditorButtonCollection buttons = new EditorButtonCollection();
        public EditorButtonCollection Buttons { get { return buttons; } }
        public TextEditStyles TextEditStyle { get; set; }
        public event ButtonPressedEventHandler ButtonClick;
        internal void RaiseButtonClick(object editor, EditorButton button)
        {
            if (ButtonClick != null) ButtonClick(editor, new ButtonPressedEventArgs(button));
        }
        internal override BaseEdit CreateEditor() { return new ButtonEdit(this); }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public ShowDropDown ShowDropDown { get; set; }
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit { }

    public class RepositoryItemMemoExEdit : RepositoryItemPopupBase
    {
        public bool ShowIcon { get; set; }
        internal override BaseEdit CreateEditor() { return new MemoEdit(this, ScrollBars.Vertical); }
        internal override int EditorHeight { get { return 80; } }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        readonly ComboBoxItemCollection items = new ComboBoxItemCollection();
        public ComboBoxItemCollection Items { get { return items; } }
        public int DropDownRows { get; set; }
        public bool HideSelection { get; set; }
        public bool ImmediatePopup { get; set; }
        public event EventHandler SelectedValueChanged;
        internal void RaiseSelectedValueChanged(object editor) { if (SelectedValueChanged != null) SelectedValueChanged(editor, EventArgs.Empty); }
        internal override BaseEdit CreateEditor() { return new ComboBoxEdit(this); }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        readonly ImageComboBoxItemCollection items = new ImageComboBoxItemCollection();
        public new ImageComboBoxItemCollection Items { get { return items; } }
        public ImageList SmallImages { get; set; }
        public ImageList LargeImages { get; set; }

        internal ImageList Images { get { return SmallImages ?? LargeImages; } }
        internal ImageComboBoxItem Find(object value)
        {
            foreach (ImageComboBoxItem i in items.List) if (Editors.SameValue(i.Value, value)) return i;
            return null;
        }
        internal override BaseEdit CreateEditor() { return ShowDropDown == ShowDropDown.Never && ReadOnly ? null : new ImageComboBoxEdit(this); }
        internal override string GetDisplayText(object value)
        {
            ImageComboBoxItem i = Find(value);
            return i != null ? i.Description : base.GetDisplayText(value);
        }
        internal override bool PaintCell(Graphics g, Rectangle bounds, object value, DataGridViewCellStyle style, bool selected)
        {
            ImageComboBoxItem i = Find(value);
            if (i == null) return false;
            Editors.PaintImageText(g, bounds, Images, i.ImageIndex, i.Description, style, selected);
            return true;
        }
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        readonly RepositoryItemTimeEdit vistaTime = new RepositoryItemTimeEdit();
        public DefaultBoolean AllowNullInput { get; set; }
        public string EditMask { get { return Mask.EditMask; } set { Mask.EditMask = value; } }
        public RepositoryItemTimeEdit VistaTimeProperties { get { return vistaTime; } }

        internal string DateFormat
        {
            get
            {
                // A one-character mask such as "d" is skipped here and falls through to
                // DisplayFormat or the culture's short date pattern, whereas DevExpress takes a
                // one-letter standard format mask as it is.
                if (!string.IsNullOrEmpty(Mask.EditMask) && Mask.EditMask.Length > 1) return Mask.EditMask;
                if (DisplayFormat.IsSet && !DisplayFormat.FormatString.Contains("{")) return DisplayFormat.FormatString;
                return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            }
        }
        internal override BaseEdit CreateEditor() { return new DateEdit(this); }
        internal override string GetDisplayText(object value)
        {
            if (value is DateTime && !DisplayFormat.IsSet) return ((DateTime)value).ToString(DateFormat);
            return base.GetDisplayText(value);
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemSpinEdit() { IsFloatValue = true; }
        public bool IsFloatValue { get; set; }
        public decimal MaxValue { get; set; }
        public decimal MinValue { get; set; }
        internal override BaseEdit CreateEditor() { return new SpinEdit(this); }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption;
        CheckStyles checkStyle;
        public RepositoryItemCheckEdit() { ValueChecked = true; ValueUnchecked = false; }
        public string Caption { get { return caption; } set { caption = value; OnChanged(); } }
        public CheckStyles CheckStyle { get { return checkStyle; } set { checkStyle = value; OnChanged(); } }
        /// <summary>
        /// NullStyle is only stored here: PaintCell draws a null value as a plain unchecked box,
        /// while DevExpress draws it in the style NullStyle names.
        /// </summary>
        public StyleIndeterminate NullStyle { get; set; }
        public int RadioGroupIndex { get; set; }
        public object ValueChecked { get; set; }
        public object ValueUnchecked { get; set; }

        internal bool IsChecked(object value) { return Editors.SameValue(value, ValueChecked) || (value is bool && (bool)value && ValueChecked is bool && (bool)ValueChecked); }
        internal override BaseEdit CreateEditor() { return new CheckEdit(this); }
        internal override string GetDisplayText(object value) { return string.Empty; }
        internal override bool PaintCell(Graphics g, Rectangle bounds, object value, DataGridViewCellStyle style, bool selected)
        {
            Editors.PaintCheck(g, bounds, IsChecked(value), checkStyle == CheckStyles.Radio);
            return true;
        }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        public RepositoryItemProgressBar() { ShowTitle = true; }
        public bool ShowTitle { get; set; }
        internal override BaseEdit CreateEditor() { return null; }
        internal override bool PaintCell(Graphics g, Rectangle bounds, object value, DataGridViewCellStyle style, bool selected)
        {
            double v;
            if (value == null || value == DBNull.Value || !double.TryParse(value.ToString(), out v)) return false;
            // The bar always uses a fixed 0 to 100 range; for example, 150 is drawn as full and
            // labelled "100%", and -5 is drawn as empty. DevExpress instead scales the value
            // between the editor's Minimum and Maximum.
            v = Math.Max(0, Math.Min(100, v));
            Rectangle r = Rectangle.Inflate(bounds, -2, -3);
            g.DrawRectangle(SystemPens.ControlDark, r);
            g.FillRectangle(SystemBrushes.Highlight, r.X + 1, r.Y + 1, (int)((r.Width - 1) * v / 100), r.Height - 1);
            if (ShowTitle) TextRenderer.DrawText(g, v + "%", style.Font, r, style.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            return true;
        }
    }
}
