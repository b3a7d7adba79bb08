/*
 * Event handlers and helpers for a part details form. They cover its "where used" tree, its
 * documents grid, workflow routing and its property grid. Tree nodes hold one value layout
 * throughout: 0 label, 1 ID, 2 relation kind, 3 number, 4 description, 5 BOM_ID, 6 usage, 7
 * alternate, 8 child part ID, 9 quantity, 10 UOM, 11 sub item number, 12 sub item type, 13
 * genealogy string, 14 part type code. Child rows come from the "Used_List" table of
 * oDsPartDetails and are loaded only when a node is expanded. Expanding and collapsing BOM
 * branches shows or hides the six quantity-related columns. Document revision actions and routing
 * call into oTools, and the revision actions then refresh the properties with ShowPartProperties.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;

using Shared;
using WSecurity;
using PartMaster;
using Search;
using Document;
using FileManager;

using Utilities;
using DocumentTools = Utilities.DocumentTools;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;

using WMstLogics;
using WBizLogics;

using DevExpress.XtraGrid.Views.Card;

using WMsg;


namespace PartMaster
{
    public partial class frmPartDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens whatever the double-clicked "where used" row refers to, reading the relation kind
        /// from node column 2 and IDs from columns 1, 3 and 5. Every step sits inside a try whose
        /// catch is empty, so any exception, such as a non-numeric ID, ends the handler with no
        /// message.
        /// </summary>
        private void xtlPartUsedList_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int iBOMid = 0;

            string[] tmpQry = new string[1];
            string[] dummyQry = new string[1];
            DataSet tmpDs = new DataSet();

            bool isOpen = false;
            try
            {
                // When sFrom is "CR", nothing is opened. The chosen ID and a type code go into
                // iObjID and iObjtype, and the form is hidden rather than closed, so both fields
                // stay readable on this instance.
                if (sFrom == "CR")      //on double clcik of a row...
                {
                    // A BOM row is reported by its BOM_ID from column 5, not by the part ID in
                    // column 1.
                    if (xtlPartUsedList.Selection[0][1].ToString() != string.Empty && xtlPartUsedList.Selection[0][2].ToString() == Enumerators.Part_Used_In.Part_BOM.ToString())
                    {
                        if (xtlPartUsedList.Selection[0][5].ToString() != string.Empty)
                        {
                            iObjID = Convert.ToInt32(xtlPartUsedList.Selection[0][5].ToString());		//BOM ID
                            if (iObjID < 1)
                                return;
                            // The BOM case sets the type code 8 and the document case below sets
                            // 0. An ID below 1 returns before either is set, so the form stays
                            // visible.
                            iObjtype = 8;
                            this.Hide();
                        }
                    }
                    else if (xtlPartUsedList.Selection[0][1].ToString() != string.Empty && xtlPartUsedList.Selection[0][2].ToString() == Enumerators.Part_Obj_Relation.Doc_Part.ToString())
                    {
                        if (xtlPartUsedList.Selection[0][1].ToString() != string.Empty)
                        {
                            iObjID = Convert.ToInt32(xtlPartUsedList.Selection[0][1].ToString());		//Document ID
                            if (iObjID < 1)
                                return;
                            iObjtype = 0;
                            this.Hide();
                        }
                    }
                }
                else
                {
                    // Outside "CR" mode, a BOM row opens the part in column 1, a document row
                    // opens its document details, and a factory order row opens that order.
                    if (xtlPartUsedList.Selection[0][1].ToString() != string.Empty && xtlPartUsedList.Selection[0][2].ToString() == Enumerators.Part_Used_In.Part_BOM.ToString())
                    {
                        // Parts are opened from BOM rows only when oTools.IntegrateBOM is 1. Any
                        // other value makes the double-click do nothing.
                        if (oTools.IntegrateBOM == 1)
                        {
                            if (xtlPartUsedList.Selection[0].GetValue(1).ToString() != string.Empty)
                                iObjID = Convert.ToInt32(xtlPartUsedList.Selection[0].GetValue(1).ToString());		//Part ID

                            if (iObjID == 0)
                                throw new Exception(oTools.GetMessage("Select a part to show details.", 2100285, true));

                            // A new details form is built for the clicked part, with the title
                            // "Part-" plus the part number from column 3. For example, number
                            // "A-100" gives "Part-A-100".
                            frmPartDetails frmPartDetail = new frmPartDetails(iObjID, ref oTools);
                            frmPartDetail.Text = "Part-" + xtlPartUsedList.Selection[0].GetValue(3).ToString();
                            // A form with no MDI parent opens the child modally. Inside an MDI
                            // container, the child is registered with UIOperations.Load under its
                            // title and then shown as a sibling MDI child.
                            if (this.MdiParent == null)
                            {
                                frmPartDetail.ShowDialog();
                            }
                            else
                            {
                                
                                UIOperations.Load(frmPartDetail.Text, frmPartDetail, ref isOpen);

                                frmPartDetail.MdiParent = this.MdiParent;
                                frmPartDetail.Show();

                            }
                        }
                    }
                    else if (xtlPartUsedList.Selection[0][1].ToString() != string.Empty && xtlPartUsedList.Selection[0][2].ToString() == Enumerators.Part_Obj_Relation.Doc_Part.ToString())
                    {
                        // TryParse leaves iObjID at 0 when column 1 is not numeric, and the check
                        // below then returns without opening anything.
                        int.TryParse(xtlPartUsedList.Selection[0][1].ToString(), out iObjID);		//Document ID

                        if (iObjID < 1)
                            return;

                        oTools.ShowDocDetails(iObjID);
                    }
                    else if (xtlPartUsedList.Selection[0][1].ToString() != string.Empty && xtlPartUsedList.Selection[0][2].ToString() == Enumerators.Part_Used_In.Factory_Orders.ToString())
                    {
                        if (xtlPartUsedList.Selection[0][1].ToString() != string.Empty)
                        {
                            string strFactoryOrderNo = string.Empty;
                            // A factory order can be opened by its ID or by the order number in
                            // column 3. The handler returns only when the ID is below 1 and the
                            // number is also empty, so a row with ID 0 and number "FO7" still
                            // opens by number.
                            iObjID = Convert.ToInt32(xtlPartUsedList.Selection[0][1].ToString());
                            //if the ObjID = 0 then open FactoryOrder based on FactoryNo in grid
                            strFactoryOrderNo=xtlPartUsedList.Selection[0][3].ToString();
                            if (iObjID < 1&&strFactoryOrderNo==string.Empty)
                                return;
                            oTools.Show_FactoryOrder(iObjID, strFactoryOrderNo);
                                 
                            // This form is hidden after a factory order is opened.
                            this.Hide();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Looks up a BOM's category and genealogy key, then opens its details through
        /// oTools.ShowBOMDetails. The LEFT OUTER JOIN keeps the BOM row even when no GENEALOGY row
        /// matches its category for object 8, in which case GENO_KEY comes back null.
        /// </summary>
        private void ShowBomDetails(int iBOMID)
        {
            try
            {
                string[] sTmpQry = new string[1];
                sTmpQry[0] = "*,SELECT BOM_CATEGORY_ID,GENO_KEY " +
                                " FROM BOM_HDR " +
                                " LEFT OUTER JOIN GENEALOGY ON BOM_CATEGORY_ID=OBJECT_CATEGORY AND OBJECT=" + 8 +
                                " WHERE BOM_ID=" + iBOMID;

                string tmpStr = string.Empty;
                int tmpInt = -1;
                DataSet oDS = new DataSet();

                WBizLogics.CEnum.ReturnCodes tmpRet =
                    (WBizLogics.CEnum.ReturnCodes)(-1);
                int iBOMCatId = -1;
                int iGenoKey = -1;

                // The gateway's return code is not checked, and only the presence of a first row
                // decides whether details are shown. If there are no rows, nothing opens.
                tmpRet = WBizLogics.CAccessGateway.GetData(sTmpQry, ref oDS, ref tmpStr);

                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                {
                    // int.TryParse sets its output to 0 on failure, so a null GENO_KEY (ToString
                    // gives "") ends up as 0, not the initial -1, when passed to ShowBOMDetails.
                    int.TryParse(oDS.Tables[0].Rows[0]["BOM_CATEGORY_ID"].ToString(), out iBOMCatId);
                    int.TryParse(oDS.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);

                    oTools.ShowBOMDetails(iBOMCatId, iGenoKey, iBOMID, 0);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows the toolbar's minimize, restore and close buttons only while the form is
        /// maximized, and hides them in every other window state.
        /// </summary>
        private void frmPartDetails_Resize(object sender, EventArgs e)
        {
            try
            {
                if (WindowState == FormWindowState.Maximized)
                {
                    tsbMinimize.Visible = true;
                    tsbRestore.Visible = true;
                    tsbClose.Visible = true;
                }
                else
                {
                    tsbMinimize.Visible = false;
                    tsbRestore.Visible = false;
                    tsbClose.Visible = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills a BOM node's children when it is expanded, and shows or hides the six
        /// quantity-related columns depending on which kind of node was expanded. Children are
        /// appended only on the first expand of a node, and each appended child that has a child
        /// part can be expanded again, which re-enters this handler one level deeper.
        /// </summary>
        private void xtlPartUsedList_AfterExpand(object sender, NodeEventArgs e)
        {

            int iParentId = 0, iChildId = 0;
            TreeListNode tlnTmp;
            object[] objParam = new object[15];

            try
            {
                tlnTmp = e.Node;

                // NextNode is the following sibling, so only the last node in its level is marked
                // this way. This removes its expand button.
                if (tlnTmp.NextNode == null) tlnTmp.HasChildren = false;     //inner constituents are not expandable

                // Only Part_BOM nodes load children. IMMEDIATE_BOM nodes only reveal the columns,
                // and every other node type hides them.
                if (tlnTmp.GetValue(2) != null && tlnTmp.GetValue(2).ToString() == Enumerators.Part_Used_In.Part_BOM.ToString())
                {
                    DataRow[] rows;
                    string strSINo, strSITNo, strSIType;
                    string[] sTmpQry;
                    DataSet oTmpDS;

                    int iSiNotVisibileIndex;
                    TreeListColumn tlCol;

                    strSINo = string.Empty;
                    strSITNo = string.Empty;
                    strSIType = string.Empty;

                    // A VisibleIndex of -1 on tlcQty means the six extra columns are currently
                    // hidden. They are then placed after the right-most visible column.
                    if (tlcQty.VisibleIndex == -1) // to Find InconstituentNo, InconstituentVariant Type for the first child part
                    {
                        iSiNotVisibileIndex = -1;

                        foreach (TreeListColumn tlCol_loopVariable in xtlPartUsedList.Columns)
                        {
                            tlCol = tlCol_loopVariable;
                            if (tlCol.VisibleIndex > -1)
                            {
                                if (tlCol.VisibleIndex > iSiNotVisibileIndex)
                                {
                                    iSiNotVisibileIndex = tlCol.VisibleIndex;
                                }
                            }
                        }
                        // This is one past the highest visible index found above. For example, if
                        // the highest visible index is 4, the columns get Qty 5, UOM 6, SINO 7,
                        // SITYPE 8, genealogy 9 and part type 10.
                        iSiNotVisibileIndex = iSiNotVisibileIndex + 1;
                        tlcQty.VisibleIndex = iSiNotVisibileIndex++;
                        tlcUOM.VisibleIndex = iSiNotVisibileIndex++;
                        tlcSINO.VisibleIndex = iSiNotVisibileIndex++;
                        tlcSITYPE.VisibleIndex = iSiNotVisibileIndex++;
                        tlcPartGenealogy.VisibleIndex = iSiNotVisibileIndex++;
                        tlcPartType.VisibleIndex = iSiNotVisibileIndex++;
                    }
                    // Nodes without a BOM_ID in column 5, such as group headers, get no children.
                    if (!(tlnTmp.GetValue(5).ToString().Equals(string.Empty)))   //BOM_ID
                    {
                        iParentId = Convert.ToInt32(e.Node.GetValue(1).ToString());
                        iChildId = Convert.ToInt32(e.Node.GetValue(8).ToString());

                        // Convert.ToInt32 throws on non-numeric text, which goes to the catch
                        // below and is logged and shown. Zero or negative IDs just end the expand
                        // quietly.
                        if (iParentId < 1 || iChildId < 1) return;

                        // When the expanded node's child is the part shown on this form, quantity
                        // and sub-item values come from the BOM detail line linking that parent
                        // and child. Rows from Used_List are not used for these values in this
                        // case.
                        if (iChildId == iPartId)
                        {
                            oTmpDS = null;
                            sTmpQry = new string[1];
                            string tmpStr = string.Empty;
                            // The CASE turns IS_VARIANT 0 into 'Alternate' and 1 into 'Variant',
                            // and any other value gives NULL. TOP 1 takes a single matching detail
                            // line even if the parent holds the child more than once.
                            sTmpQry[0] = "*,SELECT top 1 CASE BH.IS_VARIANT WHEN 0 THEN 'Alternate' WHEN 1 THEN 'Variant' END AS SUB_ITEM_TYPE,DTL.BASE_QTY,DTL.SUB_ITEM_NO" +
                                        " FROM BOM_DTL DTL " +
                                        " INNER JOIN BOM_HDR BH ON BH.BOM_ID =DTL.BOM_ID" +
                                        " INNER JOIN PART_MASTER PM ON PM.PART_ID=BH.PARENT_PART_ID" +
                                        " WHERE DTL.CHILD_PART_ID =" + iChildId + " AND BH.PARENT_PART_ID=" + iParentId;

                            // Any return code other than 1 is treated as failure, and the message
                            // filled into tmpStr becomes the exception text shown to the user.
                            if (oTools.GetData(oTools.Native, sTmpQry, ref oTmpDS, ref tmpStr) != 1)
                            {
                                throw new Exception(tmpStr);
                            }
                            if (oTmpDS != null && oTmpDS.Tables.Count > 0 && oTmpDS.Tables[0].Rows.Count > 0)
                            {
                                strSINo = oTmpDS.Tables[0].Rows[0]["SUB_ITEM_NO"].ToString();
                                strSIType = oTmpDS.Tables[0].Rows[0]["SUB_ITEM_TYPE"].ToString();
                                strSITNo = oTmpDS.Tables[0].Rows[0]["BASE_QTY"].ToString();
                            }
                        }
                        // Existing child nodes mean this node was already filled by an earlier
                        // expand, so rows are not appended twice.
                        if (tlnTmp.Nodes.Count > 0) return;
                        if (!(oDsPartDetails.Tables.Contains("Used_List"))) return;
                        // Rows whose ID equals the expanded node's child part ID become its
                        // children.
                        rows = oDsPartDetails.Tables["Used_List"].Select("ID = " + iChildId);

                        foreach (DataRow row in rows)
                        {
                            objParam[0] = "";
                            objParam[1] = row["ID"].ToString();
                            objParam[2] = Enumerators.Part_Used_In.Part_BOM.ToString();

                            // Rows with a child part get their usage and alternate added to the
                            // description. For example, "Frame", usage 1 and alternate 2 give
                            // "Frame  (1)  (ALT:2)". Rows without a child part show the bare
                            // description.
                            if (row["CHILD_PART_ID"].ToString() != string.Empty)
                            {
                                objParam[4] = row["DESCRIPTION"].ToString() + "  (" + row["BOM_USAGE_ID"].ToString() + ")  (ALT:" + row["BOM_ALT"].ToString() + ")";
                            }
                            else
                            {
                                objParam[4] = row["DESCRIPTION"].ToString();
                            }

                            objParam[3] = row["NO"].ToString();
                            objParam[5] = row["BOM_ID"].ToString();
                            objParam[6] = row["BOM_USAGE_ID"].ToString();
                            objParam[7] = row["BOM_ALT"].ToString();
                            objParam[8] = row["CHILD_PART_ID"].ToString();
                            objParam[13] = row["GENEALOGY_STRING"].ToString();
                            objParam[14] = row["PART_TYPE_CODE"].ToString();
                            objParam[10] = row["UOM"].ToString();
                            // For the form's own part, column 9 takes BASE_QTY from the query
                            // above and columns 11 and 12 take its sub-item values. If that query
                            // found no row, all three stay empty.
                            if (iChildId == iPartId)
                            {
                                objParam[9] = strSITNo;
                                objParam[11] = strSINo;
                                objParam[12] = strSIType;
                            }
                            else
                            {
                                objParam[9] = row["QTY"].ToString();
                                objParam[11] = row["SUB_ITEM_NO"].ToString();
                                objParam[12] = row["SUB_ITEM_TYPE"].ToString();
                            }

                            xtlPartUsedList.AppendNode(objParam, tlnTmp);
                            // Only rows that name a child part get an expand button, so expanding
                            // that new node loads the next level through this same handler.
                            if (row["CHILD_PART_ID"].ToString() != string.Empty)
                            {
                                tlnTmp.LastNode.HasChildren = true;
                            }
                        } 
                    }

                }
                else if (tlnTmp.GetValue(2) != null && tlnTmp.GetValue(2).ToString() == IMMEDIATE_BOM)
                {
                    // Expanding the immediate-BOM header only places the six columns after the
                    // last visible one, using the same rule as the Part_BOM branch. Its children
                    // are already built by ShowImmediateBOM.
                    if (tlcQty.VisibleIndex == -1) // to Find InconstituentNo, InconstituentVariant Type for the first child part
                    {

                        int iSinotVisibileIndex;
                        TreeListColumn col;


                        iSinotVisibileIndex = -1;

                        foreach (TreeListColumn col_loopVariable in xtlPartUsedList.Columns)
                        {
                            col = col_loopVariable;
                            if (col.VisibleIndex > -1)
                            {
                                if (col.VisibleIndex > iSinotVisibileIndex)
                                {
                                    iSinotVisibileIndex = col.VisibleIndex;
                                }
                            }
                        }
                        iSinotVisibileIndex = iSinotVisibileIndex + 1;
                        tlcQty.VisibleIndex = iSinotVisibileIndex++;
                        tlcUOM.VisibleIndex = iSinotVisibileIndex++;
                        tlcSINO.VisibleIndex = iSinotVisibileIndex++;
                        tlcSITYPE.VisibleIndex = iSinotVisibileIndex++;
                        tlcPartGenealogy.VisibleIndex = iSinotVisibileIndex++;
                        tlcPartType.VisibleIndex = iSinotVisibileIndex++;
                
                    }
                }
                else
                {
                    // Expanding any node that is not a BOM branch hides all six quantity-related
                    // columns again.
                    tlcQty.VisibleIndex = -1;
                    tlcUOM.VisibleIndex = -1;
                    tlcSINO.VisibleIndex = -1;
                    tlcSITYPE.VisibleIndex = -1;
                    tlcPartGenealogy.VisibleIndex = -1;
                    tlcPartType.VisibleIndex = -1;
                }
            }
            catch (Exception excp)
            {
                // Logging gets its own try so that a logging failure cannot stop the user from
                // seeing the original error.
                try
                {
                    oTools.ErrorLog(excp.ToString(), excp.Message, "", this.Name, "PartMaster");
                }
                catch
                {
                }
                MessageBox.Show(excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }


        }
        /// <summary>
        /// To Revise Selected Documents
        /// </summary>
        private void tsmReviseDoc_Click(object sender, System.EventArgs e)
        {
            // Sends the single selected document in the documents grid for revision, then reloads
            // the part properties.
            GridView gvView = null;
            DataRow dr = null;
            int[] rHandle = null;

            try
            {
                int selectedDocID = -1;
                rHandle = ((GridView)gcDocuments.FocusedView).GetSelectedRows();
                // Nothing happens when the gvLink view has no rows, even before the selection is
                // examined.
                if (gvLink.RowCount == 0)
                    return;
                // Exactly one selected row is required. With zero or several selected,
                // selectedDocID stays -1 and the M_3353 message is shown.
                if (rHandle.Length == 1)
                {
                    gvView = ((GridView)(gcDocuments.FocusedView));

                    dr = gvView.GetDataRow(gvView.GetSelectedRows()[0]);

                    if (dr != null)
                    {
                        int.TryParse(dr["IDOC_ID"].ToString(), out selectedDocID);
                    }
                }

                if (selectedDocID < 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3353"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // ReviseDocs takes a table of IDOC_ID values, so the single ID is wrapped in a
                // one-column, one-row DataTable.
                DataTable objDT = new DataTable();

                objDT.Columns.Add("IDOC_ID", typeof(int));
                objDT.AcceptChanges();

                DataRow objDR = null;
                objDR = objDT.NewRow();
                objDR["IDOC_ID"] = selectedDocID;

                objDT.Rows.Add(objDR);
                objDT.AcceptChanges();

                if (objDT.Rows.Count > 0)
                    oTools.ReviseDocs(objDT);

                // The part properties are reloaded so the grid reflects the revision just made.
                ShowPartProperties();
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(excp.ToString(), excp.Message, "", this.Name, "BOM");
                }
                catch { }
            }

        }

        /// <summary>
        /// Uses the same single-selection rule as the revise action, but passes the document ID to
        /// oTools.FastTrakDocumentCR_Event with the argument 1 before reloading the part
        /// properties.
        /// </summary>
        private void tsmFastTrackRev_Click(object sender, System.EventArgs e)
        {
            GridView gvView = null;
            DataRow dr = null;
            int[] rHandle = null;


            try
            {

                int selectedDocID = -1;
                rHandle = ((GridView)gcDocuments.FocusedView).GetSelectedRows();
                if (gvLink.RowCount == 0)
                    return;
                if (rHandle.Length == 1)
                {
                    gvView = ((GridView)(gcDocuments.FocusedView));

                    dr = gvView.GetDataRow(gvView.GetSelectedRows()[0]);

                    if (dr != null)
                    {
                        int.TryParse(dr["IDOC_ID"].ToString(), out selectedDocID);

                    }
                }

                if (selectedDocID < 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3353"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    return;

                }

                // An exception from this call skips the reload below and is shown and then logged.
                oTools.FastTrakDocumentCR_Event(selectedDocID, 1);

                ShowPartProperties();
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(excp.ToString(), excp.Message, "", this.Name, "BOM");
                }
                catch { }
            }

        }

        /// <summary>
        /// Opens the workflow routing for this part, after first asking
        /// DocumentTools.CheckExtendedObjects whether the part may be sent.
        /// </summary>
        private void navBarItemRoute_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            DocumentTools tmpTool = new DocumentTools(ref oTools);

            try
            {
                // The check runs only when part details are loaded, meaning oDsPartDetails has at
                // least one row in its first table. Otherwise routing opens without it.
                if (oDsPartDetails != null && oDsPartDetails.Tables.Count > 0 && oDsPartDetails.Tables[0].Rows.Count > 0)
                {
                    string tmpStr = string.Empty;
                    iRet = tmpTool.CheckExtendedObjects(2, "Send", iPartId, ref tmpStr);
                    // A -1 result stops routing only if it comes with a message. A -1 with an
                    // empty message still goes on to open the workflow.
                    if (iRet == -1)
                    {
                        if (tmpStr.Length > 0)
                        {
                            throw (new Exception(tmpStr));
                        }
                    }
                }

                ShowWorkflow(Workflow.cWorkFlow.SendOption.None);    //Open workflow wizard
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                {
                }

                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Decides what routing shows for this part. If a workflow is assigned, its progress view
        /// or a send option is shown, or the route tab when no workspace data is available. If none
        /// is assigned, the user is offered the chance to assign one, and a remembered answer can
        /// skip that question.
        /// </summary>
        private void ShowWorkflow(Workflow.cWorkFlow.SendOption veSendOption)
        {
            

            try
            {
                oTools.Msg("Initialising...");
                Cursor.Current = Cursors.WaitCursor;

                // An iPartId of 0 means no part is loaded, and routing is refused with a message.
                if (iPartId == 0)
                    throw (new Exception(oTools.GetMessage("Please select a Part", 713014, true)));


                bool blnSendTMApproval = false;
                int iTmp = 0;
                int iRet = 1;
                string sTmp = string.Empty;
                bool blnCurrApprover = false;
                bool blnCurrReviewer = false;
                int currentUserInActiveStage = 0;
                Workflow.cWorkFlow tmpWrkFlow = new Workflow.cWorkFlow(ref oTools);
                Workflow.CommonSearch tmpSearch = new Workflow.CommonSearch(ref oTools);
                WBSPublicTools tmpWBSPublic = new WBSPublicTools(ref oTools);
                DocumentTools tmpTool;


                int cachedOperationId = 0;
                // HasWorkFlow reports through blnSendTMApproval whether a workflow is assigned. It
                // also returns a flag in iTmp that is used below, and a negative result is an
                // error whose text is in sTmp.
                if (tmpWrkFlow.HasWorkFlow(iPartId, "PRT", ref blnSendTMApproval, ref iTmp, ref sTmp) < 0)
                    throw (new Exception(sTmp));
                if (blnSendTMApproval)
                {
                    // When opened from a workspace, oDsWorkFlowData is left as already set on the
                    // form. Otherwise it is loaded only when the current user is an approver or
                    // reviewer in the active stage and iTmp is 0, and cleared in every other case.
                    if (CalledFromWorkspace == 0)
                    {
                        currentUserInActiveStage = tmpWrkFlow.CurrUsrInActStage(iPartId, "PRT", ref blnCurrApprover, ref blnCurrReviewer, ref sTmp);
                        // Allow the workflow to be viewed from further stages...            
                        if (currentUserInActiveStage > 0 && iTmp == 0 && (blnCurrApprover || blnCurrReviewer)) //allow current user show workspace without restriction
                        {
                            tmpWrkFlow.GetWorkSpaceObj(ref oDsWorkFlowData, "PRT", iPartId, ref sTmp);
                        }
                        else oDsWorkFlowData = null;
                    }

                    // If workspace data with at least one row is available, it drives the progress
                    // view or the send action. Without it, the route tab is opened for the part
                    // instead.
                    if (oDsWorkFlowData != null && oDsWorkFlowData.Tables.Count > 0 && oDsWorkFlowData.Tables[0].Rows.Count > 0)
                    {
                        if (veSendOption == Workflow.cWorkFlow.SendOption.None)
                        {
                            if (tmpSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Progress, oDsWorkFlowData, Workflow.cWorkFlow.SendUIOption.ShowDialog, ref sTmp) < 0)
                                throw (new Exception(sTmp));
                        }
                        else if (veSendOption == Workflow.cWorkFlow.SendOption.RequestForReview || veSendOption == Workflow.cWorkFlow.SendOption.SendForView)
                        {
                            // SendOption reports success with 1. On any other result, a non-blank
                            // text is appended to message M_1310, and a blank one shows M_1309
                            // instead.
                            int iTmp1 = 0; sTmp = string.Empty;
                            iRet = tmpSearch.SendOption(oDsWorkFlowData, veSendOption, ref iTmp1, ref sTmp);
                            if (iRet != 1)
                            {
                                if (sTmp.Trim().Length > 0)
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_1310") + sTmp, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return;
                                }
                                else
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_1309"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (tmpSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Route, iPartId, "PRT", ref sTmp) < 0)
                            throw (new Exception(sTmp));
                    }
                }
                else
                {
                    // Implemented for "if no workflow assigned" show notification message... ---------------------------------------------
                    if (veSendOption == Workflow.cWorkFlow.SendOption.None)
                    {
                        // A remembered choice decides what happens with no workflow: 0 asks each
                        // time, 1 always assigns, and 2 always declines.
                        tmpTool = new DocumentTools(ref oTools);
                        tmpTool.GetCachedOperationOnSend(ref cachedOperationId, 2);

                        if (cachedOperationId == 0)
                        {
                            DialogResult UserDialogResult = new DialogResult();
                            int returnValue = -1;
                            frmMessageBox oFrmMessageBox = new Utilities.frmMessageBox(ref oTools, 0, "There is no workflow assigned to this item. Do you want to assign workflow now?.", ref returnValue);
                            oFrmMessageBox.sFrom = "AssignWorkflow";
                            oFrmMessageBox.ShowDialog();

                            // The custom message box reports Yes as iMessageBoxResult 0. Any other
                            // value is treated as No.
                            if (oFrmMessageBox.iMessageBoxResult == 0)
                                UserDialogResult = DialogResult.Yes;
                            else
                                UserDialogResult = DialogResult.No;

                            if (UserDialogResult == DialogResult.Yes)
                            {
                                // Ticking the box that stops the question being asked again on Yes
                                // stores 1, so later sends go straight to
                                // ValidateAndAssignWorkflow. Leaving it unticked stores 0, so the
                                // question is asked again next time.
                                if (oFrmMessageBox.iDontShow == 1)
                                    cachedOperationId = 1;
                                else if (oFrmMessageBox.iDontShow == 0)
                                    cachedOperationId = 0;

                                tmpTool.SetCachedOperationOnSend(cachedOperationId, 2);

                                ValidateAndAssignWorkflow();
                            }
                            else if (UserDialogResult == DialogResult.No)
                            {
                                // Ticking the same box on No stores 2, so later sends only show
                                // message M_2200. Leaving it unticked stores 0.
                                if (oFrmMessageBox.iDontShow == 1)
                                    cachedOperationId = 2;
                                else if (oFrmMessageBox.iDontShow == 0)
                                    cachedOperationId = 0;

                                tmpTool.SetCachedOperationOnSend(cachedOperationId, 2);

                                MessageBox.Show(MsgManager.GetMessage("M_2200"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                        else if (cachedOperationId == 1)
                        {
                            // A stored choice of 1 assigns a workflow without asking.
                            ValidateAndAssignWorkflow();
                        }
                        else if (cachedOperationId == 2)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_2200"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    else if (veSendOption == Workflow.cWorkFlow.SendOption.RequestForReview)
                        MessageBox.Show(MsgManager.GetMessage("M_2200"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // --------------------------------------------------------------------------------------------------------------------
                }

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                {
                }
                // Exceptions with a blank message are logged but not shown, which lets a step
                // abort quietly by throwing an empty text.
                if (ex.Message.Trim() != "")
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }
            }
            finally
            {
                // Clears the status message and restores the cursor on every exit, including the
                // early returns after a send failure.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }

        }

        /// <summary>
        /// Hides the six quantity-related columns when a BOM group header is collapsed, but only if
        /// the header node with the adjacent Id is also collapsed. The columns therefore stay while
        /// either branch is still open.
        /// </summary>
        private void xtlPartUsedList_AfterCollapse(object sender, NodeEventArgs e)
        {

            try
            {
                TreeListNode trnSelectedNode;
                trnSelectedNode = e.Node;
                TreeListNode trnBOMNode;

                if (trnSelectedNode.GetValue(2) != null && trnSelectedNode.GetValue(2).ToString() == Enumerators.Part_Used_In.Part_BOM.ToString() && trnSelectedNode.GetValue(0).ToString() == "BOM")
                {
                    // For the "BOM" header, the node checked is the one whose Id is one higher.
                    trnBOMNode = xtlPartUsedList.FindNodeByID(trnSelectedNode.Id + 1);
                    if (trnBOMNode != null && trnBOMNode.Id > -1 && !trnBOMNode.Expanded)
                    {
                        tlcQty.VisibleIndex = -1;
                        tlcUOM.VisibleIndex = -1;
                        tlcSINO.VisibleIndex = -1;
                        tlcSITYPE.VisibleIndex = -1;
                        tlcPartGenealogy.VisibleIndex = -1;
                        tlcPartType.VisibleIndex = -1;
                    }
                }
                else if (trnSelectedNode.GetValue(2) != null && trnSelectedNode.GetValue(2).ToString() == IMMEDIATE_BOM && trnSelectedNode.GetValue(0).ToString() == sImmdiateBOMDisplayString)
                {
                    // For the immediate-BOM header, whose label is sImmdiateBOMDisplayString, the
                    // node checked is the one whose Id is one lower.
                    trnBOMNode = xtlPartUsedList.FindNodeByID(trnSelectedNode.Id - 1);
                    if (trnBOMNode != null && trnBOMNode.Id > -1 && !trnBOMNode.Expanded)
                    {
                        tlcQty.VisibleIndex = -1;
                        tlcUOM.VisibleIndex = -1;
                        tlcSINO.VisibleIndex = -1;
                        tlcSITYPE.VisibleIndex = -1;
                        tlcPartGenealogy.VisibleIndex = -1;
                        tlcPartType.VisibleIndex = -1;
                    }
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "PartMaster");
                }
                catch
                {
                }
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);


            }


        }

        /// <summary>
        /// Adds a root header node labelled sImmdiateBOMDisplayString, with every parent BOM row in
        /// Used_List that uses this part as a direct child listed beneath it. oDsPartDetails must
        /// already hold a "Used_List" table, and any exception is passed on to the caller.
        /// </summary>
        private void ShowImmediateBOM()
        {
            int iBOMId = -1;
            int iParentId = 0, iChildId = 0;
            string tmpQry = "";
            object[] objParam = new object[15];
            DataRow[] rows;
            DataRow row;
            TreeListNode trnImmediateBomNode = null;

            try
            {
                // Every one of the 15 node values starts out empty, so the header node shows only
                // its label and the IMMEDIATE_BOM kind.
                objParam[0] = "";
                objParam[1] = "";
                objParam[2] = "";
                objParam[4] = "";
                objParam[3] = "";
                objParam[5] = "";
                objParam[6] = "";
                objParam[7] = "";
                objParam[8] = "";
                objParam[9] = string.Empty;
                objParam[10] = string.Empty;
                objParam[11] = string.Empty;
                objParam[12] = string.Empty;
                objParam[13] = string.Empty;
                objParam[14] = string.Empty;

                objParam[0] = sImmdiateBOMDisplayString;


                // If no row has this part as CHILD_PART_ID, no header node is added at all.
                rows = oDsPartDetails.Tables["Used_List"].Select("CHILD_PART_ID = " + iPartId);

                if (rows.Length > 0)
                {
                    objParam[2] = IMMEDIATE_BOM;
                    trnImmediateBomNode = xtlPartUsedList.AppendNode(objParam, null);
                    foreach (DataRow row_loopVariable in rows)
                    {
                        row = row_loopVariable;
                        objParam[0] = "";
                        // Children use the Part_BOM kind, so double-click and expand treat them
                        // like the BOM rows in the main branch.
                        objParam[1] = row["ID"].ToString();
                        objParam[2] = Enumerators.Part_Used_In.Part_BOM.ToString();
                        objParam[4] = row["DESCRIPTION"].ToString() + "  (" + row["BOM_USAGE_ID"].ToString() + ")  (ALT:" + row["BOM_ALT"].ToString() + ")";
                        objParam[3] = row["NO"].ToString();
                        objParam[5] = row["BOM_ID"].ToString();
                        // Usage and alternate are left blank in their own columns, while they
                        // still appear in the description text built above.
                        objParam[6] = "";
                        objParam[7] = "";
                        objParam[8] = row["CHILD_PART_ID"].ToString();
                        objParam[9] = row["QTY"].ToString();
                        objParam[10] = row["UOM"].ToString();
                        objParam[11] = row["SUB_ITEM_NO"].ToString();
                        objParam[12] = row["SUB_ITEM_TYPE"].ToString();
                        objParam[13] = row["GENEALOGY_STRING"].ToString();
                        objParam[14] = row["PART_TYPE_CODE"].ToString();

                        // Each parent BOM is added under the immediate-BOM header node made
                        // above.
                        xtlPartUsedList.AppendNode(objParam, trnImmediateBomNode);
                        // The header is marked expandable, and each appended child is marked not
                        // expandable, so the listing stays one level deep.
                        trnImmediateBomNode.HasChildren = true;
                        trnImmediateBomNode.LastNode.HasChildren = false;
                    } 
                }

            }
            catch (Exception exp)
            {
                throw;
            }

        }
      
        private void rpiCmbYesNo_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Applies a rule after a Yes/No property edit: setting IS_APPROVAL_REQD to "No" also sets
        /// IS_WF_REQD to "No" in oDsPartDisplay. The grid is then refreshed so it shows both
        /// values.
        /// </summary>
        private void SaveYesNoValue()
        {
            DataTable dtbl = new DataTable();

            try
            {
                // The pending cell edit is posted first, so the focused row already holds the
                // value the user picked.
                grdPartProperties.MainView.PostEditor();                   
                   
                // ToTable gives a separate table with the view's columns. Clearing it and
                // importing only the focused row leaves a one-row table to test.
                dtbl = ((System.Data.DataView)(grdPartProperties.FocusedView.DataSource)).ToTable();
                dtbl.AcceptChanges();
                dtbl.Rows.Clear();

                // added to go one step back to identify actual numeric value.
                dtbl.ImportRow((DataRow)((ColumnView)grdPartProperties.FocusedView).GetDataRow(((ColumnView)grdPartProperties.FocusedView).FocusedRowHandle));

                if (dtbl == null)
                    return;

                if (dtbl.Rows.Count > 0)
                {
                    // Only a change to IS_APPROVAL_REQD has a side effect, and only when its value
                    // is exactly "No". A "Yes" or an empty value changes nothing else.
                    if (dtbl.Rows[0]["FIELD_NAME"].ToString() == "IS_APPROVAL_REQD")
                    {
                        if(dtbl.Rows[0]["VALUE"].ToString() != string.Empty)
                        {
                            if(dtbl.Rows[0]["VALUE"].ToString() == "No")
                            {
                                // The change is written to the display dataset rather than to the
                                // copied table, so the grid shows it after the refresh below.
                                // KEY_FIELD is set to 1 alongside the "No" value.
                                DataRow[] dr1 = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'IS_WF_REQD'");
                                if (dr1.Length > 0)
                                {
                                    dr1[0]["VALUE"] = "No";
                                    dr1[0]["KEY_FIELD"] = 1;
                                }
                            }

                        }
                    }

                    dtbl.AcceptChanges();
                    // The part view's editor is posted and the properties grid is refreshed so the
                    // changed IS_WF_REQD row is shown.
                    this.grdviewPart.PostEditor();
                    this.grdPartProperties.MainView.RefreshData();
                   
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document Properties");
                }
                catch { }
            }
            finally
            {
               
            }
        }
    }
}
