// Stand-in for the DevExpress WinForms suite (not DevExpress code): grid views; ColumnView keeps rows, groups, focus and selection, GridView draws them in the GridControl's DataGridView.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Data;
using DevExpress.StandIn;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ScrollVisibility { Never, Always, Auto }

    public class CellValueChangedEventArgs : EventArgs
    {
        internal CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        /// <summary>
        /// DevExpress's arguments also carry PrevFocusedRowHandle, but here a handler sees only the
        /// new handle.
        /// </summary>
        internal FocusedRowChangedEventArgs(int focusedRowHandle) { FocusedRowHandle = focusedRowHandle; }
        public int FocusedRowHandle { get; private set; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class RowAllowEventArgs : EventArgs
    {
        /// <summary>
        /// These arguments carry no RowHandle in this stub, so BeforeLeaveRow and GroupRowExpanding
        /// handlers can't tell which row they concern, unlike DevExpress, whose arguments include
        /// it.
        /// </summary>
        internal RowAllowEventArgs() { Allow = true; }
        public bool Allow { get; set; }
    }
    public delegate void RowAllowEventHandler(object sender, RowAllowEventArgs e);

    /// <summary>
    /// This class is empty in this stub, so GroupRowExpanded handlers get no RowHandle, which
    /// DevExpress's RowEventArgs supplies.
    /// </summary>
    public class RowEventArgs : EventArgs { internal RowEventArgs() { } }
    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public class BaseView : Component, ISupportInitialize
    {
        GridControl gridControl;
        internal GridControl Host;
        internal bool Initializing;

        public string Name { get; set; }
        public GridControl GridControl { get { return gridControl ?? Host; } set { gridControl = value; } }
        public virtual object DataSource { get { return null; } }
        public virtual BaseEdit ActiveEditor { get { return null; } }
        public virtual int RowCount { get { return 0; } }
        public virtual void Focus() { if (Host != null) Host.Grid.Focus(); }
        public virtual void PostEditor() { }
        public virtual void RefreshData() { }

        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyDown, KeyUp;
        public event MouseEventHandler MouseDown, MouseMove;

        internal void RaiseDoubleClick(EventArgs e) { if (DoubleClick != null) DoubleClick(this, e); }
        internal void RaiseKeyDown(KeyEventArgs e) { if (KeyDown != null) KeyDown(this, e); }
        internal void RaiseKeyUp(KeyEventArgs e) { if (KeyUp != null) KeyUp(this, e); }
        internal void RaiseMouseDown(MouseEventArgs e) { if (MouseDown != null) MouseDown(this, e); }
        internal void RaiseMouseMove(MouseEventArgs e) { if (MouseMove != null) MouseMove(this, e); }

        void ISupportInitialize.BeginInit() { Initializing = true; }
        void ISupportInitialize.EndInit() { Initializing = false; OnEndInit(); }
        internal virtual void OnEndInit() { }
    }

    public class ColumnView : BaseView
    {
        internal sealed class GroupRow
        {
            internal int Handle, Level, Start, End;
            internal GridColumn Column;
            internal object Value;
            internal string Key;
            internal GroupRow Parent;
            internal readonly List<GroupRow> Children = new List<GroupRow>();
            internal bool Expanded;
        }

        readonly GridColumnCollection columns;
        readonly GridColumnSortInfoCollection sortInfo;
        readonly StyleFormatConditionCollection formatConditions = new StyleFormatConditionCollection();
        internal DataView Source;
        internal readonly List<DataRowView> Rows = new List<DataRowView>();
        readonly Dictionary<DataRow, int> handleOf = new Dictionary<DataRow, int>();
        internal readonly List<GroupRow> Groups = new List<GroupRow>();
        readonly List<GroupRow> topGroups = new List<GroupRow>();
        internal readonly List<int> Display = new List<int>();
        readonly HashSet<string> expandedGroups = new HashSet<string>();
        readonly HashSet<DataRow> expandedMasters = new HashSet<DataRow>();
        readonly List<object> selection = new List<object>();
        readonly Dictionary<Tuple<DataRow, GridColumn>, object> unboundValues = new Dictionary<Tuple<DataRow, GridColumn>, object>();
        internal readonly Dictionary<GridColumn, string> AutoFilter = new Dictionary<GridColumn, string>();
        internal readonly Dictionary<StyleFormatCondition, HashSet<DataRow>> ConditionRows = new Dictionary<StyleFormatCondition, HashSet<DataRow>>();
        int focused = GridControl.InvalidRowHandle;
        object focusedKey;
        GridColumn focusedColumn;
        bool dirty, syncPosted;
        internal int GridEvent, UpdateLock;

        public ColumnView()
        {
            columns = new GridColumnCollection(this);
            sortInfo = new GridColumnSortInfoCollection(this);
        }

        public GridColumnCollection Columns { get { return columns; } }
        public GridColumnSortInfoCollection SortInfo { get { return sortInfo; } }
        public StyleFormatConditionCollection FormatConditions { get { return formatConditions; } }
        public GridColumnReadOnlyCollection VisibleColumns { get { return new GridColumnReadOnlyCollection(ShownColumns()); } }

        public event CellValueChangedEventHandler CellValueChanged;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event SelectionChangedEventHandler SelectionChanged;

        internal virtual int GroupLevels { get { return 0; } }
        internal virtual bool MultiSelectEnabled { get { return false; } }
        internal virtual bool EditableView { get { return true; } }
        internal virtual void SyncDisplay() { }
        internal virtual bool BeforeLeave() { return true; }
        internal virtual bool GroupExpanding() { return true; }
        internal virtual void GroupExpanded() { }
        internal DxDataGrid G { get { return Host != null && Host.MainView == this ? Host.Grid : null; } }

        // ---- data ----

        internal void Bind()
        {
            if (Source != null) Source.ListChanged -= SourceChanged;
            Source = Host == null ? null : DataSources.Resolve(Host.DataSource);
            if (Source != null)
            {
                Source.ListChanged += SourceChanged;
                if (columns.Count == 0)
                {
                    int i = 0;
                    foreach (DataColumn dc in Source.Table.Columns)
                        columns.Add(new GridColumn { FieldName = dc.ColumnName, Caption = dc.Caption, Name = "col" + dc.ColumnName, VisibleIndex = i++ });
                    ColumnOrder.Normalize(columns.List);
                }
            }
            selection.Clear();
            expandedMasters.Clear();
            unboundValues.Clear();
            focusedKey = null;
            Rebuild(true);
        }

        internal void Detach()
        {
            if (Source != null) Source.ListChanged -= SourceChanged;
            Source = null;
            Host = null;
        }

        void SourceChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
            ScheduleSync();
        }

        internal void ScheduleSync()
        {
            DxDataGrid g = G;
            if (g == null || !g.IsHandleCreated || syncPosted) return;
            syncPosted = true;
            g.BeginInvoke((Action)(() => { syncPosted = false; RefreshDisplay(); }));
        }

        internal void RefreshDisplay() { EnsureRows(); SyncDisplay(); }
        internal void EnsureRows() { if (dirty) Rebuild(false); }
        internal void SortChanged() { dirty = true; if (!Initializing) RefreshDisplay(); }
        internal void ColumnsChanged() { ColumnsDirty = true; if (!Initializing) SyncDisplay(); }
        internal bool ColumnsDirty;
        internal override void OnEndInit() { ColumnOrder.Normalize(columns.List); dirty = true; ColumnsDirty = true; RefreshDisplay(); }

        internal object CellValue(DataRowView row, GridColumn column)
        {
            if (row == null || column == null) return null;
            if (row.Row.Table.Columns.Contains(column.FieldName)) return DataSources.Field(row, column.FieldName);
            object v;
            return unboundValues.TryGetValue(Tuple.Create(row.Row, column), out v) ? v : null;
        }

        internal object GetCellValue(int handle, GridColumn column)
        {
            return handle >= 0 && handle < Rows.Count ? CellValue(Rows[handle], column) : null;
        }

        internal void SetCellValue(int handle, GridColumn column, object value)
        {
            if (handle < 0 || handle >= Rows.Count || column == null) return;
            DataRow row = Rows[handle].Row;
            DataColumnCollection cols = row.Table.Columns;
            if (cols.Contains(column.FieldName))
            {
                DataColumn dc = cols[column.FieldName];
                object v = Convert(value, dc.DataType);
                if (Equals(row[dc], v)) return;
                row[dc] = v;
            }
            else unboundValues[Tuple.Create(row, column)] = value;
            if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(handle, column, value));
        }

        internal static object Convert(object value, Type type)
        {
            if (value == null || value == DBNull.Value) return DBNull.Value;
            if (type.IsInstanceOfType(value)) return value;
            if (value is string && ((string)value).Length == 0 && type != typeof(string)) return DBNull.Value;
            try { return System.Convert.ChangeType(value, type); }
            catch (Exception) { return value is bool && type != typeof(string) ? (object)((bool)value ? 1 : 0) : value.ToString(); }
        }

        object GroupValue(DataRowView row, GridColumn column)
        {
            object v = CellValue(row, column);
            // Only DateRange is honoured in this stub. Date, DateMonth, DateYear and Alphabetical
            // all group by the raw value, so 9:00 and 10:00 on the same day form two groups,
            // whereas DevExpress groups them by day, month, year or first letter.
            if (column.GroupInterval != ColumnGroupInterval.DateRange || !(v is DateTime)) return v;
            int days = (DateTime.Today - ((DateTime)v).Date).Days;
            if (days < 0) return "Later";
            if (days == 0) return "Today";
            if (days == 1) return "Yesterday";
            if (days < 7) return "Earlier this Week";
            if (days < 14) return "Last Week";
            if (days < 31) return "Earlier this Month";
            return "Older";
        }

        bool PassesFilter(DataRowView row)
        {
            foreach (KeyValuePair<GridColumn, string> f in AutoFilter)
            {
                if (string.IsNullOrEmpty(f.Value) || !columns.List.Contains(f.Key)) continue;
                object v = CellValue(row, f.Key);
                string text = f.Key.ColumnEdit != null ? f.Key.ColumnEdit.GetDisplayText(v) : FormatInfo.DefaultText(v);
                // In this stub Equals and Like both act as "begins with" unless the text holds %
                // or *. A wildcard anywhere makes the test "contains", with every wildcard
                // dropped: "ab%c" finds any text containing "abc". DevExpress treats Equals as an
                // exact match.
                bool contains = f.Value.Contains("%") || f.Value.Contains("*") || f.Key.OptionsFilter.AutoFilterCondition == AutoFilterCondition.Contains;
                string pattern = f.Value.Replace("%", string.Empty).Replace("*", string.Empty);
                int at = text.IndexOf(pattern, StringComparison.CurrentCultureIgnoreCase);
                if (contains ? at < 0 : at != 0) return false;
            }
            return true;
        }

        void Rebuild(bool newSource)
        {
            dirty = false;
            int prev = focused;
            object prevKey = focusedKey;
            Rows.Clear(); handleOf.Clear(); Groups.Clear(); topGroups.Clear(); ConditionRows.Clear();
            if (Source != null)
            {
                List<KeyValuePair<int, DataRowView>> items = new List<KeyValuePair<int, DataRowView>>();
                for (int i = 0; i < Source.Count; i++) if (PassesFilter(Source[i])) items.Add(new KeyValuePair<int, DataRowView>(i, Source[i]));
                int levels = GroupLevels;
                var keys = sortInfo.List.Select((s, i) => new { s.Column, Desc = s.SortOrder == ColumnSortOrder.Descending, Use = i < levels || s.SortOrder != ColumnSortOrder.None })
                    .Where(k => k.Use && columns.List.Contains(k.Column)).ToList();
                if (keys.Count > 0)
                    items.Sort((a, b) =>
                    {
                        foreach (var k in keys)
                        {
                            int c = DataSources.Compare(CellValue(a.Value, k.Column), CellValue(b.Value, k.Column));
                            if (c != 0) return k.Desc ? -c : c;
                        }
                        return a.Key.CompareTo(b.Key);
                    });
                foreach (KeyValuePair<int, DataRowView> kv in items) { handleOf[kv.Value.Row] = Rows.Count; Rows.Add(kv.Value); }
                BuildGroups(null, 0, 0, Rows.Count);
                foreach (StyleFormatCondition fc in formatConditions.List)
                {
                    HashSet<DataRow> set = new HashSet<DataRow>();
                    if (fc.Condition == FormatConditionEnum.Expression && !string.IsNullOrEmpty(fc.Expression))
                        try { set.UnionWith(Source.Table.Select(fc.DataExpression)); } catch (Exception) { }
                    ConditionRows[fc] = set;
                }
            }
            BuildDisplay();

            selection.RemoveAll(k => HandleOfKey(k) == GridControl.InvalidRowHandle);
            int h = newSource ? GridControl.InvalidRowHandle : HandleOfKey(prevKey);
            if (h == GridControl.InvalidRowHandle && Display.Count > 0)
                h = newSource || prev == GridControl.InvalidRowHandle || Rows.Count == 0 ? Display[0] : (prev >= 0 ? Math.Min(prev, Rows.Count - 1) : Display[0]);
            focused = h;
            focusedKey = KeyOf(h);
            if (!MultiSelectEnabled || newSource) { selection.Clear(); if (focusedKey != null) selection.Add(focusedKey); }
            if (prev != focused || !Equals(prevKey, focusedKey)) RaiseFocusedRowChanged();
            SyncDisplay();
        }

        void BuildGroups(GroupRow parent, int level, int start, int end)
        {
            if (level >= GroupLevels) return;
            GridColumn column = sortInfo.List[level].Column;
            int i = start;
            while (i < end)
            {
                object v = GroupValue(Rows[i], column);
                int j = i + 1;
                while (j < end && DataSources.Compare(GroupValue(Rows[j], column), v) == 0) j++;
                GroupRow g = new GroupRow { Level = level, Column = column, Value = v, Start = i, End = j, Parent = parent, Handle = -(Groups.Count + 1) };
                g.Key = (parent == null ? string.Empty : parent.Key) + "\u0001" + System.Convert.ToString(v);
                g.Expanded = expandedGroups.Contains(g.Key);
                Groups.Add(g);
                (parent == null ? topGroups : parent.Children).Add(g);
                BuildGroups(g, level + 1, i, j);
                i = j;
            }
        }

        internal void BuildDisplay()
        {
            Display.Clear();
            if (topGroups.Count == 0) { for (int h = 0; h < Rows.Count; h++) Display.Add(h); return; }
            foreach (GroupRow g in topGroups) AddToDisplay(g);
        }

        void AddToDisplay(GroupRow g)
        {
            Display.Add(g.Handle);
            if (!g.Expanded) return;
            if (g.Children.Count > 0) foreach (GroupRow c in g.Children) AddToDisplay(c);
            else for (int h = g.Start; h < g.End; h++) Display.Add(h);
        }

        internal GroupRow GroupOf(int handle) { return handle < 0 && -handle - 1 < Groups.Count ? Groups[-handle - 1] : null; }
        internal bool IsValid(int handle) { return (handle >= 0 && handle < Rows.Count) || GroupOf(handle) != null; }
        object KeyOf(int handle)
        {
            if (handle >= 0 && handle < Rows.Count) return Rows[handle].Row;
            GroupRow g = GroupOf(handle);
            return g == null ? null : g.Key;
        }
        int HandleOfKey(object key)
        {
            int h;
            if (key is DataRow && handleOf.TryGetValue((DataRow)key, out h)) return h;
            if (key is string) foreach (GroupRow g in Groups) if (g.Key == (string)key) return g.Handle;
            return GridControl.InvalidRowHandle;
        }

        internal void SetGroupExpanded(GroupRow g, bool expanded)
        {
            if (g == null || g.Expanded == expanded) return;
            if (expanded && !GroupExpanding()) return;
            g.Expanded = expanded;
            if (expanded) expandedGroups.Add(g.Key); else expandedGroups.Remove(g.Key);
            BuildDisplay();
            SyncDisplay();
            if (expanded) GroupExpanded();
        }

        internal void SetAllGroupsExpanded(bool expanded)
        {
            EnsureRows();
            foreach (GroupRow g in Groups)
            {
                g.Expanded = expanded;
                if (expanded) expandedGroups.Add(g.Key); else expandedGroups.Remove(g.Key);
            }
            BuildDisplay();
            SyncDisplay();
        }

        internal void MakeVisible(int handle)
        {
            GroupRow g = handle >= 0 ? Groups.LastOrDefault(x => x.Children.Count == 0 && handle >= x.Start && handle < x.End) : GroupOf(handle);
            bool changed = false;
            for (GroupRow p = handle >= 0 ? g : (g == null ? null : g.Parent); p != null; p = p.Parent)
                if (!p.Expanded) { p.Expanded = true; expandedGroups.Add(p.Key); changed = true; }
            if (changed) { BuildDisplay(); SyncDisplay(); }
            ScrollTo(handle);
        }

        internal virtual void ScrollTo(int handle) { }

        internal void SetMasterExpanded(int handle, bool expanded)
        {
            EnsureRows();
            if (handle < 0 || handle >= Rows.Count) return;
            if (expanded) expandedMasters.Add(Rows[handle].Row); else expandedMasters.Remove(Rows[handle].Row);
        }
        internal bool GetMasterExpanded(int handle)
        {
            EnsureRows();
            return handle >= 0 && handle < Rows.Count && expandedMasters.Contains(Rows[handle].Row);
        }

        // ---- focus and selection ----

        internal enum SelectMode { Keep, Replace, Toggle, Range }

        internal void FocusRow(int handle, SelectMode mode, bool scroll)
        {
            // As in DevExpress, the open editor posts its value while its row still has the focus.
            if (handle != focused && G != null) G.Editors.Close(true);
            EnsureRows();
            if (!IsValid(handle)) handle = GridControl.InvalidRowHandle;
            int prev = focused;
            if (prev != handle && prev != GridControl.InvalidRowHandle && !BeforeLeave()) return;
            List<object> before = selection.ToList();
            object key = KeyOf(handle);
            if (!MultiSelectEnabled || mode == SelectMode.Replace)
            {
                selection.Clear();
                if (key != null) selection.Add(key);
            }
            else if (mode == SelectMode.Toggle && key != null)
            {
                if (!selection.Remove(key)) selection.Add(key);
            }
            else if (mode == SelectMode.Range && key != null)
            {
                int a = Display.IndexOf(prev), b = Display.IndexOf(handle);
                if (a < 0) a = b;
                selection.Clear();
                for (int i = Math.Min(a, b); i <= Math.Max(a, b); i++) selection.Add(KeyOf(Display[i]));
            }
            focused = handle;
            focusedKey = key;
            if (prev != handle) RaiseFocusedRowChanged();
            if (!before.SequenceEqual(selection)) RaiseSelectionChanged();
            if (scroll && handle != GridControl.InvalidRowHandle) MakeVisible(handle);
            Invalidate();
        }

        internal void Invalidate() { DxDataGrid g = G; if (g != null) g.Invalidate(); }

        void RaiseFocusedRowChanged()
        {
            if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(focused));
        }

        void RaiseSelectionChanged()
        {
            if (SelectionChanged != null) SelectionChanged(this, new SelectionChangedEventArgs());
        }

        void ChangeSelection(Action change)
        {
            if (!MultiSelectEnabled) return;
            EnsureRows();
            List<object> before = selection.ToList();
            change();
            if (!before.SequenceEqual(selection)) { RaiseSelectionChanged(); Invalidate(); }
        }

        internal bool IsSelectedHandle(int handle)
        {
            object key = KeyOf(handle);
            return key != null && (MultiSelectEnabled ? selection.Contains(key) : handle == focused);
        }

        public int FocusedRowHandle
        {
            get { EnsureRows(); return focused; }
            set { FocusRow(value, SelectMode.Replace, true); }
        }

        public GridColumn FocusedColumn
        {
            get { return focusedColumn; }
            set { focusedColumn = value; ScrollTo(focused); Invalidate(); }
        }

        public int[] GetSelectedRows()
        {
            EnsureRows();
            if (!MultiSelectEnabled) return IsValid(focused) ? new[] { focused } : new int[0];
            return selection.Select(HandleOfKey).Where(h => h != GridControl.InvalidRowHandle).ToArray();
        }

        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }
        public bool IsRowSelected(int rowHandle) { EnsureRows(); return IsSelectedHandle(rowHandle); }
        public void SelectRow(int rowHandle) { ChangeSelection(() => { object k = KeyOf(rowHandle); if (k != null && !selection.Contains(k)) selection.Add(k); }); }
        public void UnselectRow(int rowHandle) { ChangeSelection(() => selection.Remove(KeyOf(rowHandle))); }
        public void ClearSelection() { ChangeSelection(() => selection.Clear()); }

        public DataRow GetDataRow(int rowHandle)
        {
            EnsureRows();
            return rowHandle >= 0 && rowHandle < Rows.Count ? Rows[rowHandle].Row : null;
        }

        public object GetRow(int rowHandle)
        {
            EnsureRows();
            return rowHandle >= 0 && rowHandle < Rows.Count ? Rows[rowHandle] : null;
        }

        public int GetRowHandle(int dataSourceIndex)
        {
            EnsureRows();
            int h;
            if (Source == null || dataSourceIndex < 0 || dataSourceIndex >= Source.Count) return GridControl.InvalidRowHandle;
            return handleOf.TryGetValue(Source[dataSourceIndex].Row, out h) ? h : GridControl.InvalidRowHandle;
        }

        /// <summary>
        /// The value is typed string in this stub, where DevExpress takes any object.
        /// </summary>
        public int LocateByValue(int startRowHandle, GridColumn column, string value)
        {
            EnsureRows();
            for (int h = Math.Max(0, startRowHandle); h < Rows.Count; h++)
                if (XtraEditors.Editors.SameValue(GetCellValue(h, column), value)) return h;
            return GridControl.InvalidRowHandle;
        }

        public int LocateByDisplayText(int startRowHandle, GridColumn column, string text)
        {
            EnsureRows();
            for (int h = Math.Max(0, startRowHandle); h < Rows.Count; h++)
                if (DisplayText(h, column) == text) return h;
            return GridControl.InvalidRowHandle;
        }

        internal virtual RepositoryItem EditorFor(int handle, GridColumn column) { return column.ColumnEdit; }

        internal string DisplayText(int handle, GridColumn column)
        {
            object v = GetCellValue(handle, column);
            RepositoryItem item = EditorFor(handle, column);
            return item != null ? item.GetDisplayText(v) : (v is bool ? string.Empty : FormatInfo.DefaultText(v));
        }

        internal List<GridColumn> ShownColumns()
        {
            HashSet<GridColumn> grouped = new HashSet<GridColumn>(sortInfo.List.Take(GroupLevels).Select(s => s.Column));
            return ColumnOrder.Visible(columns.List).Where(c => !grouped.Contains(c)).ToList();
        }

        internal int MeasureColumn(GridColumn column)
        {
            EnsureRows();
            Font font = G != null ? G.Font : Control.DefaultFont;
            return DxDataGrid.MeasureWidth(column.CaptionText, Enumerable.Range(0, Rows.Count).Select(h => DisplayText(h, column)), font);
        }

        public override object DataSource { get { return Source; } }
        public override int RowCount { get { EnsureRows(); return Rows.Count; } }
        public override BaseEdit ActiveEditor { get { return G != null ? G.Editors.Editor : null; } }
        public override void PostEditor() { if (G != null) G.Editors.Post(); }
        public override void RefreshData() { dirty = true; RefreshDisplay(); }

        public void BeginUpdate() { UpdateLock++; }
        public void EndUpdate() { if (UpdateLock > 0) UpdateLock--; if (UpdateLock == 0) { ColumnsDirty = true; RefreshDisplay(); } }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public enum GroupDrawMode { Default, Standard, Office2003, Flat }

    public class CustomRowCellEditEventArgs : EventArgs
    {
        internal CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem item) { RowHandle = rowHandle; Column = column; RepositoryItem = item; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public RepositoryItem RepositoryItem { get; set; }
    }
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

    public class RowStyleEventArgs : EventArgs
    {
        /// <summary>
        /// DevExpress's arguments also have State and HighPriority. In this stub the selection
        /// colour always wins over the colours set here, because StyleRow applies the selection
        /// after them, while in DevExpress HighPriority lets the row style win over the selection.
        /// </summary>
        internal RowStyleEventArgs(int rowHandle) { RowHandle = rowHandle; Appearance = new AppearanceObject(); }
        public int RowHandle { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class GridOptionsBehavior
    {
        public GridOptionsBehavior() { Editable = true; }
        /// <summary>
        /// This is stored only: typing letters does not move the focus in this stub, as it does in
        /// DevExpress when the option is on.
        /// </summary>
        public bool AllowIncrementalSearch { get; set; }
        public bool Editable { get; set; }
    }

    public class GridOptionsCustomization
    {
        public GridOptionsCustomization() { AllowColumnMoving = AllowColumnResizing = AllowFilter = AllowGroup = AllowSort = true; }
        public bool AllowColumnMoving { get; set; }
        public bool AllowColumnResizing { get; set; }
        public bool AllowFilter { get; set; }
        public bool AllowGroup { get; set; }
        public bool AllowSort { get; set; }
    }

    public class GridOptionsDetail
    {
        public bool EnableDetailToolTip { get; set; }
    }

    public class GridOptionsFilter
    {
        public bool AllowColumnMRUFilterList { get; set; }
        public bool AllowMRUFilterList { get; set; }
    }

    public class GridOptionsMenu
    {
        public GridOptionsMenu() { EnableColumnMenu = EnableFooterMenu = EnableGroupPanelMenu = true; }
        public bool EnableColumnMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
        public bool EnableGroupPanelMenu { get; set; }
    }

    public class GridOptionsPrint
    {
        public bool ExpandAllGroups { get; set; }
    }

    public class GridOptionsSelection
    {
        public GridOptionsSelection() { EnableAppearanceFocusedCell = true; }
        public bool EnableAppearanceFocusedCell { get; set; }
        public bool MultiSelect { get; set; }
    }

    public class GridOptionsView
    {
        public GridOptionsView() { ColumnAutoWidth = ShowColumnHeaders = ShowGroupPanel = ShowIndicator = ShowVertLines = true; }
        public bool ColumnAutoWidth { get; set; }
        /// <summary>
        /// This is stored only; RowPostPaint always draws group rows in one style, whatever mode is
        /// set.
        /// </summary>
        public GroupDrawMode GroupDrawMode { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowColumnHeaders { get; set; }
        public bool ShowGroupPanel { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowVertLines { get; set; }
    }

    public class GridViewAppearances
    {
        readonly AppearanceObject groupPanel = new AppearanceObject(), groupRow = new AppearanceObject(), headerPanel = new AppearanceObject();
        public AppearanceObject GroupPanel { get { return groupPanel; } }
        public AppearanceObject GroupRow { get { return groupRow; } }
        public AppearanceObject HeaderPanel { get { return headerPanel; } }
    }

    public class GridView : ColumnView
    {
        readonly GridViewInfo fViewInfo;   // frmPartSearch.PartCommands.cs reads this private field by reflection
        readonly GridOptionsBehavior optionsBehavior = new GridOptionsBehavior();
        readonly GridOptionsCustomization optionsCustomization = new GridOptionsCustomization();
        readonly GridOptionsDetail optionsDetail = new GridOptionsDetail();
        readonly GridOptionsFilter optionsFilter = new GridOptionsFilter();
        readonly GridOptionsMenu optionsMenu = new GridOptionsMenu();
        readonly GridOptionsPrint optionsPrint = new GridOptionsPrint();
        readonly GridOptionsSelection optionsSelection = new GridOptionsSelection();
        readonly GridOptionsView optionsView = new GridOptionsView();
        readonly GridViewAppearances appearance = new GridViewAppearances();
        readonly GridGroupSummaryItemCollection groupSummary = new GridGroupSummaryItemCollection();
        readonly RepositoryItemCheckEdit boolEditor = new RepositoryItemCheckEdit();
        List<GridColumn> shown = new List<GridColumn>();
        int groupCount, rowHeight = -1, appliedRowHeight = -1;

        public GridView() { fViewInfo = new GridViewInfo(this); }

        public GridOptionsBehavior OptionsBehavior { get { return optionsBehavior; } }
        public GridOptionsCustomization OptionsCustomization { get { return optionsCustomization; } }
        public GridOptionsDetail OptionsDetail { get { return optionsDetail; } }
        public GridOptionsFilter OptionsFilter { get { return optionsFilter; } }
        public GridOptionsMenu OptionsMenu { get { return optionsMenu; } }
        public GridOptionsPrint OptionsPrint { get { return optionsPrint; } }
        public GridOptionsSelection OptionsSelection { get { return optionsSelection; } }
        public GridOptionsView OptionsView { get { return optionsView; } }
        public GridViewAppearances Appearance { get { return appearance; } }
        public GridGroupSummaryItemCollection GroupSummary { get { return groupSummary; } }
        /// <summary>
        /// This is stored only; no header or group image is drawn from it in this stub.
        /// </summary>
        public object Images { get; set; }
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public int RowHeight { get { return rowHeight; } set { rowHeight = value; SyncDisplay(); } }
        public int GroupCount { get { return groupCount; } set { groupCount = Math.Max(0, value); ColumnsDirty = true; SortChanged(); } }

        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event RowStyleEventHandler RowStyle;
        public event RowAllowEventHandler BeforeLeaveRow, GroupRowExpanding;
        public event RowEventHandler GroupRowExpanded;

        internal override int GroupLevels { get { return Math.Min(groupCount, SortInfo.List.Count); } }
        internal override bool MultiSelectEnabled { get { return optionsSelection.MultiSelect; } }
        internal override bool EditableView { get { return optionsBehavior.Editable; } }
        internal override bool BeforeLeave() { return Allow(BeforeLeaveRow); }
        internal override bool GroupExpanding() { return Allow(GroupRowExpanding); }
        internal override void GroupExpanded() { if (GroupRowExpanded != null) GroupRowExpanded(this, new RowEventArgs()); }
        bool Allow(RowAllowEventHandler handler)
        {
            if (handler == null) return true;
            RowAllowEventArgs e = new RowAllowEventArgs();
            handler(this, e);
            return e.Allow;
        }

        internal override RepositoryItem EditorFor(int handle, GridColumn column)
        {
            RepositoryItem item = column.ColumnEdit;
            if (CustomRowCellEdit != null && handle >= 0)
            {
                CustomRowCellEditEventArgs e = new CustomRowCellEditEventArgs(handle, column, item);
                CustomRowCellEdit(this, e);
                item = e.RepositoryItem;
            }
            if (item == null && GetCellValue(handle, column) is bool) item = boolEditor;
            return item;
        }

        // ---- groups, master rows ----

        public bool IsGroupRow(int rowHandle) { EnsureRows(); return GroupOf(rowHandle) != null; }
        public void SetRowExpanded(int rowHandle, bool expanded) { EnsureRows(); SetGroupExpanded(GroupOf(rowHandle), expanded); }
        public void ExpandAllGroups() { SetAllGroupsExpanded(true); }
        public void CollapseAllGroups() { SetAllGroupsExpanded(false); }
        /// <summary>The first data row of a group row (a data row handle is its own); InvalidRowHandle when there is none.</summary>
        public int GetDataRowHandleByGroupRowHandle(int groupRowHandle)
        {
            EnsureRows();
            if (groupRowHandle >= 0) return groupRowHandle < Rows.Count ? groupRowHandle : GridControl.InvalidRowHandle;
            GroupRow g = GroupOf(groupRowHandle);
            return g == null || g.End <= g.Start ? GridControl.InvalidRowHandle : g.Start;
        }
        public int GetChildRowCount(int rowHandle)
        {
            EnsureRows();
            GroupRow g = GroupOf(rowHandle);
            return g == null ? 0 : (g.Children.Count > 0 ? g.Children.Count : g.End - g.Start);
        }
        /// <summary>
        /// invalidate is ignored in this stub; ScrollTo repaints the grid whenever the row is
        /// displayed, whichever value is passed.
        /// </summary>
        public void MakeRowVisible(int rowHandle, bool invalidate) { EnsureRows(); MakeVisible(rowHandle); }
        public void ExpandMasterRow(int rowHandle) { SetMasterExpanded(rowHandle, true); }
        public void CollapseMasterRow(int rowHandle) { SetMasterExpanded(rowHandle, false); }
        public void SetMasterRowExpanded(int rowHandle, bool expanded) { SetMasterExpanded(rowHandle, expanded); }
        public bool GetMasterRowExpanded(int rowHandle) { return GetMasterExpanded(rowHandle); }

        // ---- hit test ----

        public GridHitInfo CalcHitInfo(Point point)
        {
            GridHitInfo hi = new GridHitInfo();
            DxDataGrid g = G;
            if (g == null) return hi;
            Point p = new Point(point.X - g.Left, point.Y - g.Top);
            if (!g.ClientRectangle.Contains(p))
            {
                if (Host.GroupPanel.Visible && Host.GroupPanel.Bounds.Contains(point)) hi.HitTest = GridHitTest.GroupPanel;
                return hi;
            }
            DataGridView.HitTestInfo ht = g.HitTest(p.X, p.Y);
            if ((ht.Type == DataGridViewHitTestType.Cell || ht.Type == DataGridViewHitTestType.RowHeader) && ht.RowIndex < Display.Count)
            {
                hi.RowHandle = Display[ht.RowIndex];
                if (hi.RowHandle < 0) hi.HitTest = GridHitTest.GroupRow;
                else if (ht.Type == DataGridViewHitTestType.RowHeader) hi.HitTest = GridHitTest.RowIndicator;
                else { hi.HitTest = GridHitTest.RowCell; hi.Column = ht.ColumnIndex < shown.Count ? shown[ht.ColumnIndex] : null; }
            }
            else if (ht.Type == DataGridViewHitTestType.ColumnHeader && ht.ColumnIndex >= 0 && ht.ColumnIndex < shown.Count)
            {
                hi.HitTest = GridHitTest.Column;
                hi.Column = shown[ht.ColumnIndex];
            }
            else hi.HitTest = GridHitTest.EmptyRow;
            return hi;
        }

        internal Rectangle CellBounds(int rowHandle, GridColumn column)
        {
            DxDataGrid g = G;
            int row = Display.IndexOf(rowHandle), col = shown.IndexOf(column);
            if (g == null || row < 0 || col < 0) return Rectangle.Empty;
            Rectangle r = g.GetCellDisplayRectangle(col, row, false);
            r.Offset(g.Location);
            return r;
        }

        // ---- layout ----

        public void SaveLayoutToXml(string xmlFile)
        {
            // This writes only the stub's own small format: the group count, then each column's
            // name, field, visible index and width, then the sort list, for example
            // <GridViewLayout GroupCount="1"><Column .../><Sort Column="colName"
            // Order="Ascending"/>. It is not DevExpress's layout XML, so a file written by one
            // can't be restored by the other.
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("GridViewLayout");
            root.SetAttribute("GroupCount", groupCount.ToString());
            doc.AppendChild(root);
            foreach (GridColumn c in Columns.List)
            {
                XmlElement e = doc.CreateElement("Column");
                e.SetAttribute("Name", c.Name ?? string.Empty);
                e.SetAttribute("FieldName", c.FieldName);
                e.SetAttribute("VisibleIndex", c.VisibleIndex.ToString());
                e.SetAttribute("Width", c.Width.ToString());
                root.AppendChild(e);
            }
            foreach (GridColumnSortInfo s in SortInfo.List)
            {
                XmlElement e = doc.CreateElement("Sort");
                e.SetAttribute("Column", s.Column.Name ?? s.Column.FieldName);
                e.SetAttribute("Order", s.SortOrder.ToString());
                root.AppendChild(e);
            }
            doc.Save(xmlFile);
        }

        /// <summary>
        /// Only column widths, visible indexes, the group count and the sort order are restored.
        /// Filters, appearances and the other view settings that DevExpress's layout keeps are left
        /// as they are.
        /// </summary>
        public void RestoreLayoutFromXml(string xmlFile)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlFile);
            XmlElement root = doc.DocumentElement;
            BeginUpdate();
            try { Restore(root); }
            finally { EndUpdate(); }
        }

        void Restore(XmlElement root)
        {
            List<KeyValuePair<GridColumn, int>> visible = new List<KeyValuePair<GridColumn, int>>();
            foreach (XmlElement e in root.GetElementsByTagName("Column"))
            {
                GridColumn c = Find(e.GetAttribute("Name"), e.GetAttribute("FieldName"));
                if (c == null) continue;
                int w;
                if (int.TryParse(e.GetAttribute("Width"), out w)) c.Width = w;
                c.VisibleIndex = -1;
                int vi;
                if (int.TryParse(e.GetAttribute("VisibleIndex"), out vi) && vi >= 0) visible.Add(new KeyValuePair<GridColumn, int>(c, vi));
            }
            foreach (KeyValuePair<GridColumn, int> kv in visible.OrderBy(kv => kv.Value)) kv.Key.VisibleIndex = kv.Value;
            List<GridColumnSortInfo> sorts = new List<GridColumnSortInfo>();
            foreach (XmlElement e in root.GetElementsByTagName("Sort"))
            {
                GridColumn c = Find(e.GetAttribute("Column"), e.GetAttribute("Column"));
                ColumnSortOrder o;
                if (c != null && Enum.TryParse(e.GetAttribute("Order"), out o)) sorts.Add(new GridColumnSortInfo(c, o));
            }
            SortInfo.List.Clear();
            int gc;
            groupCount = int.TryParse(root.GetAttribute("GroupCount"), out gc) ? gc : groupCount;
            SortInfo.AddRange(sorts.ToArray());
        }

        GridColumn Find(string name, string fieldName)
        {
            return Columns.List.FirstOrDefault(c => !string.IsNullOrEmpty(name) && c.Name == name) ?? Columns.ColumnByFieldName(fieldName);
        }

        /// <summary>
        /// This opens a checked list of every column that allows it, and ticking an item sets
        /// Visible directly. A new window opens on each call. DevExpress's customization form
        /// instead lists hidden columns to drag onto the header.
        /// </summary>
        public void ColumnsCustomization()
        {
            Form f = new Form { Text = "Customization", FormBorderStyle = FormBorderStyle.SizableToolWindow, Size = new Size(220, 300), StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false };
            CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            List<GridColumn> cols = Columns.List.Where(c => c.OptionsColumn.ShowInCustomizationForm).ToList();
            foreach (GridColumn c in cols) list.Items.Add(c.CaptionText, c.Visible);
            list.ItemCheck += (s, e) => cols[e.Index].Visible = e.NewValue == CheckState.Checked;
            f.Controls.Add(list);
            f.Show(Host == null ? null : Host.FindForm());
        }

        // ---- display in the DataGridView ----

        internal override void SyncDisplay()
        {
            DxDataGrid g = G;
            if (g == null || Initializing || !g.IsHandleCreated) return;
            if (GridEvent > 0 || UpdateLock > 0) { ScheduleSync(); return; }
            GridEvent++;
            try
            {
                List<GridColumn> want = ShownColumns();
                bool rebuild = ColumnsDirty || !want.SequenceEqual(shown) || g.ColumnCount != want.Count || appliedRowHeight != rowHeight;
                if (rebuild)
                {
                    g.Editors.Close(true);
                    ColumnsDirty = false;
                    shown = want;
                    appliedRowHeight = rowHeight;
                    g.RowCount = 0;
                    g.Columns.Clear();
                    if (rowHeight > 0) g.RowTemplate.Height = rowHeight;
                    float weight = Math.Max(1, want.Sum(c => Math.Max(1, c.Width)));
                    foreach (GridColumn c in want)
                    {
                        DataGridViewTextBoxColumn dc = new DataGridViewTextBoxColumn
                        {
                            HeaderText = c.OptionsColumn.ShowCaption ? c.CaptionText : string.Empty,
                            Tag = c,
                            SortMode = DataGridViewColumnSortMode.Programmatic,
                            MinimumWidth = Math.Max(c.MinWidth, 5),
                            ReadOnly = true,
                        };
                        dc.Width = Math.Max(c.Width, dc.MinimumWidth);
                        if (optionsView.ColumnAutoWidth && !c.OptionsColumn.FixedWidth)
                        {
                            dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                            dc.FillWeight = Math.Max(1f, Math.Max(1, c.Width) * Math.Min(1f, 60000f / weight));
                        }
                        c.AppearanceCell.ApplyTo(dc.DefaultCellStyle);
                        dc.Frozen = c.Fixed == FixedStyle.Left;
                        GridColumnSortInfo si = SortInfo.List.FirstOrDefault(s => s.Column == c);
                        if (si != null) dc.HeaderCell.SortGlyphDirection = si.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : (si.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending : SortOrder.None);
                        g.Columns.Add(dc);
                    }
                    BuildFilterBoxes();
                }
                if (g.ColumnCount > 0 && g.RowCount != Display.Count)
                {
                    if (g.Editors.Editor != null && g.Editors.Row >= Display.Count) g.Editors.Close(true);
                    g.RowCount = Display.Count;
                }
                ApplyOptions();
                UpdateGroupPanel();
                PlaceFilterBoxes();
                g.Invalidate();
            }
            finally { GridEvent--; }
            if (GridEvent == 0 && Display.Contains(FocusedRowHandle)) ScrollTo(FocusedRowHandle);
        }

        internal override void ScrollTo(int handle)
        {
            DxDataGrid g = G;
            if (g == null || !g.IsHandleCreated || GridEvent > 0) return;
            int row = Display.IndexOf(handle);
            if (row < 0 || row >= g.RowCount || g.ColumnCount == 0) return;
            int col = Math.Max(0, FocusedColumn == null ? 0 : shown.IndexOf(FocusedColumn));
            if (g.CurrentCell == null || g.CurrentCell.RowIndex != row || g.CurrentCell.ColumnIndex != col) g.CurrentCell = g[col, row];
            g.Invalidate();
        }

        internal void ApplyOptions()
        {
            DxDataGrid g = G;
            if (g == null) return;
            g.SetIfChanged(() => g.ColumnHeadersVisible, v => g.ColumnHeadersVisible = v, optionsView.ShowColumnHeaders);
            g.SetIfChanged(() => g.RowHeadersVisible, v => g.RowHeadersVisible = v, optionsView.ShowIndicator);
            g.SetIfChanged(() => g.CellBorderStyle, v => g.CellBorderStyle = v, optionsView.ShowVertLines ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.SingleHorizontal);
            g.SetIfChanged(() => g.AllowUserToResizeColumns, v => g.AllowUserToResizeColumns = v, optionsCustomization.AllowColumnResizing);
            // A DataGridView shows its horizontal scrollbar only when it is needed, so Always
            // behaves like Auto in this stub, unlike DevExpress, which keeps the bar shown.
            g.SetIfChanged(() => g.ScrollBars, v => g.ScrollBars = v, HorzScrollVisibility == ScrollVisibility.Never ? ScrollBars.Vertical : ScrollBars.Both);
            Color hb = appearance.HeaderPanel.Back, hf = appearance.HeaderPanel.Fore;
            g.SetIfChanged(() => g.EnableHeadersVisualStyles, v => g.EnableHeadersVisualStyles = v, hb.IsEmpty && hf.IsEmpty);
            if (!hb.IsEmpty) g.SetIfChanged(() => g.ColumnHeadersDefaultCellStyle.BackColor, v => g.ColumnHeadersDefaultCellStyle.BackColor = v, hb);
            if (!hf.IsEmpty) g.SetIfChanged(() => g.ColumnHeadersDefaultCellStyle.ForeColor, v => g.ColumnHeadersDefaultCellStyle.ForeColor = v, hf);
            if (Host.FilterPanel.Visible != optionsView.ShowAutoFilterRow) { Host.FilterPanel.Visible = optionsView.ShowAutoFilterRow; BuildFilterBoxes(); }
            if (Host.GroupPanel.Visible != optionsView.ShowGroupPanel) Host.GroupPanel.Visible = optionsView.ShowGroupPanel;
        }

        void UpdateGroupPanel()
        {
            Label l = Host.GroupPanel;
            List<GridColumn> grouped = SortInfo.List.Take(GroupLevels).Select(s => s.Column).ToList();
            // The panel is a plain label, so headers can't be dropped on it to group. Grouping
            // comes only from GroupCount, the column menu or a restored layout, while DevExpress
            // groups by a header dragged onto the panel.
            l.Text = grouped.Count == 0 ? "Drag a column header here to group by that column" : "Grouped by: " + string.Join(" > ", grouped.Select(c => c.CaptionText));
            Color b = appearance.GroupPanel.Back;
            l.BackColor = b.IsEmpty ? SystemColors.ControlDark : b;
            l.ForeColor = appearance.GroupPanel.Fore.IsEmpty ? SystemColors.ControlLightLight : appearance.GroupPanel.Fore;
        }

        void BuildFilterBoxes()
        {
            Panel p = Host.FilterPanel;
            p.Controls.Clear();
            if (!optionsView.ShowAutoFilterRow) return;
            foreach (GridColumn c in shown)
            {
                if (!c.OptionsFilter.AllowFilter || !c.OptionsFilter.AllowAutoFilter) continue;
                string text;
                // The auto filter row here is a strip of text boxes above the grid, not a row
                // inside it. Each box takes plain text whatever the column's editor is, and every
                // keystroke refilters at once.
                TextBox box = new TextBox { Tag = c, Text = AutoFilter.TryGetValue(c, out text) ? text : string.Empty };
                GridColumn col = c;
                box.TextChanged += (s, e) => { AutoFilter[col] = box.Text; RefreshData(); };
                p.Controls.Add(box);
            }
            PlaceFilterBoxes();
        }

        internal void PlaceFilterBoxes()
        {
            DxDataGrid g = G;
            if (g == null || !Host.FilterPanel.Visible) return;
            foreach (Control box in Host.FilterPanel.Controls)
            {
                int i = shown.IndexOf((GridColumn)box.Tag);
                Rectangle r = i >= 0 && i < g.ColumnCount ? g.GetColumnDisplayRectangle(i, true) : Rectangle.Empty;
                box.Visible = r.Width > 0;
                if (r.Width > 0) box.SetBounds(r.X + g.Left, 0, r.Width, Host.FilterPanel.Height);
            }
        }

        internal void CellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            GridEvent++;
            try
            {
                if (e.RowIndex >= Display.Count || e.ColumnIndex >= shown.Count) return;
                int h = Display[e.RowIndex];
                e.Value = h < 0 ? string.Empty : DisplayText(h, shown[e.ColumnIndex]);
            }
            finally { GridEvent--; }
        }

        internal void CellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            DxDataGrid g = G;
            if (g == null || e.RowIndex < 0 || e.RowIndex >= Display.Count || e.ColumnIndex >= shown.Count) return;
            GridEvent++;
            try
            {
                int h = Display[e.RowIndex];
                Color back = Color.Empty, fore = Color.Empty;
                if (h < 0)
                {
                    back = appearance.GroupRow.Back.IsEmpty ? SystemColors.ControlLight : appearance.GroupRow.Back;
                    fore = appearance.GroupRow.Fore;
                }
                else
                {
                    DataRow row = Rows[h].Row;
                    GridColumn col = shown[e.ColumnIndex];
                    foreach (StyleFormatCondition fc in FormatConditions.List)
                    {
                        HashSet<DataRow> set;
                        if (fc.ApplyToRow && ConditionRows.TryGetValue(fc, out set) && set.Contains(row))
                        {
                            if (!fc.Appearance.Back.IsEmpty) back = fc.Appearance.Back;
                            if (!fc.Appearance.Fore.IsEmpty) fore = fc.Appearance.Fore;
                        }
                    }
                    if (RowStyle != null)
                    {
                        RowStyleEventArgs a = new RowStyleEventArgs(h);
                        RowStyle(this, a);
                        if (!a.Appearance.Back.IsEmpty) back = a.Appearance.Back;
                        if (!a.Appearance.Fore.IsEmpty) fore = a.Appearance.Fore;
                    }
                }
                g.StyleRow(e.CellStyle, IsSelectedHandle(h), back, fore);
            }
            finally { GridEvent--; }
        }

        internal void CellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= Display.Count || e.ColumnIndex < 0 || e.ColumnIndex >= shown.Count) return;
            GridEvent++;
            try
            {
                int h = Display[e.RowIndex];
                if (h < 0)
                {
                    using (SolidBrush b = new SolidBrush(e.CellStyle.BackColor)) e.Graphics.FillRectangle(b, e.CellBounds);
                    e.Graphics.DrawLine(SystemPens.ControlDark, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right, e.CellBounds.Bottom - 1);
                    e.Handled = true;
                    return;
                }
                GridColumn col = shown[e.ColumnIndex];
                RepositoryItem item = EditorFor(h, col);
                if (item == null) return;
                e.PaintBackground(e.ClipBounds, true);
                if (item.PaintCell(e.Graphics, e.CellBounds, GetCellValue(h, col), e.CellStyle, IsSelectedHandle(h)))
                {
                    e.Paint(e.ClipBounds, DataGridViewPaintParts.Border);
                    e.Handled = true;
                }
                else e.Paint(e.ClipBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.Background);
                e.Handled = true;
            }
            finally { GridEvent--; }
        }

        internal void RowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            DxDataGrid g = G;
            if (g == null || e.RowIndex >= Display.Count) return;
            GroupRow gr = GroupOf(Display[e.RowIndex]);
            if (gr == null) return;
            GridEvent++;
            try
            {
                int x = e.RowBounds.X + (g.RowHeadersVisible ? g.RowHeadersWidth : 0) + gr.Level * 16 + 4;
                Rectangle box = new Rectangle(x, e.RowBounds.Y + (e.RowBounds.Height - 9) / 2, 9, 9);
                e.Graphics.FillRectangle(SystemBrushes.Window, box);
                e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, box);
                int my = box.Y + 4;
                e.Graphics.DrawLine(SystemPens.ControlText, box.X + 2, my, box.Right - 2, my);
                if (!gr.Expanded) e.Graphics.DrawLine(SystemPens.ControlText, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
                Rectangle tr = new Rectangle(box.Right + 6, e.RowBounds.Y, Math.Max(0, e.RowBounds.Right - box.Right - 6), e.RowBounds.Height);
                Color fore = appearance.GroupRow.Fore.IsEmpty ? (IsSelectedHandle(gr.Handle) ? SystemColors.HighlightText : SystemColors.ControlText) : appearance.GroupRow.Fore;
                using (Font bold = new Font(g.Font, FontStyle.Bold))
                    TextRenderer.DrawText(e.Graphics, GroupText(gr), bold, tr, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            }
            finally { GridEvent--; }
        }

        string GroupText(GroupRow gr)
        {
            string value = gr.Value is string ? (string)gr.Value : (gr.Column.ColumnEdit != null ? gr.Column.ColumnEdit.GetDisplayText(gr.Value) : FormatInfo.DefaultText(gr.Value));
            string text = gr.Column.CaptionText + ": " + value;
            foreach (GridSummaryItem s in groupSummary.List)
            {
                object v = Summary(s, gr);
                string fmt = string.IsNullOrEmpty(s.DisplayFormat) ? "({0})" : s.DisplayFormat;
                try { text += " " + string.Format(fmt, v); } catch (FormatException) { text += " " + v; }
            }
            return text;
        }

        object Summary(GridSummaryItem s, GroupRow gr)
        {
            int n = gr.End - gr.Start;
            if (s.SummaryType == SummaryItemType.Count || string.IsNullOrEmpty(s.FieldName)) return n;
            List<double> values = new List<double>();
            for (int h = gr.Start; h < gr.End; h++)
            {
                double d;
                object v = DataSources.Field(Rows[h], s.FieldName);
                if (v != null && v != DBNull.Value && double.TryParse(v.ToString(), out d)) values.Add(d);
            }
            if (values.Count == 0) return 0;
            switch (s.SummaryType)
            {
                case SummaryItemType.Sum: return values.Sum();
                case SummaryItemType.Min: return values.Min();
                case SummaryItemType.Max: return values.Max();
                case SummaryItemType.Average: return values.Average();
                // Any type other than Count, Sum, Min, Max and Average gives the row count in this
                // stub, so a custom summary shows the count, while DevExpress raises
                // CustomSummaryCalculate for it. A group with no numeric values shows 0 for every
                // numeric type.
                default: return n;
            }
        }

        internal void WidthChanged(DataGridViewColumnEventArgs e)
        {
            GridColumn c = e.Column.Tag as GridColumn;
            if (c != null && GridEvent == 0 && e.Column.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill) c.SetWidth(e.Column.Width);
            PlaceFilterBoxes();
        }

        internal void HeaderClick(DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.ColumnIndex >= shown.Count) return;
            GridColumn c = shown[e.ColumnIndex];
            if (e.Button == MouseButtons.Right) { if (optionsMenu.EnableColumnMenu) ShowColumnMenu(c, e.Location, e.ColumnIndex); return; }
            if (e.Button != MouseButtons.Left || !optionsCustomization.AllowSort || c.OptionsColumn.AllowSort == DefaultBoolean.False) return;
            GridColumnSortInfo si = SortInfo.List.FirstOrDefault(s => s.Column == c);
            ColumnSortOrder next = si != null && si.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            ColumnsDirty = true;
            // Shift+click keeps the other sorted columns. Ctrl+click does not clear a column's
            // sort in this stub; only the menu's Clear Sorting does, while DevExpress clears it on
            // Ctrl+click.
            SortInfo.Set(c, next, (Control.ModifierKeys & Keys.Shift) != 0);
        }

        void ShowColumnMenu(GridColumn c, Point location, int columnIndex)
        {
            DxDataGrid g = G;
            ContextMenuStrip m = new ContextMenuStrip();
            bool sort = optionsCustomization.AllowSort && c.OptionsColumn.AllowSort != DefaultBoolean.False;
            m.Items.Add("Sort Ascending", null, (s, a) => { ColumnsDirty = true; SortInfo.Set(c, ColumnSortOrder.Ascending, false); }).Enabled = sort;
            m.Items.Add("Sort Descending", null, (s, a) => { ColumnsDirty = true; SortInfo.Set(c, ColumnSortOrder.Descending, false); }).Enabled = sort;
            m.Items.Add("Clear Sorting", null, (s, a) => { ColumnsDirty = true; SortInfo.Set(c, ColumnSortOrder.None, true); }).Enabled = sort;
            if (optionsCustomization.AllowGroup && c.OptionsColumn.AllowGroup != DefaultBoolean.False)
                m.Items.Add("Group By This Column", null, (s, a) =>
                {
                    SortInfo.List.RemoveAll(x => x.Column == c);
                    SortInfo.List.Insert(GroupLevels, new GridColumnSortInfo(c, ColumnSortOrder.Ascending));
                    groupCount = GroupLevels + 1;
                    ColumnsDirty = true;
                    SortChanged();
                });
            if (GroupLevels > 0)
                m.Items.Add("Ungroup All", null, (s, a) => { groupCount = 0; ColumnsDirty = true; SortChanged(); });
            if (c.OptionsColumn.AllowShowHide) m.Items.Add("Hide This Column", null, (s, a) => c.Visible = false);
            m.Items.Add("Column Chooser", null, (s, a) => ColumnsCustomization());
            m.Items.Add("Best Fit", null, (s, a) => c.BestFit());
            Rectangle r = g.GetCellDisplayRectangle(columnIndex, -1, false);
            m.Show(g, new Point(r.X + location.X, r.Y + location.Y));
        }

        internal void GridMouseDown(MouseEventArgs ge, MouseEventArgs ce)
        {
            DxDataGrid g = G;
            if (g == null) return;
            GridEvent++;
            try
            {
                RaiseMouseDown(ce);
                DataGridView.HitTestInfo ht = g.HitTest(ge.X, ge.Y);
                if ((ht.Type != DataGridViewHitTestType.Cell && ht.Type != DataGridViewHitTestType.RowHeader) || ht.RowIndex < 0 || ht.RowIndex >= Display.Count) return;
                if (ge.Button != MouseButtons.Left) return;
                int h = Display[ht.RowIndex];
                Keys mods = Control.ModifierKeys;
                SelectMode mode = (mods & Keys.Control) != 0 ? SelectMode.Toggle : ((mods & Keys.Shift) != 0 ? SelectMode.Range : SelectMode.Replace);
                FocusRow(h, mode, false);
                GroupRow gr = GroupOf(h);
                if (gr != null)
                {
                    int glyphRight = (g.RowHeadersVisible ? g.RowHeadersWidth : 0) + gr.Level * 16 + 16;
                    if (ge.Clicks > 1 || ge.X <= glyphRight) SetGroupExpanded(gr, !gr.Expanded);
                    return;
                }
                if (ht.Type != DataGridViewHitTestType.Cell || ht.ColumnIndex >= shown.Count) return;
                GridColumn col = shown[ht.ColumnIndex];
                FocusedColumn = col;
                if (mode == SelectMode.Replace && ge.Clicks == 1 && CanEdit(col))
                    g.BeginInvoke((Action)(() => ShowEditor(h, col, true)));
            }
            finally { GridEvent--; }
        }

        internal void GridDoubleClick(EventArgs e) { RaiseDoubleClick(e); }

        bool CanEdit(GridColumn col) { return optionsBehavior.Editable && col.OptionsColumn.AllowEdit && col.OptionsColumn.AllowFocus; }

        void ShowEditor(int handle, GridColumn col, bool byMouse)
        {
            DxDataGrid g = G;
            if (g == null || handle != FocusedRowHandle) return;
            int row = Display.IndexOf(handle), column = shown.IndexOf(col);
            if (row < 0 || column < 0) return;
            RepositoryItem item = EditorFor(handle, col) ?? new RepositoryItemTextEdit();
            g.Editors.Show(row, column, item, GetCellValue(handle, col), col.OptionsColumn.ReadOnly, v => SetCellValue(handle, col, v), byMouse);
        }

        internal bool HandleKey(Keys keyData)
        {
            DxDataGrid g = G;
            EnsureRows();
            if (g == null || Display.Count == 0) return false;
            Keys code = keyData & Keys.KeyCode;
            bool shift = (keyData & Keys.Shift) != 0, ctrl = (keyData & Keys.Control) != 0;
            int pos = Display.IndexOf(FocusedRowHandle), page = Math.Max(1, g.DisplayedRowCount(false) - 1), target = -1;
            GroupRow gr = GroupOf(FocusedRowHandle);
            switch (code)
            {
                case Keys.Up: target = pos - 1; break;
                case Keys.Down: target = pos + 1; break;
                case Keys.PageUp: target = pos - page; break;
                case Keys.PageDown: target = pos + page; break;
                case Keys.Home: if (!ctrl && gr == null) return false; target = 0; break;
                case Keys.End: if (!ctrl && gr == null) return false; target = Display.Count - 1; break;
                case Keys.Add: case Keys.Right: if (gr == null) return MoveColumn(code == Keys.Right ? 1 : 0); SetGroupExpanded(gr, true); return true;
                case Keys.Subtract: case Keys.Left: if (gr == null) return MoveColumn(code == Keys.Left ? -1 : 0); SetGroupExpanded(gr, false); return true;
                case Keys.Space:
                    if (!ctrl || !MultiSelectEnabled) return false;
                    FocusRow(FocusedRowHandle, SelectMode.Toggle, true);
                    return true;
                case Keys.Enter: case Keys.F2:
                    if (gr != null) { SetGroupExpanded(gr, !gr.Expanded); return true; }
                    if (FocusedColumn != null && CanEdit(FocusedColumn) && shown.Contains(FocusedColumn)) { ShowEditor(FocusedRowHandle, FocusedColumn, false); return true; }
                    return code == Keys.Enter;
                default: return false;
            }
            target = Math.Max(0, Math.Min(Display.Count - 1, target));
            FocusRow(Display[target], shift && MultiSelectEnabled ? SelectMode.Range : SelectMode.Replace, true);
            return true;
        }

        bool MoveColumn(int delta)
        {
            if (delta == 0 || shown.Count == 0) return false;
            int i = FocusedColumn == null ? -1 : shown.IndexOf(FocusedColumn);
            FocusedColumn = shown[Math.Max(0, Math.Min(shown.Count - 1, i + delta))];
            return true;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, RowCell, RowIndicator, Column, GroupRow, GroupPanel, EmptyRow }

    public class GridHitInfo
    {
        internal GridHitInfo() { RowHandle = GridControl.InvalidRowHandle; HitTest = GridHitTest.None; }
        public GridColumn Column { get; internal set; }
        public GridHitTest HitTest { get; internal set; }
        public int RowHandle { get; internal set; }
    }

    public class GridCellInfo
    {
        public Rectangle Bounds { get; internal set; }
    }

    public class GridViewInfo
    {
        readonly GridView view;
        public GridViewInfo(GridView view) { this.view = view; }
        public GridCellInfo GetGridCellInfo(int rowHandle, int columnHandle)
        {
            GridColumn c = columnHandle >= 0 && columnHandle < view.Columns.Count ? view.Columns[columnHandle] : null;
            return new GridCellInfo { Bounds = c == null ? Rectangle.Empty : view.CellBounds(rowHandle, c) };
        }
    }
}
