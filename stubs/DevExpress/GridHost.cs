// Stand-in for the DevExpress WinForms suite (not DevExpress code): the DataGridView both the grid and the tree list draw in, with in-place editors and column order.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.StandIn
{
    // A virtual-mode DataGridView that leaves focus, selection and editing to its owner.
    internal sealed class DxDataGrid : DataGridView
    {
        internal Func<Keys, bool> KeyHandler;
        internal Action BeforePaint;
        internal readonly EditorHost Editors;

        internal DxDataGrid()
        {
            VirtualMode = true;
            ReadOnly = true;
            EditMode = DataGridViewEditMode.EditProgrammatically;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            // Headers can't be dragged to new places, so
            // GridOptionsCustomization.AllowColumnMoving has no effect in this stub, while
            // DevExpress lets the user drag headers to reorder columns when it is set.
            AllowUserToOrderColumns = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            BackgroundColor = SystemColors.Window;
            BorderStyle = BorderStyle.None;
            RowHeadersWidth = 24;
            RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            RowTemplate.Height = 20;
            DoubleBuffered = true;
            Dock = DockStyle.Fill;
            Editors = new EditorHost(this);
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (KeyHandler != null && KeyHandler(e.KeyData)) return true;
            return base.ProcessDataGridViewKey(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (Editors.Editor == null && KeyHandler != null && (keyData & Keys.KeyCode) == Keys.Enter && KeyHandler(keyData)) return true;
            return base.ProcessDialogKey(keyData);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (BeforePaint != null) BeforePaint();
            base.OnPaint(e);
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e) { e.ThrowException = false; }

        internal void SetIfChanged<T>(Func<T> get, Action<T> set, T value)
        {
            if (!EqualityComparer<T>.Default.Equals(get(), value)) set(value);
        }

        // Selection is drawn by the owner: the grid's own highlight is made to match it.
        internal void StyleRow(DataGridViewCellStyle style, bool selected, Color back, Color fore)
        {
            Color b = back.IsEmpty ? style.BackColor : back, f = fore.IsEmpty ? style.ForeColor : fore;
            if (selected)
            {
                b = ContainsFocus ? SystemColors.Highlight : ControlPaint.Light(SystemColors.Highlight, 0.5f);
                f = SystemColors.HighlightText;
            }
            style.BackColor = b; style.SelectionBackColor = b;
            style.ForeColor = f; style.SelectionForeColor = f;
        }

        internal static int MeasureWidth(string caption, IEnumerable<string> texts, Font font)
        {
            int w = TextRenderer.MeasureText(caption ?? string.Empty, font).Width + 16;
            foreach (string t in texts.Take(500)) w = Math.Max(w, TextRenderer.MeasureText(t ?? string.Empty, font).Width + 10);
            return Math.Min(w, 600);
        }
    }

    // The one open in-place editor of a grid or tree list, laid over its cell.
    internal sealed class EditorHost
    {
        readonly DxDataGrid grid;
        Action<object> post;
        internal BaseEdit Editor;
        internal int Row = -1, Column = -1;

        internal EditorHost(DxDataGrid grid)
        {
            this.grid = grid;
            grid.Scroll += (s, e) => Close(true);
            grid.ColumnWidthChanged += (s, e) => Close(true);
            grid.SizeChanged += (s, e) => Close(true);
            // As DevExpress's: the editor's value is posted when the grid loses focus.
            grid.Leave += (s, e) => Post();
        }

        internal void Show(int row, int column, RepositoryItem item, object value, bool readOnly, Action<object> postValue, bool toggle)
        {
            Close(true);
            BaseEdit editor = item == null ? null : item.CreateEditor();
            if (editor == null) return;
            grid.CurrentCell = grid[column, row];
            Rectangle r = grid.GetCellDisplayRectangle(column, row, false);
            if (r.Width <= 0 || r.Height <= 0) { editor.Dispose(); return; }
            post = postValue;
            Row = row; Column = column;
            editor.ForceReadOnly = readOnly;
            editor.Load(value);
            editor.Bounds = new Rectangle(r.X, r.Y, r.Width, Math.Max(r.Height, item.EditorHeight));
            editor.KeyDown += EditorKeyDown;
            editor.Inner.Leave += EditorLeave;
            Editor = editor;
            grid.Controls.Add(editor);
            editor.Inner.Focus();
            if (toggle && editor is CheckEdit && !readOnly && !item.ReadOnly)
            {
                ((CheckEdit)editor).Checked = !((CheckEdit)editor).Checked;
                Post();
            }
        }

        void EditorLeave(object sender, EventArgs e)
        {
            // Focus that went to another window (a dialog opened from a button click) keeps the editor open.
            if (Editor != null && grid.IsHandleCreated) grid.BeginInvoke((Action)(() =>
            {
                Form f = grid.FindForm();
                if (Editor != null && !Editor.ContainsFocus && f != null && f.ContainsFocus) Close(true);
            }));
        }

        void EditorKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter: Close(true); grid.Focus(); e.Handled = true; break;
                case Keys.Escape: Close(false); grid.Focus(); e.Handled = true; break;
                case Keys.Tab: Close(true); grid.Focus(); e.Handled = true; break;
                case Keys.Up: case Keys.Down:
                    if (Editor is TextEdit && !(Editor is ComboBoxEdit) && !(Editor.Inner is TextBox && ((TextBox)Editor.Inner).Multiline))
                    {
                        Keys k = e.KeyData;
                        Close(true); grid.Focus(); e.Handled = true;
                        if (grid.KeyHandler != null) grid.KeyHandler(k);
                    }
                    break;
            }
        }

        // Writes a modified value back to the row; the editor stays open.
        internal void Post()
        {
            if (Editor == null || !Editor.IsModified) return;
            Editor.IsModified = false;
            object v = Editor.EditValue;
            post(v == null ? DBNull.Value : v);
        }

        internal void Close(bool save)
        {
            BaseEdit e = Editor;
            if (e == null) return;
            if (save) { try { Post(); } catch (Exception) { } }
            Editor = null;
            Row = Column = -1;
            bool hadFocus = e.ContainsFocus;
            grid.Controls.Remove(e);
            e.Dispose();
            if (hadFocus) grid.Focus();
        }
    }

    internal interface IOrderedColumn
    {
        int Desired { get; set; }
        long Stamp { get; set; }
        int Absolute { get; }
    }

    // VisibleIndex semantics: setting an index inserts the column there and shifts the others;
    // during BeginInit/EndInit (designer code, resources in any order) the indexes are only stored.
    internal static class ColumnOrder
    {
        static long stamp;

        internal static List<T> Visible<T>(IEnumerable<T> all) where T : IOrderedColumn
        {
            return all.Where(c => c.Desired >= 0).OrderBy(c => c.Desired).ThenByDescending(c => c.Stamp).ThenBy(c => c.Absolute).ToList();
        }

        internal static void Set<T>(IList<T> all, T column, int index, bool store) where T : IOrderedColumn
        {
            if (store || all == null || !all.Contains(column))
            {
                column.Desired = index < 0 ? -1 : index;
                column.Stamp = ++stamp;
                return;
            }
            List<T> visible = Visible(all);
            visible.Remove(column);
            if (index >= 0) visible.Insert(Math.Min(index, visible.Count), column);
            column.Desired = -1;
            for (int i = 0; i < visible.Count; i++) visible[i].Desired = i;
        }

        internal static void Show<T>(IList<T> all, T column, bool visible, bool store) where T : IOrderedColumn
        {
            if (visible == column.Desired >= 0) return;
            if (!visible) { Set(all, column, -1, store); return; }
            if (store || all == null || !all.Contains(column)) { column.Desired = 1000000; column.Stamp = 0; return; }
            Set(all, column, Visible(all).Count, false);
        }

        internal static void Normalize<T>(IList<T> all) where T : IOrderedColumn
        {
            List<T> visible = Visible(all);
            for (int i = 0; i < visible.Count; i++) visible[i].Desired = i;
        }
    }

    internal static class DataSources
    {
        // DataView, DataTable or DataSet (its first table) as the DataView a grid or tree list reads.
        internal static DataView Resolve(object source)
        {
            if (source is DataView) return (DataView)source;
            if (source is DataTable) return ((DataTable)source).DefaultView;
            DataSet ds = source as DataSet;
            // Only the first table of a DataSet is shown, because this stub has no DataMember,
            // whereas DevExpress binds to the table that DataMember names.
            if (ds != null && ds.Tables.Count > 0) return ds.Tables[0].DefaultView;
            // Any other source, such as a List<T> or a BindingSource, yields no rows in this stub,
            // while DevExpress binds to any IList or IListSource.
            return null;
        }

        internal static int Compare(object a, object b)
        {
            bool na = a == null || a == DBNull.Value, nb = b == null || b == DBNull.Value;
            if (na || nb) return na == nb ? 0 : (na ? -1 : 1);
            if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
            double x, y;
            if (double.TryParse(a.ToString(), out x) && double.TryParse(b.ToString(), out y)) return x.CompareTo(y);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        internal static object Field(DataRowView row, string field)
        {
            if (row == null || string.IsNullOrEmpty(field)) return null;
            DataColumnCollection cols = row.Row.Table.Columns;
            if (!cols.Contains(field)) return null;
            DataRowVersion v = row.Row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default;
            return row.Row.HasVersion(v) ? row.Row[field, v] : null;
        }
    }
}
