/*
 * Lists every plant with the part's current plants checked and greyed out, and lets the user check
 * further plants. Extend writes those plants in one transaction and offers, or requires, editing
 * their values in frmPlantAttributes. A second transaction then deletes again any new plant whose
 * mandatory attributes are still empty, and the list is reloaded. oDtPlants is the grid's data
 * source and is shared by all handlers: LoadPlants rebuilds it, the toggle handlers flip its
 * SELECTED column, and the buttons read it. MandatoryEntered is read when the form loads and on
 * Extend, so it must be set before the form is shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Shared;
using WMsg;

namespace PartMaster
{
    /// <summary>
    /// Extends a part to further plants: a PLANT_OBJECTS row (OPERATION_TYPE Extended) and an
    /// OBJECT_ATTRIBUTE_VALUES row per new plant, the values copied from the session's plant, then
    /// edited per plant in frmPlantAttributes. A new plant left without its mandatory attributes is taken back.
    /// </summary>
    public class frmExtendPartToPlants : Form
    {
        #region "Fields"

        /// <summary>
        /// This object type is written and matched for the part in every PLANT_OBJECTS and
        /// OBJECT_ATTRIBUTE_VALUES statement here.
        /// </summary>
        private const int PART_OBJECT_TYPE = 2;

        private Tools oTools;
        private int iPartId = -1;
        /// <summary>
        /// OBJECT_REV_NO in every attribute-value statement, so rows are copied, checked and
        /// deleted for this revision only.
        /// </summary>
        private int iIntRevNo = -1;
        /// <summary>
        /// Defaults to true. False changes the note shown on load and makes editing the new plants'
        /// values compulsory after Extend.
        /// </summary>
        private bool bMandatoryEntered = true;
        /// <summary>
        /// Rebuilt by each LoadPlants and bound to the grid. The handlers read checks and plant
        /// codes from it, not from the grid cells.
        /// </summary>
        private DataTable oDtPlants = null;
        /// <summary>
        /// Error buffer shared by the handlers' calls. Each failing call writes its message here
        /// before it is thrown.
        /// </summary>
        private string sErr = string.Empty;

        private Label lblPart;
        private Label lblNote;
        private DataGridView dgvPlants;
        private Button btnExtend;
        private Button btnAttributes;
        private Button btnClose;

        #endregion

        #region "Properties"

        /// <summary>False when the part's mandatory plant attributes are not entered in the session's plant.</summary>
        public bool MandatoryEntered
        {
            get { return bMandatoryEntered; }
            set { bMandatoryEntered = value; }
        }

        #endregion

        #region "Constructor"

        /// <summary>The part (PART_ID) and its internal revision (OBJECT_REV_NO of the attribute values).</summary>
        public frmExtendPartToPlants(ref Tools roTools, int PartId, int IntRevNo)
        {
            oTools = roTools;
            iPartId = PartId;
            iIntRevNo = IntRevNo;
            // Only the controls are built here. The part label and the plant list are filled in on
            // Load.
            InitializeComponent();
        }

        #endregion

        #region "Layout"

        /// <summary>
        /// The grid uses its own columns, each bound by DataPropertyName to a column of oDtPlants.
        /// All columns are read-only, so a check changes only through ToggleRow, which refuses rows
        /// that already exist. Close carries DialogResult Cancel and is also the CancelButton, so
        /// the Close button and Esc both end the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            lblPart = new Label();
            lblNote = new Label();
            dgvPlants = new DataGridView();
            btnExtend = new Button();
            btnAttributes = new Button();
            btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)dgvPlants).BeginInit();
            SuspendLayout();

            lblPart.Location = new Point(12, 9);
            lblPart.Size = new Size(460, 20);
            lblPart.Font = new Font(Font, FontStyle.Bold);
            lblPart.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            lblNote.Location = new Point(12, 30);
            lblNote.Size = new Size(460, 32);
            lblNote.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblNote.Text = "Check the plants to extend the part to. The plants the part is in already are shown checked.";

            dgvPlants.Location = new Point(12, 66);
            dgvPlants.Size = new Size(460, 240);
            dgvPlants.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvPlants.AllowUserToAddRows = false;
            dgvPlants.AllowUserToDeleteRows = false;
            dgvPlants.AllowUserToResizeRows = false;
            dgvPlants.AutoGenerateColumns = false;
            dgvPlants.MultiSelect = false;
            dgvPlants.RowHeadersVisible = false;
            dgvPlants.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvPlants.Name = "dgvPlants";
            DataGridViewCheckBoxColumn colSelected = new DataGridViewCheckBoxColumn();
            colSelected.Name = "colSelected";
            colSelected.HeaderText = "";
            colSelected.DataPropertyName = "SELECTED";
            colSelected.Width = 30;
            colSelected.ReadOnly = true;
            DataGridViewTextBoxColumn colCode = new DataGridViewTextBoxColumn();
            colCode.Name = "colCode";
            colCode.HeaderText = "Plant";
            colCode.DataPropertyName = "PLANT_CODE";
            colCode.ReadOnly = true;
            colCode.Width = 80;
            DataGridViewTextBoxColumn colDesc = new DataGridViewTextBoxColumn();
            colDesc.Name = "colDesc";
            colDesc.HeaderText = "Description";
            colDesc.DataPropertyName = "PLANT_DESC";
            colDesc.ReadOnly = true;
            colDesc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            DataGridViewTextBoxColumn colStatus = new DataGridViewTextBoxColumn();
            colStatus.Name = "colStatus";
            colStatus.HeaderText = "Status";
            colStatus.DataPropertyName = "STATUS";
            colStatus.ReadOnly = true;
            colStatus.Width = 90;
            dgvPlants.Columns.AddRange(new DataGridViewColumn[] { colSelected, colCode, colDesc, colStatus });
            dgvPlants.CellClick += new DataGridViewCellEventHandler(dgvPlants_CellClick);
            dgvPlants.KeyDown += new KeyEventHandler(dgvPlants_KeyDown);
            dgvPlants.CellFormatting += new DataGridViewCellFormattingEventHandler(dgvPlants_CellFormatting);

            btnAttributes.Location = new Point(12, 318);
            btnAttributes.Size = new Size(120, 25);
            btnAttributes.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnAttributes.Text = "Plant &attributes...";
            btnAttributes.Name = "btnAttributes";
            btnAttributes.Click += new EventHandler(btnAttributes_Click);

            btnExtend.Location = new Point(306, 318);
            btnExtend.Size = new Size(80, 25);
            btnExtend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnExtend.Text = "&Extend";
            btnExtend.Name = "btnExtend";
            btnExtend.Click += new EventHandler(btnExtend_Click);

            btnClose.Location = new Point(392, 318);
            btnClose.Size = new Size(80, 25);
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Text = "&Close";
            btnClose.Name = "btnClose";
            btnClose.DialogResult = DialogResult.Cancel;

            CancelButton = btnClose;
            ClientSize = new Size(484, 355);
            Controls.AddRange(new Control[] { lblPart, lblNote, dgvPlants, btnAttributes, btnExtend, btnClose });
            FormBorderStyle = FormBorderStyle.Sizable;
            MinimumSize = new Size(420, 300);
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "frmExtendPartToPlants";
            Text = "Extend Part to Plants";
            Load += new EventHandler(frmExtendPartToPlants_Load);
            ((System.ComponentModel.ISupportInitialize)dgvPlants).EndInit();
            ResumeLayout(false);
        }

        #endregion

        #region "Events"

        private void frmExtendPartToPlants_Load(object sender, EventArgs e)
        {
            DataSet oDs = new DataSet();
            try
            {
                // DataRow lookups match column names case-insensitively when there is no exact
                // match, so the lower-case result columns are read as PART_NO and PART_DESC.
                if (oTools.Query("SELECT part_no, part_desc FROM part_master WHERE part_id = $1", ref oDs, ref sErr, iPartId) != 1)
                    throw new Exception(sErr);
                // If the part is not found, the label stays empty and the plants are still loaded.
                if (oDs.Tables[0].Rows.Count > 0)
                {
                    DataRow oRow = oDs.Tables[0].Rows[0];
                    lblPart.Text = oRow["PART_NO"].ToString() + " - " + oRow["PART_DESC"].ToString();
                }
                // A warning of this kind is given only when the caller set MandatoryEntered to
                // false.
                if (!bMandatoryEntered)
                {
                    lblNote.ForeColor = Color.Firebrick;
                    lblNote.Text = MsgManager.GetMessage("M_6622") + " They are not entered in this plant: enter them for each new plant after extending.";
                }
                // If loading fails, the error is logged and shown, and the form stays open with an
                // empty list.
                if (LoadPlants(ref sErr) != 1)
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmExtendPartToPlants_Load", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        // A click on the check box cell checks or unchecks a plant; the plants the part is in already stay checked.
        private void dgvPlants_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks in the check box column count. The header row, with index -1, is
            // ignored.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && dgvPlants.Columns[e.ColumnIndex].Name == "colSelected")
                ToggleRow(e.RowIndex);
        }

        private void dgvPlants_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space && dgvPlants.CurrentRow != null)
            {
                ToggleRow(dgvPlants.CurrentRow.Index);
                // Handled stops the grid from acting on the Space key as well.
                e.Handled = true;
            }
        }

        private void ToggleRow(int iRowIndex)
        {
            // A row that is not bound to a DataRowView, or whose EXISTING is 1, is left unchanged.
            // This keeps the part's current plants checked.
            DataRowView oDrv = dgvPlants.Rows[iRowIndex].DataBoundItem as DataRowView;
            if (oDrv == null || ToInt(oDrv["EXISTING"]) == 1) return;
            // SELECTED is always a bool, because LoadPlants fills it. The change goes to the
            // DataRow, and the binding redraws the check.
            oDrv.Row["SELECTED"] = !(bool)oDrv.Row["SELECTED"];
        }

        private void dgvPlants_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Every cell of a row for a current plant is drawn in grey, marking it as fixed.
            if (e.RowIndex >= 0 && IsExistingRow(e.RowIndex)) e.CellStyle.ForeColor = SystemColors.GrayText;
        }

        /// <summary>Extends the part to the newly checked plants, then lets the user edit their attribute values.</summary>
        private void btnExtend_Click(object sender, EventArgs e)
        {
            List<int> oNewPlants = new List<int>();
            List<int> oRemoved = null;
            StringBuilder sbNames = new StringBuilder();
            try
            {
                // Commits any pending cell edit so that the rows read below are up to date.
                dgvPlants.EndEdit();
                foreach (DataRow oRow in oDtPlants.Rows)
                {
                    // Current plants are SELECTED as well, so the EXISTING test is what limits the
                    // list to newly checked plants.
                    if ((bool)oRow["SELECTED"] && ToInt(oRow["EXISTING"]) == 0)
                        oNewPlants.Add(ToInt(oRow["PLANT_ID"]));
                }
                if (oNewPlants.Count == 0)
                {
                    MessageBox.Show("Please check the plants to extend the part to.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;
                // The plant links and values are all written, or none are. The catch resets the
                // wait cursor that this step leaves on when it fails.
                if (ExtendToPlants(oNewPlants, ref sErr) != 1)
                    throw new Exception(sErr);
                Cursor.Current = Cursors.Default;

                // Without the mandatory values in this plant the new plants need theirs entered now;
                // otherwise the copied values can be reviewed.
                bool bEdit = !bMandatoryEntered;
                if (bEdit)
                    MessageBox.Show(MsgManager.GetMessage("M_6622") + " Please enter the attribute values of the new plants.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    bEdit = MessageBox.Show("The part is extended. Its attribute values are copied from the current plant. Do you want to edit the attribute values of the new plants?",
                        oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                // The attribute dialog is modal, so the completeness check below sees whatever
                // values were saved in it.
                if (bEdit)
                    ShowPlantAttributes(oNewPlants);

                // A new plant still without its mandatory values is taken back.
                oRemoved = new List<int>();
                // This check runs whether or not the user edited. If no attribute is mandatory,
                // nothing is removed.
                if (RemoveIncompletePlants(oNewPlants, ref oRemoved, ref sErr) != 1)
                    throw new Exception(sErr);
                // After the reload, the kept plants appear as current and Extended, and the
                // removed ones appear unchecked again.
                if (LoadPlants(ref sErr) != 1)
                    throw new Exception(sErr);

                // When some plants were removed, only those are reported. For example, if plants 3
                // and 5 were checked and 5 is removed, the message names 5 alone, although 3 is
                // kept.
                if (oRemoved.Count > 0)
                {
                    foreach (int iPlant in oRemoved)
                        sbNames.Append(sbNames.Length > 0 ? ", " : string.Empty).Append(PlantCode(iPlant));
                    MessageBox.Show(MsgManager.GetMessage("M_6622") + " The part is not extended to: " + sbNames.ToString() + ".",
                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    foreach (int iPlant in oNewPlants)
                        sbNames.Append(sbNames.Length > 0 ? ", " : string.Empty).Append(PlantCode(iPlant));
                    MessageBox.Show("The part is extended to: " + sbNames.ToString() + ".", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // The exception skipped the reset after ExtendToPlants, so the cursor is reset
                // here.
                Cursor.Current = Cursors.Default;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnExtend_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>Opens the attribute values of every plant the part is in.</summary>
        private void btnAttributes_Click(object sender, EventArgs e)
        {
            List<int> oPlants = new List<int>();
            try
            {
                foreach (DataRow oRow in oDtPlants.Rows)
                    if (ToInt(oRow["EXISTING"]) == 1) oPlants.Add(ToInt(oRow["PLANT_ID"]));
                if (oPlants.Count == 0)
                {
                    MessageBox.Show("The part is not in any plant yet.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                ShowPlantAttributes(oPlants);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnAttributes_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion

        #region "Methods"

        /// <summary>Lists PLANT_MASTER; the plants of the part (PLANT_OBJECTS, object type 2) are checked with their status.</summary>
        private int LoadPlants(ref string rsErr)
        {
            DataSet oDs = new DataSet();
            try
            {
                // The LEFT JOIN keeps every plant exactly once. MIN collapses several
                // PLANT_OBJECTS rows of a plant into one, and a NULL operation_type means the part
                // is not in that plant.
                if (oTools.Query("SELECT pm.plant_id, pm.plant_code, pm.plant_desc, po.operation_type " +
                                 "FROM plant_master pm LEFT JOIN (SELECT plant_id, MIN(operation_type) AS operation_type FROM plant_objects " +
                                 "WHERE object_id = $1 AND object_type = $2 GROUP BY plant_id) po ON po.plant_id = pm.plant_id " +
                                 "ORDER BY pm.plant_code",
                                 ref oDs, ref rsErr, iPartId, PART_OBJECT_TYPE) != 1)
                    return -1;

                // The table is built anew on every call. Checks that were not yet extended are
                // therefore lost on each reload.
                oDtPlants = new DataTable("PLANTS");
                oDtPlants.Columns.Add("SELECTED", typeof(bool));
                oDtPlants.Columns.Add("EXISTING", typeof(int));
                oDtPlants.Columns.Add("PLANT_ID", typeof(int));
                oDtPlants.Columns.Add("PLANT_CODE", typeof(string));
                oDtPlants.Columns.Add("PLANT_DESC", typeof(string));
                oDtPlants.Columns.Add("STATUS", typeof(string));
                foreach (DataRow oRow in oDs.Tables[0].Rows)
                {
                    bool bExisting = oRow["OPERATION_TYPE"] != DBNull.Value;
                    string sStatus = string.Empty;
                    if (bExisting)
                        sStatus = ToInt(oRow["OPERATION_TYPE"]) == (int)Enumerators.ObjectSharingStatus.Creation ? "Created" : "Extended";
                    // Current plants start checked with EXISTING 1. All other plants start
                    // unchecked with EXISTING 0.
                    oDtPlants.Rows.Add(bExisting, bExisting ? 1 : 0, oRow["PLANT_ID"], oRow["PLANT_CODE"], oRow["PLANT_DESC"], sStatus);
                }
                oDtPlants.AcceptChanges();
                dgvPlants.DataSource = oDtPlants;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// In one transaction, per new plant: PLANT_OBJECTS (OBJECT_TYPE 2, OPERATION_TYPE Extended) and
        /// OBJECT_ATTRIBUTE_VALUES copied from the part's row of the session's plant (else of another plant
        /// of the part; else the key columns alone). Returns 1, or -1 with the error in rsErr.
        /// </summary>
        private int ExtendToPlants(List<int> oNewPlants, ref string rsErr)
        {
            DataSet oDs = new DataSet();
            string sTranErr = string.Empty;
            bool bOpen = false;
            try
            {
                // The list of value columns is read before the transaction. A null means the query
                // failed and its error is already in rsErr.
                string sColumns = AttributeColumns(ref rsErr);
                if (sColumns == null)
                    return -1;

                // The plant the values are copied from: the session's plant if the part has values there.
                if (oTools.Query("SELECT plant_id FROM object_attribute_values WHERE object_id = $1 AND object_type = $2 AND object_rev_no = $3 " +
                                 "ORDER BY (plant_id = $4) DESC, plant_id LIMIT 1",
                                 ref oDs, ref rsErr, iPartId, PART_OBJECT_TYPE, iIntRevNo, oTools.miPlantID) != 1)
                    return -1;
                // Sorting on (plant_id = session plant) DESC puts the session's plant first, then
                // the lowest plant id. For example, if values exist in plants 2 and 4, session
                // plant 4 gives 4 and session plant 7 gives 2. With no values anywhere the result
                // is -1, and nothing is copied.
                int iFromPlant = oDs.Tables[0].Rows.Count > 0 ? ToInt(oDs.Tables[0].Rows[0]["PLANT_ID"]) : -1;

                // From here on, bOpen tells the catch to roll back.
                if (oTools.DBTransaction("B", ref rsErr) != 1)
                    return -1;
                bOpen = true;
                foreach (int iPlant in oNewPlants)
                {
                    // NOT EXISTS skips a plant the part is already linked to. Only -1 counts as a
                    // failure.
                    if (oTools.Execute("INSERT INTO plant_objects (object_id, object_type, plant_id, operation_type) " +
                                       "SELECT $1, $2, $3, $4 WHERE NOT EXISTS (SELECT 1 FROM plant_objects WHERE object_id = $1 AND object_type = $2 AND plant_id = $3)",
                                       ref rsErr, iPartId, PART_OBJECT_TYPE, iPlant, (int)Enumerators.ObjectSharingStatus.Extended) == -1)
                        throw new Exception(rsErr);

                    int iCopied = 0;
                    if (iFromPlant > 0)
                    {
                        // The same sColumns string is used for both the insert list and the select
                        // list, so the columns line up. The target plant replaces plant_id, and ON
                        // CONFLICT DO NOTHING skips a row that already exists.
                        iCopied = oTools.Execute("INSERT INTO object_attribute_values (object_id, object_type, object_rev_no, plant_id" + sColumns + ") " +
                                                 "SELECT object_id, object_type, object_rev_no, $4" + sColumns + " FROM object_attribute_values " +
                                                 "WHERE object_id = $1 AND object_type = $2 AND object_rev_no = $3 AND plant_id = $5 ON CONFLICT DO NOTHING",
                                                 ref rsErr, iPartId, PART_OBJECT_TYPE, iIntRevNo, iPlant, iFromPlant);
                        if (iCopied == -1)
                            throw new Exception(rsErr);
                    }
                    // A result of 0, with nothing copied or no source plant, falls back to a row
                    // of key columns only. Without this row, RemoveIncompletePlants would find no
                    // row and take the plant back whenever any attribute is mandatory.
                    if (iCopied == 0)
                    {
                        if (oTools.Execute("INSERT INTO object_attribute_values (object_id, object_type, object_rev_no, plant_id) " +
                                           "VALUES ($1, $2, $3, $4) ON CONFLICT DO NOTHING",
                                           ref rsErr, iPartId, PART_OBJECT_TYPE, iIntRevNo, iPlant) == -1)
                            throw new Exception(rsErr);
                    }
                }
                // bOpen is cleared before the commit, so a failed commit returns -1 without a
                // rollback.
                bOpen = false;
                if (oTools.DBTransaction("C", ref rsErr) != 1)
                    return -1;
                return 1;
            }
            catch (Exception ex)
            {
                // The rollback's own error goes to sTranErr so that rsErr keeps the original
                // message.
                if (bOpen) oTools.DBTransaction("R", ref sTranErr);
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Takes back the new plants whose mandatory attributes (ATTRIBUTE_MASTER MANDATORY 1, VISIBLE 1)
        /// have no value: their OBJECT_ATTRIBUTE_VALUES and PLANT_OBJECTS rows are deleted.
        /// </summary>
        private int RemoveIncompletePlants(List<int> oNewPlants, ref List<int> roRemoved, ref string rsErr)
        {
            DataSet oDsMandatory = new DataSet();
            string sTranErr = string.Empty;
            bool bOpen = false;
            try
            {
                if (oTools.Query("SELECT attribute_name FROM attribute_master WHERE mandatory = 1 AND visible = 1", ref oDsMandatory, ref rsErr) != 1)
                    return -1;
                // With no mandatory visible attributes, every new plant counts as complete and
                // nothing is deleted.
                if (oDsMandatory.Tables[0].Rows.Count == 0)
                    return 1;

                foreach (int iPlant in oNewPlants)
                {
                    DataSet oDs = new DataSet();
                    if (oTools.Query("SELECT * FROM object_attribute_values WHERE object_id = $1 AND object_type = $2 AND object_rev_no = $3 AND plant_id = $4",
                                     ref oDs, ref rsErr, iPartId, PART_OBJECT_TYPE, iIntRevNo, iPlant) != 1)
                        return -1;
                    // A plant with no value row at all is incomplete.
                    bool bComplete = oDs.Tables[0].Rows.Count > 0;
                    if (bComplete)
                    {
                        DataRow oRow = oDs.Tables[0].Rows[0];
                        foreach (DataRow oDrAttr in oDsMandatory.Tables[0].Rows)
                        {
                            string sName = oDrAttr["ATTRIBUTE_NAME"].ToString().Trim();
                            // Each attribute name is matched against the columns of the value row.
                            // A name with no column is skipped, and an empty, blank or NULL value
                            // makes the plant incomplete.
                            if (oDs.Tables[0].Columns.Contains(sName) && oRow[sName].ToString().Trim().Length == 0)
                                bComplete = false;
                        }
                    }
                    if (!bComplete) roRemoved.Add(iPlant);
                }
                if (roRemoved.Count == 0)
                    return 1;

                // The removed plants are deleted in one transaction, so either every incomplete
                // plant is taken back or none is.
                if (oTools.DBTransaction("B", ref rsErr) != 1)
                    return -1;
                bOpen = true;
                foreach (int iPlant in roRemoved)
                {
                    if (oTools.Execute("DELETE FROM object_attribute_values WHERE object_id = $1 AND object_type = $2 AND object_rev_no = $3 AND plant_id = $4",
                                       ref rsErr, iPartId, PART_OBJECT_TYPE, iIntRevNo, iPlant) == -1)
                        throw new Exception(rsErr);
                    // Only PLANT_OBJECTS rows with operation type Extended are deleted, so a
                    // Created link is never removed here.
                    if (oTools.Execute("DELETE FROM plant_objects WHERE object_id = $1 AND object_type = $2 AND plant_id = $3 AND operation_type = $4",
                                       ref rsErr, iPartId, PART_OBJECT_TYPE, iPlant, (int)Enumerators.ObjectSharingStatus.Extended) == -1)
                        throw new Exception(rsErr);
                }
                bOpen = false;
                if (oTools.DBTransaction("C", ref rsErr) != 1)
                    return -1;
                return 1;
            }
            catch (Exception ex)
            {
                if (bOpen) oTools.DBTransaction("R", ref sTranErr);
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>", a, b" for the attribute value columns of OBJECT_ATTRIBUTE_VALUES (one per attribute), or null on an error.</summary>
        private string AttributeColumns(ref string rsErr)
        {
            DataSet oDs = new DataSet();
            StringBuilder sbColumns = new StringBuilder();
            // Every column except the four key columns is treated as a value column, in table
            // order. For columns weight and colour this returns ", \"weight\", \"colour\"". With
            // no such columns it returns an empty string, so copies carry the keys only.
            if (oTools.Query("SELECT column_name FROM information_schema.columns WHERE table_schema = current_schema() " +
                             "AND table_name = 'object_attribute_values' " +
                             "AND column_name NOT IN ('object_id', 'object_type', 'object_rev_no', 'plant_id') ORDER BY ordinal_position",
                             ref oDs, ref rsErr) != 1)
                return null;
            // The names come from the catalogue; they are quoted as identifiers.
            foreach (DataRow oRow in oDs.Tables[0].Rows)
                sbColumns.Append(", \"").Append(oRow["COLUMN_NAME"].ToString().Replace("\"", "\"\"")).Append("\"");
            return sbColumns.ToString();
        }

        /// <summary>Opens PartMasterUI.frmPlantAttributes on the given plants of the part.</summary>
        private void ShowPlantAttributes(List<int> oPlants)
        {
            DataSet oDsPlants = new DataSet();
            // frmPlantAttributes receives the plants as a DataSet that holds a PLANTS table of
            // PLANT_ID rows.
            DataTable oDt = oDsPlants.Tables.Add("PLANTS");
            oDt.Columns.Add("PLANT_ID", typeof(int));
            foreach (int iPlant in oPlants)
                oDt.Rows.Add(iPlant);
            using (PartMasterUI.frmPlantAttributes oFrm = new PartMasterUI.frmPlantAttributes(ref oTools, ref oDsPlants, iPartId, iIntRevNo))
            {
                oFrm.StartPosition = FormStartPosition.CenterParent;
                // The attribute dialog is modal and owned by this form, so ShowPlantAttributes
                // returns only once the user has closed it.
                oFrm.ShowDialog(this);
            }
        }

        private bool IsExistingRow(int iRowIndex)
        {
            DataRowView oDrv = dgvPlants.Rows[iRowIndex].DataBoundItem as DataRowView;
            return oDrv != null && ToInt(oDrv["EXISTING"]) == 1;
        }

        private string PlantCode(int iPlantId)
        {
            // The id is an int, so the filter needs no quoting.
            DataRow[] oRows = oDtPlants.Select("PLANT_ID = " + iPlantId);
            return oRows.Length > 0 ? oRows[0]["PLANT_CODE"].ToString() : iPlantId.ToString();
        }

        private static int ToInt(object oValue)
        {
            int iValue = 0;
            // NULL or DBNull gives 0, a bool gives 1 or 0, and anything else is trimmed text
            // parsed as an int. For example, " 3" gives 3, and text that is not a whole number
            // gives 0.
            if (oValue == null || oValue == DBNull.Value) return 0;
            if (oValue is bool) return (bool)oValue ? 1 : 0;
            int.TryParse(oValue.ToString().Trim(), out iValue);
            return iValue;
        }

        #endregion
    }
}
