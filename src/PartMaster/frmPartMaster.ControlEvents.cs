/*
 * Event handlers and helpers of the part master form that keep the shared property table
 * oDsPartpropCommon in step with modal dialogs and grid edits. The shape, source, workflow and
 * view-personalizing handlers show a dialog, copy its results back into form fields, and some then
 * write them into the matching FIELD_NAME rows. There DEFAULT_VALUE holds the displayed text and
 * DEFAULT_VALUE_INTERNAL the ID or code. Grid editor events branch on sFieldName and
 * oSelectedDataRows, which rpiComboEdit_SelectedValueChanged sets from the focused row, so the
 * button handlers act on whatever row that event last recorded. Most handlers catch every
 * exception, show its message and log it through oTools.ErrorLog, ignoring any failure of the
 * logging itself.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList.Nodes;
using Shared;

namespace PartMaster
{
    public partial class frmPartMaster : System.Windows.Forms.Form
    {
        /// <summary>
        /// Replaces oDsShapeProperties with a new DataSet holding one empty table of four string
        /// columns: PROPERTY_NAME, COLUMN_VALUE, FIELD_NAME and IS_MANDATORY. Any rows the previous
        /// DataSet held are dropped.
        /// </summary>
        private void CreateBaseTable()
        {
            try
            {
                this.oDsShapeProperties = new DataSet();
                this.oDsShapeProperties.Tables.Add();
                this.oDsShapeProperties.Tables[0].Columns.Add("PROPERTY_NAME", typeof(string));
                this.oDsShapeProperties.Tables[0].Columns.Add("COLUMN_VALUE", typeof(string));
                this.oDsShapeProperties.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                this.oDsShapeProperties.Tables[0].Columns.Add("IS_MANDATORY", typeof(string));
                this.oDsShapeProperties.AcceptChanges();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                // The log call has its own empty catch, so a logging failure after the message box
                // cannot escape the method.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CreateBaseTable.", this.Name, ("partmaster"));
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Opens the shape details dialog on the current shape ID and code. It adopts the dialog's
        /// results only when the dialog reports a save, then stamps the shape into the SHAPE_CODE
        /// rows of the current view.
        /// </summary>
        private void nbiShape_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            PartMasterUI.frmShapeDetails oPartMasterUI = null;
            try
            {
                oPartMasterUI = new PartMasterUI.frmShapeDetails(ref oTools, ref oDsPartDetails, iShapeID, sShapeCode);
                // The dialog gets copies of both tables, so edits made in a dialog that is then
                // cancelled leave the form's own tables as they were.
                oPartMasterUI.oDsShape = this.oDsShapeProperties.Copy();
                oPartMasterUI.oDsConv = this.oDsConvTypeDetails.Copy();
                oPartMasterUI.ShowDialog();
                // iSaved of 1 is the only signal for a save; the form then takes the dialog's
                // shape ID, code and both result DataSets in place of its own.
                if (oPartMasterUI.iSaved == 1)
                {
                    this.iShapeID = oPartMasterUI.iShapeId;
                    this.sShapeCode = oPartMasterUI.sShapeCode;
                    this.oDsShapeProperties = oPartMasterUI.oDsShapeProperties;
                    this.oDsConvTypeDetails = oPartMasterUI.oDsConvTypeDetails;
                }
                // This block runs whether or not the dialog saved. After a cancel it writes the
                // unchanged sShapeCode and iShapeID back into the rows.
                if (oDsPartpropCommon != null && oDsPartpropCommon.Tables.Count > 0)
                {
                    if (oDsPartpropCommon != null && oDsPartpropCommon.Tables.Count > 0)
                    {
                        DataTable dtTemp = oDsPartpropCommon.Tables[0];
                        // Only rows of the current view and view type match. For example,
                        // iCurrentViewID 5 and iViewType 1 give "FIELD_NAME = 'SHAPE_CODE' AND
                        // VIEW_ID =  5 AND VIEW_TYPE =1".
                        DataRow[] dRows = dtTemp.Select("FIELD_NAME = 'SHAPE_CODE' AND VIEW_ID =  " + iCurrentViewID + " AND VIEW_TYPE =" + iViewType);
                        if (dRows.Length > 0)
                        {
                            foreach (DataRow dRow in dRows)
                            {
                                dRow["DEFAULT_VALUE"] = sShapeCode;
                                dRow["DEFAULT_VALUE_INTERNAL"] = iShapeID;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiShape_LinkClicked.", this.Name, ("partmaster"));
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Shows the part source/vendor form modally and reads the chosen source back. A non-empty
        /// source name is copied into the SOURCE_NAME rows.
        /// </summary>
        private void nbiSource_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // The source form is kept in oFrmSource and built again only when it was never
                // made or has been disposed, so one instance serves repeated clicks.
                if ((oFrmSource == null) || oFrmSource.IsDisposed)
                    oFrmSource = new frmPartSourceVendor(ref oTools, ref oDsVendor);
                // The previous choice is passed in only when a source has already been picked; an
                // ID of 0 or below leaves the form's own values untouched.
                if (iSourceID > 0)
                {
                    oFrmSource.iSourceCode = iSourceID;
                    oFrmSource.SourceName = sSourceName;
                }
                oFrmSource.StartPosition = FormStartPosition.CenterScreen;
                oFrmSource.iFromPartMaster = 1;
                oFrmSource.ShowDialog();
                // Name, ID and vendor DataSet are read back however the dialog was closed, so a
                // cancel still overwrites sSourceName, iSourceID and oDsVendor with whatever the
                // form holds.
                sSourceName = oFrmSource.sSourceName;
                iSourceID = oFrmSource.iSourceID;
                oDsVendor = oFrmSource.oDsVendors;
                oFrmSource.Close();
                if (sSourceName.Length > 0)
                {
                    if (oDsPartpropCommon != null && oDsPartpropCommon.Tables.Count > 0)
                    {
                        // Unlike the shape update, this filter has no view condition, so
                        // SOURCE_NAME rows of every view and view type receive the new source.
                        DataRow[] dRows = oDsPartpropCommon.Tables[0].Select("FIELD_NAME = 'SOURCE_NAME'");
                        if (dRows.Length > 0)
                        {

                            foreach (DataRow dRow in dRows)
                            {
                                dRow["DEFAULT_VALUE"] = sSourceName;
                                dRow["DEFAULT_VALUE_INTERNAL"] = iSourceID;
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiSource_LinkClicked.", this.Name, ("partmaster"));
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Assigns a workflow to the part for its current order. It first checks that the login has
        /// Edit rights on the part, then passes the cached workflow state by ref to
        /// AssignWorkflowToObjects, which fills it in.
        /// </summary>
        private void lblGuidedAssign_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Document.DocumentTools oDocumentTools = null;
            int iRetVal = -1;
            string sDisplayMessage = string.Empty;
            string sErr = string.Empty;
            bool bCheckSecurity = false;
            string sMessage = string.Empty;
            DataRow[] oDrProject = null;
            int iOrderID = -2;

            Nucleus_GateWay.cSecurity objSecurity = new Nucleus_GateWay.cSecurity(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus RetNucleusCode = ((NucleusEnumerators.ReturnCode_Nucleus)(-1));
            NucleusEnumerators.SecurityAccess AccessRight = ((NucleusEnumerators.SecurityAccess)(0));

            try
            {
                // Stays false because the Edit-rights check below runs before
                // AssignWorkflowToObjects is called.
                bCheckSecurity = false;    

                if (oDsPartpropCommon != null && oDsPartpropCommon.Tables.Count > 0 && oDsPartpropCommon.Tables[0].Rows.Count > 0)
                {
                    // Reads the order ID from the ORDER_ID row of the current view and view type.
                    // If no row matches, iOrderID keeps its starting value of -2.
                    oDrProject = oDsPartpropCommon.Tables[0].Select("FIELD_NAME ='ORDER_ID'" + "AND VIEW_ID=" + iCurrentViewID + " AND VIEW_TYPE=" + iViewType);
                    if (oDrProject != null && oDrProject.Length > 0)
                        int.TryParse(oDrProject[0]["DEFAULT_VALUE_INTERNAL"].ToString(), out iOrderID);

                }
                // A missing or unparsable DEFAULT_VALUE_INTERNAL makes TryParse return 0. That
                // case is mapped to -2 too, so "" and "no row" end up as the same order ID.
                if (iOrderID == 0)
                    iOrderID = -2;

                // When the order differs from the one used by the last assignment, the cached
                // pre-selected users are dropped. Users picked for one order are then not handed
                // over for another.
                if (iOrderIDforAssignWorkflow != iOrderID)
                    this.oDsPreUsers = null;

                iOrderIDforAssignWorkflow = iOrderID;
                sMessage = string.Empty;
                // A successful check that still returns a message is treated as a refusal: the
                // message is shown and the method stops. Any non-success code also stops, showing
                // a message only if one came back.
                RetNucleusCode = objSecurity.CheckSecurity<NucleusEnumerators.Part.Security>(this.iPartGenKey, NucleusEnumerators.Nucleus_Objects.Part, NucleusEnumerators.Part.Security.Edit, this.oTools.LoginName, ref AccessRight, ref sMessage);
                if (RetNucleusCode == NucleusEnumerators.ReturnCode_Nucleus.Successful)
                {
                    if (sMessage.Length > 0)
                    {
                        MessageBox.Show(sMessage, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                else
                {
                    if (sMessage.Length > 0)
                        MessageBox.Show(sMessage, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }

                oDocumentTools = new Document.DocumentTools(ref oTools);
                // Team ID and name, guided flag, mail settings, approve type, the user and mail
                // DataSets and the bypass flag are all passed by ref. The call may replace them,
                // and they stay on the form for later use.
                iRetVal = oDocumentTools.AssignWorkflowToObjects(iOrderID, this.iPartGenKey, ref iWFTEAMID, ref this.sWFTEAMNAME, ref bGUIEDORUNGUDIED, bCheckSecurity, 0, ref iMAILREQUIRED, ref sAPPROVETYPE, ref this.oDsPreUsers, ref this.oDsMFUsers, ref this.oDsMail, ref bBypassOnStartWorkFlow, ref sMessage);

                // A return value of 1 is success. Any other value shows the returned message, if
                // one came back, and leaves iWFSaved and sSelectedWorkFlowType unchanged.
                if (iRetVal != 1)
                {
                    if (sMessage.Length > 0)
                        MessageBox.Show(sMessage, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

                }
                else
                {

                    iWFSaved = 1;
                    // A true guided flag records the workflow type as "PreDefined"; false records
                    // it as "Manual".
                    if (bGUIEDORUNGUDIED)
                        this.sSelectedWorkFlowType = "PreDefined";
                    else
                        this.sSelectedWorkFlowType = "Manual";

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "lblGuidedAssign_LinkClicked.", this.Name, "partmaster");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Opens the object properties form to customize the part's current view.
        /// CallForPersonalize is set only when iViewType is 1.
        /// </summary>
        private void nbiPersonilizeView_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            LevelManager.frmObjectProperties oFrmObjectProperties = null;
            try
            {
                oFrmObjectProperties = new LevelManager.frmObjectProperties(ref oTools);
                oFrmObjectProperties.CustomUICalledFrom = 3;
                oFrmObjectProperties.GenealogyID = iPartGenKey;
                oFrmObjectProperties.CustomizeViewID = iCurrentViewID;
                oFrmObjectProperties.eObject = Enumerators.Objects.Part;
                oFrmObjectProperties.CustomizeObject = 2;
                oFrmObjectProperties.CallForPersonalize = (iViewType == 1);
                oFrmObjectProperties.ShowDialog();
                // When the form reports success, the current view becomes the personal view.
                // iViewType is set to 1 and the part's properties and defaults are reloaded for
                // that view.
                if (oFrmObjectProperties.OperationStatus)
                {
                    iPersonalizeViewID = iCurrentViewID;
                    y = 3;
                    x = 3;
                    iViewType = 1;
                    ShowObjectProperties(iPartGenKey, iCurrentViewID);
                    DefaultPropAndSettings();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "nbiPersonilizeView_LinkClicked", this.Name, "PartMaster");
                }
                catch
                {
                }
            }
            finally
            {
                // The personalize flag is cleared on the form in every outcome, including after an
                // exception.
                if (oFrmObjectProperties != null)
                    oFrmObjectProperties.CallForPersonalize = false;
                oFrmObjectProperties = null;
            }
        }
        /// <summary>
        /// Reacts to a new node in the genealogy tree. A level that has nodes below it hides the
        /// property grid. Any other node loads its part properties and rebuilds oDtGenalogy as the
        /// path from the node up to the root.
        /// </summary>
        private void xtlGenealogy_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {

            int iGenoKey = -1;
            DataRow[] DrTreeRow = null;

            // Reset on every focus change, before the selection is checked, so leaving a node
            // always ends personal-view mode even when nothing is selected.
            this.iPersonalizeViewID = 0;

            try
            {
                bSelectedParentLevel = false;
                // With no selected node the method returns at once, leaving the grids as they
                // were.
                if (this.xtlGenealogy.Selection.Count == 0) return;
                // A GENO_KEY that does not parse gives 0, which fails the check below and ends the
                // handler without changes.
                int.TryParse(this.xtlGenealogy.Selection[0]["GENO_KEY"].ToString(), out iGenoKey);
                if (iGenoKey > 0)
                {
                    // When the tree table is null or empty the level check is skipped. The node's
                    // properties are shown, but iPartGenKey keeps its previous value.
                    if (this.oDtGenealogyTree != null && this.oDtGenealogyTree.Rows.Count > 0)
                    {
                        // Matches the paths that pass through the key below the root: for key 12,
                        // "8,12,40" matches but "8,12" does not. A match marks the node as a level
                        // with nodes below it and no part properties of its own.
                        DrTreeRow = this.oDtGenealogyTree.Select("ROOT_TREE LIKE '%," + iGenoKey + ",%'");

                        if (DrTreeRow != null && DrTreeRow.Length > 0)
                        {
                            // Hides the property grid behind the group box. iPartGenKey of -1
                            // marks that no part-level node is selected.
                            gcPartProperties.SendToBack();
                            gcPartProperties.Visible = false;
                            grpbxPartprop.BringToFront();
                            iPartGenKey = -1;
                            return;
                        }
                        else
                            iPartGenKey = iGenoKey;
                    }

                    // The chosen node is the genealogy GeneratePartNumber reads its level codes from.
                    this.xtlGenealogy.Tag = iGenoKey;
                    this.grpbxPartprop.SendToBack();
                    this.gcPartProperties.Visible = true;
                    this.gcPartProperties.BringToFront();
                    // View ID 0 is passed here, while the personalize handler passes
                    // iCurrentViewID for the same call.
                    this.ShowObjectProperties(iGenoKey, 0);
                    this.DefaultPropAndSettings();
                    // When creating from a copy or running a part operation, flag 1, the pasted
                    // data is filled into the newly loaded properties.
                    if (this.iCallforCreatespecial == 1 || this.iPartOperations == 1)
                        this.FillDataForPaste();

                    // Clone copies only the schema. The loop then imports one row per node from
                    // the selected node up through each ParentNode, so the first row is the
                    // selected node and the last is the root.
                    this.oDtGenalogy = this.oDtPartGen.Clone();
                    TreeListNode node1 = this.xtlGenealogy.Selection[0];
                    while (node1 != null)
                    {
                        // Select(...)[0] throws when a node's key has no row in oDtPartGen; the
                        // catch below then shows the error and the chain stays partly built.
                        oDtGenalogy.ImportRow(this.oDtPartGen.Select("GENO_KEY = " + node1["GENO_KEY"])[0]);
                        node1 = node1.ParentNode;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "xtlGenealogy_FocusedNodeChanged.", this.Name, ("partmaster"));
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
        /// Opens the attribute value picker for the custom attribute whose ATTRIBUTE_NAME equals
        /// sFieldName. The picked text goes into the selected row's DEFAULT_VALUE and the active
        /// grid editor.
        /// </summary>
        private void ShowAttributeLovValues()
        {
            int iAttributeID = -1;
            int iDataType = -1;
            string sDefaultValue = string.Empty;
            DataRow[] oAttributeDataRow = null;
            string sErr = string.Empty;
            try
            {
                if (oDsAttribute != null && oDsAttribute.Tables.Count > 0 && oDsAttribute.Tables[0].Rows.Count > 0)
                {
                    // sFieldName goes through oTools.CompileSQL before being placed inside the
                    // quoted filter string. Only the first matching attribute row is used.
                    oAttributeDataRow = oDsAttribute.Tables[0].Select("ATTRIBUTE_NAME='" + this.oTools.CompileSQL(sFieldName) + "'");
                    if (oAttributeDataRow != null && oAttributeDataRow.Length > 0)
                    {
                        int.TryParse(oAttributeDataRow[0]["ATTRIBUTE_ID"].ToString(), out iAttributeID);
                        int.TryParse(oAttributeDataRow[0]["DATA_TYPE"].ToString(), out iDataType);
                        sDefaultValue = oAttributeDataRow[0]["DEFAULT_VALUE"].ToString();

                        Utilities.frmAttributeSearchLOV oFrmAttributeSearchLOV = new Utilities.frmAttributeSearchLOV(ref oTools, iAttributeID, iDataType);
                        oFrmAttributeSearchLOV.StartPosition = FormStartPosition.CenterScreen;
                        oFrmAttributeSearchLOV.ShowDialog();
                        // oSelectedDataRows is the row recorded by
                        // rpiComboEdit_SelectedValueChanged. Without it the dialog still shows,
                        // but its choice is discarded.
                        if (oSelectedDataRows != null && oSelectedDataRows.Length > 0)
                        {
                            oSelectedDataRows[0]["DEFAULT_VALUE"] = oFrmAttributeSearchLOV.sLOVvalues;
                            gvPartproperties.ActiveEditor.Text = oFrmAttributeSearchLOV.sLOVvalues;
                            // AcceptChanges commits the edit, so the table shows no pending change
                            // for this row afterwards.
                            oDsPartpropCommon.AcceptChanges();

                        }

                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowAttributeLovValues.", this.Name, ("partmaster"));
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
        /// Handles the grid's button editor by branching on sFieldName. Each known system field
        /// opens its own picker; any other field uses the custom picker chosen by iIsCustom.
        /// </summary>
        private void rpiButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Both objects are created on every click, though only the WEIGHT_UOM branch uses
            // them.
            DataSet dsSearch = new DataSet();
            Search.CommomSearch objSearch = new Search.CommomSearch(ref oTools);

            try
            {
                if (sFieldName.Equals("PART_NO"))
                {
                    GeneratePartNumber();
                }
                else if (sFieldName.Equals("PART_TYPE_CODE"))
                {
                    FillPartType();
                }
                else if (sFieldName.Equals("UOM"))
                {
                    FillUOM();
                }
                else if (sFieldName.Equals("SHAPE_CODE"))
                {
                    GetShape();
                }
                else if (sFieldName.Equals("SOURCE_NAME"))
                {
                    FillSource();
                }
                else if (sFieldName.Equals("ORDER_ID"))
                {
                    // getProjectID is expected to leave the chosen project number in sProjectNo,
                    // which is copied into both the editor and the selected row's DEFAULT_VALUE.
                    getProjectID();
                    gvPartproperties.ActiveEditor.Text = sProjectNo;
                    oSelectedDataRows[0]["DEFAULT_VALUE"] = sProjectNo;

                }

                else if (sFieldName.Equals("WEIGHT_UOM"))
                {
                    sErr = string.Empty;
                    // Get_UOM returns 1 on success. The first returned row supplies the UOM text
                    // for the editor and DEFAULT_VALUE, and UOM_CODE for DEFAULT_VALUE_INTERNAL.
                    if (objSearch.Get_UOM(ref dsSearch, ref sErr) == 1)
                    {
                        if (dsSearch != null && dsSearch.Tables.Count > 0 && dsSearch.Tables[0].Rows.Count > 0)
                        {
                            gvPartproperties.ActiveEditor.Text = dsSearch.Tables[0].Rows[0]["UOM"].ToString();
                            oSelectedDataRows[0]["DEFAULT_VALUE_INTERNAL"] = dsSearch.Tables[0].Rows[0]["UOM_CODE"].ToString();
                            oSelectedDataRows[0]["DEFAULT_VALUE"] = dsSearch.Tables[0].Rows[0]["UOM"].ToString();
                            dsSearch = null;
                        }
                    }
                    else
                        throw new Exception(sErr);
                }
                else
                {
                    // iIsCustom 1 opens the list-of-values picker and 2 the attribute picker. Any
                    // other value makes the click do nothing beyond the commit below.
                    if (iIsCustom == 1)
                        ShowLovValues();
                    else if (iIsCustom == 2)
                        ShowAttributeLovValues();
                }
                // Runs after every branch: it commits pending row changes, then posts the active
                // editor's value to the grid.
                oDsPartpropCommon.AcceptChanges();
                gvPartproperties.PostEditor();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "rpiButtonEdit_ButtonClick.", this.Name, ("partmaster"));
                }
                catch
                {
                }
            }
            finally
            {
                dsSearch = null;
                objSearch = null;
            }


        }
        /// <summary>
        /// Fires when a combo value changes in the property grid. It records the focused row and
        /// its FIELD_NAME for the other handlers, then turns "Yes"/"No" into internal 1/0 and keeps
        /// the approval and workflow flags consistent.
        /// </summary>
        private void rpiComboEdit_SelectedValueChanged(object sender, EventArgs e)
        {      

                try
                {
                    // Posting first moves the new combo value into the data row, so DEFAULT_VALUE
                    // read below already holds the selection.
                    gvPartproperties.PostEditor();
                    // The array is sized to the selection count, but only element 0 is filled and
                    // read by the handlers.
                    oSelectedRow = ((ColumnView)this.gcPartProperties.FocusedView).GetSelectedRows();
                    // With no selected row, sFieldName and oSelectedDataRows keep the values from
                    // the previous event, and the branches below act on that earlier row.
                    if(oSelectedRow.Length > 0)
                    {
                        oSelectedDataRows = new DataRow[oSelectedRow.Length];
                        oSelectedDataRows[0] = ((ColumnView)this.gcPartProperties.FocusedView).GetDataRow(oSelectedRow[0]);
                        sFieldName = oSelectedDataRows[0]["FIELD_NAME"].ToString();
                    }            
                    DataRow[] dRows;
                    // Approval and workflow are linked. Turning approval off also sets the
                    // IS_WF_REQD row to "No"/0, clears iWFReq and iWFTEAMID and disables the
                    // workflow panel. Turning workflow on (below) sets approval to "Yes"/1.
                    if (sFieldName.Equals("IS_APPROVAL_REQD"))
                    {
                        if (oSelectedDataRows[0]["DEFAULT_VALUE"].ToString().Equals("Yes"))
                        {                   
                            oSelectedDataRows[0]["DEFAULT_VALUE_INTERNAL"] = 1;
                            iIsApprvlReqd = 1;
                        }
                        else
                        {
                            oSelectedDataRows[0]["DEFAULT_VALUE_INTERNAL"] = 0;
                            iIsApprvlReqd = 0;
                            if (oDsPartpropCommon != null && oDsPartpropCommon.Tables.Count > 0)
                            {
                                // DefaultView.Table is the table itself, so this searches every
                                // row with the current VIEW_ID, ignoring any RowFilter and the
                                // view type.
                                dRows = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME='IS_WF_REQD'" + "AND VIEW_ID= " + iCurrentViewID);
                                if (dRows.Length > 0)
                                {
                                    dRows[0]["DEFAULT_VALUE"] = "No";
                                    dRows[0]["DEFAULT_VALUE_INTERNAL"] = 0;

                                }
                            }
                            iWFReq = 0;
                            iWFTEAMID = 0;
                            pnlWorkflowOPtions.Enabled = false;                  
                        }
                    }
                    else if (sFieldName.Equals("IS_WF_REQD"))
                    {
                        // Only the exact, case-sensitive text "Yes" counts as on; any other value,
                        // including an empty one, takes the off branch.
                        if (oSelectedDataRows[0]["DEFAULT_VALUE"].ToString().Equals("Yes"))
                        {
                            oSelectedDataRows[0]["DEFAULT_VALUE_INTERNAL"] = 1;
                            if (oDsPartpropCommon != null && oDsPartpropCommon.Tables.Count > 0)
                            {
                                dRows = oDsPartpropCommon.Tables[0].Select("FIELD_NAME='IS_APPROVAL_REQD'" + "AND VIEW_ID= " + iCurrentViewID);
                                if (dRows.Length > 0)
                                {
                                    dRows[0]["DEFAULT_VALUE"] = "Yes";
                                    dRows[0]["DEFAULT_VALUE_INTERNAL"] = 1;
                                }

                            }
                            pnlWorkflowOPtions.Enabled = true;
                        }
                        else
                        {
                            oSelectedDataRows[0]["DEFAULT_VALUE_INTERNAL"] = 0;
                            iWFReq = 0;
                            iWFTEAMID = 0;
                            pnlWorkflowOPtions.Enabled = false;


                        }
                    }
                    else if (sFieldName.Equals("IS_DESIGN_DRIVEN"))
                    {
                        if (oSelectedDataRows[0]["DEFAULT_VALUE"].ToString().Equals("Yes"))
                        {
                            oSelectedDataRows[0]["DEFAULT_VALUE_INTERNAL"] = 1;
                        }
                        else
                        {
                            oSelectedDataRows[0]["DEFAULT_VALUE_INTERNAL"] = 0;
                        }
                    }
                    else if (sFieldName.Equals("IS_ASSEMBLY_DRIVEN"))
                    {
                        if (oSelectedDataRows[0]["DEFAULT_VALUE"].ToString().Equals("Yes"))
                        {
                            oSelectedDataRows[0]["DEFAULT_VALUE_INTERNAL"] = 1;
                        }
                        else
                        {
                            oSelectedDataRows[0]["DEFAULT_VALUE_INTERNAL"] = 0;
                        }
                    }
                    else if (sFieldName.Equals("IS_CONFIGURABLE"))
                    {
                        if (oSelectedDataRows[0]["DEFAULT_VALUE"].ToString().Equals("Yes"))
                        {
                            oSelectedDataRows[0]["DEFAULT_VALUE_INTERNAL"] = 1;
                        }
                        else
                        {
                            oSelectedDataRows[0]["DEFAULT_VALUE_INTERNAL"] = 0;
                        }
                    }
                    else if (sFieldName.Equals("EXTERNAL_REV_NO"))
                    {               
                        // Finds the internal revision for the chosen external revision in
                        // oDsRevSeries. Single quotes are doubled for the filter, so A'1 becomes
                        // 'A''1'. With no match, DEFAULT_VALUE_INTERNAL keeps its previous value.
                        string sExtRevNo = string.Empty;
                        DataRow[] dRowsInternRev;
                        sExtRevNo = oSelectedDataRows[0]["DEFAULT_VALUE"].ToString();
                        if (oDsRevSeries != null && oDsRevSeries.Tables.Count > 0 && oDsRevSeries.Tables[0].Rows.Count > 0)
                        {
                            dRowsInternRev = oDsRevSeries.Tables[0].Select("EXTERNAL_REV_NO ='" + sExtRevNo.Replace("'", "''") + "'");
                            if (dRowsInternRev.Length > 0)
                            {
                                oSelectedDataRows[0]["DEFAULT_VALUE_INTERNAL"] = dRowsInternRev[0]["INTERNAL_REV_NO"].ToString();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "rpiComboEdit_SelectedValueChanged.", this.Name, ("partmaster"));
                    }
                    catch
                    {
                    }
                }

        }
        /// <summary>
        /// While PART_NO is being edited, posts the editor and copies the PART_NO value of the
        /// current view and view type into sTypedPartNo.
        /// </summary>
        private void rpiButtonEdit_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (sFieldName.Equals("PART_NO"))
                {
                    gvPartproperties.PostEditor();
                    DataTable dtTemp = oDsPartpropCommon.Tables[0];
                    DataRow[] oDrSelected;

                    oDrSelected = dtTemp.Select("FIELD_NAME='PART_NO'" + "AND VIEW_ID= " + this.iCurrentViewID + " AND VIEW_TYPE= " + this.iViewType);
                    if (oDrSelected != null && oDrSelected.Length > 0)
                    {
                        sTypedPartNo = oDrSelected[0]["DEFAULT_VALUE"].ToString();

                    }

                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Checks that mandatory properties of the current view and view type have values. Returns
        /// 1 when they do or there is nothing to check, and -1 after a warning or an exception.
        /// Exceptions are only logged, not shown.
        /// </summary>
        private int ValidateMandatoryProperties()
        {
            DataTable dt = null;
            DataTable dNew = null;
            DataTable dt2 = null;
            DataRow[] dr, dr2, dr3;
            string sAttributeFields = string.Empty;

            try
            {
                if (oDsPartpropCommon == null || (oDsPartpropCommon != null && oDsPartpropCommon.Tables.Count == 0))
                    return 1;
                else if (oDsPartpropCommon.Tables[0].Rows.Count == 0)
                    return 1;
                // The RowFilter is set on the shared table's DefaultView and remains applied after
                // the method returns.
                oDsPartpropCommon.Tables[0].DefaultView.RowFilter = "VIEW_ID=" + iCurrentViewID + " AND VIEW_TYPE=" + iViewType;
                dt = oDsPartpropCommon.Tables[0].DefaultView.ToTable();

                if (dt != null && dt.Rows.Count > 0)
                {
                    dt.DefaultView.RowFilter = "IS_MANDATORY =1";
                    dNew = dt.DefaultView.ToTable();
                    if (dNew != null && dNew.Rows.Count > 0)
                    {
                        // ISNULL(DEFAULT_VALUE,'')='' treats null and empty text alike. The
                        // GENO_KEY row is never counted as missing.
                        dNew.DefaultView.RowFilter = "ISNULL(DEFAULT_VALUE,'')=''AND FIELD_NAME <> 'GENO_KEY'";
                        dt2 = dNew.DefaultView.ToTable();
                        
                        if (dt2 != null && dt2.Rows.Count > 0)
                        {
                            // Any empty mandatory row that is not custom fails at once with
                            // message M_2424, and the groups are expanded so the empty rows can be
                            // seen. Custom rows are checked only when no such row exists.
                            dr = dt2.Select("IS_CUSTOM <> 1");
                            if (dr != null && dr.Length > 0)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2424"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                gvPartproperties.ExpandAllGroups();
                                return -1;

                            }
                            else
                            {
                                dr = dt2.Select("IS_CUSTOM =1");
                                if (dr != null && dr.Length > 0)
                                {
                                    // Custom rows are checked only when oDsCustom has rows;
                                    // otherwise empty custom fields pass.
                                    if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                                    {
                                        foreach (DataRow dr1 in dr)
                                        {
                                            if (sAttributeFields.Length > 0)
                                                sAttributeFields = sAttributeFields + "," + dr1["FIELD_NAME"].ToString();
                                            else
                                                sAttributeFields = dr1["FIELD_NAME"].ToString();

                                        }
                                        if (sAttributeFields.Length > 0)
                                        {
                                            // Builds the IN list. For fields COLOR and GRADE,
                                            // "COLOR,GRADE" becomes "COLOR','GRADE", and the
                                            // filter reads FIELD_NAME IN('COLOR','GRADE').
                                            sAttributeFields = sAttributeFields.Replace(",", "','");


                                            // Only custom fields with a definition where
                                            // IS_OBSOLETE is 0 count. An empty mandatory field
                                            // whose definition is obsolete does not block.
                                            dr2 = oDsCustom.Tables[0].Select("IS_OBSOLETE = 0 AND FIELD_NAME IN('" + sAttributeFields + "')");
                                            if (dr2 != null && dr2.Length > 0)
                                            {
                                                // dt2 already holds only rows with empty values, so
                                                // any match here yields message M_2454 and -1.
                                                dr3 = dt2.Select("FIELD_NAME IN('" + sAttributeFields + "')AND ISNULL(DEFAULT_VALUE,'')=''");
                                                if (dr3 != null && dr3.Length > 0)
                                                {
                                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2454"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                                    return -1;
                                                }
                                            }
                                        }
                                    }

                                }

                            }
                        }
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ValidateMandatoryProperties.", this.Name, ("PartMaster"));
                }
                catch
                {
                }
                // Failures return -1, the same value as a failed check, so a caller cannot tell an
                // error from missing values.
                return -1;
            }
            finally
            {

            }
        }
    }
}
