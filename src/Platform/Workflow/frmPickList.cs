/*
 * Shows a modal list of a caller's DataTable rows and returns copies of the rows the user picks.
 * The constructor binds the grid to the table's DefaultView and shows only the listed columns.
 * Typing in the find box rewrites that view's RowFilter through ApplyFilter. OK, Enter or a
 * double-click runs Accept, which copies the selected rows into an empty clone of the table. Pick
 * wraps construction, ShowDialog and disposal in one call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Workflow
{
    /// <summary>Picks rows of a table (workflow teams, users, documents): a filter box, a grid, OK / Cancel.</summary>
    internal class frmPickList : Form
    {
        /// <summary>
        /// The caller's own table; the filter is set on this table's shared DefaultView rather than
        /// on a private view.
        /// </summary>
        private readonly DataTable oTable;
        private readonly DataGridView grdRows = new DataGridView();
        private readonly TextBox txtFilter = new TextBox();
        /// <summary>
        /// Names of the shown string columns; only these are searched, because LIKE is applied to
        /// text.
        /// </summary>
        private readonly string[] aFilterColumns;

        /// <summary>The picked rows (copies in a table of the same columns) after OK; null after Cancel.</summary>
        public DataTable Selected { get; private set; }

        /// <param name="raColumns">"COLUMN|Caption" of the visible columns, in order.</param>
        public frmPickList(string rsTitle, string rsPrompt, DataTable roTable, string[] raColumns, bool rbMultiple)
        {
            oTable = roTable;
            Text = rsTitle;
            Size = new Size(640, 460);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            var lblPrompt = new Label { Text = rsPrompt, Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(6, 0, 0, 0) };
            var pnlFilter = new Panel { Dock = DockStyle.Top, Height = 30, Padding = new Padding(6, 3, 6, 3) };
            var lblFilter = new Label { Text = "Find:", Dock = DockStyle.Left, Width = 40, TextAlign = ContentAlignment.MiddleLeft };
            txtFilter.Dock = DockStyle.Fill;
            pnlFilter.Controls.Add(txtFilter);
            pnlFilter.Controls.Add(lblFilter);

            grdRows.Dock = DockStyle.Fill;
            grdRows.ReadOnly = true;
            grdRows.AllowUserToAddRows = false;
            grdRows.AllowUserToDeleteRows = false;
            grdRows.RowHeadersVisible = false;
            grdRows.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // With rbMultiple false only one row can be selected, so Selected then holds at most
            // one row.
            grdRows.MultiSelect = rbMultiple;
            grdRows.AutoGenerateColumns = false;
            grdRows.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grdRows.BackgroundColor = SystemColors.Window;
            var oFilter = new List<string>();
            foreach (string sColumn in raColumns)
            {
                // "USER_NAME|Name" gives the column USER_NAME headed Name; an entry without a bar
                // uses the column name as its header, and a name the table lacks is skipped.
                string[] aPart = sColumn.Split('|');
                if (!roTable.Columns.Contains(aPart[0])) continue;
                grdRows.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = aPart[0], HeaderText = aPart.Length > 1 ? aPart[1] : aPart[0], Name = aPart[0] });
                if (roTable.Columns[aPart[0]].DataType == typeof(string)) oFilter.Add(aPart[0]);
            }
            aFilterColumns = oFilter.ToArray();
            grdRows.DataSource = roTable.DefaultView;
            // RowIndex is -1 on the header row, so double-clicking a header does not accept.
            grdRows.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Accept(); };

            var pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Width = 85 };
            var btnOK = new Button { Text = "OK", Width = 85 };
            btnOK.Click += (s, e) => Accept();
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnOK);
            // Enter runs the OK click and so Accept; Cancel closes through its DialogResult
            // without setting Selected, which stays null.
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            // The Fill grid is added first so it is docked last and takes the space the top and
            // bottom panels leave.
            Controls.Add(grdRows);
            Controls.Add(pnlFilter);
            Controls.Add(lblPrompt);
            Controls.Add(pnlButtons);
            txtFilter.TextChanged += (s, e) => ApplyFilter();
        }

        private void ApplyFilter()
        {
            // Quotes are doubled for the filter's string literal, and [, % and * are wrapped in
            // brackets so they match literally in LIKE: typing 50% becomes the pattern '%50[%]%'.
            string sText = txtFilter.Text.Trim().Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
            var oParts = new List<string>();
            // A blank box, or a table with no string columns, leaves no parts, and the empty
            // RowFilter shows every row.
            if (sText.Length > 0)
                foreach (string sColumn in aFilterColumns) oParts.Add("[" + sColumn + "] LIKE '%" + sText + "%'");
            // The parts are ORed, so a row stays when any searched column contains the text.
            oTable.DefaultView.RowFilter = string.Join(" OR ", oParts);
        }

        private void Accept()
        {
            if (grdRows.SelectedRows.Count == 0)
            {
                MessageBox.Show(this, "Please select a row.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Clone copies the columns only, so the result has the caller's schema but no rows
            // until the imports below.
            DataTable oPicked = oTable.Clone();
            var oRows = new List<DataGridViewRow>();
            foreach (DataGridViewRow oRow in grdRows.SelectedRows) oRows.Add(oRow);
            // SelectedRows does not follow grid order, so the rows are sorted by grid index and
            // come back in the order they are shown.
            oRows.Sort((a, b) => a.Index.CompareTo(b.Index));
            foreach (DataGridViewRow oRow in oRows) oPicked.ImportRow(((DataRowView)oRow.DataBoundItem).Row);
            // The filter is removed so the caller's table view is not left narrowed after the
            // pick.
            oTable.DefaultView.RowFilter = string.Empty;
            Selected = oPicked;
            DialogResult = DialogResult.OK;
        }

        /// <summary>Shows the list; the picked rows, or null when cancelled.</summary>
        public static DataTable Pick(IWin32Window roOwner, string rsTitle, string rsPrompt, DataTable roTable, string[] raColumns, bool rbMultiple)
        {
            // The using disposes the form after ShowDialog; Selected is a separate table, so the
            // caller can still use it.
            using (var oForm = new frmPickList(rsTitle, rsPrompt, roTable, raColumns, rbMultiple))
                return oForm.ShowDialog(roOwner) == DialogResult.OK ? oForm.Selected : null;
        }
    }
}
