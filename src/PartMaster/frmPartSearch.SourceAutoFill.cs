/*
 * Event handlers for a part search form. The part-properties, BOM, and create-special actions each
 * read exactly one selected row from either the tree list or the grid; which one is chosen by
 * sControl. A floating text box is laid over the Source cell of the property grid and
 * autocompletes source names. Entering the cell shows the box, key-up completes the text, and
 * Enter or leaving the box writes it back. Other handlers choose export columns and add or remove
 * the advanced search columns on both result views.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Blending;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;

using Shared;
using WBizLogics;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using CustomProperties;

namespace PartMaster
{
    public partial class frmPartSearch : Form
    {
        /// <summary>
        /// Takes the focused part from whichever result view sControl names and opens its details.
        /// The action runs only when exactly one row is selected. PART_ID and PLANT_ID go through
        /// TryParse, so a blank or non-numeric cell becomes 0. A part id below 1 ends the handler
        /// silently, while a plant id of 0 is passed through unchanged.
        /// </summary>
        private void tsmPartProperties_Click(object sender, EventArgs e)
        {
            try
            {
                int iPartId = 0;
                int iPlantId = 0;
                string sPartNo = string.Empty;
                if (sControl == "TREELIST")
                {

                    if (xtlSR.Selection.Count != 1) return;
                    int.TryParse(xtlSR.Selection[0]["PART_ID"].ToString(), out iPartId);
                    int.TryParse(xtlSR.Selection[0]["PLANT_ID"].ToString(), out iPlantId);
                    sPartNo = xtlSR.Selection[0]["PART_NO"].ToString();
                    if (iPartId < 1) return;

                }
                else if (sControl == "GRID")
                {
                    // FocusedView is cast to GridView, so the selected row handle is resolved
                    // against the view the user is in, not a fixed view.
                    GridView view = (GridView)grdSR.FocusedView;
                    if (view.SelectedRowsCount != 1) return;
                    System.Data.DataRow oRow = view.GetDataRow(view.GetSelectedRows()[0]);
                    if (oRow == null) return;
                    int.TryParse(oRow["PART_ID"].ToString(), out iPartId);
                    int.TryParse(oRow["PLANT_ID"].ToString(), out iPlantId);
                    sPartNo = oRow["PART_NO"].ToString();
                    if (iPartId < 1) return;
                }
                if (iPartId > 0)
                {
                    ShowPartDetails(sPartNo, iPartId, iPlantId);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Opens the BOM whose parent is the selected part. Only PART_ID is read from the
        /// selection, using the same one-row rule as the part-properties handler. BOM_HDR is then
        /// queried, and the first matching row supplies the BOM id and its category.
        /// </summary>
        private void tsmBOMProperties_Click(object sender, EventArgs e)
        {
            try
            {
                int iPartId = 0;
                int iPlantId = 0;
                int iBOMCategoryId = 0;
                if (sControl == "TREELIST")
                {

                    if (xtlSR.Selection.Count != 1) return;
                    int.TryParse(xtlSR.Selection[0]["PART_ID"].ToString(), out iPartId);
                    if (iPartId < 1) return;

                }
                else if (sControl == "GRID")
                {
                    GridView view = (GridView)grdSR.FocusedView;
                    if (view.SelectedRowsCount != 1) return;
                    System.Data.DataRow oRow = view.GetDataRow(view.GetSelectedRows()[0]);
                    if (oRow == null) return;
                    int.TryParse(oRow["PART_ID"].ToString(), out iPartId);
                    if (iPartId < 1) return;
                }
                if (iPartId > 0)
                {
                    DataSet oDs = null;
                    string[] sSQL = new string[1];
                    int iReturn = -1;
                    string sMsg = string.Empty;
                    sSQL[0] = "*,SELECT * FROM BOM_HDR WHERE PARENT_PART_ID=" + iPartId;
                    iReturn = oTools.GetData(oTools.Native, sSQL, ref oDs, ref sMsg);
                    // Only a return of 1 counts as a successful read. Any other value ends the
                    // handler without a message.
                    if (iReturn == 1)
                    {
                        // A successful read with no rows means the part heads no BOM, which is the
                        // only case where the user is told.
                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            int iBOMId = 0;
                            int.TryParse(oDs.Tables[0].Rows[0]["BOM_ID"].ToString(), out iBOMId);
                            int.TryParse(oDs.Tables[0].Rows[0]["BOM_CATEGORY_ID"].ToString(), out iBOMCategoryId);
                            if (iBOMId > 0)
                            {
                                oTools.ShowBOMDetails(iBOMCategoryId, iPlantId, iBOMId, 0);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Failed to get BOM details, selected part is not a BOM. Please select another part and try again.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void txtPartNoAutofill_KeyDown(object sender, KeyEventArgs e)
        {

        }
        private void txtPartNoAutofill_MouseLeave(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Builds the part-number suggestion list from the text typed so far. Matching is a prefix
        /// LIKE on PART_NO, sorted ascending. Single quotes are doubled before concatenation, so a
        /// typed " ab'c " becomes the pattern ab''c% after trimming.
        /// </summary>
        private DataSet GetPartNos()
        {
            DataSet oDs = new DataSet();

            string sStatus = string.Empty;
            string sRevNo = string.Empty;
            WBizLogics.CEnum.ReturnCodes iReturn = WBizLogics.CEnum.ReturnCodes.ERROR;

            try
            {
                int iDelStatusId = System.Convert.ToInt32(Shared.Enumerators.Part_Status.Deleted);

                // A StandardBOM category restricts matches to configurable assemblies, and every
                // other category restricts them to non-configurable assemblies. Both filters leave
                // out parts whose status equals the Deleted enumerator value.
                if (eBOMCategory == WBizLogics.CEnum.BOMCategory.StandardBOM)
                {
                    sStatus = "  PART_MASTER.IS_ASSEMBLY = 1 AND PART_MASTER.IS_CONFIGURABLE =1 AND PART_MASTER.PART_STATUS != " + iDelStatusId + "";
                }
                else
                {
                    sStatus = "  PART_MASTER.IS_ASSEMBLY = 1 AND PART_MASTER.IS_CONFIGURABLE = 0 AND PART_MASTER.PART_STATUS !=" + iDelStatusId + "";
                }

                string sSQL = "*," +
                    "SELECT PART_MASTER.PART_ID,PART_MASTER.PART_NO " +
                    "from PART_MASTER WHERE PART_MASTER.PART_NO LIKE '" +
                    txtPartNoAutofill.Text.Trim().Replace("'", "''") + "%' AND " + sStatus + "ORDER BY PART_MASTER.PART_NO ASC";
                string[] SearchStatement = { sSQL };


                // sRevNo receives the gateway's message text. On ERROR it becomes the exception
                // message.
                iReturn = CAccessGateway.GetData(SearchStatement, ref oDs, ref sRevNo);
                if (iReturn == WBizLogics.CEnum.ReturnCodes.ERROR)
                {
                    // The throw is caught by the enclosing try, so callers never see an exception.
                    // They get whatever DataSet oDs holds, possibly with no tables.
                    throw (new Exception(sRevNo));
                }
            }
            catch (Exception ex)
            {
                // The inner try keeps a failure in ErrorLog from escaping the handler.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch { }
            }

            return oDs;
        }

        /// <summary>
        /// Overlays an editable text box on the grid cell that has focus. The Source branch runs
        /// only when the box is hidden, so re-entering the cell does not reset text the user is
        /// still typing.
        /// </summary>
        private void ShowAutoFillControls(FieldName eSlelectedFldName)
        {
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo oInfo = null;
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo oCellInfo = null;
            try
            {

                switch (eSlelectedFldName)
                {
                    case FieldName.Source:
                        if (!txtSrcAutofill.Visible)
                        {
                            oInfo = new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo((GridView)grdWrenchProperty.FocusedView);

                            oCellInfo = new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo();
                            txtSrcAutofill.Visible = true;
                            // The box starts with the value already stored for SOURCE_NAME in
                            // oDsLocal, if a row for that field exists.
                            DataRow[] oLocalRow = oDsLocal.Tables[0].Select("FIELD='SOURCE_NAME'");
                            if (oLocalRow.Length > 0)
                                txtSrcAutofill.Text = oLocalRow[0]["VALUE"].ToString();
                            txtSrcAutofill.BringToFront();
                            txtSrcAutofill.Focus();

                            oInfo = GetGridViewInfo((GridView)grdWrenchProperty.FocusedView);
                            // The cell bounds come from the focused row handle and the focused
                            // column's absolute index in grdWrenchProperty's focused view.
                            oCellInfo = oInfo.GetGridCellInfo(((GridView)grdWrenchProperty.FocusedView as GridView).FocusedRowHandle, ((GridView)grdWrenchProperty.FocusedView as GridView).FocusedColumn.AbsoluteIndex);

                            txtSrcAutofill.Location = oCellInfo.Bounds.Location;

                            // The box is drawn 2 pixels shorter and 20 pixels narrower than the
                            // cell, so a 120 x 22 cell gives a 100 x 20 box at the cell's top-left
                            // corner.
                            txtSrcAutofill.Height = oCellInfo.Bounds.Size.Height - 2;
                            txtSrcAutofill.Width = oCellInfo.Bounds.Size.Width - 20;
                        }
                        break;
                    case FieldName.PartNo:
                        if (!txtPartNoAutofill.Visible)
                        {
                        }
                        break;
                    
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                oInfo = null;
                oCellInfo = null;
            }
        }

        private void riTxtEditPartNo_Enter(object sender, EventArgs e)
        {
            ShowAutoFillControls(FieldName.PartNo);
        }

        /// <summary>
        /// Enter commits the typed source name to the grid's data table. It then forwards the same
        /// key event to riBtnEditSource_KeyDown with a null sender.
        /// </summary>
        private void txtSrcAutofill_KeyDown(object sender, KeyEventArgs e)
        {
            DataRow[] foundRows;
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    KeyEventArgs ex = e;
                    foundRows = ((DataView)grdWrenchProperty.DataSource).Table.Select("FIELD = 'SOURCE_NAME'");
                    if (foundRows.Length > 0)
                    {
                        foundRows[0]["VALUE"] = txtSrcAutofill.Text;
                        // AcceptChanges leaves the row Unchanged, so this edit is not reported as
                        // a pending modification of the table.
                        foundRows[0].AcceptChanges();
                    }
                    riBtnEditSource_KeyDown(null, ex);
                }

            }
            catch (System.Exception )
            {

            }
            finally
            {
                foundRows = null;
            }
        }

        /// <summary>
        /// Autocompletes the source name while the user types. Return, Backspace, and Delete are
        /// ignored so that removing characters does not immediately re-complete the text.
        /// </summary>
        private void txtSrcAutofill_KeyUp(object sender, KeyEventArgs e)
        {
            string[] sSQL = new string[1];
            string sMes = string.Empty;
            DataRow[] foundRows;
            DataRow[] oFoundRows;
            int i1Return = -1;
            int iLen = 0;

            try
            {
                if (e.KeyCode != Keys.Return && e.KeyCode != Keys.Back && e.KeyCode != Keys.Delete)
                {
                    // The typed length is taken before the text is replaced. It marks where the
                    // user's part ends and the suggestion begins.
                    iLen = txtSrcAutofill.Text.Trim().Length;
                    // SOURCE_MASTER is read only on the first key-up that needs it. The DataSet is
                    // kept in oDsSource and reused for later keystrokes.
                    if (oDsSource == null)
                    {
                        oDsSource = new DataSet();
                        sSQL[0] = "*, SELECT DISTINCT SOURCE_ID, SOURCE_NAME FROM SOURCE_MASTER ";
                        i1Return = oTools.GetData(oTools.Native, sSQL, ref oDsSource, ref sMes);
                        if (i1Return == -1) throw new Exception ("Fetching the Autofill data failed.");
                    }
                    if (oDsSource != null && oDsSource.Tables.Count > 0)
                    {
                        if (oDsSource.Tables[0].Rows.Count > 0)
                        {
                            // The first row Select returns whose name starts with the current text
                            // replaces the text. For example, typing St with a Steel Mill row
                            // present fills in Steel Mill.
                            foundRows = oDsSource.Tables[0].Select("SOURCE_NAME LIKE '" + txtSrcAutofill.Text + "%'");
                            if (foundRows.Length > 0) txtSrcAutofill.Text = foundRows[0]["SOURCE_NAME"].ToString();

                            // The completed text is mirrored into oDsLocal at once, so hiding the
                            // box later keeps the same value.
                            oFoundRows = oDsLocal.Tables[0].Select("FIELD='SOURCE_NAME'");
                            if (oFoundRows.Length > 0)
                            {
                                oFoundRows[0]["VALUE"] = txtSrcAutofill.Text;
                                oFoundRows[0].AcceptChanges();
                            }
                            // The completed tail is selected so the next keystroke overwrites it.
                            // In the Steel Mill example, iLen is 2 and the text length is 10,
                            // giving selection start 2 and length 8.
                            txtSrcAutofill.SelectionStart = iLen;
                            txtSrcAutofill.BringToFront();
                            txtSrcAutofill.SelectionLength = txtSrcAutofill.Text.Length - iLen;
                            txtSrcAutofill.Select();
                        }
                    }
                    else throw new Exception("Fetching the Autofill data failed.");
                }
            }
            catch (System.Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMasterUI");
                }
                catch { }
            }
            finally
            {
                foundRows = null;
                oFoundRows = null;
                sSQL = null;
            }
        }

        /// <summary>
        /// Leaving the box with the mouse hides it and saves its current text into oDsLocal's
        /// SOURCE_NAME row. This is a second path that commits the text besides the Enter key.
        /// </summary>
        private void txtSrcAutofill_MouseLeave(object sender, EventArgs e)
        {
            DataRow[] oFoundRows;
            try
            {
                if (txtSrcAutofill.Visible) txtSrcAutofill.Visible = false;
                oFoundRows = oDsLocal.Tables[0].Select("FIELD='SOURCE_NAME'");
                if (oFoundRows.Length > 0)
                {
                    oFoundRows[0]["VALUE"] = txtSrcAutofill.Text;
                    oFoundRows[0].AcceptChanges();
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                oFoundRows = null;
            }
        }

        /// <summary>
        /// Opens the modal source search in single-selection mode and reads its result DataSet
        /// after the dialog closes. When at least one row comes back, the first row's trimmed
        /// SOURCE_NAME is written to the grid's data row and to the active cell editor. The grid is
        /// then refreshed and the same value is copied into the autofill box, so all three places
        /// agree.
        /// </summary>
        private void riBtnEditSource_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DataRow[] foundRows;
            Search.frmSearchSource frm;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                frm = new Search.frmSearchSource(ref oTools, Enumerators.SearchIds.SourceSearch, Enumerators.SearchSelection.InSingleSelection, "");
                frm.Text = "Search Source";
                frm.BringToFront();
                frm.ShowDialog();
                oDsSearch = new DataSet();
                // coDs is read only after ShowDialog returns. A cancelled search that leaves it
                // null or empty changes nothing.
                oDsSearch = frm.coDs;

                if (oDsSearch != null && oDsSearch.Tables.Count > 0 && oDsSearch.Tables[0].Rows.Count > 0)
                {
                    foundRows = ((DataView)grdWrenchProperty.DataSource).Table.Select("FIELD = 'SOURCE_NAME'");
                    if (foundRows.Length > 0)
                    {
                        foundRows[0]["VALUE"] = oDsSearch.Tables[0].Rows[0]["SOURCE_NAME"].ToString().Trim();
                        foundRows[0].AcceptChanges();
                        ((Control)grdWrenchProperty.MainView.ActiveEditor).Text = oDsSearch.Tables[0].Rows[0]["SOURCE_NAME"].ToString().Trim();
                        grdWrenchProperty.MainView.RefreshData();
                        txtSrcAutofill.Text = foundRows[0]["VALUE"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch { }
                // Errors are logged first and then shown through oTools.GetMessage with a fixed
                // message number.
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(ex.Message, 1100031, false), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            finally
            {
                frm = null;
                foundRows = null;
            }
        }

        private void riBtnEditSource_Enter(object sender, EventArgs e)
        {
            ShowAutoFillControls(FieldName.Source);
        }

        private void tsmUnformattedExport_Click(object sender, EventArgs e)
        {
            PartSearchExport(false);
        }
        /// <summary>
        /// Chooses the data to export, preferring the current search result oDs when it has rows.
        /// Otherwise it falls back to oDsSavedSearchresult. When neither has rows, no dialog opens.
        /// </summary>
        private void PartSearchExport(bool blFormatted)
        {
            DataSet oDsExpSafety = new DataSet();
            DataSet oDsMsg = new DataSet();
            string sFilePath = string.Empty;
            string oExportDs = string.Empty;
            string sSQL = "";
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    // ChooseColumns opens a modal column chooser, so the user picks columns before
                    // any copy is taken.
                    ChooseColumns(oDs);

                    oDsMsg = oDs.Copy();
                    oDsExpSafety = oDs.Copy();
                    // The primary key is cleared only on the copy, and the original oDs keeps its
                    // key.
                    oDsMsg.Tables[0].PrimaryKey = null;
                }
                else if (oDsSavedSearchresult != null && oDsSavedSearchresult.Tables.Count > 0 && oDsSavedSearchresult.Tables[0].Rows.Count > 0)
                {
                    ChooseColumns(oDsSavedSearchresult);

                    oDsMsg = oDsSavedSearchresult.Copy();
                    oDsExpSafety = oDsSavedSearchresult.Copy();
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
            finally
            {
                // The default cursor is restored in finally, so it returns even when ChooseColumns
                // or a copy throws.
                Cursor.Current = Cursors.Default;
            }
        }

        private void tsbHelp_Click(object sender, EventArgs e)
        {
            oTools.ShowHelp_Event();
        }

        private void tsmCreateSpecial_Click(object sender, EventArgs e)
        {
            CreateSpecial();
        }
        /// <summary>
        /// Starts creating a new part from the selected one. The part must have a genealogy key,
        /// and the user must hold read access to it. The user also picks paste options in a dialog,
        /// and each chosen option is checked before the part editor opens.
        /// </summary>
        private void CreateSpecial()
        {
            int iReturn = -1;
            int iPartId = 0;
            string sMes = string.Empty;
            string[] sSQL = new string[1];
            System.Data.DataSet oDsPartDetails = new DataSet();
            System.Data.DataSet oDsConfigPart = new System.Data.DataSet();
            PartTools oPartTools = new PartTools(ref oTools);            
            WBizLogics.CEnum.ReturnCodes bReturn = WBizLogics.CEnum.ReturnCodes.ERROR;
            try
            {
                if (sControl == "TREELIST")
                {

                    if (xtlSR.Selection.Count != 1) return;
                    int.TryParse(xtlSR.Selection[0]["PART_ID"].ToString(), out iPartId);
                    if (iPartId < 1) return;

                }
                else if (sControl == "GRID")
                {
                    GridView view = (GridView)grdSR.FocusedView;
                    if (view.SelectedRowsCount != 1) return;
                    System.Data.DataRow oRow = view.GetDataRow(view.GetSelectedRows()[0]);
                    if (oRow == null) return;
                    int.TryParse(oRow["PART_ID"].ToString(), out iPartId);
                    if (iPartId < 1) return;
                }
                string sGENOCODE = string.Empty;

                // GENO_KEY is read as text. An empty result ends the flow with no message, and a
                // non-numeric value makes Convert.ToInt32 throw, which the catch shows and logs.
                string sSQLGenNo = "Select GENO_KEY FROM PART_MASTER WHERE PART_ID =" + iPartId;
                
                bReturn = CAccessGateway.GetFieldValue(sSQLGenNo, ref sGENOCODE, ref sMes);


                if (bReturn == WBizLogics.CEnum.ReturnCodes.NO_ERROR)
                {
                    if (sGENOCODE != string.Empty)
                    {
                        WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                        // Read access on the part's genealogy is required before any options are
                        // offered.
                        if (!oSecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.PARTNO, Convert.ToInt32(sGENOCODE), this.oTools.LoginName, WSecurity.CSecurity.SecurityAccess.READ, ref sMes))
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_4690"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        PartMasterUI.frmPartPasteOptions oOptions = new PartMasterUI.frmPartPasteOptions(ref oTools);
                        oOptions.ShowDialog();
                        oDsPartDetails = oOptions.oDsPasteOptions; 

                        if (oDsPartDetails != null && oDsPartDetails.Tables.Count > 0 && oDsPartDetails.Tables[0].Rows.Count > 0)
                        {
                            // Copying genealogy triggers a second security check on the same key
                            // with SecurityAccess.NONE.
                            if (oDsPartDetails.Tables[0].Rows[0]["GENEALOGY"].ToString().Equals("1"))
                            {
                                if (!oSecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.PARTNO, Convert.ToInt32(sGENOCODE), this.oTools.LoginName, WSecurity.CSecurity.SecurityAccess.NONE, ref sMes))
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4665"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            // When documents are to be copied, the flow stops if any of the three
                            // DOC_NO_EQLTO_PART_NO flags in the first CONFIG_PART row equals 1.
                            if (oDsPartDetails.Tables[0].Rows[0]["DOCUMENTS"].ToString().Equals("1"))
                            {
                                sSQL[0] = " *, SELECT DOC_NO_EQLTO_PART_NO,DOC_NO_EQLTO_PART_NO_PART_TYPE,DOC_NO_EQLTO_PART_NO_GENO_CODE FROM CONFIG_PART";
                                bReturn = CAccessGateway.GetData(sSQL, ref oDsConfigPart, ref sMes);
                                if (oDsConfigPart != null && oDsConfigPart.Tables.Count > 0 && oDsConfigPart.Tables[0].Rows.Count > 0)
                                {
                                    if (oDsConfigPart.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO_PART_TYPE"].ToString() == "1" || oDsConfigPart.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO"].ToString() == "1" || oDsConfigPart.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO_GENO_CODE"].ToString() == "1")
                                    {
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1136"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                    }
                                }
                            }

                            // The part editor receives the source part id, its genealogy code, the
                            // fixed value 3 and the chosen options, and is marked as a create_from
                            // operation before it is shown modally.
                            PartMaster.frmPartMaster frmPart = new PartMaster.frmPartMaster(ref oTools, iPartId, Convert.ToInt32(sGENOCODE), 3, oDsPartDetails);
                            frmPart.iPartOperations = Convert.ToInt32(PartTools.Part_Operations.create_from);
                            frmPart.ShowDialog();
                            iReturn = 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The raw exception text is shown to the user before logging.
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CreateSpecial", this.Name, "PartMaster");
                }
                catch { }
            }
        }

        /// <summary>
        /// Builds the list of columns offered for export from the visible captioned columns of
        /// gridViewSR and marks each one as mandatory or optional. The list is then shown in the
        /// template column chooser together with oDsResult.
        /// </summary>
        private void ChooseColumns(System.Data.DataSet oDsPartDetails)
        {
            System.Data.DataSet oDsPartColumns = new DataSet();
            System.Data.DataSet oDsMandatoryFields = new DataSet();
            DataRow oFields = null;
            DataRow[] oMantFlds;
            string[] sSQLMan = new string[2];
            string sMsg = string.Empty;
            int iReturn = -1;
            PartMasterUI.frmPartTemplateColumnChooser ofrmChooseCols = null;
            try
            {
                oDsPartColumns.Tables.Add("COLUMNS");
                oDsPartColumns.Tables["COLUMNS"].Columns.Add("PART_COLUMN_NAME", typeof(string));
                oDsPartColumns.Tables["COLUMNS"].Columns.Add("PART_FIELD_NAME", typeof(string));
                oDsPartColumns.Tables["COLUMNS"].Columns.Add("CHECKED", typeof(int));
                oDsPartColumns.Tables["COLUMNS"].Columns.Add("IS_MANDATORY", typeof(int));

                // The first statement fills table 0 with standard field flags, and the second
                // fills table 1 with custom characteristic field flags. The CHAR_ prefix test
                // below picks which of the two tables is searched.
                sSQLMan[0] = "*, SELECT FIELD_NAME , FIELD_DESCRIPTION , IS_MANDATORY FROM OBJECT_FIELD_MSTR WHERE CUSTOMIZE_OBJECT = 3";
                sSQLMan[1] = "*,SELECT DISTINCT CUSTOM_CHAR_MSTR.FIELD_NAME , CUSTOM_CHAR_MSTR.CHAR_NAME ,  CUSTOM_CHAR_MSTR.IS_MANDATORY  " +
                            " FROM CUSTOM_CHAR_MSTR INNER JOIN CUSTOM_CLASS_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID  = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID " +
                            "INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID  = CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE = 2 " +
                            "ORDER BY CUSTOM_CHAR_MSTR.FIELD_NAME";

                // The return code is not checked. If the lookup yields fewer tables, the guards
                // below simply leave every flag at 0, except USER_REV_NO.
                iReturn = oTools.GetData(oTools.Native, sSQLMan, ref oDsMandatoryFields, ref sMsg);

                foreach (DevExpress.XtraGrid.Columns.GridColumn oCols in gridViewSR.Columns)
                {
                    // Reset for each column so a match found for an earlier column cannot mark a
                    // later one mandatory.
                    oMantFlds = null;
                    if (oCols.Caption.ToString().Trim() != "" && oCols.Caption.ToString().Trim() != null && oCols.Visible)
                    {
                        oFields = oDsPartColumns.Tables["COLUMNS"].NewRow();
                        oFields["PART_COLUMN_NAME"] = oCols.Caption.ToString();
                        oFields["PART_FIELD_NAME"] = oCols.FieldName.ToString();
                        // Every column starts unchecked. The string values are stored into int
                        // columns, which the DataTable converts.
                        oFields["CHECKED"] = "0";
                        if (oCols.FieldName.ToString().StartsWith("CHAR_"))
                        {
                            if (oDsMandatoryFields != null && oDsMandatoryFields.Tables.Count > 1 && oDsMandatoryFields.Tables[1].Rows.Count > 0)
                            {
                                // For example, a column with FieldName CHAR_10 is mandatory only
                                // if table 1 has a FIELD_NAME CHAR_10 row with IS_MANDATORY equal
                                // to 1.
                                oMantFlds = oDsMandatoryFields.Tables[1].Select("FIELD_NAME='" + oCols.FieldName.ToString() + "' AND IS_MANDATORY=1");
                            }
                            if (oMantFlds != null && oMantFlds.Length >= 1)
                            {
                                oFields["IS_MANDATORY"] = "1";
                            }
                            else oFields["IS_MANDATORY"] = "0";
                        }
                        else
                        {
                            if (oDsMandatoryFields != null && oDsMandatoryFields.Tables.Count > 0 && oDsMandatoryFields.Tables[0].Rows.Count > 0)
                            {
                                oMantFlds = oDsMandatoryFields.Tables[0].Select("FIELD_NAME='" + oCols.FieldName.ToString() + "' AND IS_MANDATORY=1");
                            }
                            if (oMantFlds != null && oMantFlds.Length >= 1)
                            {
                                oFields["IS_MANDATORY"] = "1";
                            }
                            else if (oCols.FieldName.ToString() == "USER_REV_NO") //here we specifically mandated the Rev no column as mandatory
                            {
                                oFields["IS_MANDATORY"] = "1";
                            }
                            else oFields["IS_MANDATORY"] = "0";
                        }
                        // Columns are keyed by caption, so when two grid columns share a caption
                        // only the first is listed.
                        if (oDsPartColumns.Tables[0].Select ("PART_COLUMN_NAME = '" + oCols.Caption.ToString() +"'").Length < 1)
                        oDsPartColumns.Tables["COLUMNS"].Rows.Add(oFields);
                    }
                }

                ofrmChooseCols = new PartMasterUI.frmPartTemplateColumnChooser(ref oTools);
                ofrmChooseCols.PartDetails = oDsResult;
                ofrmChooseCols.PartColumns = oDsPartColumns;
                ofrmChooseCols.CalledFrom = 0;
                ofrmChooseCols.ShowDialog();
            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                // Only the local columns DataSet is disposed. The chooser dialog has already
                // closed because ShowDialog is modal.
                oDsPartColumns.Dispose();
                oFields = null;
                ofrmChooseCols = null;
            }

        }

        /// <summary>
        /// Switches to the advanced view by marking this menu item with the bullet image. The
        /// columns gathered in grdlstcl and XtraTreLstCol are added to the grid view and the tree
        /// list, and the search is run again so the new columns are filled.
        /// </summary>
        private void tsAdvancedSearch_Click(object sender, EventArgs e)
        {
            string sError = string.Empty;
            DevExpress.XtraGrid.Columns.GridColumn[] gridColumn = null;
            DevExpress.XtraTreeList.Columns.TreeListColumn[] TreeListColumn = null;
            try
            {
                bAdvancedView = true;
                tsAdvancedSearch.Image = oBullet;
                tsNormalSearch.Image = oBlank;

                ReadCustumChar(ref sError);
                gridColumn = grdlstcl.ToArray();
                gridViewSR.Columns.AddRange(gridColumn);
                gridViewSR.RefreshData();

               TreeListColumn = XtraTreLstCol.ToArray();
                xtlSR.Columns.AddRange(TreeListColumn);
                xtlSR.Refresh();
                xtlSR.RefreshDataSource();

                SearchParts();
            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                gridColumn = null;
                TreeListColumn = null;
            }
        }

        /// <summary>
        /// Returns to the normal view by moving the bullet image back and removing from both views
        /// the same columns the advanced view added. A column is removed only if a column with its
        /// field name is still present. The search is not rerun.
        /// </summary>
        private void tsNormalSearch_Click(object sender, EventArgs e)
        {
            try
            {
                bAdvancedView = false;
                tsAdvancedSearch.Image = oBlank;
                tsNormalSearch.Image = oBullet;

                foreach (DevExpress.XtraGrid.Columns.GridColumn col in grdlstcl)
                {
                    if (gridViewSR.Columns[col.FieldName.ToString()] != null) gridViewSR.Columns.Remove(col);
                }

                foreach (DevExpress.XtraTreeList.Columns.TreeListColumn col in XtraTreLstCol)
                {
                    if (xtlSR.Columns[col.FieldName.ToString()] != null) xtlSR.Columns.Remove(col);
                }
            }
            catch (System.Exception ex)
            {
            }
            finally
            {
            }
        }
    }
}
