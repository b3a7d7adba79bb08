using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraNavBar;
using WMsg;
using Shared;

namespace PartMaster
{
    /// <summary>
    /// Routing, read status, views and the grid's own events of the part workspace.
    /// </summary>
    public partial class frmPartWorkspace : Form, IPartWorkspace
    {
        #region "-- Routing --"

        /// <summary>
        /// Opens the workflow window on the selected item so the user acts on its step (accept, reject,
        /// pass on, ...). The workspace is reloaded afterwards, as the step may have left it.
        /// </summary>
        private void Route()
        {
            GridView oView = null;
            DataRow drSelected = null;
            try
            {
                oView = (GridView)grdPart.FocusedView;
                foreach (int iRow in oView.GetSelectedRows())
                {
                    // Group rows have negative handles and no item behind them.
                    if (iRow < 0)
                        continue;
                    drSelected = oView.GetDataRow(iRow);
                    if (drSelected != null)
                        break;
                }
                if (drSelected == null)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2613"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                CheckAndUpdateReadStatus();
                if (RouteItem(drSelected) != (int)Workflow.cWorkFlow.ReturnValues.FAILURE)
                    RefreshWorkspace();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Route", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens the workflow window on each selected item in turn. A failure stops at that item; the
        /// workspace is reloaded once at the end.
        /// </summary>
        private void RouteAll()
        {
            GridView oView = null;
            ArrayList oRows = new ArrayList();
            try
            {
                oView = (GridView)grdPart.FocusedView;
                foreach (int iRow in oView.GetSelectedRows())
                {
                    if (iRow < 0)
                        continue;
                    DataRow dr = oView.GetDataRow(iRow);
                    if (dr != null)
                        oRows.Add(dr);
                }
                if (oRows.Count == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2613"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                CheckAndUpdateReadStatus();
                foreach (DataRow dr in oRows)
                {
                    if (RouteItem(dr) == (int)Workflow.cWorkFlow.ReturnValues.FAILURE)
                        break;
                }
                RefreshWorkspace();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "RouteAll", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The workflow window (on its Progress page) for one workspace row. "Open Details" opens the
        /// part of that row; a failure is shown. Returns the window's Workflow.cWorkFlow.ReturnValues.
        /// </summary>
        private int RouteItem(DataRow rdrItem)
        {
            string sResult = string.Empty;
            int iRetVal = -1;
            DataSet oDsItem = new DataSet();
            Workflow.CommonSearch oCommonSearch = new Workflow.CommonSearch(ref oTools);

            oDsItem.Merge(new DataRow[] { rdrItem });
            if (rdrItem["SEQUENCE"].ToString() != string.Empty)
                oCommonSearch.iSelectedSequence = Convert.ToInt32(rdrItem["SEQUENCE"].ToString());
            iRetVal = oCommonSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Progress, oDsItem, Workflow.cWorkFlow.SendUIOption.Part, ref sResult);
            if (iRetVal == (int)Workflow.cWorkFlow.ReturnValues.OPENDETAIL)
            {
                ShowPart(Convert.ToInt32(rdrItem["PART_ID"].ToString()), Convert.ToInt32(rdrItem["ROUTING_ID"]), Convert.ToInt32(rdrItem["ROUTING_SUB_ID"]));
            }
            else if (iRetVal == (int)Workflow.cWorkFlow.ReturnValues.FAILURE && sResult != string.Empty)
            {
                MessageBox.Show(sResult, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return iRetVal;
        }

        /// <summary>
        /// Reloads the workspace after items were routed or closed, keeping the expanded rows, and shows
        /// the preview again for what is selected now.
        /// </summary>
        private void RefreshWorkspace()
        {
            try
            {
                RefreshWsGrid();
                // The item shown in the preview may be gone: forget it so the preview reloads.
                iObjID = 0;
                iRoutingID = 0;
                if (iWSPreview == 1)
                {
                    pWF.Controls.Clear();
                    lblMessage.Parent = pWF;
                    lblMessage.Text = "No Preview Available.";
                    lblMessage.Visible = true;
                    ShowWorkflowPane();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "RefreshWorkspace", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        #endregion

        #region "-- Read status --"

        /// <summary>
        /// Marks the selected items read, in WF_RUN_ROUTING_HISTORY and in the grid's table. A failure is
        /// logged only: the action the user asked for goes on.
        /// </summary>
        private void CheckAndUpdateReadStatus()
        {
            string sErr = string.Empty;
            try
            {
                if (UpdateReadStatus(1, ref sErr) != 1)
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CheckAndUpdateReadStatus", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        /// <summary>
        /// Sets IS_READ (1 read, 0 unread) of the signed-in user's routing rows behind the selected items
        /// whose status differs, and the IS_READ / READ_UNREAD values of those rows. 1, or -1 with rsErr.
        /// </summary>
        private int UpdateReadStatus(int riIsRead, ref string rsErr)
        {
            GridView oView = (GridView)grdPart.FocusedView;
            DataTable dtItems = null;
            foreach (int iRow in oView.GetSelectedRows())
            {
                if (iRow < 0)
                    continue;
                DataRow dr = oView.GetDataRow(iRow);
                if (dr == null || dr["IS_READ"].ToString() == riIsRead.ToString())
                    continue;
                if (oTools.Execute("UPDATE wf_run_routing_history SET is_read = $1 WHERE routing_sub_id = $2 AND lower(sent_to) = lower($3)",
                    ref rsErr, riIsRead, Convert.ToInt32(dr["ROUTING_SUB_ID"]), oTools.LoginName ?? string.Empty) < 0)
                    return -1;
                dr["IS_READ"] = riIsRead;
                dr["READ_UNREAD"] = riIsRead == 1 ? "Read" : "Unread";
                dtItems = dr.Table;
            }
            if (dtItems != null)
            {
                dtItems.AcceptChanges();
                gvPart.RefreshData();
            }
            return 1;
        }

        private void tsmMarkAsRead_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                if (UpdateReadStatus(1, ref sErr) != 1)
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmMarkAsRead_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void tsmMarkAsUnread_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                if (UpdateReadStatus(0, ref sErr) != 1)
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmMarkAsUnread_Click", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void mnuMarkAsRead_Click(object sender, EventArgs e)
        {
            tsmMarkAsRead_Click(sender, e);
        }

        private void mnuMarkAsUnread_Click(object sender, EventArgs e)
        {
            tsmMarkAsUnread_Click(sender, e);
        }

        /// <summary>
        /// Offers "Mark as read" when a selected item is unread and "Mark as unread" when one is read.
        /// </summary>
        private void tsmOptions_DropDownOpening(object sender, EventArgs e)
        {
            bool bRead = false;
            bool bUnread = false;
            try
            {
                SelectedReadStatus(ref bRead, ref bUnread);
                tsmMarkAsRead.Enabled = bUnread;
                tsmMarkAsUnread.Enabled = bRead;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmOptions_DropDownOpening", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        /// <summary>Whether the selected items hold a read (rbRead) and an unread (rbUnread) one; the number of selected items.</summary>
        private int SelectedReadStatus(ref bool rbRead, ref bool rbUnread)
        {
            int iItems = 0;
            GridView oView = (GridView)grdPart.FocusedView;
            foreach (int iRow in oView.GetSelectedRows())
            {
                DataRow dr = iRow < 0 ? null : oView.GetDataRow(iRow);
                if (dr == null)
                    continue;
                iItems++;
                if (dr["IS_READ"].ToString() == "1")
                    rbRead = true;
                else
                    rbUnread = true;
            }
            return iItems;
        }

        #endregion

        #region "-- Menu and navigation bar options --"

        /// <summary>
        /// Turns the item options of the context menu, the toolbar's Options and the shell's navigation
        /// bar links bound in AddMenuItem on or off (off while no part is pending). 1, or -1 with rsErr.
        /// </summary>
        private int Enable_PartBOM_MenuNavBarOptions(bool rbEnable, ref string rsErr)
        {
            try
            {
                foreach (ToolStripItem oItem in cmnuPartBOM.Items)
                    oItem.Enabled = rbEnable;
                tsmOptions.Enabled = rbEnable;
                foreach (NavBarItem oNavItem in new NavBarItem[] { monbiRoute, monbiShowDetails, monbiForward, monbiClose, monbiSendToPFolder, monbiExplandAll, monbiCollapseAll })
                {
                    // Each change redraws the shell's navigation bar: only real changes are made.
                    if (oNavItem != null && oNavItem.Enabled != rbEnable)
                        oNavItem.Enabled = rbEnable;
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Enable_PartBOM_MenuNavBarOptions", this.Name, "PartMaster");
                }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// rbPartOptions shows or hides the part options (context menu and navigation bar). Expand / collapse
        /// all act on the groups of the whole list: while the rest of a long list still loads in the
        /// background (SplitGrid's upper panel shown) they wait for it, rbAllLoaded telling it has come.
        /// 1, or -1 with rsErr.
        /// </summary>
        private int Toggle_PartBOM_Options(bool rbPartOptions, bool rbAllLoaded, ref string rsErr)
        {
            try
            {
                foreach (ToolStripItem oItem in new ToolStripItem[] { toolStripMenuItem9, toolStripSeparator2, toolStripMenuItem3, tsmForward, tsmSendToPFolder, tsmClose, toolStripMenuItem1, mnuMarkAsRead, mnuMarkAsUnread })
                    oItem.Visible = rbPartOptions;
                foreach (NavBarItem oNavItem in new NavBarItem[] { monbiRoute, monbiShowDetails, monbiForward, monbiClose, monbiSendToPFolder })
                {
                    if (oNavItem != null && oNavItem.Visible != rbPartOptions)
                        oNavItem.Visible = rbPartOptions;
                }

                bool bGroupOptions = rbAllLoaded || SplitGrid.Panel1Collapsed;
                tsmExpandAll.Enabled = bGroupOptions;
                tsmCollapseAll.Enabled = bGroupOptions;
                if (monbiExplandAll != null && monbiExplandAll.Enabled != bGroupOptions)
                    monbiExplandAll.Enabled = bGroupOptions;
                if (monbiCollapseAll != null && monbiCollapseAll.Enabled != bGroupOptions)
                    monbiCollapseAll.Enabled = bGroupOptions;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Toggle_PartBOM_Options", this.Name, "PartMaster");
                }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// Offers the item options for the selection: details of one part, the actions on one or more items,
        /// mark as read / unread as the selected items are. Nothing opens on an empty list.
        /// </summary>
        private void cmnuPartBOM_Opening(object sender, CancelEventArgs e)
        {
            bool bRead = false;
            bool bUnread = false;
            try
            {
                if (gvPart.RowCount <= 0)
                {
                    e.Cancel = true;
                    return;
                }
                int iItems = SelectedReadStatus(ref bRead, ref bUnread);
                toolStripMenuItem9.Enabled = iItems == 1;
                toolStripMenuItem3.Enabled = iItems > 0;
                tsmForward.Enabled = iItems > 0;
                tsmSendToPFolder.Enabled = iItems > 0;
                tsmClose.Enabled = iItems > 0;
                mnuMarkAsRead.Enabled = bUnread;
                mnuMarkAsUnread.Enabled = bRead;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuPartBOM_Opening", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        #endregion

        #region "-- Views --"

        /// <summary>The part attribute columns of the advanced view.</summary>
        private GridColumn[] AdvanceViewColumns()
        {
            return new GridColumn[] { gcPartGenealogy, gcPartType, gcPartTypeDesc, gcUOM, gcUOMDesc, gcSource, gcSourceDesc, gcShape, gcShapeDesc,
                gcWorkflow, gcPartLongDesc, gcCollaboratorPartNo, gcCost, gcOldPartNumber, gcEndofLife, gcUnderRevision, gcDesignDriven, gcAssembly,
                gcConfigurable, gcApprovalReq, gcCircuitRefReq, gcWorkfowReq, gcCreatedBy, gcCreatedOn, gcApprovedBy, gcApprovedOn, gcLastEditedBy,
                gcLastEditedOn, gcRejectedBy, gcRejectedOn, gcRevisedBy, gcRevisedOn, gcRevokedBy, gcRevokedOn };
        }

        /// <summary>
        /// Lets the column chooser offer the part attribute columns of the advanced view. Entering the view
        /// (none of them shown) shows them all; a view that shows some of them keeps its choice.
        /// </summary>
        private void ShowAdvanceViewColumns()
        {
            try
            {
                GridColumn[] oColumns = AdvanceViewColumns();
                bool bShown = false;
                foreach (GridColumn oColumn in oColumns)
                {
                    oColumn.OptionsColumn.ShowInCustomizationForm = true;
                    bShown = bShown || oColumn.Visible;
                }
                int iIndex = gvPart.VisibleColumns.Count;
                if (!bShown)
                {
                    // One redraw of the grid for all the columns.
                    gvPart.BeginUpdate();
                    foreach (GridColumn oColumn in oColumns)
                        oColumn.VisibleIndex = iIndex++;
                    gvPart.EndUpdate();
                }
                // Many columns: they keep their widths and the grid scrolls sideways.
                gvPart.OptionsView.ColumnAutoWidth = false;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowAdvanceViewColumns", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        /// <summary>
        /// Hides the part attribute columns of the advanced view and keeps them out of the column chooser once
        /// the view is left; while it is on (a reload), they stay as the view has them.
        /// </summary>
        private void HideAdvanceViewColumns()
        {
            try
            {
                if (iAdvancedView == 1)
                    return;
                gvPart.BeginUpdate();
                foreach (GridColumn oColumn in AdvanceViewColumns())
                {
                    oColumn.Visible = false;
                    oColumn.OptionsColumn.ShowInCustomizationForm = false;
                }
                gvPart.OptionsView.ColumnAutoWidth = true;
                gvPart.EndUpdate();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "HideAdvanceViewColumns", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        /// <summary>Removes the custom characteristic columns ReadCustumChar added.</summary>
        private void RemoveCustomCharColumns()
        {
            try
            {
                foreach (GridColumn oColumn in grdlstcl)
                    gvPart.Columns.Remove(oColumn);
                grdlstcl.Clear();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "RemoveCustomCharColumns", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        /// <summary>
        /// The advanced view's extra data for PartTools.GetPartWorkspaceData: rsFields the select list of the part
        /// attribute columns and of the part custom characteristics (CUSTOM_CHAR_MSTR, object type 2, that have a
        /// value column), rsJoins the joins they need (on PM, the part of the row). A grid column per
        /// characteristic goes into grdlstcl. 1, or -1 with rsFields and rsJoins empty.
        /// </summary>
        private int ReadCustumChar(ref string rsFields, ref string rsJoins)
        {
            string sErr = string.Empty;
            DataSet dsChars = new DataSet();
            StringBuilder sbFields = new StringBuilder();
            // alias (the advanced column's FieldName), expression
            string[,] sAttributes = new string[,] {
                { "GENEALOGY_STRING", "G_ADV.GENEALOGY_STRING" }, { "PART_TYPE_CODE", "PTM_ADV.PART_TYPE_CODE" }, { "PART_TYPE_DESC", "PTM_ADV.PART_TYPE_DESC" },
                { "UOM", "UOM_ADV.UOM" }, { "SOURCE_CODE", "SRC_ADV.SOURCE_CODE" }, { "SOURCE_NAME", "SRC_ADV.SOURCE_NAME" },
                { "SHAPE_CODE", "SHP_ADV.SHAPE_CODE" }, { "SHAPE_DESC", "SHP_ADV.SHAPE_DESC" }, { "WF_TEAM_NAME", "WTM.WF_TEAM_NAME" },
                { "CLBTR_PART_NO", "PM.CLBTR_PART_NO" }, { "COST", "PM.COST" }, { "OLD_PART_NO", "PM.OLD_PART_NO" },
                { "END_OF_LIFE_STR", "CAST(PM.END_OF_LIFE AS VARCHAR(30))" },
                { "UNDER_REV", "CASE WHEN PM.IS_UNDER_REV = 1 THEN 'Yes' ELSE 'No' END" },
                { "DESIGN_DRIVEN", "CASE WHEN PM.IS_DESIGN_DRIVEN = 1 THEN 'Yes' ELSE 'No' END" },
                { "IS_ASSEMBLY_DESC", "CASE WHEN PM.IS_ASSEMBLY = 1 THEN 'Yes' ELSE 'No' END" },
                { "CONFIGURABLE_DESC", "CASE WHEN PM.IS_CONFIGURABLE = 1 THEN 'Yes' ELSE 'No' END" },
                { "APPROVAL_REQD_DESC", "CASE WHEN PM.IS_APPROVAL_REQD = 1 THEN 'Yes' ELSE 'No' END" },
                { "CIR_REF_REQD_DESC", "CASE WHEN PM.IS_CIR_REF_REQD = 1 THEN 'Yes' ELSE 'No' END" },
                { "WF_REQD_DESC", "CASE WHEN PM.IS_WF_REQD = 1 THEN 'Yes' ELSE 'No' END" },
                { "CREATED_BY", "PM.CREATED_BY" }, { "CREATED_ON_STR", "CAST(PM.CREATED_ON AS VARCHAR(30))" },
                { "APPROVED_BY", "PM.APPROVED_BY" }, { "APPROVED_ON_STR", "CAST(PM.APPROVED_ON AS VARCHAR(30))" },
                { "PART_LAST_EDITED_BY", "PM.LAST_EDITED_BY" }, { "PART_LAST_EDITED_ON_STR", "CAST(PM.LAST_EDITED_ON AS VARCHAR(30))" },
                { "REJECTED_BY", "PM.REJECTED_BY" }, { "REJECTED_ON_STR", "CAST(PM.REJECTED_ON AS VARCHAR(30))" },
                { "REVISED_BY", "PM.REVISED_BY" }, { "REVISED_ON_STR", "CAST(PM.REVISED_ON AS VARCHAR(30))" },
                { "REVOKED_BY", "PM.REVOKED_BY" }, { "REVOKED_ON_STR", "CAST(PM.REVOKED_ON AS VARCHAR(30))" } };
            try
            {
                for (int i = 0; i < sAttributes.GetLength(0); i++)
                    sbFields.Append(", " + sAttributes[i, 1] + " AS " + sAttributes[i, 0]);
                rsJoins = " LEFT OUTER JOIN GENEALOGY G_ADV ON G_ADV.GENO_KEY = PM.GENO_KEY"
                        + " LEFT OUTER JOIN PART_TYPE_MASTER PTM_ADV ON PTM_ADV.PART_TYPE_ID = PM.PART_TYPE_ID"
                        + " LEFT OUTER JOIN UOM_MSTR UOM_ADV ON UOM_ADV.UOM_CODE = PM.UOM_CODE"
                        + " LEFT OUTER JOIN SOURCE_MASTER SRC_ADV ON SRC_ADV.SOURCE_ID = PM.SOURCE_ID"
                        + " LEFT OUTER JOIN SHAPE_MASTER SHP_ADV ON SHP_ADV.SHAPE_ID = PM.SHAPE_ID";

                // Only characteristics whose value column exists can be selected.
                if (oTools.Query("SELECT DISTINCT C.char_id, C.char_name, C.field_name FROM custom_char_mstr C"
                    + " JOIN custom_class_char_mstr CC ON CC.char_id = C.char_id JOIN custom_obj_type_class_link L ON L.class_id = CC.class_id"
                    + " WHERE L.obj_type = $1 AND EXISTS (SELECT 1 FROM information_schema.columns I WHERE I.table_name = 'custom_object_char_details'"
                    + " AND I.column_name = lower(C.field_name)) ORDER BY C.field_name", ref dsChars, ref sErr, (int)Enumerators.ObjectType.PART) != 1)
                    throw new Exception(sErr);

                grdlstcl.Clear();
                int iIndex = gvPart.VisibleColumns.Count + AdvanceViewColumns().Length;
                foreach (DataRow dr in dsChars.Tables[0].Rows)
                {
                    string sField = dr["FIELD_NAME"].ToString().Trim().ToUpper();
                    if (gvPart.Columns[sField] != null)
                        continue;
                    sbFields.Append(", CUSTOM_OBJECT_CHAR_DETAILS." + sField);
                    gridColumn = new GridColumn();
                    gridColumn.Caption = dr["CHAR_NAME"].ToString();
                    gridColumn.FieldName = sField;
                    gridColumn.Name = "gcChar_" + sField;
                    gridColumn.OptionsColumn.AllowEdit = false;
                    gridColumn.Width = 100;
                    gridColumn.VisibleIndex = iIndex++;
                    grdlstcl.Add(gridColumn);
                }
                if (grdlstcl.Count > 0)
                    rsJoins += " LEFT OUTER JOIN CUSTOM_OBJECT_CHAR_DETAILS ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID = PM.PART_ID"
                             + " AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE = " + (int)Enumerators.ObjectType.PART
                             + " AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_REV_NO = PM.INT_REV_NO";
                rsFields = sbFields.ToString();
                return 1;
            }
            catch (Exception ex)
            {
                rsFields = string.Empty;
                rsJoins = string.Empty;
                grdlstcl.Clear();
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ReadCustumChar", this.Name, "PartMaster");
                }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// Turns the advanced view on: the part attribute and custom characteristic columns, loaded with
        /// the list.
        /// </summary>
        private void AdvanceView()
        {
            try
            {
                iNoraml = 0;
                iAdvancedView = 1;
                DisplayPartDetails();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AdvanceView", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        /// <summary>The built-in advanced view (a saved advanced view is picked in Get_View).</summary>
        private void tsmAdvancedView_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.spltMain.SplitterDistance = oTools.WSViewPanelWidth;
                ClearBulletImageFromView();
                tsmAdvancedView.Image = oBullet;
                lblSelectedView.Text = "Workspace View: Advanced View";
                iActiveView = 1;
                AdvanceView();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmAdvancedView_Click", this.Name, "PartMaster");
                }
                catch { }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>Takes the bullet off every view of the View menu.</summary>
        private void ClearBulletImageFromView()
        {
            for (int i = 0; i < tsmView.DropDownItems.Count; i++)
            {
                if (tsmView.DropDownItems[i] is ToolStripMenuItem)
                    ((ToolStripMenuItem)tsmView.DropDownItems[i]).Image = oBlankImage;
            }
        }

        #endregion

        #region "-- Toolbar --"

        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            RefreshWorkspace();
        }

        private void tsbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void tsbHelp_Click(object sender, EventArgs e)
        {
            oTools.ShowHelp_Event();
        }

        #endregion

        #region "-- Grid events --"

        /// <summary>Unread items stand out.</summary>
        private void gvPart_RowStyle(object sender, RowStyleEventArgs e)
        {
            try
            {
                if (e.RowHandle < 0)
                    return;
                DataRow dr = gvPart.GetDataRow(e.RowHandle);
                if (dr != null && dr.Table.Columns.Contains("IS_READ") && dr["IS_READ"].ToString() != "1")
                {
                    e.Appearance.BackColor = Color.FromArgb(255, 250, 220);
                    e.Appearance.ForeColor = Color.Navy;
                }
            }
            catch { }
        }

        /// <summary>Enter opens the selected part; Shift is remembered for Shift + double-click on the sender.</summary>
        private void gvPart_KeyDown(object sender, KeyEventArgs e)
        {
            bShift = e.Shift;
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                ShowPartDetails();
            }
        }

        private void gvPart_KeyUp(object sender, KeyEventArgs e)
        {
            bShift = e.Shift;
        }

        /// <summary>
        /// Keeps the click for the double-click (oMEA) and a drag (downHitInfo); a right click on an item
        /// outside the selection selects that item, so the context menu acts on it.
        /// </summary>
        private void gvPart_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                oMEA = e;
                bShift = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
                downHitInfo = null;
                GridHitInfo hitInfo = gvPart.CalcHitInfo(new Point(e.X, e.Y));
                if (hitInfo.HitTest != GridHitTest.RowCell || hitInfo.RowHandle < 0)
                    return;
                if (e.Button == MouseButtons.Left)
                {
                    downHitInfo = hitInfo;
                }
                else if (e.Button == MouseButtons.Right && !gvPart.IsRowSelected(hitInfo.RowHandle))
                {
                    gvPart.ClearSelection();
                    gvPart.FocusedRowHandle = hitInfo.RowHandle;
                    gvPart.SelectRow(hitInfo.RowHandle);
                }
            }
            catch { }
        }

        /// <summary>Dragging selected items carries their part numbers (one a line) to where they are dropped.</summary>
        private void gvPart_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left || downHitInfo == null || oMEA == null)
                    return;
                Size oDragSize = SystemInformation.DragSize;
                Rectangle oDragRect = new Rectangle(new Point(oMEA.X - oDragSize.Width / 2, oMEA.Y - oDragSize.Height / 2), oDragSize);
                if (oDragRect.Contains(new Point(e.X, e.Y)))
                    return;
                downHitInfo = null;
                StringBuilder sbParts = new StringBuilder();
                foreach (int iRow in gvPart.GetSelectedRows())
                {
                    DataRow dr = iRow < 0 ? null : gvPart.GetDataRow(iRow);
                    if (dr != null)
                        sbParts.AppendLine(dr["PART_NO"].ToString());
                }
                if (sbParts.Length > 0)
                    grdPart.DoDragDrop(sbParts.ToString(), DragDropEffects.Copy);
            }
            catch { }
        }

        private void gvPart_DoubleClick(object sender, EventArgs e)
        {
            gridView1_DoubleClick(sender, e);
        }

        /// <summary>Tooltips on the cells: the item's kind, its request, its documents, the sender.</summary>
        private void toolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            try
            {
                if ((object)e.SelectedControl != (object)grdPart)
                    return;
                GridView oView = grdPart.GetViewAt(e.ControlMousePosition) as GridView;
                if (oView == null)
                    return;
                GridHitInfo hitInfo = oView.CalcHitInfo(e.ControlMousePosition);
                if (hitInfo.HitTest != GridHitTest.RowCell || hitInfo.RowHandle < 0 || hitInfo.Column == null)
                    return;
                DataRow dr = oView.GetDataRow(hitInfo.RowHandle);
                if (dr == null)
                    return;
                string sTip = string.Empty;
                if (hitInfo.Column == gcSendTo)
                {
                    // ROUTE_SUB_TYPE: 0 forwarded copy, 1 review request / notification, 2 a step to act on
                    string sType = dr["OPERATION_TYPE"].ToString();
                    sTip = sType == "2" ? "For action" : sType == "1" ? "For information" : sType == "0" ? "Forwarded" : string.Empty;
                }
                else if (hitInfo.Column == gcPurpose || hitInfo.Column == gcMergeMsg)
                    sTip = dr["REQUEST"].ToString();
                else if (hitInfo.Column == gcAssoDoc)
                    sTip = dr["LINK_REFER"].ToString() == "0" ? "The part has documents." : string.Empty;
                else if (hitInfo.Column == gcSentBy)
                    sTip = "Shift + double-click to see the sender's details.";
                if (sTip.Length > 0)
                    e.Info = new DevExpress.Utils.ToolTipControlInfo(hitInfo.RowHandle + "_" + hitInfo.Column.FieldName, sTip);
            }
            catch { }
        }

        #endregion
    }
}
