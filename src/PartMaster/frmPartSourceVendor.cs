/*
 * A modal dialog for choosing a part's source from SOURCE_MASTER and for picking and ordering the
 * part's vendors from that source's approved vendors. Each time the form is shown, it resets the
 * results, loads the source list and builds the grid. The part's present vendors come first in the
 * grid, followed by the source's approved ones. Choosing another source rebuilds the grid with
 * every approved vendor checked. Check toggles, row moves and OK all work on one in-memory table,
 * oDtGrid, whose priorities Renumber keeps in step with the order of the checked rows. Editing
 * works only when iFromPartMaster is 1.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;
using WBizLogics;

namespace PartMaster
{
    /// <summary>
    /// Picks the source of a part (SOURCE_MASTER) and its vendors among the source's approved vendors,
    /// in priority order with remarks. The caller reads sSourceName, iSourceID and oDsVendors
    /// ("PART_VENDORS": VENDOR_CODE, VENDOR_NAME, PRIORITY, VENDOR_REMARKS) after the dialog.
    /// </summary>
    public class frmPartSourceVendor : Form
    {
        #region "Fields"

        private Tools oTools;
        /// <summary>
        /// Rebuilt by every LoadSources call; row 0 is always the blank entry with SOURCE_ID -1.
        /// </summary>
        private DataSet oDsSources = new DataSet();
        /// <summary>
        /// The table bound to the grid, replaced by each LoadGrid call and null until the first one
        /// succeeds; Renumber, MoveCurrentRow and OK all read and change it.
        /// </summary>
        private DataTable oDtGrid = null;
        /// <summary>
        /// True while LoadSources rebinds the combo box, so the selection changes this causes do
        /// not rebuild the grid.
        /// </summary>
        private bool bLoading = false;
        /// <summary>
        /// Shared error text filled by the loaders and thrown by the event handlers.
        /// </summary>
        private string sErr = string.Empty;
        private string sInSourceName = string.Empty;

        /// <summary>The source to preselect (SOURCE_ID); set by the caller before ShowDialog.</summary>
        public int iSourceCode = -1;
        /// <summary>1 when opened from the part creation screen: the choice can be changed; otherwise it is only shown.</summary>
        public int iFromPartMaster = 0;
        /// <summary>Result: the chosen source's name (the given one, or empty, after a cancel).</summary>
        public string sSourceName = string.Empty;
        /// <summary>Result: the chosen SOURCE_ID (the given one, or -1, after a cancel).</summary>
        public int iSourceID = -1;
        /// <summary>Result: the part's vendors, Tables[0] keyed on VENDOR_CODE (the given DataSet after a cancel).</summary>
        public DataSet oDsVendors = null;

        private Label lblSource;
        private ComboBox cboSource;
        private Label lblVendors;
        private DataGridView dgvVendors;
        private Button btnUp;
        private Button btnDown;
        private Button btnOk;
        private Button btnCancel;

        #endregion

        #region "Properties"

        /// <summary>The name of the preselected source.</summary>
        public string SourceName
        {
            get { return sInSourceName; }
            // A null value is stored as an empty string, so the result sSourceName is never null.
            set { sInSourceName = value == null ? string.Empty : value; }
        }

        #endregion

        #region "Constructor"

        /// <summary>roDsVendor holds the part's present vendors (Tables[0] with VENDOR_CODE, PRIORITY, VENDOR_REMARKS) or no table.</summary>
        public frmPartSourceVendor(ref Tools roTools, ref DataSet roDsVendor)
        {
            // Only references are kept here; nothing is loaded until the form is shown.
            oTools = roTools;
            // OK replaces this field with a new DataSet, so the caller must read the result from
            // oDsVendors; the variable passed to the constructor keeps the old one.
            oDsVendors = roDsVendor;
            InitializeComponent();
        }

        #endregion

        #region "Layout"

        /// <summary>
        /// Every grid column except Remarks is read-only, so checking is done by ToggleRow rather
        /// than by cell editing, and only remarks can be typed.
        /// </summary>
        private void InitializeComponent()
        {
            lblSource = new Label();
            cboSource = new ComboBox();
            lblVendors = new Label();
            dgvVendors = new DataGridView();
            btnUp = new Button();
            btnDown = new Button();
            btnOk = new Button();
            btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)dgvVendors).BeginInit();
            SuspendLayout();

            lblSource.Location = new Point(12, 15);
            lblSource.Size = new Size(60, 20);
            lblSource.Text = "Source:";

            cboSource.Location = new Point(75, 12);
            cboSource.Size = new Size(300, 21);
            cboSource.DropDownStyle = ComboBoxStyle.DropDownList;
            cboSource.Name = "cboSource";
            cboSource.SelectedIndexChanged += new EventHandler(cboSource_SelectedIndexChanged);

            lblVendors.Location = new Point(12, 45);
            lblVendors.Size = new Size(570, 20);
            lblVendors.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblVendors.Text = "Approved vendors of the source; the checked ones are the part's vendors, in priority order:";

            dgvVendors.Location = new Point(12, 68);
            dgvVendors.Size = new Size(480, 250);
            dgvVendors.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvVendors.AllowUserToAddRows = false;
            dgvVendors.AllowUserToDeleteRows = false;
            dgvVendors.AllowUserToResizeRows = false;
            dgvVendors.AutoGenerateColumns = false;
            dgvVendors.MultiSelect = false;
            dgvVendors.RowHeadersVisible = false;
            dgvVendors.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvVendors.Name = "dgvVendors";
            DataGridViewCheckBoxColumn colSelected = new DataGridViewCheckBoxColumn();
            colSelected.Name = "colSelected";
            colSelected.HeaderText = "";
            colSelected.DataPropertyName = "SELECTED";
            colSelected.Width = 30;
            colSelected.ReadOnly = true;
            DataGridViewTextBoxColumn colPriority = new DataGridViewTextBoxColumn();
            colPriority.Name = "colPriority";
            colPriority.HeaderText = "Priority";
            colPriority.DataPropertyName = "PRIORITY";
            colPriority.ReadOnly = true;
            colPriority.Width = 55;
            DataGridViewTextBoxColumn colCode = new DataGridViewTextBoxColumn();
            colCode.Name = "colCode";
            colCode.HeaderText = "Vendor code";
            colCode.DataPropertyName = "VENDOR_CODE";
            colCode.ReadOnly = true;
            colCode.Width = 90;
            DataGridViewTextBoxColumn colName = new DataGridViewTextBoxColumn();
            colName.Name = "colName";
            colName.HeaderText = "Vendor name";
            colName.DataPropertyName = "VENDOR_NAME";
            colName.ReadOnly = true;
            colName.Width = 140;
            DataGridViewTextBoxColumn colRemarks = new DataGridViewTextBoxColumn();
            colRemarks.Name = "colRemarks";
            colRemarks.HeaderText = "Remarks";
            colRemarks.DataPropertyName = "VENDOR_REMARKS";
            colRemarks.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvVendors.Columns.AddRange(new DataGridViewColumn[] { colSelected, colPriority, colCode, colName, colRemarks });
            dgvVendors.CellClick += new DataGridViewCellEventHandler(dgvVendors_CellClick);
            dgvVendors.KeyDown += new KeyEventHandler(dgvVendors_KeyDown);

            btnUp.Location = new Point(502, 68);
            btnUp.Size = new Size(80, 25);
            btnUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnUp.Text = "Move &up";
            btnUp.Name = "btnUp";
            btnUp.Click += new EventHandler(btnUp_Click);

            btnDown.Location = new Point(502, 98);
            btnDown.Size = new Size(80, 25);
            btnDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnDown.Text = "Move &down";
            btnDown.Name = "btnDown";
            btnDown.Click += new EventHandler(btnDown_Click);

            btnOk.Location = new Point(416, 330);
            btnOk.Size = new Size(80, 25);
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.Text = "&OK";
            btnOk.Name = "btnOk";
            btnOk.Click += new EventHandler(btnOk_Click);

            btnCancel.Location = new Point(502, 330);
            btnCancel.Size = new Size(80, 25);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Text = "&Cancel";
            btnCancel.Name = "btnCancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);

            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(594, 367);
            Controls.AddRange(new Control[] { lblSource, cboSource, lblVendors, dgvVendors, btnUp, btnDown, btnOk, btnCancel });
            FormBorderStyle = FormBorderStyle.Sizable;
            MinimumSize = new Size(500, 300);
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Name = "frmPartSourceVendor";
            Text = "Source and Vendors";
            VisibleChanged += new EventHandler(frmPartSourceVendor_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)dgvVendors).EndInit();
            ResumeLayout(false);
        }

        #endregion

        #region "Events"

        // Loaded on every showing: the caller keeps the instance and may change the preselection between shows.
        private void frmPartSourceVendor_VisibleChanged(object sender, EventArgs e)
        {
            // VisibleChanged also fires when the dialog is hidden, and nothing must reload then.
            if (!Visible) return;
            try
            {
                // A cancel hands back what was given.
                sSourceName = iSourceCode > 0 ? sInSourceName : string.Empty;
                iSourceID = iSourceCode > 0 ? iSourceCode : -1;

                // In view-only mode, the source list, moves and checks are locked and OK is
                // hidden, so only Cancel closes the dialog.
                bool bEditable = iFromPartMaster == 1;
                cboSource.Enabled = bEditable;
                dgvVendors.ReadOnly = !bEditable;
                btnUp.Enabled = bEditable;
                btnDown.Enabled = bEditable;
                btnOk.Visible = bEditable;

                // The sources must be loaded first so that the combo box holds the preselection
                // before the grid is built for that source.
                if (LoadSources(ref sErr) != 1)
                    throw new Exception(sErr);
                // The true argument keeps the part's present vendors checked and ahead of the
                // approved ones.
                if (LoadGrid(iSourceCode, true, ref sErr) != 1)
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                try
                {
                    // A failure while logging is swallowed so the message box below still appears.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmPartSourceVendor_Load", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        // A new source brings its approved vendors, all checked, in the order the list gives them.
        private void cboSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedValue is null while the DataSource is being reset; the blank entry gives
                // -1, which LoadGrid turns into an empty grid.
                if (bLoading || cboSource.SelectedValue == null) return;
                // The false argument drops the part's present vendors, so a change of source
                // discards the earlier checks and remarks.
                if (LoadGrid(ToInt(cboSource.SelectedValue), false, ref sErr) != 1)
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cboSource_SelectedIndexChanged", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        // A click on the check box cell makes the vendor one of the part's (or not); priorities follow the grid order.
        private void dgvVendors_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the header row, so header clicks are ignored.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && dgvVendors.Columns[e.ColumnIndex].Name == "colSelected")
                ToggleRow(e.RowIndex);
        }

        private void dgvVendors_KeyDown(object sender, KeyEventArgs e)
        {
            // Space toggles only on a read-only cell, so in the Remarks cell it still types a
            // space; e.Handled stops the grid's own handling of the key.
            if (e.KeyCode == Keys.Space && dgvVendors.CurrentRow != null && dgvVendors.CurrentCell != null && dgvVendors.CurrentCell.ReadOnly)
            {
                ToggleRow(dgvVendors.CurrentRow.Index);
                e.Handled = true;
            }
        }

        private void ToggleRow(int iRowIndex)
        {
            // In view-only mode the checks cannot change, even though clicks and keys still arrive
            // here.
            if (iFromPartMaster != 1) return;
            DataRowView oDrv = dgvVendors.Rows[iRowIndex].DataBoundItem as DataRowView;
            if (oDrv == null) return;
            // The change is made on the bound DataRow because the check box column is read-only;
            // every row gets a bool in LoadGrid, so the cast holds.
            oDrv.Row["SELECTED"] = !(bool)oDrv.Row["SELECTED"];
            Renumber();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveCurrentRow(-1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveCurrentRow(1);
        }

        /// <summary>Hands back the chosen source and the checked vendors with their priority and remarks.</summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                dgvVendors.EndEdit();
                // Together with EndEdit, this pushes a remark still being typed into oDtGrid
                // before the rows are copied.
                if (BindingContext[oDtGrid] != null) BindingContext[oDtGrid].EndCurrentEdit();
                int iSelected = cboSource.SelectedValue == null ? -1 : ToInt(cboSource.SelectedValue);
                // The blank entry (-1) and any value ToInt cannot parse (0) both count as no
                // source.
                if (iSelected <= 0)
                {
                    MessageBox.Show("Please select a source.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Renumbering again here ensures the copied priorities run 1, 2, 3... over the
                // checked rows.
                Renumber();

                DataSet oDsResult = new DataSet();
                // The result keeps only the checked vendors, keyed on VENDOR_CODE, with the name
                // and priority from the grid.
                DataTable oDtVendors = oDsResult.Tables.Add("PART_VENDORS");
                oDtVendors.Columns.Add("VENDOR_CODE", typeof(string));
                oDtVendors.Columns.Add("VENDOR_NAME", typeof(string));
                oDtVendors.Columns.Add("PRIORITY", typeof(int));
                oDtVendors.Columns.Add("VENDOR_REMARKS", typeof(string));
                oDtVendors.PrimaryKey = new DataColumn[] { oDtVendors.Columns["VENDOR_CODE"] };
                foreach (DataRow oRow in oDtGrid.Rows)
                {
                    if (!(bool)oRow["SELECTED"]) continue;
                    // Remarks are trimmed; a remark that is blank after trimming is stored as
                    // DBNull.
                    oDtVendors.Rows.Add(oRow["VENDOR_CODE"], oRow["VENDOR_NAME"], oRow["PRIORITY"],
                        oRow["VENDOR_REMARKS"].ToString().Trim().Length == 0 ? (object)DBNull.Value : oRow["VENDOR_REMARKS"].ToString().Trim());
                }
                // After this, the rows are in the Unchanged state, not Added.
                oDsResult.AcceptChanges();

                iSourceID = iSelected;
                // SelectedItem is a DataRowView of the source table, so the name comes from the
                // row rather than from the displayed text.
                sSourceName = ((DataRowView)cboSource.SelectedItem)["SOURCE_NAME"].ToString();
                oDsVendors = oDsResult;
                // Setting DialogResult closes the modal dialog.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnOk_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Leaves oDsVendors as given and iSourceID and sSourceName as set when the form was
            // shown.
            DialogResult = DialogResult.Cancel;
        }

        #endregion

        #region "Methods"

        /// <summary>Fills the source list from SOURCE_MASTER and preselects iSourceCode.</summary>
        private int LoadSources(ref string rsErr)
        {
            try
            {
                oDsSources = new DataSet();
                // Query returns 1 on success; any other value ends the load with rsErr as set by
                // Query.
                if (oTools.Query("SELECT source_id, source_code, source_name FROM source_master ORDER BY source_name",
                                 ref oDsSources, ref rsErr) != 1)
                    return -1;
                DataTable oDt = oDsSources.Tables[0];
                // A blank first entry lets a part with no source show no selection and lets OK
                // detect that no source was picked.
                DataRow oDrNone = oDt.NewRow();
                oDrNone["SOURCE_ID"] = -1;
                oDrNone["SOURCE_NAME"] = string.Empty;
                oDt.Rows.InsertAt(oDrNone, 0);
                oDt.AcceptChanges();

                // Setting DataSource and SelectedIndex raises SelectedIndexChanged, which would
                // otherwise rebuild the grid without the present vendors.
                bLoading = true;
                cboSource.DataSource = null;
                cboSource.DisplayMember = "SOURCE_NAME";
                cboSource.ValueMember = "SOURCE_ID";
                cboSource.DataSource = oDt;
                cboSource.SelectedIndex = 0;
                // The preselection is made only when the id is in the list; otherwise the blank
                // entry stays selected.
                if (iSourceCode > 0 && oDt.Select("SOURCE_ID = " + iSourceCode).Length > 0)
                    cboSource.SelectedValue = iSourceCode;
                bLoading = false;
                return 1;
            }
            catch (Exception ex)
            {
                // The flag is cleared on failure too, so later source changes still reload the
                // grid.
                bLoading = false;
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Builds the grid for a source: its approved vendors (WMstLogics.CSourceMaster) and, when
        /// bKeepPresent, the part's present vendors (checked, in their priority, with their remarks)
        /// ahead of them. Without bKeepPresent every approved vendor is checked, numbered 1, 2, 3...
        /// </summary>
        private int LoadGrid(int iSourceId, bool bKeepPresent, ref string rsErr)
        {
            WMstLogics.CSourceMaster oClsSource = new WMstLogics.CSourceMaster();
            DataSet oDsApproved = new DataSet();
            try
            {
                oDtGrid = new DataTable("VENDORS");
                oDtGrid.Columns.Add("SELECTED", typeof(bool));
                oDtGrid.Columns.Add("PRIORITY", typeof(int));
                oDtGrid.Columns.Add("VENDOR_CODE", typeof(string));
                oDtGrid.Columns.Add("VENDOR_NAME", typeof(string));
                oDtGrid.Columns.Add("VENDOR_REMARKS", typeof(string));
                // The key on VENDOR_CODE lets Rows.Find drop duplicates, both within one list and
                // between the two lists.
                oDtGrid.PrimaryKey = new DataColumn[] { oDtGrid.Columns["VENDOR_CODE"] };

                if (bKeepPresent && oDsVendors != null && oDsVendors.Tables.Count > 0 && oDsVendors.Tables[0].Columns.Contains("VENDOR_CODE"))
                {
                    DataTable oDtPresent = oDsVendors.Tables[0];
                    DataView oDv = new DataView(oDtPresent);
                    // Sorting on PRIORITY keeps the part's order. For example, present rows B (2)
                    // and A (1) are added as A then B.
                    if (oDtPresent.Columns.Contains("PRIORITY")) oDv.Sort = "PRIORITY";
                    foreach (DataRowView oDrv in oDv)
                    {
                        string sCode = oDrv["VENDOR_CODE"].ToString().Trim();
                        // Codes are trimmed, and blank codes are skipped.
                        if (sCode.Length == 0 || oDtGrid.Rows.Find(sCode) != null) continue;
                        // Priority is left empty here and set by Renumber after the grid is built.
                        oDtGrid.Rows.Add(true, DBNull.Value, sCode,
                            oDtPresent.Columns.Contains("VENDOR_NAME") ? oDrv["VENDOR_NAME"] : DBNull.Value,
                            oDtPresent.Columns.Contains("VENDOR_REMARKS") ? oDrv["VENDOR_REMARKS"] : DBNull.Value);
                    }
                }

                if (iSourceId > 0)
                {
                    // A return of -1 from the vendor list fails the whole load.
                    if (oClsSource.GetApprovedListofVendors(iSourceId, -1, CEnum.Action.edit, ref oDsApproved, ref rsErr) == -1)
                        return -1;
                    if (oDsApproved != null && oDsApproved.Tables.Count > 0 && oDsApproved.Tables[0].Columns.Contains("VENDOR_CODE"))
                    {
                        DataTable oDtApproved = oDsApproved.Tables[0];
                        foreach (DataRow oRow in oDtApproved.Rows)
                        {
                            string sCode = oRow["VENDOR_CODE"].ToString().Trim();
                            // An approved vendor that is already present is skipped, so it keeps
                            // its check and remarks. For example, with present A and B and
                            // approved A, C and D, the grid is A✓, B✓, C, D with priorities 1, 2,
                            // none, none. Without bKeepPresent, it is A✓, C✓, D✓ with priorities
                            // 1, 2, 3.
                            if (sCode.Length == 0 || oDtGrid.Rows.Find(sCode) != null) continue;
                            oDtGrid.Rows.Add(!bKeepPresent, DBNull.Value, sCode,
                                oDtApproved.Columns.Contains("VENDOR_NAME") ? oRow["VENDOR_NAME"] : DBNull.Value, DBNull.Value);
                        }
                    }
                }

                if (FillVendorNames(ref rsErr) != 1)
                    return -1;
                oDtGrid.AcceptChanges();
                // Binding happens only after the table is complete, so a failed load leaves the
                // grid showing its previous table.
                dgvVendors.DataSource = oDtGrid;
                Renumber();
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
                oClsSource = null;
            }
        }

        /// <summary>Looks up the names the vendor lists did not bring in VENDOR_HDR_MST.</summary>
        private int FillVendorNames(ref string rsErr)
        {
            // One query is run for each row without a name; a vendor not found in vendor_hdr_mst
            // keeps an empty name.
            foreach (DataRow oRow in oDtGrid.Rows)
            {
                if (oRow["VENDOR_NAME"].ToString().Trim().Length > 0) continue;
                DataSet oDs = new DataSet();
                if (oTools.Query("SELECT vendor_name FROM vendor_hdr_mst WHERE vendor_code = $1", ref oDs, ref rsErr, oRow["VENDOR_CODE"].ToString()) != 1)
                    return -1;
                if (oDs.Tables[0].Rows.Count > 0)
                    oRow["VENDOR_NAME"] = oDs.Tables[0].Rows[0]["VENDOR_NAME"];
            }
            return 1;
        }

        /// <summary>Numbers the checked vendors 1, 2, 3... in grid order; unchecked ones have no priority.</summary>
        private void Renumber()
        {
            // Guards calls made before any grid has loaded.
            if (oDtGrid == null) return;
            int iPriority = 1;
            // The order used is the table's row order, which MoveCurrentRow changes.
            foreach (DataRow oRow in oDtGrid.Rows)
            {
                if ((bool)oRow["SELECTED"])
                    oRow["PRIORITY"] = iPriority++;
                else
                    oRow["PRIORITY"] = DBNull.Value;
            }
        }

        private void MoveCurrentRow(int iStep)
        {
            try
            {
                if (dgvVendors.CurrentRow == null) return;
                dgvVendors.EndEdit();
                int iIndex = dgvVendors.CurrentRow.Index;
                int iTarget = iIndex + iStep;
                // A move past either end is ignored.
                if (iTarget < 0 || iTarget >= oDtGrid.Rows.Count) return;

                // A DataRow cannot be repositioned, so its values are copied, the row is removed
                // and a new row is inserted at the target. Removing first keeps the VENDOR_CODE
                // key unique. For example, with A✓, B, C✓ and C moved up, the grid becomes A, C, B
                // with priorities 1, 2, none.
                object[] aValues = oDtGrid.Rows[iIndex].ItemArray;
                oDtGrid.Rows.RemoveAt(iIndex);
                DataRow oRow = oDtGrid.NewRow();
                oRow.ItemArray = aValues;
                oDtGrid.Rows.InsertAt(oRow, iTarget);
                Renumber();
                // Keeping the moved row current lets repeated clicks keep moving the same vendor.
                dgvVendors.CurrentCell = dgvVendors.Rows[iTarget].Cells["colCode"];
            }
            catch (Exception ex)
            {
                // Errors are only logged here, so a failed move shows no message.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "MoveCurrentRow", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        /// <summary>
        /// Null and DBNull give 0, a bool gives 1 or 0, and any other value is parsed from its
        /// trimmed text. For example, " 12 " gives 12, and "abc" gives 0 because the failed
        /// TryParse leaves 0.
        /// </summary>
        private static int ToInt(object oValue)
        {
            int iValue = 0;
            if (oValue == null || oValue == DBNull.Value) return 0;
            if (oValue is bool) return (bool)oValue ? 1 : 0;
            int.TryParse(oValue.ToString().Trim(), out iValue);
            return iValue;
        }

        #endregion
    }
}
