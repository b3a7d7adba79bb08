/*
 * Runs the context-menu and navigation actions on the documents grid of the part details form.
 * Most menu handlers call GetSelectedDocuments to collect the positive IDOC_ID values of the
 * selected grid rows. They then pass either the whole DataSet or only the first row's id to a
 * document or workflow routine. Deletion also checks the part through CheckExtendedObjects and
 * branches on the row's LR, RESERVE_TYPE and group-row status before calling RemoveDocument and
 * refreshing. oNDocumentTabClick adds placeholder LINK and REFER rows to the form's part DataSet;
 * GetSelectedDocuments skips those rows (id 0) and gvLink_GroupRowExpanding keeps their groups
 * collapsed. The handlers share the form's oTools, oDsPartDetails, iPartId, oDsAttributes, iRet,
 * sErr and iPartStatus fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using System.Windows.Forms;




using Shared;
using WMsg;
using PartMasterUI;
using WBizLogics;
using Utilities;
using CustomProperties;
using Document;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraEditors;
using System.Data.SqlClient;
using Nucleus_GateWay;

namespace PartMaster
{
    public partial class frmPartDetails : Form
    {

        #region Context Menu Clicks

        /// <summary>
        /// Passes the whole set of selected ids to DocumentDetailsSpectorFile, so a multi-row
        /// selection is handled in one call. Nothing happens when the grid has no selection or when
        /// no selected row has a positive IDOC_ID.
        /// </summary>
        private void cmnuispecterFiles_Click(object sender, System.EventArgs e)
        {
            DataSet oDsSelectedFiles = new DataSet();
            int[] oRows = null;
            try
            {
                // GetSelectedDocuments builds and assigns a new DataSet through the ref parameter,
                // so the DataSet created above is replaced rather than filled.
                GetSelectedDocuments(ref oDsSelectedFiles);
                // The selection is read again only to test that it is non-empty; filtering of ids
                // was already done by GetSelectedDocuments.
                oRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)gcDocuments.FocusedView).GetSelectedRows();
                if (oRows.Length > 0)
                {
                    // Both tests are needed. A selection made up only of group rows or placeholder
                    // rows gives a non-empty oRows but an empty DocDetails table.
                    if (oDsSelectedFiles != null && oDsSelectedFiles.Tables.Count > 0 && oDsSelectedFiles.Tables[0].Rows.Count > 0)
                    {
                        DocumentDetailsSpectorFile(oDsSelectedFiles);
                    }
                }

            }
            catch (Exception ex)
            {
                // The error is shown first and then logged. A failure inside ErrorLog is swallowed
                // so the handler cannot raise a second exception from its own catch block.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuishowDetails_Click", this.Name, "BOM");
                }
                catch { }
            }
            finally
            {
                oDsSelectedFiles = null;
            }
        }


        /// <summary>
        /// Acts on one document only: the first row of the collected DocDetails table, which is the
        /// first selected grid row that has a positive id.
        /// </summary>
        private void cmnuisquadCheckComment_Click(object sender, System.EventArgs e)
        {
            DataSet oDsSelectedFiles=new DataSet();
            int iIdocId = -1;
            int []oRows = null;
            try
            {
                GetSelectedDocuments(ref oDsSelectedFiles);
                oRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)gcDocuments.FocusedView).GetSelectedRows();
                if (oRows.Length > 0)
                {
                    if (oDsSelectedFiles != null && oDsSelectedFiles.Tables.Count > 0 && oDsSelectedFiles.Tables[0].Rows.Count > 0)
                    {
                        // The DocDetails column holds only positive ints written by
                        // GetSelectedDocuments, so this parse succeeds and iIdocId never keeps its
                        // -1 start value when reached.
                        int.TryParse(oDsSelectedFiles.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iIdocId);
                        DocumentDetailsSquadCheckComments(iIdocId);
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuishowDetails_Click", this.Name, "BOM");
                }
                catch { }
            }
            finally
            {
                oDsSelectedFiles = null;
            }
        }

        /// <summary>
        /// Same selection-and-first-id pattern as the other single-document handlers, here opening
        /// the client comments for that document.
        /// </summary>
        private void cmnuiclientComments_Click(object sender, System.EventArgs e)
        {
            DataSet oDsSelectedFiles = new DataSet();
            int iIdocId = -1;
            int[] oRows = null;
            try
            {
                GetSelectedDocuments(ref oDsSelectedFiles);
                oRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)gcDocuments.FocusedView).GetSelectedRows();
                if (oRows.Length > 0)
                {
                    if (oDsSelectedFiles != null && oDsSelectedFiles.Tables.Count > 0 && oDsSelectedFiles.Tables[0].Rows.Count > 0)
                    {
                        // With rows 15 and 22 selected in that order, only 15 is passed on and 22
                        // is ignored.
                        int.TryParse(oDsSelectedFiles.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iIdocId);
                        DocumentDetailsClientComments(iIdocId);
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuishowDetails_Click", this.Name, "BOM");
                }
                catch { }
            }
            finally
            {
                oDsSelectedFiles = null;
            }
        }

        /// <summary>
        /// Like the spector-file handler, passes all selected ids at once rather than only the
        /// first.
        /// </summary>
        private void cmnuicommentFiles_Click(object sender, System.EventArgs e)
        {
            DataSet oDsSelectedFiles = new DataSet();
            int[] oRows = null;
            try
            {
                GetSelectedDocuments(ref oDsSelectedFiles);
                oRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)gcDocuments.FocusedView).GetSelectedRows();
                if (oRows.Length > 0)
                {
                    if (oDsSelectedFiles != null && oDsSelectedFiles.Tables.Count > 0 && oDsSelectedFiles.Tables[0].Rows.Count > 0)
                    {
                        DocumentDetailsComments(oDsSelectedFiles);
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuishowDetails_Click", this.Name, "BOM");
                }
                catch { }
            }
            finally
            {
                oDsSelectedFiles = null;
            }
        }

        /// <summary>
        /// Opens markups for the first selected document only; extra selected rows are ignored.
        /// </summary>
        private void cmnuimarkups_Click(object sender, System.EventArgs e)
        {
            DataSet oDsSelectedFiles =new DataSet();
            int iIdocId = -1;
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
            DataRow oDataRow = null;
            int[] oRows = null;
            try
            {

                GetSelectedDocuments(ref oDsSelectedFiles);
                oRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)gcDocuments.FocusedView).GetSelectedRows();
                if (oRows.Length > 0)
                {
                    if (oDsSelectedFiles != null && oDsSelectedFiles.Tables.Count > 0 && oDsSelectedFiles.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oDsSelectedFiles.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iIdocId);
                        DocumentDetailsMarkups(iIdocId);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuishowDetails_Click", this.Name, "BOM");
                }
                catch { }
            }
            finally
            {
                oDsSelectedFiles = null;
            }
        }

        /// <summary>
        /// Flushes the workflow of the first selected document only; any other selected documents
        /// are left untouched.
        /// </summary>
        private void cmnuiflushWorkflow_Click(object sender, System.EventArgs e)
        {
            DataSet oDsSelectedFiles = new DataSet();
            int[] oRows = null;
            int iIdocId = -1;
            try
            {
                GetSelectedDocuments(ref oDsSelectedFiles);
                oRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)gcDocuments.FocusedView).GetSelectedRows();
                if (oRows.Length > 0)
                {
                    if (oDsSelectedFiles != null && oDsSelectedFiles.Tables.Count > 0 && oDsSelectedFiles.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oDsSelectedFiles.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iIdocId);
                        FlushDocWorkflow(iIdocId);
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuishowDetails_Click", this.Name, "BOM");
                }
                catch { }
            }
            finally
            {
                oDsSelectedFiles = null;
            }
        }

        /// <summary>
        /// Hands the first selected document id to oTools.Show_Cn with -999 as the second argument.
        /// </summary>
        private void cmnuireviseForMinorChanges_Click(object sender, System.EventArgs e)
        {
            DataSet oDsSelectedFiles =new DataSet();
            int iIdocId = -1;
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
            DataRow oDataRow = null;
            int[] oRows = null;
            try
            {
                GetSelectedDocuments(ref oDsSelectedFiles);
                oRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)gcDocuments.FocusedView).GetSelectedRows();
                if (oRows.Length > 0)
                {
                    if (oDsSelectedFiles != null && oDsSelectedFiles.Tables.Count > 0 && oDsSelectedFiles.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oDsSelectedFiles.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iIdocId);
                        oTools.Show_Cn(iIdocId, -999);
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuishowDetails_Click", this.Name, "BOM");
                }
                catch { }
            }
            finally
            {
                oDsSelectedFiles = null;
            }
        }

        /// <summary>
        /// The workflow search object is constructed outside the try, so an exception from its
        /// constructor goes to the caller instead of the message box below.
        /// </summary>
        private void cmnuishowWorkflow_Click(object sender, System.EventArgs e)
        {
            DataSet oDsSelectedFiles = new DataSet();
            int iIdocId = -1;
            int iRet = -1;
            int status = 1;
            string sErr = string.Empty;
            int[] oRows = null;
            Workflow.CommonSearch oSearchForm= new Workflow.CommonSearch(ref oTools);
            try
            {
                GetSelectedDocuments(ref oDsSelectedFiles);
                oRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)gcDocuments.FocusedView).GetSelectedRows();
                if (oRows.Length > 0)
                {
                    if (oDsSelectedFiles != null && oDsSelectedFiles.Tables.Count > 0 && oDsSelectedFiles.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oDsSelectedFiles.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iIdocId);
                        // Opens the workflow view on the Histroy tab for object type "DOC". Any
                        // return other than 1 counts as failure and the text ShowWorkFlow placed
                        // in sErr is shown.
                        iRet= oSearchForm.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Histroy, iIdocId, "DOC", ref sErr);
                        if (iRet != status)
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuishowDetails_Click", this.Name, "BOM");
                }
                catch { }
            }
            finally
            {
                oDsSelectedFiles = null;
                oSearchForm = null;
            }
        }

        /// <summary>
        /// Assigns a workflow to the first selected document only.
        /// </summary>
        private void cmnuiassignWorkflow_Click(object sender, System.EventArgs e)
        {
            DataSet oDsSelectedFiles =new DataSet();
            int iIdocId = -1;
            int[] oRows = null;
            try
            {
                GetSelectedDocuments(ref oDsSelectedFiles);
                oRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)gcDocuments.FocusedView).GetSelectedRows();
                if (oRows.Length > 0)
                {
                    if (oDsSelectedFiles != null && oDsSelectedFiles.Tables.Count > 0 && oDsSelectedFiles.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oDsSelectedFiles.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iIdocId);
                        AssignWorkflow(iIdocId);
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuishowDetails_Click", this.Name, "BOM");
                }
                catch { }
            }
            finally
            {
                oDsSelectedFiles = null;
            }
        }

        /// <summary>
        /// Builds a one-table DataSet named DocDetails with a single int column IDOC_ID, adding one
        /// row per selected grid row whose IDOC_ID parses to a positive number. For selected rows
        /// with IDOC_ID 15, empty and 22, the table gets 15 and 22.
        /// </summary>
        private void GetSelectedDocuments(ref DataSet oDsSelectedDocument)
        {
            // The caller's DataSet is always replaced. Callers therefore get this schema even for
            // an empty selection, and after an exception they keep the rows added before it.
            oDsSelectedDocument = new DataSet();
            oDsSelectedDocument.Tables.Add("DocDetails");
            oDsSelectedDocument.Tables[0].Columns.Add("IDOC_ID", typeof(int));

            DataRow oDataRow = null;
            int iIdoc_id = -1;
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
            DataRow oDataRow1 = null;
            int[] oRows = null;

            try
            {
                oRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)gcDocuments.FocusedView).GetSelectedRows();
                if (oRows.Length > 0)
                {
                    for (int i = 0; i < oRows.Length; i++)
                    {
                        // The focused view is cast to GridView on every pass; a view of another
                        // type throws InvalidCastException, which is reported by the catch below.
                        oGridView = (DevExpress.XtraGrid.Views.Grid.GridView)gcDocuments.FocusedView;
                        // Index i into a fresh GetSelectedRows result matches oRows only while the
                        // selection stays the same during the loop. Handles that yield no data row
                        // are skipped by the null check.
                        oDataRow1 = oGridView.GetDataRow(oGridView.GetSelectedRows()[i]);
                        if (oDataRow1 != null)
                        {
                            // TryParse writes 0 on failure, so a row with an empty IDOC_ID cannot
                            // inherit the previous row's id through iIdoc_id.
                            int.TryParse(oDataRow1["IDOC_ID"].ToString(), out iIdoc_id);
                            // Excludes rows with id 0, such as the placeholder LINK and REFER rows
                            // that carry only an LR value.
                            if (iIdoc_id > 0)
                            {
                                oDataRow = oDsSelectedDocument.Tables[0].NewRow();
                                oDataRow["IDOC_ID"] = iIdoc_id;
                                oDsSelectedDocument.Tables[0].Rows.Add(oDataRow);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is not rethrown, so the calling handler carries on with whatever rows
                // were collected before the failure.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnProperties_Click", this.Name, "WorkOrder");
                }
                catch { }
            }
        }
        #endregion

        /// <summary>
        /// Deletes exactly one selected entry from the documents grid. The part must first pass
        /// CheckExtendedObjects. After that, either a LINK group's DP_OBJECT_LINK_GENO row is
        /// deleted by SQL, or a document row is passed to RemoveDocument. The part details are
        /// reloaded at the end.
        /// </summary>
        private void cmnuidelete_Click(object sender, System.EventArgs e)
        {
            DataSet oDsSelectedFiles=new DataSet();
            int iIDocId = -1;
            int iGenoKey = -1;
            int iPartStatus = -1;
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
            DataRow oDataRow = null;
            int[] oRows = null;
            string[] SQLS=new String[1];
            string sErr=string.Empty;
            string[] sRes = null;
            try
            {
                // This is Utilities.DocumentTools, a different type from the
                // Document.DocumentTools used in RemoveDocument.
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                if (oDsPartDetails != null && oDsPartDetails.Tables.Count > 0 && oDsPartDetails.Tables[0].Rows.Count > 0)
                {
                    string sMessage = string.Empty;
                    // Runs only when part details are loaded. A -1 result with a message aborts
                    // through the catch and shows that message; a -1 result with an empty message
                    // lets deletion continue.
                    iPartStatus = oDocTools.CheckExtendedObjects(2, "Delete Document from", iPartId, ref sMessage);
                    if (iPartStatus == -1)
                    {
                        if (sMessage.Length > 0)
                        {
                            throw (new Exception(sMessage));
                        }
                    }
                }

                // Only a single-row selection is acted on. With zero or several rows, control
                // skips straight to RefreshPartDetails.
                oRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)gcDocuments.FocusedView).GetSelectedRows();
                if (oRows.Length == 1)
                {
                    oGridView = (DevExpress.XtraGrid.Views.Grid.GridView)gcDocuments.FocusedView;
                    oDataRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                    if (oDataRow != null)
                    {
                        // Group row case: a negative handle that gvLink reports as a group row,
                        // with LR equal to the uppercased LINK enum name and RESERVE_TYPE "R".
                        // This deletes the link record keyed by LINKED_GENO_KEY instead of a
                        // document.
                        if (oDataRow["LR"].ToString() == Shared.Enumerators.Part_Obj_Relation.LINK.ToString().ToUpper() && oRows[0] < 0 && oDataRow["RESERVE_TYPE"].ToString() == "R" && gvLink.IsGroupRow(oRows[0]))
                        {
                            int.TryParse(oDataRow["LINKED_GENO_KEY"].ToString(), out iGenoKey);

                            // Answering No returns before RefreshPartDetails, so the grid is left
                            // as it was.
                            if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_286"),oTools.ApplicationName,MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                SQLS = new string[1];
                                sRes = new string[1];
                                // For example, key 7 and part 105 give "... WHERE LINKED_GENO_KEY
                                // = 7 AND OBJECT_ID = 105 AND OBJECT = 2". The value 2 is the same
                                // object code this form passes to CheckExtendedObjects for the
                                // part.
                                SQLS[0] = "DELETE FROM DP_OBJECT_LINK_GENO WHERE LINKED_GENO_KEY = " + iGenoKey.ToString() +
                                " AND OBJECT_ID = " + iPartId.ToString() + " AND OBJECT = " + 2;
                                // ExecuteSQL returning -1 is turned into an exception carrying
                                // sErr, so the failure is shown and logged and the refresh is
                                // skipped.
                                iPartStatus = oTools.ExecuteSQL(oTools.Native, SQLS, ref sRes, ref sErr);
                                if (iPartStatus == -1)
                                    throw (new Exception(sErr));
                            }
                            else
                                return;
                        }
                        else if (oDataRow["LR"].ToString() == Shared.Enumerators.Part_Obj_Relation.LINK.ToString().ToUpper() && oRows[0] >= 0 && oDataRow["RESERVE_TYPE"].ToString() == "R" && !gvLink.IsGroupRow(oRows[0]))
                        {
                            // Data row case for LINK with RESERVE_TYPE "R". The id comes from
                            // GetSelectedDocuments, so a placeholder row yields no id and nothing
                            // is removed.
                            GetSelectedDocuments(ref oDsSelectedFiles);
                            if (oRows.Length == 1)
                            {
                                if (oDsSelectedFiles != null && oDsSelectedFiles.Tables.Count > 0 && oDsSelectedFiles.Tables[0].Rows.Count > 0)
                                {
                                    int.TryParse(oDsSelectedFiles.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iIDocId);
                                    // A non-positive id skips removal, but control still reaches
                                    // the refresh below.
                                    if(iIDocId > 0)
                                    RemoveDocument(iIDocId);
                                }

                            }
                        }
                        else if (oDataRow["LR"].ToString() == Shared.Enumerators.Part_Obj_Relation.LINK.ToString().ToUpper() && oRows[0] >= 0 && oDataRow["RESERVE_TYPE"].ToString() == "UR" && !gvLink.IsGroupRow(oRows[0]))
                        {
                            // Data row case for LINK with RESERVE_TYPE "UR", handled the same way
                            // as "R".
                            GetSelectedDocuments(ref oDsSelectedFiles);
                            if (oRows.Length == 1)
                            {
                                if (oDsSelectedFiles != null && oDsSelectedFiles.Tables.Count > 0 && oDsSelectedFiles.Tables[0].Rows.Count > 0)
                                {
                                    int.TryParse(oDsSelectedFiles.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iIDocId);
                                    if (iIDocId > 0)
                                    RemoveDocument(iIDocId);
                                }

                            }
                        }
                        else if (oDataRow["LR"].ToString() == Shared.Enumerators.Part_Obj_Relation.REFER.ToString().ToUpper() && oRows[0] >= 0 && oDataRow["LR"].ToString() == "REFER" && !gvLink.IsGroupRow(oRows[0]))
                        {
                            // Data row case for REFER rows; RESERVE_TYPE is not checked, so
                            // referenced documents are removed whatever their reserve type.
                            GetSelectedDocuments(ref oDsSelectedFiles);
                            if (oRows.Length == 1)
                            {
                                if (oDsSelectedFiles != null && oDsSelectedFiles.Tables.Count > 0 && oDsSelectedFiles.Tables[0].Rows.Count > 0)
                                {
                                    int.TryParse(oDsSelectedFiles.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iIDocId);
                                    if (iIDocId > 0)
                                    RemoveDocument(iIDocId);
                                }

                            }
                        }
                    }
                }
                // Reached after every branch, including when no branch matched, so the grid is
                // reloaded even when nothing was deleted.
                RefreshPartDetails();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuishowDetails_Click", this.Name, "BOM");
                }
                catch { }
            }
            finally
            {
                oDsSelectedFiles = null;
            }
        }

        /// <summary>
        /// Removes one document through Document.DocumentTools.Remove in "remove" mode. A result of
        /// -1 shows the returned message, 0 returns silently, and 1 shows a success message. Any
        /// other value does nothing.
        /// </summary>
        private void RemoveDocument(int Idoc_id)
        {
            int iRet = -1;
            string sMessage = string.Empty;
            decimal doccontentsize = 0;
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            try
            {
                // doccontentsize and sMessage are filled by Remove through their ref parameters;
                // only sMessage is used afterwards.
                iRet = oDocTools.Remove(Idoc_id, true, true, ref doccontentsize, ref sMessage, "remove");
                if (iRet == -1)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                else if (iRet == 0)
                {
                    return;
                }
                else if (iRet == 1)
                {
                    // The M_841 text goes through oTools.GetMessage with code 708005 and true
                    // before it is shown.
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_841"),708005, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DocumentCheckOut", this.Name, " MOM");
                }
                catch { }
            }
            finally
            {
                oDocTools = null;
            }


        }


        #region Events 
        private void nbiHelp_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Forwards the help link to oTools.ShowHelp_Event.
            oTools.ShowHelp_Event();
        }

        private void gcDocuments_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Decides whether a gvLink group may expand by looking at the currently selected row in
        /// the focused view, not at the group named in e. Expansion is vetoed for groups that hold
        /// only placeholder content.
        /// </summary>
        private void gvLink_GroupRowExpanding(object sender, DevExpress.XtraGrid.Views.Base.RowAllowEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
            DataRow oDataRow = null;
            int[] oRows = null;
            int iIdocId = -1;
            int iGenoKey = -1;
            string sLR = string.Empty;
            try
            {
                oRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)gcDocuments.FocusedView).GetSelectedRows();
                if (oRows.Length == 1)
                {
                    oGridView = (DevExpress.XtraGrid.Views.Grid.GridView)gcDocuments.FocusedView;
                    // If this yields no data row, iIdocId and iGenoKey stay -1 and sLR stays
                    // empty, so none of the veto conditions below can match.
                    oDataRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                    if (oDataRow != null)
                    {
                        int.TryParse(oDataRow["IDOC_ID"].ToString(), out iIdocId);
                        int.TryParse(oDataRow["LINKED_GENO_KEY"].ToString(), out iGenoKey);
                        sLR = oDataRow["LR"].ToString();
                    }
                    // For handle -1, expansion is blocked only when the group has at most one
                    // child and both IDOC_ID and LINKED_GENO_KEY parsed to 0. A group holding just
                    // the placeholder row added by oNDocumentTabClick is such a case.
                    if (oRows[0] == -1)
                    {
                        if (gvLink.GetChildRowCount(oRows[0]) <= 1 && iIdocId == 0 && iGenoKey == 0)
                        {
                            e.Allow = false;
                        }
                    }
                    else if (iIdocId == 0 && oRows[0] < -1 && sLR == "LINK")
                    {
                        e.Allow = false;
                    }
                    else if (iIdocId == 0 && oRows[0] < -1 && sLR == "REFER")
                    {
                        e.Allow = false;
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Opens the document genealogy dialog for this part when the single selected row is group
        /// handle -1 and its rows are LINK rows. The grid is refreshed after the dialog closes.
        /// </summary>
        private void tsmReserveGeno_Click(object sender, EventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
            DataRow oDataRow = null;
            int[] oRows = null;
            try
            {
                oRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)gcDocuments.FocusedView).GetSelectedRows();
                if (oRows.Length == 1)
                {
                    oGridView = (DevExpress.XtraGrid.Views.Grid.GridView)gcDocuments.FocusedView;
                    // GetDataRowHandleByGroupRowHandle maps the selected group handle to a data
                    // row inside that group, so the group's LR value can be read.
                    oDataRow = oGridView.GetDataRow(oGridView.GetDataRowHandleByGroupRowHandle(oGridView.GetSelectedRows()[0]));
                    if (oDataRow != null)
                    {
                        if (oDataRow["LR"].ToString() == Shared.Enumerators.Part_Obj_Relation.LINK.ToString().ToUpper() && oRows[0] == -1)
                        {
                            frmDocGenealogy odocGeno = new frmDocGenealogy();
                            // The dialog receives the part id, object code 2 and the shared oTools
                            // before it is shown modally.
                            odocGeno.iObject_iD = iPartId;
                            odocGeno.iObject = 2;
                            odocGeno.oTools = oTools;
                            odocGeno.ShowDialog();
                            RefreshPartDetails();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Part Master");
                }
                catch { }
            }

        }

        private void gvLink_BeforeLeaveRow(object sender, DevExpress.XtraGrid.Views.Base.RowAllowEventArgs e)
        {
        }

        private void gvLink_GroupRowExpanded(object sender, DevExpress.XtraGrid.Views.Base.RowEventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// Forwards the part for viewing through ShowWorkflow, after CheckExtendedObjects with the
        /// "Forward " action text has not returned -1 with a message. Writes the result into the
        /// form field iRet.
        /// </summary>
        private void nbiForward_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            string sMessage = string.Empty;

            try
            {

                iRet = oDocTools.CheckExtendedObjects(2, "Forward ", iPartId, ref sMessage);
                if (iRet == -1)
                {
                    if (sMessage.Length > 0)
                    {
                        throw (new Exception(sMessage));
                    }
                }
                // Reached when the check passes, or when it returns -1 with an empty message.
                ShowWorkflow(Workflow.cWorkFlow.SendOption.SendForView);
            }
            catch (Exception ex)
            {
                // Any non-empty sMessage from the check takes priority over the exception text.
                // Otherwise M_1308 is prefixed to the exception message, or M_1307 is shown alone
                // when that message is empty.
                if (sMessage.Length > 0)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    if (ex.Message.Length > 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1308")+ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1307"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Part Master");
                }
                catch { }
            }
        }

        /// <summary>
        /// Runs only while the documents tab is selected. When Tables[1] has rows, its LINK rows
        /// are checked for obsolete documents. When it is empty, placeholder LINK and REFER rows
        /// are added so the grid shows both groups.
        /// </summary>
        private void oNDocumentTabClick()
        {
            try
            {
                if (tcPartDetails.SelectedTab == tpDoc)
                {
                    if (oDsPartDetails != null && oDsPartDetails.Tables.Count > 1 && oDsPartDetails.Tables[1].Rows.Count > 0)
                    {
                        Utilities.DocumentTools o = new Utilities.DocumentTools(ref oTools);
                        int iRet = -1;
                        string sReturndata = string.Empty;
                        DataSet ds = new DataSet();
                        DataTable dt = new DataTable();
                        // Clone copies only the schema of Tables[1], so ImportRow below can add
                        // rows that still belong to the source table.
                        dt = oDsPartDetails.Tables[1].Clone();
                        // DataTable.Select string comparison is case-insensitive unless
                        // CaseSensitive is set on the table, so "LR='Link'" also matches rows
                        // stored as "LINK".
                        DataRow[] dRows = oDsPartDetails.Tables[1].Select("LR='Link'");
                        if (dRows.Length == 0)
                            return;
                        foreach (DataRow dr in dRows)
                        {
                            dt.ImportRow(dr);
                        }
                        ds.Tables.Add(dt);
                        
                            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                            {
                                // CheckObsoleteDocuments receives only the LINK rows. The text it
                                // returns is shown only when the result is 1 and the text is
                                // non-empty.
                                iRet = o.CheckObsoleteDocuments(ds, ref sReturndata);
                                if (iRet == 1 && sReturndata.Length > 0)
                                {
                                    MessageBox.Show(sReturndata, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                        
                        o = null;
                    }
                    else
                    {
                        // Each placeholder row has only LR set, leaving IDOC_ID empty. That empty
                        // id is what GetSelectedDocuments and gvLink_GroupRowExpanding treat as 0.
                        if (oDsPartDetails.Tables[0].Rows[0]["IS_DESIGN_DRIVEN"].ToString() == "1")
                        {
                            DataRow oDataRow = oDsPartDetails.Tables[1].NewRow();
                            oDataRow["LR"] = "LINK";
                            oDsPartDetails.Tables[1].Rows.Add(oDataRow);
                            // AcceptChanges marks the placeholder rows as unchanged so they are
                            // not seen as pending additions. When IS_DESIGN_DRIVEN is neither "1"
                            // nor "0", no rows are added.
                            oDsPartDetails.AcceptChanges();

                            oDataRow = oDsPartDetails.Tables[1].NewRow();
                            oDataRow["LR"] = "REFER";
                            oDsPartDetails.Tables[1].Rows.Add(oDataRow);
                            oDsPartDetails.AcceptChanges();
                        }
                        else if (oDsPartDetails.Tables[0].Rows[0]["IS_DESIGN_DRIVEN"].ToString() == "0")
                        {
                            DataRow oDataRow = oDsPartDetails.Tables[1].NewRow();
                            oDataRow["LR"] = "LINK";
                            oDsPartDetails.Tables[1].Rows.Add(oDataRow);
                            oDsPartDetails.AcceptChanges();

                            oDataRow = oDsPartDetails.Tables[1].NewRow();
                            oDataRow["LR"] = "REFER";
                            oDsPartDetails.Tables[1].Rows.Add(oDataRow);
                            oDsPartDetails.AcceptChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tcPartDetails_SelectedIndexChanged", this.Name, "PartDetails");
                }
                catch { }
            }
            finally
            {

            }

        }

        /// <summary>
        /// Opens the extend-to-plants dialog for this part and revision. Attributes are loaded on
        /// first use, and the dialog is told whether all mandatory attributes have values.
        /// </summary>
        private void nbiExtendPart_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            cPlant oPartToPlant = new cPlant(ref oTools);
            frmExtendPartToPlants oFrm;
            string sMessage = string.Empty;
            bool MandatoryEnterd = true;
            int iEnterd = -1;
            try
            {
                // Attributes are fetched only when oDsAttributes is still empty, and
                // iAttributeVisited is set to 1 to record the visit.
                if (oDsAttributes == null || oDsAttributes.Tables.Count == 0)
                {
                    ShowAttributes();
                    iAttributeVisited = 1;
                }
                // A -1 result from GetEditedAttribute ends the handler before the dialog opens.
                if (GetEditedAttribute() == -1)
                    return;

                    // The mandatory check runs only when the iPartStatus field is 0. In any other
                    // status MandatoryEnterd stays true.
                    if (iPartStatus == 0)
                    {
                        iEnterd = CheckMandatoryEntered(oDsAttributes, ref sErr);
                        if (iEnterd == -1)
                            MandatoryEnterd = false;
                    }


                    // The dialog gets the part id and the internal revision number iIntRevNo.
                    // MandatoryEntered must be set before ShowDialog so the dialog can read it.
                    oFrm = new frmExtendPartToPlants(ref oTools, iPartId, iIntRevNo);
                    oFrm.MandatoryEntered = MandatoryEnterd;
                    oFrm.ShowDialog();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiExtendPart_LinkClicked", this.Name, "PartDetails");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oFrm = null;
                oDocTools = null;
                oPartToPlant = null;
            }
        }

        /// <summary>
        /// Loads the attribute values of this part, object code 2 and iIntRevNo for
        /// oTools.miPlantID into the oDsAttributes field through the ref parameter.
        /// </summary>
        private void ShowAttributes()
        {
            cPlant oPartToPlant = new cPlant(ref oTools);
            try
            {
                iRet = oPartToPlant.GetAttributeValues(iPartId, 2, iIntRevNo, oTools.miPlantID, ref oDsAttributes, ref sErr);
                // Any result other than 1 is raised with sErr, shown and logged. oDsAttributes
                // keeps whatever GetAttributeValues left in it.
                if (iRet != 1)
                    throw (new Exception(sErr));
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowAttributes", this.Name, "PartDetails");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oPartToPlant = null;
            }

        }

        /// <summary>
        /// Returns -1 and sets sErr to M_6622 when any row of Tables[0] has MANDATORY = 1 and a
        /// null or empty CHAR_VALUE; otherwise returns 1.
        /// </summary>
        private int CheckMandatoryEntered(DataSet oDsAttributes, ref string sErr)
        {
            DataRow[] dRows;
            string sPartNumber = string.Empty;
            try
            {
                // A null DataSet or one with no tables counts as complete and returns 1.
                if (oDsAttributes != null && oDsAttributes.Tables.Count > 0)
                {
                    // With rows (MANDATORY 1, CHAR_VALUE "A"), (1, empty) and (0, null), only the
                    // second matches, so the result is -1.
                    dRows = oDsAttributes.Tables[0].Select("MANDATORY = 1 AND (CHAR_VALUE IS NULL OR CHAR_VALUE='')");
                    if (dRows.Length > 0)
                    {
                        sErr = MsgManager.GetMessage("M_6622");
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                // A filter error, such as a missing MANDATORY or CHAR_VALUE column, also returns
                // -1, with the exception text in sErr.
                sErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Copies VALUE from each row of oDsChanges.Tables[0] into the row of oDsDisplay.Tables[0]
        /// that has the same FIELD_NAME. The display set is then accepted so the copied values are
        /// not left as pending edits.
        /// </summary>
        private void GetChanges(ref DataSet oDsDisplay, DataSet oDsChanges)
        {
            DataRow[] dr = null;
            try
            {
                // Nothing is copied when the display table is empty. A null or tableless
                // oDsChanges throws, and the error is only logged.
                if (oDsDisplay != null && oDsDisplay.Tables.Count > 0 && oDsDisplay.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < oDsChanges.Tables[0].Rows.Count; i++)
                    {
                        
                            // Single quotes are doubled for the filter expression, so a name A'B
                            // becomes the filter FIELD_NAME='A''B'.
                            dr = oDsDisplay.Tables[0].Select("FIELD_NAME='" + oDsChanges.Tables[0].Rows[i]["FIELD_NAME"].ToString().Replace("'", "''") + "'");
                            // Only an exact single match is updated. A change whose name is
                            // missing or appears more than once in the display table is skipped.
                            if (dr.Length == 1)
                            {
                                dr[0]["VALUE"] = oDsChanges.Tables[0].Rows[i]["VALUE"];
                            }
                        
                    }
                    oDsDisplay.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch { }

            }
        }

    }
}
