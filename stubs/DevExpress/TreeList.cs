// Stand-in for the DevExpress WinForms suite (not DevExpress code): TreeList (a UserControl hosting a DataGridView), its columns and nodes, bound by KeyFieldName/ParentFieldName or built with AppendNode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.StandIn;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Localization { internal static class NamespaceHolder { } }
namespace DevExpress.XtraTreeList.ViewInfo { internal static class NamespaceHolder { } }

namespace DevExpress.XtraTreeList
{
    public enum HitInfoType { None, Cell, Button, Column, RowIndicator, Empty }

    public class CellValueChangedEventArgs : EventArgs
    {
        internal CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value) { Column = column; Node = node; Value = value; }
        public TreeListColumn Column { get; private set; }
        public TreeListNode Node { get; private set; }
        public object Value { get; private set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        internal FocusedNodeChangedEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class NodeEventArgs : EventArgs
    {
        internal NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
    }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class TreeListAppearanceCollection
    {
        readonly AppearanceObject evenRow = new AppearanceObject(), oddRow = new AppearanceObject();
        public AppearanceObject EvenRow { get { return evenRow; } }
        public AppearanceObject OddRow { get { return oddRow; } }
    }

    public class TreeListCellToolTipInfo
    {
        readonly TreeListNode node;
        readonly TreeListColumn column;
        public TreeListCellToolTipInfo(TreeListNode node, TreeListColumn column, object @object) { this.node = node; this.column = column; }
        public override bool Equals(object obj)
        {
            TreeListCellToolTipInfo o = obj as TreeListCellToolTipInfo;
            return o != null && o.node == node && o.column == column;
        }
        public override int GetHashCode() { return (node == null ? 0 : node.GetHashCode()) ^ (column == null ? 0 : column.GetHashCode()); }
    }

    public class TreeListHitInfo
    {
        public TreeListColumn Column { get; internal set; }
        public HitInfoType HitInfoType { get; internal set; }
        public TreeListNode Node { get; internal set; }
    }

    public class TreeListMultiSelection : IEnumerable
    {
        readonly TreeList tree;
        internal TreeListMultiSelection(TreeList tree) { this.tree = tree; }
        public void Clear() { tree.ChangeSelection(l => l.Clear()); }
        public int Count { get { return tree.SelectedNodes.Count; } }
        public TreeListNode this[int index]
        {
            get { List<TreeListNode> l = tree.SelectedNodes; return index >= 0 && index < l.Count ? l[index] : null; }
        }
        public IEnumerator GetEnumerator() { return tree.SelectedNodes.GetEnumerator(); }
    }

    public class TreeListOptionsBehavior
    {
        public TreeListOptionsBehavior() { Editable = true; AutoFocusNewNode = false; }
        /// <summary>
        /// Nothing in this stub reads AutoFocusNewNode or AutoMoveRowFocus. Append focuses a new
        /// node only when no node has focus. DevExpress moves focus to each appended node when
        /// AutoFocusNewNode is true.
        /// </summary>
        public bool AutoFocusNewNode { get; set; }
        public bool AutoMoveRowFocus { get; set; }
        public bool Editable { get; set; }
    }

    public class TreeListOptionsMenu
    {
        /// <summary>
        /// Both menu flags are only stored here, and this stub never shows a column or footer menu.
        /// DevExpress opens its column header menu on right-click while EnableColumnMenu is true.
        /// </summary>
        public TreeListOptionsMenu() { EnableColumnMenu = EnableFooterMenu = true; }
        public bool EnableColumnMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
    }

    public class TreeListOptionsSelection
    {
        /// <summary>
        /// Nothing in this stub reads EnableAppearanceFocusedCell, so the focused cell gets no
        /// style of its own. DevExpress paints that cell with its FocusedCell appearance while the
        /// flag is true.
        /// </summary>
        public TreeListOptionsSelection() { EnableAppearanceFocusedCell = true; }
        public bool EnableAppearanceFocusedCell { get; set; }
        public bool MultiSelect { get; set; }
    }

    public class TreeListOptionsView
    {
        /// <summary>
        /// Nothing in this stub reads ShowFocusedFrame. DevExpress draws a focus rectangle around
        /// the focused cell when it is true.
        /// </summary>
        public TreeListOptionsView() { AutoWidth = ShowColumns = ShowFocusedFrame = ShowHorzLines = ShowIndicator = ShowRoot = true; }
        public bool AutoWidth { get; set; }
        public bool ShowColumns { get; set; }
        public bool ShowFocusedFrame { get; set; }
        public bool ShowHorzLines { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowRoot { get; set; }
    }

    public class TreeList : UserControl, ISupportInitialize
    {
        internal readonly DxDataGrid Grid = new DxDataGrid();
        readonly TreeListColumnCollection columns;
        readonly TreeListNodes nodes;
        readonly TreeListMultiSelection selectionView;
        readonly List<TreeListNode> selection = new List<TreeListNode>();
        readonly List<TreeListNode> display = new List<TreeListNode>();
        readonly Dictionary<DataRow, TreeListNode> rowNodes = new Dictionary<DataRow, TreeListNode>();
        readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
        readonly RepositoryItemCheckEdit boolEditor = new RepositoryItemCheckEdit();
        readonly TreeListAppearanceCollection appearance = new TreeListAppearanceCollection();
        readonly TreeListOptionsBehavior optionsBehavior = new TreeListOptionsBehavior();
        readonly TreeListOptionsMenu optionsMenu = new TreeListOptionsMenu();
        readonly TreeListOptionsSelection optionsSelection = new TreeListOptionsSelection();
        readonly TreeListOptionsView optionsView = new TreeListOptionsView();
        List<TreeListColumn> shown = new List<TreeListColumn>();
        object dataSource, rootValue;
        DataView source;
        string keyFieldName = "ID", parentFieldName = "ParentID";
        TreeListNode focused;
        // A newly bound tree focuses its first node when the node is first asked for, without FocusedNodeChanged:
        // the owner's own focus (set after binding) is the first change it is told of.
        bool firstPending;
        TreeListColumn focusedColumn, sortColumn;
        bool sortDescending, dataDirty, syncPosted;
        internal bool ColumnsDirty, Initializing;
        int nextId, gridEvent, updateLock;
        ToolTipController toolTipController;

        public TreeList()
        {
            columns = new TreeListColumnCollection(this);
            nodes = new TreeListNodes(this, null);
            selectionView = new TreeListMultiSelection(this);
            Controls.Add(Grid);
            Size = new Size(300, 200);
            Grid.CellValueNeeded += (s, e) => OnCellValueNeeded(e);
            Grid.CellFormatting += (s, e) => OnCellFormatting(e);
            Grid.CellPainting += (s, e) => OnCellPainting(e);
            Grid.ColumnHeaderMouseClick += (s, e) => OnHeaderClick(e);
            Grid.ColumnWidthChanged += (s, e) => { TreeListColumn c = e.Column.Tag as TreeListColumn; if (c != null && gridEvent == 0 && e.Column.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill) c.SetWidth(e.Column.Width); };
            Grid.HandleCreated += (s, e) => RefreshDisplay();
            Grid.BeforePaint = ApplyOptions;
            Grid.KeyHandler = HandleKey;
            Grid.MouseDown += (s, e) => { OnMouseDown(ToControl(e)); GridMouseDown(e); };
            Grid.MouseUp += (s, e) => OnMouseUp(ToControl(e));
            Grid.MouseMove += (s, e) => OnMouseMove(ToControl(e));
            Grid.MouseClick += (s, e) => OnMouseClick(ToControl(e));
            Grid.MouseDoubleClick += (s, e) => OnMouseDoubleClick(ToControl(e));
            Grid.Click += (s, e) => OnClick(e);
            Grid.DoubleClick += (s, e) => OnDoubleClick(e);
            Grid.KeyDown += (s, e) => OnKeyDown(e);
            Grid.KeyUp += (s, e) => OnKeyUp(e);
            Grid.KeyPress += (s, e) => OnKeyPress(e);
            Grid.Enter += (s, e) => Grid.Invalidate();
            Grid.Leave += (s, e) => Grid.Invalidate();
        }

        MouseEventArgs ToControl(MouseEventArgs e) { return new MouseEventArgs(e.Button, e.Clicks, e.X + Grid.Left, e.Y + Grid.Top, e.Delta); }
        protected override void OnContextMenuStripChanged(EventArgs e) { base.OnContextMenuStripChanged(e); Grid.ContextMenuStrip = ContextMenuStrip; }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Grid.Focus(); }

        public TreeListColumnCollection Columns { get { return columns; } }
        public TreeListNodes Nodes { get { EnsureNodes(); return nodes; } }
        public TreeListMultiSelection Selection { get { EnsureNodes(); return selectionView; } }
        public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
        public TreeListAppearanceCollection Appearance { get { return appearance; } }
        public TreeListOptionsBehavior OptionsBehavior { get { return optionsBehavior; } }
        public TreeListOptionsMenu OptionsMenu { get { return optionsMenu; } }
        public TreeListOptionsSelection OptionsSelection { get { return optionsSelection; } }
        public TreeListOptionsView OptionsView { get { return optionsView; } }
        public ImageList SelectImageList { get; set; }
        public string ImageIndexFieldName { get; set; }
        public TreeListColumnCollection VisibleColumns { get { return new TreeListColumnCollection(null, ColumnOrder.Visible(columns.List)); } }

        public ToolTipController ToolTipController
        {
            get { return toolTipController; }
            set { toolTipController = value; if (value != null) value.Attach(this, Grid); }
        }

        public event NodeEventHandler AfterCollapse, AfterExpand;
        public event CellValueChangedEventHandler CellValueChanged;
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event EventHandler SelectionChanged;

        // ---- data ----

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                if (source != null) source.ListChanged -= SourceChanged;
                dataSource = value;
                source = DataSources.Resolve(value);
                if (source != null)
                {
                    source.ListChanged += SourceChanged;
                    if (columns.Count == 0)
                    {
                        int i = 0;
                        foreach (DataColumn dc in source.Table.Columns)
                        {
                            bool hidden = dc.ColumnName.Equals(keyFieldName, StringComparison.OrdinalIgnoreCase) || dc.ColumnName.Equals(parentFieldName, StringComparison.OrdinalIgnoreCase);
                            columns.Add(new TreeListColumn { FieldName = dc.ColumnName, Caption = dc.Caption, Name = "col" + dc.ColumnName, VisibleIndex = hidden ? -1 : i++ });
                        }
                    }
                }
                Rebuild(true);
            }
        }

        public string KeyFieldName { get { return keyFieldName; } set { keyFieldName = value ?? string.Empty; if (source != null) Rebuild(false); } }
        public string ParentFieldName { get { return parentFieldName; } set { parentFieldName = value ?? string.Empty; if (source != null) Rebuild(false); } }
        public object RootValue { get { return rootValue; } set { rootValue = value; if (source != null) Rebuild(false); } }
        public void RefreshDataSource() { if (source != null) Rebuild(false); else SyncDisplay(); }

        void SourceChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 && e.NewIndex < source.Count)
            {
                TreeListNode n;
                DataRowView row = source[e.NewIndex];
                if (rowNodes.TryGetValue(row.Row, out n) && n.KeyText == KeyText(row, keyFieldName) && n.ParentText == KeyText(row, parentFieldName))
                {
                    n.Row = row;
                    if (Grid.IsHandleCreated) Grid.BeginInvoke((Action)Grid.Invalidate);
                    return;
                }
            }
            dataDirty = true;
            if (Grid.IsHandleCreated && !syncPosted)
            {
                syncPosted = true;
                Grid.BeginInvoke((Action)(() => { syncPosted = false; EnsureNodes(); }));
            }
        }

        internal void EnsureNodes() { if (dataDirty) Rebuild(false); }

        static string KeyText(DataRowView row, string field)
        {
            object v = DataSources.Field(row, field);
            return v == null || v == DBNull.Value ? null : Convert.ToString(v, CultureInfo.InvariantCulture).Trim();
        }

        void Rebuild(bool newSource)
        {
            dataDirty = false;
            TreeListNode oldFocus = focused;
            bool selectedBefore = firstPending || selection.Count > 0;
            HashSet<DataRow> expanded = new HashSet<DataRow>(rowNodes.Values.Where(n => n.expanded).Select(n => n.Row.Row));
            HashSet<DataRow> selected = new HashSet<DataRow>(selection.Where(n => n.Row != null).Select(n => n.Row.Row));
            DataRow focusedRow = focused != null && focused.Row != null ? focused.Row.Row : null;
            nodes.List.Clear();
            rowNodes.Clear();
            selection.Clear();
            focused = null;
            nextId = 0;
            if (source != null)
            {
                DataColumnCollection cols = source.Table.Columns;
                bool tree = cols.Contains(keyFieldName) && cols.Contains(parentFieldName);
                string root = rootValue == null || rootValue == DBNull.Value ? null : Convert.ToString(rootValue, CultureInfo.InvariantCulture).Trim();
                Dictionary<string, TreeListNode> byKey = new Dictionary<string, TreeListNode>();
                List<TreeListNode> all = new List<TreeListNode>();
                for (int i = 0; i < source.Count; i++)
                {
                    DataRowView row = source[i];
                    TreeListNode n = new TreeListNode(this, i) { Row = row, KeyText = KeyText(row, keyFieldName), ParentText = KeyText(row, parentFieldName) };
                    n.expanded = !newSource && expanded.Contains(row.Row);
                    rowNodes[row.Row] = n;
                    all.Add(n);
                    if (n.KeyText != null && !byKey.ContainsKey(n.KeyText)) byKey[n.KeyText] = n;
                }
                nextId = source.Count;
                foreach (TreeListNode n in all)
                {
                    TreeListNode parent;
                    if (tree && n.ParentText != null && n.ParentText != root && byKey.TryGetValue(n.ParentText, out parent) && parent != n && !n.IsAncestorOf(parent))
                        parent.Nodes.Attach(n);
                    else nodes.Attach(n);
                }
                if (!newSource)
                {
                    foreach (DataRow r in selected) { TreeListNode n; if (rowNodes.TryGetValue(r, out n)) selection.Add(n); }
                    if (focusedRow != null) rowNodes.TryGetValue(focusedRow, out focused);
                }
            }
            firstPending = focused == null && nodes.List.Count > 0 && (firstPending || (newSource && oldFocus == null));
            if (focused == null && nodes.List.Count > 0 && !firstPending) focused = nodes.List[0];
            if (focused != null && (!optionsSelection.MultiSelect || selection.Count == 0) && !selection.Contains(focused)) { selection.Clear(); selection.Add(focused); }
            SyncDisplay();
            if (focused != oldFocus) RaiseFocusedNodeChanged();
            // New data replaces the selection (the first node is selected): SelectionChanged, as on any change of the selection.
            if (newSource && (selectedBefore || firstPending || selection.Count > 0)) RaiseSelectionChanged();
        }

        internal TreeListNode Append(object[] values, TreeListNode parent)
        {
            TreeListNode n = new TreeListNode(this, nextId++);
            n.Values = new object[Math.Max(columns.Count, values == null ? 0 : values.Length)];
            if (values != null) Array.Copy(values, n.Values, values.Length);
            (parent == null ? nodes : parent.Nodes).Attach(n);
            if (focused == null) { focused = n; selection.Clear(); selection.Add(n); RaiseFocusedNodeChanged(); }
            SyncDisplay();
            return n;
        }

        public TreeListNode AppendNode(object[] nodeData, TreeListNode parentNode) { EnsureNodes(); return Append(nodeData, parentNode); }

        internal object GetValue(TreeListNode node, TreeListColumn column)
        {
            if (column == null) return null;
            if (node.Row != null) return DataSources.Field(node.Row, column.FieldName);
            int i = columns.List.IndexOf(column);
            return node.Values != null && i >= 0 && i < node.Values.Length ? node.Values[i] : null;
        }

        internal void SetValue(TreeListNode node, TreeListColumn column, object value)
        {
            if (column == null) return;
            if (node.Row != null)
            {
                DataColumnCollection cols = node.Row.Row.Table.Columns;
                if (!cols.Contains(column.FieldName)) return;
                object v = XtraGrid.Views.Base.ColumnView.Convert(value, cols[column.FieldName].DataType);
                if (Equals(node.Row.Row[column.FieldName], v)) return;
                node.Row.Row[column.FieldName] = v;
            }
            else
            {
                int i = columns.List.IndexOf(column);
                if (i < 0) return;
                if (node.Values == null || node.Values.Length <= i) Array.Resize(ref node.Values, columns.Count);
                node.Values[i] = value;
            }
            Grid.Invalidate();
        }

        internal object GetValue(TreeListNode node, object columnId)
        {
            if (columnId is TreeListColumn) return GetValue(node, (TreeListColumn)columnId);
            if (columnId is int)
            {
                int i = (int)columnId;
                if (i >= 0 && i < columns.Count) return GetValue(node, columns.List[i]);
                return node.Row != null && i >= 0 && i < node.Row.Row.Table.Columns.Count ? node.Row.Row[i] : null;
            }
            string field = Convert.ToString(columnId);
            TreeListColumn c = columns.ColumnByFieldName(field);
            if (c != null) return GetValue(node, c);
            return node.Row != null ? DataSources.Field(node.Row, field) : null;
        }

        internal void SetValue(TreeListNode node, object columnId, object value)
        {
            TreeListColumn c = columnId as TreeListColumn;
            if (c == null && columnId is int && (int)columnId >= 0 && (int)columnId < columns.Count) c = columns.List[(int)columnId];
            if (c == null && columnId is string)
            {
                c = columns.ColumnByFieldName((string)columnId);
                if (c == null && node.Row != null && node.Row.Row.Table.Columns.Contains((string)columnId))
                {
                    node.Row.Row[(string)columnId] = XtraGrid.Views.Base.ColumnView.Convert(value, node.Row.Row.Table.Columns[(string)columnId].DataType);
                    return;
                }
            }
            SetValue(node, c, value);
        }

        public object GetDataRecordByNode(TreeListNode node) { return node == null ? null : node.Row; }

        public TreeListNode FindNodeByFieldValue(string fieldName, object cellValue)
        {
            EnsureNodes();
            return AllNodes().FirstOrDefault(n => XtraEditors.Editors.SameValue(GetValue(n, (object)fieldName), cellValue));
        }

        public TreeListNode FindNodeByID(int nodeID) { EnsureNodes(); return AllNodes().FirstOrDefault(n => n.Id == nodeID); }

        internal IEnumerable<TreeListNode> AllNodes()
        {
            Stack<TreeListNode> stack = new Stack<TreeListNode>(Enumerable.Reverse(nodes.List));
            while (stack.Count > 0)
            {
                TreeListNode n = stack.Pop();
                yield return n;
                for (int i = n.Nodes.List.Count - 1; i >= 0; i--) stack.Push(n.Nodes.List[i]);
            }
        }

        internal void NodeRemoved(TreeListNode n)
        {
            foreach (TreeListNode d in new[] { n }.Concat(n.Descendants()))
            {
                selection.Remove(d);
                if (d == focused) { focused = null; RaiseFocusedNodeChanged(); }
                if (d.Row != null) rowNodes.Remove(d.Row.Row);
            }
            SyncDisplay();
        }

        // ---- focus, selection, expansion ----

        public TreeListNode FocusedNode
        {
            get { EnsureNodes(); return Focused; }
            set { EnsureNodes(); SetFocus(value, 0, true); }
        }

        TreeListNode Focused
        {
            get
            {
                if (firstPending) { firstPending = false; focused = nodes.List[0]; selection.Clear(); selection.Add(focused); }
                return focused;
            }
        }

        public void SetFocusedNode(TreeListNode node) { FocusedNode = node; }

        internal List<TreeListNode> SelectedNodes
        {
            get
            {
                EnsureNodes();
                TreeListNode node = Focused;
                if (optionsSelection.MultiSelect) return selection.ToList();
                return node == null ? new List<TreeListNode>() : new List<TreeListNode> { node };
            }
        }

        internal void ChangeSelection(Action<List<TreeListNode>> change)
        {
            List<TreeListNode> before = SelectedNodes;
            change(selection);
            if (!before.SequenceEqual(SelectedNodes)) { RaiseSelectionChanged(); Grid.Invalidate(); }
        }

        internal void SetSelected(TreeListNode node, bool selected)
        {
            if (!optionsSelection.MultiSelect) { if (selected) SetFocus(node, 0, true); return; }
            ChangeSelection(l => { if (!selected) l.Remove(node); else if (!l.Contains(node)) l.Add(node); });
        }

        internal bool IsSelected(TreeListNode node)
        {
            TreeListNode focusedNode = Focused;
            return optionsSelection.MultiSelect ? selection.Contains(node) : node == focusedNode;
        }

        // mode 0: the node alone is selected, 1: toggled (Ctrl), 2: range (Shift)
        void SetFocus(TreeListNode node, int mode, bool scroll)
        {
            firstPending = false;
            TreeListNode prev = focused;
            List<TreeListNode> before = SelectedNodes;
            if (mode == 2 && node != null && optionsSelection.MultiSelect)
            {
                int a = display.IndexOf(prev), b = display.IndexOf(node);
                if (a < 0) a = b;
                selection.Clear();
                for (int i = Math.Min(a, b); i <= Math.Max(a, b); i++) selection.Add(display[i]);
            }
            else if (mode == 1 && node != null && optionsSelection.MultiSelect) { if (!selection.Remove(node)) selection.Add(node); }
            else { selection.Clear(); if (node != null) selection.Add(node); }
            focused = node;
            if (prev != node) RaiseFocusedNodeChanged();
            if (!before.SequenceEqual(SelectedNodes)) RaiseSelectionChanged();
            if (scroll && node != null) MakeNodeVisible(node);
            Grid.Invalidate();
        }

        void RaiseFocusedNodeChanged() { if (FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(focused)); }
        void RaiseSelectionChanged() { if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty); }

        internal void SetExpanded(TreeListNode node, bool expanded)
        {
            if (node.expanded == expanded) return;
            node.expanded = expanded;
            SyncDisplay();
            if (expanded) { if (AfterExpand != null) AfterExpand(this, new NodeEventArgs(node)); }
            else if (AfterCollapse != null) AfterCollapse(this, new NodeEventArgs(node));
            SyncDisplay();
        }

        public void ExpandAll() { EnsureNodes(); foreach (TreeListNode n in AllNodes().ToList()) if (n.Nodes.List.Count > 0) n.expanded = true; SyncDisplay(); }
        public void CollapseAll() { EnsureNodes(); foreach (TreeListNode n in AllNodes()) n.expanded = false; SyncDisplay(); }

        public void MakeNodeVisible(TreeListNode node)
        {
            if (node == null) return;
            bool changed = false;
            for (TreeListNode p = node.ParentNode; p != null; p = p.ParentNode) if (!p.expanded) { p.expanded = true; changed = true; }
            if (changed) SyncDisplay();
            int row = display.IndexOf(node);
            if (row < 0 || !Grid.IsHandleCreated || gridEvent > 0 || row >= Grid.RowCount || Grid.ColumnCount == 0) return;
            int col = Math.Max(0, focusedColumn == null ? 0 : shown.IndexOf(focusedColumn));
            if (Grid.CurrentCell == null || Grid.CurrentCell.RowIndex != row) Grid.CurrentCell = Grid[col, row];
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            TreeListHitInfo hi = new TreeListHitInfo { HitInfoType = HitInfoType.None };
            Point p = new Point(point.X - Grid.Left, point.Y - Grid.Top);
            DataGridView.HitTestInfo ht = Grid.HitTest(p.X, p.Y);
            if (ht.Type == DataGridViewHitTestType.Cell && ht.RowIndex < display.Count && ht.ColumnIndex < shown.Count)
            {
                hi.Node = display[ht.RowIndex];
                hi.Column = shown[ht.ColumnIndex];
                hi.HitInfoType = ht.ColumnIndex == 0 && p.X - Grid.GetCellDisplayRectangle(0, ht.RowIndex, false).X < Indent(hi.Node) ? HitInfoType.Button : HitInfoType.Cell;
            }
            else if (ht.Type == DataGridViewHitTestType.RowHeader && ht.RowIndex < display.Count) { hi.Node = display[ht.RowIndex]; hi.HitInfoType = HitInfoType.RowIndicator; }
            else if (ht.Type == DataGridViewHitTestType.ColumnHeader && ht.ColumnIndex >= 0 && ht.ColumnIndex < shown.Count) { hi.Column = shown[ht.ColumnIndex]; hi.HitInfoType = HitInfoType.Column; }
            else if (Grid.ClientRectangle.Contains(p)) hi.HitInfoType = HitInfoType.Empty;
            return hi;
        }

        public void BeginUpdate() { updateLock++; }
        public void EndUpdate() { if (updateLock > 0) updateLock--; if (updateLock == 0) { ColumnsDirty = true; SyncDisplay(); } }
        public void EndCurrentEdit() { Grid.Editors.Close(true); }

        void ISupportInitialize.BeginInit() { Initializing = true; }
        void ISupportInitialize.EndInit() { Initializing = false; ColumnOrder.Normalize(columns.List); ColumnsDirty = true; SyncDisplay(); }

        // ---- display ----

        internal void ColumnsChanged() { ColumnsDirty = true; if (!Initializing) SyncDisplay(); }

        internal void RefreshDisplay() { EnsureNodes(); ColumnsDirty = true; SyncDisplay(); }

        int Indent(TreeListNode n) { return (optionsView.ShowRoot ? 16 : 0) + n.Level * 16 + (SelectImageList != null ? SelectImageList.ImageSize.Width + 2 : 0); }

        bool HasButton(TreeListNode n) { return (n.Nodes.List.Count > 0 || n.HasChildren) && (optionsView.ShowRoot || n.Level > 0); }

        IEnumerable<TreeListNode> Ordered(List<TreeListNode> list)
        {
            if (sortColumn == null) return list;
            return sortDescending ? list.OrderByDescending(n => GetValue(n, sortColumn), Comparer<object>.Create(DataSources.Compare))
                                  : list.OrderBy(n => GetValue(n, sortColumn), Comparer<object>.Create(DataSources.Compare));
        }

        void AddDisplay(IEnumerable<TreeListNode> list)
        {
            foreach (TreeListNode n in list)
            {
                display.Add(n);
                if (n.expanded) AddDisplay(Ordered(n.Nodes.List));
            }
        }

        internal void SyncDisplay()
        {
            display.Clear();
            AddDisplay(Ordered(nodes.List));
            if (Initializing || !Grid.IsHandleCreated) return;
            if (gridEvent > 0 || updateLock > 0)
            {
                if (!syncPosted && Grid.IsHandleCreated) { syncPosted = true; Grid.BeginInvoke((Action)(() => { syncPosted = false; EnsureNodes(); SyncDisplay(); })); }
                return;
            }
            gridEvent++;
            try
            {
                List<TreeListColumn> want = ColumnOrder.Visible(columns.List);
                if (ColumnsDirty || !want.SequenceEqual(shown) || Grid.ColumnCount != want.Count)
                {
                    Grid.Editors.Close(true);
                    ColumnsDirty = false;
                    shown = want;
                    Grid.RowCount = 0;
                    Grid.Columns.Clear();
                    float total = Math.Max(1, want.Sum(c => Math.Max(1, c.Width)));
                    foreach (TreeListColumn c in want)
                    {
                        DataGridViewTextBoxColumn dc = new DataGridViewTextBoxColumn { HeaderText = c.CaptionText, Tag = c, SortMode = DataGridViewColumnSortMode.Programmatic, ReadOnly = true, MinimumWidth = 5 };
                        dc.Width = Math.Max(5, c.Width);
                        if (optionsView.AutoWidth && !c.OptionsColumn.FixedWidth)
                        {
                            dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                            dc.FillWeight = Math.Max(1f, Math.Max(1, c.Width) * Math.Min(1f, 60000f / total));
                        }
                        c.AppearanceCell.ApplyTo(dc.DefaultCellStyle);
                        if (c == sortColumn) dc.HeaderCell.SortGlyphDirection = sortDescending ? SortOrder.Descending : SortOrder.Ascending;
                        Grid.Columns.Add(dc);
                    }
                }
                if (Grid.ColumnCount > 0 && Grid.RowCount != display.Count)
                {
                    Grid.Editors.Close(true);
                    Grid.RowCount = display.Count;
                }
                ApplyOptions();
                Grid.Invalidate();
            }
            finally { gridEvent--; }
            int row = focused == null ? -1 : display.IndexOf(focused);
            if (gridEvent == 0 && row >= 0 && row < Grid.RowCount && Grid.ColumnCount > 0 && (Grid.CurrentCell == null || Grid.CurrentCell.RowIndex != row))
                Grid.CurrentCell = Grid[0, row];
        }

        void ApplyOptions()
        {
            Grid.SetIfChanged(() => Grid.ColumnHeadersVisible, v => Grid.ColumnHeadersVisible = v, optionsView.ShowColumns);
            Grid.SetIfChanged(() => Grid.RowHeadersVisible, v => Grid.RowHeadersVisible = v, optionsView.ShowIndicator);
            Grid.SetIfChanged(() => Grid.CellBorderStyle, v => Grid.CellBorderStyle = v, optionsView.ShowHorzLines ? DataGridViewCellBorderStyle.SingleHorizontal : DataGridViewCellBorderStyle.None);
        }

        void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= display.Count || e.ColumnIndex >= shown.Count) return;
            gridEvent++;
            try { e.Value = DisplayText(display[e.RowIndex], shown[e.ColumnIndex]); }
            finally { gridEvent--; }
        }

        string DisplayText(TreeListNode n, TreeListColumn c)
        {
            object v = GetValue(n, c);
            RepositoryItem item = EditorFor(n, c);
            return item != null ? item.GetDisplayText(v) : FormatInfo.DefaultText(v);
        }

        RepositoryItem EditorFor(TreeListNode n, TreeListColumn c) { return c.ColumnEdit ?? (GetValue(n, c) is bool ? boolEditor : null); }

        void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex >= display.Count) return;
            // This stub passes the EvenRow or OddRow colours to every row. DevExpress applies
            // these appearances only when OptionsView.EnableAppearanceEvenRow or
            // EnableAppearanceOddRow is true, and this stub has no such switches.
            AppearanceObject a = e.RowIndex % 2 == 0 ? appearance.EvenRow : appearance.OddRow;
            Grid.StyleRow(e.CellStyle, IsSelected(display[e.RowIndex]), a.Back, a.Fore);
        }

        void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= display.Count || e.ColumnIndex < 0 || e.ColumnIndex >= shown.Count) return;
            gridEvent++;
            try
            {
                TreeListNode n = display[e.RowIndex];
                TreeListColumn c = shown[e.ColumnIndex];
                RepositoryItem item = EditorFor(n, c);
                Rectangle r = e.CellBounds;
                e.PaintBackground(e.ClipBounds, true);
                if (e.ColumnIndex == 0)
                {
                    int indent = Indent(n);
                    int x = r.X + indent - 16 - (SelectImageList != null ? SelectImageList.ImageSize.Width + 2 : 0);
                    if (HasButton(n))
                    {
                        Rectangle box = new Rectangle(x + 3, r.Y + (r.Height - 9) / 2, 9, 9);
                        e.Graphics.FillRectangle(SystemBrushes.Window, box);
                        e.Graphics.DrawRectangle(SystemPens.ControlDark, box);
                        e.Graphics.DrawLine(SystemPens.ControlText, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
                        if (!n.expanded) e.Graphics.DrawLine(SystemPens.ControlText, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
                    }
                    if (SelectImageList != null && !string.IsNullOrEmpty(ImageIndexFieldName))
                    {
                        int index;
                        object iv = n.Row != null ? DataSources.Field(n.Row, ImageIndexFieldName) : null;
                        if (iv != null && int.TryParse(iv.ToString(), out index) && index >= 0 && index < SelectImageList.Images.Count)
                            e.Graphics.DrawImage(SelectImageList.Images[index], r.X + indent - SelectImageList.ImageSize.Width - 1, r.Y + (r.Height - SelectImageList.ImageSize.Height) / 2);
                    }
                    r = new Rectangle(r.X + indent, r.Y, Math.Max(0, r.Width - indent), r.Height);
                }
                bool painted = item != null && item.PaintCell(e.Graphics, r, GetValue(n, c), e.CellStyle, IsSelected(n));
                if (!painted)
                {
                    TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
                    if (e.CellStyle.Alignment == DataGridViewContentAlignment.MiddleCenter) flags |= TextFormatFlags.HorizontalCenter;
                    else if (e.CellStyle.Alignment == DataGridViewContentAlignment.MiddleRight) flags |= TextFormatFlags.Right;
                    TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font, Rectangle.Inflate(r, -2, 0), IsSelected(n) ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, flags);
                }
                e.Paint(e.ClipBounds, DataGridViewPaintParts.Border);
                e.Handled = true;
            }
            finally { gridEvent--; }
        }

        void OnHeaderClick(DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.ColumnIndex < 0 || e.ColumnIndex >= shown.Count) return;
            TreeListColumn c = shown[e.ColumnIndex];
            if (!c.OptionsColumn.AllowSort) return;
            sortDescending = sortColumn == c && !sortDescending;
            sortColumn = c;
            ColumnsDirty = true;
            SyncDisplay();
        }

        void GridMouseDown(MouseEventArgs e)
        {
            DataGridView.HitTestInfo ht = Grid.HitTest(e.X, e.Y);
            if (ht.Type != DataGridViewHitTestType.Cell && ht.Type != DataGridViewHitTestType.RowHeader) return;
            if (ht.RowIndex < 0 || ht.RowIndex >= display.Count) return;
            TreeListNode n = display[ht.RowIndex];
            gridEvent++;
            try
            {
                if (ht.Type == DataGridViewHitTestType.Cell && ht.ColumnIndex == 0 && e.Button == MouseButtons.Left && HasButton(n)
                    && e.X - Grid.GetCellDisplayRectangle(0, ht.RowIndex, false).X < Indent(n))
                {
                    gridEvent--;
                    try { SetExpanded(n, !n.expanded); } finally { gridEvent++; }
                    return;
                }
                if (e.Button != MouseButtons.Left) return;
                Keys mods = Control.ModifierKeys;
                int mode = (mods & Keys.Control) != 0 ? 1 : ((mods & Keys.Shift) != 0 ? 2 : 0);
                SetFocus(n, mode, false);
                if (ht.Type != DataGridViewHitTestType.Cell || ht.ColumnIndex >= shown.Count) return;
                TreeListColumn c = shown[ht.ColumnIndex];
                focusedColumn = c;
                if (e.Clicks == 2 && HasButton(n)) { gridEvent--; try { SetExpanded(n, !n.expanded); } finally { gridEvent++; } return; }
                if (mode == 0 && e.Clicks == 1 && CanEdit(c)) Grid.BeginInvoke((Action)(() => ShowEditor(n, c, true)));
            }
            finally { gridEvent--; }
        }

        bool CanEdit(TreeListColumn c) { return optionsBehavior.Editable && c.OptionsColumn.AllowEdit && c.OptionsColumn.AllowFocus; }

        void ShowEditor(TreeListNode n, TreeListColumn c, bool byMouse)
        {
            int row = display.IndexOf(n), col = shown.IndexOf(c);
            if (row < 0 || col < 0 || n != focused) return;
            RepositoryItem item = EditorFor(n, c) ?? new RepositoryItemTextEdit();
            Grid.Editors.Show(row, col, item, GetValue(n, c), c.OptionsColumn.ReadOnly, v =>
            {
                object before = GetValue(n, c);
                SetValue(n, c, v);
                if (!XtraEditors.Editors.SameValue(before, GetValue(n, c)) && CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(c, n, v));
            }, byMouse);
        }

        bool HandleKey(Keys keyData)
        {
            EnsureNodes();
            if (display.Count == 0) return false;
            Keys code = keyData & Keys.KeyCode;
            bool shift = (keyData & Keys.Shift) != 0;
            int pos = display.IndexOf(Focused), page = Math.Max(1, Grid.DisplayedRowCount(false) - 1), target;
            switch (code)
            {
                case Keys.Up: target = pos - 1; break;
                case Keys.Down: target = pos + 1; break;
                case Keys.PageUp: target = pos - page; break;
                case Keys.PageDown: target = pos + page; break;
                case Keys.Right: case Keys.Add: if (focused != null && HasButton(focused)) SetExpanded(focused, true); return true;
                case Keys.Left: case Keys.Subtract:
                    if (focused != null && focused.expanded) SetExpanded(focused, false);
                    else if (focused != null && focused.ParentNode != null) SetFocus(focused.ParentNode, 0, true);
                    return true;
                case Keys.Enter: case Keys.F2:
                    TreeListColumn c = focusedColumn ?? shown.FirstOrDefault(CanEdit);
                    if (focused != null && c != null && CanEdit(c) && shown.Contains(c)) { ShowEditor(focused, c, false); return true; }
                    return code == Keys.Enter;
                default: return false;
            }
            target = Math.Max(0, Math.Min(display.Count - 1, target));
            SetFocus(display[target], shift ? 2 : 0, true);
            return true;
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        /// <summary>
        /// Here only AllowEdit, AllowFocus and AllowSort are read, and FixedWidth and ReadOnly are
        /// read further on. AllowMove, AllowMoveToCustomizationForm and ShowInCustomizationForm are
        /// only stored. Users cannot drag headers to reorder columns, and this stub has no
        /// customization form. DevExpress lets users reorder columns by dragging their headers
        /// while AllowMove is true.
        /// </summary>
        public TreeListOptionsColumn() { AllowEdit = AllowFocus = AllowMove = AllowMoveToCustomizationForm = AllowSort = ShowInCustomizationForm = true; }
        public bool AllowEdit { get; set; }
        public bool AllowFocus { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowMoveToCustomizationForm { get; set; }
        public bool AllowSort { get; set; }
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowInCustomizationForm { get; set; }
    }

    public class TreeListColumn : Component, IOrderedColumn
    {
        readonly TreeListOptionsColumn optionsColumn = new TreeListOptionsColumn();
        readonly AppearanceObjectEx appearanceCell = new AppearanceObjectEx();
        string caption, fieldName = string.Empty;
        int width = 75, desired = -1;
        RepositoryItem columnEdit;
        internal TreeList Tree;

        public string Name { get; set; }
        public string Caption { get { return caption ?? string.Empty; } set { caption = value; Changed(); } }
        public string FieldName { get { return fieldName; } set { fieldName = value ?? string.Empty; Changed(); } }
        public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; if (Tree != null) Tree.Grid.Invalidate(); } }
        public TreeListOptionsColumn OptionsColumn { get { return optionsColumn; } }
        public AppearanceObjectEx AppearanceCell { get { return appearanceCell; } }
        public int Width { get { return width; } set { width = value; Changed(); } }

        public bool Visible
        {
            get { return desired >= 0; }
            set { ColumnOrder.Show(Tree == null ? null : Tree.Columns.List, this, value, Tree == null || Tree.Initializing); Changed(); }
        }

        public int VisibleIndex
        {
            get { return desired; }
            set { ColumnOrder.Set(Tree == null ? null : Tree.Columns.List, this, value, Tree == null || Tree.Initializing); Changed(); }
        }

        public void BestFit()
        {
            IEnumerable<string> texts = Tree == null ? new string[0] : Tree.AllNodes().Select(n => FormatInfo.DefaultText(Tree.GetValue(n, this)));
            Width = DxDataGrid.MeasureWidth(CaptionText, texts, Tree == null ? Control.DefaultFont : Tree.Font) + (Tree != null && VisibleIndex == 0 ? 32 : 0);
        }

        internal void SetWidth(int value) { width = value; }
        internal string CaptionText { get { return string.IsNullOrEmpty(caption) ? fieldName : caption; } }
        void Changed() { if (Tree != null) Tree.ColumnsChanged(); }

        int IOrderedColumn.Desired { get { return desired; } set { desired = value; } }
        long IOrderedColumn.Stamp { get; set; }
        int IOrderedColumn.Absolute { get { return Tree == null ? -1 : Tree.Columns.List.IndexOf(this); } }
    }

    public class TreeListColumnCollection : IEnumerable
    {
        internal readonly List<TreeListColumn> List;
        readonly TreeList tree;
        internal TreeListColumnCollection(TreeList tree) : this(tree, new List<TreeListColumn>()) { }
        internal TreeListColumnCollection(TreeList tree, List<TreeListColumn> list) { this.tree = tree; List = list; }

        public void AddRange(TreeListColumn[] columns) { foreach (TreeListColumn c in columns) Add(c); }
        internal void Add(TreeListColumn c)
        {
            if (c == null || List.Contains(c)) return;
            List.Add(c);
            if (tree == null) return;
            c.Tree = tree;
            if (!tree.Initializing) ColumnOrder.Normalize(List);
            tree.ColumnsChanged();
        }
        public TreeListColumn AddField(string fieldName)
        {
            TreeListColumn c = new TreeListColumn { FieldName = fieldName, Name = "col" + fieldName };
            Add(c);
            return c;
        }
        public void Clear()
        {
            foreach (TreeListColumn c in List) c.Tree = null;
            List.Clear();
            if (tree != null) tree.ColumnsChanged();
        }
        public void Remove(TreeListColumn column)
        {
            if (column == null || !List.Remove(column)) return;
            column.Tree = null;
            ColumnOrder.Normalize(List);
            if (tree != null) tree.ColumnsChanged();
        }
        public TreeListColumn ColumnByFieldName(string fieldName)
        {
            return List.FirstOrDefault(c => c.FieldName == fieldName) ?? List.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        }
        public TreeListColumn ColumnByName(string name) { return List.FirstOrDefault(c => c.Name == name); }
        public int Count { get { return List.Count; } }
        public TreeListColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
        public IEnumerator GetEnumerator() { return List.ToList().GetEnumerator(); }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        readonly TreeList tree;
        readonly TreeListNodes nodes;
        internal DataRowView Row;
        internal object[] Values;
        internal string KeyText, ParentText;
        internal TreeListNode parent;
        internal bool expanded;
        bool hasChildren;

        internal TreeListNode(TreeList tree, int id)
        {
            this.tree = tree;
            Id = id;
            nodes = new TreeListNodes(tree, this);
        }

        public int Id { get; private set; }
        public TreeListNodes Nodes { get { return nodes; } }
        public TreeListNode ParentNode { get { return parent; } }
        public object Tag { get; set; }
        public bool HasChildren { get { return hasChildren || nodes.List.Count > 0; } set { hasChildren = value; tree.Invalidate(true); } }
        public bool Expanded { get { return expanded; } set { tree.SetExpanded(this, value); } }
        public bool Selected { get { return tree.IsSelected(this); } set { tree.SetSelected(this, value); } }
        public TreeListNode LastNode { get { return nodes.LastNode; } }
        public TreeListNode NextNode
        {
            get
            {
                List<TreeListNode> siblings = parent == null ? tree.Nodes.List : parent.Nodes.List;
                int i = siblings.IndexOf(this);
                return i >= 0 && i + 1 < siblings.Count ? siblings[i + 1] : null;
            }
        }
        public object GetValue(object columnID) { return tree.GetValue(this, columnID); }
        public object this[object columnID] { get { return tree.GetValue(this, columnID); } set { tree.SetValue(this, columnID, value); } }

        public void ExpandAll()
        {
            foreach (TreeListNode n in new[] { this }.Concat(Descendants())) if (n.nodes.List.Count > 0) n.expanded = true;
            tree.SyncDisplay();
        }

        internal int Level { get { int l = 0; for (TreeListNode p = parent; p != null; p = p.parent) l++; return l; } }
        internal bool IsAncestorOf(TreeListNode n) { for (TreeListNode p = n; p != null; p = p.parent) if (p == this) return true; return false; }
        internal IEnumerable<TreeListNode> Descendants() { foreach (TreeListNode c in nodes.List) { yield return c; foreach (TreeListNode d in c.Descendants()) yield return d; } }
    }

    public class TreeListNodes
    {
        readonly TreeList tree;
        readonly TreeListNode owner;
        internal readonly List<TreeListNode> List = new List<TreeListNode>();
        internal TreeListNodes(TreeList tree, TreeListNode owner) { this.tree = tree; this.owner = owner; }

        internal void Attach(TreeListNode n) { n.parent = owner; List.Add(n); }
        public void Clear()
        {
            List<TreeListNode> removed = List.ToList();
            List.Clear();
            foreach (TreeListNode n in removed) tree.NodeRemoved(n);
            tree.SyncDisplay();
        }
        public int Count { get { return List.Count; } }
        public TreeListNode FirstNode { get { return List.Count > 0 ? List[0] : null; } }
        public TreeListNode LastNode { get { return List.Count > 0 ? List[List.Count - 1] : null; } }
        public TreeListNode this[int index] { get { return index >= 0 && index < List.Count ? List[index] : null; } }
    }
}
