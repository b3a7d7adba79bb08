using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    /// <summary>
    /// The workflow preview of the selected workspace item, embedded in the workspace pane: the item and its request above,
    /// below the pages "Workflow" (sub pages History and Route) and "Item"; Route / Forward ask the workspace through
    /// evtShowWorkflow (1 route, 2 forward).
    /// </summary>
    public class frmWorkspacePreview : Form
    {
        /// <summary>
        /// riOperation: 1 asks the workspace to route the item, 2 to forward it.
        /// </summary>
        public delegate void ShowWorkflow(int riOperation);

        /// <summary>Raised by the Route (1) and Forward (2) buttons.</summary>
        public event ShowWorkflow evtShowWorkflow;

        private Tools oTools;
        private readonly Label lblItem = new Label();
        private readonly TextBox txtRequest = new TextBox();
        private readonly SplitContainer splMain = new SplitContainer();
        private readonly TabControl tabMain = new TabControl();
        private readonly TabPage tpWorkflow = new TabPage("Workflow") { Name = "Workflow" };
        private readonly TabPage tpItem = new TabPage("Item") { Name = "Item" };
        private readonly TabControl tabSub = new TabControl();
        private readonly TabPage tpHistory = new TabPage("History") { Name = "History" };
        private readonly TabPage tpRoute = new TabPage("Route") { Name = "Route" };
        private readonly DataGridView grdHistory = frmWorkFlow.NewGrid();
        private readonly DataGridView grdRoute = frmWorkFlow.NewGrid();
        private readonly DataGridView grdItem = frmWorkFlow.NewGrid();
        private readonly ComboBox cboZoom = new ComboBox();

        /// <summary>The workspace row(s) of the item (first row: RUN_ID, ROUTING_SUB_ID, SEQUENCE, PART_NO, ...).</summary>
        public DataSet oDsWFRouting { get; set; }
        public int iObjId { get; set; }
        public string sRefNo { get; set; }
        public string sObjType { get; set; }
        /// <summary>GUIDED_UNGUIDED of the item: 1 guided (stages), 0 manual.</summary>
        public int isGuided { get; set; }

        public frmWorkspacePreview(ref Tools roTools)
        {
            oTools = roTools;
            Text = "Workflow Preview";
            Size = new Size(600, 480);

            var pnlTop = new Panel { Dock = DockStyle.Top, Height = 30, Padding = new Padding(4) };
            lblItem.Dock = DockStyle.Fill;
            lblItem.TextAlign = ContentAlignment.MiddleLeft;
            lblItem.Font = new Font(Font, FontStyle.Bold);
            var btnRoute = new Button { Text = "Route", Dock = DockStyle.Right, Width = 75 };
            var btnForward = new Button { Text = "Forward", Dock = DockStyle.Right, Width = 75 };
            // Without a subscriber, the Route and Forward buttons do nothing.
            btnRoute.Click += (s, e) => evtShowWorkflow?.Invoke(1);
            btnForward.Click += (s, e) => evtShowWorkflow?.Invoke(2);
            cboZoom.DropDownStyle = ComboBoxStyle.DropDownList;
            cboZoom.Items.AddRange(new object[] { "75", "100", "125", "150" });
            cboZoom.Dock = DockStyle.Right;
            cboZoom.Width = 55;
            cboZoom.SelectedIndexChanged += (s, e) => ApplyZoom();
            pnlTop.Controls.Add(lblItem);
            pnlTop.Controls.Add(cboZoom);
            pnlTop.Controls.Add(btnForward);
            pnlTop.Controls.Add(btnRoute);

            txtRequest.Multiline = true;
            txtRequest.ReadOnly = true;
            txtRequest.ScrollBars = ScrollBars.Vertical;
            txtRequest.Dock = DockStyle.Fill;
            splMain.Dock = DockStyle.Fill;
            splMain.Orientation = Orientation.Horizontal;
            splMain.Panel1.Controls.Add(txtRequest);
            tpHistory.Controls.Add(grdHistory);
            tpRoute.Controls.Add(grdRoute);
            tabSub.Dock = DockStyle.Fill;
            tabSub.TabPages.AddRange(new[] { tpHistory, tpRoute });
            tpWorkflow.Controls.Add(tabSub);
            tpItem.Controls.Add(grdItem);
            tabMain.Dock = DockStyle.Fill;
            tabMain.TabPages.AddRange(new[] { tpWorkflow, tpItem });
            splMain.Panel2.Controls.Add(tabMain);
            Controls.Add(splMain);
            Controls.Add(pnlTop);
            // Selecting the default item raises SelectedIndexChanged, so the grids start at 100
            // percent.
            cboZoom.SelectedItem = "100";
        }

        /// <summary>The main page shown ("Workflow" / "Item").</summary>
        public string SelectedPreviewPageMain
        {
            get { return tabMain.SelectedTab == null ? string.Empty : tabMain.SelectedTab.Name; }
            // Pages are matched by their Name, not their caption. An empty or unknown name leaves
            // the selection unchanged.
            set { if (!string.IsNullOrEmpty(value) && tabMain.TabPages.ContainsKey(value)) tabMain.SelectedTab = tabMain.TabPages[value]; }
        }

        /// <summary>The workflow sub page shown ("History" / "Route").</summary>
        public string SelectedPreviewPageSub
        {
            get { return tabSub.SelectedTab == null ? string.Empty : tabSub.SelectedTab.Name; }
            set { if (!string.IsNullOrEmpty(value) && tabSub.TabPages.ContainsKey(value)) tabSub.SelectedTab = tabSub.TabPages[value]; }
        }

        /// <summary>The zoom of the workflow grids in percent ("75" to "150").</summary>
        public string WFZoom
        {
            get { return cboZoom.SelectedItem == null ? "100" : cboZoom.SelectedItem.ToString(); }
            // Only the listed values (after trimming) are taken, which keeps the int.Parse in
            // ApplyZoom from failing.
            set { if (!string.IsNullOrEmpty(value) && cboZoom.Items.Contains(value.Trim())) cboZoom.SelectedItem = value.Trim(); }
        }

        /// <summary>The height of the request pane above the pages, in pixels.</summary>
        public string SplitterDistance
        {
            get { return splMain.SplitterDistance.ToString(); }
            set
            {
                int iDistance;
                // Values outside 1 to Height - 40 (exclusive) are ignored instead of being
                // assigned. For example, a height of 300 accepts 1 to 259. The floor of 41 still
                // allows 1 to 40 while the container is small or not yet laid out.
                if (int.TryParse(value, out iDistance) && iDistance > 0 && iDistance < Math.Max(splMain.Height - 40, 41)) splMain.SplitterDistance = iDistance;
            }
        }

        private void ApplyZoom()
        {
            // For example, with an 8.25 pt default font, 125 gives about 10.31 pt.
            float fSize = Control.DefaultFont.Size * int.Parse(WFZoom) / 100f;
            foreach (DataGridView oGrid in new[] { grdHistory, grdRoute, grdItem })
            {
                oGrid.Font = new Font(Control.DefaultFont.FontFamily, fSize);
                // Row heights are recalculated so that larger fonts are not clipped.
                oGrid.AutoResizeRows();
            }
        }

        /// <summary>Loads the preview of the item: its request, the history and route of its workflow, and its fields.</summary>
        public void LoadWF()
        {
            try
            {
                // Only the first row of the first table is used. Without a row, every field reads
                // as null and the preview shows empty text.
                DataRow oItem = oDsWFRouting != null && oDsWFRouting.Tables.Count > 0 && oDsWFRouting.Tables[0].Rows.Count > 0 ? oDsWFRouting.Tables[0].Rows[0] : null;
                Func<string, object> fValue = sColumn => oItem != null && oItem.Table.Columns.Contains(sColumn) ? oItem[sColumn] : null;
                // The object type defaults to PRT when it is not set.
                string sType = string.IsNullOrEmpty(sObjType) ? "PRT" : sObjType;
                int iRunId = WFDb.Int(fValue("RUN_ID"), 0);
                // An item without a RUN_ID falls back to the object's latest run. With no run at
                // all, iRunId stays 0 and the grids are cleared.
                if (iRunId <= 0)
                {
                    DataRow oLatest = WFEngine.LatestRun(oTools, sType, iObjId);
                    iRunId = oLatest == null ? 0 : WFDb.Int(oLatest["RUN_ID"], 0);
                }
                lblItem.Text = (string.IsNullOrEmpty(sRefNo) ? WFEngine.ObjectLabel(oTools, sType, iObjId) : sRefNo) + "  " + WFDb.Text(fValue("PART_DESC"))
                    + (isGuided == 1 ? "" : "  (manual workflow)");
                string sStage = WFDb.Text(fValue("STAGE_NAME"));
                txtRequest.Text = "From " + WFDb.Text(fValue("USER_NAME")) + " (" + WFDb.Text(fValue("SENT_BY")) + ") on " + WFDb.Text(fValue("SENT_DATE_STR"))
                    + (sStage.Length > 0 ? ", stage " + sStage : string.Empty) + Environment.NewLine + WFDb.Text(fValue("REQUEST"))
                    + (WFDb.Text(fValue("ROUTING_COMMENTS")).Length > 0 ? Environment.NewLine + WFDb.Text(fValue("ROUTING_COMMENTS")) : string.Empty);

                var oFields = new DataTable();
                oFields.Columns.Add("Field");
                oFields.Columns.Add("Value");
                // The Item page lists every column of the row that is neither null nor empty.
                if (oItem != null)
                    foreach (DataColumn oColumn in oItem.Table.Columns)
                        if (oItem[oColumn] != DBNull.Value && oItem[oColumn].ToString().Length > 0) oFields.Rows.Add(oColumn.ColumnName, oItem[oColumn].ToString());
                grdItem.DataSource = oFields;

                if (iRunId > 0)
                {
                    DataTable oHistory = WFDb.Table(oTools, WFEngine.ROUTING_ROW + " WHERE H.run_id = $1 ORDER BY H.routing_sub_id", iRunId);
                    // The item's SEQUENCE selects its open line in the history; without one,
                    // nothing is selected.
                    frmWorkFlow.LoadHistory(oTools, grdHistory, oHistory, WFDb.Int(fValue("SEQUENCE"), -1));
                    DataTable oRun = WFDb.Table(oTools, "SELECT * FROM wf_run WHERE run_id = $1", iRunId);
                    // RouteTable needs the wf_run row itself for the guided flag, team and object.
                    grdRoute.DataSource = oRun.Rows.Count > 0 ? frmWorkFlow.RouteTable(oTools, oRun.Rows[0], oHistory) : null;
                }
                else
                {
                    grdHistory.DataSource = null;
                    grdRoute.DataSource = null;
                }
                ApplyZoom();
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "LoadWF", "frmWorkspacePreview", "Workflow");
                // The error replaces the request text. The grids keep whatever they held before
                // the failure.
                txtRequest.Text = ex.Message;
            }
        }
    }
}
