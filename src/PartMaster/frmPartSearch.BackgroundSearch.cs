/*
 * Builds extra result columns and SQL fragments for the part search form and runs a search through
 * a worker object. ReadCustumChar empties and rebuilds msSQLViewFieldNames and msSQLViewJoins on
 * each call, and refills grdlstcl, XtraTreLstCol and sCustumFields from the custom
 * characteristics. MyThread.run queries through its own Shared.Tools copy of the form's session.
 * It reaches the form only through Invoke, first to disable it, then to show oDs and re-enable it.
 * The menu handlers read the selection from xtlSR or the grid, and the personal-folder methods
 * turn a saved folder into a WHERE clause or an editor value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Utilities;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Views.Grid;
using System.Diagnostics;
using System.Globalization;

namespace PartMaster
{
    public partial class frmPartSearch : System.Windows.Forms.Form
    {
        /// <summary>
        /// Values start at 1, so the default value 0 is neither PartNo nor Source.
        /// </summary>
        private enum FieldName
        {
            PartNo = 1,Source = 2
        }

        #region prepare the grid and the tree
        /// <summary>
        /// Returns 1 on success and -1 on failure, with the exception text in rsErr. It queries the
        /// characteristics linked to object type 2, makes one grid column and one tree column per
        /// row, records each field name, and builds the SELECT list and joins for
        /// CUSTOM_OBJECT_CHAR_DETAILS. It then always adds the workflow routing fields and joins,
        /// so both strings end with that part even when no characteristics exist.
        /// </summary>
        private int ReadCustumChar(ref string rsErr)
        {
            int lResult = -1;
            int lCounter = 1;
            string[] sSql = new string[1];
            DataSet dstemp = new DataSet();
            string sTemp = string.Empty;
            // Each pair is a result field name and its caption; all four fields go into the SELECT
            // list later, but only STAGE_NAME and SENT_TO get grid columns.
            string[,] sRtyCols = new string[4,2];
            sRtyCols = new string[4, 2] { { "STAGE_NAME", "Workflow Stages" }, { "SENT_TO", "Stage Resources" }, { "ROUTING_ID", "Routing ID" }, { "ROUTING_SUB_ID", "Routing Sub ID" } };
            int iRtyCntCols;

            // Visible column counts are read once, before any column is made, so every new column
            // gets the same VisibleIndex: with 5 visible grid columns, each new grid column gets
            // 6.
            iRtyCntCols = ((DevExpress.XtraGrid.Views.Base.ColumnView)this.gridViewSR).VisibleColumns.Count;
            int iTlstCntCol = this.xtlSR.VisibleColumns.Count;
            int nRty = 0;
            
            // Both strings are emptied on entry, so each call builds them from scratch rather than
            // adding to an earlier result.
            msSQLViewJoins = string.Empty;
            msSQLViewFieldNames = string.Empty;

            try
            {

                // DISTINCT collapses a characteristic reached through more than one linked class
                // into one row, and ordering by FIELD_NAME fixes the order of the columns, of
                // sCustumFields and of the SELECT list.
                sSql[0] = "*,SELECT  DISTINCT   CUSTOM_CHAR_MSTR.CHAR_ID, CUSTOM_CHAR_MSTR.CHAR_NAME, CUSTOM_CHAR_MSTR.FIELD_NAME,  CUSTOM_CHAR_MSTR.TABLE_ID"
                            + " FROM CUSTOM_CHAR_MSTR INNER JOIN CUSTOM_CLASS_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID  = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID"
                            + " INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID  = CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID "
                            + "WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE = 2 ORDER BY CUSTOM_CHAR_MSTR.FIELD_NAME";
               
                lResult = oTools.GetData(this.oTools.Native, sSql, ref dstemp, ref rsErr);

                // Any result other than 1 is a failure; the thrown text replaces whatever GetData
                // put in rsErr, because the catch copies the exception message into it.
                if (!(lResult == 1))
                    throw (new Exception("Failed to read the Custom Characteristics"));
                // With no rows, the column lists, sCustumFields and the characteristic joins are
                // left untouched, but the routing columns below are still added to grdlstcl.
                if (!(dstemp == null))
                    if (dstemp.Tables.Count > 0)
                        if (dstemp.Tables[0].Rows.Count > 0)
                        {
                            grdlstcl.Clear();
                            XtraTreLstCol.Clear();
                            sCustumFields = new string[dstemp.Tables[0].Rows.Count];
                            DevExpress.XtraTreeList.Columns.TreeListColumn TrListCustCol = null;
                            foreach (DataRow dsrow in dstemp.Tables[0].Rows)
                            {
                                // The first field starts the list; later ones are appended after a
                                // comma unless the text already contains that field name. For
                                // fields CHAR_A then CHAR_B the result is "
                                // CUSTOM_OBJECT_CHAR_DETAILS.CHAR_A,CUSTOM_OBJECT_CHAR_DETAILS.CHAR_B".
                                if (this.msSQLViewFieldNames == string.Empty)
                                    msSQLViewFieldNames = " CUSTOM_OBJECT_CHAR_DETAILS." + dsrow["FIELD_NAME"].ToString();
                                else
                                    if (!(this.msSQLViewFieldNames.Contains(dsrow["FIELD_NAME"].ToString())))
                                    msSQLViewFieldNames = msSQLViewFieldNames + ",CUSTOM_OBJECT_CHAR_DETAILS." + dsrow["FIELD_NAME"].ToString();

                                // Unlike the SELECT list, this array takes every row's field name,
                                // including one already seen, filling one slot per row through
                                // nRty.
                                this.sCustumFields[nRty] = dsrow["FIELD_NAME"].ToString();
                                                                    
                                // GrdChare is a form field reused for each row; here the new
                                // column is only collected in grdlstcl.
                                GrdChare = new DevExpress.XtraGrid.Columns.GridColumn();
                                GrdChare.Caption = dsrow["CHAR_NAME"].ToString();
                                GrdChare.FieldName = dsrow["FIELD_NAME"].ToString();
                                GrdChare.Name = "gcChar_1" + dsrow["FIELD_NAME"].ToString().Trim();
                                GrdChare.OptionsColumn.AllowEdit = false;
                                GrdChare.Width =100;
                                GrdChare.VisibleIndex = iRtyCntCols + 1;
                                grdlstcl.Add(GrdChare);

                                // Removing an existing column bound to the same field keeps
                                // gridViewSR from holding an old column alongside the new one
                                // collected for that field.
                                if (gridViewSR.Columns[dsrow["FIELD_NAME"].ToString()] != null)
                                    gridViewSR.Columns.Remove(gridViewSR.Columns[dsrow["FIELD_NAME"].ToString()]);

                                TrListCustCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
                                TrListCustCol.Caption = dsrow["CHAR_NAME"].ToString();
                                TrListCustCol.FieldName = dsrow["FIELD_NAME"].ToString();
                                TrListCustCol.Name = "tlcChar_1" + dsrow["FIELD_NAME"].ToString().Trim();
                                TrListCustCol.OptionsColumn.AllowEdit = false;
                                TrListCustCol.Width = 100;
                                TrListCustCol.Visible = true;
                                TrListCustCol.VisibleIndex = iTlstCntCol + 1;                                
                                XtraTreLstCol.Add(TrListCustCol);

                                if (xtlSR.Columns[dsrow["FIELD_NAME"].ToString()] != null)
                                    xtlSR.Columns.Remove(xtlSR.Columns[dsrow["FIELD_NAME"].ToString()]);

                                nRty++;
                            }
                            // Compute returns the largest TABLE_ID among the rows as an object. If
                            // every TABLE_ID is null it yields DBNull, whose text is empty;
                            // Convert.ToInt32 then throws, and the method goes to the catch and
                            // returns -1.
                            int iTableId = Convert.ToInt32(dstemp.Tables[0].Compute("MAX(TABLE_ID)", "").ToString());

                            // msSQLViewJoins is still empty here from the reset on entry, so this
                            // sets it to the PART_MASTER_REV join alone.
                            if (msSQLViewJoins != string.Empty)
                                msSQLViewJoins = msSQLViewJoins + " LEFT JOIN PART_MASTER_REV on PART_MASTER.PART_ID = PART_MASTER_REV.PART_ID ";
                            else
                                msSQLViewJoins = " LEFT JOIN PART_MASTER_REV on PART_MASTER.PART_ID = PART_MASTER_REV.PART_ID ";

                            // The revision join was added just above, so the string is never empty
                            // here and only the else branch runs; the CUSTOM_OBJECT_CHAR_DETAILS
                            // join is appended once, on the first pass.
                            for (int i = 1; i <= iTableId; i++)
                            {

                                // If iTableId is below 1, the loop makes no pass and no
                                // CUSTOM_OBJECT_CHAR_DETAILS join is added.
                                if (msSQLViewJoins == string.Empty)
                                    msSQLViewJoins = " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=PART_MASTER.PART_ID "
                                                    + "  AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=2 ";

                                else if (!msSQLViewJoins.Contains("JOIN CUSTOM_OBJECT_CHAR_DETAILS"))
                                    msSQLViewJoins = msSQLViewJoins + "  LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS  ON CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID=PART_MASTER.PART_ID "
                                                    + "  AND CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=2 ";

                            }

                        }

                //RTY
                for (int iColsRty = 0; iColsRty < sRtyCols.GetLength(0); iColsRty++)
                {
                    // ROUTING_ID and ROUTING_SUB_ID are selected but get no column; this loop adds
                    // grid columns only, so the tree list gets none of the routing fields.
                    if ((sRtyCols[iColsRty, 0] == "ROUTING_ID") || (sRtyCols[iColsRty, 0] == "ROUTING_SUB_ID"))
                    {
                        continue;
                    }
                    else
                    {
                        // This runs whether or not any characteristics were found, so grdlstcl
                        // gains these two columns on every call.
                        GrdChare = new DevExpress.XtraGrid.Columns.GridColumn();
                        GrdChare.Caption = sRtyCols[iColsRty, 1];
                        GrdChare.FieldName = sRtyCols[iColsRty, 0];
                        GrdChare.Name = "gcChar_1" + sRtyCols[iColsRty, 0].ToString().Trim();
                        GrdChare.OptionsColumn.AllowEdit = false;
                        GrdChare.Width = 100;
                        GrdChare.VisibleIndex = iRtyCntCols + 1;
                        grdlstcl.Add(GrdChare);
                    }
                }
                //End RTY

                this.grdSR.Refresh();
 
                // STAGE_NAME is computed: when the routing history row has no SENT_TO_STAGE_ID it
                // is a fixed text, otherwise the stage name from WSD; the alias matches the grid
                // column's FieldName.
                if (msSQLViewFieldNames == string.Empty)
                    msSQLViewFieldNames = " RH.ROUTING_ID, RH.ROUTING_SUB_ID,  CASE WHEN RH.SENT_TO_STAGE_ID IS NULL THEN 'Manually sent to the User(s)' ELSE WSD.STAGE_NAME END STAGE_NAME, RH.SENT_TO";
                else
                    msSQLViewFieldNames += ", RH.ROUTING_ID, RH.ROUTING_SUB_ID,  CASE WHEN RH.SENT_TO_STAGE_ID IS NULL THEN 'Manually sent to the User(s)' ELSE WSD.STAGE_NAME END STAGE_NAME, RH.SENT_TO";

                // These joins define the WR, RH, WT and WSD aliases used by the fields added just
                // above, so the two appends belong together. Because they are LEFT joins, parts
                // with no matching run, no routing row of STATUS 0 or no stage still come back,
                // with null workflow fields.
                this.msSQLViewJoins += " LEFT JOIN WF_RUN WR ON WR.OBJECT_ID = PART_MASTER.PART_ID "
                                     + "AND WR.OBJECT_TYPE = 'DOC' "
                                     + "LEFT JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID "
                                     + "AND RH.STATUS = 0  "
                                     + "LEFT JOIN WF_TEAM_MST WT ON WT.WF_TEAM_ID = WR.WF_TEAM_ID  "
                                     + "LEFT JOIN WF_TEAM_STAGE_DET WSD ON WSD.STAGE_ID = RH.SENT_TO_STAGE_ID AND WSD.WF_TEAM_ID = WT.WF_TEAM_ID";

                lCounter = 1;
            }
            catch (Exception e)
            {
                lCounter = -1;
                rsErr = e.Message;
                // A failure while logging is swallowed, so the method still returns -1 with rsErr
                // set.
                try { this.oTools.ErrorLog(e.ToString(), e.Message, "ReadCustumChar", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                // The finally disposes the DataSet on both the success and the failure path.
                dstemp.Dispose();
            }
            return (lCounter);
        }
        #endregion  end prepare grid and the tree

        #region treeview code
        /// <summary>
        /// Re-applies plant attributes from oDs when its first table has rows, otherwise from
        /// oDsResult under the same test; with neither, the checkbox change does nothing.
        /// </summary>
        private void chkIncludePlantAttrib_CheckedChanged(object sender, EventArgs e)
        {
            if (this.oDs != null && this.oDs.Tables.Count > 0 && this.oDs.Tables[0].Rows.Count > 0)
            {
                AddPlantAttribute(this.oDs);
            }
            else if (this.oDsResult != null && this.oDsResult.Tables.Count > 0 && this.oDsResult.Tables[0].Rows.Count > 0)    
            {
                AddPlantAttribute(this.oDsResult);
            }
        }
        #endregion 


        /// <summary>
        /// Only the first selected row of grdWrenchProperty's focused view is examined, not the
        /// edited cell. For CREATED_START and CREATED_END, a non-null VALUE is rewritten as
        /// dd/MMM/yyyy text with en-US month abbreviations, so the stored text has a fixed form
        /// whatever the user's culture.
        /// </summary>
        private void gridView1_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            int[] selectedRows = new int[1];
            selectedRows = ((grdWrenchProperty.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows());

            if (selectedRows.Length > 0)
            {
                DataRow[] datarow = new DataRow[selectedRows.Length];
                datarow[0] = ((grdWrenchProperty.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(selectedRows[0]));
                if (datarow[0]["FIELD"].ToString() == "CREATED_END" || datarow[0]["FIELD"].ToString() == "CREATED_START")
                {
                    if (!(datarow[0]["VALUE"].Equals(DBNull.Value)))
                    {
                        datarow[0]["VALUE"] = Convert.ToDateTime(datarow[0]["VALUE"]).ToString("dd/MMM/yyyy", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                    }
                }
            }
        }

        /// <summary>
        /// LocateByValue searches gcName from row handle 0 for the text "Part Number" and focuses
        /// that row; any exception is ignored.
        /// </summary>
        private void txtPartNoAutofill_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                gridView1.FocusedRowHandle = gridView1.LocateByValue(0, gcName, "Part Number");
            }
            catch
            { }
        }
        /// <summary>
        /// Performs one part search and touches the form only through Invoke, so run can execute on
        /// a worker thread.
        /// </summary>
        public class MyThread
        {
            string[] sSql;
            string sErr = "";
            Shared.Tools oTools = null;

            frmPartSearch oSearch;
            /// <summary>
            /// Filled by GetData in run; ManageUI passes it to ShowSearchResults and
            /// SAVE_RECENT_ACCESSED_LIST.
            /// </summary>
            public DataSet oDs;

            /// <summary>
            /// Only references are stored; the form's tools are the source of the connection and
            /// session values copied in run.
            /// </summary>
            public MyThread(string[] vsSql, ref Shared.Tools roTools, frmPartSearch roSearch)
            {
                this.sSql = vsSql;
                this.oTools = roTools;
                this.oSearch = roSearch;
            }
            /// <summary>
            /// Disables the form, runs the query on a new Shared.Tools, then shows the results and
            /// re-enables the form. Invoke blocks until each UI step finishes on the form's thread,
            /// so the form is disabled before the query starts.
            /// </summary>
            public void run()
            {
                int iRetVal = -1;
                string[] sTemp = new string[2];
                Shared.Tools oTLocalShared;
                try
                {
                    // The lock on the form serializes these UI calls with any other code that
                    // locks the same form object.
                    lock (this.oSearch)
                    {
                        this.oSearch.Invoke(new Event_ManageUI(ManageUI), new object[] { 0 });
                    }

                    sTemp = sSql;
                    // The query uses a separate Shared.Tools instance instead of the form's.
                    // Connection and proxy values are set before Initilise, and the login session
                    // values are copied after it.
                    oTLocalShared = new Shared.Tools();
                    oTLocalShared.ApplicationName = "Wrench Enterprise";
                    oTLocalShared.ApplicationPath = Application.StartupPath;
                    oTLocalShared.LocalUserAppDataPath = Application.LocalUserAppDataPath;
                    oTLocalShared.ServerURL = oTools.ServerURL;
                    oTLocalShared.ProxyURL = oTools.ProxyURL;
                    oTLocalShared.ProxyUserName = oTools.ProxyUserName;
                    oTLocalShared.ProxyPassword = oTools.ProxyPassword;
                    oTLocalShared.LocalServerID = oTools.LogOnServerID;
                    oTLocalShared.CallLights += new Shared.Tools.DelegateCallLights(this.CallLights);
                    oTLocalShared.Initilise();


                    oTLocalShared.LoginName = oTools.LoginName;
                    oTLocalShared.ServerID = oTools.ServerID;
                    oTLocalShared.UserName = oTools.UserName;
                    oTLocalShared.NextIdleTime = oTools.NextIdleTime;
                    oTLocalShared.LogID = oTools.LogID;
                    // MainServerID is fixed at 1 instead of being copied like the surrounding
                    // values.
                    oTLocalShared.MainServerID = 1;
                    oTLocalShared.LogOnServerID = oTools.LogOnServerID;
                    oTLocalShared.LogOnServerName = oTools.LogOnServerName;
                    oTLocalShared.ServerConnectionMode = oTools.ServerConnectionMode;
                    oTLocalShared.sToken = oTools.sToken;
                    oTLocalShared.oIShowObj = oTools.oIShowObj;
                    oTLocalShared.oFrmReloginShared = oTools.oFrmReloginShared;
                    oTLocalShared.MainWindowHandle = oTools.MainWindowHandle;
                    oTLocalShared.oToolsShared = oTools;

                    // A result other than 1 shows sErr from this thread, but execution still goes
                    // on to ManageUI(1), so the form is re-enabled and ShowSearchResults gets
                    // whatever oDs holds, possibly null.
                    iRetVal = oTLocalShared.GetData(oTLocalShared.Native, sTemp, ref oDs, ref sErr);
                    if (iRetVal != 1)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    oTLocalShared = null;


                    lock (this.oSearch)
                    {
                        // Results are shown and the form re-enabled only after a query that does
                        // not throw. An exception skips this step, and the catch below shows the
                        // error and re-enables the form.
                        this.oSearch.Invoke(new Event_ManageUI(ManageUI), new object[] { 1 });
                    }

                }

                catch (System.Threading.ThreadAbortException)
                {
                }
                catch (Exception ex)
                {
                    try
                    {
                        // If showing the message or re-enabling the form fails, that error is
                        // dropped.
                        MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.oSearch.Invoke(new MethodInvoker(delegate { oSearch.EnableAll(); oSearch.tsbtnStopSearch.Visible = false; }));
                    }
                    catch { }
                }
                // After this the instance no longer holds the form's tools, so each search needs a
                // new MyThread.
                oTools = null;
            }

            /// <summary>
            /// Subscribed to the local tools' CallLights event; its body is empty, so those
            /// notifications are ignored.
            /// </summary>
            private void CallLights(object Sender, Shared.Tools.ToolsArgs e)
            {
                try
                {
                }
                catch
                {
                }
            }
            private delegate void Event_ManageUI(int viCode);
            /// <summary>
            /// Runs on the form's thread through Invoke. Code 0 disables the form. Code 1 shows
            /// oDs, re-enables the form, saves the recent-access list when oDs has rows, and hides
            /// the stop button. Other codes do nothing.
            /// </summary>
            private void ManageUI(int viCode)
            {
                switch (viCode)
                {
                    case 0:
                        oSearch.DisableAll();
                        break;
                    case 1:
                        oSearch.ShowSearchResults(oDs);
                        oSearch.EnableAll();

                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            WBizLogics.CPartMaster oPart = new WBizLogics.CPartMaster();
                            // SAVE_RECENT_ACCESSED_LIST receives oDs by reference along with sErr,
                            // whose contents are not checked here.
                            oPart.SAVE_RECENT_ACCESSED_LIST(ref this.oDs, ref sErr);
                        }
                        oSearch.tsbtnStopSearch.Visible = false;
                        break;
                }
            }
        }
        
        /// <summary>
        /// Collects the PART_ID of every selected node or row, from xtlSR when it is visible and
        /// from gridViewSR otherwise, and checks update rights on each part. If any check fails,
        /// the genealogy strings of the refused parts are listed in a message and nothing is
        /// opened. Otherwise frmUpdateGenealogy gets the ids, and if it reports iUpdated 1, its
        /// sGenoString is written to every selected node or row.
        /// </summary>
        private void tsmUpdateGenealogy_Click(object sender, EventArgs e)
        {
            string sPartId = string.Empty;
            string sGenoName = string.Empty;
            string sMessage = string.Empty;
            int iPartId = -1;
            int iRstatus = -1;
            int iCount = 1;

            int[] selectedRows = null;
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
            try 
            {
            if (xtlSR.Visible)
            {
                if (xtlSR.Selection.Count > 0)
                {
                    foreach (TreeListNode node in xtlSR.Selection)
                    {
                        int.TryParse(node["GENO_KEY"].ToString(), out iRstatus);
                        int.TryParse(node["PART_ID"].ToString(), out iPartId);
                        // Each id is added behind a comma and the leading comma is removed after
                        // the loop: ids 12 and 40 give ",12,40" and then "12,40". A PART_ID that
                        // does not parse adds 0, since TryParse sets the out value to 0 on
                        // failure.
                        sPartId = sPartId + "," + iPartId;
                        if (!oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.PART, iPartId, this.oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Update, ref sMessage))
                        {
                            iCount = -1;
                            sGenoName = sGenoName + node["GENEALOGY_STRING"].ToString() + ", ";
                        }
                    }
                    sPartId = sPartId.Substring(1, sPartId.Length - 1);
                    if (iCount != 1)
                    {
                        // Removes the trailing ", " left by the loop, so "A, B, " becomes "A, B".
                        sGenoName = sGenoName.Substring(0, sGenoName.Length - 2);
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_4695") + sGenoName, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    PartMasterUI.frmUpdateGenealogy oUpdategeno = new PartMasterUI.frmUpdateGenealogy(ref oTools, sPartId);
                    oUpdategeno.ShowDialog();
                    if (oUpdategeno.iUpdated == 1)
                    {
                        foreach (TreeListNode node in xtlSR .Selection )
                        {
                            node["GENEALOGY_STRING"] = oUpdategeno.sGenoString;
                        }
                    }
                    
                }
            }
            else
            {
                if (this.gridViewSR.SelectedRowsCount > 0)
                {
                    selectedRows = ((this.gridViewSR).GetSelectedRows());
                    DataRow[] drow = new DataRow[selectedRows.Length];
                    
                    // Same collection and rights check as the tree branch, done once per selected
                    // row handle.
                    for (int iCnt = 0; iCnt < selectedRows.Length; iCnt++)
                    {
                        drow[iCnt]= ((grdSR.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(selectedRows[iCnt]));
                        int.TryParse(drow[iCnt]["PART_ID"].ToString(), out iPartId);
                        int.TryParse(drow[iCnt]["GENO_KEY"].ToString(), out iRstatus);
                        sPartId = sPartId + "," + iPartId;
                        if (!oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.PART, iPartId, this.oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Update, ref sMessage))
                        {
                            iCount = -1; 
                            sGenoName = sGenoName + drow[iCnt]["GENEALOGY_STRING"].ToString() + ", ";
                        }
                    }
                    sPartId = sPartId.Substring(1, sPartId.Length - 1);
                    if (iCount != 1)
                    {
                        sGenoName = sGenoName.Substring(0, sGenoName.Length - 2);
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_4695") + sGenoName, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    PartMasterUI.frmUpdateGenealogy oupdate = new PartMasterUI.frmUpdateGenealogy(ref oTools, sPartId);
                    oupdate.ShowDialog();
                    if (oupdate.iUpdated == 1)
                    {
                        for (int iCnt = 0; iCnt < selectedRows.Length; iCnt++)
                        {
                            // The rows are fetched again by the same handles after the dialog
                            // closes, and each gets the same new genealogy string.
                            drow[iCnt] = ((grdSR.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(selectedRows[iCnt]));
                            drow[iCnt]["GENEALOGY_STRING"] = oupdate.sGenoString;
                        }
                    }
                }
                }
            }

            catch(Exception ex)
            {
                 // Errors are shown to the user and also logged; a failure while logging is
                 // swallowed.
                 System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                 try { this.oTools.ErrorLog(ex.ToString(), ex.Message, "tsmUpdateGenealogy_Click", this.Name, "PartMaster"); }
                 catch { }
            }
        }

        /// <summary>
        /// Acts only when exactly one node or row is selected in the control named by sControl
        /// (TREELIST or GRID) and its PART_ID parses to 1 or more. When PROCESS_EXISTS is the text
        /// No, the user is asked whether to create a process structure, and OK passes the part's
        /// number, description and unit to CreateProcessStructureFromPartSearch. Otherwise the
        /// existing structure is opened. Any exception is swallowed without a message.
        /// </summary>
        private void tsmViewProcessStructure_Click(object sender, EventArgs e)
        {
            try
            {
                int iPartId = 0;
                string sProcessExists = string.Empty;
                string sPartName = string.Empty;
                string sPartDesc = string.Empty;
                string sUom = string.Empty;
               
                if (this.sControl == "TREELIST")
                {
                    if (this.xtlSR.Selection.Count != 1)
                        return;
                    else
                    {
                        int.TryParse(this.xtlSR.Selection[0]["PART_ID"].ToString(), out iPartId);                        
                        sProcessExists = this.xtlSR.Selection[0]["PROCESS_EXISTS"].ToString();
                        sPartName = this.xtlSR.Selection[0]["PART_NO"].ToString();
                        sPartDesc = this.xtlSR.Selection[0]["PART_DESC"].ToString();
                        sUom = this.xtlSR.Selection[0]["UOM_CODE"].ToString();
                        if (iPartId < 1)
                        return;
                    }
                }
                else if (this.sControl == "GRID")
                {
                    DevExpress.XtraGrid.Views.Grid.GridView myView = (DevExpress.XtraGrid.Views.Grid.GridView)grdSR.FocusedView ;
                    if (myView.SelectedRowsCount != 1)
                        return;
                    else
                    {
                        DataRow dr = myView.GetDataRow(myView .GetSelectedRows()[0]);
                        if(dr == null)
                            return;
                        int.TryParse(dr["PART_ID"].ToString(), out iPartId);
                        sProcessExists = dr["PROCESS_EXISTS"].ToString();
                        sPartName = dr["PART_NO"].ToString();
                        sPartDesc = dr["PART_DESC"].ToString();
                        sUom = dr["UOM_CODE"].ToString();
                        if (iPartId < 1)
                        return;

                    }

                    
                }
                // Any other sControl value leaves iPartId at 0, so nothing happens.
                if (iPartId > 0)
                {
                    if (sProcessExists == "No")
                    {
                        DialogResult bb = MessageBox.Show("Failed to view the Process Structure." +
                                         "For the selected part there is no Process Structure exists," +
                                         "Do you want to create Process Structure for the selected Part?",
                                         this.oTools.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);

                        if (((DialogResult)bb).Equals(System.Windows.Forms.DialogResult.OK))
                        {
                            this.oTools.oIShowObj.CreateProcessStructureFromPartSearch(iPartId,sProcessExists, sPartName, sPartDesc, sUom);
                        }
                        else
                        {
                            return;
                        }
                    }
                        else
                        {
                        this.oTools.oIShowObj.ViewProcessStructureDetails(iPartId);
                        }
                }

               
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Reloads RITEComboPersonalFolder with the names of the current login's FOLDER_TYPE 2
        /// folders, followed by one empty entry. The combo is cleared before the query, so a failed
        /// query leaves it empty after the warning.
        /// </summary>
        private void FillPersonalFolders()
        {

            int iResult = -1;
            string sErr = string.Empty;
            string[] sSql = new string[1];
            RITEComboPersonalFolder.Items.Clear();
            try
            {
                // The login name goes through oTools.CompileSQL before it is placed inside the
                // quoted literal.
                sSql[0] = @"*,SELECT FOLDER_ID,FOLDER_NAME,RULE_DESC FROM EXPLORER_FOLDER EF  WHERE  
                          LOGIN_NAME= '" + this.oTools.CompileSQL(oTools.LoginName) + "' AND FOLDER_TYPE = 2 ";
                iResult = this.oTools.GetData(this.oTools.Native, sSql, ref this.oDsPersonalFolder, ref sErr);
                if (!(iResult == 1))
                {
                    MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                for (int iCnt = 0; iCnt < oDsPersonalFolder.Tables[0].Rows.Count; iCnt++)
                {
                    this.RITEComboPersonalFolder.Items.Add(oDsPersonalFolder.Tables[0].Rows[iCnt]["FOLDER_NAME"]);
                }
                RITEComboPersonalFolder.Items.Add("");
            }
            catch (Exception ex)
            { try { this.oTools.ErrorLog(ex.Message, " ", "FillPersonalFolders()", this.Name, "Part"); }
            catch { }
            }
        }

        /// <summary>
        /// Appends a WHERE clause to sWhere, built from the rule text and the OBJECT_ID values
        /// saved for folder iPersonalFolderId. Returns 1 even when the id query fails, since that
        /// only leaves the id list empty. It returns -1 only after an exception, such as one from a
        /// null sRuleDesc, with rsErr set.
        /// </summary>
        private int GetPersonalFolderRules(string sRuleDesc,int iPersonalFolderId, ref string sWhere,ref string rsErr)
        {
            int iRetVal = -1;
            string sPartIds = string.Empty;
            string sRuleIds = string.Empty;
            string sWhereCon = string.Empty;
            string[] sSql = new string[1];
            DataSet oDs = new DataSet();
            try
            {
                sSql[0] = "*,SELECT OBJECT_ID,FOLDER_TYPE from  EXPLORER_PF_SEND_TO where FOLDER_ID=" + iPersonalFolderId;
                // Here any positive result counts as success, not only 1.
                if (oTools.GetData(this.oTools.Native, sSql, ref oDs, ref rsErr) > 0)
                {
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        for (int iCnt = 0; iCnt < oDs.Tables[0].Rows.Count; iCnt++)
                        {
                            sPartIds = sPartIds + oDs.Tables[0].Rows[iCnt]["OBJECT_ID"].ToString() + ",";
                        }
                        if (sPartIds.Length > 0)
                        {
                            sPartIds = sPartIds.Substring(0, sPartIds.Length - 1);
                        }
                    }
                }
                //To create String
                if (sPartIds.Length > 0 && sRuleDesc.Length > 0)
                {
                    sRuleIds = " OR  PART_MASTER.PART_ID IN (" + sPartIds + ")";
                    sWhereCon = " ( " + sRuleDesc + sRuleIds + ")";
            
                }
                if (sPartIds.Length > 0 && sRuleDesc.Length == 0)
                {
                    sWhereCon = " ( PART_MASTER.PART_ID IN (" + sPartIds + "))";
                }
                if (sPartIds.Length == 0 && sRuleDesc.Length > 0)
                {
                    sWhereCon = " ( " + sRuleDesc + ")";
                }
                if (sPartIds.Length == 0 && sRuleDesc.Length == 0)
                {
                    // With neither ids nor a rule, the filter tests for the single id -999 instead
                    // of dropping the WHERE.
                    sWhereCon = " (PART_MASTER.PART_ID =-999)";
                }
                // The four cases above cover every combination, so sWhereCon is never empty here
                // and WHERE is always appended; sWhere should therefore arrive without a WHERE of
                // its own. Example: ids 7 and 9 with rule X give " WHERE  ( X OR
                // PART_MASTER.PART_ID IN (7,9))".
                if (sWhereCon != string.Empty)
                {
                    sWhere = sWhere + " WHERE " + sWhereCon;
                }    
                iRetVal = 1;
            }
            catch (Exception ex)
            {
                try { this.oTools.ErrorLog(ex.ToString(),ex.Message, "GetPersonalFolderRules",this.Name, "Part"); }
                catch { }
                rsErr = ex.Message;
            }
            return iRetVal;
        }
        private void txtPartNoAutofill_KeyUp(object sender, KeyEventArgs e)
        {
           
        }

        /// <summary>
        /// Lists FOLDER_TYPE 2 folders and lets the user pick one. An empty list shows a message
        /// and returns; a failed list call is thrown and only logged. After the dialog, a non-empty
        /// sParentFolderName puts a label into gridView1's active editor and stores the chosen
        /// folder name and id in sDocPersonalFolder and iPersonalFolderId.
        /// </summary>
        private void RITEBtnEditPersonalFolder_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DataSet odsFillGridFolders = new DataSet();
            int iRetVal = -1;
            string sErrMsg = string.Empty; ;
            try
            {
                 Utilities.frmPersonalFolderList oPersonalFolder = new Utilities.frmPersonalFolderList(ref oTools);
                 oPersonalFolder.getFolderType = 2;
                 iRetVal = oPersonalFolder.GetPFolderList(ref odsFillGridFolders, ref sErrMsg);

                if (iRetVal == 1)
                {
                    if (odsFillGridFolders == null || odsFillGridFolders.Tables.Count < 1 || odsFillGridFolders.Tables[0].Rows.Count < 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4022"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    oPersonalFolder.bPersonalFolderButton = true;
                    oPersonalFolder.ShowDialog();
                }
                else
                {
                    throw new Exception(sErrMsg);
                }
                if (oPersonalFolder.sParentFolderName.Length > 0)
                {
                    // The editor shows sParentFolderName, while sDocPersonalFolder takes
                    // sFolderName; these are separate properties of the dialog.
                    gridView1.ActiveEditor.Text = "Personal Folders---- >" + oPersonalFolder.sParentFolderName;
                    sDocPersonalFolder = oPersonalFolder.sFolderName;
                    iPersonalFolderId = oPersonalFolder.iFolderID;
                }
                
            }
            catch (Exception ex)
            { try { this.oTools.ErrorLog(ex.ToString(), ex.Message, "RITEBtnEditPersonalFolder_ButtonClick", this.Name, "Document"); }
            catch { }
            }
        }

    }
}
