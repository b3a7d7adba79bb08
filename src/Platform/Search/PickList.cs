/*
 * Shows a copy of a table's rows in a grid that a text box filters as the user types, and lets the
 * user pick either the current row or any number of rows ticked in an added check-box column.
 * PickListControl only raises Accepted or Cancelled; its host reads Selected while the control is
 * still open. Bind must run first: until then the filter, Preselect and Selected do nothing, or
 * return an empty table. PickList.Show hosts the control in a modal form and returns the pick or
 * null. ShowGenealogy builds a tree from rows that hold a key and a parent key, and returns the
 * picked keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Search
{
    /// <summary>A filterable list of rows to pick from: one row, or several by their check boxes.</summary>
    internal class PickListControl : UserControl
    {
        /// <summary>
        /// Added only to the private copy of the table, and removed again by Selected, so callers
        /// never see it.
        /// </summary>
        private const string PICK_COLUMN = "_PICKED";
        /// <summary>
        /// The copy made by Bind; its DefaultView is both the grid's data source and what
        /// ApplyFilter narrows. Null until Bind runs.
        /// </summary>
        private DataTable oTable;
        /// <summary>
        /// The data columns ApplyFilter searches, in the order Bind received them.
        /// </summary>
        private string[] aColumns = new string[0];
        private bool bMulti;
        private readonly TextBox txtFilter = new TextBox();
        private readonly DataGridView grdList = new DataGridView();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        public event EventHandler Accepted;
        public event EventHandler Cancelled;

        public PickListControl()
        {
            var lblFilter = new Label { Text = "Find:", AutoSize = true, Location = new Point(8, 11) };
            txtFilter.Location = new Point(48, 8);
            txtFilter.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            // Every edit of the box rebuilds the row filter, so the grid narrows while the user
            // types.
            txtFilter.TextChanged += (s, e) => ApplyFilter();
            txtFilter.KeyDown += Filter_KeyDown;

            grdList.Location = new Point(8, 36);
            grdList.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
            grdList.AutoGenerateColumns = false;
            grdList.AllowUserToAddRows = false;
            grdList.AllowUserToDeleteRows = false;
            grdList.RowHeadersVisible = false;
            grdList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdList.MultiSelect = false;
            grdList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Only double-clicks on data rows count, because header clicks report RowIndex -1; in
            // multi mode a double-click does not accept.
            grdList.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0 && !bMulti) Accept(); };
            grdList.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { e.Handled = true; Accept(); } };
            // Commits a check-box click at once, so the tick reaches the DataRow that Selected
            // reads without waiting for the cell to lose focus.
            grdList.CurrentCellDirtyStateChanged += (s, e) => { if (grdList.IsCurrentCellDirty) grdList.CommitEdit(DataGridViewDataErrorContexts.Commit); };

            btnOK.Text = "OK";
            btnOK.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            btnOK.Click += (s, e) => Accept();
            btnCancel.Text = "Cancel";
            btnCancel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            // Only raises the event; closing is left to the host.
            btnCancel.Click += (s, e) => Cancelled?.Invoke(this, EventArgs.Empty);

            Controls.AddRange(new Control[] { lblFilter, txtFilter, grdList, btnOK, btnCancel });
            Size = new Size(520, 380);
            Resize += (s, e) => Arrange();
            // Lays the children out once at the default size; later sizes go through the Resize
            // handler.
            Arrange();
        }

        /// <summary>
        /// Keeps the buttons in the bottom-right corner and fills the rest with the grid. At
        /// 520x380 with 75x23 buttons, Cancel sits at (437, 349), OK at (356, 349), and the grid is
        /// 504x305.
        /// </summary>
        private void Arrange()
        {
            // The Math.Max floors keep sizes positive when the control is made very small.
            txtFilter.Width = Math.Max(60, Width - 56);
            btnCancel.Location = new Point(Width - btnCancel.Width - 8, Height - btnCancel.Height - 8);
            btnOK.Location = new Point(btnCancel.Left - btnOK.Width - 6, btnCancel.Top);
            grdList.Size = new Size(Math.Max(60, Width - 16), Math.Max(40, btnOK.Top - 44));
        }

        /// <summary>Shows the rows of roTable in the given columns; rbMulti adds a check box per row.</summary>
        public void Bind(DataTable roTable, string[] raColumns, string[] raCaptions, bool rbMulti)
        {
            // Works on a copy, so the added pick column, the ticks and the row filter never change
            // the caller's table.
            oTable = roTable.Copy();
            aColumns = raColumns;
            bMulti = rbMulti;
            grdList.Columns.Clear();
            if (bMulti)
            {
                // A DefaultValue set after Add does not reach the rows already present, which hold
                // DBNull, so the loop sets them to false.
                oTable.Columns.Add(PICK_COLUMN, typeof(bool)).DefaultValue = false;
                foreach (DataRow oRow in oTable.Rows) oRow[PICK_COLUMN] = false;
                // The check-box column comes first and is the only editable one; the text columns
                // below are ReadOnly.
                grdList.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = PICK_COLUMN, HeaderText = "", Width = 28, AutoSizeMode = DataGridViewAutoSizeColumnMode.None });
            }
            // raCaptions is indexed alongside raColumns, so it needs at least as many entries.
            for (int i = 0; i < raColumns.Length; i++)
                grdList.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = raColumns[i], HeaderText = raCaptions[i], ReadOnly = true, SortMode = DataGridViewColumnSortMode.Automatic });
            grdList.ReadOnly = false;
            // Binding to DefaultView lets RowFilter and column sorting act on the rows shown.
            grdList.DataSource = oTable.DefaultView;
        }

        public void SetFilterText(string rsText)
        {
            // Setting Text fires TextChanged, so the filter is applied straight away; null is
            // treated as no filter.
            txtFilter.Text = rsText ?? string.Empty;
        }

        /// <summary>Ticks (several) or focuses (one) the rows the predicate picks.</summary>
        public void Preselect(Func<DataRow, bool> roPick)
        {
            // In multi mode every matching row is ticked, including rows the filter hides. In
            // single mode the first matching row that has a grid row becomes current, and the
            // search stops there.
            if (oTable == null) return;
            foreach (DataRow oRow in oTable.Rows)
            {
                if (!roPick(oRow)) continue;
                if (bMulti) { oRow[PICK_COLUMN] = true; continue; }
                // A row hidden by the filter has no grid row, so the search moves on to the next
                // matching row.
                foreach (DataGridViewRow oGridRow in grdList.Rows)
                {
                    var oView = oGridRow.DataBoundItem as DataRowView;
                    if (oView == null || oView.Row != oRow) continue;
                    // Moving the current cell also moves CurrentRow, which is what Selected
                    // returns in single mode.
                    grdList.CurrentCell = oGridRow.Cells[0];
                    return;
                }
            }
        }

        /// <summary>The picked rows (without the check-box column); no rows when nothing is picked.</summary>
        public DataTable Selected
        {
            get
            {
                if (oTable == null) return new DataTable();
                // Clone copies the schema without any rows, so the result carries every column of
                // the table, including those not shown in the grid.
                DataTable oResult = oTable.Clone();
                if (bMulti)
                {
                    oResult.Columns.Remove(PICK_COLUMN);
                    foreach (DataRow oRow in oTable.Rows)
                        if (oRow[PICK_COLUMN] is bool && (bool)oRow[PICK_COLUMN]) oResult.ImportRow(oRow);
                }
                else if (grdList.CurrentRow != null && grdList.CurrentRow.DataBoundItem is DataRowView)
                    oResult.ImportRow(((DataRowView)grdList.CurrentRow.DataBoundItem).Row);
                // Marks the imported rows Unchanged, so setting the pick flags does not leave them
                // Modified.
                oResult.AcceptChanges();
                return oResult;
            }
        }

        private void Accept()
        {
            // Ends a pending cell edit before the Accepted handlers read Selected.
            grdList.EndEdit();
            Accepted?.Invoke(this, EventArgs.Empty);
        }

        private void Filter_KeyDown(object sender, KeyEventArgs e)
        {
            // Down moves focus into the grid only when it has rows. Enter accepts from the filter
            // box, and SuppressKeyPress keeps the key from going any further.
            if (e.KeyCode == Keys.Down && grdList.Rows.Count > 0) { grdList.Focus(); e.Handled = true; }
            else if (e.KeyCode == Keys.Enter) { e.Handled = true; e.SuppressKeyPress = true; Accept(); }
        }

        private void ApplyFilter()
        {
            if (oTable == null) return;
            string sText = txtFilter.Text.Trim();
            // A blank or all-space entry clears the filter and shows every row.
            if (sText.Length == 0) { oTable.DefaultView.RowFilter = string.Empty; return; }
            // DataView LIKE: quotes doubled, the wildcard characters taken literally.
            var oEscaped = new System.Text.StringBuilder();
            foreach (char c in sText)
            {
                if (c == '\'') oEscaped.Append("''");
                else if (c == '*' || c == '%' || c == '[' || c == ']') oEscaped.Append('[').Append(c).Append(']');
                else oEscaped.Append(c);
            }
            var aParts = new List<string>();
            foreach (string sColumn in aColumns)
                aParts.Add("CONVERT([" + sColumn + "], 'System.String') LIKE '*" + oEscaped + "*'");
            oTable.DefaultView.RowFilter = string.Join(" OR ", aParts.ToArray());
        }
    }

    /// <summary>Modal pick lists and the genealogy tree picker the search methods open.</summary>
    internal static class PickList
    {
        /// <summary>Shows the rows and returns the picked ones, or null when the user cancels.</summary>
        public static DataTable Show(string rsTitle, DataTable roTable, string[] raColumns, string[] raCaptions, bool rbMulti, Func<DataRow, bool> roPreselect)
        {
            // The form is disposed on return, so the pick is copied out in the Accepted handler
            // while the control still exists.
            using (var oForm = new Form())
            {
                var oList = new PickListControl { Dock = DockStyle.Fill };
                oForm.Text = rsTitle;
                oForm.StartPosition = FormStartPosition.CenterParent;
                oForm.ShowInTaskbar = false;
                oForm.MinimizeBox = false;
                oForm.MaximizeBox = false;
                oForm.ClientSize = new Size(540, 400);
                oForm.Controls.Add(oList);
                oList.Bind(roTable, raColumns, raCaptions, rbMulti);
                DataTable oPicked = null;
                // Reads Selected before DialogResult closes the form.
                oList.Accepted += (s, e) => { oPicked = oList.Selected; oForm.DialogResult = DialogResult.OK; };
                oList.Cancelled += (s, e) => { oForm.DialogResult = DialogResult.Cancel; };
                // Runs once the form is shown, so the grid rows it looks for are in place.
                if (roPreselect != null) oForm.Shown += (s, e) => oList.Preselect(roPreselect);
                // Cancel, or closing the window, returns null; an accept with nothing picked
                // returns an empty table.
                return oForm.ShowDialog() == DialogResult.OK ? oPicked : null;
            }
        }

        /// <summary>
        /// Shows the genealogy nodes (GENO_KEY, PARENT_GENO_KEY, LEVEL_CODE, LEVEL_DESCRIPTION) as a tree;
        /// returns the keys picked (ticked when rbMulti), or null when the user cancels.
        /// </summary>
        public static List<int> ShowGenealogy(string rsTitle, DataTable roNodes, bool rbMulti, int riSelectedKey)
        {
            // Builds the tree in two passes: first one node per GENO_KEY, then each node is
            // attached to its parent. This lets a child row come before its parent row.
            using (var oForm = new Form())
            {
                var oTree = new TreeView { Dock = DockStyle.Fill, CheckBoxes = rbMulti, HideSelection = false };
                var oNodes = new Dictionary<int, TreeNode>();
                foreach (DataRow oRow in roNodes.Rows)
                {
                    int iKey = Convert.ToInt32(oRow["GENO_KEY"]);
                    string sText = oRow["LEVEL_CODE"].ToString();
                    // The text is LEVEL_CODE alone, or "LEVEL_CODE - LEVEL_DESCRIPTION" when a
                    // description exists.
                    if (oRow["LEVEL_DESCRIPTION"].ToString().Length > 0) sText += " - " + oRow["LEVEL_DESCRIPTION"];
                    oNodes[iKey] = new TreeNode(sText) { Tag = iKey };
                }
                foreach (DataRow oRow in roNodes.Rows)
                {
                    TreeNode oNode = oNodes[Convert.ToInt32(oRow["GENO_KEY"])];
                    // A null parent counts as key 0. Any node whose parent key has no node, or
                    // names the node itself, becomes a root. For example, key 5 with parent 2 goes
                    // under node 2, and key 2 with a null parent is a root.
                    int iParent = oRow["PARENT_GENO_KEY"] == DBNull.Value ? 0 : Convert.ToInt32(oRow["PARENT_GENO_KEY"]);
                    TreeNode oParent;
                    if (oNodes.TryGetValue(iParent, out oParent) && oParent != oNode) oParent.Nodes.Add(oNode);
                    else oTree.Nodes.Add(oNode);
                }
                oTree.ExpandAll();
                TreeNode oFocus;
                // Focuses riSelectedKey when it is among the nodes, otherwise the first root.
                if (oNodes.TryGetValue(riSelectedKey, out oFocus)) oTree.SelectedNode = oFocus;
                else if (oTree.Nodes.Count > 0) oTree.SelectedNode = oTree.Nodes[0];

                var pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
                var btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Top };
                var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Top };
                pnlButtons.Controls.AddRange(new Control[] { btnOK, btnCancel });
                // Keeps both buttons against the panel's right edge, with Cancel outermost.
                pnlButtons.Resize += (s, e) =>
                {
                    btnCancel.Location = new Point(pnlButtons.Width - btnCancel.Width - 8, 8);
                    btnOK.Location = new Point(btnCancel.Left - btnOK.Width - 6, 8);
                };
                // In single mode a double-click accepts the node it selects.
                oTree.NodeMouseDoubleClick += (s, e) => { if (!rbMulti) oForm.DialogResult = DialogResult.OK; };

                oForm.Text = rsTitle;
                oForm.StartPosition = FormStartPosition.CenterParent;
                oForm.ShowInTaskbar = false;
                oForm.MinimizeBox = false;
                oForm.MaximizeBox = false;
                oForm.ClientSize = new Size(420, 460);
                // The tree is added before the panel so the fill-docked tree takes the space the
                // bottom panel leaves.
                oForm.Controls.Add(oTree);
                oForm.Controls.Add(pnlButtons);
                // Enter accepts and Escape cancels through these buttons.
                oForm.AcceptButton = btnOK;
                oForm.CancelButton = btnCancel;
                // The pick as the dialog closes (the tree may reset its selection once it is gone).
                TreeNode oChosen = null;
                oForm.FormClosing += (s, e) => oChosen = oTree.SelectedNode;
                // Anything but OK returns null, unlike an empty list, which means the user
                // accepted without a pick.
                if (oForm.ShowDialog() != DialogResult.OK) return null;

                var oKeys = new List<int>();
                if (rbMulti)
                {
                    // Collects ticked nodes at any depth. Ticking a parent does not tick its
                    // children, and in this mode the selected node is ignored.
                    foreach (TreeNode oNode in oNodes.Values)
                        if (oNode.Checked) oKeys.Add((int)oNode.Tag);
                }
                else if (oChosen != null)
                    oKeys.Add((int)oChosen.Tag);
                return oKeys;
            }
        }
    }
}
