/*
 * Loads one part from the database and presents it in the details window. The form's Load runs
 * ShowPartProperties first: it rereads the part row, reads the user's rights, builds the grouped
 * property grid from the user's or node's field view plus custom characteristics and plant
 * attributes, and ends in ValidateEditSecurity. Load then fills the documents and finally the tab
 * in view through ShowTab. The b...Loaded flags are the shared state that tells ShowTab whether a
 * tab (associated parts, shape, revision history, where-used) still needs its query. Property
 * edits stay in the display table, VALUE and KEY_FIELD against ORIGINAL_VALUE and ORIGINAL_KEY,
 * until SaveChanges writes them in one transaction and reloads. Menu and navigation-bar handlers
 * reach the database through QueryTable and ExecuteSql, which throw on a failure, and catch, log
 * and mostly show their own exceptions; oDsPartDetails must keep the part at table 0 and the
 * documents at table 1, which PutTable preserves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Shared;
using WMsg;
using Utilities;

namespace PartMaster
{
    /// <summary>
    /// The load of the part (properties, documents, associated parts, shape, revision history,
    /// where-used) and the handlers of the details window's toolbar, navigation bar and menus.
    /// </summary>
    public partial class frmPartDetails : System.Windows.Forms.Form
    {
        #region Declarations

        // Object type of a part (GENEALOGY.OBJECT, CUSTOMIZE_OBJECT, OBJECT_TYPE) and the
        // association types of PART_ASSOCIATION (the order of the cboATF items).
        private const int PART_OBJECT = 2;
        /// <summary>
        /// The three association types are the consecutive numbers 1 to 3. ShowAssociatedParts,
        /// tsmAddAP_Click and ShowPartUsedList loop from ASSOC_TOOLS to ASSOC_ACCESSORIES, and
        /// tsmAddAP_Click and ShowAssociatedParts compare these numbers with cboATF.SelectedIndex
        /// directly, so a new type has to keep the range contiguous and the combo's item order
        /// aligned with it.
        /// </summary>
        private const int ASSOC_TOOLS = 1;
        private const int ASSOC_SUBSTITUTES = 2;
        private const int ASSOC_ACCESSORIES = 3;
        /// <summary>
        /// These captions double as the internal type stored in the where-used nodes: AssocTypeText
        /// returns them for both trees, and tsmShowDetails_Click compares a node's internal type
        /// with them to decide that the node is an associated part and open its own details window.
        /// </summary>
        private const string USED_TOOLS = "Tools";
        private const string USED_SUBSTITUTES = "Substitutes";
        private const string USED_ACCESSORIES = "Accessories";
        /// <summary>
        /// Internal type of the task nodes in the where-used tree; tsmShowDetails_Click recognises
        /// it and shows the task's code and name in a message box rather than opening another
        /// window.
        /// </summary>
        private const string USED_TASK = "Task";
        /// <summary>
        /// Group captions of the property grid. BuildPropertyTable gives each view field its own
        /// group description or "Basic Details" when that is empty, and puts status fields, custom
        /// characteristics and plant attributes under these three captions.
        /// </summary>
        private const string STATUS_GROUP = "Status Details";
        private const string CUSTOM_GROUP = "Custom Details";
        private const string PLANT_GROUP = "Plant Related Data";

        // Loading state: a tab is filled the first time it is shown and again after a refresh.
        private bool bFormLoading = false;
        /// <summary>
        /// Each of these flags is set true only at the end of its Show method's successful path, so
        /// a load that failed is tried again the next time its tab is shown. RefreshPartDetails
        /// clears all of them except bDocsLoaded, because it reloads the documents itself.
        /// </summary>
        private bool bDocsLoaded = false;
        private bool bAssocLoaded = false;
        private bool bShapeLoaded = false;
        private bool bRevLoaded = false;
        private bool bUsedLoaded = false;
        /// <summary>
        /// Set by riSpinEdit1_Leave when a dimension row is modified and cleared by
        /// ShowShapeDetails and after a successful save. SaveChanges writes the dimensions only
        /// while it is true, and FormClosing counts it as an unsaved edit worth a prompt.
        /// </summary>
        private bool bShapeChanged = false;
        /// <summary>
        /// Raised only around the Close in btnOKClose_Click, so FormClosing returns at once and
        /// does not ask again about edits that have just been saved.
        /// </summary>
        private bool bSaving = false;
        /// <summary>
        /// Re-entry guard of ShowPartUsedList, which sets cboPUL.SelectedIndex and so raises the
        /// combo's change handler while it is already running.
        /// </summary>
        private bool bInUsedList = false;

        // The user's rights on the part (SEC_GENEALOGY_USER of its genealogy node), read at load.
        private bool bRightEdit = false;
        /// <summary>
        /// Like bRightEdit, each of these is the result of one SM_CheckSecurity call made by
        /// ReadRights on every reload of the part, and ValidateEditSecurity enables the matching
        /// navigation items from them.
        /// </summary>
        private bool bRightDelete = false;
        private bool bRightRevise = false;
        private bool bRightObsolete = false;
        private bool bRightRevoke = false;
        /// <summary>
        /// Read from the Administrator access on the part; ValidateEditSecurity enables Approve,
        /// Reject and Release only with it, and the reject and release handlers check the same
        /// access again before acting.
        /// </summary>
        private bool bRightApprove = false;

        // The basic fields of the property grid and the PART_MASTER column each one is saved to.
        private static readonly Dictionary<string, string> oSavedFields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "PART_DESC", "part_desc" }, { "PART_LONG_DESC", "part_long_desc" }, { "MANUFACTURER_PART_NO", "manufacturer_part_no" },
            { "CLBTR_PART_NO", "clbtr_part_no" }, { "UOM", "uom_code" }, { "WEIGHT_UOM", "weight_uom" }, { "PART_TYPE_CODE", "part_type_id" },
            { "SOURCE_NAME", "source_id" }, { "SHAPE_CODE", "shape_id" }, { "COST", "cost" }, { "UNIT_WEIGHT", "unit_weight" },
            { "VALID_FROM", "valid_from" }, { "END_OF_LIFE", "end_of_life" }, { "IS_DESIGN_DRIVEN", "is_design_driven" },
            { "IS_ASSEMBLY_DRIVEN", "is_assembly_driven" }, { "IS_CONFIGURABLE", "is_configurable" }, { "IS_APPROVAL_REQD", "is_approval_reqd" },
            { "IS_CIR_REF_REQD", "is_cir_ref_reqd" }, { "IS_WF_REQD", "is_wf_reqd" }, { "IS_ASSEMBLY", "is_assembly" }
        };

        // Fields that are always shown in the status group when the view does not list them.
        private static readonly string[,] sStatusFields =
        {
            { "PART_STATUS", "Part Status" }, { "COMMENT_ON_CURRENT_STATUS", "Comment On Current Status" }, { "OLD_PART_NO", "Old Part No" },
            { "CREATED_BY", "Created By" }, { "CREATED_ON", "Created On" }, { "LAST_EDITED_BY", "Last Edited By" }, { "LAST_EDITED_ON", "Last Edited On" },
            { "APPROVED_BY", "Approved By" }, { "APPROVED_ON", "Approved On" }, { "RELEASED_BY", "Released By" }, { "RELEASED_ON", "Released On" },
            { "REJECTED_BY", "Rejected By" }, { "REJECTED_ON", "Rejected On" }, { "REVISED_BY", "Revised By" }, { "REVISED_ON", "Revised On" },
            { "OBSOLETED_BY", "Obsoleted By" }, { "OBSOLETED_ON", "Obsoleted On" }, { "REVOKED_BY", "Revoked By" }, { "REVOKED_ON", "Revoked On" }
        };

        #endregion

        #region Form events

        /// <summary>
        /// The order of steps matters: the grid grouping and combo defaults are set before any data
        /// is bound, ShowPartProperties runs before the emptiness check because it is what fills
        /// oDsPartDetails, and ShowTab runs last so only the tab in view is queried. bFormLoading
        /// keeps the tab and combo handlers from loading again while this runs.
        /// </summary>
        private void frmPartDetails_Load(object sender, EventArgs e)
        {
            try
            {
                // Without the session tools nothing can be queried or shown, so the window is left
                // empty instead of failing on the first call.
                if (oTools == null) return;
                bFormLoading = true;
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Loading part details...");
                // A plant not set by the caller falls back to the session's plant;
                // tsmShowDetails_Click passes this value on to the details windows it opens.
                if (iPlantID <= 0) iPlantID = oTools.miPlantID;

                // The documents grid groups its rows by LINK / REFER; the handlers of the document
                // menu tell the group rows from the document rows.
                if (gvLink.GroupCount == 0)
                {
                    // GroupCount 1 groups the view by the first column of its sort list, so the
                    // column added here becomes the group column. The GroupCount test keeps a
                    // second run of Load from adding the same sort entry twice.
                    gvLink.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
                        new DevExpress.XtraGrid.Columns.GridColumnSortInfo(gridColumn1, DevExpress.Data.ColumnSortOrder.Ascending) });
                    gvLink.GroupCount = 1;
                }
                gridColumn11.VisibleIndex = -1;
                gridColumn12.VisibleIndex = -1;
                // Only a combo with no selection gets the show-all default, so a choice made
                // before Load survives; testing Items.Count first avoids setting an index on an
                // empty combo, which would throw.
                if (cboTF.Items.Count > 0 && cboTF.SelectedIndex < 0) cboTF.SelectedIndex = i_Doc_ShowAll;
                if (cboATF.Items.Count > 0 && cboATF.SelectedIndex < 0) cboATF.SelectedIndex = iADC_ShowAll;
                dtFrom.CustomFormat = oTools.sLocalDateFormat;
                dtTo.CustomFormat = oTools.sLocalDateFormat;

                // ShowPartProperties catches and shows its own errors, so a failed or empty load
                // reaches this method only as a part table without rows.
                ShowPartProperties();
                if (oDsPartDetails == null || oDsPartDetails.Tables.Count == 0 || oDsPartDetails.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage("Failed to show the part details, the part seems to be deleted.", 708000, true),
                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Close is queued with BeginInvoke so it runs after Load has returned rather
                    // than inside it; the return stops the documents and tabs from being loaded
                    // for a part that does not exist.
                    BeginInvoke(new MethodInvoker(Close));
                    return;
                }
                // A caption already starting with "Part-", such as the one tsmShowDetails_Click
                // sets before showing a window, is kept; any other caption is replaced by the part
                // number LoadPartRow just read.
                if (Text == null || !Text.StartsWith("Part-")) Text = "Part-" + sPartNo;
                // Loading the documents right after the part fills the Doc_Details table PutTable
                // already placed at index 1 of oDsPartDetails, before any later table such as
                // Used_List is added behind it.
                ShowPartDocs();

                // Opened from a change request: the where-used list is where the user picks.
                if (sFrom == "CR")
                {
                    // Setting SelectedTab raises tcPartDetails_SelectedIndexChanged, which returns
                    // at once while bFormLoading is set, so the where-used list is loaded once, by
                    // the explicit call below.
                    tcPartDetails.SelectedTab = tpPartUsedList;
                    ShowPartUsedList();
                }
                else
                {
                    // Without reload ShowTab fills only the tab in view; the other tabs run their
                    // queries the first time the user selects them.
                    ShowTab(tcPartDetails.SelectedTab, false);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // The logging call sits in its own try so a failure while logging cannot
                    // replace the original error, which is still shown to the user below.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmPartDetails_Load", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                // Cleared in finally so the tab and combo handlers work again after an error or
                // after the early return for a deleted part.
                bFormLoading = false;
                if (oTools != null) oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        private void frmPartDetails_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // bSaving means btnOKClose_Click has just saved and is closing; without oTools no
                // message or log is possible, so the close simply proceeds.
                if (bSaving || oTools == null) return;
                // Unsaved edits of the properties or the shape are offered for saving first.
                if (btnOK.Enabled && (HasPropertyChanges() || bShapeChanged))
                {
                    // Yes saves and closes, No closes and drops the edits, Cancel keeps the window
                    // open. btnOK.Enabled stands for the user being allowed to save at all, so a
                    // read-only window closes without asking.
                    DialogResult eAnswer = MessageBox.Show(oTools.GetMessage("Do you want to save the changes made to the part?", 220, false),
                        oTools.ApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (eAnswer == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                    // SaveChanges returns 1 only after its transaction committed and the part was
                    // reloaded; any other result cancels the close, since SaveChanges has already
                    // told the user why the save failed.
                    if (eAnswer == DialogResult.Yes && SaveChanges() != 1)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                // The argument-less Msg call is the counterpart of Msg(text) used in the finally
                // blocks throughout, clearing the status text this window set.
                oTools.Msg();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmPartDetails_FormClosing", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void tcPartDetails_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // During Load the tabs are filled by explicit calls, so selection changes raised
                // in the meantime are ignored rather than loading a tab twice.
                if (bFormLoading) return;
                ShowTab(tcPartDetails.SelectedTab, false);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tcPartDetails_SelectedIndexChanged", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void tcPartDetails_Click(object sender, EventArgs e)
        {
            try
            {
                // A click on the tab already shown loads it when it has not been filled yet.
                if (bFormLoading) return;
                // ShowTab does nothing for a tab already loaded, so repeated clicks cost no query;
                // only a tab whose flag was cleared, or never set after a failure, is loaded
                // again.
                ShowTab(tcPartDetails.SelectedTab, false);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tcPartDetails_Click", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        /// <summary>Fills the given tab: always when rbReload, else only the first time it is shown.</summary>
        private void ShowTab(TabPage roTab, bool rbReload)
        {
            // A tab not matched here, such as the property grid, has nothing to load lazily and is
            // left as it is.
            if (roTab == tpDoc)
            {
                if (rbReload || !bDocsLoaded) ShowPartDocs();
                // oNDocumentTabClick runs on every visit to the documents tab, whether or not the
                // documents were loaded just now.
                oNDocumentTabClick();
            }
            else if (roTab == tpAssoParts)
            {
                if (rbReload || !bAssocLoaded) ShowAssociatedParts();
            }
            else if (roTab == tpShape)
            {
                if (rbReload || !bShapeLoaded) ShowShapeDetails();
            }
            else if (roTab == tpRH)
            {
                if (rbReload || !bRevLoaded) ShowRevisionHistory();
            }
            else if (roTab == tpPartUsedList)
            {
                if (rbReload || !bUsedLoaded) ShowPartUsedList();
            }
        }

        private void tsbClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Close goes through frmPartDetails_FormClosing, so unsaved property or shape
                // edits are still offered for saving.
                this.Close();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsbClose_Click", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void tsbRestore_Click(object sender, EventArgs e)
        {
            try
            {
                WindowState = FormWindowState.Normal;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsbRestore_Click", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void tsbMinimize_Click(object sender, EventArgs e)
        {
            try
            {
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsbMinimize_Click", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // The success message is shown only for result 1; SaveChanges reports its own
                // failures and refusals, so nothing more is shown otherwise.
                if (SaveChanges() == 1)
                    MessageBox.Show(oTools.GetMessage("The part is saved.", Shared.ScreenMsgID.IDS_MSGID_SAVESUCCESSFUL, false),
                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnOk_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void btnOKClose_Click(object sender, EventArgs e)
        {
            try
            {
                // A save that failed or was refused leaves the window open with the edits still in
                // the grid.
                if (SaveChanges() != 1) return;
                // bSaving makes FormClosing return at once, skipping the unsaved-changes prompt
                // for what was just saved; finally resets it whether or not the close goes
                // through.
                bSaving = true;
                // DialogResult.OK lets a caller that showed this window modally know that the part
                // was saved before it closed.
                DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnOKClose_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                bSaving = false;
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnExit_Click", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        #endregion

        #region Loading the part

        /// <summary>
        /// Reloads the part row (oDsPartDetails.Tables[0]) with the control settings and builds the
        /// property grid: the fields of the part's view with their values, its custom characteristics
        /// (IS_CUSTOM 1) and its plant attributes (IS_CUSTOM 2); then applies the user's rights.
        /// </summary>
        private void ShowPartProperties()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Loading part properties...");
                // LoadPartRow returns 0 when the part no longer exists; the grid then keeps its
                // earlier rows, and Load detects the case from the empty part table it left in
                // oDsPartDetails.
                if (LoadPartRow() != 1) return;
                // Rights are read again on every reload, so a status change made through an action
                // of this window is reflected in the editors and items that ValidateEditSecurity
                // enables below.
                ReadRights();

                DataRow oPart = oDsPartDetails.Tables[0].Rows[0];
                DataTable oDtDisplay = BuildPropertyTable(oPart);
                // A new display DataSet replaces the old one, so unsaved edits are discarded.
                // AcceptChanges marks every row Unchanged, although edits are detected by
                // comparing VALUE and KEY_FIELD with ORIGINAL_VALUE and ORIGINAL_KEY, not by row
                // state.
                oDsPartDisplay = new DataSet();
                oDsPartDisplay.Tables.Add(oDtDisplay);
                oDsPartDisplay.AcceptChanges();
                grdPartProperties.DataSource = oDtDisplay.DefaultView;
                grdviewPart.ExpandAllGroups();
                // ValidateEditSecurity needs the rights and the iPartStatus just read, and it
                // reads the part's revision again itself, so it comes last.
                ValidateEditSecurity();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowPartProperties", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Reads the part (PART_MASTER with its genealogy, type, UOM, revision, source, shape and team)
        /// into oDsPartDetails.Tables[0] "PartDetails", and CONFIG_PART into "Controll_Settings".
        /// 1 when the part exists, 0 when not; throws on a database error.
        /// </summary>
        private int LoadPartRow()
        {
            string sErr = string.Empty;
            // Every join is a LEFT JOIN, so a part without a type, UOM, revision entry, source,
            // shape, team or genealogy level is still returned, with DBNull in those columns. The
            // joined names give the property grid its shown values while the ids stay in the
            // PART_MASTER columns.
            DataTable oDtPart = QueryTable("SELECT pm.*, g.genealogy_string, pt.part_type_code, pt.part_type_desc, u.uom, wu.uom AS weight_uom_desc,"
                + " rs.external_rev_no, sm.source_name, sh.shape_code, sh.shape_desc, wt.wf_team_name, lp.part_length, lp.default_doc_geno_key"
                + " FROM part_master pm"
                + " LEFT JOIN genealogy g ON g.geno_key = pm.geno_key"
                + " LEFT JOIN part_type_master pt ON pt.part_type_id = pm.part_type_id"
                + " LEFT JOIN uom_mstr u ON u.uom_code = pm.uom_code"
                + " LEFT JOIN uom_mstr wu ON wu.uom_code = pm.weight_uom"
                + " LEFT JOIN rev_series_dtl_mstr rs ON rs.rev_series_id = pm.rev_series_id AND rs.internal_rev_no = pm.int_rev_no"
                + " LEFT JOIN source_master sm ON sm.source_id = pm.source_id"
                + " LEFT JOIN shape_master sh ON sh.shape_id = pm.shape_id"
                + " LEFT JOIN wf_team_mst wt ON wt.wf_team_id = pm.work_flow_team_id"
                + " LEFT JOIN dp_level_part lp ON lp.geno_key = pm.geno_key"
                + " WHERE pm.part_id = $1", iPartId);
            // The table name lets PutTable find this table on a later reload and refill it in
            // place instead of adding a second copy.
            oDtPart.TableName = "PartDetails";
            // Put in place even when empty, so Load and the handlers that test
            // Tables[0].Rows.Count see that the part is gone.
            PutTable(oDtPart, 0);
            if (oDtPart.Rows.Count == 0) return 0;

            DataRow oPart = oDtPart.Rows[0];
            // The ToInt defaults keep a NULL column from throwing: status 0, genealogy -1,
            // revision 0, image -1. These fields are the state the rest of the window works from.
            iPartStatus = ToInt(oPart["PART_STATUS"], 0);
            iPartGenKey = ToInt(oPart["GENO_KEY"], -1);
            iIntRevNo = ToInt(oPart["INT_REV_NO"], 0);
            sPartNo = oPart["PART_NO"].ToString();
            iImageFileId = ToInt(oPart["IMAGE_ID"], -1);
            int iLength = ToInt(oPart["PART_LENGTH"], 0);
            // A length of zero or less keeps the value iPartLength already had instead of
            // overwriting it.
            if (iLength > 0) iPartLength = iLength;
            iDOC_GENO_KEY = ToInt(oPart["DEFAULT_DOC_GENO_KEY"], -1);

            // Only one row of config_part is read. With no row the table is empty, and
            // tsmAddAD_Click then leaves the document-number setting of the relate dialog at its
            // default.
            DataTable oDtSettings = QueryTable("SELECT part_num_autogen, rev_series_id, doc_no_eqlto_part_no, doc_no_eqlto_part_no_part_type,"
                + " doc_no_eqlto_part_no_geno_code FROM config_part LIMIT 1");
            oDtSettings.TableName = "Controll_Settings";
            // Position 2 makes PutTable add an empty Doc_Details table first when the documents
            // were not loaded yet, so the settings land behind it and the documents keep index 1.
            PutTable(oDtSettings, 2);

            // With change requests required for parts a revise goes through a change request.
            DataTable oDtCr = QueryTable("SELECT is_cr_req_part FROM config_cr LIMIT 1");
            // With no config_cr row, change requests are taken as not required for parts (0).
            iCR4Part = oDtCr.Rows.Count > 0 ? ToInt(oDtCr.Rows[0][0], 0) : 0;

            // A part extended into the session's plant from another plant is only shown there.
            DataTable oDtPlant = QueryTable("SELECT COUNT(*) FROM plant_objects WHERE object_id = $1 AND object_type = $2 AND plant_id = $3 AND operation_type = $4",
                iPartId, PART_OBJECT, oTools.miPlantID, (int)Enumerators.ObjectSharingStatus.Extended);
            // 1 when the part is extended into the session's plant, -1 otherwise; CanEditPart and
            // ValidateEditSecurity compare it with 1. COUNT(*) without GROUP BY yields one row, so
            // Rows[0] is read without a check.
            iIsExtended = ToInt(oDtPlant.Rows[0][0], 0) > 0 ? 1 : -1;
            return 1;
        }

        /// <summary>Puts the table into oDsPartDetails at the given position, replacing the rows of the table of that name.</summary>
        private void PutTable(DataTable roNew, int riPosition)
        {
            // The first table put creates the DataSet that all later tables share.
            if (oDsPartDetails == null) oDsPartDetails = new DataSet();
            // Refilling the existing table keeps every grid and view bound to it, such as
            // gcDocuments on Doc_Details, pointing at live data; adding a new table object would
            // leave those bindings on the old one.
            if (oDsPartDetails.Tables.Contains(roNew.TableName))
            {
                DataTable oOld = oDsPartDetails.Tables[roNew.TableName];
                oOld.Rows.Clear();
                // Columns the new result adds are appended to the old table; columns it no longer
                // has stay, and the imported rows hold DBNull in them.
                foreach (DataColumn oColumn in roNew.Columns)
                    if (!oOld.Columns.Contains(oColumn.ColumnName)) oOld.Columns.Add(oColumn.ColumnName, oColumn.DataType);
                foreach (DataRow oRow in roNew.Rows) oOld.ImportRow(oRow);
                // The imported rows are marked Unchanged, as a freshly loaded table would be.
                oOld.AcceptChanges();
                return;
            }
            // The tables the other pieces read by index (0 part, 1 documents) keep their places:
            // the documents table is created (empty) before any later table.
            if (riPosition > 1 && !oDsPartDetails.Tables.Contains("Doc_Details")) oDsPartDetails.Tables.Add("Doc_Details");
            // Example: the first LoadPartRow puts PartDetails at 0; Controll_Settings then comes
            // with position 2, finds no Doc_Details, so an empty one goes to index 1 and the
            // settings to 2. ShowPartDocs later refills that same table in place.
            oDsPartDetails.Tables.Add(roNew);
        }

        /// <summary>Reads the user's rights on the part (SEC_GENEALOGY_USER) and whether attributes may be edited.</summary>
        private void ReadRights()
        {
            // Each right is one SM_CheckSecurity call for this part and the login, and the six
            // results are kept in fields until the next reload.
            bRightEdit = HasRight(WSecurity.CSecurity.SecurityAccess.MODIFY);
            bRightDelete = HasRight(WSecurity.CSecurity.SecurityAccess.DELETE);
            bRightRevise = HasRight(WSecurity.CSecurity.SecurityAccess.PARTREVISE);
            bRightObsolete = HasRight(WSecurity.CSecurity.SecurityAccess.PARTOBSOLETE);
            bRightRevoke = HasRight(WSecurity.CSecurity.SecurityAccess.PARTREVOKE);
            // The approve right is the Administrator access; ValidateEditSecurity enables Approve,
            // Reject and Release on it.
            bRightApprove = HasRight(WSecurity.CSecurity.SecurityAccess.Administrator);
            // Attribute editing also needs the window not locked (iLockEdit 1) and not opened from
            // a change request, where the part is only picked. SaveChanges, SelectEditor and
            // ShowShapeDetails test this value together with CanEditPart.
            iCanEditAttribute = bRightEdit && iLockEdit != 1 && sFrom != "CR" ? (int)Enumerators.Security.Allowed : (int)Enumerators.Security.Denied;
        }

        private bool HasRight(WSecurity.CSecurity.SecurityAccess reAccess)
        {
            string sErr = string.Empty;
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
            // A new CSecurity is made per check; the error text the check fills is not used, only
            // its yes or no decides.
            return oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Parts, iPartId, oTools.LoginName, reAccess, ref sErr);
        }

        /// <summary>
        /// The rows of the property grid: GROUP_NAME, FIELD_DESC, VALUE (shown), FIELD_NAME,
        /// KEY_FIELD (the stored value), IS_CUSTOM (0 part field, 1 custom characteristic,
        /// 2 plant attribute), IS_MANDATORY, and the values as loaded to find the edits.
        /// </summary>
        private DataTable BuildPropertyTable(DataRow roPart)
        {
            // This table is the grid's data source: one row per shown field, grouped by
            // GROUP_NAME. SL_NO numbers the rows in the order they are added, which
            // btnExportToExcel_Click sorts by so the export follows the grid.
            DataTable oDt = new DataTable("PART_PROPERTIES");
            oDt.Columns.Add("GROUP_NAME", typeof(string));
            oDt.Columns.Add("FIELD_DESC", typeof(string));
            oDt.Columns.Add("VALUE", typeof(string));
            oDt.Columns.Add("FIELD_NAME", typeof(string));
            oDt.Columns.Add("KEY_FIELD", typeof(string));
            oDt.Columns.Add("IS_CUSTOM", typeof(int));
            oDt.Columns.Add("IS_MANDATORY", typeof(int));
            oDt.Columns.Add("SL_NO", typeof(int));
            oDt.Columns.Add("ORIGINAL_VALUE", typeof(string));
            oDt.Columns.Add("ORIGINAL_KEY", typeof(string));

            // The view: the user's personal one, else the node's selected view, else all the
            // node's fields, else the field master.
            DataTable oDtFields = QueryTable("SELECT f.field_name, f.is_mandatory, f.sl_no, f.view_id, ofm.field_description, ogg.group_description"
                + " FROM object_geno_fields_personalize f"
                + " LEFT JOIN object_field_mstr ofm ON ofm.field_name = f.field_name AND ofm.customize_object = f.customize_object"
                + " LEFT JOIN object_geno_group ogg ON ogg.group_id = f.group_id"
                + " WHERE f.geno_key = $1 AND lower(f.login_name) = lower($2) AND f.customize_object = $3 AND COALESCE(f.display, 1) = 1"
                + " AND COALESCE(f.is_custom, 0) = 0 ORDER BY f.sl_no", iPartGenKey, oTools.LoginName, PART_OBJECT);
            // iViewType 1 marks a personal view; it is recomputed here on every build from whether
            // the personal query found fields.
            iViewType = oDtFields.Rows.Count > 0 ? 1 : 0;
            if (oDtFields.Rows.Count == 0)
            {
                // The node's views come ordered with the selected view first, so the first row's
                // VIEW_ID is the selected view when the node has one, else the lowest view id.
                oDtFields = QueryTable("SELECT f.field_name, f.is_mandatory, f.sl_no, f.view_id, ofm.field_description, ogg.group_description, f.is_selected_view"
                    + " FROM object_geno_fields f"
                    + " LEFT JOIN object_field_mstr ofm ON ofm.field_name = f.field_name AND ofm.customize_object = f.customize_object"
                    + " LEFT JOIN object_geno_group ogg ON ogg.group_id = f.group_id"
                    + " WHERE f.geno_key = $1 AND f.customize_object = $2 AND COALESCE(f.display, 1) = 1 AND COALESCE(f.is_custom, 0) = 0"
                    + " ORDER BY COALESCE(f.is_selected_view, 0) DESC, f.view_id, f.sl_no", iPartGenKey, PART_OBJECT);
                if (oDtFields.Rows.Count > 0)
                {
                    int iFirstView = ToInt(oDtFields.Rows[0]["VIEW_ID"], 0);
                    // Filtering on that view and copying with ToTable drops the fields of the
                    // node's other views; the copy keeps the rows in their query order.
                    oDtFields.DefaultView.RowFilter = "VIEW_ID = " + iFirstView;
                    oDtFields = oDtFields.DefaultView.ToTable();
                }
            }
            // With neither a personal nor a node view, every field defined for the part object is
            // shown, ordered by group and name, under view 0.
            if (oDtFields.Rows.Count == 0)
            {
                oDtFields = QueryTable("SELECT ofm.field_name, ofm.is_mandatory, 0 AS sl_no, 0 AS view_id, ofm.field_description, ogg.group_description"
                    + " FROM object_field_mstr ofm LEFT JOIN object_geno_group ogg ON ogg.group_id = ofm.group_id"
                    + " WHERE ofm.customize_object = $1 ORDER BY ofm.group_id, ofm.field_name", PART_OBJECT);
            }
            // iViewID is the view actually shown; nbiPersonalizeView_LinkClicked hands it to the
            // personalize dialog.
            if (oDtFields.Rows.Count > 0) iViewID = ToInt(oDtFields.Rows[0]["VIEW_ID"], 0);
            // Only one of the two view ids is updated per build; the other keeps whatever value it
            // had before.
            if (iViewType == 1) iPersonalizedViewID = iViewID; else iBasicVwID = iViewID;

            // SL_NO keeps counting across the view fields, the status fields, the characteristics
            // and the attributes, so each section follows the one before it.
            int iSlNo = 0;
            foreach (DataRow oField in oDtFields.Rows)
            {
                string sField = oField["FIELD_NAME"].ToString().Trim();
                // A field listed twice in a view is shown once. The apostrophe is doubled so a
                // name containing one still forms a valid DataTable.Select filter.
                if (sField.Length == 0 || oDt.Select("FIELD_NAME = '" + sField.Replace("'", "''") + "'").Length > 0) continue;
                string sValue, sKey;
                GetFieldDisplay(sField, roPart, out sValue, out sKey);
                string sDesc = oField["FIELD_DESCRIPTION"].ToString();
                string sGroup = oField["GROUP_DESCRIPTION"].ToString();
                // The mandatory flag comes from the view row; AddPropertyRow appends " *" to the
                // caption of such a field and SaveChanges refuses to save it empty.
                AddPropertyRow(oDt, sGroup.Length > 0 ? sGroup : "Basic Details", sDesc.Length > 0 ? sDesc : sField, sField, sValue, sKey, 0, ToInt(oField["IS_MANDATORY"], 0), ++iSlNo);
            }
            // A status field is added only when the view has not already shown it, so FIELD_NAME
            // stays unique in the table.
            for (int i = 0; i < sStatusFields.GetLength(0); i++)
            {
                string sField = sStatusFields[i, 0];
                if (oDt.Select("FIELD_NAME = '" + sField + "'").Length > 0) continue;
                string sValue, sKey;
                GetFieldDisplay(sField, roPart, out sValue, out sKey);
                // Apart from the status and its comment, which appear even when blank, a status
                // field with no value is left out of the grid.
                if (sField != "PART_STATUS" && sField != "COMMENT_ON_CURRENT_STATUS" && sValue.Length == 0) continue;
                // Status rows are not mandatory, and their fields are not keys of oSavedFields, so
                // SelectEditor leaves them read-only and SaveChanges never writes them.
                AddPropertyRow(oDt, STATUS_GROUP, sStatusFields[i, 1], sField, sValue, sKey, 0, 0, ++iSlNo);
            }

            // Custom characteristics of the part's node with the part's values at its revision.
            string sErr = string.Empty;
            // The characteristic values are read for the part's node, id and current internal
            // revision, so another revision's values are not shown.
            CustomProperties.Custom oCustom = new CustomProperties.Custom(ref oTools);
            oCustom.OpenShowDialogue = false;
            oDSCustomPart = new DataSet();
            // A result of -1 aborts the whole build through the exception, which
            // ShowPartProperties logs and shows; the grid then keeps its earlier rows.
            if (oCustom.ShowCustomCharValues(iPartGenKey, iPartId, PART_OBJECT, iIntRevNo, ref oDSCustomPart, 1, 0, false, ref sErr, false) == -1)
                throw new Exception(sErr);
            if (oDSCustomPart != null && oDSCustomPart.Tables.Count > 0)
            {
                // Columns the characteristic table may lack are added as text so the reads below,
                // the editors and GetEditedCustomChar find them; a missing value reads as empty,
                // which ToInt turns into its default.
                DataTable oDtChars = oDSCustomPart.Tables[0];
                // Blank rights mean the characteristic may be viewed, added and modified.
                foreach (string sRight in new string[] { "CAN_MODIFY", "CAN_ADD", "CAN_VIEW" })
                    if (!oDtChars.Columns.Contains(sRight)) oDtChars.Columns.Add(sRight, typeof(string));
                // The same for the type, size and value columns read here and when the edits are
                // taken back before a save.
                foreach (string sColumn in new string[] { "IS_OBSOLETE", "LOV_TYPE", "DECIMAL_SIZE", "FIELD_SIZE", "DATA_TYPE", "CHAR_NAME", "CHAR_VALUE" })
                    if (!oDtChars.Columns.Contains(sColumn)) oDtChars.Columns.Add(sColumn, typeof(string));
                oDtChars.AcceptChanges();
                foreach (DataRow oChar in oDtChars.Rows)
                {
                    // An obsolete characteristic is shown only while the part still holds a value
                    // for it; an obsolete one without a value is skipped.
                    if (ToInt(oChar["IS_OBSOLETE"], 0) == 1 && oChar["CHAR_VALUE"].ToString().Length == 0) continue;
                    // A characteristic row shows the characteristic name and keys on FIELD_NAME,
                    // which GetEditedCustomChar and PickCustomLovValue match on; its shown and
                    // stored values are the same text.
                    AddPropertyRow(oDt, CUSTOM_GROUP, oChar["CHAR_NAME"].ToString(), oChar["FIELD_NAME"].ToString(),
                        oChar["CHAR_VALUE"].ToString(), oChar["CHAR_VALUE"].ToString(), 1, ToInt(oChar["IS_MANDATORY"], 0), ++iSlNo);
                }
            }

            // Plant attributes of the part in the session's plant.
            oDsAttributes = new DataSet();
            // The plant rows come from oDsAttributes once ShowAttributes has run; the DataSet is
            // replaced first so rows from an earlier load are not reused.
            ShowAttributes();
            if (oDsAttributes != null && oDsAttributes.Tables.Count > 0)
            {
                DataTable oDtAttr = oDsAttributes.Tables[0];
                foreach (DataRow oAttr in oDtAttr.Rows)
                {
                    // The attribute's label is used when the table has that column and the value
                    // is not empty, else its name.
                    string sCaption = oDtAttr.Columns.Contains("ATTRIBUTE_LABEL") && oAttr["ATTRIBUTE_LABEL"].ToString().Length > 0
                        ? oAttr["ATTRIBUTE_LABEL"].ToString() : oAttr["ATTRIBUTE_NAME"].ToString();
                    // Plant attribute rows carry IS_CUSTOM 2; rpiButton_ButtonClick and
                    // GetEditedAttribute match them back to oDsAttributes by ATTRIBUTE_NAME. A
                    // table without MANDATORY makes none of them mandatory.
                    AddPropertyRow(oDt, PLANT_GROUP, sCaption, oAttr["ATTRIBUTE_NAME"].ToString(), oAttr["CHAR_VALUE"].ToString(),
                        oAttr["CHAR_VALUE"].ToString(), 2, oDtAttr.Columns.Contains("MANDATORY") ? ToInt(oAttr["MANDATORY"], 0) : 0, ++iSlNo);
                }
            }
            iAttributeVisited = 1;
            return oDt;
        }

        private static void AddPropertyRow(DataTable roDt, string rsGroup, string rsDesc, string rsField, string rsValue, string rsKey, int riCustom, int riMandatory, int riSlNo)
        {
            DataRow oRow = roDt.NewRow();
            oRow["GROUP_NAME"] = rsGroup;
            // The asterisk only marks the caption; the mandatory check in SaveChanges reads
            // IS_MANDATORY, not the text.
            oRow["FIELD_DESC"] = riMandatory == 1 ? rsDesc + " *" : rsDesc;
            oRow["VALUE"] = rsValue;
            oRow["FIELD_NAME"] = rsField;
            oRow["KEY_FIELD"] = rsKey;
            oRow["IS_CUSTOM"] = riCustom;
            oRow["IS_MANDATORY"] = riMandatory;
            oRow["SL_NO"] = riSlNo;
            // ORIGINAL_VALUE and ORIGINAL_KEY freeze the values as loaded; HasPropertyChanges and
            // SaveChanges compare against them, so only rows that differ count as edits and are
            // written.
            oRow["ORIGINAL_VALUE"] = rsValue;
            oRow["ORIGINAL_KEY"] = rsKey;
            roDt.Rows.Add(oRow);
        }

        /// <summary>The shown value and the stored value of a part field, from the part row.</summary>
        private void GetFieldDisplay(string rsField, DataRow roPart, out string rsValue, out string rsKey)
        {
            DataTable oDt = roPart.Table;
            rsValue = rsKey = string.Empty;
            // A field stored as an id is shown by the name from its joined column, with the id
            // kept as the key; for example PART_TYPE_CODE shows the type code and keys on
            // PART_TYPE_ID, which SaveChanges writes back.
            switch (rsField.ToUpperInvariant())
            {
                case "GENO_KEY":
                    rsValue = roPart["GENEALOGY_STRING"].ToString(); rsKey = roPart["GENO_KEY"].ToString(); return;
                case "PART_TYPE_CODE":
                    rsValue = roPart["PART_TYPE_CODE"].ToString(); rsKey = roPart["PART_TYPE_ID"].ToString(); return;
                case "UOM":
                    rsValue = roPart["UOM"].ToString(); rsKey = roPart["UOM_CODE"].ToString(); return;
                case "WEIGHT_UOM":
                    rsValue = roPart["WEIGHT_UOM_DESC"].ToString(); rsKey = roPart["WEIGHT_UOM"].ToString(); return;
                case "EXTERNAL_REV_NO":
                    // With no external revision mapped for the series, the internal number is
                    // shown; a part at internal revision 3 without a series entry shows "3".
                    rsValue = roPart["EXTERNAL_REV_NO"].ToString(); rsKey = roPart["INT_REV_NO"].ToString();
                    if (rsValue.Length == 0) rsValue = rsKey;
                    return;
                case "SOURCE_NAME":
                    rsValue = roPart["SOURCE_NAME"].ToString(); rsKey = roPart["SOURCE_ID"].ToString(); return;
                case "SHAPE_CODE":
                    rsValue = roPart["SHAPE_CODE"].ToString(); rsKey = roPart["SHAPE_ID"].ToString(); return;
                case "WF_TEAM_NAME":
                // Both names of the workflow team field give the same display: the team name,
                // keyed by its id.
                case "WORK_FLOW_TEAM_ID":
                    rsValue = roPart["WF_TEAM_NAME"].ToString(); rsKey = roPart["WORK_FLOW_TEAM_ID"].ToString(); return;
                case "PART_STATUS":
                    // The status is shown as text and its key is the same text, not the number; it
                    // is not a saved field, so the key is not written back.
                    rsValue = rsKey = StatusText(ToInt(roPart["PART_STATUS"], 0)); return;
                case "ORDER_ID":
                case "PROJECT_ID":
                    // Both order field names show the part's order links as a comma list of order
                    // numbers, an id standing in where an order has no number, keyed by the
                    // matching list of ids in the same order. SaveChanges splits that key to
                    // rebuild the links; orders 7 and 12 key as "7,12".
                    DataTable oDtOrders = QueryTable("SELECT string_agg(COALESCE(om.order_no, l.order_id::text), ',' ORDER BY l.order_id) AS order_nos,"
                        + " string_agg(l.order_id::text, ',' ORDER BY l.order_id) AS order_ids FROM part_order_link l"
                        + " LEFT JOIN order_master om ON om.order_id = l.order_id WHERE l.part_id = $1", iPartId);
                    if (oDtOrders.Rows.Count > 0)
                    {
                        rsValue = oDtOrders.Rows[0]["ORDER_NOS"].ToString();
                        rsKey = oDtOrders.Rows[0]["ORDER_IDS"].ToString();
                    }
                    return;
            }
            // A field the part query does not return stays blank in both value and key.
            if (!oDt.Columns.Contains(rsField)) return;
            object oValue = roPart[rsField];
            // A flag never set reads as No.
            if (rsField.StartsWith("IS_", StringComparison.OrdinalIgnoreCase))
            {
                // The key is normalised to "1" or "0": any value other than 1, NULL included,
                // counts as No, which is why the flags are handled before the DBNull test below.
                rsKey = ToInt(oValue, 0) == 1 ? "1" : "0";
                rsValue = rsKey == "1" ? "Yes" : "No";
                return;
            }
            // Any other NULL field shows and stores as empty text.
            if (oValue == DBNull.Value) return;
            if (oValue is DateTime)
            {
                DateTime dtValue = (DateTime)oValue;
                // Fields ending in _ON, the audit timestamps, show date and time in the local
                // format; other dates such as VALID_FROM show the date only. The key uses a fixed
                // format that TryParseDate accepts back.
                rsValue = rsField.EndsWith("_ON", StringComparison.OrdinalIgnoreCase) ? dtValue.ToString(oTools.sLocalDateTimeFormat) : dtValue.ToString(oTools.sLocalDateFormat);
                rsKey = dtValue.ToString("yyyy-MM-dd HH:mm:ss");
                return;
            }
            rsValue = rsKey = oValue.ToString();
        }

        /// <summary>The text of a part status: "Work In Progress" for 0, else the status name.</summary>
        private static string StatusText(int riStatus)
        {
            // WIP gets its own wording; every other number prints its enum member name, and a
            // number with no member prints as the number itself. ShowPartDocs uses it for document
            // statuses as well.
            if (riStatus == (int)Enumerators.Part_Status.WIP) return "Work In Progress";
            return ((Enumerators.Part_Status)riStatus).ToString();
        }

        /// <summary>Reloads the part and whatever of it the window shows.</summary>
        private void RefreshPartDetails()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ShowPartProperties();
                ShowPartDocs();
                // The properties and documents are reloaded above; the other flags are cleared so
                // each tab reloads when it is next shown, and ShowTab with reload true refills the
                // tab in view now.
                bAssocLoaded = bShapeLoaded = bRevLoaded = bUsedLoaded = false;
                ShowTab(tcPartDetails.SelectedTab, true);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "RefreshPartDetails", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion

        #region Documents

        /// <summary>
        /// Reads the part's documents (PART_DOCUMENTS with DOC_INFO) and its reserved document
        /// genealogies (DP_OBJECT_LINK_GENO) into oDsPartDetails.Tables[1] "Doc_Details", grouped
        /// LINK / REFER in the documents grid and filtered by cboTF (all, linked, referred).
        /// </summary>
        private void ShowPartDocs()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The table is built column by column so its column names stay what the grid
                // columns and the document handlers read by name; this holds for the association
                // columns as spelled here.
                DataTable oDtDocs = new DataTable("Doc_Details");
                oDtDocs.Columns.Add("LR", typeof(string));
                oDtDocs.Columns.Add("Assoicated ID", typeof(int));
                oDtDocs.Columns.Add("Assoiation Type (Internal)", typeof(int));
                oDtDocs.Columns.Add("COUT_ICON", typeof(int));
                oDtDocs.Columns.Add("DOC_NO", typeof(string));
                oDtDocs.Columns.Add("DOC_DESCRIPTION", typeof(string));
                oDtDocs.Columns.Add("SHEET_NO", typeof(string));
                oDtDocs.Columns.Add("NO_OF_SHEETS", typeof(int));
                oDtDocs.Columns.Add("SHT_SIZE", typeof(string));
                oDtDocs.Columns.Add("SHT_DESC", typeof(string));
                oDtDocs.Columns.Add("DOC_STATUS", typeof(int));
                oDtDocs.Columns.Add("DOC_STATUS_DESC", typeof(string));
                oDtDocs.Columns.Add("INT_REV_NO", typeof(int));
                oDtDocs.Columns.Add("USER_REV_NO", typeof(string));
                oDtDocs.Columns.Add("LINKED_REFERED_DESC", typeof(string));
                oDtDocs.Columns.Add("GENEALOGY_STRING_DESC", typeof(string));
                oDtDocs.Columns.Add("GENO_KEY", typeof(int));
                // "GENO_KEY " with a trailing space is a separate column from GENO_KEY and
                // receives the same value below; renaming either one breaks whatever reads it by
                // that exact name.
                oDtDocs.Columns.Add("GENO_KEY ", typeof(int));
                oDtDocs.Columns.Add("IDOC_ID", typeof(int));
                oDtDocs.Columns.Add("LINK_TYPE", typeof(int));
                oDtDocs.Columns.Add("LINKED_GENO_KEY", typeof(int));
                oDtDocs.Columns.Add("RESERVE_TYPE", typeof(string));
                oDtDocs.Columns.Add("COUT_BY", typeof(string));
                oDtDocs.Columns.Add("DOC_REVNO", typeof(int));
                oDtDocs.Columns.Add("FILE_ID", typeof(int));
                oDtDocs.Columns.Add("FILE_ICONS", typeof(string));

                // Genealogies reserved for the part's documents. The dictionary maps each key to
                // its path, so a key listed twice keeps its last path, and a NULL key becomes -1
                // through ToInt.
                DataTable oDtReserved = QueryTable("SELECT l.linked_geno_key, g.genealogy_string FROM dp_object_link_geno l"
                    + " LEFT JOIN genealogy g ON g.geno_key = l.linked_geno_key WHERE l.object_id = $1 AND l.object = $2 ORDER BY g.genealogy_string",
                    iPartId, PART_OBJECT);
                var oReserved = new Dictionary<int, string>();
                foreach (DataRow oRow in oDtReserved.Rows)
                    oReserved[ToInt(oRow["LINKED_GENO_KEY"], -1)] = oRow["GENEALOGY_STRING"].ToString();

                // The inner join leaves out links whose document row is gone. Rows come ordered by
                // link type, document number and sheet, which sets the order inside the LINK and
                // REFER groups.
                DataTable oDtLinked = QueryTable("SELECT pd.idoc_id, pd.link_type, pd.linked_refered_desc, pd.doc_revno, di.doc_no, di.doc_description,"
                    + " di.sheet_no, di.no_of_sheets, di.sht_size, ds.sht_desc, di.doc_status, di.int_rev_no, di.geno_key, g.genealogy_string,"
                    + " di.cout_by, di.file_id, di.file_icons, COALESCE(di.rev_no_value, di.int_rev_no::text) AS rev_no_value"
                    + " FROM part_documents pd JOIN doc_info di ON di.idoc_id = pd.idoc_id"
                    + " LEFT JOIN doc_size_mstr ds ON ds.sht_size = di.sht_size"
                    + " LEFT JOIN genealogy g ON g.geno_key = di.geno_key"
                    + " WHERE pd.part_id = $1 ORDER BY pd.link_type, di.doc_no, di.sheet_no", iPartId);
                // Reserved genealogies that already have a linked document; the placeholder loop
                // below skips them.
                var oUsedGenos = new HashSet<int>();
                foreach (DataRow oDoc in oDtLinked.Rows)
                {
                    DataRow oRow = oDtDocs.NewRow();
                    int iLinkType = ToInt(oDoc["LINK_TYPE"], 0);
                    int iGeno = ToInt(oDoc["GENO_KEY"], -1);
                    // Any link type other than REFER is listed under LINK, so a new link type
                    // would join the linked group.
                    oRow["LR"] = iLinkType == (int)Enumerators.Part_Obj_Relation.REFER ? "REFER" : "LINK";
                    // The document id goes both into IDOC_ID, which the handlers read, and into
                    // the association id column.
                    oRow["IDOC_ID"] = oRow["Assoicated ID"] = oDoc["IDOC_ID"];
                    oRow["LINK_TYPE"] = oRow["Assoiation Type (Internal)"] = iLinkType;
                    string sCoutBy = oDoc["COUT_BY"].ToString();
                    oRow["COUT_BY"] = sCoutBy;
                    // 0 checked in, 1 checked out by this user, 2 checked out by another user.
                    oRow["COUT_ICON"] = sCoutBy.Length == 0 ? 0 : (string.Equals(sCoutBy, oTools.LoginName, StringComparison.OrdinalIgnoreCase) ? 1 : 2);
                    oRow["DOC_NO"] = oDoc["DOC_NO"];
                    oRow["DOC_DESCRIPTION"] = oDoc["DOC_DESCRIPTION"];
                    oRow["SHEET_NO"] = oDoc["SHEET_NO"];
                    oRow["NO_OF_SHEETS"] = oDoc["NO_OF_SHEETS"];
                    oRow["SHT_SIZE"] = oDoc["SHT_SIZE"];
                    oRow["SHT_DESC"] = oDoc["SHT_DESC"];
                    oRow["DOC_STATUS"] = oDoc["DOC_STATUS"];
                    // The document status is turned into text with the part status names, WIP
                    // becoming "Work In Progress".
                    oRow["DOC_STATUS_DESC"] = StatusText(ToInt(oDoc["DOC_STATUS"], 0));
                    oRow["INT_REV_NO"] = oDoc["INT_REV_NO"];
                    // The shown revision is rev_no_value, or the internal number as text when it
                    // is NULL, from the query's COALESCE.
                    oRow["USER_REV_NO"] = oDoc["REV_NO_VALUE"].ToString();
                    oRow["DOC_REVNO"] = oDoc["DOC_REVNO"];
                    oRow["LINKED_REFERED_DESC"] = oDoc["LINKED_REFERED_DESC"];
                    oRow["GENEALOGY_STRING_DESC"] = oDoc["GENEALOGY_STRING"];
                    oRow["GENO_KEY"] = oDoc["GENO_KEY"];
                    oRow["GENO_KEY "] = oDoc["GENO_KEY"];
                    oRow["FILE_ID"] = oDoc["FILE_ID"];
                    oRow["FILE_ICONS"] = oDoc["FILE_ICONS"];
                    // Linked documents in a genealogy the part reserved are "R", the others "UR".
                    if (iLinkType != (int)Enumerators.Part_Obj_Relation.REFER)
                    {
                        // Example: a linked document in genealogy 40 is "R" and carries
                        // LINKED_GENO_KEY 40 only when 40 is among the reserved keys; otherwise it
                        // is "UR" with no key. Referred documents get no reserve type at all.
                        oRow["RESERVE_TYPE"] = oReserved.ContainsKey(iGeno) ? "R" : "UR";
                        if (oReserved.ContainsKey(iGeno))
                        {
                            oRow["LINKED_GENO_KEY"] = iGeno;
                            oUsedGenos.Add(iGeno);
                        }
                    }
                    oDtDocs.Rows.Add(oRow);
                }
                // A reserved genealogy with no document yet shows as an empty LINK row.
                foreach (KeyValuePair<int, string> oGeno in oReserved)
                {
                    if (oUsedGenos.Contains(oGeno.Key)) continue;
                    DataRow oRow = oDtDocs.NewRow();
                    oRow["LR"] = "LINK";
                    // These placeholder rows have no IDOC_ID, so FocusedDocumentRow and
                    // SelectedDocumentRows do not treat them as documents and the document actions
                    // skip them.
                    oRow["RESERVE_TYPE"] = "R";
                    oRow["LINKED_GENO_KEY"] = oGeno.Key;
                    oRow["GENEALOGY_STRING_DESC"] = oGeno.Value;
                    oDtDocs.Rows.Add(oRow);
                }
                oDtDocs.AcceptChanges();
                // PutTable refills an existing Doc_Details in place, so the grid's binding and its
                // current filter survive a reload.
                PutTable(oDtDocs, 1);
                // The table is taken back from the DataSet rather than using oDtDocs, because
                // PutTable may have copied the rows into the older table instead of adding this
                // one.
                oDtPartDocDetails = oDsPartDetails.Tables["Doc_Details"];
                // Throwing here stops the grid from being bound when the documents are not at the
                // index other code reads them from.
                if (oDsPartDetails.Tables.IndexOf(oDtPartDocDetails) != 1)
                    throw new Exception("The documents of the part are not in their place in the part details.");
                // The filter is applied before binding so the grid opens already filtered as cboTF
                // says.
                ApplyDocumentFilter();
                gcDocuments.DataSource = oDtPartDocDetails.DefaultView;
                gvLink.ExpandAllGroups();
                bDocsLoaded = true;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowPartDocs", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>Shows all, only the linked or only the referred documents, as cboTF says.</summary>
        private void ApplyDocumentFilter()
        {
            if (oDtPartDocDetails == null) return;
            // The filter compares the LR text ShowPartDocs writes. Any index other than the two
            // named ones, -1 included, shows all rows.
            switch (cboTF.SelectedIndex)
            {
                case i_Doc_Show_Link: oDtPartDocDetails.DefaultView.RowFilter = "LR = 'LINK'"; break;
                case i_Doc_Show_Refered: oDtPartDocDetails.DefaultView.RowFilter = "LR = 'REFER'"; break;
                default: oDtPartDocDetails.DefaultView.RowFilter = string.Empty; break;
            }
        }

        private void cboTF_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Before the documents are loaded there is nothing to filter; ShowPartDocs applies
                // the current choice when it runs.
                if (bFormLoading || !bDocsLoaded) return;
                ApplyDocumentFilter();
                // The groups are opened again so the remaining rows are visible without expanding
                // each group by hand.
                gvLink.ExpandAllGroups();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cboTF_SelectedIndexChanged", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void label7_Click(object sender, EventArgs e)
        {
            try
            {
                // The caption of the documents tab reloads the documents.
                ShowPartDocs();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "label7_Click", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        /// <summary>The document row the documents grid has focused (null for a group or empty row).</summary>
        private DataRow FocusedDocumentRow()
        {
            // FocusedView returns whichever view has focus, which may not be gvLink; a view that
            // is not a GridView yields no row.
            GridView oView = gcDocuments.FocusedView as GridView;
            if (oView == null) return null;
            int[] aRows = oView.GetSelectedRows();
            // The first selected row wins over the focused one; with several rows selected this is
            // the first handle GetSelectedRows returns.
            int iHandle = aRows.Length > 0 ? aRows[0] : oView.FocusedRowHandle;
            // Negative handles are group rows or invalid handles, so focusing a LINK or REFER
            // header returns null.
            if (iHandle < 0) return null;
            DataRow oRow = oView.GetDataRow(iHandle);
            // Placeholder rows of reserved genealogies have no IDOC_ID, so they are refused here
            // like group rows.
            if (oRow == null || ToInt(oRow["IDOC_ID"], 0) < 1) return null;
            return oRow;
        }

        /// <summary>The document rows selected in the documents grid.</summary>
        private List<DataRow> SelectedDocumentRows()
        {
            var oRows = new List<DataRow>();
            GridView oView = gcDocuments.FocusedView as GridView;
            if (oView == null) return oRows;
            foreach (int iHandle in oView.GetSelectedRows())
            {
                if (iHandle < 0) continue;
                DataRow oRow = oView.GetDataRow(iHandle);
                // Group rows, placeholders and a row reached twice are skipped, so each document
                // appears once in the result.
                if (oRow != null && ToInt(oRow["IDOC_ID"], 0) > 0 && !oRows.Contains(oRow)) oRows.Add(oRow);
            }
            // With no usable selection the focused document is the fallback, so a single focused
            // row still counts as chosen.
            if (oRows.Count == 0)
            {
                DataRow oFocused = FocusedDocumentRow();
                if (oFocused != null) oRows.Add(oFocused);
            }
            return oRows;
        }

        /// <summary>Opens the details of the focused document (documents grid or document tree) in the document module.</summary>
        private void ShowDocumentDetails()
        {
            int iDocId = -1;
            try
            {
                DataRow oRow = FocusedDocumentRow();
                // The grid row comes first; only when it gives nothing is the first selected node
                // of the document tree used, reading its id from the iXTLDOC_ID column.
                if (oRow != null)
                    iDocId = ToInt(oRow["IDOC_ID"], -1);
                else if (xtlDocs.Selection.Count > 0 && xtlDocs.Selection[0] != null)
                    iDocId = ToInt(xtlDocs.Selection[0].GetValue(iXTLDOC_ID), -1);
                // An id below 1 means neither control offered a document, so the user is told to
                // select one.
                if (iDocId < 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3353"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                oTools.ShowDocDetails(iDocId);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowDocumentDetails", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void gcDocuments_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Double-clicking a group header or a placeholder does nothing, instead of showing
                // the no-selection message.
                if (FocusedDocumentRow() == null) return;
                ShowDocumentDetails();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "gcDocuments_DoubleClick", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void gvLink_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // A right click focuses and selects the row under the mouse, so the menu acts on it.
                igvLinkMouseClicked = 0;
                // igvLinkMouseClicked is reset on every press before this test and set to 1 only
                // for a right click that hits a row.
                if (e.Button != MouseButtons.Right) return;
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo oHit = gvLink.CalcHitInfo(new Point(e.X, e.Y));
                if (oHit == null) return;
                if (oHit.RowHandle != DevExpress.XtraGrid.GridControl.InvalidRowHandle)
                {
                    igvLinkMouseClicked = 1;
                    // A row already in the selection keeps the selection as it is, so a right
                    // click on one of several selected rows lets the menu act on all of them.
                    if (!gvLink.IsRowSelected(oHit.RowHandle))
                    {
                        gvLink.ClearSelection();
                        gvLink.FocusedRowHandle = oHit.RowHandle;
                        gvLink.SelectRow(oHit.RowHandle);
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "gvLink_MouseDown", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void cmnuAD_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // With no part loaded the menu does not open at all.
                if (oDsPartDetails == null || oDsPartDetails.Tables.Count == 0 || oDsPartDetails.Tables[0].Rows.Count == 0)
                {
                    e.Cancel = true;
                    return;
                }
                // Part-level items (add, reserve, remove, delete, update details) need
                // CanEditPart; document-level items depend on the focused row's holder, file and
                // status.
                bool bEdit = CanEditPart();
                DataRow oDoc = FocusedDocumentRow();
                bool bDoc = oDoc != null;
                string sCoutBy = bDoc ? oDoc["COUT_BY"].ToString() : string.Empty;
                bool bMine = sCoutBy.Length > 0 && string.Equals(sCoutBy, oTools.LoginName, StringComparison.OrdinalIgnoreCase);
                bool bFile = bDoc && ToInt(oDoc["FILE_ID"], 0) > 0;
                // Status 0 is treated as in work: check-out and assigning or flushing a workflow
                // need it, and the revise items need any other status.
                bool bDocWip = bDoc && ToInt(oDoc["DOC_STATUS"], 0) == 0;

                tsmDetails.Enabled = bDoc;
                tsmAddAD.Enabled = bEdit;
                tsmReserveGeno.Enabled = bEdit;
                tsmRemoveAD.Enabled = bEdit && bDoc;
                cmnuidelete.Enabled = bEdit;
                tsmCopyAD.Enabled = bFile;
                tsmViewAd.Enabled = bDoc;
                tsmOpenWith.Enabled = bFile;
                // Check-out needs a document in work that nobody holds and a window not locked;
                // check-in and undo need the current user as holder, compared without case.
                tsmcheckOut.Enabled = bDoc && bDocWip && sCoutBy.Length == 0 && iLockEdit != 1;
                tsmcheckIn.Enabled = bMine;
                tsmUndoCheckOut.Enabled = bMine;
                tsmPrintRequest.Enabled = bDoc;
                tsmScanRequest.Enabled = bDoc;
                tsmReviseDoc.Enabled = bDoc && !bDocWip && iLockEdit != 1;
                cmnuireviseForMinorChanges.Enabled = bDoc && !bDocWip && iLockEdit != 1;
                tsmFastTrackRev.Enabled = bDoc && !bDocWip && iLockEdit != 1;
                cmnuiAttachments.Enabled = cmnuimarkups.Enabled = cmnuicommentFiles.Enabled = bDoc;
                cmnuiclientComments.Enabled = cmnuisquadCheckComment.Enabled = cmnuispecterFiles.Enabled = bDoc;
                cmnuiassignWorkflow.Enabled = bDoc && bDocWip && iLockEdit != 1;
                cmnuishowWorkflow.Enabled = bDoc;
                cmnuiflushWorkflow.Enabled = bDoc && bDocWip && iLockEdit != 1;
                tsmupdateDocumentDetails.Enabled = bEdit && bDoc;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuAD_Opening", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void tsmDetails_Click(object sender, EventArgs e)
        {
            ShowDocumentDetails();
        }

        private void tsmViewAd_Click(object sender, EventArgs e)
        {
            try
            {
                List<DataRow> oDocs = SelectedDocumentRows();
                if (oDocs.Count == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3353"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Each selected document's file opens in the program the system has for its type.
                foreach (DataRow oDoc in oDocs)
                {
                    // Each document is fetched and opened in turn; an error stops the loop at that
                    // document while the ones already opened stay open.
                    oTools.Msg("Viewing " + oDoc["DOC_NO"]);
                    OpenDocumentFile(oDoc, false);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmViewAd_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Fetches a document's file into a temporary folder and opens it: with the program the system has for its type,
        /// or with the program the user picks (rbChooseProgram, or when the system has none). The local file.
        /// </summary>
        private string OpenDocumentFile(DataRow roDoc, bool rbChooseProgram)
        {
            // Each document gets its own temporary subfolder named by its IDOC_ID, so two
            // documents whose files share a name do not overwrite each other.
            string sFolder = Path.Combine(Path.GetTempPath(), "PartMaster", roDoc["IDOC_ID"].ToString());
            Directory.CreateDirectory(sFolder);
            string sPath = Path.Combine(sFolder, DocumentFileName(roDoc));
            // A file left from an earlier view is deleted first, so the existence check in
            // FetchDocumentFile cannot pass on a stale copy.
            if (File.Exists(sPath)) File.Delete(sPath);
            string sErr = string.Empty;
            Cursor.Current = Cursors.WaitCursor;
            // A failed fetch throws with its reason; the caller's finally then resets the wait
            // cursor set above.
            if (!FetchDocumentFile(roDoc, sPath, ref sErr)) throw new Exception(sErr);
            Cursor.Current = Cursors.Default;
            if (!rbChooseProgram)
            {
                try
                {
                    // UseShellExecute opens the file with the program registered for its type; the
                    // return skips the chooser below.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(sPath) { UseShellExecute = true });
                    return sPath;
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // The system has no program for the file's type: the user picks one.
                }
            }
            // Reached when the user asked to choose a program, or when the shell had none for the
            // type; cancelling the dialog leaves the file fetched but not opened.
            using (OpenFileDialog oProgram = new OpenFileDialog())
            {
                oProgram.Title = "Open " + Path.GetFileName(sPath) + " with";
                oProgram.CheckFileExists = true;
                if (oProgram.ShowDialog(this) == DialogResult.OK)
                    System.Diagnostics.Process.Start(oProgram.FileName, "\"" + sPath + "\"");
            }
            // The local path is returned in every case; the callers here do not use it.
            return sPath;
        }

        private void tsmAddAD_Click(object sender, EventArgs e)
        {
            frmRelateObject oFrmRelate = null;
            try
            {
                if (!CanEditPart())
                {
                    ShowNoEditMessage();
                    return;
                }
                string sMessage = string.Empty;
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                // Only -1 together with a message stops the action; -1 with no message lets it go
                // on.
                if (oDocTools.CheckExtendedObjects(PART_OBJECT, "Add Document to", iPartId, ref sMessage) == -1 && sMessage.Length > 0)
                    throw new Exception(sMessage);

                // The relation follows the group the user is in (or the filter): referred, else linked.
                Enumerators.Part_Obj_Relation eRelation = Enumerators.Part_Obj_Relation.Link;
                DataRow oFocused = FocusedGridRow();
                if ((oFocused != null && oFocused["LR"].ToString() == "REFER") || cboTF.SelectedIndex == i_Doc_Show_Refered)
                    eRelation = Enumerators.Part_Obj_Relation.REFER;

                DataRow oPart = oDsPartDetails.Tables[0].Rows[0];
                // The relate dialog gets a copy of the whole part DataSet, so whatever it changes
                // there does not reach the window's own tables.
                DataSet oDsObjects = oDsPartDetails.Copy();
                oFrmRelate = new frmRelateObject(ref oTools, iPartId, sPartNo, oPart["PART_DESC"].ToString(), eRelation, ref oDsObjects);
                // The part's row goes along (a copy: referring clears it) with the document node and number rules.
                oFrmRelate.oDsPartInfo = new DataSet();
                // The part row is copied on its own as well, for the same reason.
                oFrmRelate.oDsPartInfo.Tables.Add(oDsPartDetails.Tables[0].Copy());
                oFrmRelate.iDocGen = iDOC_GENO_KEY;
                // The document node's path is looked up only when the part's genealogy level sets
                // a default document node.
                if (iDOC_GENO_KEY > 0)
                {
                    DataTable oDtGeno = QueryTable("SELECT genealogy_string FROM genealogy WHERE geno_key = $1", iDOC_GENO_KEY);
                    if (oDtGeno.Rows.Count > 0) oFrmRelate.sDocGenealogyString = oDtGeno.Rows[0][0].ToString();
                }
                // Without config_part settings the number-equals-part-number code is left at the
                // dialog's default.
                if (oDsPartDetails.Tables.Contains("Controll_Settings") && oDsPartDetails.Tables["Controll_Settings"].Rows.Count > 0)
                    oFrmRelate.IDocNumberEQLToPartNoGenoCode = ToInt(oDsPartDetails.Tables["Controll_Settings"].Rows[0]["DOC_NO_EQLTO_PART_NO_GENO_CODE"], 0);
                oFrmRelate.StartPosition = FormStartPosition.CenterScreen;
                oFrmRelate.ShowDialog();
                // iObjID above 0 means the dialog related a document; only then are the list and
                // the explorer refreshed.
                if (oFrmRelate.iObjID > 0)
                {
                    ShowPartDocs();
                    Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.REFRESH_EXPLORER);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmAddAD_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                // Disposed in finally because ShowDialog does not dispose the form it shows.
                if (oFrmRelate != null) oFrmRelate.Dispose();
            }
        }

        /// <summary>The data row the documents grid has focused, document or empty placeholder row.</summary>
        private DataRow FocusedGridRow()
        {
            GridView oView = gcDocuments.FocusedView as GridView;
            // Unlike FocusedDocumentRow this also returns placeholder rows, so focusing a reserved
            // genealogy row counts as being in the LINK group.
            if (oView == null || oView.FocusedRowHandle < 0) return null;
            return oView.GetDataRow(oView.FocusedRowHandle);
        }

        private void tsmRemoveAD_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                // The selection is checked before the edit right, so with nothing selected the
                // user gets the no-selection message first.
                List<DataRow> oDocs = SelectedDocumentRows();
                if (oDocs.Count == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3353"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (!CanEditPart())
                {
                    ShowNoEditMessage();
                    return;
                }
                string sMessage = string.Empty;
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                if (oDocTools.CheckExtendedObjects(PART_OBJECT, "Remove Document from", iPartId, ref sMessage) == -1 && sMessage.Length > 0)
                    throw new Exception(sMessage);
                // The default button is No, so Enter does not remove anything.
                if (MessageBox.Show(oTools.GetMessage("Do you want to remove the relation of the selected document(s) with the part?", 286, false),
                        oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;

                // Only the relation goes: the documents themselves stay.
                if (oTools.DBTransaction("B", ref sErr) != 1) throw new Exception(sErr);
                try
                {
                    // A single checked-out document aborts the whole removal: the throw reaches
                    // the inner catch, which rolls back the rows already deleted in this loop.
                    foreach (DataRow oDoc in oDocs)
                    {
                        if (oDoc["COUT_BY"].ToString().Length > 0)
                            throw new Exception("The document " + oDoc["DOC_NO"] + " is checked out by " + oDoc["COUT_BY"] + ", it cannot be removed.");
                        ExecuteSql("DELETE FROM part_documents WHERE part_id = $1 AND idoc_id = $2", iPartId, ToInt(oDoc["IDOC_ID"], -1));
                    }
                    // The part's last-edited stamp is updated in the same transaction as the
                    // deletions.
                    ExecuteSql("UPDATE part_master SET last_edited_by = $2, last_edited_on = LOCALTIMESTAMP WHERE part_id = $1", iPartId, oTools.LoginName);
                    if (oTools.DBTransaction("C", ref sErr) != 1) throw new Exception(sErr);
                }
                catch
                {
                    string sRollback = string.Empty;
                    // The rollback's own error text is not used, so the exception that caused it
                    // is the one rethrown and shown.
                    oTools.DBTransaction("R", ref sRollback);
                    throw;
                }
                ShowPartDocs();
                Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.REFRESH_EXPLORER);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmRemoveAD_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>Copies the stored file of a document to the given path (FileManager); false with the reason.</summary>
        private bool FetchDocumentFile(DataRow roDoc, string rsPath, ref string rsErr)
        {
            int iFileId = ToInt(roDoc["FILE_ID"], 0);
            if (iFileId < 1)
            {
                rsErr = "The document " + roDoc["DOC_NO"] + " has no file.";
                return false;
            }
            FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
            rsErr = string.Empty;
            // Success is judged by the file appearing at the path rather than by the copy's
            // return; a copy that fails without a message gets a generic one naming the document.
            oFileManager.Copy(iFileId, rsPath, ref rsErr);
            if (!File.Exists(rsPath))
            {
                if (rsErr.Length == 0) rsErr = "Failed to retrieve the file of the document " + roDoc["DOC_NO"] + ".";
                return false;
            }
            return true;
        }

        /// <summary>The file name a document's file gets locally: number, sheet and the file type.</summary>
        private static string DocumentFileName(DataRow roDoc)
        {
            // Example: DOC_NO "A/1", sheet 2 and FILE_ICONS ".PDF" give "A_1_2.pdf" on Windows,
            // where '/' is an invalid file-name character.
            string sName = roDoc["DOC_NO"].ToString();
            if (roDoc["SHEET_NO"].ToString().Length > 0) sName += "_" + roDoc["SHEET_NO"];
            foreach (char cInvalid in Path.GetInvalidFileNameChars()) sName = sName.Replace(cInvalid, '_');
            // FILE_ICONS holds the file type here; when it is empty the name has no extension.
            string sType = roDoc["FILE_ICONS"].ToString().Trim().TrimStart('.');
            return sType.Length > 0 ? sName + "." + sType.ToLowerInvariant() : sName;
        }

        private void tsmCopyAD_Click(object sender, EventArgs e)
        {
            try
            {
                List<DataRow> oDocs = SelectedDocumentRows();
                if (oDocs.Count == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3353"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // A copy of each selected document's file goes into the folder the user picks.
                using (FolderBrowserDialog oFolder = new FolderBrowserDialog())
                {
                    oFolder.Description = "Copy the document files to";
                    if (oFolder.ShowDialog(this) != DialogResult.OK || oFolder.SelectedPath.Length == 0) return;
                    Cursor.Current = Cursors.WaitCursor;
                    var oFailed = new StringBuilder();
                    int iCopied = 0;
                    // Failures are collected per document instead of stopping the loop, then
                    // reported together with the number copied.
                    foreach (DataRow oDoc in oDocs)
                    {
                        string sErr = string.Empty;
                        if (FetchDocumentFile(oDoc, Path.Combine(oFolder.SelectedPath, DocumentFileName(oDoc)), ref sErr)) iCopied++;
                        else oFailed.AppendLine(sErr);
                    }
                    Cursor.Current = Cursors.Default;
                    // The icon turns to a warning when any document failed, with each reason on
                    // its own line.
                    MessageBox.Show(iCopied + " file(s) copied to " + oFolder.SelectedPath + "." + (oFailed.Length > 0 ? "\n\n" + oFailed : string.Empty),
                        oTools.ApplicationName, MessageBoxButtons.OK, oFailed.Length > 0 ? MessageBoxIcon.Exclamation : MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmCopyAD_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void tsmOpenWith_Click(object sender, EventArgs e)
        {
            try
            {
                DataRow oDoc = FocusedDocumentRow();
                if (oDoc == null)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3353"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The file is fetched into a temporary folder and opened with the program the user picks.
                OpenDocumentFile(oDoc, true);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmOpenWith_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>The folder a user's checked-out document files are kept in.</summary>
        private string CheckOutFolder()
        {
            // The user's local application data folder is preferred and the temporary folder is
            // the fallback; CreateDirectory does nothing when the folder exists.
            string sBase = string.IsNullOrEmpty(oTools.LocalUserAppDataPath) ? Path.GetTempPath() : oTools.LocalUserAppDataPath;
            string sFolder = Path.Combine(sBase, "CheckOut");
            Directory.CreateDirectory(sFolder);
            return sFolder;
        }

        private void tsmcheckOut_Click(object sender, EventArgs e)
        {
            try
            {
                DataRow oDoc = FocusedDocumentRow();
                if (oDoc == null)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3353"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                int iDocId = ToInt(oDoc["IDOC_ID"], -1);
                // The status is checked on the loaded row even though the menu already disables
                // the item for other statuses.
                if (ToInt(oDoc["DOC_STATUS"], 0) != 0)
                    throw new Exception("Only a document in work can be checked out; " + oDoc["DOC_NO"] + " is " + oDoc["DOC_STATUS_DESC"] + ".");
                string sErr = string.Empty;
                WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                // The edit right on the document's genealogy is checked, passed as the Part
                // object; a document without a node skips the check.
                if (ToInt(oDoc["GENO_KEY"], 0) > 0 && !oSecurity.SM_CheckGenealogySecurity(NucleusEnumerators.Nucleus_Objects.Part, ToInt(oDoc["GENO_KEY"], 0),
                        oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Edit, ref sErr))
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The lock is taken only when nobody holds it.
                int iRows = ExecuteSql("UPDATE doc_info SET cout_by = $1, cout_on = LOCALTIMESTAMP WHERE idoc_id = $2 AND cout_by IS NULL", oTools.LoginName, iDocId);
                // Zero rows changed means someone else took the lock since the list was read; the
                // list is refreshed to show the holder before the error is raised.
                if (iRows == 0)
                {
                    string sTaken = "The document " + oDoc["DOC_NO"] + " is checked out by another user.";
                    ShowPartDocs();
                    throw new Exception(sTaken);
                }
                string sMessage = "The document " + oDoc["DOC_NO"] + " is checked out.";
                if (ToInt(oDoc["FILE_ID"], 0) > 0)
                {
                    // The working copy is named by document id and file name, the same path
                    // tsmcheckIn_Click and tsmUndoCheckOut_Click look for.
                    string sPath = Path.Combine(CheckOutFolder(), iDocId + "_" + DocumentFileName(oDoc));
                    if (File.Exists(sPath)) File.Delete(sPath);
                    // A failed fetch does not release the lock: the document stays checked out and
                    // the message says why no file was copied.
                    if (FetchDocumentFile(oDoc, sPath, ref sErr)) sMessage += "\nIts file is copied to " + sPath + ".";
                    else sMessage += "\n" + sErr;
                }
                ShowPartDocs();
                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmcheckOut_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void tsmcheckIn_Click(object sender, EventArgs e)
        {
            try
            {
                DataRow oDoc = FocusedDocumentRow();
                if (oDoc == null) return;
                int iDocId = ToInt(oDoc["IDOC_ID"], -1);
                // The holder is compared with the row as last loaded; the UPDATE below again
                // matches only a lock the user still holds.
                if (!string.Equals(oDoc["COUT_BY"].ToString(), oTools.LoginName, StringComparison.OrdinalIgnoreCase))
                    throw new Exception("The document " + oDoc["DOC_NO"] + " is not checked out by you.");
                if (MessageBox.Show("Check in the document " + oDoc["DOC_NO"] + "?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                // The working copy (edited in the check-out folder) becomes the document's file.
                string sErr = string.Empty;
                string sPath = Path.Combine(CheckOutFolder(), iDocId + "_" + DocumentFileName(oDoc));
                // Without a working copy only the lock is released and the stored file is left as
                // it was.
                if (File.Exists(sPath))
                {
                    int iFileId = ToInt(oDoc["FILE_ID"], 0);
                    // The file id Store leaves in iFileId is written back to doc_info, so the
                    // document points at the stored working copy.
                    if (new FileManager.FileManager(ref oTools).Store(ref iFileId, sPath, ref sErr) != 1) throw new Exception(sErr);
                    ExecuteSql("UPDATE doc_info SET file_id = $1 WHERE idoc_id = $2", iFileId, iDocId);
                    // The working copy is deleted only after the store and the update succeeded,
                    // so a failure keeps the user's edits on disk.
                    File.Delete(sPath);
                }
                // The lock is cleared only while the current user holds it, compared without case.
                ExecuteSql("UPDATE doc_info SET cout_by = NULL, cout_on = NULL WHERE idoc_id = $1 AND lower(cout_by) = lower($2)", iDocId, oTools.LoginName);
                string sMessage = "The document " + oDoc["DOC_NO"] + " is checked in.";
                ShowPartDocs();
                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmcheckIn_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void tsmUndoCheckOut_Click(object sender, EventArgs e)
        {
            try
            {
                DataRow oDoc = FocusedDocumentRow();
                if (oDoc == null) return;
                int iDocId = ToInt(oDoc["IDOC_ID"], -1);
                if (!string.Equals(oDoc["COUT_BY"].ToString(), oTools.LoginName, StringComparison.OrdinalIgnoreCase))
                    throw new Exception("The document " + oDoc["DOC_NO"] + " is not checked out by you.");
                if (MessageBox.Show("Undo the check out of " + oDoc["DOC_NO"] + "? The changes of its working copy are lost.", oTools.ApplicationName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
                // The lock is released before the working copy is deleted, so a file that cannot
                // be deleted still leaves the document checked in.
                ExecuteSql("UPDATE doc_info SET cout_by = NULL, cout_on = NULL WHERE idoc_id = $1 AND lower(cout_by) = lower($2)", iDocId, oTools.LoginName);
                string sPath = Path.Combine(CheckOutFolder(), iDocId + "_" + DocumentFileName(oDoc));
                if (File.Exists(sPath)) File.Delete(sPath);
                ShowPartDocs();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmUndoCheckOut_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>Hands each selected document to the document module (its details window serves the request).</summary>
        private void RequestDocuments(string rsRequest)
        {
            List<DataRow> oDocs = SelectedDocumentRows();
            if (oDocs.Count == 0)
            {
                MessageBox.Show(MsgManager.GetMessage("M_3353"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            foreach (DataRow oDoc in oDocs)
            {
                oTools.Msg(rsRequest + ": " + oDoc["DOC_NO"]);
                // Every request opens the document's details window; the request name appears only
                // in the status text.
                oTools.ShowDocDetails(ToInt(oDoc["IDOC_ID"], -1));
            }
            oTools.Msg();
        }

        private void tsmPrintRequest_Click(object sender, EventArgs e)
        {
            try
            {
                RequestDocuments("Print request");
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmPrintRequest_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void tsmScanRequest_Click(object sender, EventArgs e)
        {
            try
            {
                RequestDocuments("Scan request");
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmScanRequest_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void cmnuiAttachments_Click(object sender, EventArgs e)
        {
            try
            {
                RequestDocuments("Attachments");
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuiAttachments_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void tsmupdateDocumentDetails_Click(object sender, EventArgs e)
        {
            try
            {
                DataRow oDoc = FocusedDocumentRow();
                if (oDoc == null)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3353"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (!CanEditPart())
                {
                    ShowNoEditMessage();
                    return;
                }
                // The relation gets a new description and the document's present revision.
                Utilities.frmInputBox oInputBox = new Utilities.frmInputBox(ref oTools, false);
                // The prompt says "Referred" or "Linked" from the row's group.
                oInputBox.lblPrompt.Text = (oDoc["LR"].ToString() == "REFER" ? "Referred" : "Linked") + " description of " + oDoc["DOC_NO"];
                oInputBox.Text = "Update Document Details";
                oInputBox.StartPosition = FormStartPosition.CenterScreen;
                oInputBox.ShowDialog();
                string sDescription = oInputBox.PropInputText;
                // A null result stops without writing; an empty text is written as an empty
                // description.
                if (sDescription == null) return;
                // The same UPDATE moves doc_revno to the document's current internal revision, so
                // the relation now records that revision.
                ExecuteSql("UPDATE part_documents pd SET linked_refered_desc = $1, doc_revno = di.int_rev_no FROM doc_info di"
                    + " WHERE di.idoc_id = pd.idoc_id AND pd.part_id = $2 AND pd.idoc_id = $3", sDescription, iPartId, ToInt(oDoc["IDOC_ID"], -1));
                ShowPartDocs();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmupdateDocumentDetails_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// These five wrappers differ only in the status caption; each opens the document's details
        /// window through ShowDocumentInModule.
        /// </summary>
        private void DocumentDetailsSpectorFile(DataSet roDsSelectedFiles)
        {
            ShowDocumentsInModule(roDsSelectedFiles, "Spector files");
        }

        private void DocumentDetailsComments(DataSet roDsSelectedFiles)
        {
            ShowDocumentsInModule(roDsSelectedFiles, "Comment files");
        }

        private void DocumentDetailsSquadCheckComments(int riIdocId)
        {
            ShowDocumentInModule(riIdocId, "Squad check comments");
        }

        private void DocumentDetailsClientComments(int riIdocId)
        {
            ShowDocumentInModule(riIdocId, "Client comments");
        }

        private void DocumentDetailsMarkups(int riIdocId)
        {
            ShowDocumentInModule(riIdocId, "Markups");
        }

        /// <summary>Opens each document of the IDOC_ID table in the document module, whose details show the asked part of it.</summary>
        private void ShowDocumentsInModule(DataSet roDsSelectedFiles, string rsWhat)
        {
            // Only table 0 is read, and each of its rows needs an IDOC_ID column.
            if (roDsSelectedFiles == null || roDsSelectedFiles.Tables.Count == 0) return;
            foreach (DataRow oRow in roDsSelectedFiles.Tables[0].Rows)
                ShowDocumentInModule(ToInt(oRow["IDOC_ID"], -1), rsWhat);
        }

        private void ShowDocumentInModule(int riIdocId, string rsWhat)
        {
            try
            {
                // An id below 1 gets the no-selection message instead of a details window.
                if (riIdocId < 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3353"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                oTools.Msg(rsWhat + " of document " + riIdocId);
                oTools.ShowDocDetails(riIdocId);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowDocumentInModule", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oTools.Msg();
            }
        }

        /// <summary>Assigns a workflow team, picked by the user, to a document of the part and starts it.</summary>
        private void AssignWorkflow(int riIdocId)
        {
            string sErr = string.Empty;
            try
            {
                if (riIdocId < 1) return;
                Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
                bool bHasWorkflow = false;
                int iTasks = 0;
                // A negative result is an error; a document that already has a workflow is left
                // alone with a message.
                if (oWorkFlow.HasWorkFlow(riIdocId, "DOC", ref bHasWorkflow, ref iTasks, ref sErr) < 0) throw new Exception(sErr);
                if (bHasWorkflow)
                {
                    MessageBox.Show("The document already has a workflow.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // No team with no error text means the user cancelled, so nothing more is said.
                int iTeamId = PickWorkflowTeam(ref sErr);
                if (iTeamId < 1)
                {
                    if (sErr.Length > 0) throw new Exception(sErr);
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Processing workflow requirements...");
                // The run is keyed by "DOC" and the document id; the genealogy argument is 0 here,
                // where the part version passes the part's genealogy.
                if (oWorkFlow.Assign(riIdocId, "DOC", iTeamId, -2, 0, 0, 0, 1, 0, new DataSet(), string.Empty, 0, ref sErr) == -1)
                    throw new Exception(sErr);
                MessageBox.Show("The workflow is assigned to the document.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AssignWorkflow", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>Lets the user pick a workflow team (Workflow.CommonSearch); its WF_TEAM_ID, or -1.</summary>
        private int PickWorkflowTeam(ref string rsErr)
        {
            DataSet oDsTeam = new DataSet();
            Workflow.CommonSearch oSearch = new Workflow.CommonSearch(ref oTools);
            // Only the first row of the search result is used.
            if (oSearch.Get_WFTeam(ref oDsTeam, ref rsErr) != 1 || oDsTeam == null || oDsTeam.Tables.Count == 0 || oDsTeam.Tables[0].Rows.Count == 0)
                return -1;
            DataRow oTeam = oDsTeam.Tables[0].Rows[0];
            // The result may carry the team id directly; otherwise the team is looked up by its
            // trimmed name and the first matching row gives the id.
            if (oTeam.Table.Columns.Contains("WF_TEAM_ID") && ToInt(oTeam["WF_TEAM_ID"], -1) > 0) return ToInt(oTeam["WF_TEAM_ID"], -1);
            DataTable oDtTeam = QueryTable("SELECT wf_team_id FROM wf_team_mst WHERE wf_team_name = $1", oTeam["WF_TEAM_NAME"].ToString().Trim());
            return oDtTeam.Rows.Count > 0 ? ToInt(oDtTeam.Rows[0][0], -1) : -1;
        }

        /// <summary>Flushes (removes) the workflow run of a document after confirmation.</summary>
        private void FlushDocWorkflow(int riIdocId)
        {
            string sErr = string.Empty;
            try
            {
                if (riIdocId < 1) return;
                Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
                bool bHasWorkflow = false;
                int iTasks = 0;
                // A negative result is an error; a document without a workflow gets message M_2200
                // and nothing is removed.
                if (oWorkFlow.HasWorkFlow(riIdocId, "DOC", ref bHasWorkflow, ref iTasks, ref sErr) < 0) throw new Exception(sErr);
                if (!bHasWorkflow)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2200"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // As for a part: a user the workflow waits for needs full access in it, anyone else may change the part.
                int iFullAccess = -1;
                bool bInStage = false;
                // The ?: takes the whole && as its condition. A user in the active stage is
                // refused when GetUserAccess succeeds with iFullAccess 0; anyone else, or a failed
                // stage check, is refused when CanEditPart is false.
                if (oWorkFlow.CurrUsrInActStage(riIdocId, "DOC", ref bInStage, ref sErr) > 0 && bInStage
                        ? oWorkFlow.GetUserAccess("DOC", riIdocId, ref iFullAccess, ref sErr) == 1 && iFullAccess == 0 : !CanEditPart())
                {
                    ShowNoEditMessage();
                    return;
                }
                if (MessageBox.Show(oTools.GetMessage("Do you want to Flush Workflow, Yes or No?", 220, false), oTools.ApplicationName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
                // The default button of the question above is No, so Enter keeps the workflow.
                RemoveWorkflowRuns("DOC", riIdocId);
                MessageBox.Show("The workflow of the document is flushed.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FlushDocWorkflow", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>Deletes the workflow runs of an object with their routing and stage rows, in one transaction.</summary>
        private void RemoveWorkflowRuns(string rsObjectType, int riObjectId)
        {
            string sErr = string.Empty;
            if (oTools.DBTransaction("B", ref sErr) != 1) throw new Exception(sErr);
            try
            {
                // The children are deleted first: stage status rows found through their routing,
                // then the routing history, then the runs, so no row is left referring to a
                // deleted parent.
                ExecuteSql("DELETE FROM wf_run_stage_status WHERE routing_id IN (SELECT h.routing_id FROM wf_run_routing_history h"
                    + " JOIN wf_run r ON r.run_id = h.run_id WHERE r.object_type = $1 AND r.object_id = $2)", rsObjectType, riObjectId);
                ExecuteSql("DELETE FROM wf_run_routing_history WHERE run_id IN (SELECT run_id FROM wf_run WHERE object_type = $1 AND object_id = $2)",
                    rsObjectType, riObjectId);
                ExecuteSql("DELETE FROM wf_run WHERE object_type = $1 AND object_id = $2", rsObjectType, riObjectId);
                if (oTools.DBTransaction("C", ref sErr) != 1) throw new Exception(sErr);
            }
            catch
            {
                string sRollback = string.Empty;
                oTools.DBTransaction("R", ref sRollback);
                // Any failure rolls back all three deletions and rethrows for the caller to
                // report.
                throw;
            }
        }

        #endregion

        #region Workflow

        /// <summary>
        /// Assigns the part to its workflow team (PART_MASTER.WORK_FLOW_TEAM_ID, else one the user
        /// picks) and starts the workflow. 1 on success, -1 with the reason in rsErrMsg (empty when
        /// the user cancelled).
        /// </summary>
        private int AssignWorkflow(ref string rsErrMsg)
        {
            string sErr = string.Empty;
            try
            {
                rsErrMsg = string.Empty;
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Processing workflow requirements...");
                Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
                bool bHasWorkflow = false;
                int iTasks = 0;
                // "PRT" keys the part's runs in the workflow tables, the same value the reassign
                // query matches on r.object_type.
                if (oWorkFlow.HasWorkFlow(iPartId, "PRT", ref bHasWorkflow, ref iTasks, ref sErr) < 0) throw new Exception(sErr);
                if (bHasWorkflow)
                {
                    rsErrMsg = "A workflow is already assigned to this part.";
                    return -1;
                }
                int iTeamId = -1;
                // The team stored on the part is preferred; a part without one gets the team the
                // user picks, which is written to the part before the assignment.
                if (oDsPartDetails != null && oDsPartDetails.Tables.Count > 0 && oDsPartDetails.Tables[0].Rows.Count > 0)
                    iTeamId = ToInt(oDsPartDetails.Tables[0].Rows[0]["WORK_FLOW_TEAM_ID"], -1);
                if (iTeamId < 1)
                {
                    iTeamId = PickWorkflowTeam(ref sErr);
                    if (iTeamId < 1)
                    {
                        rsErrMsg = sErr;
                        return -1;
                    }
                    ExecuteSql("UPDATE part_master SET work_flow_team_id = $1 WHERE part_id = $2", iTeamId, iPartId);
                }
                sErr = string.Empty;
                // The call mirrors the document version except that the part's genealogy is
                // passed; -1 fails the method with the error text or a generic message.
                if (oWorkFlow.Assign(iPartId, "PRT", iTeamId, -2, 0, 0, iPartGenKey, 1, 0, new DataSet(), string.Empty, 0, ref sErr) == -1)
                {
                    rsErrMsg = sErr.Length > 0 ? sErr : "Failed to assign the workflow.";
                    return -1;
                }
                // The cached workflow data is dropped and the part row reread so the team and
                // state the window holds are current.
                oDsWorkFlowData = null;
                LoadPartRow();
                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AssignWorkflow", this.Name, "PartMaster");
                }
                catch { }
                rsErrMsg = ex.Message;
                return -1;
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Flushes the part's workflow: its runs with their routing and stage rows go. Called after
        /// the user confirmed (flush, or delete of a part under workflow).
        /// </summary>
        private void FlushWorkflow()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Flushing workflow...");
                RemoveWorkflowRuns("PRT", iPartId);
                oDsWorkFlowData = null;
                // The workspace marker and oDsData are reset together with the runs, as
                // nbiReject_LinkClicked does after its own removal.
                CalledFromWorkspace = 0;
                if (oDsData != null) oDsData.Tables.Clear();
                // The part itself may be gone (delete): then nothing more is shown.
                DataTable oDtPart = QueryTable("SELECT COUNT(*) FROM part_master WHERE part_id = $1", iPartId);
                // With the part still present, Show Workflow is made visible again and the task
                // workflow item hidden; after a delete nothing is shown.
                if (ToInt(oDtPart.Rows[0][0], 0) > 0)
                {
                    nbiShowWF.Visible = true;
                    navBarItemTaskWorkflow.Visible = false;
                    MessageBox.Show("The workflow of the part is flushed.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FlushWorkflow", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        private void navBarItemTaskWorkflow_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                // The part is a deliverable of a WBS task whose team gives it its workflow: the
                // part's run under that workflow is shown, else the task it waits for.
                if (oWBSTools == null) oWBSTools = new WBSPublicTools(ref oTools);
                int iTaskId = -1;
                string sTaskName = string.Empty;
                // A part that is not a deliverable of any task gets message M_2200.
                if (oWBSTools.Get_Task_ID_LinkItem(iPartId, ref iTaskId, "PART", ref sTaskName) != 1 || iTaskId < 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2200"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
                bool bHasWorkflow = false;
                int iTasks = 0;
                if (oWorkFlow.HasWorkFlow(iPartId, "PRT", ref bHasWorkflow, ref iTasks, ref sErr) < 0) throw new Exception(sErr);
                if (!bHasWorkflow)
                {
                    // The task's team appears only in the message; with no team row the name is
                    // left out.
                    DataTable oDtTeam = QueryTable("SELECT t.wf_team_name FROM wbs_details d JOIN wf_team_mst t ON t.wf_team_id = d.wf_team_id WHERE d.task_id = $1", iTaskId);
                    MessageBox.Show("The part is a deliverable of the task " + sTaskName + (oDtTeam.Rows.Count > 0 ? " (workflow team " + oDtTeam.Rows[0][0] + ")" : string.Empty)
                        + ". Its workflow starts when the task sends its deliverables.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                Workflow.CommonSearch oSearch = new Workflow.CommonSearch(ref oTools);
                // The part's workflow opens on its progress tab.
                if (oSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Progress, iPartId, "PRT", ref sErr) < 0)
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "navBarItemTaskWorkflow_LinkClicked", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void nbiReassignResource_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                if (oDsPartDetails == null || oDsPartDetails.Tables.Count == 0 || oDsPartDetails.Tables[0].Rows.Count == 0) return;
                string sMessage = string.Empty;
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                if (oDocTools.CheckExtendedObjects(PART_OBJECT, "Reassign resource of", iPartId, ref sMessage) == -1 && sMessage.Length > 0)
                    throw new Exception(sMessage);
                // Only the edit right is tested, not CanEditPart, so reassigning does not depend
                // on the part's status, lock or extension.
                if (!bRightEdit)
                {
                    ShowNoEditMessage();
                    return;
                }
                // The routings of the part's workflow that wait for their user.
                DataTable oDtPending = QueryTable("SELECT h.routing_sub_id, h.sent_to, COALESCE(s.stage_name, '') AS stage_name, h.sent_date, h.sent_by"
                    + " FROM wf_run r JOIN wf_run_routing_history h ON h.run_id = r.run_id"
                    + " LEFT JOIN wf_team_stage_det s ON s.wf_team_id = r.wf_team_id AND s.stage_id = h.sent_to_stage_id"
                    + " WHERE r.object_type = 'PRT' AND r.object_id = $1 AND COALESCE(h.status, 0) = 0 ORDER BY h.routing_sub_id", iPartId);
                // Routing rows with status 0 or NULL are the steps still waiting; with none the
                // user is told and nothing changes.
                if (oDtPending.Rows.Count == 0)
                {
                    MessageBox.Show("No workflow step of this part is waiting for a user.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // With one waiting step it is taken without asking; with several the user picks
                // one.
                DataRow oRouting = oDtPending.Rows.Count == 1 ? oDtPending.Rows[0]
                    : PickRow("Reassign - choose the workflow step", oDtPending, new[] { "STAGE_NAME", "SENT_TO", "SENT_BY", "SENT_DATE" },
                              new[] { "Stage", "Assigned To", "Sent By", "Sent On" });
                if (oRouting == null) return;
                // The current assignee is left out of the list; a user whose is_active is NULL
                // counts as active.
                DataTable oDtUsers = QueryTable("SELECT login_name, user_name FROM user_mstr WHERE COALESCE(is_active, 1) = 1 AND lower(login_name) <> lower($1)"
                    + " ORDER BY user_name", oRouting["SENT_TO"].ToString());
                DataRow oUser = PickRow("Reassign " + oRouting["STAGE_NAME"] + " of " + sPartNo + " to", oDtUsers,
                    new[] { "USER_NAME", "LOGIN_NAME" }, new[] { "User", "Login" });
                if (oUser == null) return;
                // The note is appended to the routing comments, and COALESCE lets a NULL comment
                // start with the note alone; the status test repeats the query's waiting
                // condition.
                ExecuteSql("UPDATE wf_run_routing_history SET sent_to = $1, routing_comments = COALESCE(routing_comments || ' ', '') || $2"
                    + " WHERE routing_sub_id = $3 AND COALESCE(status, 0) = 0", oUser["LOGIN_NAME"].ToString(),
                    "(Reassigned from " + oRouting["SENT_TO"] + " by " + oTools.LoginName + ")", ToInt(oRouting["ROUTING_SUB_ID"], -1));
                MessageBox.Show("The workflow step is reassigned to " + oUser["USER_NAME"] + ".", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The workspace workflow view is refreshed so the new assignee sees the step.
                oTools.RefreshWorkspace_Event(Tools.RefreshWS.WorkFlow, 0, 0, 0, true);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiReassignResource_LinkClicked", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void xnbgWorkFlowDetails_ItemChanged(object sender, EventArgs e)
        {
            try
            {
                // The group is shown while one of its items is.
                xnbgWorkFlowDetails.Visible = nbiStartAssignWF.Visible || nbiShowWF.Visible || navBarItemTaskWorkflow.Visible || nbiFlushWF.Visible
                    || nbiReassignResource.Visible || navBarItemRoute.Visible || nbiForward.Visible;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "xnbgWorkFlowDetails_ItemChanged", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void xnbgOthers_ItemChanged(object sender, EventArgs e)
        {
            try
            {
                xnbgOthers.Visible = nbiBulkImport.Visible || nbiTemplateGen.Visible || nbiPartAttributeImport.Visible || nbiGenattributeTemplate.Visible;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "xnbgOthers_ItemChanged", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        /// <summary>True when the part may be edited here: in work, with the edit right, not locked, extended or picked from a CR.</summary>
        private bool CanEditPart()
        {
            // Example: a released part fails here even with the edit right, and so does a WIP part
            // opened from a change request or extended from another plant.
            return oDsPartDetails != null && oDsPartDetails.Tables.Count > 0 && oDsPartDetails.Tables[0].Rows.Count > 0
                && iPartStatus == (int)Enumerators.Part_Status.WIP && bRightEdit && iLockEdit != 1 && sFrom != "CR" && iIsExtended != 1;
        }

        /// <summary>
        /// Enables the operations the part's status (0 work in progress, 1 approved, 2 released,
        /// 3 obsolete), the user's rights and the workflow allow, and the save buttons.
        /// </summary>
        private void ValidateEditSecurity()
        {
            string sErr = string.Empty;
            try
            {
                // bActive adds the window-level blocks, a lock or being opened from a change
                // request, to having a part at all.
                bool bLoaded = oDsPartDetails != null && oDsPartDetails.Tables.Count > 0 && oDsPartDetails.Tables[0].Rows.Count > 0;
                bool bActive = bLoaded && iLockEdit != 1 && sFrom != "CR";
                int iStatus = iPartStatus;
                bool bWip = iStatus == (int)Enumerators.Part_Status.WIP;
                bool bApproved = iStatus == (int)Enumerators.Part_Status.Approved;
                bool bReleased = iStatus == (int)Enumerators.Part_Status.Released;
                bool bObsolete = iStatus == (int)Enumerators.Part_Status.Obsolete;

                bool bHasWF = false, bAccessible = false;
                int iTasks = 0;
                if (bLoaded)
                {
                    Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
                    // The workflow state is asked only for a loaded part; its result code is not
                    // tested, so on a failure both flags stay false.
                    oWorkFlow.HasWorkFlowIsGuidedWorkflow(iPartId, "PRT", ref bHasWF, ref bAccessible, ref iTasks, ref sErr);
                }

                // As the part's lifecycle rules (WBizLogics.CPartMaster.Validate) allow each action; a status change
                // (revise, revoke) may have moved the part to another revision since it was loaded.
                bool bUnderRevision = false;
                // The revision is reread because a status change made in this window may have
                // moved the part to another revision since it was loaded.
                if (bLoaded)
                {
                    DataTable oDtState = QueryTable("SELECT COALESCE(int_rev_no, 0) AS int_rev_no, COALESCE(is_under_rev, 0) AS is_under_rev FROM part_master WHERE part_id = $1", iPartId);
                    if (oDtState.Rows.Count > 0)
                    {
                        iIntRevNo = ToInt(oDtState.Rows[0]["INT_REV_NO"], iIntRevNo);
                        // Under revision counts only from internal revision 1 up, so is_under_rev
                        // 1 on revision 0 does not enable Revoke.
                        bUnderRevision = ToInt(oDtState.Rows[0]["IS_UNDER_REV"], 0) == 1 && iIntRevNo > 0;
                    }
                }
                // Approve needs a WIP part and the approve right; Reject needs the same plus a
                // workflow on the part.
                nbiApprove.Enabled = bActive && bWip && bRightApprove;
                nbiReject.Enabled = bActive && bWip && bRightApprove && bHasWF;
                nbiRelease.Enabled = bActive && bApproved && bRightApprove;
                nbiRevise.Enabled = bActive && bReleased && bRightRevise;
                nbiFTRevise.Enabled = bActive && bReleased && bRightRevise;
                nbiObsolate.Enabled = bActive && (bApproved || bReleased) && bRightObsolete;
                // Revoke is offered for approved or obsolete parts, and for a WIP part that is a
                // revision in progress.
                nbiRevoke.Enabled = bActive && (bApproved || bObsolete || (bWip && bUnderRevision)) && bRightRevoke;
                nbiDelete.Enabled = bActive && bWip && bRightDelete;
                nbiReplace.Enabled = bActive && bWip && bRightEdit && iIsExtended != 1;
                nbiSourceVendor.Enabled = bLoaded;
                nbiExtendPart.Enabled = bActive && bRightEdit && !bObsolete;
                nbiPersonalizeView.Enabled = bLoaded;
                nbiSendToPFolder.Enabled = bLoaded;

                // Starting a workflow needs a WIP part without one; flushing needs a WIP part that
                // has one, both with the edit right.
                nbiStartAssignWF.Enabled = bActive && bWip && bRightEdit && !bHasWF;
                nbiShowWF.Enabled = bLoaded;
                nbiFlushWF.Enabled = bActive && bWip && bRightEdit && bHasWF;
                navBarItemRoute.Enabled = bActive && bWip;
                nbiForward.Enabled = bActive && bHasWF && bWip;
                nbiReassignResource.Enabled = bActive && bHasWF && bAccessible && bRightEdit;
                navBarItemTaskWorkflow.Enabled = bLoaded;

                // Bulk import does not depend on the part, only on the window not being locked or
                // opened from a change request.
                nbiBulkImport.Enabled = iLockEdit != 1 && sFrom != "CR";
                nbiTemplateGen.Enabled = bLoaded;
                nbiPartAttributeImport.Enabled = bActive && bRightEdit;
                nbiGenattributeTemplate.Enabled = bLoaded;

                // Saving needs CanEditPart and the attribute right; the grid itself stays editable
                // for any loaded part because SelectEditor decides per cell.
                bool bSave = CanEditPart() && iCanEditAttribute == (int)Enumerators.Security.Allowed;
                btnOK.Enabled = bSave;
                btnOKClose.Enabled = bSave;
                grdviewPart.OptionsBehavior.Editable = bLoaded;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ValidateEditSecurity", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        #endregion

        #region Status changes

        private void nbiReject_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            string sErr = string.Empty;
            string sComments = string.Empty;
            try
            {
                if (oDsPartDetails == null || oDsPartDetails.Tables.Count == 0 || oDsPartDetails.Tables[0].Rows.Count == 0) return;
                string sMessage = string.Empty;
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                if (oDocTools.CheckExtendedObjects(PART_OBJECT, Enumerators.Part_Actions.Reject.ToString(), iPartId, ref sMessage) == -1 && sMessage.Length > 0)
                    throw new Exception(sMessage);
                // Only a WIP part can be rejected; the status tested is the one the window last
                // loaded.
                if (iPartStatus != (int)Enumerators.Part_Status.WIP)
                {
                    MessageBox.Show("Only a part in work can be rejected.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (MessageBox.Show("Do you want to reject the part " + sPartNo + "?", oTools.ApplicationName, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
                WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                // Rejecting needs the Administrator access on the part master, the same access
                // that enables the Reject item.
                if (!oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.PartMaster, iPartId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Administrator, ref sErr))
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // A rejection needs the user to be in the active stage of the part's workflow.
                Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
                bool bInStage = false;
                sErr = string.Empty;
                // The block applies only when the check succeeds (above 0) and reports the user is
                // not in the active stage.
                if (oWorkFlow.CurrUsrInActStage(iPartId, "PRT", ref bInStage, ref sErr) > 0 && !bInStage)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4398"), 305063, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                Utilities.frmInputBox oInputBox = new Utilities.frmInputBox(ref oTools, true);
                oInputBox.lblPrompt.Text = "Comment on Reject";
                oInputBox.Text = "Add Comments.";
                oInputBox.StartPosition = FormStartPosition.CenterScreen;
                oInputBox.ShowDialog();
                // A comment is required; an empty input, or one closed without text, stops the
                // rejection.
                if (string.IsNullOrEmpty(oInputBox.PropInputText))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_5440"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The suffix marks the comment as a rejection's before it is passed by reference
                // to ChangeStatusPart.
                sComments = oTools.CompileSQL(oInputBox.PropInputText) + " (Rejected comments)";

                Cursor.Current = Cursors.WaitCursor;
                Utilities.PartTools oPartTools = new Utilities.PartTools(ref oTools);
                sErr = string.Empty;
                // ChangeStatusPart updates iPartStatus by reference, so the window holds the new
                // status before the reload.
                if (oPartTools.ChangeStatusPart(iPartId, ref iPartStatus, Enumerators.Part_Actions.Reject, ref sComments, ref sErr) == WBizLogics.CEnum.ReturnCodes.FAILURE)
                    throw new Exception(sErr);
                // The rejected part leaves its workflow.
                RemoveWorkflowRuns("PRT", iPartId);
                // The cached workflow data and the workspace marker are reset now that the runs
                // are gone.
                oDsWorkFlowData = null;
                CalledFromWorkspace = 0;
                // The reload also runs ValidateEditSecurity again, so the action items follow the
                // new status.
                ShowPartProperties();
                Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.REFRESH_EXPLORER);
                oTools.RefreshWorkspace_Event(Tools.RefreshWS.Parts, 0, 0, 0, true);
                MessageBox.Show("The part " + sPartNo + " is rejected.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiReject_LinkClicked", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void nbiRelease_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                if (oDsPartDetails == null || oDsPartDetails.Tables.Count == 0 || oDsPartDetails.Tables[0].Rows.Count == 0) return;
                string sMessage = string.Empty;
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                if (oDocTools.CheckExtendedObjects(PART_OBJECT, "Release", iPartId, ref sMessage) == -1 && sMessage.Length > 0)
                    throw new Exception(sMessage);
                // Only an approved part can be released; the status tested is the one last loaded.
                if (iPartStatus != (int)Enumerators.Part_Status.Approved)
                {
                    MessageBox.Show("Only an approved part can be released.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (MessageBox.Show("Do you want to release the part " + sPartNo + "?", oTools.ApplicationName, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
                WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                if (!oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.PartMaster, iPartId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Administrator, ref sErr))
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Every linked document has to be released (or approved) before the part.
                DataTable oDtOpen = QueryTable("SELECT di.doc_no FROM part_documents pd JOIN doc_info di ON di.idoc_id = pd.idoc_id"
                    + " WHERE pd.part_id = $1 AND pd.link_type = 0 AND COALESCE(di.doc_status, 0) = 0 ORDER BY di.doc_no", iPartId);
                // Each document listed blocks the release, and the user sees all of them at once.
                if (oDtOpen.Rows.Count > 0)
                {
                    var sDocs = new StringBuilder();
                    foreach (DataRow oRow in oDtOpen.Rows) sDocs.AppendLine(oRow[0].ToString());
                    MessageBox.Show("The part cannot be released while its linked documents are in work:\n\n" + sDocs, oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                string sComments = "Released";
                Utilities.PartTools oPartTools = new Utilities.PartTools(ref oTools);
                // The release goes through the ApprovalWorkFlow action with the fixed comment
                // "Released"; a FAILURE result throws with the error text.
                if (oPartTools.ChangeStatusPart(iPartId, ref iPartStatus, Enumerators.Part_Actions.ApprovalWorkFlow, ref sComments, ref sErr) == WBizLogics.CEnum.ReturnCodes.FAILURE)
                    throw new Exception(sErr);
                ShowPartProperties();
                Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.REFRESH_EXPLORER);
                MessageBox.Show("The part " + sPartNo + " is released.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiRelease_LinkClicked", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion

        #region Property grid editing

        /// <summary>
        /// Chooses the editor of a part field (IS_CUSTOM 0) of the property grid: text, Yes/No,
        /// value list button, date or number, read-only for the fields the details window does not
        /// change or when the part cannot be edited. 1, or -1 with the error in rsErr.
        /// </summary>
        private int SelectEditor(DataRow[] roSelectedRows, ref string rsErr)
        {
            try
            {
                // Only the first selected row decides the editor; no row returns -1.
                if (roSelectedRows == null || roSelectedRows.Length == 0 || roSelectedRows[0] == null) return -1;
                DataRow oRow = roSelectedRows[0];
                string sField = oRow["FIELD_NAME"].ToString().ToUpperInvariant();
                DevExpress.XtraGrid.Columns.GridColumn oColumn = grdviewPart.Columns["VALUE"];
                // && binds tighter than ||: a field of oSavedFields needs CanEditPart and the
                // attribute right, while the two order fields need only CanEditPart.
                bool bEditable = CanEditPart() && iCanEditAttribute == (int)Enumerators.Security.Allowed && oSavedFields.ContainsKey(sField)
                    || (CanEditPart() && (sField == "ORDER_ID" || sField == "PROJECT_ID"));
                // The column is reset before each choice so an editor set for the previous row
                // does not carry over; a field not in the switch keeps the plain cell editor.
                oColumn.OptionsColumn.ReadOnly = false;
                oColumn.ColumnEdit = null;
                grdviewPart.OptionsBehavior.Editable = true;

                switch (sField)
                {
                    case "PART_DESC":
                    case "PART_LONG_DESC":
                    case "MANUFACTURER_PART_NO":
                    case "CLBTR_PART_NO":
                        // The text fields are limited to 255 characters in the editor.
                        rpiText.MaxLength = 255;
                        oColumn.ColumnEdit = rpiText;
                        break;
                    case "IS_DESIGN_DRIVEN":
                    case "IS_ASSEMBLY_DRIVEN":
                    case "IS_CONFIGURABLE":
                    case "IS_APPROVAL_REQD":
                    case "IS_CIR_REF_REQD":
                    case "IS_WF_REQD":
                    case "IS_ASSEMBLY":
                        oColumn.ColumnEdit = rpiCmbYesNo;
                        // The assembly flag follows the part type; the workflow flag needs approval.
                        if (sField == "IS_ASSEMBLY") bEditable = false;
                        // Example: with IS_APPROVAL_REQD shown as No, IS_WF_REQD cannot be edited;
                        // once approval is Yes, it becomes editable the next time the row is
                        // selected.
                        if (sField == "IS_WF_REQD" && PropertyValue("IS_APPROVAL_REQD") == "No") bEditable = false;
                        break;
                    case "UOM":
                    case "WEIGHT_UOM":
                    case "PART_TYPE_CODE":
                    case "SHAPE_CODE":
                    case "SOURCE_NAME":
                    case "ORDER_ID":
                    case "PROJECT_ID":
                        // The button editor's text is read-only, so these values change only
                        // through the picker in rpiButton_ButtonClick, which also sets their key.
                        rpiButton.ReadOnly = true;
                        oColumn.ColumnEdit = rpiButton;
                        break;
                    case "VALID_FROM":
                    case "END_OF_LIFE":
                        rpiDate.DisplayFormat.FormatString = oTools.sLocalDateFormat;
                        rpiDate.EditFormat.FormatString = oTools.sLocalDateFormat;
                        oColumn.ColumnEdit = rpiDate;
                        break;
                    case "COST":
                    case "UNIT_WEIGHT":
                        rpiNumeric.IsFloatValue = true;
                        rpiNumeric.Mask.EditMask = string.Empty;
                        // Cost and unit weight accept non-negative decimals up to 999999999999.
                        rpiNumeric.MinValue = 0;
                        rpiNumeric.MaxValue = 999999999999;
                        oColumn.ColumnEdit = rpiNumeric;
                        break;
                }
                // Editing is switched per cell through AllowEdit rather than through the view's
                // Editable flag, which is set true above.
                oColumn.OptionsColumn.AllowEdit = bEditable;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SelectEditor", this.Name, "PartMaster");
                }
                catch { }
                return -1;
            }
        }

        /// <summary>The shown value of a field of the property grid (empty when it is not shown).</summary>
        private string PropertyValue(string rsField)
        {
            if (oDsPartDisplay == null || oDsPartDisplay.Tables.Count == 0) return string.Empty;
            // The apostrophe is doubled so the filter stays valid; an absent field returns empty,
            // which callers compare with "Yes" or "No".
            DataRow[] oRows = oDsPartDisplay.Tables[0].Select("FIELD_NAME = '" + rsField.Replace("'", "''") + "'");
            return oRows.Length > 0 ? oRows[0]["VALUE"].ToString() : string.Empty;
        }

        private void grdviewPart_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            try
            {
                if (e.Column == null || e.Column.FieldName != "VALUE") return;
                DataRow oRow = grdviewPart.GetDataRow(e.RowHandle);
                if (oRow == null) return;
                string sField = oRow["FIELD_NAME"].ToString().ToUpperInvariant();
                string sValue = oRow["VALUE"].ToString();
                // Only part flags are handled here; a custom characteristic whose name starts with
                // IS_ falls through to the custom branch below.
                if (sField.StartsWith("IS_") && ToInt(oRow["IS_CUSTOM"], 0) == 0)
                {
                    // The key follows the Yes/No just chosen, so HasPropertyChanges and
                    // SaveChanges see the change.
                    oRow["KEY_FIELD"] = sValue == "Yes" ? "1" : "0";
                    // Approval off takes the workflow off; workflow on needs approval.
                    if (sField == "IS_APPROVAL_REQD")
                        SaveYesNoValue();
                    else if (sField == "IS_WF_REQD" && sValue == "Yes")
                    {
                        // Turning the workflow on puts approval on in the grid, value and key
                        // alike.
                        DataRow[] oApproval = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'IS_APPROVAL_REQD'");
                        if (oApproval.Length > 0)
                        {
                            oApproval[0]["VALUE"] = "Yes";
                            oApproval[0]["KEY_FIELD"] = "1";
                        }
                    }
                    // After approval changes, a workflow flag shown as No gets key 0, so what is
                    // saved matches what is shown.
                    if (sField == "IS_APPROVAL_REQD")
                    {
                        DataRow[] oWf = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'IS_WF_REQD'");
                        if (oWf.Length > 0 && oWf[0]["VALUE"].ToString() == "No") oWf[0]["KEY_FIELD"] = "0";
                    }
                }
                else if (oSavedFields.ContainsKey(sField) && sField != "UOM" && sField != "WEIGHT_UOM" && sField != "PART_TYPE_CODE"
                         && sField != "SOURCE_NAME" && sField != "SHAPE_CODE")
                {
                    // Text, date and number fields store what is shown; the picker fields keep the
                    // id rpiButton_ButtonClick set, so they are excluded here.
                    oRow["KEY_FIELD"] = sValue;
                }
                else if (ToInt(oRow["IS_CUSTOM"], 0) != 0)
                {
                    // Custom characteristics and plant attributes store their shown text as the
                    // key.
                    oRow["KEY_FIELD"] = sValue;
                }
                // The status text reports pending edits only when the values really differ from
                // those loaded.
                if (HasPropertyChanges()) oTools.Msg("The part has unsaved changes.");
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "grdviewPart_CellValueChanged", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void rpiCmbYesNo_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The choice is posted at once, so the dependent flags follow it.
                grdviewPart.PostEditor();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "rpiCmbYesNo_SelectedValueChanged", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void rpiCmbYesNo_Modified(object sender, EventArgs e)
        {
            try
            {
                oTools.Msg("The part has unsaved changes.");
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "rpiCmbYesNo_Modified", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void rpiButton_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DataSet oDsPicked = null;
            try
            {
                // oSelectedDataRows holds the grid's current rows; with none the click does
                // nothing.
                if (oSelectedDataRows == null || oSelectedDataRows.Length == 0 || oSelectedDataRows[0] == null) return;
                DataRow oRow = oSelectedDataRows[0];
                string sField = oRow["FIELD_NAME"].ToString().ToUpperInvariant();
                int iIsCustom = ToInt(oRow["IS_CUSTOM"], 0);
                string sValue = null, sKey = null;

                // IS_CUSTOM picks the source: 1 the characteristic's value list, 2 the plant
                // attribute's value list, 0 the search for the part field.
                if (iIsCustom == 1)
                {
                    PickCustomLovValue(oRow, ref sValue);
                    sKey = sValue;
                }
                else if (iIsCustom == 2)
                {
                    // The attribute is found by name in oDsAttributes for its id and data type,
                    // which the list window needs.
                    DataRow[] oAttr = oDsAttributes.Tables[0].Select("ATTRIBUTE_NAME = '" + oRow["FIELD_NAME"].ToString().Replace("'", "''") + "'");
                    if (oAttr.Length == 0) return;
                    Utilities.frmAttributeSearchLOV oFrmLov = new Utilities.frmAttributeSearchLOV(ref oTools, ToInt(oAttr[0]["ATTRIBUTE_ID"], -1), ToInt(oAttr[0]["DATA_TYPE"], 1));
                    oFrmLov.StartPosition = FormStartPosition.CenterScreen;
                    oFrmLov.ShowDialog();
                    // An empty pick leaves the cell as it was.
                    if (!string.IsNullOrEmpty(oFrmLov.sLOVvalues)) sValue = sKey = oFrmLov.sLOVvalues;
                }
                else if (sField == "UOM" || sField == "WEIGHT_UOM")
                {
                    Search.frmSerach oSearch = new Search.frmSerach(ref oTools, Enumerators.SearchIds.UOM, Enumerators.SearchSelection.SingleType, "");
                    oSearch.Text = "Search Unit of Measurement";
                    oSearch.ShowDialog();
                    oDsPicked = oSearch.PropDsSearchResult;
                    // Only the first row of the search result is taken.
                    if (HasRows(oDsPicked))
                    {
                        sValue = oDsPicked.Tables[0].Rows[0]["UOM"].ToString();
                        sKey = oDsPicked.Tables[0].Rows[0]["UOM_CODE"].ToString();
                    }
                }
                else if (sField == "PART_TYPE_CODE")
                {
                    Search.frmSearchPartType oSearch = new Search.frmSearchPartType(ref oTools, Enumerators.SearchIds.Part_Type, Enumerators.SearchSelection.SingleType, "");
                    // The part type search is told whether the part is configurable, from the flag
                    // as shown in the grid.
                    oSearch.IsConfigurable = PropertyValue("IS_CONFIGURABLE") == "Yes" ? 1 : 0;
                    oSearch.Text = "Search Part Type";
                    oSearch.ShowDialog();
                    oDsPicked = oSearch.coDs;
                    if (HasRows(oDsPicked))
                    {
                        sValue = oDsPicked.Tables[0].Rows[0]["PART_TYPE_CODE"].ToString();
                        // The type id is looked up by the picked code; the id becomes the key that
                        // SaveChanges writes to part_type_id.
                        DataTable oDtType = QueryTable("SELECT part_type_id, is_assembly FROM part_type_master WHERE part_type_code = $1", sValue);
                        if (oDtType.Rows.Count > 0)
                        {
                            sKey = oDtType.Rows[0]["PART_TYPE_ID"].ToString();
                            // The assembly flag comes with the part type.
                            DataRow[] oAssembly = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'IS_ASSEMBLY'");
                            if (oAssembly.Length > 0)
                            {
                                // The assembly flag changes with the type, which is why
                                // SelectEditor keeps IS_ASSEMBLY read-only.
                                oAssembly[0]["KEY_FIELD"] = ToInt(oDtType.Rows[0]["IS_ASSEMBLY"], 0) == 1 ? "1" : "0";
                                oAssembly[0]["VALUE"] = ToInt(oDtType.Rows[0]["IS_ASSEMBLY"], 0) == 1 ? "Yes" : "No";
                            }
                        }
                    }
                }
                else if (sField == "SHAPE_CODE")
                {
                    Search.frmSerach oSearch = new Search.frmSerach(ref oTools, Enumerators.SearchIds.PartShape, Enumerators.SearchSelection.Single, "");
                    oSearch.Text = "Search Shape";
                    oSearch.ShowDialog();
                    oDsPicked = oSearch.PropDsSearchResult;
                    if (HasRows(oDsPicked))
                    {
                        sValue = oDsPicked.Tables[0].Rows[0]["SHAPE_CODE"].ToString();
                        sKey = oDsPicked.Tables[0].Rows[0]["SHAPE_ID"].ToString();
                        // A new shape makes the shape tab reload when it is next shown.
                        bShapeLoaded = false;
                    }
                }
                else if (sField == "SOURCE_NAME")
                {
                    // The source is edited in the vendor window, which saves on its own, so
                    // nothing is written into the cell here.
                    nbiSourceVendor_LinkClicked(nbiSourceVendor, null);
                    return;
                }
                else if (sField == "ORDER_ID" || sField == "PROJECT_ID")
                {
                    // The order fields are handled by getProjectID with the current key list in
                    // sProjectID; this handler writes nothing itself.
                    sProjectID = oRow["KEY_FIELD"].ToString();
                    getProjectID();
                    return;
                }
                // null means nothing was picked; an empty string, as PickCustomLovValue returns
                // for an empty pick, clears the value.
                if (sValue == null) return;
                oRow["VALUE"] = sValue;
                oRow["KEY_FIELD"] = sKey;
                // The active editor's text is set too, so the PostEditor call that follows posts
                // the new value rather than the editor's old text.
                if (grdviewPart.ActiveEditor != null) grdviewPart.ActiveEditor.Text = sValue;
                grdviewPart.PostEditor();
                grdviewPart.RefreshData();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "rpiButton_ButtonClick", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>Lets the user pick values of a custom characteristic's value list; the joined values in rsValue.</summary>
        private void PickCustomLovValue(DataRow roRow, ref string rsValue)
        {
            if (oDSCustomPart == null || oDSCustomPart.Tables.Count == 0) return;
            DataRow[] oChars = oDSCustomPart.Tables[0].Select("FIELD_NAME = '" + roRow["FIELD_NAME"].ToString().Replace("'", "''") + "'");
            if (oChars.Length == 0) return;
            // The class and characteristic ids come from the row of oDSCustomPart with the same
            // FIELD_NAME.
            int iClassId = ToInt(oChars[0]["CLASS_ID"], -1);
            int iCharId = ToInt(oChars[0]["CHAR_ID"], -1);
            // The values picked so far go in as CHAR_LOV rows (CHAR_ID, LOV_VALUE, LOGIC).
            DataTable oDtPicked = new DataTable("CHAR_LOV");
            oDtPicked.Columns.Add("CHAR_ID", typeof(int));
            oDtPicked.Columns.Add("LOV_VALUE", typeof(string));
            oDtPicked.Columns.Add("LOGIC", typeof(string));
            // Example: VALUE "A, B," gives two pre-picked rows, A and B; blank pieces are skipped.
            foreach (string sPicked in roRow["VALUE"].ToString().Split(','))
                if (sPicked.Trim().Length > 0) oDtPicked.Rows.Add(iCharId, sPicked.Trim(), "0");
            CustomProperties.frmSearchLOV oFrmLov = new CustomProperties.frmSearchLOV(ref oTools, iClassId, iCharId, PART_OBJECT, iPartId, 0, oDtPicked, false);
            oFrmLov.StartPosition = FormStartPosition.CenterScreen;
            if (roRow["VALUE"].ToString().Length > 0)
            {
                oFrmLov.sLOVvalues = roRow["VALUE"].ToString();
                oFrmLov.bfromAddDocument = true;
            }
            // Cancelling leaves rsValue untouched, so the caller writes nothing.
            if (oFrmLov.ShowDialog() != DialogResult.OK) return;
            DataSet oDsValues = oFrmLov.coDs;
            // OK with nothing picked clears the value.
            if (!HasRows(oDsValues))
            {
                rsValue = string.Empty;
                return;
            }
            var oValues = new List<string>();
            foreach (DataRow oValue in oDsValues.Tables[0].Rows) oValues.Add(oValue["LOV_VALUE"].ToString());
            // Picked values are joined with commas and no spaces, the form the split above reads
            // back.
            rsValue = string.Join(",", oValues.ToArray());
        }

        /// <summary>
        /// True when the property grid has edits not saved yet: of the values the Save writes (the part fields it
        /// saves, projects, custom characteristics, plant attributes), not those the actions show (status, number).
        /// </summary>
        private bool HasPropertyChanges()
        {
            if (oDsPartDisplay == null || oDsPartDisplay.Tables.Count == 0) return false;
            foreach (DataRow oRow in oDsPartDisplay.Tables[0].Rows)
            {
                if (oRow.RowState == DataRowState.Deleted) continue;
                string sField = oRow["FIELD_NAME"].ToString().ToUpperInvariant();
                // Part fields the save does not write are skipped, so a status text shown never
                // counts as an unsaved edit.
                if (ToInt(oRow["IS_CUSTOM"], 0) == 0 && !oSavedFields.ContainsKey(sField) && sField != "ORDER_ID" && sField != "PROJECT_ID") continue;
                // Either the shown or the stored value differing counts, as with a picker that
                // changes only the id.
                if (oRow["VALUE"].ToString() != oRow["ORIGINAL_VALUE"].ToString() || oRow["KEY_FIELD"].ToString() != oRow["ORIGINAL_KEY"].ToString())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Takes the plant attribute values of the property grid (IS_CUSTOM 2) into oDsAttributes
        /// (CHAR_VALUE), checking numbers and dates. 1, 0 when there are none, -1 after telling the user.
        /// </summary>
        private int GetEditedAttribute()
        {
            try
            {
                // PostEditor runs first so a value still in the cell editor is included.
                grdviewPart.PostEditor();
                if (oDsAttributes == null || oDsAttributes.Tables.Count == 0 || oDsPartDisplay == null || oDsPartDisplay.Tables.Count == 0) return 0;
                DataTable oDtAttr = oDsAttributes.Tables[0];
                foreach (DataRow oRow in oDsPartDisplay.Tables[0].Select("IS_CUSTOM = 2"))
                {
                    DataRow[] oAttr = oDtAttr.Select("ATTRIBUTE_NAME = '" + oRow["FIELD_NAME"].ToString().Replace("'", "''") + "'");
                    if (oAttr.Length == 0) continue;
                    string sValue = oRow["VALUE"].ToString().Trim();
                    // A missing data type counts as 1, text, so only the length is checked.
                    string sReason = CheckValue(sValue, ToInt(oAttr[0]["DATA_TYPE"], 1), ToInt(oAttr[0]["FIELD_SIZE"], 0), ToInt(oAttr[0]["DECIMAL_SIZE"], 0));
                    if (sReason.Length > 0)
                    {
                        // Checking stops at the first bad value, so later attributes are not
                        // taken.
                        MessageBox.Show(oRow["FIELD_DESC"] + ": " + sReason, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return -1;
                    }
                    // Only differing values are written, so unchanged rows keep their row state;
                    // empty text is stored as NULL.
                    if (oAttr[0]["CHAR_VALUE"].ToString() != sValue) oAttr[0]["CHAR_VALUE"] = sValue.Length > 0 ? (object)sValue : DBNull.Value;
                }
                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetEditedAttribute", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return -1;
            }
        }

        /// <summary>
        /// Takes the custom characteristic values of the property grid (IS_CUSTOM 1) into table 0 of
        /// roDsCustom (CHAR_VALUE by FIELD_NAME). 1, 0 when there are none, -1 with the reason in rsErr.
        /// </summary>
        private int GetEditedCustomChar(ref DataSet roDsCustom, ref string rsErr)
        {
            try
            {
                grdviewPart.PostEditor();
                if (roDsCustom == null || roDsCustom.Tables.Count == 0 || oDsPartDisplay == null || oDsPartDisplay.Tables.Count == 0) return 0;
                DataTable oDtChars = roDsCustom.Tables[0];
                int iTaken = 0;
                foreach (DataRow oRow in oDsPartDisplay.Tables[0].Select("IS_CUSTOM = 1"))
                {
                    DataRow[] oChar = oDtChars.Select("FIELD_NAME = '" + oRow["FIELD_NAME"].ToString().Replace("'", "''") + "'");
                    if (oChar.Length == 0) continue;
                    string sValue = oRow["VALUE"].ToString().Trim();
                    // Value-list characteristics (LOV_TYPE 1) are not checked, since their text is
                    // the comma-joined picks.
                    string sReason = ToInt(oChar[0]["LOV_TYPE"], 0) == 1 ? string.Empty
                        : CheckValue(sValue, ToInt(oChar[0]["DATA_TYPE"], 1), ToInt(oChar[0]["FIELD_SIZE"], 0), ToInt(oChar[0]["DECIMAL_SIZE"], 0));
                    if (sReason.Length > 0)
                    {
                        rsErr = oRow["FIELD_DESC"] + ": " + sReason;
                        return -1;
                    }
                    if (oChar[0]["CHAR_VALUE"].ToString() != sValue) oChar[0]["CHAR_VALUE"] = sValue.Length > 0 ? (object)sValue : DBNull.Value;
                    iTaken++;
                }
                // 0 when no grid row matched a characteristic, 1 otherwise.
                return iTaken > 0 ? 1 : 0;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetEditedCustomChar", this.Name, "PartMaster");
                }
                catch { }
                return -1;
            }
        }

        /// <summary>Why a value does not fit its data type (0 integer, 1 text, 2 decimal, 3 date) and size; empty when it fits.</summary>
        private string CheckValue(string rsValue, int riDataType, int riFieldSize, int riDecimalSize)
        {
            // Empty values always pass; SaveChanges checks mandatory fields separately.
            if (rsValue.Length == 0) return string.Empty;
            switch (riDataType)
            {
                case 0:
                    long lValue;
                    if (!long.TryParse(rsValue, out lValue)) return "\"" + rsValue + "\" is not a whole number.";
                    // Example: field size 5 refuses -123456 (six digits) and accepts -12345; the
                    // sign is not counted.
                    if (riFieldSize > 0 && lValue.ToString().TrimStart('-').Length > riFieldSize) return "more than " + riFieldSize + " digits.";
                    break;
                case 2:
                    decimal dValue;
                    // Decimals only need to parse with the current culture; the sizes are not
                    // applied to them.
                    if (!decimal.TryParse(rsValue, out dValue)) return "\"" + rsValue + "\" is not a number.";
                    break;
                case 3:
                    DateTime dtValue;
                    if (!TryParseDate(rsValue, out dtValue)) return "\"" + rsValue + "\" is not a date.";
                    break;
                default:
                    // Text and any other type have only their length checked against a positive
                    // size.
                    if (riFieldSize > 0 && rsValue.Length > riFieldSize) return "longer than " + riFieldSize + " characters.";
                    break;
            }
            return string.Empty;
        }

        private bool TryParseDate(string rsValue, out DateTime rdtValue)
        {
            // The local formats are tried first, then the fixed storage formats GetFieldDisplay
            // writes, and last a parse with the current culture.
            return DateTime.TryParseExact(rsValue, new[] { oTools.sLocalDateFormat, oTools.sLocalDateTimeFormat, "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" },
                       System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out rdtValue)
                || DateTime.TryParse(rsValue, out rdtValue);
        }

        /// <summary>
        /// Saves the edits of the property grid in one transaction: the part fields (PART_MASTER),
        /// the shape dimensions, the projects (PART_ORDER_LINK), the custom characteristics and the
        /// plant attributes; then reloads the part. 1 on success, -1 after telling the user.
        /// </summary>
        private int SaveChanges()
        {
            string sErr = string.Empty;
            bool bTransaction = false;
            try
            {
                // Both grids post their open editors so the last typed value is included.
                grdviewPart.PostEditor();
                grvVariableItems.PostEditor();
                if (!CanEditPart() || iCanEditAttribute != (int)Enumerators.Security.Allowed)
                {
                    ShowNoEditMessage();
                    return -1;
                }
                DataTable oDtDisplay = oDsPartDisplay.Tables[0];
                // Mandatory fields need a value.
                foreach (DataRow oRow in oDtDisplay.Select("IS_MANDATORY = 1"))
                    if (oRow["VALUE"].ToString().Trim().Length == 0)
                    {
                        // The first empty mandatory field is named and stops the save; this covers
                        // view fields, characteristics and plant attributes.
                        MessageBox.Show(MsgManager.GetMessage("M_2424") + "\n\n" + oRow["FIELD_DESC"], oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return -1;
                    }

                var sSet = new StringBuilder();
                var aValues = new List<object>();
                foreach (DataRow oRow in oDtDisplay.Select("IS_CUSTOM = 0"))
                {
                    string sField = oRow["FIELD_NAME"].ToString().ToUpperInvariant();
                    // Fields outside oSavedFields are never written to PART_MASTER.
                    if (!oSavedFields.ContainsKey(sField)) continue;
                    // Unchanged rows are left out, so the UPDATE sets only the edited columns.
                    if (oRow["VALUE"].ToString() == oRow["ORIGINAL_VALUE"].ToString() && oRow["KEY_FIELD"].ToString() == oRow["ORIGINAL_KEY"].ToString()) continue;
                    aValues.Add(FieldValueToStore(sField, oRow));
                    // Placeholders are numbered by the list's size: two changed fields give ",
                    // part_desc = $1, cost = $2".
                    sSet.Append(", ").Append(oSavedFields[sField]).Append(" = $").Append(aValues.Count);
                }
                if (bShapeChanged && oDsShapeProperties != null && oDsShapeProperties.Tables.Count > 0)
                {
                    foreach (DataRow oDim in oDsShapeProperties.Tables[0].Rows)
                    {
                        // The dimension number comes from the VAR_SIZEn name ShowShapeDetails
                        // gives each row; only 1 to 9 map to dim_value_1 to dim_value_9.
                        int iDim = ToInt(oDim[ShapeColumns.FiledName].ToString().Replace("VAR_SIZE", string.Empty), 0);
                        if (iDim < 1 || iDim > 9) continue;
                        string sValue = oDim[ShapeColumns.ColumnValue].ToString().Trim();
                        decimal dValue;
                        if (sValue.Length > 0 && !decimal.TryParse(sValue, out dValue))
                            throw new Exception(oDim[ShapeColumns.PropertyName] + ": \"" + sValue + "\" is not a number.");
                        // Every shown dimension is written while bShapeChanged is set, changed or
                        // not; an empty one becomes NULL.
                        aValues.Add(sValue.Length > 0 ? (object)decimal.Parse(sValue) : DBNull.Value);
                        sSet.Append(", dim_value_").Append(iDim).Append(" = $").Append(aValues.Count);
                    }
                }

                DataSet oDsCustom = oDSCustomPart;
                // The characteristic and attribute values are taken from the grid before the
                // transaction opens, so a bad value stops the save with nothing begun.
                if (GetEditedCustomChar(ref oDsCustom, ref sErr) == -1) throw new Exception(sErr);
                // GetEditedAttribute shows its own message, so a plain -1 is returned.
                if (GetEditedAttribute() == -1) return -1;

                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Saving the part...");
                if (oTools.DBTransaction("B", ref sErr) != 1) throw new Exception(sErr);
                bTransaction = true;

                // The login and part id come last, so their placeholders follow the changed
                // fields: with two changes the login is $3 and the part id $4. The edit stamp is
                // written even when nothing else changed.
                aValues.Add(oTools.LoginName);
                string sSql = "UPDATE part_master SET last_edited_by = $" + aValues.Count + ", last_edited_on = LOCALTIMESTAMP" + sSet;
                aValues.Add(iPartId);
                sSql += " WHERE part_id = $" + aValues.Count;
                ExecuteSql(sSql, aValues.ToArray());

                // Projects: the links are replaced by the ones chosen.
                DataRow[] oProjects = oDtDisplay.Select("FIELD_NAME IN ('ORDER_ID', 'PROJECT_ID')");
                // Only the first order row is used; its links are rewritten when its key differs
                // from the one loaded.
                if (oProjects.Length > 0 && oProjects[0]["KEY_FIELD"].ToString() != oProjects[0]["ORIGINAL_KEY"].ToString())
                {
                    ExecuteSql("DELETE FROM part_order_link WHERE part_id = $1", iPartId);
                    // Ids that are not positive numbers are skipped; each link records the part's
                    // current internal revision.
                    foreach (string sOrder in oProjects[0]["KEY_FIELD"].ToString().Split(','))
                        if (ToInt(sOrder.Trim(), 0) > 0)
                            ExecuteSql("INSERT INTO part_order_link (part_id, part_rev_no, order_id) VALUES ($1, $2, $3)", iPartId, iIntRevNo, ToInt(sOrder.Trim(), 0));
                }

                if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                {
                    CustomProperties.Custom oCustom = new CustomProperties.Custom(ref oTools);
                    // The characteristics are saved against the current internal revision; the
                    // attributes below also for the session's plant.
                    if (oCustom.SaveCustomChar(iPartId, PART_OBJECT, iIntRevNo, ref oDsCustom, ref sErr) != 1) throw new Exception(sErr);
                }
                if (oDsAttributes != null && oDsAttributes.Tables.Count > 0 && oDsAttributes.Tables[0].Rows.Count > 0)
                {
                    cPlant oPlant = new cPlant(ref oTools);
                    if (oPlant.SaveAttributeValues(iPartId, PART_OBJECT, iIntRevNo, oTools.miPlantID, ref oDsAttributes, ref sErr) != 1) throw new Exception(sErr);
                }
                if (oTools.DBTransaction("C", ref sErr) != 1) throw new Exception(sErr);
                // Cleared right after the commit so the catch cannot roll back a committed
                // transaction.
                bTransaction = false;

                bShapeChanged = false;
                bShapeLoaded = false;
                // The reload rebases ORIGINAL_VALUE on the saved values, which clears the unsaved
                // state.
                ShowPartProperties();
                // The shape tab is reloaded at once only when it is in view; otherwise the cleared
                // flag reloads it later.
                if (tcPartDetails.SelectedTab == tpShape) ShowShapeDetails();
                Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.REFRESH_EXPLORER);
                return 1;
            }
            catch (Exception ex)
            {
                // The rollback runs only for a transaction opened here and not committed.
                if (bTransaction)
                {
                    string sRollback = string.Empty;
                    oTools.DBTransaction("R", ref sRollback);
                }
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SaveChanges", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(oTools.GetMessage("Failed to save the part.", Shared.ScreenMsgID.IDS_MSGID_FAILTOSAVE, true) + "\n\n" + ex.Message,
                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return -1;
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>The value a changed part field is stored as, typed for its PART_MASTER column.</summary>
        private object FieldValueToStore(string rsField, DataRow roRow)
        {
            string sValue = roRow["VALUE"].ToString().Trim();
            string sKey = roRow["KEY_FIELD"].ToString().Trim();
            switch (rsField)
            {
                case "UOM":
                case "WEIGHT_UOM":
                    // The UOM fields store their code; an empty key becomes NULL.
                    return sKey.Length > 0 ? (object)sKey : DBNull.Value;
                case "PART_TYPE_CODE":
                case "SOURCE_NAME":
                case "SHAPE_CODE":
                    // Id fields store a positive integer key, else NULL.
                    return ToInt(sKey, 0) > 0 ? (object)ToInt(sKey, 0) : DBNull.Value;
                case "COST":
                case "UNIT_WEIGHT":
                    if (sValue.Length == 0) return DBNull.Value;
                    decimal dValue;
                    if (!decimal.TryParse(sValue, out dValue)) throw new Exception(roRow["FIELD_DESC"] + ": \"" + sValue + "\" is not a number.");
                    return dValue;
                case "VALID_FROM":
                case "END_OF_LIFE":
                    if (sValue.Length == 0) return DBNull.Value;
                    DateTime dtValue;
                    if (!TryParseDate(sValue, out dtValue)) throw new Exception(roRow["FIELD_DESC"] + ": \"" + sValue + "\" is not a date.");
                    return dtValue;
            }
            // Flags store 1 for Yes and 0 for anything else.
            if (rsField.StartsWith("IS_")) return sValue == "Yes" ? 1 : 0;
            // Remaining fields store their trimmed text, NULL when empty.
            return sValue.Length > 0 ? (object)sValue : DBNull.Value;
        }

        #endregion

        #region Associated parts

        /// <summary>The association type of PART_ASSOCIATION and its tree caption.</summary>
        private static string AssocTypeText(int riType)
        {
            // Any number other than 1 or 2 is reported as accessories.
            return riType == ASSOC_TOOLS ? USED_TOOLS : (riType == ASSOC_SUBSTITUTES ? USED_SUBSTITUTES : USED_ACCESSORIES);
        }

        /// <summary>Fills the associated parts tree (tools, substitutes, accessories of the part) as cboATF filters it.</summary>
        private void ShowAssociatedParts()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                DataTable oDtAssoc = QueryTable("SELECT pa.assoc_type, pa.assoc_part_id, pm.part_no, pm.part_desc FROM part_association pa"
                    + " JOIN part_master pm ON pm.part_id = pa.assoc_part_id WHERE pa.part_id = $1 ORDER BY pa.assoc_type, pm.part_no", iPartId);
                xtlAP.BeginUpdate();
                xtlAP.Nodes.Clear();
                oNode_Tools = oNode_Substitutes = oNode_Acessories = null;
                // With no selection the filter counts as show all.
                int iFilter = cboATF.SelectedIndex < 0 ? iADC_ShowAll : cboATF.SelectedIndex;
                for (int iType = ASSOC_TOOLS; iType <= ASSOC_ACCESSORIES; iType++)
                {
                    // A filter index equal to a type number shows only that type's group.
                    if (iFilter != iADC_ShowAll && iFilter != iType) continue;
                    // Header nodes carry the caption, an empty id and the type in column 2; part
                    // nodes carry the part id in column 1, which the menu handlers read to tell
                    // the two apart.
                    TreeListNode oHeader = xtlAP.AppendNode(new object[] { AssocTypeText(iType), string.Empty, iType, string.Empty, string.Empty }, null);
                    if (iType == ASSOC_TOOLS) oNode_Tools = oHeader;
                    else if (iType == ASSOC_SUBSTITUTES) oNode_Substitutes = oHeader;
                    else oNode_Acessories = oHeader;
                    // The inner join of the query means associations to deleted parts are not
                    // shown.
                    foreach (DataRow oRow in oDtAssoc.Select("ASSOC_TYPE = " + iType))
                        xtlAP.AppendNode(new object[] { string.Empty, oRow["ASSOC_PART_ID"].ToString(), iType, oRow["PART_NO"].ToString(), oRow["PART_DESC"].ToString() }, oHeader);
                    oHeader.Expanded = true;
                }
                xtlAP.EndUpdate();
                bAssocLoaded = true;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowAssociatedParts", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void cboATF_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Before the tree is loaded there is nothing to filter; ShowAssociatedParts reads
                // the filter when it runs.
                if (bFormLoading || !bAssocLoaded) return;
                ShowAssociatedParts();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cboATF_SelectedIndexChanged", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void label4_Click(object sender, EventArgs e)
        {
            try
            {
                // The caption of the associated parts tab reloads them.
                ShowAssociatedParts();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "label4_Click", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void cmnuAAP_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (oDsPartDetails == null || oDsPartDetails.Tables.Count == 0 || oDsPartDetails.Tables[0].Rows.Count == 0)
                {
                    e.Cancel = true;
                    return;
                }
                bool bEdit = CanEditPart();
                bool bPart = false;
                foreach (TreeListNode oNodeSelected in xtlAP.Selection)
                    if (oNodeSelected != null && ToInt(oNodeSelected.GetValue(1), 0) > 0) bPart = true;
                tsmAddAP.Enabled = bEdit;
                tsmRemoveAP.Enabled = bEdit && bPart;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuAAP_Opening", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void tsmAddAP_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CanEditPart())
                {
                    ShowNoEditMessage();
                    return;
                }
                // The type: the focused group, else the filter, else the user's choice.
                int iType = 0;
                if (xtlAP.FocusedNode != null) iType = ToInt(xtlAP.FocusedNode.GetValue(2), 0);
                // cboATF's index is used as the type number, as in the filter check of
                // ShowAssociatedParts.
                if (iType < ASSOC_TOOLS || iType > ASSOC_ACCESSORIES) iType = cboATF.SelectedIndex;
                if (iType < ASSOC_TOOLS || iType > ASSOC_ACCESSORIES)
                {
                    DataTable oDtTypes = new DataTable();
                    oDtTypes.Columns.Add("TYPE_ID", typeof(int));
                    oDtTypes.Columns.Add("TYPE_NAME", typeof(string));
                    for (int i = ASSOC_TOOLS; i <= ASSOC_ACCESSORIES; i++) oDtTypes.Rows.Add(i, AssocTypeText(i));
                    // With neither the focused node nor the filter giving a type, the user picks
                    // one of the three.
                    DataRow oType = PickRow("Add associated part as", oDtTypes, new[] { "TYPE_NAME" }, new[] { "Association" });
                    if (oType == null) return;
                    iType = ToInt(oType["TYPE_ID"], 0);
                }

                frmRelatedParts oFrmPick = new frmRelatedParts(ref oTools, 1, string.Empty);
                oFrmPick.Text = "Select " + AssocTypeText(iType);
                oFrmPick.StartPosition = FormStartPosition.CenterScreen;
                oFrmPick.ShowDialog();
                DataSet oDsPicked = oFrmPick.PropDsSearchResults;
                if (!HasRows(oDsPicked)) return;
                int iAdded = 0;
                var oSkipped = new StringBuilder();
                foreach (DataRow oPicked in oDsPicked.Tables[0].Rows)
                {
                    int iAssocId = ToInt(oPicked["PART_ID"], 0);
                    if (iAssocId < 1) continue;
                    // A part cannot be associated with itself; such picks are reported after the
                    // others are added.
                    if (iAssocId == iPartId)
                    {
                        oSkipped.AppendLine(oPicked["PART_NO"] + ": a part cannot be associated with itself.");
                        continue;
                    }
                    // ON CONFLICT DO NOTHING makes a repeated association add no row, and the 0 or
                    // 1 returned keeps iAdded to the rows actually added.
                    iAdded += ExecuteSql("INSERT INTO part_association (part_id, assoc_part_id, assoc_type, created_by, created_on)"
                        + " VALUES ($1, $2, $3, $4, LOCALTIMESTAMP) ON CONFLICT DO NOTHING", iPartId, iAssocId, iType, oTools.LoginName);
                }
                ShowAssociatedParts();
                if (oSkipped.Length > 0) MessageBox.Show(oSkipped.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmAddAP_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void tsmRemoveAP_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CanEditPart())
                {
                    ShowNoEditMessage();
                    return;
                }
                var oRemove = new List<TreeListNode>();
                foreach (TreeListNode oNodeSelected in xtlAP.Selection)
                    if (oNodeSelected != null && ToInt(oNodeSelected.GetValue(1), 0) > 0) oRemove.Add(oNodeSelected);
                if (oRemove.Count == 0) return;
                if (MessageBox.Show(oTools.GetMessage("Do you want to remove the selected associated part(s)?", 286, false), oTools.ApplicationName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
                // Each node is removed by part, associated part and type, so the same part under
                // another type stays.
                foreach (TreeListNode oNodeRemoved in oRemove)
                    ExecuteSql("DELETE FROM part_association WHERE part_id = $1 AND assoc_part_id = $2 AND assoc_type = $3",
                        iPartId, ToInt(oNodeRemoved.GetValue(1), 0), ToInt(oNodeRemoved.GetValue(2), 0));
                ShowAssociatedParts();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmRemoveAP_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #endregion

        #region Shape

        /// <summary>
        /// Fills the shape tab: the dimensions of the part's shape (CShapeMaster) with the part's
        /// values (DIM_VALUE_n) in grdDimension, and the part's UOM conversions in grdConvFactor.
        /// </summary>
        private void ShowShapeDetails()
        {
            string sErr = string.Empty;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The dimension table is recreated each time so SaveChanges never sees rows of an
                // earlier shape.
                oDsShapeProperties = new DataSet();
                DataTable oDtDims = oDsShapeProperties.Tables.Add("SHAPE_PROPERTIES");
                oDtDims.Columns.Add(ShapeColumns.PropertyName, typeof(string));
                oDtDims.Columns.Add(ShapeColumns.ColumnValue, typeof(string));
                oDtDims.Columns.Add(ShapeColumns.FiledName, typeof(string));
                oDtDims.Columns.Add(ShapeColumns.IsMandatory, typeof(int));
                // With no part loaded the empty table is left unbound and the loaded flag
                // untouched.
                if (oDsPartDetails == null || oDsPartDetails.Tables.Count == 0 || oDsPartDetails.Tables[0].Rows.Count == 0) return;
                DataRow oPart = oDsPartDetails.Tables[0].Rows[0];
                int iShapeId = ToInt(oPart["SHAPE_ID"], -1);
                if (iShapeId > 0)
                {
                    WMstLogics.CShapeMaster oShape = new WMstLogics.CShapeMaster();
                    oDsShapeDetails = new DataSet();
                    // For each n from 1 to 9 whose DIMENSIONn is not empty, a row is shown with
                    // the part's DIM_VALUE_n.
                    oShape.GetShapeDetails(iShapeId, ref oDsShapeDetails, ref sErr);
                    if (HasRows(oDsShapeDetails))
                    {
                        DataRow oShapeRow = oDsShapeDetails.Tables[0].Rows[0];
                        for (int i = 1; i <= 9; i++)
                        {
                            if (!oShapeRow.Table.Columns.Contains("DIMENSION" + i) || oShapeRow["DIMENSION" + i].ToString().Length == 0) continue;
                            // CONSTANTn 1 marks the dimension mandatory, shown with an asterisk.
                            int iMandatory = oShapeRow.Table.Columns.Contains("CONSTANT" + i) && ToInt(oShapeRow["CONSTANT" + i], 0) == 1 ? 1 : 0;
                            DataRow oDim = oDtDims.NewRow();
                            oDim[ShapeColumns.PropertyName] = oShapeRow["DIMENSION" + i] + (iMandatory == 1 ? " *" : string.Empty);
                            oDim[ShapeColumns.ColumnValue] = oPart["DIM_VALUE_" + i].ToString();
                            oDim[ShapeColumns.FiledName] = "VAR_SIZE" + i;
                            oDim[ShapeColumns.IsMandatory] = iMandatory;
                            oDtDims.Rows.Add(oDim);
                        }
                    }
                    else if (sErr.Length > 0) throw new Exception(sErr);
                }
                oDtDims.AcceptChanges();
                grdDimension.DataSource = oDtDims.DefaultView;
                // Dimensions are editable under the same conditions as saving the property grid.
                grvVariableItems.OptionsBehavior.Editable = CanEditPart() && iCanEditAttribute == (int)Enumerators.Security.Allowed;
                gcValue.OptionsColumn.AllowEdit = grvVariableItems.OptionsBehavior.Editable;

                oDsConvTypeDetails = new DataSet();
                // The conversion factors are only shown here; con_formula comes back empty.
                DataTable oDtConv = QueryTable("SELECT pm.uom_code AS input_uom, c.con_id, c.con_type, c.con_uom, '' AS con_formula, c.con_fact"
                    + " FROM part_uom_conv_factor c JOIN part_master pm ON pm.part_id = c.part_id WHERE c.part_id = $1 ORDER BY c.con_id", iPartId);
                oDtConv.TableName = "Conv_Type_Details";
                oDsConvTypeDetails.Tables.Add(oDtConv);
                grdConvFactor.DataSource = oDtConv.DefaultView;
                // A reload discards any unsaved dimension edits.
                bShapeChanged = false;
                bShapeLoaded = true;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowShapeDetails", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void riSpinEdit1_Leave(object sender, EventArgs e)
        {
            try
            {
                // A dimension value left in the editor is taken and kept for the next save.
                grvVariableItems.PostEditor();
                if (oDsShapeProperties == null || oDsShapeProperties.Tables.Count == 0) return;
                // Any modified row marks the shape changed; putting values back does not clear the
                // flag here.
                foreach (DataRow oDim in oDsShapeProperties.Tables[0].Rows)
                    if (oDim.RowState == DataRowState.Modified) bShapeChanged = true;
                if (bShapeChanged) oTools.Msg("The part has unsaved changes.");
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "riSpinEdit1_Leave", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        #endregion

        #region Revision history

        /// <summary>Fills the revision history (PART_MASTER_REV) of the part, revised between the checked dates.</summary>
        private void ShowRevisionHistory()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // An unchecked date means no bound on that side.
                object oFrom = dtFrom.Checked ? (object)dtFrom.Value.Date : DBNull.Value;
                // The end bound is midnight after the chosen day, so revisions at any time on that
                // day pass the < test.
                object oTo = dtTo.Checked ? (object)dtTo.Value.Date.AddDays(1) : DBNull.Value;
                oDsPartRevDetails = new DataSet();
                // The label is the revision_no stored with the revision, else the series' external
                // number, else the internal number.
                DataTable oDtRev = QueryTable("SELECT r.int_rev_no, COALESCE(r.revision_no, rs.external_rev_no, r.int_rev_no::text) AS revision_no,"
                    + " r.revised_by, r.revised_on, r.effective_date, r.cr_ref_no, r.changes, r.dcn_ref_no"
                    + " FROM part_master_rev r JOIN part_master pm ON pm.part_id = r.part_id"
                    + " LEFT JOIN rev_series_dtl_mstr rs ON rs.rev_series_id = pm.rev_series_id AND rs.internal_rev_no = r.int_rev_no"
                    + " WHERE r.part_id = $1 AND ($2::timestamp IS NULL OR r.revised_on >= $2::timestamp) AND ($3::timestamp IS NULL OR r.revised_on < $3::timestamp)"
                    + " ORDER BY r.int_rev_no DESC", iPartId, oFrom, oTo);
                oDtRev.TableName = "PART_MASTER_REV";
                oDsPartRevDetails.Tables.Add(oDtRev);
                xtlPartMasterRev.BeginUpdate();
                xtlPartMasterRev.Nodes.Clear();
                foreach (DataRow oRow in oDtRev.Rows)
                {
                    // The dates are formatted for display here, so the node holds text rather than
                    // DateTime values.
                    xtlPartMasterRev.AppendNode(new object[] { oRow["INT_REV_NO"], oRow["REVISION_NO"], oRow["REVISED_BY"], FormatDate(oRow["REVISED_ON"], true),
                        FormatDate(oRow["EFFECTIVE_DATE"], false), oRow["CR_REF_NO"], oRow["CHANGES"], oRow["DCN_REF_NO"] }, null);
                }
                xtlPartMasterRev.EndUpdate();
                // The objects list belongs to a clicked revision, so it is emptied until one is
                // clicked.
                xtlObjects.Nodes.Clear();
                bRevLoaded = true;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowRevisionHistory", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private string FormatDate(object roValue, bool rbWithTime)
        {
            // Values that are not dates are shown as text; DBNull gives empty.
            if (!(roValue is DateTime)) return roValue == null ? string.Empty : roValue.ToString();
            return ((DateTime)roValue).ToString(rbWithTime ? oTools.sLocalDateTimeFormat : oTools.sLocalDateFormat);
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                // An end before the start is refused; either unchecked date skips the check.
                if (dtFrom.Checked && dtTo.Checked && dtTo.Value.Date < dtFrom.Value.Date)
                {
                    MessageBox.Show("The end date is before the start date.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                ShowRevisionHistory();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnShow_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void dtFrom_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The end date cannot come before the start date.
                if (dtFrom.Checked)
                {
                    // The end is moved up to the start first, then the end picker is bounded by
                    // the start.
                    if (dtTo.Value.Date < dtFrom.Value.Date) dtTo.Value = dtFrom.Value.Date;
                    dtTo.MinDate = dtFrom.Value.Date;
                }
                else
                {
                    // Without a start date the end picker has no lower bound.
                    dtTo.MinDate = DateTimePicker.MinimumDateTime;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "dtFrom_ValueChanged", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // The history is loaded here if it was never shown.
                if (oDsPartRevDetails == null || oDsPartRevDetails.Tables.Count == 0) ShowRevisionHistory();
                DataTable oDtRev = oDsPartRevDetails.Tables[0];
                if (oDtRev.Rows.Count == 0)
                {
                    MessageBox.Show("There is no revision history to export.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                ExportToExcel(oDtRev, new[] { "INT_REV_NO", "REVISION_NO", "REVISED_BY", "REVISED_ON", "EFFECTIVE_DATE", "CR_REF_NO", "CHANGES", "DCN_REF_NO" },
                    new[] { "Internal Revision", "Revision", "Revised By", "Revised On", "Effective Date", "CR No", "Changes", "CN No" }, sPartNo + "_RevisionHistory");
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnExport_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void xtlPartMasterRev_Click(object sender, EventArgs e)
        {
            try
            {
                // The documents of the part with the revision each was related at.
                TreeListNode oRev = xtlPartMasterRev.FocusedNode;
                xtlObjects.Nodes.Clear();
                if (oRev == null) return;
                // The caption uses the revision label in column 1 of the focused node.
                label3.Text = "Objects of revision " + oRev.GetValue(1);
                DataTable oDtObjects = QueryTable("SELECT di.idoc_id, pd.link_type, di.doc_no, di.doc_description, COALESCE(pd.doc_revno, di.int_rev_no) AS revision_no,"
                    + " di.sheet_no, di.sht_size FROM part_documents pd JOIN doc_info di ON di.idoc_id = pd.idoc_id WHERE pd.part_id = $1"
                    + " ORDER BY pd.link_type, di.doc_no", iPartId);
                xtlObjects.BeginUpdate();
                foreach (DataRow oRow in oDtObjects.Rows)
                {
                    xtlObjects.AppendNode(new object[] { oRow["IDOC_ID"], ToInt(oRow["LINK_TYPE"], 0) == (int)Enumerators.Part_Obj_Relation.REFER ? "REFER" : "LINK",
                        oRow["DOC_NO"], oRow["DOC_DESCRIPTION"], oRow["REVISION_NO"], oRow["SHEET_NO"], oRow["SHT_SIZE"] }, null);
                }
                xtlObjects.EndUpdate();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "xtlPartMasterRev_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void mnuOldPart_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                TreeListNode oRev = xtlPartMasterRev.FocusedNode;
                if (oRev == null)
                {
                    e.Cancel = true;
                    return;
                }
                tsmViewCR.Enabled = ToText(oRev.GetValue(tlcCRNumber)).Length > 0;
                tsmViewCN.Enabled = ToText(oRev.GetValue(tlcCNNumber)).Length > 0;
                // With neither a change request nor a change notice number the menu does not open.
                if (!tsmViewCR.Enabled && !tsmViewCN.Enabled) e.Cancel = true;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "mnuOldPart_Opening", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        /// <summary>Asks the change module to show the change request (1) or change notice (2) a revision refers to.</summary>
        private void ShowChange(TreeListColumn roColumn, int riType, string rsWhat)
        {
            TreeListNode oRev = xtlPartMasterRev.FocusedNode;
            if (oRev == null) return;
            string sRef = ToText(oRev.GetValue(roColumn)).Trim();
            int iRef;
            // Only a positive whole number opens; other text is shown in the message, so a
            // reference like "CR-12" cannot be opened.
            if (!int.TryParse(sRef, out iRef) || iRef < 1)
            {
                MessageBox.Show("The revision has no " + rsWhat + " that can be opened (" + sRef + ").", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            oTools.Show_Cn(iRef, riType);
        }

        private void tsmViewCR_Click(object sender, EventArgs e)
        {
            try
            {
                ShowChange(tlcCRNumber, 1, "change request");
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmViewCR_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void tsmViewCN_Click(object sender, EventArgs e)
        {
            try
            {
                ShowChange(tlcCNNumber, 2, "change notice");
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmViewCN_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void tsmViewOldRev_Click(object sender, EventArgs e)
        {
            try
            {
                TreeListNode oObject = xtlObjects.FocusedNode;
                // The focused node is preferred; the first selected one is the fallback.
                if (oObject == null && xtlObjects.Selection.Count > 0) oObject = xtlObjects.Selection[0];
                int iDocId = oObject == null ? -1 : ToInt(oObject.GetValue(tlcIDOCID), -1);
                if (iDocId < 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3353"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                oTools.ShowDocDetails(iDocId);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmViewOldRev_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #endregion

        #region Where used

        /// <summary>
        /// Fills the where-used tree as cboPUL asks: the BOMs using the part (all levels up, and the
        /// immediate ones), the parts it is a tool, substitute or accessory of, the WBS tasks and
        /// documents it is related to and the factory orders of it. The BOM lines are kept in
        /// oDsPartDetails.Tables["Used_List"] (ID = using part, CHILD_PART_ID = used part).
        /// </summary>
        private void ShowPartUsedList()
        {
            // Choosing the filter below raises cboPUL_SelectedIndexChanged, which calls back here.
            if (bInUsedList) return;
            try
            {
                bInUsedList = true;
                Cursor.Current = Cursors.WaitCursor;
                // Setting the index raises cboPUL_SelectedIndexChanged, which the bInUsedList
                // guard returns from.
                if (cboPUL.Items.Count > 0 && cboPUL.SelectedIndex < 0) cboPUL.SelectedIndex = i_PUL_ShowAll;
                int iShow = cboPUL.SelectedIndex < 0 ? i_PUL_ShowAll : cboPUL.SelectedIndex;
                bool bAll = iShow == i_PUL_ShowAll;

                // The query climbs the BOMs: it starts with the lines using the part, then the
                // lines using each parent found, carrying the path so a part already on it is not
                // climbed again, and stops at 50 levels. Example: A uses B and B uses the part P;
                // level 1 gives (B, P), level 2 gives (A, B).
                DataTable oDtUsed = QueryTable("WITH RECURSIVE up AS ("
                    + " SELECT bh.parent_part_id AS id, bd.child_part_id, bh.bom_id, bh.bom_category_id, bh.is_variant, bd.base_qty, bd.sub_item_no,"
                    + " 1 AS lvl, ARRAY[bd.child_part_id, bh.parent_part_id] AS path"
                    + " FROM bom_dtl bd JOIN bom_hdr bh ON bh.bom_id = bd.bom_id WHERE bd.child_part_id = $1"
                    + " UNION ALL"
                    + " SELECT bh.parent_part_id, bd.child_part_id, bh.bom_id, bh.bom_category_id, bh.is_variant, bd.base_qty, bd.sub_item_no,"
                    + " up.lvl + 1, up.path || bh.parent_part_id"
                    + " FROM up JOIN bom_dtl bd ON bd.child_part_id = up.id JOIN bom_hdr bh ON bh.bom_id = bd.bom_id"
                    + " WHERE NOT (bh.parent_part_id = ANY(up.path)) AND up.lvl < 50)"
                    + " SELECT DISTINCT up.id, pm.part_no AS no, pm.part_desc AS description, up.child_part_id, up.bom_id,"
                    + " COALESCE(up.bom_category_id::text, '') AS bom_usage_id, CASE up.is_variant WHEN 1 THEN 'Variant' ELSE 'Alternate' END AS bom_alt,"
                    + " up.base_qty AS qty, COALESCE(cu.uom, cp.uom_code) AS uom, up.sub_item_no,"
                    + " CASE up.is_variant WHEN 0 THEN 'Alternate' WHEN 1 THEN 'Variant' END AS sub_item_type,"
                    + " g.genealogy_string, pt.part_type_code, pt.part_type_desc"
                    + " FROM up JOIN part_master pm ON pm.part_id = up.id"
                    + " LEFT JOIN part_master cp ON cp.part_id = up.child_part_id LEFT JOIN uom_mstr cu ON cu.uom_code = cp.uom_code"
                    + " LEFT JOIN genealogy g ON g.geno_key = pm.geno_key LEFT JOIN part_type_master pt ON pt.part_type_id = pm.part_type_id"
                    + " ORDER BY no", iPartId);
                oDtUsed.TableName = "Used_List";
                // The position is the current table count, above 1 once the part is loaded, so the
                // documents keep index 1.
                PutTable(oDtUsed, oDsPartDetails == null ? 0 : oDsPartDetails.Tables.Count);
                // Read back from the DataSet because PutTable may have copied the rows into an
                // older Used_List.
                oDtUsed = oDsPartDetails.Tables["Used_List"];

                xtlPartUsedList.BeginUpdate();
                xtlPartUsedList.Nodes.Clear();
                // The BOM-only columns start hidden.
                tlcQty.VisibleIndex = tlcUOM.VisibleIndex = tlcSINO.VisibleIndex = -1;
                tlcSITYPE.VisibleIndex = tlcPartGenealogy.VisibleIndex = tlcPartType.VisibleIndex = -1;

                if (bAll || iShow == i_PUL_Show_BOM || iShow == i_PUL_Show_Immediate_BOM)
                {
                    // The two BOM headers are made next to each other: the collapse handler finds one from the other.
                    TreeListNode oBom = null, oImmediate = null;
                    if (bAll || iShow == i_PUL_Show_BOM)
                        oBom = xtlPartUsedList.AppendNode(UsedNode("BOM", string.Empty, Enumerators.Part_Used_In.Part_BOM.ToString(), string.Empty, "Bill of materials using the part"), null);
                    if (bAll || iShow == i_PUL_Show_Immediate_BOM)
                        oImmediate = xtlPartUsedList.AppendNode(UsedNode(sImmdiateBOMDisplayString, string.Empty, IMMEDIATE_BOM, string.Empty, "Parents using the part directly"), null);
                    if (oBom != null)
                    {
                        oNode_BOM = oBom;
                        // The path starts with the part itself, so a BOM that loops back to it is
                        // shown but not expanded.
                        AddBomParents(oDtUsed, oBom, iPartId, new HashSet<int> { iPartId });
                    }
                    if (oImmediate != null)
                    {
                        oNode_ImmediateBOM = oImmediate;
                        // Immediate parents are the lines whose child is the part itself, the
                        // query's first level.
                        foreach (DataRow oRow in oDtUsed.Select("CHILD_PART_ID = " + iPartId, "NO"))
                            xtlPartUsedList.AppendNode(BomNode(oRow), oImmediate);
                    }
                }

                if (bAll || iShow == i_PUL_Show_Tools || iShow == i_PUL_Show_Substitutes || iShow == i_PUL_Show_Acessories)
                {
                    // Here the part is on the associated side: these are the parts that have it as
                    // a tool, substitute or accessory.
                    DataTable oDtAssoc = QueryTable("SELECT pa.assoc_type, pa.part_id, pm.part_no, pm.part_desc, g.genealogy_string, pt.part_type_code"
                        + " FROM part_association pa JOIN part_master pm ON pm.part_id = pa.part_id LEFT JOIN genealogy g ON g.geno_key = pm.geno_key"
                        + " LEFT JOIN part_type_master pt ON pt.part_type_id = pm.part_type_id WHERE pa.assoc_part_id = $1 ORDER BY pm.part_no", iPartId);
                    for (int iType = ASSOC_TOOLS; iType <= ASSOC_ACCESSORIES; iType++)
                    {
                        // The filter index is compared with the type number itself.
                        if (!bAll && iShow != iType) continue;
                        string sType = AssocTypeText(iType);
                        TreeListNode oHeader = xtlPartUsedList.AppendNode(UsedNode(sType, string.Empty, sType, string.Empty, sType + " of"), null);
                        if (iType == ASSOC_TOOLS) oNode_Tools = oHeader;
                        else if (iType == ASSOC_SUBSTITUTES) oNode_Substitutes = oHeader;
                        else oNode_Acessories = oHeader;
                        foreach (DataRow oRow in oDtAssoc.Select("ASSOC_TYPE = " + iType))
                        {
                            object[] aNode = UsedNode(string.Empty, oRow["PART_ID"].ToString(), sType, oRow["PART_NO"].ToString(), oRow["PART_DESC"].ToString());
                            aNode[iXTL_PART_GENEALOGY] = oRow["GENEALOGY_STRING"].ToString();
                            aNode[iXTL_PART_TYPE] = oRow["PART_TYPE_CODE"].ToString();
                            xtlPartUsedList.AppendNode(aNode, oHeader);
                        }
                    }
                }

                if (bAll || iShow == i_PUL_Show_Task)
                {
                    DataTable oDtTasks = QueryTable("SELECT wd.task_id, wd.task_code, wd.task_name, wh.wbs_name FROM wbs_objects wo"
                        + " JOIN wbs_details wd ON wd.task_id = wo.task_id LEFT JOIN wbs_header wh ON wh.wbs_id = wd.wbs_id"
                        + " WHERE wo.object_type = $1 AND wo.object_id = $2 AND COALESCE(wd.is_deleted, 0) = 0 ORDER BY wd.task_code", PART_OBJECT, iPartId);
                    // Deleted tasks are left out of the list.
                    oNode_Task = xtlPartUsedList.AppendNode(UsedNode("Tasks", string.Empty, USED_TASK, string.Empty, "WBS tasks the part is a deliverable of"), null);
                    foreach (DataRow oRow in oDtTasks.Rows)
                        xtlPartUsedList.AppendNode(UsedNode(string.Empty, oRow["TASK_ID"].ToString(), USED_TASK, oRow["TASK_CODE"].ToString(),
                            oRow["TASK_NAME"] + (oRow["WBS_NAME"].ToString().Length > 0 ? "  (" + oRow["WBS_NAME"] + ")" : string.Empty)), oNode_Task);
                }

                if (bAll || iShow == i_PUL_Show_Documents)
                {
                    DataTable oDtDocs = QueryTable("SELECT di.idoc_id, di.doc_no, di.doc_description, di.sheet_no, pd.link_type, g.genealogy_string"
                        + " FROM part_documents pd JOIN doc_info di ON di.idoc_id = pd.idoc_id LEFT JOIN genealogy g ON g.geno_key = di.geno_key"
                        + " WHERE pd.part_id = $1 ORDER BY di.doc_no, di.sheet_no", iPartId);
                    oNode_Doc = xtlPartUsedList.AppendNode(UsedNode("Documents", string.Empty, "Documents", string.Empty, "Documents the part is related to"), null);
                    foreach (DataRow oRow in oDtDocs.Rows)
                    {
                        // Document nodes use the Doc_Part relation name as internal type, which
                        // tsmShowDetails_Click opens as a document.
                        object[] aNode = UsedNode(ToInt(oRow["LINK_TYPE"], 0) == (int)Enumerators.Part_Obj_Relation.REFER ? "REFER" : "LINK", oRow["IDOC_ID"].ToString(),
                            Enumerators.Part_Obj_Relation.Doc_Part.ToString(), oRow["DOC_NO"] + (oRow["SHEET_NO"].ToString().Length > 0 ? " / " + oRow["SHEET_NO"] : string.Empty),
                            oRow["DOC_DESCRIPTION"].ToString());
                        aNode[iXTL_PART_GENEALOGY] = oRow["GENEALOGY_STRING"].ToString();
                        xtlPartUsedList.AppendNode(aNode, oNode_Doc);
                    }
                }

                if (bAll || iShow == i_PUL_Show_FO)
                {
                    // Factory orders match on the part number text rather than the id.
                    DataTable oDtOrders = QueryTable("SELECT DISTINCT os.order_id, COALESCE(om.order_no, os.order_id::text) AS order_no, os.group_code"
                        + " FROM order_system os LEFT JOIN order_master om ON om.order_id = os.order_id WHERE os.part_no = $1 ORDER BY order_no", sPartNo);
                    oNode_FO = xtlPartUsedList.AppendNode(UsedNode("Factory Orders", string.Empty, "Factory Orders", string.Empty, "Factory orders of the part"), null);
                    foreach (DataRow oRow in oDtOrders.Rows)
                        xtlPartUsedList.AppendNode(UsedNode(string.Empty, oRow["ORDER_ID"].ToString(), Enumerators.Part_Used_In.Factory_Orders.ToString(),
                            oRow["ORDER_NO"].ToString(), oRow["GROUP_CODE"].ToString()), oNode_FO);
                }
                xtlPartUsedList.EndUpdate();
                bUsedLoaded = true;
            }
            catch (Exception ex)
            {
                // EndUpdate runs on an error too, so the tree is not left frozen.
                xtlPartUsedList.EndUpdate();
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowPartUsedList", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                bInUsedList = false;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>A where-used node: type caption, id, internal type, number and description; the BOM columns empty.</summary>
        private static object[] UsedNode(string rsType, string rsId, string rsInternalType, string rsNo, string rsDesc)
        {
            // Fifteen cells, one per tree column, all empty strings by default so columns not set
            // show blank.
            object[] aNode = new object[15];
            for (int i = 0; i < aNode.Length; i++) aNode[i] = string.Empty;
            aNode[iXTL_TYPE] = rsType;
            aNode[iXTL_ID] = rsId;
            aNode[iXTL_TYPE_INTERNAL] = rsInternalType;
            aNode[iXTL_NO] = rsNo;
            aNode[iXTL_DESC] = rsDesc;
            return aNode;
        }

        /// <summary>The node of a BOM line of Used_List: the using part with the BOM and the line's quantity.</summary>
        private static object[] BomNode(DataRow roRow)
        {
            // The node's id is the using part; the used part goes to the child column.
            object[] aNode = UsedNode(string.Empty, roRow["ID"].ToString(), Enumerators.Part_Used_In.Part_BOM.ToString(), roRow["NO"].ToString(), roRow["DESCRIPTION"].ToString());
            aNode[iXTL_BOM_ID] = roRow["BOM_ID"].ToString();
            aNode[iXTL_BOM_USAGE] = roRow["BOM_USAGE_ID"].ToString();
            aNode[iXTL_BOM_ALT] = roRow["BOM_ALT"].ToString();
            aNode[iXTL_CHILD_ID] = roRow["CHILD_PART_ID"].ToString();
            aNode[iXTL_QTY] = roRow["QTY"].ToString();
            aNode[iXTL_UOM] = roRow["UOM"].ToString();
            aNode[iXTL_SI_NO] = roRow["SUB_ITEM_NO"].ToString();
            aNode[iXTL_SI_TYPE] = roRow["SUB_ITEM_TYPE"].ToString();
            aNode[iXTL_PART_GENEALOGY] = roRow["GENEALOGY_STRING"].ToString();
            aNode[iXTL_PART_TYPE] = roRow["PART_TYPE_CODE"].ToString();
            return aNode;
        }

        /// <summary>Adds under the node the parts whose BOMs use the given part, and their users in turn.</summary>
        private void AddBomParents(DataTable roDtUsed, TreeListNode roParentNode, int riChildId, HashSet<int> roPath)
        {
            // Each BOM line using riChildId becomes a node, and the recursion adds that using
            // part's own users below it.
            foreach (DataRow oRow in roDtUsed.Select("CHILD_PART_ID = " + riChildId, "NO"))
            {
                int iUser = ToInt(oRow["ID"], -1);
                TreeListNode oNodeAdded = xtlPartUsedList.AppendNode(BomNode(oRow), roParentNode);
                // A using part already on the current path is shown once more but not expanded,
                // which ends cycles.
                if (iUser < 1 || roPath.Contains(iUser)) continue;
                roPath.Add(iUser);
                AddBomParents(roDtUsed, oNodeAdded, iUser, roPath);
                // Removing on the way back lets the same part appear again on other branches.
                roPath.Remove(iUser);
            }
        }

        private void xtlPartUsedList_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // The selected node is kept for the menu; a header node has no details to show.
                oNode = xtlPartUsedList.Selection.Count > 0 ? xtlPartUsedList.Selection[0] : null;
                // Headers have an empty id, so Show Details is disabled for them.
                tsmShowDetails.Enabled = oNode != null && ToText(oNode.GetValue(iXTL_ID)).Length > 0;
                if (oNode != null && ToText(oNode.GetValue(iXTL_NO)).Length > 0)
                    oTools.Msg(ToText(oNode.GetValue(iXTL_TYPE_INTERNAL)) + ": " + ToText(oNode.GetValue(iXTL_NO)));
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "xtlPartUsedList_SelectionChanged", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void cmnuBOMs_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                TreeListNode oSelected = xtlPartUsedList.Selection.Count > 0 ? xtlPartUsedList.Selection[0] : xtlPartUsedList.FocusedNode;
                // The menu opens only for a node with an id.
                if (oSelected == null || ToText(oSelected.GetValue(iXTL_ID)).Length == 0)
                {
                    e.Cancel = true;
                    return;
                }
                tsmShowDetails.Enabled = true;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuBOMs_Opening", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        private void tsmShowDetails_Click(object sender, EventArgs e)
        {
            bool bOperationCancel = true;
            try
            {
                TreeListNode oSelected = xtlPartUsedList.Selection.Count > 0 ? xtlPartUsedList.Selection[0] : xtlPartUsedList.FocusedNode;
                if (oSelected == null) return;
                string sType = ToText(oSelected.GetValue(iXTL_TYPE_INTERNAL));
                int iId = ToInt(oSelected.GetValue(iXTL_ID), -1);
                // Headers and nodes without a positive id do nothing.
                if (iId < 1) return;
                if (sType == Enumerators.Part_Used_In.Part_BOM.ToString())
                {
                    // For BOM nodes the BOM id, not the part id, is opened.
                    ShowBomDetails(ToInt(oSelected.GetValue(iXTL_BOM_ID), -1));
                }
                else if (sType == Enumerators.Part_Obj_Relation.Doc_Part.ToString())
                {
                    oTools.ShowDocDetails(iId);
                }
                else if (sType == Enumerators.Part_Used_In.Factory_Orders.ToString())
                {
                    oTools.Show_FactoryOrder(iId, ToText(oSelected.GetValue(iXTL_NO)));
                }
                else if (sType == USED_TOOLS || sType == USED_SUBSTITUTES || sType == USED_ACCESSORIES)
                {
                    // An associated part opens in its own details window, given this window's
                    // plant.
                    frmPartDetails oFrmDetails = new frmPartDetails(iId, ref oTools);
                    oFrmDetails.Text = "Part-" + ToText(oSelected.GetValue(iXTL_NO));
                    oFrmDetails.PlantID = iPlantID;
                    // Outside an MDI parent it is shown modally; inside, it is registered with
                    // UIOperations.Load and shown as a child.
                    if (this.MdiParent == null)
                        oFrmDetails.ShowDialog();
                    else
                    {
                        UIOperations.Load(oFrmDetails.Text, oFrmDetails, ref bOperationCancel);
                        oFrmDetails.MdiParent = this.MdiParent;
                        oFrmDetails.Show();
                    }
                }
                else if (sType == USED_TASK)
                {
                    MessageBox.Show("Task " + ToText(oSelected.GetValue(iXTL_NO)) + "\n" + ToText(oSelected.GetValue(iXTL_DESC)), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmShowDetails_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void navBarItem25_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                // Where used: the where-used tab with everything that uses the part.
                if (cboPUL.Items.Count > 0 && cboPUL.SelectedIndex != i_PUL_ShowAll)
                {
                    // The filter is set while bFormLoading is raised, so handlers testing it do
                    // nothing; the explicit call below loads the list with everything shown.
                    bFormLoading = true;
                    cboPUL.SelectedIndex = i_PUL_ShowAll;
                    bFormLoading = false;
                }
                tcPartDetails.SelectedTab = tpPartUsedList;
                ShowPartUsedList();
            }
            catch (Exception ex)
            {
                // Reset on an error too, in case the exception came while it was raised.
                bFormLoading = false;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "navBarItem25_LinkClicked", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void navBarItem24_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                // Revision history: the history tab with all revisions.
                dtFrom.Checked = false;
                dtTo.Checked = false;
                tcPartDetails.SelectedTab = tpRH;
                ShowRevisionHistory();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "navBarItem24_LinkClicked", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #endregion

        #region Other operations

        private void nbiPersonalizeView_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            LevelManager.frmObjectProperties oFrmObjectProperties = null;
            try
            {
                if (iPartGenKey < 1) return;
                // The user's own view of the part's fields; the grid shows it once saved.
                oFrmObjectProperties = new LevelManager.frmObjectProperties(ref oTools);
                // The dialog is given the part's node, the view shown now and the part object,
                // with CallForPersonalize set; finally clears that flag again.
                oFrmObjectProperties.CustomUICalledFrom = 3;
                oFrmObjectProperties.GenealogyID = iPartGenKey;
                oFrmObjectProperties.CustomizeViewID = iViewID;
                oFrmObjectProperties.eObject = Enumerators.Objects.Part;
                oFrmObjectProperties.CustomizeObject = PART_OBJECT;
                oFrmObjectProperties.CallForPersonalize = true;
                oFrmObjectProperties.ShowDialog();
                // When the dialog reports a saved view, the property grid is rebuilt from it.
                if (oFrmObjectProperties.OperationStatus)
                {
                    iViewType = 1;
                    ShowPartProperties();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiPersonalizeView_LinkClicked", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                if (oFrmObjectProperties != null) oFrmObjectProperties.CallForPersonalize = false;
            }
        }

        private void nbiSendToPFolder_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                if (iPartId < 1) return;
                int[] aParts = new int[] { iPartId };
                DataSet oDsFolders = new DataSet();
                Utilities.frmPersonalFolderList oFrmFolders = new Utilities.frmPersonalFolderList(ref oTools, ref aParts);
                oFrmFolders.getFolderType = PART_OBJECT;
                // The folders are read first; with none the user is told instead of opening an
                // empty list.
                if (oFrmFolders.GetPFolderList(ref oDsFolders, ref sErr) != 1) throw new Exception(sErr);
                if (!HasRows(oDsFolders))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4022"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                oFrmFolders.ShowDialog();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiSendToPFolder_LinkClicked", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void nbiSourceVendor_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            string sErr = string.Empty;
            frmPartSourceVendor oFrmSource = null;
            try
            {
                if (oDsPartDetails == null || oDsPartDetails.Tables.Count == 0 || oDsPartDetails.Tables[0].Rows.Count == 0) return;
                DataRow oPart = oDsPartDetails.Tables[0].Rows[0];
                // Without edit rights the window still opens in read-only mode (iFromPartMaster 0)
                // and nothing is saved.
                bool bEdit = CanEditPart() && iCanEditAttribute == (int)Enumerators.Security.Allowed;

                // The part's vendors in priority order.
                DataTable oDtVendors = QueryTable("SELECT v.vendor_code, vh.vendor_name, v.priority, v.vendor_remarks FROM part_source_vendor_details v"
                    + " LEFT JOIN vendor_hdr_mst vh ON vh.vendor_code = v.vendor_code WHERE v.part_id = $1 ORDER BY v.priority, v.vendor_code", iPartId);
                oDtVendors.TableName = "PART_VENDORS";
                // VENDOR_CODE is the key, so a vendor can appear once.
                oDtVendors.PrimaryKey = new DataColumn[] { oDtVendors.Columns["VENDOR_CODE"] };
                oDsVendors = new DataSet();
                oDsVendors.Tables.Add(oDtVendors);
                // A copy of the vendors as loaded is kept in oDsOldVendorDetails.
                oDsOldVendorDetails = oDsVendors.Copy();

                oFrmSource = new frmPartSourceVendor(ref oTools, ref oDsVendors);
                if (ToInt(oPart["SOURCE_ID"], -1) > 0)
                {
                    oFrmSource.iSourceCode = ToInt(oPart["SOURCE_ID"], -1);
                    oFrmSource.SourceName = oPart["SOURCE_NAME"].ToString();
                }
                oFrmSource.iFromPartMaster = bEdit ? 1 : 0;
                oFrmSource.StartPosition = FormStartPosition.CenterScreen;
                if (oFrmSource.ShowDialog() != DialogResult.OK || !bEdit) return;

                int iSourceId = oFrmSource.iSourceID;
                DataSet oDsChosen = oFrmSource.oDsVendors;
                if (oTools.DBTransaction("B", ref sErr) != 1) throw new Exception(sErr);
                try
                {
                    // The source and vendors are replaced in one transaction: the part's source is
                    // set, NULL when none chosen, all vendor rows deleted and the chosen ones
                    // inserted.
                    ExecuteSql("UPDATE part_master SET source_id = $1, last_edited_by = $2, last_edited_on = LOCALTIMESTAMP WHERE part_id = $3",
                        iSourceId > 0 ? (object)iSourceId : DBNull.Value, oTools.LoginName, iPartId);
                    ExecuteSql("DELETE FROM part_source_vendor_details WHERE part_id = $1", iPartId);
                    if (HasRows(oDsChosen))
                    {
                        int iPriority = 0;
                        foreach (DataRow oVendor in oDsChosen.Tables[0].Rows)
                        {
                            if (oVendor.RowState == DataRowState.Deleted || oVendor["VENDOR_CODE"].ToString().Length == 0) continue;
                            // Deleted rows and rows without a code are skipped without advancing
                            // the counter. Example: rows with no priority, then priority 5, then
                            // none, store 1, 5 and 3.
                            iPriority++;
                            int iGiven = oVendor.Table.Columns.Contains("PRIORITY") ? ToInt(oVendor["PRIORITY"], 0) : 0;
                            ExecuteSql("INSERT INTO part_source_vendor_details (part_id, vendor_code, priority, vendor_remarks) VALUES ($1, $2, $3, $4)",
                                iPartId, oVendor["VENDOR_CODE"].ToString(), iGiven > 0 ? iGiven : iPriority,
                                oVendor.Table.Columns.Contains("VENDOR_REMARKS") ? oVendor["VENDOR_REMARKS"].ToString() : string.Empty);
                        }
                    }
                    if (oTools.DBTransaction("C", ref sErr) != 1) throw new Exception(sErr);
                }
                catch
                {
                    string sRollback = string.Empty;
                    oTools.DBTransaction("R", ref sRollback);
                    throw;
                }
                // The reload shows the new source in the grid.
                ShowPartProperties();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiSourceVendor_LinkClicked", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                if (oFrmSource != null && !oFrmSource.IsDisposed) oFrmSource.Close();
            }
        }

        private void nbiTemplateGen_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                // The part import template: the user chooses its columns and the file.
                ChooseColumns();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiTemplateGen_LinkClicked", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void nbiPartAttributeImport_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                PartMasterUI.frmPartAttributeImport oFrmImport = new PartMasterUI.frmPartAttributeImport(ref oTools);
                oFrmImport.StartPosition = FormStartPosition.CenterScreen;
                oFrmImport.ShowDialog();
                // Imported values of this part show at once.
                ShowPartProperties();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiPartAttributeImport_LinkClicked", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void nbiGenattributeTemplate_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                // The attribute import template: part number, plant and the visible attributes
                // (mandatory ones starred), with this part's values in the session's plant as the first row.
                DataTable oDtAttr = QueryTable("SELECT attribute_name, COALESCE(attribute_label, attribute_name) AS attribute_label, COALESCE(mandatory, 0) AS mandatory"
                    + " FROM attribute_master WHERE visible = 1 ORDER BY attribute_id");
                DataTable oDtTemplate = new DataTable("ATTRIBUTE_TEMPLATE");
                var aFields = new List<string> { "PART_NO", "PLANT_CODE" };
                var aCaptions = new List<string> { "Part Number*", "Plant*" };
                oDtTemplate.Columns.Add("PART_NO", typeof(string));
                oDtTemplate.Columns.Add("PLANT_CODE", typeof(string));
                foreach (DataRow oAttr in oDtAttr.Rows)
                {
                    string sName = oAttr["ATTRIBUTE_NAME"].ToString();
                    // An attribute name that repeats, or equals PART_NO or PLANT_CODE, is added
                    // once.
                    if (oDtTemplate.Columns.Contains(sName)) continue;
                    oDtTemplate.Columns.Add(sName, typeof(string));
                    aFields.Add(sName);
                    // Mandatory attributes get an asterisk in the caption, like the fixed required
                    // columns.
                    aCaptions.Add(oAttr["ATTRIBUTE_LABEL"] + (ToInt(oAttr["MANDATORY"], 0) == 1 ? "*" : string.Empty));
                }
                DataRow oRow = oDtTemplate.NewRow();
                oRow["PART_NO"] = sPartNo;
                DataTable oDtPlant = QueryTable("SELECT plant_code FROM plant_master WHERE plant_id = $1", oTools.miPlantID);
                if (oDtPlant.Rows.Count > 0) oRow["PLANT_CODE"] = oDtPlant.Rows[0][0].ToString();
                // Only attributes that are template columns get this part's value in the first
                // row.
                if (oDsAttributes != null && oDsAttributes.Tables.Count > 0)
                    foreach (DataRow oAttr in oDsAttributes.Tables[0].Rows)
                        if (oDtTemplate.Columns.Contains(oAttr["ATTRIBUTE_NAME"].ToString()))
                            oRow[oAttr["ATTRIBUTE_NAME"].ToString()] = oAttr["CHAR_VALUE"].ToString();
                oDtTemplate.Rows.Add(oRow);
                ExportToExcel(oDtTemplate, aFields.ToArray(), aCaptions.ToArray(), "PartAttributeTemplate");
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiGenattributeTemplate_LinkClicked", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void btnExportToExcel_Click(object sender, EventArgs e)
        {
            try
            {
                grdviewPart.PostEditor();
                if (oDsPartDisplay == null || oDsPartDisplay.Tables.Count == 0 || oDsPartDisplay.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show("There are no part details to export.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Sorted by group and SL_NO so the file follows the grid; CurrentRows includes
                // edited values not yet saved.
                DataView oView = new DataView(oDsPartDisplay.Tables[0], string.Empty, "GROUP_NAME, SL_NO", DataViewRowState.CurrentRows);
                ExportToExcel(oView.ToTable(), new[] { "GROUP_NAME", "FIELD_DESC", "VALUE" }, new[] { "Group", "Property", "Value" }, sPartNo + "_Details");
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnExportToExcel_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #endregion

        #region Bulk import

        /// <summary>Opens the Excel bulk import; the rows it validates come back through EventValidImport and are imported.</summary>
        private void ShowImportFromExcelFile()
        {
            frmBulkImport oFrmImport = new frmBulkImport(ref oTools);
            try
            {
                // The handler is attached only for the dialog's lifetime; detaching in finally
                // drops the import form's reference to this window even if ShowDialog throws.
                oFrmImport.EventValidImport += new EventHandlerForExcelImport(BulkImport_EventValidImport);
                oFrmImport.StartPosition = FormStartPosition.CenterScreen;
                oFrmImport.ShowDialog();
            }
            finally
            {
                oFrmImport.EventValidImport -= new EventHandlerForExcelImport(BulkImport_EventValidImport);
            }
        }

        private void BulkImport_EventValidImport(object sender, EventArgumentForExcelImport Earg)
        {
            try
            {
                if (Earg == null || Earg.ImportData == null) return;
                oDsImportFromExcel = Earg.ImportData;
                int iParts = 0, iDocs = 0;
                string sErr = string.Empty;
                // ImportParts takes the data by reference and reports how many parts and documents
                // it imported.
                if (new WBizLogics.CPartMaster().ImportParts(ref oDsImportFromExcel, ref iParts, ref iDocs, ref sErr) != WBizLogics.CEnum.ReturnCodes.SUCCESS) throw new Exception(sErr);
                Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.REFRESH_EXPLORER);
                MessageBox.Show(iParts + " part(s) and " + iDocs + " document(s) are imported.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "BulkImport_EventValidImport", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(oTools.GetMessage("Failed to import the parts.", Shared.ScreenMsgID.IDS_MSGID_FAILEDTOADD, true) + "\n\n" + ex.Message,
                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #endregion

        #region Helpers

        /// <summary>Tells the user the part cannot be changed here.</summary>
        private void ShowNoEditMessage()
        {
            MessageBox.Show("The part cannot be changed: it is not in work, it is locked or extended, or you do not have the right to edit it.",
                oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>Runs a PostgreSQL query with the values $1, $2, ...; its first result. Throws on an error.</summary>
        private DataTable QueryTable(string rsSql, params object[] raValues)
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            // The values travel in raValues, matching the $n placeholders, instead of in the SQL
            // text.
            if (oTools.Query(rsSql, ref oDs, ref sErr, raValues) != 1) throw new Exception(sErr);
            // No result set gives an empty table, so callers reading Rows.Count need no null
            // check; reading Rows[0] still needs a row.
            if (oDs == null || oDs.Tables.Count == 0) return new DataTable();
            // The table is taken out of the gateway's DataSet, so it can join another one.
            DataTable oDt = oDs.Tables[0];
            oDs.Tables.Remove(oDt);
            return oDt;
        }

        /// <summary>Runs a PostgreSQL statement with the values $1, $2, ...; the rows it changed. Throws on an error.</summary>
        private int ExecuteSql(string rsSql, params object[] raValues)
        {
            string sErr = string.Empty;
            int iRows = oTools.Execute(rsSql, ref sErr, raValues);
            // A negative count means failure; 0 is a valid result, which the check-out handler
            // reads as a lock already taken.
            if (iRows < 0) throw new Exception(sErr);
            return iRows;
        }

        private static int ToInt(object roValue, int riDefault)
        {
            if (roValue == null || roValue == DBNull.Value) return riDefault;
            decimal dValue;
            // Parsed as decimal then cast, so "12.7" gives 12 and "abc" the default; a number
            // outside the int range throws OverflowException in the cast.
            return decimal.TryParse(roValue.ToString().Trim(), out dValue) ? (int)dValue : riDefault;
        }

        private static string ToText(object roValue)
        {
            return roValue == null || roValue == DBNull.Value ? string.Empty : roValue.ToString();
        }

        private static bool HasRows(DataSet roDs)
        {
            return roDs != null && roDs.Tables.Count > 0 && roDs.Tables[0].Rows.Count > 0;
        }

        /// <summary>A small dialog listing the rows (the given columns) to pick one; the row, or null when cancelled.</summary>
        private DataRow PickRow(string rsTitle, DataTable roDt, string[] raColumns, string[] raCaptions)
        {
            using (Form oDialog = new Form())
            {
                oDialog.Text = rsTitle;
                oDialog.StartPosition = FormStartPosition.CenterParent;
                oDialog.Size = new Size(520, 360);
                oDialog.MinimizeBox = oDialog.MaximizeBox = false;
                oDialog.ShowInTaskbar = false;
                DataGridView oGrid = new DataGridView();
                oGrid.Dock = DockStyle.Fill;
                oGrid.ReadOnly = true;
                oGrid.AllowUserToAddRows = oGrid.AllowUserToDeleteRows = false;
                oGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                oGrid.MultiSelect = false;
                oGrid.AutoGenerateColumns = false;
                oGrid.RowHeadersVisible = false;
                oGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                // Columns are bound by name; a missing caption falls back to the column name.
                for (int i = 0; i < raColumns.Length; i++)
                    oGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = raColumns[i], HeaderText = i < raCaptions.Length ? raCaptions[i] : raColumns[i] });
                oGrid.DataSource = roDt.DefaultView;
                Panel oButtons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
                Button oOk = new Button { Text = "&OK", DialogResult = DialogResult.OK, Width = 80, Anchor = AnchorStyles.Top | AnchorStyles.Right };
                Button oCancel = new Button { Text = "&Cancel", DialogResult = DialogResult.Cancel, Width = 80, Anchor = AnchorStyles.Top | AnchorStyles.Right };
                // The buttons are placed from the panel's width before the dialog is laid out; the
                // right anchors keep them at the right edge on resize.
                oCancel.Location = new Point(oButtons.Width - 90, 8);
                oOk.Location = new Point(oButtons.Width - 180, 8);
                oButtons.Controls.Add(oOk);
                oButtons.Controls.Add(oCancel);
                oDialog.Controls.Add(oGrid);
                oDialog.Controls.Add(oButtons);
                oDialog.AcceptButton = oOk;
                oDialog.CancelButton = oCancel;
                // A double click on a data row accepts it like OK; the header row, index -1, is
                // ignored.
                oGrid.CellDoubleClick += (s, ea) => { if (ea.RowIndex >= 0) oDialog.DialogResult = DialogResult.OK; };
                // The current row is returned; with single selection it is the selected one.
                if (oDialog.ShowDialog(this) != DialogResult.OK || oGrid.CurrentRow == null) return null;
                DataRowView oPicked = oGrid.CurrentRow.DataBoundItem as DataRowView;
                return oPicked == null ? null : oPicked.Row;
            }
        }

        /// <summary>Writes the columns of the rows, under their captions, to an Excel file (.xls or .xlsx) the user names.</summary>
        private void ExportToExcel(DataTable roDt, string[] raColumns, string[] raCaptions, string rsName)
        {
            using (SaveFileDialog oSave = new SaveFileDialog())
            {
                oSave.Filter = "Excel Workbook (*.xlsx)|*.xlsx|Excel 97-2003 Workbook (*.xls)|*.xls";
                oSave.DefaultExt = "xlsx";
                string sName = rsName;
                // Invalid file-name characters in the suggested name become underscores.
                foreach (char cInvalid in Path.GetInvalidFileNameChars()) sName = sName.Replace(cInvalid, '_');
                oSave.FileName = sName + ".xlsx";
                if (oSave.ShowDialog(this) != DialogResult.OK || oSave.FileName.Length == 0) return;
                var oRows = new List<object[]>();
                foreach (DataRow oRow in roDt.Rows)
                {
                    if (oRow.RowState == DataRowState.Deleted) continue;
                    object[] aValues = new object[raColumns.Length];
                    for (int i = 0; i < raColumns.Length; i++)
                        aValues[i] = !roDt.Columns.Contains(raColumns[i]) ? null : oRow[raColumns[i]] is DateTime ? FormatCell(oRow[raColumns[i]]) : oRow[raColumns[i]];
                    oRows.Add(aValues);
                }
                string sErr = string.Empty;
                if (new AppLink.Excel_Interface().WriteExcelFile(oSave.FileName, raCaptions, oRows, ref sErr) != 1) throw new Exception(sErr);
                MessageBox.Show(MsgManager.GetMessage("M_4511") + "\n\n" + oSave.FileName, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private string FormatCell(object roValue)
        {
            if (roValue is DateTime) return ((DateTime)roValue).ToString(oTools.sLocalDateTimeFormat);
            return ToText(roValue);
        }

        #endregion
    }
}
