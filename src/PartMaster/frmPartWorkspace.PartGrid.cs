/*
 * Loads the pending-parts workspace grid for the folder chosen in the tree and handles the actions
 * on it: opening a part's details or workflow, and saving or switching grid views.
 * DisplayPartDetails is the central load. It remembers the selected PART_ID, adjusts the
 * advanced-view columns, fills the shared oDsParts through PartTools, reformats date columns,
 * binds the grid and reselects the remembered row; RefreshWsGrid wraps it so expanded master rows
 * stay open. ShowPartDetails and the workflow button read the selected grid row and pass its keys,
 * or a one-row copy of it, to the details form or the workflow search. saveView writes the grid
 * layout to a cache XML file, which UpdateViewToolStrip deletes when it rebuilds the View menu
 * from the database. Exceptions are mostly caught where they occur and either logged through
 * oTools.ErrorLog or ignored; FindAllExpandedRows logs and then rethrows.
 */
using System;
using System.Data;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using WBizLogics;
using Shared;
namespace PartMaster
{
    /// <summary>
    /// This partial class deals with the Workspace of Parts ie Pending Parts
    /// </summary>
    public partial class frmPartWorkspace : IPartWorkspace
    {
        /// <summary>
        /// This function is used to display the part details, that means that based on the 
        /// selected folder from the tree all the related parts from the database gets queried
        /// and displayed in the grid
        /// </summary>
        public void DisplayPartDetails()
        {
            string sErrMsg = string.Empty;
            string sAdvanceColChar = string.Empty;
            string sAdvanceColCat = string.Empty;
            // Starts at 1 and drops to 0 only when the grid has no selected rows, so the PART_ID
            // is read only when a selection exists.
            int iSelectedRecordCount = 1;
            DataRow orwSelected = null;
            int iSelectedPartId = 0;
            GridView oView = null;
            GridColumn colParId = null;

            // Before the reload, the "part details" label and the upper split panel are hidden;
            // each reappears only on the empty-result path or the large-result path further down.
            lblPartDetails.Enabled = false;
            lblPartDetails.Visible = false;
            // Single-slot array filled by GetPartWorkspaceData with the query text; it is later
            // rewritten and handed to the asynchronous loader.
            string[] sAsyncCallTSQL = new string[1];
            SplitGrid.Panel1Collapsed = true;
            // The processing form is shown modelessly while the query runs, and it is closed in
            // the finally block on every exit path, including the early returns.
            Utilities.frmUtilitiesProcessing frmProcess = new Utilities.frmUtilitiesProcessing();
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                frmProcess.Show(this);
                frmProcess.BringToFront();
                frmProcess.Refresh();
                GridView oSelectedView;
                int iSelectedRowHandle;
                // This inner try only captures the current selection so the same part can be
                // reselected after reloading. If it fails, the error is logged and loading goes on
                // with iSelectedPartId still 0.
                try
                {
                    //To check atleast any part is selected other wise alert the user
                    oSelectedView = (GridView)grdPart.FocusedView;
                    // Returning here still runs the outer finally, so the cursor is reset and the
                    // processing form is closed.
                    if (oSelectedView == null)
                        return;
                    if (oSelectedView.SelectedRowsCount == 0)
                        iSelectedRecordCount = 0;
                    if (iSelectedRecordCount == 1)
                    {
                        iSelectedRowHandle = oSelectedView.FocusedRowHandle;
                        orwSelected = oSelectedView.GetDataRow(oSelectedView.GetSelectedRows()[0]);
                        // TryParse leaves iSelectedPartId at 0 when PART_ID is empty or not
                        // numeric, and 0 turns off the reselection step later.
                        int.TryParse(orwSelected["PART_ID"].ToString(), out iSelectedPartId);
                    }
                }
                catch (Exception ex)
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " DisplayPartDetails ", this.Name, " Part");
                    }
                    catch { }
                }
                // Custom characteristic columns are removed and advanced columns hidden before
                // every load, so switching back to the normal view leaves no columns from an
                // earlier advanced load.
                RemoveCustomCharColumns();
                HideAdvanceViewColumns();
                if (iAdvancedView == 1)
                {
                    ShowAdvanceViewColumns();
                    // In advanced view, ReadCustumChar fills the two strings passed into the
                    // query, and the columns collected in grdlstcl are added to gvPart before the
                    // data is bound.
                    ReadCustumChar(ref sAdvanceColChar, ref sAdvanceColCat);
                    if (grdlstcl.Count > 0)
                    {
                        GridColumn[] colarr = grdlstcl.ToArray();
                        gvPart.Columns.AddRange(colarr);
                        gvPart.RefreshData();
                    }
                }

                PartTools oPartTool = new PartTools(ref oTools);
               
                // Fills the shared oDsParts for iSelectedFolderId and returns the query text in
                // sAsyncCallTSQL. iRetVal is not checked; the outcome is judged only from the
                // contents of the dataset.
                int iRetVal = oPartTool.GetPartWorkspaceData(sAdvanceColChar, sAdvanceColCat,
                                                            ref oDsParts,
                                                            iSelectedFolderId, ref sErrMsg, ref sAsyncCallTSQL);
                // Arrays are reference types, so sTsqlCopy and sAsyncCallTSQL are now the same
                // array. The replacement of every quoted '0' literal with '1', and the clearing of
                // slot 1, therefore also affects what AsynchronousCalling receives below.
                sTsqlCopy = sAsyncCallTSQL;
                sTsqlCopy[0] = sTsqlCopy[0].Replace("'0'", "'1'");
                if (sTsqlCopy.Length > 1)
                    sTsqlCopy[1] = null;
                if (oDsParts != null && oDsParts.Tables.Count > 0 &&  oDsParts.Tables[0].Rows.Count > 0)
                {
                    // At 500 or more rows the upper split panel is shown and the asynchronous load
                    // is started with the rewritten query. oTools.iPartAsyncCallCount is set to
                    // this form's counter first, which the check near the end depends on.
                    if (oDsParts.Tables[0].Rows.Count >= 500)
                    {
                        SplitGrid.Panel1Collapsed = false;
                        sAsyncCallTSQL[0] = sAsyncCallTSQL[0].Replace("'0'", "'1'");
                        if (sAsyncCallTSQL.Length > 1)
                            sAsyncCallTSQL[1] = null;
                        oTools.iPartAsyncCallCount = iAsyncCallCount;
                        AsynchronousCalling(sAsyncCallTSQL);
                    }
                    else
                        SplitGrid.Panel1Collapsed = true;                    
                }

                // Menu and nav-bar options follow the result: disabled when there are no parts,
                // enabled with the part and BOM options switched on when at least one part exists.
                if (oDsParts == null || oDsParts.Tables.Count < 1 || oDsParts.Tables[0].Rows.Count < 1)
                {
                    Enable_PartBOM_MenuNavBarOptions(false, ref sErrMsg);//Added to get the detail for no  part selected
                }
                else
                {
                    Enable_PartBOM_MenuNavBarOptions(true, ref sErrMsg);//Added to get the detail for first part
                    Toggle_PartBOM_Options(true, false, ref sErrMsg);
                }

                // SENT_DATE is rewritten in place as text in the user's local date and time format
                // before binding. Rows where it is empty are left untouched.
                foreach (DataRow dr in oDsParts.Tables[0].Rows)
                {
                    if (oDsParts.Tables[0].Columns.Contains("SENT_DATE") && dr["SENT_DATE"] != null && dr["SENT_DATE"].ToString() != string.Empty)
                        dr["SENT_DATE"] = Convert.ToDateTime(dr["SENT_DATE"].ToString()).ToString(oTools.sLocalDateFormat + " " + oTools.sLocalTimeFormat);
                }

                if (oDsParts != null && oDsParts.Tables.Count > 0)
                {
                    // Binding a DataTable makes the grid show it through its DefaultView, which is
                    // why ShowPart must clear the RowFilter it sets on that view.
                    grdPart.DataSource = oDsParts.Tables[0];
                    //Added to display  total parts Display
                    iTotalPart = oDsParts.Tables[0].Rows.Count;
                    if (lbTotalPart != null)
                        lbTotalPart.Text = "List of Parts pending: " + iTotalPart;

                    //Expands the grid. 
                    if (grdPart.MainView != null && grdPart.MainView.RowCount > 0)
                    {
                        // Group rows in the grid use negative handles, so these two calls expand
                        // the first two group rows when the view is grouped. The selection is then
                        // cleared so the remembered part can be reselected alone.
                        gvPart.SetRowExpanded(-1, true);
                        gvPart.SetRowExpanded(-2, true);
                        gvPart.ClearSelection();
                    }

                    // For an empty table, the remembered part is dropped and the workflow panel
                    // pWF is emptied, so no details from an earlier folder remain shown.
                    if (oDsParts.Tables[0].Rows.Count == 0)
                    {
                        iSelectedPartId = 0;
                        pWF.Controls.Clear();
                    }

                    // Each *_STR column that exists is reformatted from its stored value to the
                    // local date format only, without time. A blank cell is skipped, and text that
                    // cannot be parsed as a date throws and falls to the outer catch.
                    foreach (DataRow dr in oDsParts.Tables[0].Rows)
                    {
                        if (oDsParts.Tables[0].Columns.Contains("END_OF_LIFE_STR") && dr["END_OF_LIFE_STR"] != null && dr["END_OF_LIFE_STR"].ToString() != string.Empty)
                            dr["END_OF_LIFE_STR"] = Convert.ToDateTime(dr["END_OF_LIFE_STR"].ToString()).ToString(oTools.sLocalDateFormat);
                        if (oDsParts.Tables[0].Columns.Contains("CREATED_ON_STR") && dr["CREATED_ON_STR"] != null && dr["CREATED_ON_STR"].ToString() != string.Empty)
                            dr["CREATED_ON_STR"] = Convert.ToDateTime(dr["CREATED_ON_STR"].ToString()).ToString(oTools.sLocalDateFormat);
                        if (oDsParts.Tables[0].Columns.Contains("APPROVED_ON_STR") && dr["APPROVED_ON_STR"] != null && dr["APPROVED_ON_STR"].ToString() != string.Empty)
                            dr["APPROVED_ON_STR"] = Convert.ToDateTime(dr["APPROVED_ON_STR"].ToString()).ToString(oTools.sLocalDateFormat);
                        if (oDsParts.Tables[0].Columns.Contains("SENT_DATE_STR") && dr["SENT_DATE_STR"] != null && dr["SENT_DATE_STR"].ToString() != string.Empty)
                            dr["SENT_DATE_STR"] = Convert.ToDateTime(dr["SENT_DATE_STR"].ToString()).ToString(oTools.sLocalDateFormat);
                        if (oDsParts.Tables[0].Columns.Contains("PART_LAST_EDITED_ON_STR") && dr["PART_LAST_EDITED_ON_STR"] != null && dr["PART_LAST_EDITED_ON_STR"].ToString() != string.Empty)
                            dr["PART_LAST_EDITED_ON_STR"] = Convert.ToDateTime(dr["PART_LAST_EDITED_ON_STR"].ToString()).ToString(oTools.sLocalDateFormat);
                        if (oDsParts.Tables[0].Columns.Contains("REJECTED_ON_STR") && dr["REJECTED_ON_STR"] != null && dr["REJECTED_ON_STR"].ToString() != string.Empty)
                            dr["REJECTED_ON_STR"] = Convert.ToDateTime(dr["REJECTED_ON_STR"].ToString()).ToString(oTools.sLocalDateFormat);
                        if (oDsParts.Tables[0].Columns.Contains("REVISED_ON_STR") && dr["REVISED_ON_STR"] != null && dr["REVISED_ON_STR"].ToString() != string.Empty)
                            dr["REVISED_ON_STR"] = Convert.ToDateTime(dr["REVISED_ON_STR"].ToString()).ToString(oTools.sLocalDateFormat);
                        if (oDsParts.Tables[0].Columns.Contains("REVOKED_ON_STR") && dr["REVOKED_ON_STR"] != null && dr["REVOKED_ON_STR"].ToString() != string.Empty)
                            dr["REVOKED_ON_STR"] = Convert.ToDateTime(dr["REVOKED_ON_STR"].ToString()).ToString(oTools.sLocalDateFormat);
                    }
                    // AcceptChanges marks these display-only rewrites as unchanged, so the table
                    // does not report pending edits because of the reformatting.
                    oDsParts.AcceptChanges();
                }
                oView = (GridView)grdPart.FocusedView;
                // Reselects the part remembered before the reload. LocateByDisplayText searches
                // the PART_ID column from row 0 and returns int.MinValue when no row matches, in
                // which case the focus is left unchanged.
                if (iSelectedPartId > 0)
                {
                    oView.ClearSelection();
                    colParId = oView.Columns["PART_ID"];
                    if (colParId != null)
                    {
                        //Focus the previously focused row
                        int iRowHandle = oView.LocateByDisplayText(0, colParId, iSelectedPartId.ToString());
                        if (iRowHandle != int.MinValue)
                        {
                            oView.FocusedRowHandle = iRowHandle;
                            oView.FocusedColumn = colParId;
                            oView.MakeRowVisible(iRowHandle, false);
                            oView.SelectRow(iRowHandle);
                        }
                    }
                }
                // Empty result: the DefaultView is bound, the part-details label is shown, and the
                // method returns before the workspace counts are raised.
                if (oDsParts == null || oDsParts.Tables.Count < 1 || oDsParts.Tables[0].Rows.Count < 1)
                {
                    //Added to display  total parts Display
                    iTotalPart = oDsParts.Tables[0].Rows.Count;
                    if (lbTotalPart != null)
                        lbTotalPart.Text = "List of Parts pending: " + iTotalPart;
                    grdPart.DataSource = oDsParts.Tables[0].DefaultView;
                    lblPartDetails.Enabled = true;
                    lblPartDetails.Visible = true;
                    //Expands the grid. 
                    if (grdPart.MainView != null && grdPart.MainView.RowCount > 0)
                    {
                        gvPart.SetRowExpanded(-1, true);
                        gvPart.SetRowExpanded(-2, true);
                    }
                    return;
                }
                // The count refresh runs only when the two counters differ. When the large-result
                // path has just made them equal, it is skipped unless they changed afterwards.
                if (iAsyncCallCount != oTools.iPartAsyncCallCount)
                {
                    var iDocumentCount = 0;
                    var iWorkFlowCount = 0;
                    // Compute counts rows by ROUTE_SUB_TYPE. For example, with values 2, 2 and 5,
                    // the document count is 2 and the workflow count is 1. Both counts go to
                    // RefreshWorkspace_Event for the Parts workspace.
                    string sCount = oDsParts.Tables[0].Compute("COUNT(ROUTE_SUB_TYPE)", "ROUTE_SUB_TYPE = 2").ToString();
                    if (sCount.Length > 0)
                    {
                        iDocumentCount = Convert.ToInt32(sCount);
                    }
                    sCount = oDsParts.Tables[0].Compute("COUNT(ROUTE_SUB_TYPE)", "ROUTE_SUB_TYPE <> 2").ToString();
                    if (sCount.Length > 0)
                    {
                        iWorkFlowCount = Convert.ToInt32(sCount);
                    }
                    oTools.RefreshWorkspace_Event(Tools.RefreshWS.Parts, iDocumentCount, iWorkFlowCount, 0, false);
                }

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(((ex.ToString())), (ex.Message), "DisplayPartDetails", this.Name, "PartMaster");
                }
                catch
                {
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                frmProcess.Close();
            }
        }
        /// <summary>
        /// this function is to make the dataset 
        /// </summary>
        /// <param name="oDsMake"></param>
        private void MakeDataSet(ref DataSet oDsMake)
        {
            // The caller's reference is always replaced with a new DataSet, so any dataset it
            // passed in is not reused or modified.
            oDsMake = null;
            oDsMake = new DataSet();
            try
            {
                // Builds one empty table named "Project" with ORDER_ID as an int and ORDER_NO and
                // ORDER_NAME as strings; AcceptChanges leaves the schema with no pending changes.
                DataTable dt = oDsMake.Tables.Add("Project");
                dt.Columns.Add("ORDER_ID", typeof(int));
                dt.Columns.Add("ORDER_NO", typeof(string));
                dt.Columns.Add("ORDER_NAME", typeof(string));
                oDsMake.AcceptChanges();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "",
                        this.Name, "PartMaster");
                }
                catch
                {
                }
                // A failure is logged and also shown to the user; the caller still gets the new,
                // possibly incomplete DataSet.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// this function is shows the part details based on the selected part
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnShowDetails_Click(object sender, EventArgs e)
        {
            DataRow[] oSelectedRecords = new DataRow[1];
            try
            {
                // Any exception from ShowPartDetails that escapes its own handling is ignored
                // here.
                ShowPartDetails();
            }
            catch
            {
            }
        }
        /// <summary>
        /// this function is shows the part details based on the selected part
        /// </summary>
        private void ShowPartDetails()
        {
            string Result = "";
            DataRow orwSelected = null;
            GridView oSelectedView = null;
            int viPartId = 0;
            int viRoutingId = 0;
            int viRoutingsubid = 0;
            try
            {
                //If more than one records are selected alert user
                if (grdPart != null && grdPart.FocusedView.RowCount > 0 && gvPart.SelectedRowsCount > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2872"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                //If no record is selected alert user
                if (grdPart != null && grdPart.FocusedView.RowCount > 0 && gvPart.SelectedRowsCount <= 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2861"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                oSelectedView = (GridView)grdPart.FocusedView;
                orwSelected = oSelectedView.GetDataRow(oSelectedView.GetSelectedRows()[0]);
                // PART_ID, ROUTING_ID and ROUTING_SUB_ID together identify the workspace row that
                // ShowPart copies out of oDsParts.
                viPartId = Convert.ToInt32(orwSelected["PART_ID"].ToString());
                viRoutingId = Convert.ToInt32(orwSelected["ROUTING_ID"]);
                viRoutingsubid = Convert.ToInt32(orwSelected["ROUTING_SUB_ID"]);
                CheckAndUpdateReadStatus();// Update the read status to the db and datatables.
                ShowPart(viPartId, viRoutingId, viRoutingsubid);
            }
            catch (Exception ex)
            {
                Result = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PART");
                }
                catch { }
            }
        }
        /// <summary>
        /// this function is to show the part based on the selected part
        /// </summary>
        /// <param name="viPartId"></param>
        /// <param name="viRoutingId"></param>
        /// <param name="viRoutingsubid"></param>
        private void ShowPart(int viPartId, int viRoutingId, int viRoutingsubid)
        {
            GridView oSelectedView = null;
            try
            {
                // The focus and selection are checked again, and the focused row handle is saved
                // so it can be restored after the modal details form closes.
                oSelectedView = (GridView)grdPart.FocusedView;
                if (oSelectedView == null)
                    return;
                if (oSelectedView.SelectedRowsCount == 0)
                    return;
                int iSelectedRowHandle = oSelectedView.FocusedRowHandle;
                DataSet oDsPartWorkSpaceData = new DataSet();
                DataTable otblRecord = new DataTable();
                #region To get the object for particular partid
                if (oDsParts == null || oDsParts.Tables.Count == 0) 
                    return;
                DataView dvTemp = oDsParts.Tables[0].DefaultView;
                // The three keys filter the shared DefaultView so ToTable copies only the matching
                // rows into a new table. For example, part 15 with routing 3 and sub-routing 1
                // gives "PART_ID=15 And ROUTING_ID =3 And ROUTING_SUB_ID = 1".
                dvTemp.RowFilter = "PART_ID=" + viPartId + " And  ROUTING_ID =" + viRoutingId + " And ROUTING_SUB_ID = " + viRoutingsubid;
                otblRecord = oDsParts.Tables[0].DefaultView.ToTable();
                oDsPartWorkSpaceData.Tables.Add(otblRecord);
                // The filter must be cleared again because the grid is bound to this same view;
                // otherwise the workspace would keep showing only the filtered rows.
                oDsParts.Tables[0].DefaultView.RowFilter = "";

                #endregion
                #region To Get the part details
                CPartMaster oPartMaster = new CPartMaster();
                string sResult = string.Empty;
                // Fills the form-level oDsPartDetails. Only a FAILURE that also leaves no detail
                // rows stops the method with the "deleted" message; a failure that still returns
                // rows goes on to open the form.
                CEnum.ReturnCodes iRet = oPartMaster.GetPartDetails(viPartId, ref oDsPartDetails, ref sResult);
                if (iRet == CEnum.ReturnCodes.FAILURE)
                {
                    if (oDsPartDetails.Tables.Count == 0 || oDsPartDetails.Tables[0].Rows.Count == 0)
                    {
                        MessageBox.Show(oTools.GetMessage("Failed to Show Part details, Selected Part seems to be deleted from 'WRENCH'.", 708000, true),
                                                oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                #endregion
                // The details form gets the one-row workspace copy as WorkFlowData and is flagged
                // as opened from the workspace. ShowDialog blocks until it closes.
                frmPartDetails frm = new frmPartDetails(viPartId, ref oTools);
                frm.WindowState = FormWindowState.Normal;
                frm.WorkFlowData = oDsPartWorkSpaceData;
                frm.CalledFromWorkspace = 1;
                frm.ShowDialog();
                frm.BringToFront();
                #region Refocus the previously focused row
                if (oSelectedView == null)
                    return;
                // After the dialog closes, the saved handle is refocused and selected again.
                oSelectedView.FocusedRowHandle = iSelectedRowHandle;
                oSelectedView.SelectRow(iSelectedRowHandle);
                #endregion
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch { }
                // Unexpected errors are both logged and shown as a warning, with message M_7943 as
                // the caption.
                MessageBox.Show(ex.Message, WMsg.MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// this function is to show the workflow of the particular selected part object
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnShowWorkflow_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            string sResult = string.Empty;
            GridView oSelectedView = null;
            DataRow[] orwData = new DataRow[1];
            ArrayList oExpandedList = new ArrayList();
            ArrayList oListToHandle = new ArrayList();
            ArrayList oAlExp = new ArrayList();

            try
            {
                // Expanded master rows are tracked by their ORDER_NO values here, because opening
                // the workflow can disturb the grid's expansion state.
                var sFouldingField = "ORDER_NO";
                var oProcessGrid = grdPart;
                oSelectedView = (GridView)grdPart.FocusedView;
                // Only the master view gvPart is accepted. If a detail view has focus, message
                // M_4227 is shown instead.
                if (((GridView)oSelectedView).Name.ToString() == "gvPart")
                {
                    orwData[0] = oSelectedView.GetDataRow(oSelectedView.GetSelectedRows()[0]);
                    DataSet dsSortedDataSetForWF = new DataSet();
                    // Merge with a row array creates a table with the row's schema in the new
                    // dataset. PART_ID is then renamed OBJECT_ID, and only this copy is affected,
                    // not oDsParts.
                    dsSortedDataSetForWF.Merge(orwData);
                    dsSortedDataSetForWF.Tables[0].Columns["PART_ID"].ColumnName = "OBJECT_ID";
                    FindAllExpandedRows((oProcessGrid.MainView as GridView), ref oAlExp, sFouldingField);
                    ShowWorkflow(dsSortedDataSetForWF);
                    // BeginInvoke queues the re-expansion on the UI message loop, so it runs after
                    // this handler and the workflow window have returned control.
                    KeepaExpand del = new KeepaExpand(FindAllExpandedHandle);
                    BeginInvoke(del, oProcessGrid.MainView as GridView, oAlExp, oListToHandle, sFouldingField);
                }
                else
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4227"), 2400032, true),
                                            oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// This function expands the already expanded records
        /// </summary>
        /// <param name="oView"></param>
        /// <param name="roList"></param>
        /// <param name="roListHandle"></param>
        /// <param name="sField"></param>
        private void FindAllExpandedHandle(GridView oView, ref ArrayList roList, ref ArrayList roListHandle, string sField)
        {
            try
            {
                string sValue = string.Empty;
                // Walks every row of the bound DataView by visible index and turns it into a row
                // handle. Rows whose ORDER_NO is in roList are expanded and their handles added to
                // roListHandle; all others are collapsed. Any error stops the loop silently.
                for (int i = 0; i < (oView.DataSource as DataView).Count; i++)
                {
                    int iRowHandle = oView.GetRowHandle(i);
                    DataRow orwData = oView.GetDataRow(iRowHandle);
                    if (orwData != null)
                    {
                        sValue = orwData["ORDER_NO"].ToString();

                        if (roList.Contains(sValue))
                        {
                            roListHandle.Add(iRowHandle);
                            oView.ExpandMasterRow(iRowHandle);
                        }
                        else
                        {
                            oView.CollapseMasterRow(iRowHandle);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This  function selects all expanded rows
        /// </summary>
        /// <param name="oView"></param>
        /// <param name="roList"></param>
        /// <param name="vsField"></param>
        private void FindAllExpandedRows(GridView oView, ref ArrayList roList, string vsField)
        {
            try
            {
                // Adds the vsField value of every expanded master row to roList, for example the
                // ORDER_NO or ORDER_ID of each open row. It assumes the view's DataSource is a
                // DataView.
                for (int i = 0; i < (oView.DataSource as DataView).Count; i++)
                {
                    int iRowHandle = oView.GetRowHandle(i);
                    if (oView.GetMasterRowExpanded(iRowHandle))
                    {
                        DataRow orwData = oView.GetDataRow(iRowHandle);
                        roList.Add(orwData[vsField]);
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "",
                        this.Name, "PartMaster");
                }
                catch { }
                // The error is logged and then passed on to the caller, unlike the other grid
                // helpers.
                throw ex;
            }
        }
        /// <summary>
        /// this function is to show the workflow details 
        /// </summary>
        private void ShowWorkflow(DataSet oDsWorkSpaceDetails)
        {
            string sResult = "";
            int iRetVal = -1;
            Workflow.CommonSearch oCommonSearch = new Workflow.CommonSearch(ref oTools);
            Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
            try
            {
                //Added sequence for workflow
                if (oDsWorkSpaceDetails.Tables[0].Rows[0]["SEQUENCE"].ToString() != string.Empty)
                {
                    oCommonSearch.iSelectedSequence = Convert.ToInt32(oDsWorkSpaceDetails.Tables[0].Rows[0]["SEQUENCE"].ToString());
                }
                else
                {
                    oCommonSearch.iSelectedSequence = -1;
                }
                // The workflow opens on the History tab in Part mode. An OPENDETAIL result reopens
                // details through ShowPartDetails, which reads the grid's current selection rather
                // than this dataset. A FAILURE result shows sResult when it is not empty.
                iRetVal = oCommonSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.History,
                    oDsWorkSpaceDetails, Workflow.cWorkFlow.SendUIOption.Part, ref sResult);
                if (iRetVal == (int)(Workflow.cWorkFlow.ReturnValues.OPENDETAIL))
                {

                    ShowPartDetails();
                }
                else if (iRetVal == (int)(Workflow.cWorkFlow.ReturnValues.FAILURE))
                {
                    if (sResult != "")
                    {
                        MessageBox.Show(sResult, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    return;
                }
            }
            catch
            { }
        }
        /// <summary>
        /// This function is to refresh the Workspace grid
        /// </summary>
        private void RefreshWsGrid()
        {
            try
            {
                ArrayList oExpandedList = new ArrayList();
                var oProcessGrid = grdPart;
                var sFouldingField = "ORDER_ID";
                // Order matters: the expanded ORDER_ID values are captured before
                // DisplayPartDetails rebinds the grid, then applied to the new data.
                FindAllExpandedRows(oProcessGrid.MainView as GridView, ref oExpandedList, sFouldingField);
                DisplayPartDetails();
                ExpandGridView(oProcessGrid.MainView as GridView, oExpandedList, true, sFouldingField);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "",
                        this.Name, "PartMaster");
                }
                catch { }
            }
        }
        /// <summary>
        /// This function expands the view
        /// </summary>
        /// <param name="oView"></param>
        /// <param name="oRowsToBeExpand"></param>
        /// <param name="vbIsExpand"></param>
        /// <param name="vsField"></param>
        private void ExpandGridView(GridView oView, ArrayList oRowsToBeExpand,
                                            bool vbIsExpand, string vsField)
        {
            try
            {
                if (oView.DataSource != null)
                {
                    (oView.DataSource as DataView).Sort = vsField;
                    foreach (object orw in oRowsToBeExpand)
                    {
                        // Find returns the row's position in the sorted view, or -1 when no row
                        // has that key, so keys that no longer exist are skipped. The position is
                        // used as the row handle.
                        int iIndex = (oView.DataSource as DataView).Find(orw);
                        if (iIndex >= 0)
                        {
                            oView.SetMasterRowExpanded(iIndex, vbIsExpand);
                        }
                    }
                }
            }
            catch
            {
                // Any failure abandons the re-expansion without logging.
                return;
            }
        }
        /// <summary>
        /// This function is to save the view and to update the changes to the database
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmCustomViews_Click(object sender, EventArgs e)
        {
            try
            {
                saveView();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " tsmCustomViews_Click",
                        this.Name, " Part");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// This function is called for Setting up Workspace layout of Parts
        /// </summary>
        private void saveView()
        {
            string sFilePath = "";
            try
            {
                iType = (int)Tools.ViewType.Part;
                // The current gvPart layout is written to a fixed cache file, and frmSaveView
                // receives that path. UpdateViewToolStrip deletes the file afterwards, so it
                // exists only while the dialog runs.
                sFilePath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                #region save view
                gvPart.SaveLayoutToXml(sFilePath);
                #endregion
                iLoadedFor = (int)Tools.ViewLoadedFor.FROM_WORKSPACE;
                Utilities.frmSaveView frm = new Utilities.frmSaveView(ref oTools, viActiveView, iLoadedFor, iType, sFilePath, iAdvancedView);
                if (iWSPreview == 1)
                    frm.PreviewEnabled = 1;
                frm.ShowDialog();
                #region View selection
                // iViewFileId takes the dialog's file ID when the dialog returned one, or when the
                // Normal or Advanced item already shows a bullet. A positive ID also clears the
                // bullet images from the view items.
                if (tsmNormal.Image != oBlankImage || tsmAdvancedView.Image != oBlankImage ||
                    frm.IViewFileID > 0)
                {
                    iViewFileId = frm.IViewFileID;
                }
                if (frm.IViewFileID > 0)
                {
                    ClearBulletImageFromView();
                }
                #endregion
                // Rebuilds the View menu so a newly saved view appears and the current one is
                // marked.
                UpdateViewToolStrip();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " saveView",
                        this.Name, " Part");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// This function is called to update View ToolStrip
        /// </summary>
        private void UpdateViewToolStrip()
        {
            int iRetVal = -1;
            string sError = string.Empty;
            string sViewXmlFile = string.Empty;
            string[] sTSQL = new string[3];
            DataSet oDsViews = new DataSet();
            Utilities.DocumentTools oDocTools;
            ToolStripItem oTempToolStripItem = null;
            try
            {
                oDocTools = new Utilities.DocumentTools(ref oTools);
                sViewXmlFile = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                if (File.Exists(sViewXmlFile))
                    File.Delete(sViewXmlFile);
                // Single quotes in the login name are doubled so it stays inside the SQL string
                // literal; for example, a'b becomes a''b.
                string sLoginName = (oTools.LoginName ?? string.Empty).Replace("'", "''");
                // Three result sets are requested in order: the user's default view file from
                // USER_MSTR, the public Part views, and this user's private Part views. They come
                // back as Tables[0], [1] and [2].
                sTSQL[0] = "*,SELECT USER_MSTR.WBS_VIEW_FILE_ID, " +
                                         "WS_VIEWS.VIEW_TYPE,WS_VIEWS.TYPE " +
                                         " FROM USER_MSTR LEFT OUTER JOIN " +
                                         " WS_VIEWS ON USER_MSTR.WBS_VIEW_FILE_ID = WS_VIEWS.FILE_ID " +
                                         " WHERE USER_MSTR.LOGIN_NAME='" + sLoginName + "'"; ;
                sTSQL[1] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE FROM WS_VIEWS " +
                                        "WHERE  IS_PUBLIC=" + (int)Tools.ViewPublicFlag.Public + "" +
                                        "  AND TYPE=" + (int)Tools.ViewType.Part;
                sTSQL[2] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE FROM WS_VIEWS " +
                        "WHERE  IS_PUBLIC=" + (int)Tools.ViewPublicFlag.Private + "" +
                        " AND LOGIN_NAME='" + sLoginName + " '" +
                        " AND TYPE=" + (int)Tools.ViewType.Part;
                iRetVal = oTools.GetData(oTools.Native, sTSQL, ref oDsViews, ref sError);
                if (iRetVal != 1)
                    throw new Exception(sError);

                // If the user row is missing, the method returns before the menu is touched, so
                // the existing view items stay.
                if (oDsViews == null || oDsViews.Tables.Count == 0 || oDsViews.Tables[0].Rows.Count == 0)
                    return;
                #region Remove Views
                // Removes every item whose Name matches none of the fixed menu prefixes, including
                // the items and separators added by earlier rebuilds, which have no Name. The x--
                // offsets the index shift caused by each removal.
                for (int x = 0; x < tsmView.DropDownItems.Count; x++)
                {
                    oTempToolStripItem = tsmView.DropDownItems[x];
                    if (oTempToolStripItem.Name.StartsWith("tsmView") == false &&
                        oTempToolStripItem.Name.StartsWith("tsmNormal") == false &&
                        oTempToolStripItem.Name.StartsWith("tsmChooseColumns") == false &&
                        oTempToolStripItem.Name.StartsWith("tsmCustomViews") == false &&
                        oTempToolStripItem.Name.StartsWith("tsmAdvancedView") == false &&
                        oTempToolStripItem.Name.StartsWith("tsmWFPane") == false)
                    {
                        tsmView.DropDownItems.Remove(oTempToolStripItem);
                        x--;
                    }
                }
                #endregion
                // Public views come first, after a separator. Each item keeps FILE_ID in Tag and
                // VIEW_TYPE in AccessibleName, and the one matching iViewFileId gets the bullet
                // and sets the view label.
                if (oDsViews.Tables[1].Rows.Count > 0)
                {
                    tsmView.DropDownItems.Add(new ToolStripSeparator());
                    foreach (DataRow dr in oDsViews.Tables[1].Rows)
                    {
                        oTempToolStripItem = new ToolStripMenuItem();
                        oTempToolStripItem.Tag = dr["FILE_ID"].ToString();
                        oTempToolStripItem.AccessibleName = dr["VIEW_TYPE"].ToString();
                        if (iViewFileId == Convert.ToInt32(dr["FILE_ID"].ToString()))
                        {
                            ((ToolStripMenuItem)oTempToolStripItem).Image = oBullet;
                            lblSelectedView.Text = "Workspace View: " + dr["VIEW_NAME"].ToString();
                        }
                        else
                        {
                            ((ToolStripMenuItem)oTempToolStripItem).Image = oBlankImage;
                        }
                        oTempToolStripItem.Text = dr["VIEW_NAME"].ToString();
                        oTempToolStripItem.Click += new EventHandler(Get_View);
                        tsmView.DropDownItems.Add(oTempToolStripItem);
                    }
                }

                // Private views are added the same way after their own separator. Both groups
                // share the Get_View click handler.
                if (oDsViews.Tables[2].Rows.Count > 0)
                {
                    tsmView.DropDownItems.Add(new ToolStripSeparator());
                    foreach (DataRow dr in oDsViews.Tables[2].Rows)
                    {
                        oTempToolStripItem = new ToolStripMenuItem();
                        oTempToolStripItem.Tag = dr["FILE_ID"].ToString();
                        oTempToolStripItem.AccessibleName = dr["VIEW_TYPE"].ToString();
                        if (iViewFileId == Convert.ToInt32(dr["FILE_ID"].ToString()))
                        {
                            ((ToolStripMenuItem)oTempToolStripItem).Image = oBullet;
                            lblSelectedView.Text = "Workspace View: " + dr["VIEW_NAME"].ToString();
                        }
                        else
                        {
                            ((ToolStripMenuItem)oTempToolStripItem).Image = oBlankImage;
                        }
                        oTempToolStripItem.Text = dr["VIEW_NAME"].ToString();
                        oTempToolStripItem.Click += new EventHandler(Get_View);
                        tsmView.DropDownItems.Add(oTempToolStripItem);
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " UpdateViewToolStrip",
                        this.Name, " Part");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// This function is called to choose the selected column
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmChooseColumns_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the grid's column chooser and sets iCanShow to 1.
                gvPart.ColumnsCustomization();
                iCanShow = 1;
            }
            catch
            {
            }
        }

        /// <summary>
        /// This function is called to set the normal view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmNormal_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            string[] sTsql = new string[1];
            int iRetVal = -1;
            string[] sResultArray = new string[1];
            string sResult = "";
            try
            {
                // The splitter goes back to oTools.WSViewPanelWidth, and is later limited to
                // WSDefaultView_WFPaneWidth once the normal layout is applied.
                this.spltMain.SplitterDistance = oTools.WSViewPanelWidth;

                // Storing FILE_ID -1 as the user's default Part view records that no saved view is
                // chosen. If the update fails, the exception skips all the UI changes below and is
                // only logged.
                sTsql[0] = " UPDATE WS_USER_DEFAULT_VIEWS SET FILE_ID=" + -1 + " WHERE LOGIN_NAME='" +
                           (oTools.LoginName ?? string.Empty).Replace("'", "''") + "' AND TYPE=" + (int)Tools.ViewType.Part;
                iRetVal = oTools.ExecuteSQL(oTools.Native, sTsql, ref sResultArray, ref sResult);
                if (iRetVal != 1)
                    throw new Exception(sResult);

                // Every menu item loses its bullet; separators are skipped by the type-name check.
                // Only Normal then gets the bullet.
                for (int i = 0; i < tsmView.DropDownItems.Count; i++)
                {
                    if (tsmView.DropDownItems[i].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                        ((ToolStripMenuItem)tsmView.DropDownItems[i]).Image = oBlankImage;
                }

                tsmNormal.Image = oBullet;
                lblSelectedView.Text = "Workspace View: Normal View";
                // With iAdvancedView set to 0, the next DisplayPartDetails skips adding the
                // advanced and custom characteristic columns.
                iAdvancedView = 0;
                iNoraml = 1;
                // Change the layout to normal view.
                SetCurrentViewLayout();
                if (this.spltMain.SplitterDistance > oTools.WSDefaultView_WFPaneWidth)
                    this.spltMain.SplitterDistance = oTools.WSDefaultView_WFPaneWidth;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " tsmNormal_Click",
                        this.Name, " Part");
                }
                catch
                {
                }
            }
        }
    }
}
