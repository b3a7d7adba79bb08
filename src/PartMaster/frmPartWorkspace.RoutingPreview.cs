/*
 * Shows a routing preview for the part grid's current selection in the pWF panel, and handles the
 * forward, close, personal-folder and group expand/collapse actions. Selection changes and the
 * preview toggle lead to ShowWorkflowPane. It reads the single selected row, asks the workflow
 * layer whether the part has a route, and then either hosts a reusable frmWorkspacePreview inside
 * pWF or shows lblMessage. Shared form state ties these handlers together: iWSPreview as the
 * on/off switch, iRoutingID as the routing last shown, ofWFPreview as the hosted form, and
 * bReduced and iSpltDistance for the layout. The forward and close actions copy the selected grid
 * rows into a fresh table and pass it to workflow dialogs or CloseRoute, and every caller reports
 * a non-1 result through MsgManager messages.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using WMsg;
using WSecurity;
using Shared;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraLayout.Utils;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using System.IO;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;

namespace PartMaster
{
    public partial class frmPartWorkspace : Form, IPartWorkspace
    {
        #region "-- Routing Preview --"
        /// <summary>
        /// Builds the preview only when iWSPreview is 1 and exactly one grid row is selected. If
        /// iWSPreview is not 1, nothing is drawn, but the cache step at the end still runs with
        /// iRoutingId at -1, so iRoutingID becomes 0. Any exception is logged and swallowed, so a
        /// failed preview never escapes the selection event that called it.
        /// </summary>
        private void ShowWorkflowPane()
        {
            int iReturn = -1;
            string sRevisionBy = string.Empty;
            string sRefNo = string.Empty;
            bool bIsRouteExist = false;
            int iRoutingStatus = 0;

            int partID = 0;
            int iRoutingId=-1;

            GridView gvBugView = null;
            DataRow drFocusedRow = null;
            int[] iSelectedRows = null;
            DataRow[] dRows = null;
            // Receives a copy of the one selected row through Merge and is later handed to the
            // preview as its routing dataset. It is used only for the single-selection case.
            DataSet tempDataset = new DataSet();
            int guided = -1;

            try
            {
                if (iWSPreview == 1)
                {
                    // GetSelectedRows returns grid row handles. In DevExpress grids, group rows
                    // have negative handles.
                    iSelectedRows = (grdPart.FocusedView as ColumnView).GetSelectedRows();
                    dRows = new DataRow[iSelectedRows.Length];
                    // Only a selection of exactly one row gets a preview. With zero rows selected
                    // nothing here changes the pane, and gvPart_SelectionChanged shows the empty
                    // message for that case.
                    if (iSelectedRows.Length == 1)
                    {
                        dRows[0] = (grdPart.FocusedView as ColumnView).GetDataRow(iSelectedRows[0]);
                        tempDataset.Merge(dRows);

                        gvBugView = (GridView)grdPart.FocusedView;
                        // Reads the same row again through a GridView cast. If the focused view is
                        // not a GridView, the cast throws, and the outer catch logs it.
                        drFocusedRow = gvBugView.GetDataRow(gvBugView.GetSelectedRows()[0]);

                        if (drFocusedRow != null)
                        {
                            // When parsing fails, TryParse sets its out value to 0. So an empty or
                            // DBNull PART_ID gives partID 0, and a non-numeric GUIDED_UNGUIDED
                            // gives guided 0, replacing its starting value of -1.
                            int.TryParse(drFocusedRow["PART_ID"].ToString(), out partID);
                            int.TryParse(drFocusedRow["GUIDED_UNGUIDED"].ToString(), out guided);
                            if (drFocusedRow.Table.Columns.Contains("ROUTING_ID"))
                                int.TryParse(drFocusedRow["ROUTING_ID"].ToString(), out iRoutingId);
                            // Skips reloading when the focused row's routing matches the routing
                            // already shown. If the table has no ROUTING_ID column, iRoutingId
                            // stays -1 and the preview is always reloaded.
                            if (iRoutingId > 0 && iRoutingID == iRoutingId)
                                return;

                            // The part number is passed to the preview as its reference text.
                            sRefNo = drFocusedRow["PART_NO"].ToString();

                            Workflow.cWorkFlow ow = new Workflow.cWorkFlow(ref oTools);
                            // HasWorkFlow fills bIsRouteExist, iRoutingStatus and sRevisionBy by
                            // ref. Only the return code and bIsRouteExist decide what follows. A
                            // return of 0 or less leaves pWF showing whatever it showed before.
                            iReturn = ow.HasWorkFlow(partID, "PRT", ref bIsRouteExist, ref iRoutingStatus, ref sRevisionBy);


                            if (iReturn > 0)
                            {
                                if (bIsRouteExist)
                                {
                                    // The preview form is created once and kept in ofWFPreview.
                                    // Later selections reuse the same instance and only reassign
                                    // its inputs and reload it.
                                    if (ofWFPreview == null)
                                    {
                                        ofWFPreview = new Workflow.frmWorkspacePreview(ref oTools);
                                        // This is to clear the instance happened to be there every time it is opened again 
                                        // in the same form
                                        ofWFPreview.evtShowWorkflow -= new Workflow.frmWorkspacePreview.ShowWorkflow(ShowWorkflowFromPreviewPane);
                                        ofWFPreview.evtShowWorkflow += new Workflow.frmWorkspacePreview.ShowWorkflow(ShowWorkflowFromPreviewPane);                                    
                                    }
                                    
                                    // The row data, id, reference number, object type "PRT" and
                                    // guided flag are all assigned before LoadWF is called, so the
                                    // load works from this row's values.
                                    ofWFPreview.oDsWFRouting = tempDataset;
                                    ofWFPreview.iObjId = partID;
                                    ofWFPreview.sRefNo = sRefNo;
                                    ofWFPreview.sObjType = "PRT";
                                    ofWFPreview.isGuided = guided;
                                    ofWFPreview.LoadWF();
                                    // A Form is top-level by default, and WinForms refuses to
                                    // place a top-level form inside another control. Clearing
                                    // TopLevel and removing the border let the preview sit inside
                                    // pWF like an ordinary child control.
                                    ofWFPreview.FormBorderStyle = FormBorderStyle.None;
                                    ofWFPreview.TopLevel = false;
                                    // Clearing pWF removes the message label or any earlier
                                    // content before the preview form is parented and docked to
                                    // fill the panel.
                                    pWF.Controls.Clear();
                                    ofWFPreview.Parent = pWF;
                                    ofWFPreview.Dock = DockStyle.Fill;
                                    Utilities.DocumentTools ofDocTools = new Utilities.DocumentTools(ref oTools);
                                    // The page selection, zoom and inner splitter distance come
                                    // from fields on this form. The preview therefore reopens with
                                    // the same view settings each time a new row is shown.
                                    ofWFPreview.SelectedPreviewPageMain = sMainPage;
                                    ofWFPreview.SelectedPreviewPageSub = sSubPage;
                                    ofWFPreview.WFZoom = iWFZoom;
                                    ofWFPreview.SplitterDistance = sInternalSpliterDistance;
                                    // Show is called last, after the parent, dock and view
                                    // settings are in place.
                                    ofWFPreview.Show();

                                }
                                else if (!bIsRouteExist)
                                {
                                    // The single lblMessage control is moved into pWF after the
                                    // panel is cleared. This is how the same label serves every
                                    // "no preview" case.
                                    pWF.Controls.Clear();
                                    lblMessage.Parent = pWF;
                                    lblMessage.Text = "Selected item does not have a workflow.";
                                    lblMessage.Visible = true;
                                }
                            }
                        }
                    }
                    else if (iSelectedRows.Length > 1)
                    {
                        // When more than one row is selected, the message replaces any preview,
                        // and no workflow lookup is made.
                        pWF.Controls.Clear();
                        lblMessage.Parent = pWF;
                        lblMessage.Text = "Multiple items selected. Can't display preview.";
                        lblMessage.Visible = true;
                    }
                }
                // The shown routing is cached when a positive id was read; rows without a
                // routing reset the cached value to 0. The early return above skips this line,
                // leaving the cache unchanged.
                if (iRoutingId > 0)
                    iRoutingID = iRoutingId;
                else
                    iRoutingID = 0;
            }
            catch (Exception er)
            {
                try
                {
                    // The nested try means that a failure while logging is also swallowed, so this
                    // handler never rethrows.
                    oTools.ErrorLog(er.ToString(), er.Message, "", this.Name, "PartMaster");
                }
                catch
                {

                }
            }
            finally
            {
                
            }
        }

        /// <summary>
        /// Handles the preview form's evtShowWorkflow event. An operation of 1 runs Route, and 2
        /// forwards the selection with the same messages as the forward menu items. Any other value
        /// does nothing. Exceptions are logged only, with no message box.
        /// </summary>
        public void ShowWorkflowFromPreviewPane(int iOperation)
        {

            

            string sErr = string.Empty;

            try
            {
                
                if (iOperation == 1)
                {
                    Route();
                }
                else if (iOperation == 2)
                {
                    // ForwardPart returns 1 once a send dialog has been shown. Any other result
                    // shows a warning: the M_1308 text followed by sErr when sErr has text, or
                    // M_1307 alone when it is empty.
                    if (ForwardPart(ref sErr) != 1)
                    {
                        if (sErr.Length > 0)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_1308") + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_1307"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                    }
                }
            }
            catch (Exception Exp)
            {
                try
                {
                    oTools.ErrorLog(Exp.ToString(), Exp.Message, " ", this.Name, "PartWorkspace");
                }
                catch
                {
                }
            }
            finally
            {
                sErr = string.Empty;
            }


        }

        /// <summary>
        /// Applies the current iWSPreview value to the menu text, the tooltip, pWF visibility, the
        /// collapse state of the second splitter panel and iDisplayWorkflowPane. Any value other
        /// than 0 or 1 changes none of these.
        /// </summary>
        private void DispalyPreview()
        {
            string[] fieldValues = new string[1];
            string sValues = string.Empty;
            try
            {
                if (iWSPreview == 1)
                {
                    tsmPreviewOnOff.Text = "Preview Off";
                    tsmPreviewOnOff.ToolTipText = "Click here to turn off the preview.";
                    pWF.Visible = true;
                    spltMain.Panel2Collapsed = false;
                    iDisplayWorkflowPane = 1;
                    // The pane is made visible before ShowWorkflowPane runs, so turning the
                    // preview on fills it at once for the current selection.
                    ShowWorkflowPane();
                }
                else if (iWSPreview == 0)
                {
                    tsmPreviewOnOff.Text = "Preview On";
                    tsmPreviewOnOff.ToolTipText = "Click here to turn on the preview.";
                    pWF.Visible = false;
                    spltMain.Panel2Collapsed = true;
                    // Turning the preview off only hides and collapses the pane. ofWFPreview and
                    // iRoutingID keep their values.
                    iDisplayWorkflowPane = 0;
                }

            }
            catch (Exception Exp)
            {
                try
                {
                    oTools.ErrorLog(Exp.ToString(), Exp.Message, " ", this.Name, " Part");
                }
                catch
                {
                }
            }
            finally
            {

            }

        }
        
        /// <summary>
        /// Reapplies the current preview state without changing it, unlike tsmPreviewOnOff_Click,
        /// which flips iWSPreview first.
        /// </summary>
        private void tsmWFPane_Click(object sender, EventArgs e)
        {
            DispalyPreview();
        }

        /// <summary>
        /// Toggles pWF. Showing it restores the saved splitter position, and hiding it saves that
        /// position, moves the splitter to 750 and locks it.
        /// </summary>
        private void tsbUpDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (pWF.Visible == false)
                {
                    pWF.Visible = true;
                    // The restored distance is capped at 320. A saved value of 280 is used as it
                    // is, while a saved 500 becomes 320.
                    if (iSpltDistance < 320)
                    {
                        spltMain.SplitterDistance = iSpltDistance;
                    }
                    else
                    {
                        spltMain.SplitterDistance = 320;
                    }
                    spltMain.IsSplitterFixed = false;// Unlock splitter.
                }
                else
                {
                    pWF.Visible = false;
                    // The current distance is saved before the splitter is moved to 750, so the
                    // next show can restore it. SetSplitterDistance also reads iSpltDistance.
                    iSpltDistance = spltMain.SplitterDistance;
                    spltMain.SplitterDistance = 750;
                    spltMain.IsSplitterFixed = true;// Lock splitter.
                }
            }
            catch (Exception Exp)
            {
                try
                {
                    oTools.ErrorLog(Exp.ToString(), Exp.Message, " ", this.Name, " Part");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Refreshes the preview on every selection change while the preview is on. Only the first
        /// selected handle is checked: a data row (handle of 0 or more) triggers ShowWorkflowPane,
        /// and a group row (negative handle) resets state and shows the empty message.
        /// </summary>
        private void gvPart_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {

            try
            {
                int[] iSelectedRows = (grdPart.FocusedView as ColumnView).GetSelectedRows();

                if (iWSPreview == 1 && iSelectedRows.Length > 0)
                {

                    if (iSelectedRows[0] >= 0)
                    {
                        ShowWorkflowPane();
                        // Focus is handed back to the grid so that it stays there after the
                        // preview form has been rebuilt inside pWF.
                        grdPart.FocusedView.Focus();
                    }
                    else
                    {
                        iObjID = 0;
                        // Resetting iRoutingID to 0 keeps ShowWorkflowPane's same-routing early
                        // return from skipping the next routed row that is selected.
                        iRoutingID = 0;
                        pWF.Controls.Clear();
                        lblMessage.Parent = pWF;
                        lblMessage.Visible = true;
                        lblMessage.Enabled = true;
                        lblMessage.Text = "No Preview Available.";
                    }
                }
                // This check is separate from the one above and runs even when the preview is off,
                // so an empty selection always clears pWF and resets iObjID and iRoutingID.
                if (iSelectedRows == null || iSelectedRows.Length == 0)
                {
                    iObjID = 0;
                    iRoutingID = 0;
                    pWF.Controls.Clear();
                    lblMessage.Parent = pWF;
                    lblMessage.Visible = true;
                    lblMessage.Enabled = true;
                    lblMessage.Text = "No Preview Available.";
                }
            }
            catch (Exception Exp)
            {
                try
                {
                    oTools.ErrorLog(Exp.ToString(), Exp.Message, " ", this.Name, " Part");
                }
                catch
                {
                }
            }
            finally
            {

            }


        }

        #endregion


        #region "-- Navbar events--"

        /// <summary>
        /// Switches gvPart between a compact layout and its full layout as the grid panel crosses
        /// oTools.PanelWidth. bReduced makes each switch happen once per crossing rather than on
        /// every resize. A width exactly equal to PanelWidth matches neither branch and keeps the
        /// current mode. Nothing happens when oDsParts or the grid has no rows.
        /// </summary>
        private void spltMain_Panel1_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (oDsParts != null && oDsParts.Tables.Count > 0 && oDsParts.Tables[0].Rows.Count > 0)
                {

                    if (this.grdPart != null && this.gvPart != null && this.gvPart.RowCount > 0)
                    {
                        if (spltMain.Panel1.Width < oTools.PanelWidth && bReduced == false)
                        {
                            this.gvPart.OptionsMenu.EnableColumnMenu = false;
                            if (iAdvancedView == 1)
                                this.gvPart.OptionsView.ColumnAutoWidth = true;
                            bReduced = true;
                            this.gvPart.RowHeight = 35;
                            this.gvPart.OptionsView.ShowAutoFilterRow = false;
                            // The full layout is saved to PartPreviewCache.xml in the application
                            // startup folder before the columns are hidden. The widening branch
                            // restores it from that file.
                            this.gvPart.SaveLayoutToXml(System.Windows.Forms.Application.StartupPath + "\\PartPreviewCache.xml");

                            // Setting VisibleIndex to -1 hides every column. After that, only
                            // LINK_REFER, MERGE_MESSAGE and SENT_DATE are shown again, in that
                            // order.
                            for (int i = 0; i < this.gvPart.Columns.Count; i++)
                            {
                                this.gvPart.Columns[i].VisibleIndex = -1;
                            }

                            this.gvPart.Columns["LINK_REFER"].VisibleIndex = 0;
                            this.gvPart.Columns["MERGE_MESSAGE"].VisibleIndex = 1;
                            this.gvPart.Columns["SENT_DATE"].VisibleIndex = 2;
                        }
                        else if (spltMain.Panel1.Width > oTools.PanelWidth && bReduced == true)
                        {
                            this.gvPart.OptionsMenu.EnableColumnMenu = true;
                            bReduced = false;
                            // In DevExpress grids, a RowHeight of -1 returns rows to automatic
                            // height, undoing the fixed 35 used by the compact layout.
                            this.gvPart.RowHeight = -1;
                            this.gvPart.OptionsView.ShowAutoFilterRow = true;

                            // The layout is restored only when the cache file exists. Without it,
                            // the compact column set stays in place, and only the menu, filter row
                            // and height options are reset.
                            if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\PartPreviewCache.xml"))
                                this.gvPart.RestoreLayoutFromXml(System.Windows.Forms.Application.StartupPath + "\\PartPreviewCache.xml");

                            // ColumnAutoWidth is turned back off only in advanced view, which
                            // mirrors the compact branch that turned it on only in advanced view.
                            if (iAdvancedView == 1)
                                this.gvPart.OptionsView.ColumnAutoWidth = false;
                        }
                    }
                }
            }
            catch (Exception Exp)
            {
                try
                {
                    oTools.ErrorLog(Exp.ToString(), Exp.Message, " ", this.Name, " Part");
                }
                catch
                {
                }
            }
            finally
            {

            }
        }

        private void tsmExpandAll_Click(object sender, EventArgs e)
        {
            ExpandAllGroup();
        }

        private void tsmCollapseAll_Click(object sender, EventArgs e)
        {
            CollpaseAllGroup();
        }

        private void monbiCollapseAll_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            CollpaseAllGroup();
        }

        private void monbiExplandAll_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ExpandAllGroup();
        }

        /// <summary>
        /// Groups are expanded only when the focused view is named gvPart. CollpaseAllGroup, by
        /// contrast, acts on gvPart without that check.
        /// </summary>
        private void ExpandAllGroup()
        {
            try
            {
                if(grdPart.FocusedView.Name=="gvPart")
                gvPart.ExpandAllGroups();
                
            }
            catch(Exception Exp)
            {
                try
                {
                    oTools.ErrorLog(Exp.ToString(), Exp.Message, " ", this.Name, " Part");
                }
                catch
                {
                }
            }
            finally
            {

            }
        }
        private void CollpaseAllGroup()
        {
            try
            {
                gvPart.CollapseAllGroups();
                
            }
            catch (Exception Exp)
            {
                try
                {
                    oTools.ErrorLog(Exp.ToString(), Exp.Message, " ", this.Name, " Part");
                }
                catch
                {
                }
            }
            finally
            {

            }
        }
        /// <summary>
        /// This is the nav bar version of tsmForward_Click. A failed result from ForwardPart and an
        /// exception thrown by it both show M_1308 with the detail text, or M_1307 when there is no
        /// text. Exceptions are also logged.
        /// </summary>
        private void monbiForward_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            string sErr = string.Empty;
            try
            {

                if (ForwardPart(ref sErr) != 1)
                {
                    if (sErr.Length > 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1308") + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1307"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }
            }
            catch (Exception Exp)
            {
                if (Exp.Message.Length > 0)
                    MessageBox.Show(MsgManager.GetMessage("M_1308") + Exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    MessageBox.Show(MsgManager.GetMessage("M_1307"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Exp.ToString(), Exp.Message, " ", this.Name, " Part");
                }
                catch
                {
                }
            }
            finally
            {

            }
        }

        /// <summary>
        /// The nav bar close action. ClosePart failures show M_1193 with sErr, or M_1192 when sErr
        /// is empty. Exceptions show the same messages and are then logged.
        /// </summary>
        private void monbiClose_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            string sErr = string.Empty;
            
            try
            {
                if (ClosePart(ref sErr) != 1)
                {
                    if (sErr.Length > 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1193") + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1192"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }
               
            }
            catch (Exception Exp)
            {
                if (Exp.Message.Length > 0)
                    MessageBox.Show(MsgManager.GetMessage("M_1193") + Exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    MessageBox.Show(MsgManager.GetMessage("M_1192"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Exp.ToString(), Exp.Message, " ", this.Name, " Part");
                }
                catch
                {
                }
            }
            finally
            {

            }
        }
        #endregion

        #region " Shortcut menu actions"
        /// <summary>
        /// This function takes the objects and forward it to the recipient
        /// </summary>
        private int ForwardPart(ref string rsErr)
        {
            // ForwardPart has no catch block, so its exceptions reach the calling handler, which
            // shows and logs them. It returns 1 once either send dialog has been shown, whatever
            // the user then does in it. It returns -1 with the M_6327 text in rsErr when no data
            // rows are selected.
            DataSet oDsDocs = new DataSet();
            DataRow dr;
            Workflow.frmSendObject ofrmObjFWD = null;
            int iReturn = -1;
            try
            {
                // The preview is given only for the first selected item, not for all the selected
                CheckAndUpdateReadStatus();

                // Get Selected Rows
                int[] iSelectedRows = (grdPart.FocusedView as ColumnView).GetSelectedRows();

                // An empty selection skips collection. oDsDocs then keeps no tables, and the check
                // after this block fails.
                if (iSelectedRows.Length > 0)
                {
                    int imgCount = 0;

                    for (int j = 0; j < iSelectedRows.Length; j++)
                    {
                        if (iSelectedRows[j] < 0)
                        {
                            continue;
                        }
                        else
                            imgCount++;
                    }

                    // Negative handles, which are group rows, are skipped. The first data row
                    // replaces oDsDocs with a schema-only clone of oDsParts, so imported rows go
                    // into Tables[0] with the same columns. For example, handles {-1, 3, 7} import
                    // two rows.
                    for (int i = 0; i < iSelectedRows.Length; i++)
                    {
                        if (iSelectedRows[i] < 0)
                        {
                            continue;
                        }
                        dr = (grdPart.FocusedView as ColumnView).GetDataRow(iSelectedRows[i]);
                        if (dr != null)
                        {
                            if (oDsDocs.Tables.Count == 0)
                            {
                                oDsDocs = oDsParts.Clone();
                            }
                            oDsDocs.Tables[0].ImportRow(dr);
                        }
                    }
                    // AcceptChanges marks the imported rows as unchanged before they are handed to
                    // the dialogs.
                    oDsDocs.AcceptChanges();
                }
                if (oDsDocs == null || oDsDocs.Tables.Count <= 0 || oDsDocs.Tables[0].Rows.Count <= 0)
                {
                    //Invalid Selection !! Selected items not available
                    rsErr = MsgManager.GetMessage("M_6327");
                    return iReturn;
                }
                // Two or more rows go to frmSendTo as one set of "PRT" objects. Exactly one row
                // goes to frmSendObject below. The two count checks cannot both be true.
                if (oDsDocs.Tables[0].Rows.Count > 1)
                {
                    Workflow.frmSendTo ofrmWFTo = new Workflow.frmSendTo(ref oTools, ref oDsDocs, "PRT", false);
                    ofrmWFTo.ShowDialog();
                    iReturn = 1;
                }
                if (oDsDocs.Tables[0].Rows.Count == 1)
                {
                    ofrmObjFWD = new Workflow.frmSendObject(ref oTools);
                    ofrmObjFWD.WSDetails = oDsDocs;
                    // The single-row dialog receives the one-row dataset as WSDetails and uses the
                    // oneforall send option.
                    ofrmObjFWD.SendOption = Workflow.cWorkFlow.SendOption.oneforall;
                    ofrmObjFWD.ShowDialog();
                    iReturn = 1;
                }
            }
            finally
            {
                oDsDocs = null;
                dr = null;
            }
            return iReturn;
        }

        /// <summary>
        /// Closes the routes of the selected rows through CloseRoute. A view with no rows returns 1
        /// at once, so callers show no message. The view's DataSource must be a DataView for the
        /// schema copy to work. This method has no catch block, so exceptions reach the caller.
        /// </summary>
        private int ClosePart(ref string rsErr)
        {
            GridView oView = null;
            Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
            DataRow dr;
            DataTable dt = new DataTable();
            int iReturn = -1;
            try
            {

                oView = (GridView)grdPart.FocusedView;
                if (oView.RowCount <= 0)
                    return 1;
                int[] iSelectedRows = new int[oView.GetSelectedRows().Length];
                iSelectedRows = oView.GetSelectedRows();
                // ToTable().Clone() copies only the column schema of the view's data. Rows.Clear
                // keeps the table empty before the selected rows are imported.
                dt = ((DataView)oView.DataSource).ToTable().Clone();
                dt.Rows.Clear();
                for (int i = 0; i < iSelectedRows.Length; i++)
                {
                    // For group-row handles GetDataRow gives null, so those rows are left out of
                    // the table.
                    dr = oView.GetDataRow(iSelectedRows[i]);
                    if (dr != null)
                    {
                        dt.ImportRow(dr);
                    }
                }
                dt.AcceptChanges();
                if (dt != null && dt.Rows.Count > 0)
                {
                    // The workspace is refreshed only when CloseRoute returns 1. Otherwise iReturn
                    // stays -1, and rsErr holds whatever CloseRoute wrote to it.
                    if (oWF.CloseRoute(dt, ref rsErr) == 1)
                    {
                        RefreshWorkspace();
                        iReturn = 1;
                    }
                }
                else
                {
                    //Invalid Selection !! Selected items not available
                    rsErr = MsgManager.GetMessage("M_6703");
                    return iReturn;
                }
            }
            finally
            {
                oWF = null;
                dr = null;
                dt = null;
                oView = null;
            }
            return iReturn;
        }
        #endregion

        #region " Shortcut menu events"

        /// <summary>
        /// The context-menu forward action. It uses the same message handling as
        /// monbiForward_LinkClicked.
        /// </summary>
        private void tsmForward_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                if (ForwardPart(ref sErr) != 1)
                {
                    if (sErr.Length > 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1308") + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1307"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }
            }
            catch (Exception Exp)
            {
                if (Exp.Message.Length > 0)
                    MessageBox.Show(MsgManager.GetMessage("M_1308") + Exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    MessageBox.Show(MsgManager.GetMessage("M_1307"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Exp.ToString(), Exp.Message, " ", this.Name, " Part");
                }
                catch
                {
                }
            }
            finally
            {

            }
        }

        /// <summary>
        /// The context-menu close action. It mirrors monbiClose_LinkClicked message for message.
        /// </summary>
        private void tsmClose_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            
            try
            {
                if (ClosePart(ref sErr) != 1)
                {
                    if (sErr.Length > 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1193") + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1192"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }
                
            }
            catch (Exception Exp)
            {
                if (Exp.Message.Length > 0)
                    MessageBox.Show(MsgManager.GetMessage("M_1193") + Exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    MessageBox.Show(MsgManager.GetMessage("M_1192"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Exp.ToString(), Exp.Message, " ", this.Name, " Part");
                }
                catch
                {
                }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Collects the distinct PART_ID values of the selected rows and opens the personal folder
        /// list for them. For example, selected rows with ids 5, 5 and 9 give the array {5, 9}.
        /// </summary>
        private void tsmSendToPFolder_Click(object sender, EventArgs e)
        {
            try
            {
                ArrayList oArrayList = new ArrayList();
                GridView View = null;
                DataRow drSelected = null;

                View = (GridView)grdPart.FocusedView;
                int[] iSelectedRows = View.GetSelectedRows();

                int cnt = iSelectedRows.Length;
                for (int iLoop = 0; iLoop < cnt; iLoop++)
                {
                    drSelected = View.GetDataRow(View.GetSelectedRows()[iLoop]);
                    // ArrayList.Contains compares boxed ints by value, which is how duplicate part
                    // ids are skipped.
                    if (!oArrayList.Contains(Convert.ToInt32(drSelected["PART_ID"].ToString())))
                    {
                        oArrayList.Add(Convert.ToInt32(drSelected["PART_ID"].ToString()));
                    }
                }

                int[] iObjectArray = new int[oArrayList.Count];
                oArrayList.CopyTo(iObjectArray);

                DataSet ods = new DataSet();
                int iReturn = -1;
                string sErr = string.Empty;
                Utilities.frmPersonalFolderList oFrm = new Utilities.frmPersonalFolderList(ref oTools, ref iObjectArray);
                oFrm.getFolderType = 2; //0--> none specified 1--> RAD 2--> Part
                // GetPFolderList fills ods and sErr. The dialog opens only when it returns 1 and
                // ods has at least one row. An empty result shows the M_4022 information message
                // instead.
                iReturn = oFrm.GetPFolderList(ref ods, ref sErr);
                if (iReturn == 1)
                {
                    if (ods == null || ods.Tables.Count < 1 || ods.Tables[0].Rows.Count < 1)
                    {
                        //Invalid Selection !! Selected item are not available to copy
                        MessageBox.Show(MsgManager.GetMessage("M_4022"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    oFrm.ShowDialog();
                }
                else
                {
                    // A result other than 1 is thrown as an exception carrying sErr. The empty
                    // catch below then ends the handler without showing a message or writing to
                    // the log.
                    throw (new Exception(sErr));
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Flips iWSPreview between 1 and 0, leaving any other value unchanged, and then has
        /// DispalyPreview apply the result to the UI.
        /// </summary>
        private void tsmPreviewOnOff_Click(object sender, EventArgs e)
        {
            if (iWSPreview == 1)
            {
                iWSPreview = 0;
            }
            else if (iWSPreview == 0)
            {
                iWSPreview = 1;
            }

            DispalyPreview();


        }
        /// <summary>
        /// Sets the pane from iShowWFPane. A value of 0 hides it, 1 shows it at the saved
        /// iSpltDistance, and any other value hides it and expands the navigation pane. Errors are
        /// shown to the user and also logged.
        /// </summary>
        public void SetSplitterDistance()
        {

            try
            {
                if (iShowWFPane == 0)
                {
                    pWF.Visible = false;
                    spltMain.Panel2Collapsed = true;
                    iDisplayWorkflowPane = 0;
                }
                else if (iShowWFPane == 1)
                {
                    spltMain.Panel2Collapsed = false;
                    pWF.Visible = true;
                    // The splitter is positioned after the panel is un-collapsed, so the saved
                    // distance applies to a visible second panel.
                    spltMain.SplitterDistance = iSpltDistance;
                    iDisplayWorkflowPane = 1;
                }
                else
                {
                    pWF.Visible = false;
                    spltMain.Panel2Collapsed = true;
                    iDisplayWorkflowPane = 0;
                    nbcContainer.OptionsNavPane.NavPaneState = NavPaneState.Expanded;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "SetSplitterDistance", this.Name, "PartWorkspace");
                }
                catch
                {
                }
            }


        }

        /// <summary>
        /// Follows the standard Windows Forms dispose pattern. Designer-created components are
        /// disposed only on an explicit dispose, and then the base Form releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
