/*
 * Handles the part search form's commands on the selected search result, its property-grid lookups
 * and its part-number auto-completion. Fast track, View BOM and Create From all read one selected
 * row, from the tree list xtlSR or the grid grdSR depending on sControl, then check status,
 * security or BOM data before handing off to oTools or another form. The tree list's MouseDown and
 * KeyDown handlers save the last mouse press in oMEA and a Shift-only flag in bShift, which
 * MouseDoubleClick later reads to choose between opening the part and showing user details. The
 * custom-property grid swaps the CHAR_VALUE editor for each focused row, and the LOV button merges
 * the chosen values into oDsCustomLov and copies them into oDsCustomProperties. Auto-completion
 * keeps the part numbers it fetched in oDSPartNos between key presses.
 */
namespace PartMaster
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraTreeList;

    using Shared;
    using WSecurity;
    using WBizLogics;

    using System.Reflection;

    using CustomProperties;

    #endregion

    public partial class frmPartSearch : Form
    {
        #region User Defined Functions

        //Starts a fast track revision for the selected released part

        private void tsmFasttrack_Click(object sender, EventArgs e)
        {
            // Built from the shared oTools and used only for the extended-object check that runs
            // before the fast track revision.
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            try
            {
                string sMessage = string.Empty;
                int iProcessing = -1;
                int iPartId = 0;
                int iPartStatus = -1;
                // sControl picks which results view holds the selection; any value other than
                // TREELIST or GRID makes the command do nothing, with no message.
                if (sControl == "TREELIST")
                {
                    //If no, nodes or no active node
                    if (xtlSR.Selection.Count != 1) return;
                    // Only a single selected node is accepted. TryParse leaves iPartId at 0 for an
                    // empty or non-numeric value, which the next check rejects silently.
                    int.TryParse(xtlSR.Selection[0]["PART_ID"].ToString(), out iPartId);
                    if (iPartId < 1) return;
                    int.TryParse(xtlSR.Selection[0]["PART_STATUS"].ToString(), out iPartStatus);
                    // Only parts whose status equals Part_Status.Released can be fast tracked; any
                    // other status shows an information message and stops.
                    if (iPartStatus != Convert.ToInt32(Shared.Enumerators.Part_Status.Released))
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4545"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // A result of -1 with a non-empty message aborts through the catch below,
                    // which shows and logs the message. A -1 with an empty message, or any other
                    // result, still goes on to the fast track call.
                    iProcessing = oDocTools.CheckExtendedObjects(2, "Fast Track Revise", iPartId, ref sMessage);
                    if (iProcessing == -1)
                    {
                        if (sMessage.Length > 0)
                        {//Stop Processing
                            throw new Exception(sMessage);
                        }
                    }
                    // The validated part id is passed to oTools.FastTrakPartCR_Event, which
                    // carries out the revision.
                    oTools.FastTrakPartCR_Event(iPartId, 0);
                }
                else if (sControl == "GRID")
                {
                    // The grid branch repeats the tree-list checks against the single selected row
                    // of the grid's focused view.
                    GridView oView = (GridView)grdSR.FocusedView;
                    if (oView.SelectedRowsCount != 1) return;
                    DataRow oRowSelected = oView.GetDataRow(oView.GetSelectedRows()[0]);
                    // A selected handle that has no data row behind it ends the command silently.
                    if (oRowSelected == null) return;
                    int.TryParse(oRowSelected["PART_ID"].ToString(), out iPartId);
                    if (iPartId < 1) return;
                    int.TryParse(oRowSelected["PART_STATUS"].ToString(), out iPartStatus);
                    if (iPartStatus != Convert.ToInt32(Shared.Enumerators.Part_Status.Released))
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4545"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    iProcessing = oDocTools.CheckExtendedObjects(2, "Fast Track Revise", iPartId, ref sMessage);
                    if (iProcessing == -1)
                    {
                        if (sMessage.Length > 0)
                        {//Stop Processing
                            throw new Exception(sMessage);
                        }
                    }
                    oTools.FastTrakPartCR_Event(iPartId, 0);
                }
            }
            catch (Exception err)
            {
                // Any failure is shown as a warning and then logged. A failure in the logger
                // itself is swallowed, so the click handler never throws.
                System.Windows.Forms.MessageBox.Show(err.Message,
                  oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK,
                  System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "Part");
                }
                catch { }
            }
            finally
            {

            }
        }

        #region Attachment

        //Dispaly the Document Search window, if the button is clicked
        private void ribLinkDocNo_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                DataRow oSelectedRow;
                DataSet oSelectedDS = new DataSet();
                // Only the editor's first button opens the document search.
                if (e.Button.Index == 0)
                {
                    // The button's Tag holds the grid row handle as text. A Tag that is not
                    // numeric makes Int32.Parse throw, and the catch below reports the error.
                    oSelectedRow = ((GridView)grdWrenchProperty.MainView).GetDataRow(Int32.Parse(e.Button.Tag.ToString()));
                    if (oSelectedRow == null) return;
                    // The repository editor can sit on several property rows, so the lookup writes
                    // only when the row's FIELD is LINK_DOC_NO.
                    if (!oSelectedRow["FIELD"].ToString().Equals("LINK_DOC_NO"))
                    { return; }
                    // ShowDocSearch fills oSelectedDS by reference. When several documents come
                    // back, only the first row's DOC_NO is used.
                    oTools.ShowDocSearch(ref oSelectedDS);

                    //If a record is returned
                    if (oSelectedDS != null && oSelectedDS.Tables.Count > 0 && oSelectedDS.Tables[0].Rows.Count > 0)
                    {
                        // Both the data row and the editor that is currently open get the trimmed
                        // number, and the view is refreshed so the grid redraws it.
                        oSelectedRow["VALUE"] = oSelectedDS.Tables[0].Rows[0]["DOC_NO"].ToString().Trim();
                        grdWrenchProperty.MainView.ActiveEditor.Text = oSelectedDS.Tables[0].Rows[0]["DOC_NO"].ToString().Trim();
                        grdWrenchProperty.MainView.RefreshData();
                    }
                }
            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show(err.Message,
                  oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK,
                  System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "Part");
                }
                catch { }
            }
        }

        /// <summary>
        /// Follows the same flow as ribLinkDocNo_ButtonClick, but only for the property row whose
        /// FIELD is REF_DOC_NO.
        /// </summary>
        private void rbiRefDocNo_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                DataRow oSelectedRow;
                DataSet oSelectedDS = new DataSet();
                if (e.Button.Index == 0)
                {
                    oSelectedRow = ((GridView)grdWrenchProperty.MainView).GetDataRow(Int32.Parse(e.Button.Tag.ToString()));
                    if (oSelectedRow == null) return;
                    if (!oSelectedRow["FIELD"].ToString().Equals("REF_DOC_NO"))
                    { return; }
                    oTools.ShowDocSearch(ref oSelectedDS);

                    //If a record is returned
                    if (oSelectedDS != null && oSelectedDS.Tables.Count > 0 && oSelectedDS.Tables[0].Rows.Count > 0)
                    {
                        oSelectedRow["VALUE"] = oSelectedDS.Tables[0].Rows[0]["DOC_NO"].ToString().Trim();
                        grdWrenchProperty.MainView.ActiveEditor.Text = oSelectedDS.Tables[0].Rows[0]["DOC_NO"].ToString().Trim();
                        grdWrenchProperty.MainView.RefreshData();
                    }
                }
            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show(err.Message,
                  oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK,
                  System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "Part");
                }
                catch { }
            }
        }

        //Call the SearchPart function to execute the query
        private void rbiRefDocNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Pressing Enter in this editor runs the search with the criteria currently entered.
            if (e.KeyCode == Keys.Return)
            {
                SearchParts();
            }
        }

        private void ribLinkDocNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SearchParts();
            }
        }
        #endregion

        //To store Clicked Mouse Event
        private void xtlSR_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // The press is saved so that MouseDoubleClick can hit-test the same point when
                // Shift is held.
                oMEA = e;
            }
            catch { }
        }

        //To check if the shift key is pressed
        private void xtlSR_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The flag is set only when Shift is pressed without Alt or Control, and any other
                // key press in the tree list clears it. It changes only here and after the
                // user-details dialog.
                if (e.Alt == false && e.Control == false && e.Shift == true)
                {
                    bShift = true;
                }
                else { bShift = false; }
            }
            catch { }
        }

        //To View the part
        private void xtlSR_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Without Shift, a double-click opens the selected part or returns it as the
            // selection. With Shift, it opens the details of the user in the clicked user column.
            if (bShift == false)
            {
                bool bViewed = false;
                string sPartNo = "";
                int iPartId = 0;
                string sMessage = string.Empty;
                int iPlantID = 0;
                try
                {
                    // An empty tree returns quietly, while a tree with nodes but no selection
                    // shows a message.
                    if (xtlSR.Nodes.Count == 0)
                    {
                        return;
                    }

                    if (xtlSR.Selection.Count == 0)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2613"), 713017, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // The selected node is scrolled into view before its values are read.
                    if (xtlSR.Selection[0] != null) xtlSR.MakeNodeVisible(xtlSR.Selection[0]);
                    // A non-numeric PART_ID makes Convert.ToInt32 throw, and the empty catch below
                    // turns that into a double-click that does nothing.
                    iPartId = Convert.ToInt32(xtlSR.Selection[0]["PART_ID"].ToString());
                    int.TryParse(xtlSR.Selection[0]["PLANT_ID"].ToString(), out iPlantID);
                    sPartNo = xtlSR.Selection[0]["PART_NO"].ToString();
                    if (iPartId > 0)
                    {
                        // When the form was opened only to search and select (flag equal to 1),
                        // the double-click hands the selection to SelectParts instead of opening
                        // the details window.
                        if (iCalledForSerachAndSelectDataOnly == 1)
                        {
                            SelectParts();
                            return;
                        }
                        bViewed = true;
                        // The details window becomes a non-modal MDI child of this form's parent,
                        // so several parts can be open at once. It is given the plant id read from
                        // the row.
                        frmPartDetails sChld = new frmPartDetails(iPartId, ref oTools);
                        sChld.Text = "Part-" + sPartNo;
                        sChld.MdiParent = this.MdiParent;
                        sChld.PlantID = iPlantID;
                        sChld.Show();
                    }
                }
                catch { }
            }
            else
            {
                try
                {
                    // oMEA comes from the last MouseDown. If no press has been saved, the Shift
                    // double-click does nothing.
                    if (oMEA == null) return;
                    TreeListHitInfo oHitInfo;
                    Point oPnt = new Point(oMEA.X, oMEA.Y);
                    oHitInfo = xtlSR.CalcHitInfo(oPnt);
                    if (oHitInfo == null) return;
                    // The handler goes on only if the saved point is on a cell and exactly one
                    // node is selected.
                    if (oHitInfo.HitInfoType != DevExpress.XtraTreeList.HitInfoType.Cell) return;
                    if (xtlSR.Selection.Count != 1) return;

                    // Checks that the saved press itself was a left-button double-click, not just
                    // the event that raised this handler.
                    if (oMEA.Clicks == 2 && oMEA.Button == MouseButtons.Left)
                    {
                        if (bShift == true)
                        {
                            // Only the user columns (created, released, approved, last edited,
                            // rejected, revised and obsoleted by) open user details. The cell text
                            // is used as the login.
                            if (oHitInfo.Column.FieldName == "CREATED_BY" || oHitInfo.Column.FieldName == "RELEASED_BY" || oHitInfo.Column.FieldName == "APPROVED_BY" || oHitInfo.Column.FieldName == "LAST_EDITED_BY" ||
                                oHitInfo.Column.FieldName == "REJECTED_BY" || oHitInfo.Column.FieldName == "REVISED_BY" || oHitInfo.Column.FieldName == "OBSOLETED_BY")
                            {
                                string sLogin = string.Empty;
                                sLogin = xtlSR.Selection[0][oHitInfo.Column.FieldName].ToString();
                                // An empty login cell shows no dialog and leaves bShift set.
                                if (sLogin == "") return;
                                Utilities.frmBasicDetails oBasicDetails = new Utilities.frmBasicDetails(ref oTools, sLogin);
                                oBasicDetails.ShowDialog();
                                // The flag is cleared after the dialog closes, so the next
                                // double-click opens the part unless Shift is pressed again.
                                bShift = false;
                            }
                        }
                    }
                }
                catch { }
            }
        }

        //Used to expand the treelist
        private void xtlSR_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            try
            {
                // When the last root node gains focus, it is scrolled fully into view and focused
                // again. A missing e.Node ends in the empty catch.
                if (xtlSR.Nodes.Count > 0)
                {
                    if (xtlSR.Nodes.LastNode.Id == e.Node.Id)
                    {
                        xtlSR.MakeNodeVisible(xtlSR.Nodes.LastNode);
                        xtlSR.FocusedNode = xtlSR.Nodes.LastNode;
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        private void cboSearches_Click(object sender, EventArgs e)
        {

        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Pressing Enter in the vendor remarks editor runs the search.
        /// </summary>
        private void riTxtEditVendorRemarks_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SearchParts();
            }
        }

        private void tsmViewBOM_Click(object sender, EventArgs e)
        {
            try
            {
                // iPartId stays 0 unless one of the two branches finds a valid single selection,
                // and the lookup below needs a positive id.
                int iPartId = 0;
                if (sControl == "TREELIST")
                {
                    if (xtlSR.Selection.Count != 1) return;
                    int.TryParse(xtlSR.Selection[0]["PART_ID"].ToString(), out iPartId);
                    if (iPartId < 1) return;
                }
                else if (sControl == "GRID")
                {
                    GridView oView = (GridView)grdSR.FocusedView;
                    if (oView.SelectedRowsCount != 1) return;
                    DataRow oRowSelected = oView.GetDataRow(oView.GetSelectedRows()[0]);
                    if (oRowSelected == null) return;
                    int.TryParse(oRowSelected["PART_ID"].ToString(), out iPartId);
                    if (iPartId < 1) return;
                }

                if (iPartId > 0)
                {
                    DataSet oDs = null;
                    string[] sHdrSql = new string[1];
                    int iProcessing = -1;
                    string sMessage = string.Empty;
                    // Looks up the BOM header whose parent is the selected part. Only the first
                    // returned row is used, so a part with several headers opens the first one.
                    sHdrSql[0] = "*,SELECT * FROM BOM_HDR WHERE PARENT_PART_ID=" + iPartId;
                    iProcessing = oTools.GetData(oTools.Native, sHdrSql, ref oDs, ref sMessage);
                    // Any GetData result other than 1 ends the command without a message.
                    if (iProcessing == 1)
                    {
                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            int iBomId = 0; int iBomCatKey = 0; int iBomCatId = 0; string sGenoName = string.Empty;
                            // A BOM_ID that is empty or not numeric parses to 0, and then no
                            // details window opens.
                            int.TryParse(oDs.Tables[0].Rows[0]["BOM_ID"].ToString(), out iBomId);
                            int.TryParse(oDs.Tables[0].Rows[0]["BOM_CATEGORY_ID"].ToString(), out iBomCatId);
                            if (iBomId > 0)
                            {
                                CBom oBomCat = new CBom();
                                // The category id is cast to CEnum.BOMCategory and resolved to a
                                // key through iBomCatKey. The details window opens only when this
                                // returns SUCCESS; any other result is silent.
                                if (oBomCat.GetBOMCategoryGenoKey(ref iBomCatKey, (CEnum.BOMCategory)iBomCatId, ref sMessage) == CEnum.ReturnCodes.SUCCESS)
                                {
                                    oTools.ShowBOMDetails(iBomCatId, iBomCatKey, iBomId, -1);
                                }
                            }
                        }
                        else 
                        {
                            // Shown when the query succeeds but returns no header rows, which
                            // means the part has no BOM.
                            MessageBox.Show("Failed to view BOM, selected part is not a BOM. Please select another part and try again.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void tsmCreateFrom_Click(object sender, EventArgs e)
        {
            try
            {
                string sMessage = string.Empty;
                // Despite its name, iPartNo holds the PART_ID of the selected row.
                int iPartNo = 0;
                CEnum.ReturnCodes eReturnCode = CEnum.ReturnCodes.FAILURE;
                if (sControl == "TREELIST")
                {
                    //If no, nodes or no active node
                    if (xtlSR.Selection.Count != 1) return;
                    int.TryParse(xtlSR.Selection[0]["PART_ID"].ToString(), out iPartNo);
                    if (iPartNo < 1) return;
                }
                else if (sControl == "GRID")
                {
                    GridView oView = (GridView)grdSR.FocusedView;
                    if (oView.SelectedRowsCount != 1) return;
                    DataRow oRowSelected = oView.GetDataRow(oView.GetSelectedRows()[0]);
                    if (oRowSelected == null) return;
                    int.TryParse(oRowSelected["PART_ID"].ToString(), out iPartNo);
                    if (iPartNo < 1) return;
                }
                string sSQL = string.Empty;
                string sGenoOld = string.Empty;
                // Reads the part's GENO_KEY, which is needed both for the security check and for
                // PastePart.
                sSQL = "Select GENO_KEY FROM PART_MASTER WHERE PART_ID ="+ iPartNo;
                eReturnCode = CAccessGateway.GetFieldValue(sSQL, ref sGenoOld, ref sMessage);
                if (eReturnCode == CEnum.ReturnCodes.SUCCESS)
                {
                    CSecurity oSecurity = new CSecurity(ref oTools);
                    // The user must have CANCREATEOTHERVERSION on this genealogy. When the key is
                    // empty, the check is skipped here, and PastePart then does nothing for an
                    // empty key.
                    if (sGenoOld != string.Empty && !oSecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.Part, Convert.ToInt32(sGenoOld), oTools.LoginName, CSecurity.SecurityAccess.CANCREATEOTHERVERSION, ref sMessage))
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4681"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // PastePart also checks CANVIEW before it opens the editor, so both rights are
                    // needed to create from a part.
                    PastePart(iPartNo, sGenoOld, 3);
                }
            }
            catch (Exception)
            {
                throw;
            }

        }
        /// <summary>
        /// Returns 1 after the modal editor closes, 0 when view access is denied, -1 on an
        /// exception, and its starting value -1 when the key is empty and nothing opens.
        /// </summary>
        private int PastePart(int iPartId, string sGenoKey, int iFrm)
        {
            int iProcessing = -1;
            try
            {
                string sMsg = string.Empty;
                if (sGenoKey != string.Empty)
                {
                    // Check security for the selected object            
                    CSecurity oSecurity;
                    oSecurity = new CSecurity(ref oTools);
                    // A key that is not numeric makes Convert.ToInt32 throw, which the catch turns
                    // into a -1 result.
                    if (!oSecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.Part, Convert.ToInt32(sGenoKey), oTools.LoginName, CSecurity.SecurityAccess.CANVIEW, ref sMsg))
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4665"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return 0;
                    }
                    // Opens the part editor modally on the source part and its genealogy key, with
                    // the operation set to create_from before it is shown.
                    PartMaster.frmPartMaster oPM = new PartMaster.frmPartMaster(ref oTools, iPartId, Convert.ToInt32(sGenoKey), iFrm);
                    oPM.iPartOperations = Convert.ToInt32(PartTools.Part_Operations.create_from);
                    oPM.ShowDialog();
                    iProcessing = 1;
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one shows the full exception text rather than
                // just the message, then logs it under the Framework category.
                MessageBox.Show(ex.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Framework");
                }
                catch { }
                return -1;

            }
            return iProcessing;
        }

        #region Custom Property Methods
        /// <summary>
        /// To populate the editors based on the data type
        /// </summary>

        //Select the editor
        private void SelectEditor()
        {
            int iDataType = 0;
            int iFieldSize = 0;
            try
            {
                // Picks the CHAR_VALUE editor for the focused custom-property row from its
                // DATA_TYPE, FIELD_SIZE and LOV_TYPE.
                DevExpress.XtraGrid.Views.Grid.GridView objView = grdCustProperty.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if ((objView.RowCount == 0) || (objView.SelectedRowsCount == 0))
                {
                    return;
                }
                DataRow dRow;
                dRow = objView.GetDataRow(objView.FocusedRowHandle);
                // If either value is not numeric, the exception is swallowed before the reset
                // below, so the previous row's editor stays in place.
                iDataType = Convert.ToInt32(dRow["DATA_TYPE"].ToString());
                iFieldSize = Convert.ToInt32(dRow["FIELD_SIZE"].ToString());
                //To reset the editor
                CPgridView.Columns["CHAR_VALUE"].ColumnEdit = null;

                //If the data type is lov  
                if (Convert.ToInt32(dRow["LOV_TYPE"].ToString()) == 1 && iDataType != 3)
                {
                    CPgridView.Columns["CHAR_VALUE"].ColumnEdit = ribtnLov;//add butbon
                }
                else if (iDataType == 1)//String
                {
                    // Text is limited to FIELD_SIZE characters.
                    riTextEditGC.MaxLength = iFieldSize;
                    CPgridView.Columns["CHAR_VALUE"].ColumnEdit = riTextEditGC;
                }
                else if (iDataType == 0)//Number
                {
                    // The limits are based on the digit count. With FIELD_SIZE 3, the maximum is
                    // 10^3-1 = 999 and the minimum is -(10^2-1) = -99, because the minus sign
                    // takes one digit position.
                    riNumberEditGC.MaxValue = Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(iFieldSize)) - 1);
                    riNumberEditGC.MinValue = 0 - Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(iFieldSize - 1)) - 1);
                    CPgridView.Columns["CHAR_VALUE"].ColumnEdit = riNumberEditGC;
                    // Only whole numbers are accepted.
                    riNumberEditGC.IsFloatValue = false;
                }
                else if (iDataType == 3)//DateTime
                {
                    CPgridView.Columns["CHAR_VALUE"].ColumnEdit = riDateEditGC;
                }
            }
            catch { }
            finally
            {
                //Nothing to do
            }
        }

        //This is a very nice way to determine the row which was focussed, this event will be triggered on arrow up key, arrow down key, mouse click
        private void CPgridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // This runs on every focus change, so the editor always matches the property that is
            // about to be edited.
            SelectEditor();
        }

        //To Popup the LOV lov
        private void ribtnLov_Click(object sender, EventArgs e)
        {
            string sMessage = string.Empty;
            string sData = string.Empty;
            try
            {
                DataTable dt = new DataTable();
                int iDataType = 0;
                int iLovFlag_Option = 0;
                int iClassKey = 0;
                int iCharId = 0;
                DevExpress.XtraGrid.Views.Grid.GridView objView = grdCustProperty.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if ((objView.RowCount == 0) || (objView.SelectedRowsCount == 0)) return;
                DataRow dRow = objView.GetDataRow(objView.FocusedRowHandle);
                Int32.TryParse(dRow["DATA_TYPE"].ToString(), out iDataType);
                // TryParse leaves 0 for any field that is empty or not numeric, so a bad CHAR_ID
                // filters to characteristic 0.
                Int32.TryParse(dRow["LOV_TYPE"].ToString(), out iLovFlag_Option);
                Int32.TryParse(dRow["CLASS_ID"].ToString(), out iClassKey);
                Int32.TryParse(dRow["CHAR_ID"].ToString(), out iCharId);

                if (oDsCustomLov != null && oDsCustomLov.Tables.Count > 0)
                {
                    // The cached LOV values are narrowed to this characteristic so the dialog
                    // opens with its current picks. The RowFilter stays on the table's DefaultView
                    // afterwards.
                    oDsCustomLov.Tables[0].DefaultView.RowFilter = "CHAR_ID=" + iCharId;
                    dt = oDsCustomLov.Tables[0].DefaultView.ToTable();
                }

                // The dialog is modal, and when it closes its coDs holds the values the user
                // chose.
                frmSearchLOV oSearch = new frmSearchLOV(ref oTools, iClassKey, iCharId, -1, -1, (int)CEnum.ObjectType.PARTMST_PROP,
                    dt, true);
                oSearch.StartPosition = FormStartPosition.CenterScreen;
                oSearch.ShowDialog();
                int iCollectData = -1;
                CustomProperties.Custom oCustom = null;//Since i have written my dedicate class to collect these charecteristics
                DataSet oDs = oSearch.coDs;
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    string separator = "&&";
                    // The first chosen row's LOGIC decides the joiner: "0" joins the values with
                    // "||" and anything else with "&&". For example, A and B with LOGIC 1 build
                    // "A&&B&&".
                    if (oDs.Tables[0].Rows[0]["LOGIC"].ToString().Trim().Equals("0")) separator = "||";
                    foreach (DataRow row in oDs.Tables[0].Rows)
                        sData += row["LOV_VALUE"].ToString() + separator;
                    // Text longer than 98 characters is cut to its first 98 plus "...", and any
                    // separator inside the cut is kept. Shorter text loses only its trailing
                    // two-character separator, so "A&&B&&" becomes "A&&B".
                    if (sData.Length > 98)
                        sData = sData.Substring(0, 98) + "...";
                    else
                        sData = sData.Substring(0, sData.Length - 2);

                    dRow["CHAR_VALUE"] = sData.ToString();
                    grdCustProperty.RefreshDataSource();
                    if (oCustom == null) oCustom = new CustomProperties.Custom(ref oTools);
                    // Merges the chosen rows into oDsCustomLov, passed by reference, for this
                    // characteristic. A -1 result throws into the catch, which only logs it.
                    iCollectData = oCustom.CollectingCustomLovs(ref oDsCustomLov, oDs, iCharId, true, ref sMessage);
                    if (iCollectData == -1)
                    {//Collecting Data
                        throw new Exception(sMessage);
                    }
                }
                else if (oDs != null && oDs.Tables.Count > 0)
                {
                    // A returned table with no rows clears the displayed value, since sData is
                    // still empty, and the empty choice is still merged into the cache.
                    dRow["CHAR_VALUE"] = sData.ToString();
                    grdCustProperty.RefreshDataSource();
                    if (oCustom == null) oCustom = new CustomProperties.Custom(ref oTools);
                    iCollectData = oCustom.CollectingCustomLovs(ref oDsCustomLov, oDs, iCharId, true, ref sMessage);
                    if (iCollectData == -1)
                    {//Collecting Data
                        throw new Exception(sMessage);
                    }
                }
                #region Transfer data in OATB to Save in Obejcts
                // After any dialog result, the cached LOV table is copied into oDsCustomProperties
                // under the name CHAR_LOV, so the values are saved with the object.
                if (oDsCustomProperties != null && oDsCustomProperties.Tables.Count > 0 && oDsCustomLov.Tables.Count > 0)
                {
                    //check the CHAR_LOV is there already in the Object Arribute Table
                    if ((oDsCustomProperties.Tables.Contains("CHAR_LOV")))
                    {
                        // The old CHAR_LOV table is removed first, because adding a second table
                        // with the same name to a DataSet throws.
                        oDsCustomProperties.Tables.Remove(oDsCustomProperties.Tables["CHAR_LOV"]);
                        oDsCustomProperties.AcceptChanges();
                    }
                    // The table is renamed in place inside the cache, and a copy is added, because
                    // a DataTable can belong to only one DataSet.
                    oDsCustomLov.Tables[0].TableName = "CHAR_LOV";
                    oDsCustomProperties.Tables.Add(oDsCustomLov.Tables[0].Copy());
                    oDsCustomProperties.AcceptChanges();
                }
                #endregion
            }
            catch (Exception ex)
            {
                sMessage = ex.Message;
                try
                {
                    // Failures are only logged, and the user sees no message.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " Document ", this.Name, " Document");
                }
                catch { }
            }
        }
        #endregion


        private void richkAssemblyDriven_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Pressing Enter in the assembly-driven editor runs the search.
            if (e.KeyCode == Keys.Return)
            {
                SearchParts();
            }
        }

        /*Code For Auto Filling the Part Number*/
        #region Auto Filling

        /// <summary>
        /// To start Search on key Down Based on the count of Char allowed to search at least once
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPartAutoFill_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // On Enter, the typed part number is written into the VALUE of the first
                // wrench-property row before the part-number editor's Enter handling runs.
                if (e.KeyCode == Keys.Return)
                {
                    KeyEventArgs args = e;
                    ((DataRowView)((DevExpress.XtraGrid.Views.Grid.GridView)grdWrenchProperty.FocusedView).GetRow(0))["VALUE"] = txtPartNoAutofill.Text;
                    int[] numbers = ((DevExpress.XtraGrid.Views.Grid.GridView)grdWrenchProperty.FocusedView).GetSelectedRows();
                    // When the first selected row is row 0, its column 2 is also set and accepted.
                    // If no row is selected, the indexer throws, the empty catch swallows it, and
                    // the Enter handling below is skipped.
                    if (((DevExpress.XtraGrid.Views.Grid.GridView)grdWrenchProperty.FocusedView).GetSelectedRows()[0] == 0)
                    {
                        DataRow oRow = ((DevExpress.XtraGrid.Views.Grid.GridView)grdWrenchProperty.FocusedView).GetDataRow(((DevExpress.XtraGrid.Views.Grid.GridView)grdWrenchProperty.FocusedView).GetSelectedRows()[0]);
                        oRow[2] = txtPartNoAutofill.Text.ToString();
                        // AcceptChanges marks the row unchanged, so this edit is not seen as a
                        // pending change.
                        oRow.AcceptChanges();
                        string partNo = oRow[2].ToString();
                    }

                    // The original key arguments are forwarded with a null sender, so
                    // riTxtEditPartNo_KeyDown sees the same Enter key.
                    riTxtEditPartNo_KeyDown(null, args);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To Restrict the auto fill extension for the exsiting cells text
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        private DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo GetGridViewInfo(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            // Reads the grid's non-public fViewInfo field through reflection. If no field of that
            // name exists, GetField returns null and the next line throws.
            System.Reflection.FieldInfo field = typeof(DevExpress.XtraGrid.Views.Grid.GridView).GetField("fViewInfo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return field.GetValue(view) as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo;
        }

        
       
        
        #endregion
        #endregion

        private void txtPartAutoFill_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // The trimmed length is compared with iParialSearchWidth, which marks the point
                // where lookups start.
                int iPartSearchStringLength = txtPartNoAutofill.Text.Trim().Length;
                // Delete, Backspace and Enter never trigger completion, so erasing text does not
                // fill it back in.
                if (e.KeyCode != Keys.Delete && e.KeyCode != Keys.Back && e.KeyCode != Keys.Return)
                {
                    // At exactly the threshold, the database is queried and the first match fills
                    // the box, with the added tail selected so further typing replaces it. For
                    // example, with width 3, typing "ABC" and a first match of "ABC100" gives the
                    // text ABC100 with a selection that starts at 3 and has length 3.
                    if (iPartSearchStringLength == iParialSearchWidth)
                    {
                        oDSPartNos = new DataSet();
                        oDSPartNos = GetPartNos(txtPartNoAutofill.Text.Trim().ToString());
                        if (oDSPartNos != null && oDSPartNos.Tables.Count > 0 && oDSPartNos.Tables[0].Rows.Count > 0)
                        {
                            if (oDSPartNos.Tables[0].Rows[0]["PART_ID"].ToString() != string.Empty)
                            {
                                txtPartNoAutofill.Text = oDSPartNos.Tables[0].Rows[0]["PART_NO"].ToString();
                                // The Tag holds the PART_ID of the suggested part number.
                                txtPartNoAutofill.Tag = Convert.ToInt32(oDSPartNos.Tables[0].Rows[0]["PART_ID"].ToString());
                                txtPartNoAutofill.SelectionStart = iPartSearchStringLength;
                                txtPartNoAutofill.SelectionLength = txtPartNoAutofill.Text.Length - iPartSearchStringLength;
                                txtPartNoAutofill.Select();
                            }
                        }
                    }
                    else if (iPartSearchStringLength > iParialSearchWidth)
                    {
                        // Beyond the threshold, the cached rows are reused. They are reloaded only
                        // when the cache has been cleared, and then only for the first
                        // iParialSearchWidth characters.
                        if (oDSPartNos == null)
                        {
                            oDSPartNos = new DataSet();
                            oDSPartNos = GetPartNos(txtPartNoAutofill.Text.Trim().Substring(0, iParialSearchWidth));
                        }
                        if (oDSPartNos != null && oDSPartNos.Tables.Count > 0 && oDSPartNos.Tables[0].Rows.Count > 0)
                        {
                            // The longer prefix is matched in memory against the cached rows, so
                            // no further database query is made while the user keeps typing.
                            DataRow[] oDRCollection = oDSPartNos.Tables[0].Select("PART_NO LIKE '" + txtPartNoAutofill.Text.Trim().ToString() + "%'");
                            if (oDRCollection.Length > 0)
                            {
                                if (oDRCollection[0]["PART_ID"].ToString() != string.Empty)
                                {
                                    txtPartNoAutofill.Text = oDRCollection[0]["PART_NO"].ToString();
                                    txtPartNoAutofill.Tag = Convert.ToInt32(oDRCollection[0]["PART_ID"].ToString());
                                    txtPartNoAutofill.SelectionStart = iPartSearchStringLength;
                                    txtPartNoAutofill.SelectionLength = txtPartNoAutofill.Text.Length - iPartSearchStringLength;
                                    txtPartNoAutofill.Select();
                                }
                            }
                        }
                    }
                    else if (iPartSearchStringLength < iParialSearchWidth)
                    {
                        // Dropping below the threshold clears the cache, so the next time the
                        // threshold is reached the database is queried again.
                        oDSPartNos = null;
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch { }
            }
        }

        private DataSet GetPartNos(string sPartNO)
        {
            // An empty DataSet is always returned on failure, so callers check Tables.Count before
            // reading rows.
            DataSet dsMessages = new DataSet();
            string sSQL = string.Empty;
            string sMessage = string.Empty;
            CEnum.ReturnCodes eReturnCode = CEnum.ReturnCodes.FAILURE;
            try
            {
                int iObsoleteStatus = Convert.ToInt32(Shared.Enumerators.Part_Status.Obsolete);
                // The ASSEMBLY category restricts suggestions to configurable assemblies, and any
                // other category to non-configurable ones. Obsolete parts are excluded in both
                // cases.
                if (eBOMCategory == CEnum.BOMCategory.ASSEMBLY)
                {
                    sSQL = "  PART_MASTER.IS_ASSEMBLY = 1 AND PART_MASTER.IS_CONFIGURABLE =1 AND PART_MASTER.PART_STATUS != " + iObsoleteStatus;
                }
                else
                {
                    sSQL = "  PART_MASTER.IS_ASSEMBLY = 1 AND PART_MASTER.IS_CONFIGURABLE = 0 AND PART_MASTER.PART_STATUS !=" + iObsoleteStatus;
                }
                // The prefix comes from txtPartNoAutofill's trimmed text with single quotes
                // doubled. The rows are sorted by part number, so the first row is the
                // alphabetically first match that auto-completion uses.
                string[] sSQLStrings = { "*,SELECT PART_MASTER.PART_ID,PART_MASTER.PART_NO from PART_MASTER WHERE PART_MASTER.PART_NO LIKE '" + txtPartNoAutofill.Text.Trim().Replace("'", "''") + "%' AND " + sSQL + "ORDER BY PART_MASTER.PART_NO ASC" };
                eReturnCode = CAccessGateway.GetData(sSQLStrings, ref dsMessages, ref sMessage);
                // A -1 return raises the gateway's message, which is logged below, and the DataSet
                // is returned as it stands.
                if ((int)eReturnCode == -1)
                {
                    throw new Exception(sMessage);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch { }
            }
            return dsMessages;
        }

        private void ShowPartDetails(string sPartNo, int iPartID, int PlantID)
        {
            // Unlike the double-click path, this opens the details window modally and centred on
            // screen, outside the MDI parent and hidden from the taskbar.
            frmPartDetails sChld = new frmPartDetails(iPartID, ref oTools);
            sChld.Text = "Part-" + sPartNo;
            sChld.StartPosition = FormStartPosition.CenterScreen;
            sChld.ShowInTaskbar = false;
            sChld.PlantID = PlantID;
            sChld.ShowDialog();
        }

    }
}
