/*
 * Lets the signed-in user choose which fields of one view show and in what order. LoadFields runs
 * one query that takes exactly one source: the personal layout when CallForPersonalize is set and
 * one exists, else the shared layout, else the field master. OnLoad fills the grid and tags each
 * grid row with its source DataRow. Up/Down reorder the grid rows. Save reads those tags and the
 * grid order to rewrite the user's personal rows and cache entry in one transaction. The caller
 * must set the properties before showing the form, because OnLoad reads them.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;

namespace LevelManager
{
    /// <summary>
    /// Personalises the field layout of an object view at a genealogy node for the signed-in user:
    /// which fields show and in what order (OBJECT_GENO_FIELDS_PERSONALIZE), starting from the user's
    /// personal layout (CallForPersonalize) or the shared one (OBJECT_GENO_FIELDS, else the field
    /// master). Saving also makes the personal view the user's cached view (OBJECT_VIEWS_CACHE).
    /// </summary>
    public class frmObjectProperties : Form
    {
        /// <summary>
        /// Session passed in by the caller; every query, transaction, error log and the login name
        /// go through it.
        /// </summary>
        private readonly Tools oTools;
        private readonly DataGridView grdFields = new DataGridView();
        private readonly Label lblTitle = new Label();
        /// <summary>
        /// Filled by LoadFields; Save reads the columns the grid does not show (group, defaults,
        /// flags) from these rows through each grid row's Tag.
        /// </summary>
        private DataTable oFields;

        /// <summary>True: start from the user's personal layout of the view.</summary>
        public bool CallForPersonalize { get; set; }
        /// <summary>The screen that opens the dialog (3 = new part).</summary>
        public int CustomUICalledFrom { get; set; }
        /// <summary>The object of the views (CUSTOMIZE_OBJECT: 2 = part).</summary>
        public int CustomizeObject { get; set; }
        /// <summary>The view (OBJECT_GENO_VIEWS.VIEW_ID) to personalise.</summary>
        public int CustomizeViewID { get; set; }
        /// <summary>The genealogy node (GENO_KEY) of the view.</summary>
        public int GenealogyID { get; set; }
        /// <summary>True once the layout is saved.</summary>
        public bool OperationStatus { get; private set; }
        public Enumerators.Objects eObject { get; set; }

        /// <summary>
        /// The part object is the default; the caller overrides it and the view, node and
        /// personalise flag before the form loads.
        /// </summary>
        public frmObjectProperties(ref Tools roTools)
        {
            oTools = roTools;
            eObject = Enumerators.Objects.Part;
            CustomizeObject = (int)Enumerators.CustomObject.PART;
            Text = "Personalise View";
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(560, 480);

            lblTitle.Dock = DockStyle.Top;
            lblTitle.Height = 26;
            lblTitle.Padding = new Padding(6, 6, 0, 0);

            grdFields.Dock = DockStyle.Fill;
            grdFields.AutoGenerateColumns = false;
            grdFields.AllowUserToAddRows = false;
            grdFields.AllowUserToDeleteRows = false;
            grdFields.RowHeadersVisible = false;
            grdFields.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdFields.MultiSelect = false;
            grdFields.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grdFields.Columns.Add(new DataGridViewCheckBoxColumn { Name = "SHOW", HeaderText = "Show", FillWeight = 20 });
            grdFields.Columns.Add(new DataGridViewTextBoxColumn { Name = "FIELD_DESCRIPTION", HeaderText = "Field", ReadOnly = true, FillWeight = 90 });
            grdFields.Columns.Add(new DataGridViewTextBoxColumn { Name = "GROUP_DESCRIPTION", HeaderText = "Group", ReadOnly = true, FillWeight = 60 });
            grdFields.Columns.Add(new DataGridViewTextBoxColumn { Name = "MANDATORY", HeaderText = "Mandatory", ReadOnly = true, FillWeight = 30 });
            // Commits a checkbox click at once so the cell Value holds the new bool; otherwise the
            // edit stays pending until the cell loses focus.
            grdFields.CurrentCellDirtyStateChanged += (s, e) => { if (grdFields.IsCurrentCellDirty) grdFields.CommitEdit(DataGridViewDataErrorContexts.Commit); };

            var pnlSide = new Panel { Dock = DockStyle.Right, Width = 90 };
            var btnUp = new Button { Text = "Up", Location = new Point(8, 8), Width = 74 };
            var btnDown = new Button { Text = "Down", Location = new Point(8, 40), Width = 74 };
            btnUp.Click += (s, e) => MoveField(-1);
            btnDown.Click += (s, e) => MoveField(1);
            pnlSide.Controls.AddRange(new Control[] { btnUp, btnDown });

            var pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            var btnOK = new Button { Text = "Save", Anchor = AnchorStyles.Right | AnchorStyles.Top };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Top };
            btnOK.Click += btnOK_Click;
            pnlButtons.Controls.AddRange(new Control[] { btnOK, btnCancel });
            // Keeps both buttons right-aligned, with Cancel 8 pixels from the edge and Save 6
            // pixels left of it; with 75-pixel buttons in a 560-wide panel, Cancel sits at x=477
            // and Save at x=396.
            pnlButtons.Resize += (s, e) =>
            {
                btnCancel.Location = new Point(pnlButtons.Width - btnCancel.Width - 8, 8);
                btnOK.Location = new Point(btnCancel.Left - btnOK.Width - 6, 8);
            };
            // Docking is laid out from the last-added control back, so the bottom panel, the title
            // and the side panel take their edges first and the grid, added first, fills what is
            // left.
            Controls.Add(grdFields);
            Controls.Add(pnlSide);
            Controls.Add(lblTitle);
            Controls.Add(pnlButtons);
            // Esc and the Cancel button close the dialog with Cancel, leaving OperationStatus
            // false.
            CancelButton = btnCancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string sErr = string.Empty;
            try
            {
                // LoadFields returns 1 on success; any other result carries its reason in sErr.
                if (LoadFields(ref sErr) != 1) throw new Exception(sErr);
                foreach (DataRow oRow in oFields.Rows)
                {
                    // A mandatory field is always ticked and its checkbox is read-only, so it
                    // cannot be hidden even if its stored DISPLAY is 0.
                    bool bMandatory = Convert.ToInt32(oRow["IS_MANDATORY"]) == 1;
                    // The values follow the column order SHOW, FIELD_DESCRIPTION,
                    // GROUP_DESCRIPTION, MANDATORY.
                    int iRow = grdFields.Rows.Add(Convert.ToInt32(oRow["DISPLAY"]) == 1 || bMandatory, oRow["FIELD_DESCRIPTION"], oRow["GROUP_DESCRIPTION"], bMandatory ? "Yes" : string.Empty);
                    // The Tag moves with the row when MoveField reinserts the same row object, so
                    // Save still finds each field's source data.
                    grdFields.Rows[iRow].Tag = oRow;
                    grdFields.Rows[iRow].Cells["SHOW"].ReadOnly = bMandatory;
                }
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "OnLoad", Name, "LevelManager");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Setting DialogResult during load closes the modal dialog at once with Cancel.
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>The fields of the view: the personal layout, else the shared one, else the field master.</summary>
        private int LoadFields(ref string rsErr)
        {
            // The defaults treat a missing mandatory or custom flag as 0 and a missing display
            // flag as 1 (shown). The column positions must match the master branch for UNION ALL.
            const string sColumns = "f.field_name, f.group_id, COALESCE(f.is_mandatory, 0) AS is_mandatory, f.default_value, f.default_value_internal,"
                                  + " f.default_value_internal_id, f.is_correspondence, f.is_selected_view, f.is_modified, COALESCE(f.is_custom, 0) AS is_custom,"
                                  + " f.sl_no, COALESCE(f.display, 1) AS display";
            // $1 node, $2 view, $3 login (compared case-insensitively), $4 object, $5 personalise
            // flag. The NOT EXISTS guards make the sources exclusive. The master branch numbers
            // sl_no by group, then name: fields A and B in group 1 and C in group 2 get 1, 2 and
            // 3. The description falls back to the custom property name, then to the raw field
            // name.
            string sSql = "WITH personal AS (SELECT " + sColumns + " FROM object_geno_fields_personalize f"
                        + "   WHERE $5 = 1 AND f.geno_key = $1 AND f.view_id = $2 AND lower(f.login_name) = lower($3) AND f.customize_object = $4),"
                        + " shared AS (SELECT " + sColumns + " FROM object_geno_fields f"
                        + "   WHERE f.geno_key = $1 AND f.view_id = $2 AND f.customize_object = $4 AND NOT EXISTS (SELECT 1 FROM personal)),"
                        + " master AS (SELECT m.field_name, m.group_id, COALESCE(m.is_mandatory, 0), NULL::varchar, NULL::varchar, NULL::integer,"
                        + "   m.is_correspondence, 1, 0, 0, (row_number() OVER (ORDER BY m.group_id, m.field_name))::integer, 1"
                        + "   FROM object_field_mstr m WHERE m.customize_object = $4"
                        + "   AND NOT EXISTS (SELECT 1 FROM personal) AND NOT EXISTS (SELECT 1 FROM shared)),"
                        + " layout AS (SELECT * FROM personal UNION ALL SELECT * FROM shared UNION ALL SELECT * FROM master)"
                        + " SELECT l.*, COALESCE(ofm.field_description, (SELECT MAX(c.char_name) FROM custom_char_mstr c WHERE c.field_name = l.field_name),"
                        + "   l.field_name)::varchar AS field_description, ogg.group_description"
                        + " FROM layout l"
                        + " LEFT JOIN object_field_mstr ofm ON ofm.field_name = l.field_name AND ofm.customize_object = $4"
                        + " LEFT JOIN object_geno_group ogg ON ogg.group_id = l.group_id"
                        + " ORDER BY l.sl_no, l.field_name";
            DataSet oDs = null;
            // The parameters are passed in $1..$5 order.
            if (oTools.Query(sSql, ref oDs, ref rsErr, GenealogyID, CustomizeViewID, oTools.LoginName ?? string.Empty, CustomizeObject, CallForPersonalize ? 1 : 0) != 1)
                return -1;
            oFields = oDs.Tables[0];

            DataSet oDsTitle = null;
            // A SELECT of scalar subqueries returns one row even when the view or node is missing
            // (as nulls), so Rows[0] exists and the title just shows blanks.
            if (oTools.Query("SELECT (SELECT view_name FROM object_geno_views WHERE view_id = $1), (SELECT genealogy_string FROM genealogy WHERE geno_key = $2)",
                             ref oDsTitle, ref rsErr, CustomizeViewID, GenealogyID) != 1)
                return -1;
            lblTitle.Text = "View: " + oDsTitle.Tables[0].Rows[0][0] + "     Genealogy: " + oDsTitle.Tables[0].Rows[0][1];
            // An empty layout is reported as an error, so OnLoad closes the dialog instead of
            // showing an empty grid.
            if (oFields.Rows.Count > 0) return 1;
            rsErr = "The view has no fields to personalise.";
            return -1;
        }

        /// <summary>
        /// riStep is -1 for Up and +1 for Down; a move past either end is ignored.
        /// </summary>
        private void MoveField(int riStep)
        {
            if (grdFields.CurrentRow == null) return;
            int iFrom = grdFields.CurrentRow.Index, iTo = iFrom + riStep;
            if (iTo < 0 || iTo >= grdFields.Rows.Count) return;
            // Ends any pending edit before the row is removed, so a just-clicked checkbox value is
            // kept.
            grdFields.EndEdit();
            DataGridViewRow oRow = grdFields.Rows[iFrom];
            grdFields.Rows.RemoveAt(iFrom);
            grdFields.Rows.Insert(iTo, oRow);
            // Reselects the moved row so repeated clicks keep moving the same field.
            grdFields.CurrentCell = grdFields.Rows[iTo].Cells["FIELD_DESCRIPTION"];
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            // Commits the last checkbox edit before the values are read.
            grdFields.EndEdit();
            try
            {
                // "B" opens the transaction; success ends with "C" and any failure with "R".
                if (oTools.DBTransaction("B", ref sErr) != 1) throw new Exception(sErr);
                try
                {
                    string sLogin = oTools.LoginName ?? string.Empty;
                    // Clears the user's whole personal layout for this node, view and object so
                    // the inserts replace it. Zero rows deleted is not a failure; only a negative
                    // result is.
                    if (oTools.Execute("DELETE FROM object_geno_fields_personalize WHERE geno_key = $1 AND view_id = $2 AND lower(login_name) = lower($3) AND customize_object = $4",
                                       ref sErr, GenealogyID, CustomizeViewID, sLogin, CustomizeObject) < 0)
                        throw new Exception(sErr);
                    // is_modified is fixed to 1. $12 is is_custom, $13 sl_no, $14 display and $15
                    // the object. The casts give the values passed from the source rows, which may
                    // be null, a definite type.
                    const string sInsert = "INSERT INTO object_geno_fields_personalize (geno_key, view_id, login_name, field_name, group_id, is_mandatory,"
                                         + " default_value, default_value_internal, default_value_internal_id, is_correspondence, is_selected_view, is_modified,"
                                         + " is_custom, sl_no, display, customize_object)"
                                         + " VALUES ($1, $2, $3, $4::varchar, $5::integer, $6::integer, $7::varchar, $8::varchar, $9::integer, $10::integer,"
                                         + " $11::integer, 1, $12::integer, $13, $14, $15)";
                    // sl_no follows the grid order from 1, because it is incremented before use.
                    int iSlNo = 0;
                    foreach (DataGridViewRow oGridRow in grdFields.Rows)
                    {
                        var oRow = (DataRow)oGridRow.Tag;
                        // A null or non-bool SHOW value counts as hidden.
                        bool bShow = oGridRow.Cells["SHOW"].Value is bool && (bool)oGridRow.Cells["SHOW"].Value;
                        if (oTools.Execute(sInsert, ref sErr, GenealogyID, CustomizeViewID, sLogin, oRow["FIELD_NAME"], oRow["GROUP_ID"], oRow["IS_MANDATORY"],
                                           oRow["DEFAULT_VALUE"], oRow["DEFAULT_VALUE_INTERNAL"], oRow["DEFAULT_VALUE_INTERNAL_ID"], oRow["IS_CORRESPONDENCE"],
                                           oRow["IS_SELECTED_VIEW"], oRow["IS_CUSTOM"], ++iSlNo, bShow ? 1 : 0, CustomizeObject) < 0)
                            throw new Exception(sErr);
                    }
                    // Keeps one cache row per node, login and object, now pointing at this view as
                    // personalised.
                    if (oTools.Execute("DELETE FROM object_views_cache WHERE geno_key = $1 AND lower(login_name) = lower($2) AND customize_object = $3",
                                       ref sErr, GenealogyID, sLogin, CustomizeObject) < 0)
                        throw new Exception(sErr);
                    if (oTools.Execute("INSERT INTO object_views_cache (view_id, is_personalize, geno_key, login_name, customize_object) VALUES ($1, 1, $2, $3, $4)",
                                       ref sErr, CustomizeViewID, GenealogyID, sLogin, CustomizeObject) < 0)
                        throw new Exception(sErr);
                    if (oTools.DBTransaction("C", ref sErr) != 1) throw new Exception(sErr);
                }
                catch
                {
                    // Rolls back on any failure, including a failed commit, then rethrows so the
                    // outer catch logs it and the dialog stays open.
                    string sRollback = string.Empty;
                    oTools.DBTransaction("R", ref sRollback);
                    throw;
                }
                // Reached only after the commit; setting DialogResult closes the dialog with OK.
                OperationStatus = true;
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "btnOK_Click", Name, "LevelManager");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
