/*
 * Shows the offered part columns in a grid with check boxes, lets the user reorder them, check
 * them and apply or save named selections, then writes an .xlsx workbook with NPOI. On load,
 * BuildColumnTable copies PartColumns into oDtColumns, the grid is bound to that table,
 * LoadSelections fills the combo, and the user's default selection is applied. Toggling, moving
 * and applying a selection all work on oDtColumns, whose row order becomes the column order of the
 * file. On OK, GetCheckedRows collects the checked rows in grid order and WriteExcel writes them:
 * only headers when CalledFrom is 3, otherwise headers plus the PartDetails rows. The
 * bLoadingSelection flag stops programmatic combo changes from reapplying a selection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Shared;
using WMsg;

namespace PartMasterUI
{
    /// <summary>
    /// Lets the user choose and order the part columns, then writes them to an Excel file: the search
    /// results (CalledFrom 0) or an empty part import template (CalledFrom 3). Named column sets are
    /// kept in CHOOSE_COLUMN_HDR/DTL through frmSaveSelection.
    /// </summary>
    public class frmPartTemplateColumnChooser : Form
    {
        #region "Fields"

        /// <summary>
        /// Session tools used for queries, error logging and the application name in message boxes;
        /// the same reference is passed on to frmSaveSelection.
        /// </summary>
        private Tools oTools;
        private DataSet oDsPartDetails = null;
        private DataSet oDsPartColumns = null;
        private int iCalledFrom = 0;
        /// <summary>
        /// The grid's data source, keyed on PART_FIELD_NAME. Its row order is the order of the
        /// columns in the file, and ApplySelection replaces it with a new table.
        /// </summary>
        private DataTable oDtColumns = null;
        /// <summary>
        /// Saved selections for this screen, with a "(none)" row of SELECTION_ID -1 inserted at
        /// index 0.
        /// </summary>
        private DataTable oDtSelections = null;
        /// <summary>
        /// True while the combo is rebound or set from code, so cboSelection_SelectedIndexChanged
        /// does not apply a selection at those times.
        /// </summary>
        private bool bLoadingSelection = false;
        /// <summary>
        /// Error text shared by the helpers that return 1 on success and -1 on failure; callers
        /// turn -1 into an exception carrying this text.
        /// </summary>
        private string sErr = string.Empty;

        private Label lblInfo;
        private DataGridView dgvColumns;
        private Button btnUp;
        private Button btnDown;
        private Button btnSelectAll;
        private Button btnClearAll;
        private Label lblSelection;
        private ComboBox cboSelection;
        private Button btnSaveSelection;
        private Button btnOk;
        private Button btnCancel;
        private SaveFileDialog sfdExcel;

        #endregion

        #region "Properties"

        /// <summary>The rows to export (Tables[0]); used when CalledFrom is 0.</summary>
        public DataSet PartDetails
        {
            get { return oDsPartDetails; }
            set { oDsPartDetails = value; }
        }

        /// <summary>The columns offered: every table with PART_FIELD_NAME, PART_COLUMN_NAME, CHECKED, IS_MANDATORY.</summary>
        public DataSet PartColumns
        {
            get { return oDsPartColumns; }
            set { oDsPartColumns = value; }
        }

        /// <summary>0: export the part search results; 3: generate the part import template.</summary>
        public int CalledFrom
        {
            get { return iCalledFrom; }
            set { iCalledFrom = value; }
        }

        #endregion

        #region "Constructor"

        /// <summary>Builds the dialog on the session's Tools.</summary>
        public frmPartTemplateColumnChooser(ref Tools roTools)
        {
            oTools = roTools;
            InitializeComponent();
        }

        #endregion

        #region "Layout"

        /// <summary>
        /// AutoGenerateColumns is off, so only CHECKED and DISPLAY_NAME are shown out of the five
        /// columns of oDtColumns. The check box column is read-only, so clicks reach ToggleRow
        /// instead of an edit. OK has no DialogResult, so the form closes only after a successful
        /// write.
        /// </summary>
        private void InitializeComponent()
        {
            lblInfo = new Label();
            dgvColumns = new DataGridView();
            btnUp = new Button();
            btnDown = new Button();
            btnSelectAll = new Button();
            btnClearAll = new Button();
            lblSelection = new Label();
            cboSelection = new ComboBox();
            btnSaveSelection = new Button();
            btnOk = new Button();
            btnCancel = new Button();
            sfdExcel = new SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)dgvColumns).BeginInit();
            SuspendLayout();

            lblInfo.Location = new Point(12, 9);
            lblInfo.Size = new Size(420, 30);
            lblInfo.Text = "Check the columns to write and put them in order. Mandatory columns (*) are always written.";

            dgvColumns.Location = new Point(12, 42);
            dgvColumns.Size = new Size(330, 330);
            dgvColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvColumns.AllowUserToAddRows = false;
            dgvColumns.AllowUserToDeleteRows = false;
            dgvColumns.AllowUserToResizeRows = false;
            dgvColumns.AutoGenerateColumns = false;
            dgvColumns.MultiSelect = false;
            dgvColumns.RowHeadersVisible = false;
            dgvColumns.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvColumns.Name = "dgvColumns";
            DataGridViewCheckBoxColumn colChecked = new DataGridViewCheckBoxColumn();
            colChecked.Name = "colChecked";
            colChecked.HeaderText = "";
            colChecked.DataPropertyName = "CHECKED";
            colChecked.Width = 30;
            colChecked.ReadOnly = true;
            DataGridViewTextBoxColumn colCaption = new DataGridViewTextBoxColumn();
            colCaption.Name = "colCaption";
            colCaption.HeaderText = "Column";
            colCaption.DataPropertyName = "DISPLAY_NAME";
            colCaption.ReadOnly = true;
            colCaption.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvColumns.Columns.AddRange(new DataGridViewColumn[] { colChecked, colCaption });
            dgvColumns.CellClick += new DataGridViewCellEventHandler(dgvColumns_CellClick);
            dgvColumns.KeyDown += new KeyEventHandler(dgvColumns_KeyDown);
            dgvColumns.CellFormatting += new DataGridViewCellFormattingEventHandler(dgvColumns_CellFormatting);

            btnUp.Location = new Point(352, 42);
            btnUp.Size = new Size(80, 25);
            btnUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnUp.Text = "Move &up";
            btnUp.Name = "btnUp";
            btnUp.Click += new EventHandler(btnUp_Click);

            btnDown.Location = new Point(352, 72);
            btnDown.Size = new Size(80, 25);
            btnDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnDown.Text = "Move &down";
            btnDown.Name = "btnDown";
            btnDown.Click += new EventHandler(btnDown_Click);

            btnSelectAll.Location = new Point(352, 112);
            btnSelectAll.Size = new Size(80, 25);
            btnSelectAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSelectAll.Text = "Select &all";
            btnSelectAll.Name = "btnSelectAll";
            btnSelectAll.Click += new EventHandler(btnSelectAll_Click);

            btnClearAll.Location = new Point(352, 142);
            btnClearAll.Size = new Size(80, 25);
            btnClearAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnClearAll.Text = "C&lear";
            btnClearAll.Name = "btnClearAll";
            btnClearAll.Click += new EventHandler(btnClearAll_Click);

            lblSelection.Location = new Point(12, 384);
            lblSelection.Size = new Size(95, 20);
            lblSelection.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblSelection.Text = "Saved selection:";

            cboSelection.Location = new Point(110, 381);
            cboSelection.Size = new Size(232, 21);
            cboSelection.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            cboSelection.DropDownStyle = ComboBoxStyle.DropDownList;
            cboSelection.Name = "cboSelection";
            cboSelection.SelectedIndexChanged += new EventHandler(cboSelection_SelectedIndexChanged);

            btnSaveSelection.Location = new Point(352, 379);
            btnSaveSelection.Size = new Size(80, 25);
            btnSaveSelection.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSaveSelection.Text = "&Save...";
            btnSaveSelection.Name = "btnSaveSelection";
            btnSaveSelection.Click += new EventHandler(btnSaveSelection_Click);

            btnOk.Location = new Point(266, 418);
            btnOk.Size = new Size(80, 25);
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.Text = "&OK";
            btnOk.Name = "btnOk";
            btnOk.Click += new EventHandler(btnOk_Click);

            btnCancel.Location = new Point(352, 418);
            btnCancel.Size = new Size(80, 25);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Text = "&Cancel";
            btnCancel.Name = "btnCancel";
            btnCancel.DialogResult = DialogResult.Cancel;

            sfdExcel.Filter = "Excel Workbook (*.xlsx)|*.xlsx";
            sfdExcel.DefaultExt = "xlsx";
            sfdExcel.AddExtension = true;
            sfdExcel.OverwritePrompt = true;

            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(444, 455);
            Controls.AddRange(new Control[] { lblInfo, dgvColumns, btnUp, btnDown, btnSelectAll, btnClearAll,
                lblSelection, cboSelection, btnSaveSelection, btnOk, btnCancel });
            FormBorderStyle = FormBorderStyle.Sizable;
            MinimumSize = new Size(400, 360);
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "frmPartTemplateColumnChooser";
            Text = "Choose Columns";
            Load += new EventHandler(frmPartTemplateColumnChooser_Load);
            ((System.ComponentModel.ISupportInitialize)dgvColumns).EndInit();
            ResumeLayout(false);
        }

        #endregion

        #region "Events"

        private void frmPartTemplateColumnChooser_Load(object sender, EventArgs e)
        {
            try
            {
                // Title and button text depend on CalledFrom, so the property has to be set before
                // the form is shown.
                Text = iCalledFrom == 3 ? "Generate Import Template - Choose Columns" : "Export to Excel - Choose Columns";
                btnOk.Text = iCalledFrom == 3 ? "&Generate..." : "&Export...";
                // The table must exist before binding. LoadSelections leaves the combo on "(none)"
                // with the guard on, so nothing is applied until the default is set below.
                BuildColumnTable();
                dgvColumns.DataSource = oDtColumns;
                if (LoadSelections(ref sErr) != 1)
                    throw new Exception(sErr);
                // The user's default selection of this screen is applied at once.
                DataRow[] oDrDefault = oDtSelections.Select("IS_DEFAULT = 1");
                // Setting SelectedValue here runs cboSelection_SelectedIndexChanged with the guard
                // off, so ApplySelection reorders and checks the grid. If several rows are marked
                // default, the first in name order wins.
                if (oDrDefault.Length > 0)
                    cboSelection.SelectedValue = oDrDefault[0]["SELECTION_ID"];
            }
            catch (Exception ex)
            {
                try
                {
                    // Logging is wrapped in its own try so that a logging failure still lets the
                    // message box show.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmPartTemplateColumnChooser_Load", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        // A click on the check box cell checks or unchecks the column (the cell itself is read-only,
        // so the value goes straight to the row); mandatory columns stay checked.
        private void dgvColumns_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the header row; only clicks on the check box column toggle.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && dgvColumns.Columns[e.ColumnIndex].Name == "colChecked")
                ToggleRow(e.RowIndex);
        }

        private void dgvColumns_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space && dgvColumns.CurrentRow != null)
            {
                ToggleRow(dgvColumns.CurrentRow.Index);
                // Marking the key handled stops the grid's own Space handling after the row has
                // been toggled.
                e.Handled = true;
            }
        }

        private void ToggleRow(int iRowIndex)
        {
            // Flips CHECKED in the bound row itself. Mandatory rows are left alone.
            // BuildColumnTable, ApplySelection and MoveCurrentRow always store a bool in CHECKED,
            // so the cast holds.
            DataRowView oDrv = dgvColumns.Rows[iRowIndex].DataBoundItem as DataRowView;
            if (oDrv == null || ToInt(oDrv["IS_MANDATORY"]) == 1) return;
            oDrv.Row["CHECKED"] = !(bool)oDrv.Row["CHECKED"];
        }

        // Mandatory rows are greyed.
        private void dgvColumns_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Applies to every cell of a mandatory row, caption and check box alike.
            if (e.RowIndex >= 0 && IsMandatoryRow(e.RowIndex)) e.CellStyle.ForeColor = SystemColors.GrayText;
        }

        private bool IsMandatoryRow(int iRowIndex)
        {
            DataRowView oDrv = dgvColumns.Rows[iRowIndex].DataBoundItem as DataRowView;
            return oDrv != null && ToInt(oDrv["IS_MANDATORY"]) == 1;
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveCurrentRow(-1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveCurrentRow(1);
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            SetAllChecked(true);
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            // SetAllChecked(false) still leaves mandatory columns checked.
            SetAllChecked(false);
        }

        private void cboSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            int iSelectionId = -1;
            try
            {
                // SelectedValue can be null while the combo is being rebound.
                if (bLoadingSelection || cboSelection.SelectedValue == null) return;
                int.TryParse(cboSelection.SelectedValue.ToString(), out iSelectionId);
                // Choosing "(none)" (id -1), or an id that does not parse (left at 0), leaves the
                // grid as it is rather than clearing it.
                if (iSelectionId <= 0) return;
                if (ApplySelection(iSelectionId, ref sErr) != 1)
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cboSelection_SelectedIndexChanged", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>Opens frmSaveSelection with the checked columns, then reloads the saved selections.</summary>
        private void btnSaveSelection_Click(object sender, EventArgs e)
        {
            DataSet oDsSelected = new DataSet();
            frmSaveSelection oFrmSave = null;
            try
            {
                // Commits any pending cell edit. GetCheckedRows reads oDtColumns in its present
                // order, so the selection is saved in grid order.
                dgvColumns.EndEdit();
                DataTable oDtSelected = oDsSelected.Tables.Add("SELECTED_COLUMNS");
                oDtSelected.Columns.Add("PART_FIELD_NAME", typeof(string));
                oDtSelected.Columns.Add("PART_COLUMN_NAME", typeof(string));
                foreach (DataRow oRow in GetCheckedRows())
                    oDtSelected.Rows.Add(oRow["PART_FIELD_NAME"], oRow["PART_COLUMN_NAME"]);
                if (oDtSelected.Rows.Count == 0)
                {
                    MessageBox.Show("Please check at least one column.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                oFrmSave = new frmSaveSelection(ref oTools);
                oFrmSave.SelectedColumns = oDsSelected;
                oFrmSave.CalledFrom = iCalledFrom;
                // The current selection id goes across as text, or empty when nothing is selected,
                // presumably so the save form can preselect it.
                oFrmSave.SelectedValue = cboSelection.SelectedValue == null ? string.Empty : cboSelection.SelectedValue.ToString();
                oFrmSave.StartPosition = FormStartPosition.CenterParent;
                oFrmSave.ShowDialog(this);

                // The list is reloaded after saves or deletes there; the last saved selection is
                // shown without applying it again (it holds the columns already checked here).
                if (LoadSelections(ref sErr) != 1)
                    throw new Exception(sErr);
                // Example: frmSaveSelection ends with SelectedValue "7". If row 7 is in the
                // reloaded list the combo shows it; if it was deleted there, ToInt gives 7,
                // nothing matches, and the combo falls back to "(none)". The guard keeps either
                // change from reapplying the selection.
                bLoadingSelection = true;
                if (oDtSelections.Select("SELECTION_ID = " + ToInt(oFrmSave.SelectedValue)).Length > 0)
                    cboSelection.SelectedValue = ToInt(oFrmSave.SelectedValue);
                else
                    cboSelection.SelectedIndex = 0;
                bLoadingSelection = false;
            }
            catch (Exception ex)
            {
                // The flag may have been set before the exception, so it is cleared here as well.
                bLoadingSelection = false;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnSaveSelection_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here.
                if (oFrmSave != null) oFrmSave.Dispose();
            }
        }

        /// <summary>Asks for the file and writes the checked columns (and for CalledFrom 0 the rows) to it.</summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            List<DataRow> oChecked = null;
            try
            {
                dgvColumns.EndEdit();
                // Rows come back in grid order and include mandatory columns.
                oChecked = GetCheckedRows();
                if (oChecked.Count == 0)
                {
                    MessageBox.Show("Please check at least one column.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Only the export needs PartDetails; the template writes headers alone.
                if (iCalledFrom != 3 && (oDsPartDetails == null || oDsPartDetails.Tables.Count == 0))
                {
                    MessageBox.Show("There are no search results to export.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                sfdExcel.FileName = iCalledFrom == 3 ? "PartImportTemplate.xlsx" : "PartSearchResults.xlsx";
                // Cancelling the file dialog, or leaving a blank name, returns and keeps the
                // chooser open.
                if (sfdExcel.ShowDialog(this) != DialogResult.OK || sfdExcel.FileName.Trim().Length == 0)
                    return;

                Cursor.Current = Cursors.WaitCursor;
                // A failure throws, and the catch below restores the cursor.
                if (WriteExcel(sfdExcel.FileName, oChecked, ref sErr) != 1)
                    throw new Exception(sErr);
                Cursor.Current = Cursors.Default;

                MessageBox.Show(iCalledFrom == 3 ? "The import template is saved to " + sfdExcel.FileName + "." : MsgManager.GetMessage("M_4511"),
                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Setting DialogResult to OK tells the caller the file was written.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnOk_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Copies the offered columns (every table of PartColumns that has PART_FIELD_NAME and
        /// PART_COLUMN_NAME, in order, each field once) into the table the grid shows.
        /// </summary>
        private void BuildColumnTable()
        {
            oDtColumns = new DataTable("COLUMNS");
            oDtColumns.Columns.Add("PART_FIELD_NAME", typeof(string));
            oDtColumns.Columns.Add("PART_COLUMN_NAME", typeof(string));
            oDtColumns.Columns.Add("DISPLAY_NAME", typeof(string));
            oDtColumns.Columns.Add("CHECKED", typeof(bool));
            oDtColumns.Columns.Add("IS_MANDATORY", typeof(int));
            // The key lets Rows.Find skip fields that appear more than once and lets
            // ApplySelection look rows up by field name.
            oDtColumns.PrimaryKey = new DataColumn[] { oDtColumns.Columns["PART_FIELD_NAME"] };
            if (oDsPartColumns == null) return;

            foreach (DataTable oDt in oDsPartColumns.Tables)
            {
                if (!oDt.Columns.Contains("PART_FIELD_NAME") || !oDt.Columns.Contains("PART_COLUMN_NAME")) continue;
                foreach (DataRow oRow in oDt.Rows)
                {
                    // Values of a deleted row cannot be read, so such rows are skipped.
                    if (oRow.RowState == DataRowState.Deleted) continue;
                    string sField = oRow["PART_FIELD_NAME"].ToString().Trim();
                    // Empty field names are skipped. For a repeated field, the first table and row
                    // that supply it win.
                    if (sField.Length == 0 || oDtColumns.Rows.Find(sField) != null) continue;
                    string sCaption = oRow["PART_COLUMN_NAME"].ToString().Trim();
                    if (sCaption.Length == 0) sCaption = sField;
                    // Example: IS_MANDATORY "1", CHECKED 0 and caption "Part No" give display
                    // "Part No *", CHECKED true and mandatory 1. A missing IS_MANDATORY or CHECKED
                    // column counts as 0, and any mandatory value other than 1 (such as 2) becomes
                    // 0.
                    int iMandatory = oDt.Columns.Contains("IS_MANDATORY") ? ToInt(oRow["IS_MANDATORY"]) : 0;
                    int iChecked = oDt.Columns.Contains("CHECKED") ? ToInt(oRow["CHECKED"]) : 0;
                    iMandatory = iMandatory == 1 ? 1 : 0;
                    oDtColumns.Rows.Add(sField, sCaption, iMandatory == 1 ? sCaption + " *" : sCaption,
                        iMandatory == 1 || iChecked == 1, iMandatory);
                }
            }
            // Marks the built rows Unchanged.
            oDtColumns.AcceptChanges();
        }

        /// <summary>Fills the saved-selection list: CHOOSE_COLUMN_HDR rows of scope 1 for this screen.</summary>
        private int LoadSelections(ref string rsErr)
        {
            DataSet oDs = new DataSet();
            try
            {
                // The same rows frmSaveSelection lists (scope 1, OPERATION_TYPE = CalledFrom, IS_DEFAULT other than 2).
                if (oTools.Query("SELECT selection_id, selection_name, is_default FROM choose_column_hdr " +
                                 "WHERE scope = 1 AND operation_type = $1 AND COALESCE(is_default, 0) <> 2 ORDER BY selection_name",
                                 ref oDs, ref rsErr, iCalledFrom) != 1)
                    return -1;
                // The first table of the query result becomes the combo source.
                oDtSelections = oDs.Tables[0];
                // The "(none)" row at index 0 gives the combo a neutral first entry; its id of -1
                // is ignored by cboSelection_SelectedIndexChanged.
                DataRow oDrNone = oDtSelections.NewRow();
                oDrNone["SELECTION_ID"] = -1;
                oDrNone["SELECTION_NAME"] = "(none)";
                oDrNone["IS_DEFAULT"] = 0;
                oDtSelections.Rows.InsertAt(oDrNone, 0);
                oDtSelections.AcceptChanges();

                // Rebinding raises SelectedIndexChanged, so the guard is on. The source is cleared
                // first so the display and value members are set before the new table is bound.
                bLoadingSelection = true;
                cboSelection.DataSource = null;
                cboSelection.DisplayMember = "SELECTION_NAME";
                cboSelection.ValueMember = "SELECTION_ID";
                cboSelection.DataSource = oDtSelections;
                cboSelection.SelectedIndex = 0;
                bLoadingSelection = false;
                return 1;
            }
            catch (Exception ex)
            {
                // Clears the guard in case the exception came after it was set.
                bLoadingSelection = false;
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Checks the columns of a saved selection (CHOOSE_COLUMN_DTL.COLUMN_NAME = PART_FIELD_NAME) and
        /// unchecks the rest; mandatory columns stay checked. The checked ones move to the top in the saved order.
        /// </summary>
        private int ApplySelection(int iSelectionId, ref string rsErr)
        {
            DataSet oDs = new DataSet();
            try
            {
                // ctid is PostgreSQL's physical row location, so the detail rows come back in
                // storage order, which is taken as the saved order.
                if (oTools.Query("SELECT column_name FROM choose_column_dtl WHERE selection_id = $1 ORDER BY ctid",
                                 ref oDs, ref rsErr, iSelectionId) != 1)
                    return -1;

                // Clone copies the schema, including the primary key, but no rows.
                DataTable oDtNew = oDtColumns.Clone();
                List<string> oSaved = new List<string>();
                foreach (DataRow oRow in oDs.Tables[0].Rows)
                    oSaved.Add(oRow["COLUMN_NAME"].ToString().Trim());
                // Saved columns first (in saved order), then the rest in their present order.
                foreach (string sField in oSaved)
                {
                    // Saved names that are not among the offered columns, or that repeat, are
                    // skipped. Example: saved [B, A] and grid [A, B, C (mandatory), D] give [B
                    // checked, A checked, C checked, D unchecked].
                    DataRow oRow = oDtColumns.Rows.Find(sField);
                    if (oRow != null && oDtNew.Rows.Find(sField) == null)
                        oDtNew.Rows.Add(oRow["PART_FIELD_NAME"], oRow["PART_COLUMN_NAME"], oRow["DISPLAY_NAME"], true, oRow["IS_MANDATORY"]);
                }
                // The remaining rows keep their present order and are checked only if mandatory,
                // so any earlier manual checks are dropped.
                foreach (DataRow oRow in oDtColumns.Rows)
                {
                    if (oDtNew.Rows.Find(oRow["PART_FIELD_NAME"]) != null) continue;
                    oDtNew.Rows.Add(oRow["PART_FIELD_NAME"], oRow["PART_COLUMN_NAME"], oRow["DISPLAY_NAME"],
                        ToInt(oRow["IS_MANDATORY"]) == 1, oRow["IS_MANDATORY"]);
                }
                oDtNew.AcceptChanges();
                // The new table replaces the old one and is rebound, so the grid's current row
                // goes back to the top.
                oDtColumns = oDtNew;
                dgvColumns.DataSource = oDtColumns;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>Moves the current row one place up (-1) or down (1) and keeps it current.</summary>
        private void MoveCurrentRow(int iStep)
        {
            try
            {
                if (dgvColumns.CurrentRow == null) return;
                dgvColumns.EndEdit();
                // The grid row index is used directly as the index into oDtColumns.
                int iIndex = dgvColumns.CurrentRow.Index;
                int iTarget = iIndex + iStep;
                // Moving the top row up or the bottom row down does nothing.
                if (iTarget < 0 || iTarget >= oDtColumns.Rows.Count) return;

                // DataRowCollection has no move, so the values are copied, the row is removed and
                // a new row is inserted. Example: index 2 with step -1 is removed and reinserted
                // at 1.
                object[] aValues = oDtColumns.Rows[iIndex].ItemArray;
                oDtColumns.Rows.RemoveAt(iIndex);
                DataRow oRow = oDtColumns.NewRow();
                oRow.ItemArray = aValues;
                oDtColumns.Rows.InsertAt(oRow, iTarget);
                oDtColumns.AcceptChanges();
                // Keeping the moved row current lets repeated clicks keep moving the same column.
                dgvColumns.CurrentCell = dgvColumns.Rows[iTarget].Cells["colCaption"];
            }
            catch (Exception ex)
            {
                try
                {
                    // Failures are only logged; the user sees no message.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "MoveCurrentRow", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void SetAllChecked(bool bChecked)
        {
            dgvColumns.EndEdit();
            foreach (DataRow oRow in oDtColumns.Rows)
                oRow["CHECKED"] = ToInt(oRow["IS_MANDATORY"]) == 1 || bChecked;
            oDtColumns.AcceptChanges();
            // Repaints so the check boxes show the new values at once.
            dgvColumns.Refresh();
        }

        private List<DataRow> GetCheckedRows()
        {
            List<DataRow> oChecked = new List<DataRow>();
            if (oDtColumns == null) return oChecked;
            foreach (DataRow oRow in oDtColumns.Rows)
                if ((bool)oRow["CHECKED"] || ToInt(oRow["IS_MANDATORY"]) == 1)
                    oChecked.Add(oRow);
            return oChecked;
        }

        /// <summary>
        /// Writes one sheet: the captions of the checked columns as the header row, then for CalledFrom 0
        /// every row of PartDetails.Tables[0] (its default view, so its sort and filter hold).
        /// A template's mandatory headers are red. Returns 1, or -1 with the error in rsErr.
        /// </summary>
        private int WriteExcel(string sFileName, List<DataRow> oColumns, ref string rsErr)
        {
            XSSFWorkbook oBook = new XSSFWorkbook();
            try
            {
                ISheet oSheet = oBook.CreateSheet(iCalledFrom == 3 ? "Sheet1" : "Parts");
                IRow oHeader = oSheet.CreateRow(0);
                for (int iCol = 0; iCol < oColumns.Count; iCol++)
                {
                    bool bRed = iCalledFrom == 3 && ToInt(oColumns[iCol]["IS_MANDATORY"]) == 1;
                    ICell oCell = oHeader.CreateCell(iCol);
                    oCell.SetCellValue(oColumns[iCol]["PART_COLUMN_NAME"].ToString());
                    // HeaderStyle makes a new font and style for each header cell.
                    oCell.CellStyle = HeaderStyle(oBook, bRed);
                    // Width is the caption length plus 4, clamped to 12..50 characters; NPOI
                    // counts widths in 1/256 of a character. Example: "Description" (11) gives 15
                    // × 256 = 3840, and "ID" (2) gives 6, raised to 12, so 3072.
                    oSheet.SetColumnWidth(iCol, Math.Max(12, Math.Min(50, oCell.StringCellValue.Length + 4)) * 256);
                }

                if (iCalledFrom != 3)
                {
                    // One date style is shared by every date cell in the sheet.
                    ICellStyle oDateStyle = oBook.CreateCellStyle();
                    oDateStyle.DataFormat = oBook.CreateDataFormat().GetFormat("yyyy-mm-dd hh:mm");
                    DataTable oDtData = oDsPartDetails.Tables[0];
                    // Data starts on row 1, under the header row 0.
                    int iRow = 1;
                    foreach (DataRowView oDrv in oDtData.DefaultView)
                    {
                        IRow oRow = oSheet.CreateRow(iRow);
                        for (int iCol = 0; iCol < oColumns.Count; iCol++)
                        {
                            string sField = oColumns[iCol]["PART_FIELD_NAME"].ToString();
                            // A field missing from the data leaves its cell empty, but its header
                            // is still written.
                            if (!oDtData.Columns.Contains(sField)) continue;
                            SetCellValue(oRow, iCol, oDrv[sField], oDateStyle);
                        }
                        iRow++;
                    }
                }
                // Freezes the header row so it stays visible while scrolling.
                oSheet.CreateFreezePane(0, 1);
                // FileMode.Create overwrites an existing file; the save dialog has already asked
                // about overwriting.
                using (FileStream oStream = new FileStream(sFileName, FileMode.Create, FileAccess.Write))
                    oBook.Write(oStream);
                return 1;
            }
            catch (IOException ex)
            {
                // IOException is caught on its own so the message can hint at a file held open
                // elsewhere.
                rsErr = "The file cannot be written (is it open in Excel?): " + ex.Message;
                return -1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
                // The workbook is closed whether or not the write succeeded.
                oBook.Close();
            }
        }

        // Bold on light grey; a template's mandatory headers in red.
        private static ICellStyle HeaderStyle(XSSFWorkbook oBook, bool bRed)
        {
            IFont oFont = oBook.CreateFont();
            oFont.IsBold = true;
            if (bRed) oFont.Color = IndexedColors.Red.Index;
            ICellStyle oStyle = oBook.CreateCellStyle();
            oStyle.SetFont(oFont);
            oStyle.FillForegroundColor = IndexedColors.Grey25Percent.Index;
            oStyle.FillPattern = FillPattern.SolidForeground;
            return oStyle;
        }

        private static void SetCellValue(IRow oRow, int iCol, object oValue, ICellStyle oDateStyle)
        {
            // Null, DBNull and byte[] values leave no cell at all.
            if (oValue == null || oValue == DBNull.Value || oValue is byte[]) return;
            ICell oCell = oRow.CreateCell(iCol);
            if (oValue is DateTime)
            {
                oCell.SetCellValue((DateTime)oValue);
                oCell.CellStyle = oDateStyle;
            }
            else if (oValue is bool) oCell.SetCellValue((bool)oValue);
            else if (oValue is int || oValue is long || oValue is short || oValue is decimal || oValue is double || oValue is float)
                oCell.SetCellValue(Convert.ToDouble(oValue));
            else oCell.SetCellValue(oValue.ToString());
        }

        private static int ToInt(object oValue)
        {
            int iValue = 0;
            // Example: "1 " gives 1, true gives 1, while "abc" or "1.5" fail to parse and give 0.
            if (oValue == null || oValue == DBNull.Value) return 0;
            if (oValue is bool) return (bool)oValue ? 1 : 0;
            int.TryParse(oValue.ToString().Trim(), out iValue);
            return iValue;
        }

        #endregion
    }
}
