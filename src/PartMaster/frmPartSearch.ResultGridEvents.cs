/*
 * Handles user actions on the part search form's two result views, the grid grdSR (main view
 * gridViewSR) and the tree list xtlSR: opening a part, Shift+double-click user lookups, context
 * menu set-up, Revise, Export, Enter-to-search in the filter editors, and the toolbar window
 * buttons. Several handlers share form fields rather than passing values. The tooltip handler sets
 * sControl to "GRID" or "TREELIST" while the mouse is over a view, and the context menu and Revise
 * read it to decide which view's selection to use. gridViewSR_KeyDown and KeyUp keep bShift, and
 * gridViewSR_MouseDown stores the last mouse event in oMEA, which gridViewSR_DoubleClick needs for
 * the click position. Export and Revise log failures through oTools.ErrorLog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;

using Utilities;

using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

namespace PartMaster
{
	public partial class frmPartSearch : System.Windows.Forms.Form
	{
        /// <summary>
        /// Opens the first selected row of the focused grid view as a part. The row supplies
        /// PART_ID, PLANT_ID and PART_NO. In select-only mode the selection is handed to
        /// SelectParts. Otherwise a frmPartDetails window is opened in the same MDI parent. Any
        /// exception, including having no selected row, is caught and the double-click does
        /// nothing.
        /// </summary>
        private void grdSR_DoubleClick(object sender, System.EventArgs e)
		{
           
            string sPartMasterFormName = "";
            int intPartID=0;
            int nPlantID = 0;
            string sPartNo = string.Empty;


            // A one-element array that holds the single row read from the view.
            DataRow[] drPartHeader = new DataRow[1];


           

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView viewSR = (DevExpress.XtraGrid.Views.Grid.GridView)this.grdSR.FocusedView;

                // GetSelectedRows()[0] is the first selected row, which need not be the row under
                // the mouse. With no selection the index throws and the empty catch ends the
                // handler.
                drPartHeader[0] = viewSR.GetDataRow(viewSR.GetSelectedRows()[0]);
                // DBNull.ToString() gives an empty string, and Convert.ToInt32 throws on it or on
                // any non-numeric text, so such rows open nothing.
                intPartID = Convert.ToInt32(drPartHeader[0]["PART_ID"].ToString());
                // On failure TryParse sets nPlantID to 0, so a blank PLANT_ID becomes plant 0
                // rather than an error.
                int.TryParse(drPartHeader[0]["PLANT_ID"].ToString(), out nPlantID);

                sPartNo = drPartHeader[0]["PART_NO"].ToString();



                // Rows with a part ID of 0 or below are ignored, and so is Shift+double-click, which
                // gridViewSR_DoubleClick answers with the user's details (as the tree list does).
                if (intPartID > 0 && bShift == false)
                {

                    // When the form is used only to search and select (flag equals 1), the chosen
                    // parts are returned through SelectParts and no details window is opened.
                    if (iCalledForSerachAndSelectDataOnly == 1)
                    {
                        SelectParts();
                        return;
                    }


                    bool blnOperationCancel = true;

                    // The window title is built from the part number, so part "A100" gets the
                    // title "Part-A100". The same text is passed to Shared.UIOperations.Load as
                    // its key.
                    frmPartDetails frmVPD = new frmPartDetails(intPartID, ref this.oTools);
                    frmVPD.Text = "Part-" + sPartNo;
                    Shared.UIOperations.Load(frmVPD.Text, frmVPD, ref blnOperationCancel);

                    // Using this form's MdiParent makes the details window a sibling in the same
                    // MDI container. PlantID is set before Show so it is in place when the window
                    // first appears.
                    frmVPD.MdiParent = this.MdiParent;
                    frmVPD.PlantID = nPlantID;
                    frmVPD.Show();
                }
            }
            catch (Exception)
            {
            }
		}

        /// <summary>
        /// Runs on every activation, not only the first: the window is repositioned and the default
        /// result count is reloaded each time the form gains focus.
        /// </summary>
        private void frmPartSearch_Activated(object sender, System.EventArgs e)
        {
           

            this.PositionWindow();

            Load_DefaultNumberOfSearchResults();   
        }

        /// <summary>
        /// Sets up the result context menu from the current selection in whichever view sControl
        /// names. It needs exactly one selected item with a part ID of 1 or more. If that check
        /// fails it returns early and leaves the items' enabled and visible states as they were at
        /// the previous opening; the menu still opens because e.Cancel is never set.
        /// </summary>
        private void cmnuAAP_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                int nPartID = 0;
                string nHasProcessStructure = string.Empty;

                // sControl is only set by toolTipController_GetActiveObjectInfo while the mouse
                // hovers a view. If it holds neither value, both branches are skipped and the
                // enabling logic below runs directly.
                if (sControl == "TREELIST")
                {
                    if (xtlSR.Selection.Count != 1)
                        return;

                    // Casting the cell to object before ToString works for any column type. A
                    // failed parse leaves nPartID 0, which is still stored in iSelectedPartID
                    // before the range check.
                    int.TryParse(((object)xtlSR.Selection[0]["PART_ID"]).ToString(), out nPartID);
                    iSelectedPartID = nPartID;

                    // IDs below 1 stop here, before any menu item state is changed.
                    if (nPartID < 1)
                        return;
                }
                else if (sControl == "GRID")
                {
                    // FocusedView can be a detail view as well as gridViewSR, and the cast assumes
                    // it is a GridView.
                    DevExpress.XtraGrid.Views.Grid.GridView viewDoc = (DevExpress.XtraGrid.Views.Grid.GridView)this.grdSR.FocusedView;

                    if (viewDoc.SelectedRowsCount != 1)
                        return;

                    DataRow drResult = viewDoc.GetDataRow(viewDoc.GetSelectedRows()[0]);
                    if (drResult == null)
                        return;

                    iSelectedPartID = nPartID;


                    // PART_ID is parsed the same way as in the tree list branch, so a blank or
                    // non-numeric ID gives 0 and is rejected below.
                    int.TryParse(drResult["PART_ID"].ToString(), out nPartID);
                    iSelectedPartID = nPartID;

                    // Integrate Process Structure
                    if (this.oTools.IntegrateProcessStructure == 1)
                        nHasProcessStructure = drResult["PROCESS_EXISTS"].ToString();
                        
                    if (nPartID < 1)
                        return;
                }


                // In both modes the enabled states are based on xtlSR alone. Export, Fasttrack and
                // Revise need at least one tree node. BOM Properties, Part Properties and View BOM
                // also need exactly one selected tree node.
                if (this.xtlSR.Nodes.Count > 0)
                {
                    this.tsmExport.Enabled = true;
                    this.tsmFasttrack.Enabled = true;
                    this.tsmRevise.Enabled = true;

                    if (this.xtlSR.Selection.Count != 1)
                    {
                        this.tsmBOMProperties.Enabled = false;
                        this.tsmPartProperties.Enabled = false;
                        this.tsmViewBOM.Enabled = false;
                    }
                    else
                    {
                        this.tsmBOMProperties.Enabled = true;
                        this.tsmPartProperties.Enabled = true;
                        this.tsmViewBOM.Enabled = true;
                    }
                }
                else
                {
                    this.tsmExport.Enabled = false;
                    this.tsmFasttrack.Enabled = false;
                    this.tsmRevise.Enabled = false;

                    this.tsmBOMProperties.Enabled = false;
                    this.tsmPartProperties.Enabled = false;
                    this.tsmViewBOM.Enabled = false;
                }

                // Integrate Process Structure
                if (this.oTools.IntegrateProcessStructure == 1)
                {
                    // The process structure item's visibility follows
                    // oTools.IntegrateProcessStructure at each opening, so a change to that
                    // setting shows up the next time the menu opens.
                    this.tsmViewProcessStructure.Visible = true;
                }
                else
                {
                    this.tsmViewProcessStructure.Visible = false;
                }

            }
            catch (Exception exc)
            {
                // Errors are shown with only the exception message, without a caption or icon, and
                // are not logged.
                System.Windows.Forms.MessageBox.Show(exc.Message);
            }
        }


        /// <summary>
        /// Runs the result export through PartSearchExport(true). A failure is logged but not shown
        /// to the user.
        /// </summary>
        private void tsmExport_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.PartSearchExport(true);

            }
            catch (Exception exc)
            {
                try
                {
                    // If logging itself throws, that exception is swallowed so the handler never
                    // fails.
                    this.oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "PartMaster");
                }
                catch{}
            }
            finally
            {
                // The cursor is reset in finally, so it returns to the default on success and on
                // failure.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        /// <summary>
        /// Every *_KeyDown handler from here to the end of the group behaves the same way. Return
        /// runs SearchParts with the current filter values, and other keys are left to the editor.
        /// e.Handled is not set, so the editor also receives Return.
        /// </summary>
        private void riTxtEditPartNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riTxtEditPartDesc_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riTxtEditPartLongDesc_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riBtnEditGenoKey_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        /// <summary>
        /// KeyCode leaves out modifier keys, so Shift+Enter or Ctrl+Enter also start a search from
        /// these editors.
        /// </summary>
        private void riTxtEditRevNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riBtnEditUOM_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riBtnEditSource_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riBtnEditVendor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riBtnEditPartType_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riCboEditStatus_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riCboExtendedStatus_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riCboPlantCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        /// <summary>
        /// The check editors use the same rule, so pressing Return while one has focus searches
        /// without toggling it.
        /// </summary>
        private void richkEditUnderRev_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void richkEditDesignDriven_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void richkEditConfigurable_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void richkEditAppReq_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void richkEditCirRefReq_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void richkEditAssembly_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void richkEditShowAllPlantsData_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void richkEditWFReq_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riBtnEditWFTeam_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riTxtEditOldPartNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        /// <summary>
        /// Date editors search on Return using whatever value the editor holds at that moment.
        /// </summary>
        private void riDtEditEndOfLife_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riBtnEditCreatedBy_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riDtEditCreatedStart_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riDtEditCreatedEnd_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }

        private void riBtnEditEditedBy_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riDtEditEditStart_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riDtEditEditEnd_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riBtnEditApprovedBy_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riDtEditApproveStart_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riDtEditApproveEnd_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riBtnEditReleasedBy_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riDtEditReleaseStart_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riDtEditReleaseEnd_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riBtnEditRevisedBy_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riDtEditRevisedStart_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riDtEditRevisedEnd_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riBtnEditRejectBy_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riDtEditRejectStart_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riDtEditRejectEnd_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riBtnEditObsolateBy_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riDtEditObsolateStart_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riDtEditObsolateEnd_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riBtnEditRevokedBy_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riDtEditRevokedStart_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riDtEditRevokedEnd_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riTxtEditCollbPartNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        /// <summary>
        /// The cost spin editor follows the same pattern. Up and down keys fall through unchanged.
        /// </summary>
        private void riSpnEditCost_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
        private void riBtnEditShape_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.SearchParts();
            }
        }
     

      



        /// <summary>
        /// Minimises the form and then hides it, so it leaves the screen until tsnRestore_Click
        /// makes it visible again. This button is shown only while the form is maximised (see
        /// frmPartSearch_Resize).
        /// </summary>
        private void toolStripButton3_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
                this.Hide();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Brings a hidden or minimised form back. It sets Normal state, makes it visible, sets
        /// TopMost so it stays above other windows, then repaints and raises it.
        /// </summary>
        private void tsnRestore_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                this.Visible = true;
                this.TopMost = true;
                this.Refresh();
                this.BringToFront();
            }
            catch (Exception)
            {
                // It is ok if this fails
            }

        }

        /// <summary>
        /// Closes the search window. The first try stops and clears the background thread newThrd
        /// if it is still running, and drops the mt reference. The separate second try lets the
        /// form still close or hide if that cleanup throws.
        /// </summary>
        private void tsbClosePart_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (newThrd != null)
                {
                    if (newThrd.IsAlive)
                    {
                        newThrd.Abort();
                        newThrd = null;
                    }
                }
                if (mt != null)
                {
                    mt = null;
                }
            }
            catch { }
            try
            {
                // With iMDI_ChildMode 0 the form is closed; any other value only hides it, so the
                // same instance can be shown again.
                if (iMDI_ChildMode == 0)
                    this.Close();
                else
                    this.Hide();
            }
            catch{}
        }

        /// <summary>
        /// The three toolbar window buttons (hide, restore, close) are shown only while the form is
        /// maximised; in any other state they are hidden.
        /// </summary>
        private void frmPartSearch_Resize(object sender, System.EventArgs e)
        {
            if (this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
            {
                this.toolStripButton3.Visible = true;
                this.tsnRestore.Visible = true;
                this.tsbClosePart.Visible = true;
            }
            else
            {
                this.toolStripButton3.Visible = false;
                this.tsnRestore.Visible = false;
                this.tsbClosePart.Visible = false;
            }


            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo viewinfo;
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo cellinfo;
            DataRow[] dr;
        }


        /// <summary>
        /// Supplies tooltips for the grid and tree list cells. As a side effect it records which
        /// view the mouse is over in sControl, which the context menu and Revise read later. The
        /// whole body is wrapped in an empty catch, so a failure only means no tooltip.
        /// </summary>
        private void toolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            try
            {
                string strTooltipMessage = string.Empty;
                DevExpress.Utils.ToolTipControlInfo tip = null;

                if ((object)e.SelectedControl == (object)this.grdSR)
                {
                    // sControl is set as soon as the mouse is over the grid, even if the hit test
                    // below finds no cell.
                    sControl = "GRID";

                    DataRow dr;
                    object info;

                    // GetViewAt returns the view under the mouse, which may be a detail view. A
                    // null result means no view is there.
                    DevExpress.XtraGrid.Views.Grid.GridView view = (this.grdSR.GetViewAt(e.ControlMousePosition)) as DevExpress.XtraGrid.Views.Grid.GridView;
                    if (view == null)
                        return;

                    DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
                    // Only data cells get tooltips; headers, group rows and empty space fall
                    // through with e.Info unset.
                    if (hitInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell)
                    {
                        if (hitInfo.Column == gcCreatedBy || hitInfo.Column == gcReleasedBy || hitInfo.Column == gcApprovedBy || hitInfo.Column == gcLastEditedBy || hitInfo.Column == gcRejectedBy || hitInfo.Column == gcRevisedBy || hitInfo.Column == gcObsolatedBy)
                        {
                            // The hit-test text is used as the tooltip's identifying object, so
                            // every grid cell passes the same value.
                            info = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);

                            // Checking is there any value
                            if (hitInfo.Column == gcCreatedBy)
                            {
                                // The empty if body is intentional: a user column gets the hint
                                // only when its row exists and the cell is non-empty (DBNull reads
                                // as ""), otherwise the handler returns with no tooltip.
                                if (dr != null && dr["CREATED_BY"].ToString() != string.Empty)
                                { }
                                else
                                    return;
                            }
                            else if (hitInfo.Column == gcReleasedBy)
                            {
                                if (dr != null && dr["RELEASED_BY"].ToString() != string.Empty)
                                { }
                                else
                                    return;
                            }
                            else if (hitInfo.Column == gcApprovedBy)
                            {
                                if (dr != null && dr["APPROVED_BY"].ToString() != string.Empty)
                                { }
                                else
                                    return;
                            }
                            else if (hitInfo.Column == gcLastEditedBy)
                            {
                                if (dr != null && dr["LAST_EDITED_BY"].ToString() != string.Empty)
                                { }
                                else
                                    return;
                            }
                            else if (hitInfo.Column == gcRejectedBy)
                            {
                                if (dr != null && dr["REJECTED_BY"].ToString() != string.Empty)
                                { }
                                else
                                    return;
                            }
                            else if (hitInfo.Column == gcRevisedBy)
                            {
                                if (dr != null && dr["REVISED_BY"].ToString() != string.Empty)
                                { }
                                else
                                    return;
                            }
                            else if (hitInfo.Column == gcObsolatedBy)
                            {
                                if (dr != null && dr["OBSOLETED_BY"].ToString() != string.Empty)
                                { }
                                else
                                    return;
                            }
                            // The hint refers to gridViewSR_DoubleClick, which opens the user's
                            // details on Shift+double-click for these same columns.
                            strTooltipMessage = "Shift + Double click to view user details.";
                            tip = new DevExpress.Utils.ToolTipControlInfo(info, strTooltipMessage);
                            e.Info = tip;
                        }
                        else if (hitInfo.Column == gcLinkRefer)
                        {
                            // This branch covers the linked/referred documents column and reads
                            // the LINK_DOC and REFER_DOC flags.
                            info = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);

                            if (dr != null)
                            {
                                // A flag counts only when its text is exactly "1". Example:
                                // LINK_DOC "1" and REFER_DOC "1" give "Associated
                                // documents:Linked,Referred"; REFER_DOC alone gives "Associated
                                // documents:Referred".
                                if (dr["LINK_DOC"].ToString() == "1")
                                    strTooltipMessage = "Linked";

                                if (dr["REFER_DOC"].ToString() == "1")
                                {
                                    if (strTooltipMessage == string.Empty)
                                        strTooltipMessage = "Referred";
                                    else
                                        strTooltipMessage += ",Referred";
                                }                          
                            }
                            if (strTooltipMessage != string.Empty)
                                strTooltipMessage = "Associated documents:" + strTooltipMessage;

                            // When neither flag is "1" the message stays empty, but a tooltip
                            // object is still assigned to e.Info.
                            tip = new DevExpress.Utils.ToolTipControlInfo(info, strTooltipMessage);
                            e.Info = tip;
                        }
                    }
                }
                else
                    if ((object)e.SelectedControl == (object)this.xtlSR)
                    {
                        // The tree list branch likewise records sControl before any checks.
                        sControl = "TREELIST";

                        // Tree list tooltips appear only while at least one node is selected,
                        // whatever cell the mouse is over.
                        if (this.xtlSR.Selection.Count < 1)
                            return;

                        TreeList tl = (TreeList)e.SelectedControl;
                        DevExpress.XtraTreeList.TreeListHitInfo hitInfo = tl.CalcHitInfo(e.ControlMousePosition);
                        if (hitInfo.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell)
                        {
                            // The node and column pair identifies the cell the tooltip belongs to.
                            object info = new TreeListCellToolTipInfo(hitInfo.Node, hitInfo.Column, null);

                            // Unlike the grid branch, user columns here get the hint without
                            // checking that the cell holds a user name.
                            if (hitInfo.Column == this.tlcCreatedBy || hitInfo.Column == this.tlcReleasedBy || hitInfo.Column == this.tlcApprovedBy || hitInfo.Column == this.tlcLastEditedBy || hitInfo.Column == this.tlcRejectedBy || hitInfo.Column == this.tlcRevisedBy || hitInfo.Column == this.tlcObsolatedBy)
                            {
                                strTooltipMessage = "Shift + Double click to view user details.";
                                e.Info = new DevExpress.Utils.ToolTipControlInfo(info, strTooltipMessage);
                            }
                            else if (hitInfo.Column == this.tlcLinkRefer)
                            {
                                if (hitInfo.Node != null)
                                {
                                    // The flags come from the node's tlcHasLinkedDocs and
                                    // tlcHasReferedDocs columns and are combined into the same
                                    // text as in the grid branch.
                                    if (hitInfo.Node[this.tlcHasLinkedDocs].ToString() == "1")
                                    {
                                        strTooltipMessage = "Linked";
                                    }
                                    if (hitInfo.Node[this.tlcHasReferedDocs].ToString() == "1")
                                    {
                                        if (strTooltipMessage == string.Empty)
                                            strTooltipMessage = "Referred";
                                        else
                                            strTooltipMessage += ",Referred";
                                    }
                                }
                                if (strTooltipMessage != string.Empty)
                                    strTooltipMessage = "Associated documents:" + strTooltipMessage;

                                e.Info = e.Info = new DevExpress.Utils.ToolTipControlInfo(info, strTooltipMessage);
                            }
                        }
                    }
            }
            catch
            { }
        }

        /// <summary>
        /// Handles Shift+double-click on a user column of gridViewSR by showing that user's
        /// details. It first makes sure the clicked row is selected. It needs oMEA from
        /// gridViewSR_MouseDown, because the double-click event carries no mouse position.
        /// </summary>
        private void gridViewSR_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (oMEA == null)
                { return; }
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hi;
                DataRow drRow = null;
                DevExpress.XtraGrid.Views.Grid.GridView MyBaseView = null;

                DevExpress.XtraGrid.Views.Grid.GridView SourceView = null;
                SourceView = sender as DevExpress.XtraGrid.Views.Grid.GridView;

                // Reads the control's focused view. The handler returns unless the view that
                // raised the event is the focused one, so a double-click on a non-focused view
                // does nothing here.
                MyBaseView = ((DevExpress.XtraGrid.GridControl)(sender as DevExpress.XtraGrid.Views.Grid.GridView).GridControl).FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;

                if (SourceView != MyBaseView)
                {
                    return;
                }

                int rHand;
                // int.MinValue is the grid's invalid row handle. The handler returns when nothing
                // is selected or the first selection is invalid; otherwise rHand holds the first
                // selected row.
                if (MyBaseView.GetSelectedRows() == null || MyBaseView.GetSelectedRows().Length < 1 || (rHand = MyBaseView.GetSelectedRows()[0]) == int.MinValue)
                {
                    return;
                }

                Point pt = new Point(oMEA.X, oMEA.Y);
                // The hit test uses the point stored at the last mouse-down, resolved against
                // gridViewSR.
                hi = gridViewSR.CalcHitInfo(pt);
                // Example: rows [3] are selected and row 5 is double-clicked. Row 5 is not
                // selected, so row 3 is unselected, row 5 is selected and rHand becomes 5. If rows
                // [3,5] were selected, both stay selected and rHand becomes 5.
                if (hi.RowHandle != rHand)
                {
                    if (!MyBaseView.IsRowSelected(hi.RowHandle))
                    {
                        int[] SelRows = MyBaseView.GetSelectedRows();
                        int i;
                        for (i = 0; i < SelRows.Length; i++)
                            MyBaseView.UnselectRow(SelRows[i]);
                    }

                    //Single mode then Select current row
                    MyBaseView.SelectRow(rHand = hi.RowHandle);
                }

                // Get row on clicked point
                drRow = MyBaseView.GetDataRow(rHand);

                string sUser = "";

                // MouseDown for the second click of a double-click has Clicks equal to 2, so this
                // passes; only the left button is accepted.
                if (oMEA.Clicks >= 1 && oMEA.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    // bShift is true only while Shift alone is held (see gridViewSR_KeyDown), and
                    // the click must land on a column.
                    if (bShift && hi.Column != null)
                    {
                        // These field names must match the column FieldName values, or the click
                        // is ignored.
                        if (hi.Column.FieldName == "CREATED_BY" || hi.Column.FieldName == "RELEASED_BY" || hi.Column.FieldName == "APPROVED_BY" || hi.Column.FieldName == "LAST_EDITED_BY" || hi.Column.FieldName == "REJECTED_BY" || hi.Column.FieldName == "REVISED_BY" || hi.Column.FieldName == "OBSOLETED_BY")
                        {
                            // Checking is there any value
                            if (hi.Column == gcCreatedBy)
                            {
                                // As in the tooltip handler, an empty or missing user value ends
                                // the handler without showing anything.
                                if (drRow != null && drRow["CREATED_BY"].ToString() != string.Empty)
                                    sUser = drRow["CREATED_BY"].ToString();
                                else
                                    return;
                            }
                            else if (hi.Column == gcReleasedBy)
                            {
                                if (drRow != null && drRow["RELEASED_BY"].ToString() != string.Empty)
                                    sUser = drRow["RELEASED_BY"].ToString();
                                else
                                    return;
                            }
                            else if (hi.Column == gcApprovedBy)
                            {
                                if (drRow != null && drRow["APPROVED_BY"].ToString() != string.Empty)
                                    sUser = drRow["APPROVED_BY"].ToString();
                                else
                                    return;
                            }
                            else if (hi.Column == gcLastEditedBy)
                            {
                                if (drRow != null && drRow["LAST_EDITED_BY"].ToString() != string.Empty)
                                    sUser = drRow["LAST_EDITED_BY"].ToString();
                                else
                                    return;
                            }
                            else if (hi.Column == gcRejectedBy)
                            {
                                if (drRow != null && drRow["REJECTED_BY"].ToString() != string.Empty)
                                    sUser = drRow["REJECTED_BY"].ToString();
                                else
                                    return;
                            }
                            else if (hi.Column == gcRevisedBy)
                            {
                                if (drRow != null && drRow["REVISED_BY"].ToString() != string.Empty)
                                    sUser = drRow["REVISED_BY"].ToString();
                                else
                                    return;
                            }
                            else if (hi.Column == gcObsolatedBy)
                            {
                                if (drRow != null && drRow["OBSOLETED_BY"].ToString() != string.Empty)
                                    sUser = drRow["OBSOLETED_BY"].ToString();
                                else
                                    return;
                            }
                            // This also catches a column whose FieldName matched but which is none
                            // of the gc* user columns, leaving sUser empty.
                            if (sUser == "") return;

                            // The details dialog is modal. bShift is cleared after it closes;
                            // grdSR_DoubleClick opens a part only while bShift is false.
                            Utilities.frmBasicDetails objfrmBasicDetails = new Utilities.frmBasicDetails(ref oTools, sUser);
                            objfrmBasicDetails.ShowDialog();
                            bShift = false;
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            finally
            {

            }
        }

        /// <summary>
        /// bShift is true only for Shift without Alt or Control. Any other key press, such as
        /// Ctrl+Shift or a letter, clears it.
        /// </summary>
        private void gridViewSR_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt == false && e.Control == false && e.Shift == true)
            {
                bShift =true;
            }
            else
            {
                bShift = false;
            }
        }

        /// <summary>
        /// Releasing any key clears bShift, so the Shift state lasts only while keys are held.
        /// </summary>
        private void gridViewSR_KeyUp(object sender, KeyEventArgs e)
        {
            bShift = false;
        }

        /// <summary>
        /// Stores the latest mouse-down event for gridViewSR_DoubleClick. Until the first
        /// mouse-down, oMEA is null and that handler returns at once.
        /// </summary>
        private void gridViewSR_MouseDown(object sender, MouseEventArgs e)
        {
            oMEA = e;
        }

        /// <summary>
        /// Starts a revision of the single selected part in the view named by sControl. Checks run
        /// in order: exactly one selection, part ID of 1 or more, part status 2 (Release), then the
        /// extended business rule check for the REVISE action. Only after all pass is
        /// RaisePartCR_Event raised.
        /// </summary>
        private void tsmRevise_Click(object sender, System.EventArgs e)
        {
            // DocumentTools is created outside the try, so an exception from its constructor is
            // not shown or logged by this handler.
            DocumentTools objDocTools = new DocumentTools(ref this.oTools);
            try 
            {       
                string sObjectName = string.Empty;
                int nRetVal = -1;
                int nPartID = 0;
                int nPartStatus = -1;

                if (sControl == "TREELIST")
                {
                    if (xtlSR.Selection.Count != 1)
                        return;

                    int.TryParse(((object)xtlSR.Selection[0]["PART_ID"]).ToString(), out nPartID);
                    if (nPartID < 1)
                        return;

                    // A failed parse sets nPartStatus to 0, which fails the status check and shows
                    // message M_4545 like any non-released part.
                    int.TryParse(((object)xtlSR.Selection[0]["PART_STATUS"]).ToString(), out nPartStatus);
                    if (nPartStatus != 2) // Release
                    {
                        // Part is not in Release status.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4545"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // The action is passed as the enum name text "REVISE". sObjectName is filled
                    // by reference with any rule failure text.
                    nRetVal = objDocTools.CheckExtendedObjects((int)Shared.Enumerators.EntityTypes.PARTS
                                                               , ((Shared.Enumerators.Part_Actions)Shared.Enumerators.Part_Actions.REVISE).ToString()
                                                               , nPartID
                                                               , ref sObjectName);
                    // A result of -1 stops the revise only when sObjectName has text. A -1 with
                    // empty text falls through and the revise event is still raised.
                    if (nRetVal == -1)
                    {
                        // Extended business rule failed/error occured
                        if (sObjectName.Length > 0)
                        {
                            // Throwing routes the rule's text to the catch below, which shows it
                            // to the user and logs it.
                            throw new Exception(sObjectName);
                        }
                    }

                    // Raises the revise request for the part through oTools; this form does
                    // nothing further itself.
                    this.oTools.RaisePartCR_Event(nPartID, 0);


                }
                else if (sControl == "GRID")
                {
                    // The grid branch repeats the tree list checks using the focused view's first
                    // selected row.
                    DevExpress.XtraGrid.Views.Grid.GridView viewDoc = (DevExpress.XtraGrid.Views.Grid.GridView)this.grdSR.FocusedView;

                    if (viewDoc.SelectedRowsCount != 1)
                        return;

                    DataRow drResult = viewDoc.GetDataRow(viewDoc.GetSelectedRows()[0]);
                    if (drResult == null)
                        return;

                    int.TryParse(drResult["PART_ID"].ToString(), out nPartID);
                    if (nPartID < 1)
                        return;

                    int.TryParse(drResult["PART_STATUS"].ToString(), out nPartStatus);
                    if (nPartStatus != 2) // Release
                    {
                        // Part is not in Release status.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4545"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    nRetVal = objDocTools.CheckExtendedObjects((int)Shared.Enumerators.EntityTypes.PARTS
                                                                  , ((Shared.Enumerators.Part_Actions)Shared.Enumerators.Part_Actions.REVISE).ToString()
                                                                  , nPartID
                                                                  , ref sObjectName);
                    if (nRetVal == -1)
                    {
                        // Extended business rule failed/error occured
                        if (sObjectName.Length > 0)
                        {
                            throw new Exception(sObjectName);
                        }
                    }


                    // Same event as the tree list branch, raised once all grid checks pass.
                    this.oTools.RaisePartCR_Event(nPartID, 0);

                }
            }
            catch( Exception exc )
            {
                // The message is shown first and then logged under the module name "Part". If
                // logging throws, that exception is ignored.
                System.Windows.Forms.MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
               
                try
                {
                    this.oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "Part");
                }
                catch
                { }
            }
            finally
            {

            }

        }
    }
}
