// Stand-in for the DevExpress WinForms suite (not DevExpress code): GridControl (a UserControl hosting a DataGridView), its columns and collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.StandIn;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Blending { internal static class NamespaceHolder { } }
namespace DevExpress.XtraGrid.Columns.Compatible { internal static class NamespaceHolder { } }
namespace DevExpress.XtraGrid.Layout { internal static class NamespaceHolder { } }
namespace DevExpress.XtraGrid.Repository { internal static class NamespaceHolder { } }
namespace DevExpress.XtraGrid.Views.BandedGrid { internal static class NamespaceHolder { } }
namespace DevExpress.XtraGrid.Views.Card { internal static class NamespaceHolder { } }
namespace DevExpress.XtraGrid.Views.Card.ViewInfo { internal static class NamespaceHolder { } }
namespace DevExpress.XtraGrid.Views.Layout { internal static class NamespaceHolder { } }

namespace DevExpress.XtraGrid
{
    public enum ColumnGroupInterval { Default, Value, Date, DateMonth, DateYear, DateRange, Alphabetical }
    public enum FormatConditionEnum { None, Equal, NotEqual, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, Expression }

    public class GridControl : UserControl, ISupportInitialize
    {
        internal readonly DxDataGrid Grid = new DxDataGrid();
        internal readonly Label GroupPanel = new Label { Dock = DockStyle.Top, Height = 22, TextAlign = ContentAlignment.MiddleLeft, Visible = false };
        internal readonly Panel FilterPanel = new Panel { Dock = DockStyle.Top, Height = 22, Visible = false };
        readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
        readonly ViewRepositoryCollection viewCollection = new ViewRepositoryCollection();
        readonly GridLevelNode levelTree = new GridLevelNode();
        object dataSource;
        BaseView mainView, focusedView;
        ToolTipController toolTipController;

        public GridControl()
        {
            Controls.Add(Grid);
            Controls.Add(FilterPanel);
            Controls.Add(GroupPanel);
            Size = new Size(400, 200);
            Grid.CellValueNeeded += (s, e) => { if (View != null) View.CellValueNeeded(e); };
            Grid.CellFormatting += (s, e) => { if (View != null) View.CellFormatting(e); };
            Grid.CellPainting += (s, e) => { if (View != null) View.CellPainting(e); };
            Grid.RowPostPaint += (s, e) => { if (View != null) View.RowPostPaint(e); };
            Grid.ColumnHeaderMouseClick += (s, e) => { if (View != null) View.HeaderClick(e); };
            Grid.ColumnWidthChanged += (s, e) => { if (View != null) View.WidthChanged(e); };
            Grid.ColumnDisplayIndexChanged += (s, e) => { if (View != null) View.PlaceFilterBoxes(); };
            Grid.Scroll += (s, e) => { if (View != null) View.PlaceFilterBoxes(); };
            Grid.HandleCreated += (s, e) => { if (View != null) View.RefreshDisplay(); };
            Grid.BeforePaint = () => { if (View != null) View.ApplyOptions(); };
            Grid.KeyHandler = k => View != null && View.HandleKey(k);
            Grid.MouseDown += (s, e) => { MouseEventArgs a = ToControl(e); OnMouseDown(a); if (View != null) View.GridMouseDown(e, a); };
            Grid.MouseUp += (s, e) => OnMouseUp(ToControl(e));
            Grid.MouseMove += (s, e) => { MouseEventArgs a = ToControl(e); OnMouseMove(a); if (View != null) View.RaiseMouseMove(a); };
            Grid.MouseClick += (s, e) => OnMouseClick(ToControl(e));
            Grid.MouseDoubleClick += (s, e) => OnMouseDoubleClick(ToControl(e));
            Grid.Click += (s, e) => OnClick(e);
            Grid.DoubleClick += (s, e) => { OnDoubleClick(e); if (View != null) View.GridDoubleClick(e); };
            Grid.KeyDown += (s, e) => { OnKeyDown(e); if (View != null) View.RaiseKeyDown(e); };
            Grid.KeyUp += (s, e) => { OnKeyUp(e); if (View != null) View.RaiseKeyUp(e); };
            Grid.KeyPress += (s, e) => OnKeyPress(e);
            Grid.Enter += (s, e) => Grid.Invalidate();
            Grid.Leave += (s, e) => Grid.Invalidate();
        }

        internal GridView View { get { return mainView as GridView; } }

        protected override void OnContextMenuStripChanged(EventArgs e) { base.OnContextMenuStripChanged(e); Grid.ContextMenuStrip = ContextMenuStrip; }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Grid.Focus(); }

        MouseEventArgs ToControl(MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X + Grid.Left, e.Y + Grid.Top, e.Delta);
        }

        public static int InvalidRowHandle { get { return int.MinValue; } }

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; if (mainView is ColumnView) ((ColumnView)mainView).Bind(); }
        }

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                if (mainView == value) return;
                if (mainView is ColumnView) ((ColumnView)mainView).Detach();
                mainView = value;
                if (value != null)
                {
                    value.Host = this;
                    if (value is ColumnView) ((ColumnView)value).Bind();
                }
            }
        }

        public BaseView FocusedView
        {
            get { return focusedView ?? mainView; }
            set { focusedView = value; }
        }

        /// <summary>
        /// In this stub the point only picks the main view or null, so an expanded detail view is
        /// never returned, unlike DevExpress, which returns whichever view lies under the point.
        /// </summary>
        public BaseView GetViewAt(Point point) { return ClientRectangle.Contains(point) ? mainView : null; }
        public GridLevelNode LevelTree { get { return levelTree; } }
        public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
        public ViewRepositoryCollection ViewCollection { get { return viewCollection; } }

        public ToolTipController ToolTipController
        {
            get { return toolTipController; }
            set { toolTipController = value; if (value != null) value.Attach(this, Grid); }
        }

        public void RefreshDataSource() { if (mainView != null) mainView.RefreshData(); }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { if (View != null) View.RefreshDisplay(); }
    }

    public class GridSummaryItem
    {
        internal SummaryItemType SummaryType;
        internal string FieldName, DisplayFormat;
    }

    public class GridGroupSummaryItem : GridSummaryItem
    {
        /// <summary>
        /// showInGroupColumnFooter is ignored in this stub, so the summary always joins the group
        /// row's text, while DevExpress shows such a summary in the group footer under that column.
        /// </summary>
        public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat)
        {
            SummaryType = summaryType; FieldName = fieldName; DisplayFormat = displayFormat;
        }
    }

    public class GridGroupSummaryItemCollection
    {
        internal readonly List<GridSummaryItem> List = new List<GridSummaryItem>();
        public void AddRange(GridSummaryItem[] items) { List.AddRange(items.Where(i => i != null)); }
    }

    public class GridLevelNode
    {
        readonly GridLevelNodeCollection nodes = new GridLevelNodeCollection();
        public GridLevelNodeCollection Nodes { get { return nodes; } }
        public string RelationName { get; set; }
    }

    public class GridLevelNodeCollection
    {
        readonly List<GridLevelNode> list = new List<GridLevelNode>();
        /// <summary>
        /// The nodes are only stored in this stub and no detail view is built from a relation name,
        /// whereas DevExpress uses the level tree to give master rows detail views for their
        /// relations.
        /// </summary>
        public void AddRange(GridLevelNode[] nodes) { list.AddRange(nodes); }
    }

    public class StyleFormatCondition
    {
        readonly AppearanceObjectEx appearance = new AppearanceObjectEx();
        public AppearanceObjectEx Appearance { get { return appearance; } }
        /// <summary>
        /// A condition with ApplyToRow false colours nothing in this stub, because cell formatting
        /// reads only row-wide conditions; DevExpress then applies the appearance to the cells of
        /// the condition's column.
        /// </summary>
        public bool ApplyToRow { get; set; }
        /// <summary>
        /// Only Expression is evaluated when the view rebuilds its rows, so Equal, Between and the
        /// other kinds never match a row in this stub, while DevExpress compares the column's value
        /// with the condition's values for them.
        /// </summary>
        public FormatConditionEnum Condition { get; set; }
        public string Expression { get; set; }

        // The criteria syntax the designer wrote ([F]==1 And ...) read as a DataColumn expression.
        internal string DataExpression
        {
            get { return (Expression ?? string.Empty).Replace("==", "=").Replace("!=", "<>"); }
        }
    }

    public class StyleFormatConditionCollection
    {
        internal readonly List<StyleFormatCondition> List = new List<StyleFormatCondition>();
        public void AddRange(StyleFormatCondition[] conditions) { List.AddRange(conditions); }
    }

    public class ViewRepositoryCollection
    {
        readonly List<BaseView> list = new List<BaseView>();
        public void AddRange(BaseView[] views) { list.AddRange(views); }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public enum AutoFilterCondition { Default, Like, Equals, Contains }
    public enum FixedStyle { None, Left, Right }

    public class OptionsColumn
    {
        public OptionsColumn() { AllowEdit = AllowFocus = AllowMove = AllowShowHide = ShowCaption = ShowInCustomizationForm = AllowIncrementalSearch = true; }
        public bool AllowEdit { get; set; }
        public bool AllowFocus { get; set; }
        public DefaultBoolean AllowGroup { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowShowHide { get; set; }
        public DefaultBoolean AllowSort { get; set; }
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowCaption { get; set; }
        public bool ShowInCustomizationForm { get; set; }
    }

    public class OptionsColumnFilter
    {
        public OptionsColumnFilter() { AllowFilter = AllowAutoFilter = true; }
        public bool AllowAutoFilter { get; set; }
        public bool AllowFilter { get; set; }
        public AutoFilterCondition AutoFilterCondition { get; set; }
    }

    public class GridColumn : Component, IOrderedColumn
    {
        readonly OptionsColumn optionsColumn = new OptionsColumn();
        readonly OptionsColumnFilter optionsFilter = new OptionsColumnFilter();
        readonly AppearanceObjectEx appearanceCell = new AppearanceObjectEx();
        string caption, fieldName = string.Empty;
        int width = 75, desired = -1;
        RepositoryItem columnEdit;
        internal ColumnView View;

        public string Name { get; set; }
        public string Caption { get { return caption ?? string.Empty; } set { caption = value; Changed(); } }
        public string FieldName { get { return fieldName; } set { fieldName = value ?? string.Empty; Changed(); } }
        public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; if (View != null) View.Invalidate(); } }
        public OptionsColumn OptionsColumn { get { return optionsColumn; } }
        public OptionsColumnFilter OptionsFilter { get { return optionsFilter; } }
        public AppearanceObjectEx AppearanceCell { get { return appearanceCell; } }
        /// <summary>
        /// Only Left freezes the column in this stub, and a Right column scrolls with the others,
        /// whereas DevExpress pins it to the grid's right edge.
        /// </summary>
        public FixedStyle Fixed { get; set; }
        public ColumnGroupInterval GroupInterval { get; set; }
        /// <summary>
        /// UnboundType is stored but never read here: the view keeps values for a field that is
        /// missing from the table per row and column, exactly as they are set, while DevExpress
        /// supplies such values through the view's CustomUnboundColumnData event.
        /// </summary>
        public UnboundColumnType UnboundType { get; set; }
        public int MinWidth { get; set; }
        public int Width { get { return width; } set { width = Math.Max(value, MinWidth); Changed(); } }
        public int AbsoluteIndex { get { return View == null ? -1 : View.Columns.List.IndexOf(this); } }

        public bool Visible
        {
            get { return desired >= 0; }
            set { ColumnOrder.Show(View == null ? null : View.Columns.List, this, value, View == null || View.Initializing); Changed(); }
        }

        public int VisibleIndex
        {
            get { return desired; }
            set { ColumnOrder.Set(View == null ? null : View.Columns.List, this, value, View == null || View.Initializing); Changed(); }
        }

        public void BestFit()
        {
            Width = View == null ? DxDataGrid.MeasureWidth(CaptionText, new string[0], Control.DefaultFont) : View.MeasureColumn(this);
        }

        internal void SetWidth(int value) { width = value; }
        internal string CaptionText { get { return string.IsNullOrEmpty(caption) ? fieldName : caption; } }
        internal void Changed() { if (View != null) View.ColumnsChanged(); }

        int IOrderedColumn.Desired { get { return desired; } set { desired = value; } }
        long IOrderedColumn.Stamp { get; set; }
        int IOrderedColumn.Absolute { get { return AbsoluteIndex; } }
    }

    public class GridColumnCollection : IEnumerable
    {
        internal readonly List<GridColumn> List = new List<GridColumn>();
        readonly ColumnView view;
        internal GridColumnCollection(ColumnView view) { this.view = view; }

        public void AddRange(GridColumn[] columns) { foreach (GridColumn c in columns) Add(c); }
        internal void Add(GridColumn c)
        {
            if (c == null || List.Contains(c)) return;
            if (c.View != null && c.View != view) c.View.Columns.Remove(c);
            List.Add(c);
            c.View = view;
            if (!view.Initializing) ColumnOrder.Normalize(List);
            view.ColumnsChanged();
        }
        public void Remove(GridColumn column)
        {
            if (column == null || !List.Remove(column)) return;
            column.View = null;
            ColumnOrder.Normalize(List);
            view.ColumnsChanged();
        }
        public GridColumn ColumnByFieldName(string fieldName)
        {
            return List.FirstOrDefault(c => c.FieldName == fieldName) ?? List.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        }
        public GridColumn ColumnByName(string name) { return List.FirstOrDefault(c => c.Name == name); }
        public int Count { get { return List.Count; } }
        public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
        public GridColumn this[int index] { get { return List[index]; } }
        public IEnumerator GetEnumerator() { return List.ToList().GetEnumerator(); }
    }

    public class GridColumnReadOnlyCollection
    {
        readonly List<GridColumn> list;
        internal GridColumnReadOnlyCollection(List<GridColumn> list) { this.list = list; }
        public int Count { get { return list.Count; } }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        internal GridColumn Column;
        internal ColumnSortOrder SortOrder;
    }

    public class GridColumnSortInfoCollection
    {
        internal readonly List<GridColumnSortInfo> List = new List<GridColumnSortInfo>();
        readonly ColumnView view;
        internal GridColumnSortInfoCollection(ColumnView view) { this.view = view; }
        public void AddRange(GridColumnSortInfo[] sortInfos)
        {
            List.AddRange(sortInfos.Where(s => s != null && s.Column != null));
            view.SortChanged();
        }
        internal void Set(GridColumn column, ColumnSortOrder order, bool keepOthers)
        {
            int groups = view.GroupLevels;
            int index = List.FindIndex(s => s.Column == column);
            if (index >= 0 && index < groups)
            {
                List[index] = new GridColumnSortInfo(column, order == ColumnSortOrder.None ? ColumnSortOrder.Ascending : order);
                view.SortChanged();
                return;
            }
            List<GridColumnSortInfo> kept = List.Take(groups).Where(s => s.Column != column).ToList();
            if (keepOthers) kept.AddRange(List.Skip(groups).Where(s => s.Column != column));
            if (order != ColumnSortOrder.None) kept.Add(new GridColumnSortInfo(column, order));
            List.Clear();
            List.AddRange(kept);
            view.SortChanged();
        }
    }
}
