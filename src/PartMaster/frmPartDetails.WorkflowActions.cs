/*
 * Handles the part details form's navigation-bar actions on the loaded part: bulk import, showing,
 * assigning and flushing its workflow, replacing its part number and deleting it. It also builds a
 * column chooser from the part field definitions. The flush, assign, replace and delete actions
 * follow one sequence: an extended e-signature check through DocumentTools, a guard that returns
 * when oDsPartDetails holds no row, status and permission checks, the action itself, then a
 * refresh of the nav bar, the explorer tree or the form. They read and write form-level state such
 * as oDsPartDetails, oDsPartDisplay, iPartId, iPartStatus, iRet and sErr. Exceptions are logged
 * through oTools.ErrorLog and, except in ChooseColumns, also shown in a message box.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraNavBar;
using Workflow;
using cWorkFlow = Workflow.cWorkFlow;
using WSecurity;
using WMsg;
using LevelManager;
using FileManager;
using Utilities;
using RevisionManagement;
using WBizLogics;
using Nucleus_GateWay;
using WMstLogics;
using DevExpress.XtraTreeList.Columns;

namespace PartMaster
{
    public partial class frmPartDetails : System.Windows.Forms.Form
    {
        #region Methods
        /// <summary>
        /// Builds the list of part columns the user may pick from and opens the column chooser on
        /// it. Two queries load field definitions into the shared oDsCommon. The first table is
        /// then adjusted so EXTERNAL_REV_NO is absent and six fixed columns are present. Any
        /// exception is only logged, so on failure the user sees neither a message nor the dialog.
        /// </summary>
        private void ChooseColumns()
        {

            Int32 iReturn = -1;
            String[] sDataSetNames = null;
            String sConnStr = String.Empty;
            StringBuilder strErrMsg = new StringBuilder();
            DataSet dsAll = null;
            DataRow[] drVersionSeriesCol;
            PartMasterUI.frmPartTemplateColumnChooser oFrmPartTemplateColumnChooser = null;
            try
            {

                // Entries 0 and 1 each hold a query text that oTools.GetData runs. Both queries
                // alias their columns to PART_FIELD_NAME, PART_COLUMN_NAME, IS_MANDATORY and a
                // constant CHECKED of 1, so the rows share one shape.
                sDataSetNames = new string[3];
                sDataSetNames[0] = @"*, SELECT FIELD_NAME AS PART_FIELD_NAME , FIELD_DESCRIPTION AS PART_COLUMN_NAME, IS_MANDATORY, 1 AS CHECKED FROM OBJECT_FIELD_MSTR " +
                                   @"WHERE CUSTOMIZE_OBJECT = 2";

                sDataSetNames[1] = @"*," + "SELECT DISTINCT CUSTOM_CHAR_MSTR.FIELD_NAME AS PART_FIELD_NAME, CUSTOM_CHAR_MSTR.CHAR_NAME AS PART_COLUMN_NAME, "
                                 + " CUSTOM_CHAR_MSTR.IS_MANDATORY, 1 AS CHECKED   FROM CUSTOM_CHAR_MSTR INNER JOIN CUSTOM_CLASS_CHAR_MSTR"
                                 + " ON CUSTOM_CHAR_MSTR.CHAR_ID  = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK ON"
                                 + " CUSTOM_CLASS_CHAR_MSTR.CLASS_ID  = CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE = 2"
                                 + " ORDER BY CUSTOM_CHAR_MSTR.FIELD_NAME";

                // GetData fills the form's oDsCommon by reference. The code below indexes
                // Tables[0] directly, so a result with no table throws and ends up in the catch.
                iReturn = oTools.GetData(oTools.Native, sDataSetNames, ref oDsCommon, ref sConnStr);

                // EXTERNAL_REV_NO rows are removed from the chooser. Delete only marks each row;
                // the AcceptChanges after the loop removes them from Rows, so the Select counts
                // and inserts below work on the trimmed table.
                drVersionSeriesCol = oDsCommon.Tables[0].Select("PART_FIELD_NAME = 'EXTERNAL_REV_NO'");
                foreach (DataRow dr in drVersionSeriesCol)
                {
                    dr.Delete();
                }
                oDsCommon.Tables[0].AcceptChanges();

                // Each block below adds a fixed column only when no row with that display name
                // already exists, so a column the queries returned is not doubled. The match is on
                // PART_COLUMN_NAME, not PART_FIELD_NAME. Part Sl No is inserted at position 0 so
                // it heads the list. Revision Series, Plant, ERP Status, Created On and Created By
                // are appended in that order. The first three are flagged mandatory with "1", the
                // last three optional with "0", and all start checked.
                if (oDsCommon.Tables[0].Select("PART_COLUMN_NAME = 'Part Sl No'").Length < 1)
                {
                    System.Data.DataRow drPartSlNo = oDsCommon.Tables[0].NewRow();
                    drPartSlNo["PART_FIELD_NAME"] = "PART_SL_NO";
                    drPartSlNo["PART_COLUMN_NAME"] = "Part Sl No";
                    drPartSlNo["IS_MANDATORY"] = "1";
                    drPartSlNo["CHECKED"] = "1";
                    oDsCommon.Tables[0].Rows.InsertAt(drPartSlNo, 0);
                    // AcceptChanges after each insert marks the new row unchanged, so the chooser
                    // receives a dataset with no pending additions.
                    oDsCommon.AcceptChanges();
                }

                if (oDsCommon.Tables[0].Select("PART_COLUMN_NAME = 'Revision Series'").Length < 1)
                {
                    System.Data.DataRow drRevisionSeries = oDsCommon.Tables[0].NewRow();
                    drRevisionSeries["PART_FIELD_NAME"] = "REVISION_SERIES";
                    drRevisionSeries["PART_COLUMN_NAME"] = "Revision Series";
                    drRevisionSeries["IS_MANDATORY"] = "1";
                    drRevisionSeries["CHECKED"] = "1";
                    oDsCommon.Tables[0].Rows.Add(drRevisionSeries);
                    oDsCommon.AcceptChanges();
                }


                if (oDsCommon.Tables[0].Select("PART_COLUMN_NAME = 'Plant'").Length < 1)
                {
                    System.Data.DataRow drPlant = oDsCommon.Tables[0].NewRow();
                    drPlant["PART_FIELD_NAME"] = "PLANT";
                    drPlant["PART_COLUMN_NAME"] = "Plant";
                    drPlant["IS_MANDATORY"] = "1";
                    drPlant["CHECKED"] = "1";
                    oDsCommon.Tables[0].Rows.Add(drPlant);
                    oDsCommon.AcceptChanges();
                }


                if (oDsCommon.Tables[0].Select("PART_COLUMN_NAME = 'ERP Status'").Length < 1)
                {
                    System.Data.DataRow drPlant = oDsCommon.Tables[0].NewRow();
                    drPlant["PART_FIELD_NAME"] = "ERP_STATUS";
                    drPlant["PART_COLUMN_NAME"] = "ERP Status";
                    drPlant["IS_MANDATORY"] = "0";
                    drPlant["CHECKED"] = "1";
                    oDsCommon.Tables[0].Rows.Add(drPlant);
                    oDsCommon.AcceptChanges();
                }


                if (oDsCommon.Tables[0].Select("PART_COLUMN_NAME = 'Created On'").Length < 1)
                {
                    System.Data.DataRow drCreatedOn = oDsCommon.Tables[0].NewRow();
                    drCreatedOn["PART_FIELD_NAME"] = "CREATED_ON";
                    drCreatedOn["PART_COLUMN_NAME"] = "Created On";
                    drCreatedOn["IS_MANDATORY"] = "0";
                    drCreatedOn["CHECKED"] = "1";
                    oDsCommon.Tables[0].Rows.Add(drCreatedOn);
                    oDsCommon.AcceptChanges();
                }

                if (oDsCommon.Tables[0].Select("PART_COLUMN_NAME = 'Created By'").Length < 1)
                {
                    System.Data.DataRow drCreatedBy = oDsCommon.Tables[0].NewRow();
                    drCreatedBy["PART_FIELD_NAME"] = "CREATED_BY";
                    drCreatedBy["PART_COLUMN_NAME"] = "Created By";
                    drCreatedBy["IS_MANDATORY"] = "0";
                    drCreatedBy["CHECKED"] = "1";
                    oDsCommon.Tables[0].Rows.Add(drCreatedBy);
                    oDsCommon.AcceptChanges();
                }


                // The chooser gets oTools by reference and the adjusted oDsCommon, with CalledFrom
                // set to 3 before ShowDialog. ShowDialog blocks until the chooser closes, and
                // nothing is read back from it here.
                oFrmPartTemplateColumnChooser = new PartMasterUI.frmPartTemplateColumnChooser(ref oTools);
                oFrmPartTemplateColumnChooser.CalledFrom = 3;
                oFrmPartTemplateColumnChooser.PartColumns = oDsCommon;
                oFrmPartTemplateColumnChooser.ShowDialog();
            }
            catch (Exception ex)
            {
                try
                {
                    // Logging sits in its own empty catch so a failure while logging cannot escape
                    // the method.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch { }
            }
        }
       
        #endregion

        #region Navigation Bar - Related
        /// <summary>
        /// Bulk import runs entirely in ShowImportFromExcelFile. An exception from it is logged and
        /// its message shown in an information box, the same pattern the later handlers follow.
        /// </summary>
        private void nbiBulkImport_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                ShowImportFromExcelFile();
            }
            catch (System.Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #region Flush WF

        /// <summary>
        /// Flushes the loaded part's workflow after the user confirms. Order: e-signature check,
        /// empty-details guard, status read from the business layer, the Evolution-only rule, then
        /// a Yes/No prompt. ValidateEditSecurity runs after a flush and after a No answer. It does
        /// not run when the part is outside Evolution or when any step throws.
        /// </summary>
        private void nbiFlushWF_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            WBizLogics.CEnum.ReturnCodes eRet = WBizLogics.CEnum.ReturnCodes.E_FAIL;
            Shared.Enumerators.Part_Status ePartStatus = default(Shared.Enumerators.Part_Status);
            WBizLogics.CPartMaster oWBizPartMaster = new WBizLogics.CPartMaster();
            Utilities.DocumentTools oDocTool = new DocumentTools(ref oTools);

            try
            {
                #region Check Extended Esignature

                // CheckExtendedObjects receives the PART object type, an action text and the part
                // id. A -1 return with a non-empty message code becomes an exception, so the catch
                // below logs and shows it. A -1 with an empty code, or any other return, lets the
                // action continue. The whole check is skipped when no part row is loaded.
                if ((oDsPartDetails != null) && (oDsPartDetails.Tables.Count > 0) && (oDsPartDetails.Tables[0].Rows.Count > 0))
                {
                    String sMessCode = string.Empty;
                    iRet = oDocTool.CheckExtendedObjects((int)Shared.NucleusEnumerators.Nucleus_Objects.PART, "Flush Workflow for", iPartId, ref sMessCode);
                    if (iRet == -1)
                    {
                        if (sMessCode.Length > 0)
                        {
                            throw new Exception(sMessCode);
                        }
                    }
                }

                #endregion

                #region Flush WF if the Part is in the Evolution Status

                // A form holding no part row does nothing. The e-signature block above uses the
                // same condition, so it did nothing in that case either.
                if ((oDsPartDetails == null) || (oDsPartDetails.Tables.Count == 0) || (oDsPartDetails.Tables[0].Rows.Count == 0))
                    return;

                // GetPartStatus writes the status into ePartStatus and any error text into the
                // form's sErr. A return whose integer value is -1 is raised as an exception
                // carrying that text.
                eRet = oWBizPartMaster.GetPartStatus(iPartId, ref ePartStatus, ref sErr);

                if ((int)eRet == -1)
                {
                    throw new Exception(sErr);
                }
                else
                {
                    // Only a part in Evolution status may be flushed. Any other status shows
                    // M_7988 and returns before edit security is reapplied.
                    if (ePartStatus != Shared.Enumerators.Part_Status.Evolution)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_7988"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    else
                    {
                        String sMessage = "Do you want to Flush Workflow, Yes or No?";
                        // The prompt text comes from oTools.GetMessage for message id M_220, with
                        // the literal passed along. Only a Yes answer calls FlushWorkflow.
                        if (MessageBox.Show(oTools.GetMessage(sMessage, (int)eMessages_ID.M_220, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            FlushWorkflow();
                        }
                    }
                }

                #endregion
                ValidateEditSecurity();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                oWBizPartMaster = null;
            }            
        }

        #endregion

        /// <summary>
        /// Opens the workflow view for the loaded part with SendOption.None. When no part row is
        /// loaded, the click does nothing.
        /// </summary>
        private void nbiShowWF_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                if ((oDsPartDetails == null) || (oDsPartDetails.Tables.Count == 0) || (oDsPartDetails.Tables[0].Rows.Count == 0))
                    return;    
                ShowWorkflow(Workflow.cWorkFlow.SendOption.None);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The click only delegates; ValidateAndAssignWorkflow catches and reports its own
        /// exceptions.
        /// </summary>
        private void nbiStartAssignWF_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ValidateAndAssignWorkflow();
        }

        /// <summary>
        /// Runs the checks that gate workflow assignment, calls AssignWorkflow, then sets the nav
        /// bar items to match the part's resulting workflow state. Checks in order: e-signature for
        /// the assign action, a loaded part row, a readable status, UPDATE permission, Evolution
        /// status, then the approval, workflow-required and BOM checks. Each failing check ends the
        /// method before AssignWorkflow. All of them except the empty-details guard tell the user
        /// why.
        /// </summary>
        private void ValidateAndAssignWorkflow()
        {
            WBizLogics.CEnum.ReturnCodes eRet = WBizLogics.CEnum.ReturnCodes.E_FAIL;
            Shared.Enumerators.Part_Status ePartStatus = default(Shared.Enumerators.Part_Status);
            Utilities.DocumentTools oDocTool = new DocumentTools(ref oTools);
            WBizLogics.CPartMaster oWBizPartMaster = new WBizLogics.CPartMaster();

            string sErrMsg = string.Empty;
            string sRevision = string.Empty;
           
            bool bHasWF = false;
            bool bIsAccessible = false;
            int iNoOfTasks = -1;
            int iIsWFReqd = -1;
            int iIsApprovalReqd = -1;
            int iTaskId = -1;
            string sTaskName = string.Empty;
            cWorkFlow oWF = null;
            string[] sDataSetNames = new string[1];
            DataSet oDsData = new DataSet();


            try
            {
                #region Check Extended Esignature

                if ((oDsPartDetails != null) && (oDsPartDetails.Tables.Count > 0) && (oDsPartDetails.Tables[0].Rows.Count > 0))
                {
                    String sMessCode = string.Empty;
                    iRet = oDocTool.CheckExtendedObjects((int)Shared.NucleusEnumerators.Nucleus_Objects.PART, "Assign Workflow for", iPartId, ref sMessCode);
                    if (iRet == -1)
                    {
                        if (sMessCode.Length > 0)
                        {
                            throw new Exception(sMessCode);
                        }
                    }
                }

                #endregion

                #region Validations Before Assign Workflow

                if ((oDsPartDetails == null) || (oDsPartDetails.Tables.Count == 0) || (oDsPartDetails.Tables[0].Rows.Count == 0))
                    return;

                #region Check if the Part is in the 'Local' Status

                // The status here is read anew from the business layer, not taken from the form's
                // iPartStatus field.
                eRet = oWBizPartMaster.GetPartStatus(iPartId, ref ePartStatus, ref sErr);

                if ((int)eRet == -1)
                {
                    throw new Exception(sErr);
                }
                else
                {
                    #region Security

                    // The UPDATE permission check sits in the else branch. It therefore runs only
                    // after the status was read without error, and before the Evolution rule. A
                    // denial shows the text SM_CheckSecurity put into sErr.
                    WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                    if (!oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.PART, iPartId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.UPDATE, ref sErr))
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    #endregion

                    if (ePartStatus != Shared.Enumerators.Part_Status.Evolution)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_7965"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                #endregion

                #region Check whether the BOM is having Approval

                // This block is wrapped in a try with an empty catch, so an exception inside it
                // skips the remaining checks and assignment goes ahead. The checks also run only
                // when oDsPartDisplay has rows; with an empty display dataset none of them is
                // made.
                try
                {
                    if ((oDsPartDisplay != null) && (oDsPartDisplay.Tables.Count > 0) && (oDsPartDisplay.Tables[0].Rows.Count > 0))
                    {
                        // Pending edits in the display dataset are committed before the lookups
                        // read it.
                        oDsPartDisplay.AcceptChanges();
                        // Approval-required is read first from the display row's VALUE, which must
                        // be exactly "Yes". Without an IS_APPROVAL_REQD display row, the details
                        // row's IS_APPROVAL_REQD is parsed instead and must equal 1. TryParse
                        // yields 0 on a blank or non-numeric value, so such a value blocks
                        // assignment like 0 does. Example: VALUE "yes" in lower case fails the
                        // comparison and shows M_7964.
                        DataRow[] dr = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'IS_APPROVAL_REQD'");
                        if (dr.Length > 0)
                        {
                            if (dr[0]["VALUE"].ToString() != "Yes")
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_7964"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        else
                        {
                            Int32.TryParse(oDsPartDetails.Tables[0].Rows[0]["IS_APPROVAL_REQD"].ToString(), out iIsApprovalReqd);
                            if (iIsApprovalReqd != 1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_7964"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        // The workflow-required flag follows the same two-source rule and shows
                        // M_7966 when it is neither "Yes" nor 1.
                        dr = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'IS_WF_REQD'");
                        if (dr.Length > 0)
                        {
                            if (dr[0]["VALUE"].ToString() != "Yes")
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_7966"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        else
                        {
                            Int32.TryParse(oDsPartDetails.Tables[0].Rows[0]["IS_WF_REQD"].ToString(), out iIsWFReqd);
                            if (iIsWFReqd != 1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_7966"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }

                        // The query text is built from the part id and the form's plant id; part
                        // 42 in plant 3 gives "*,BOM_WF 42,3". A -1 from GetData shows M_1285 and
                        // stops.
                        sDataSetNames[0] = "*,BOM_WF " + iPartId + "," + oTools.miPlantID;
                        iRet = oTools.GetData(oTools.Native, sDataSetNames, ref oDsData, ref sErr);
                        if (iRet == -1)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_1285"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        // Only the first returned row is read. Assignment is blocked with M_1164
                        // only when both IS_BOMPARTDOC and TASK_HAS_WF parse to 1; if either is 0,
                        // blank or non-numeric, the check passes.
                        if ((oDsData != null) && (oDsData.Tables.Count > 0) && (oDsData.Tables[0].Rows.Count > 0))
                        {
                            int iIsBOMPartDoc = -1;
                            int iTaskHasWF = -1;
                            Int32.TryParse(oDsData.Tables[0].Rows[0]["IS_BOMPARTDOC"].ToString(), out iIsBOMPartDoc);
                            Int32.TryParse(oDsData.Tables[0].Rows[0]["TASK_HAS_WF"].ToString(), out iTaskHasWF);
                            if (iTaskHasWF == 1 && iIsBOMPartDoc == 1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1164"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                    }
                }
                catch{}
                #endregion

                #endregion

                #region Start Workflow

                // AssignWorkflow signals failure with -1 and an optional message. With an empty
                // message nothing is shown, and on failure the nav bar is left as it was.
                iRet = AssignWorkflow(ref sErrMsg);

                if (iRet == -1)
                {
                    if (sErrMsg.Length > 0) MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                #endregion
                string sTaskLinkFileName = string.Empty;
                // oWBSTools is a form field created on first use here and kept for later calls.
                if (oWBSTools == null) oWBSTools = new WBSPublicTools(ref oTools);

                oWF = new cWorkFlow(ref oTools);
                // The nav bar is rebuilt from what HasWorkFlowIsGuidedWorkflow reports for the
                // part under object code "PRT". With a workflow, Reassign Resource follows
                // bIsAccessible and the workflow item is shown. bHasWF starts false, so if the
                // call leaves it unset the no-workflow branch runs.
                oWF.HasWorkFlowIsGuidedWorkflow(iPartId, "PRT", ref bHasWF, ref bIsAccessible, ref iNoOfTasks, ref sErr);

                if (bHasWF)
                {
                    if (bIsAccessible)
                    {
                        nbiReassignResource.Enabled = true;
                    }
                    else
                    {
                        nbiReassignResource.Enabled = false;
                    }
                    nbiShowWF.Visible = true;
                    navBarItemTaskWorkflow.Visible = false;
                }
                else
                {
                    nbiReassignResource.Enabled = false;
                    // Get_Task_ID_LinkItem fills iTaskId and sTaskLinkFileName for the part under
                    // the "PART" code. Only a return of 1 with iTaskId above 0 swaps the workflow
                    // item for the task-workflow item.
                    if (oWBSTools.Get_Task_ID_LinkItem(iPartId, ref iTaskId, "PART", ref sTaskLinkFileName) == 1 && iTaskId > 0)
                    {
                        nbiShowWF.Visible = false;
                        navBarItemTaskWorkflow.Visible = true;
                    }
                    else
                    {
                        nbiShowWF.Visible = true;
                        navBarItemTaskWorkflow.Visible = false;
                    }
                }


                // Edit security is reapplied last, after the nav bar changes, and only on the
                // success path.
                ValidateEditSecurity();
            
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                oWBizPartMaster = null;
                oWF = null;
            }
        }

        /// <summary>
        /// Replaces the loaded part's number through frmPartReplace, then mirrors the new number
        /// into the display and details datasets and refreshes the explorer. The gate is the
        /// e-signature check for "Replace", a loaded part row, UPDATE permission and Evolution
        /// status.
        /// </summary>
        private void nbiReplace_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            string sErrMsg = string.Empty;

            DocumentTools oDocTool = new DocumentTools(ref oTools);

            try
            {
                #region Check Extended Esignature

                if ((oDsPartDetails != null) && (oDsPartDetails.Tables.Count > 0) && (oDsPartDetails.Tables[0].Rows.Count > 0))
                {
                    String sMessCode = string.Empty;
                    iRet = oDocTool.CheckExtendedObjects((int)Shared.NucleusEnumerators.Nucleus_Objects.PART, "Replace", iPartId, ref sMessCode);
                    if (iRet == -1)
                    {
                        if (sMessCode.Length > 0)
                        {
                            throw new Exception(sMessCode);
                        }
                    }
                }

                #endregion
                #region Security


                if ((oDsPartDetails == null) || (oDsPartDetails.Tables.Count == 0) || (oDsPartDetails.Tables[0].Rows.Count == 0))
                    return;

                WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                if (!oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.PART, iPartId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.UPDATE, ref sErr))
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                #endregion
                // The Evolution rule uses the form's iPartStatus field rather than a new status
                // read. Any other status shows M_2311.
                if (iPartStatus != (int)Shared.Enumerators.Part_Status.Evolution)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2311"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                bool bISAUTO = false;
                int iNumber = -1;

                // The auto-numbering flag and the number-generator key are read only when a
                // Controll_Settings table with at least one row exists. Otherwise bISAUTO stays
                // false and iNumber stays -1. GENO_KEY is converted only when its text is
                // non-empty, so a DBNull or blank key also leaves -1.
                if (oDsPartDetails != null)
                {
                    if (oDsPartDetails.Tables.Contains("Controll_Settings") && oDsPartDetails.Tables["Controll_Settings"].Rows.Count > 0)
                    {
                        if (Convert.ToInt32(oDsPartDetails.Tables["Controll_Settings"].Rows[0]["PART_NUM_AUTOGEN"]) == (int)Shared.NucleusEnumerators.Control_Settings.Auto_Generation_Number.YES)
                        {
                            bISAUTO = true;
                        }

                        if (oDsPartDetails.Tables[0].Rows[0]["GENO_KEY"].ToString() != string.Empty)
                        {
                            iNumber = Convert.ToInt32(oDsPartDetails.Tables[0].Rows[0]["GENO_KEY"]);
                        }
                    }
                }

                // The form field sPartNo is refreshed from the details row. It is passed, along
                // with iPartId and oDsPartDetails, by reference to the replace dialog, which holds
                // the edit until it closes.
                sPartNo = oDsPartDetails.Tables[0].Rows[0]["PART_NO"].ToString();
                frmPartReplace FrmReplace = new frmPartReplace(ref oTools, ref iPartId, ref sPartNo, bISAUTO, iNumber, iPartLength, ref oDsPartDetails);
                FrmReplace.StartPosition = FormStartPosition.CenterScreen;
                FrmReplace.ShowDialog();
                // The details dataset is taken back from the dialog, and part documents are
                // reloaded whether or not a new number was chosen. An empty sNewPartNo means no
                // replacement happened, so the method returns before touching the display data or
                // the explorer.
                oDsPartDetails = FrmReplace.oDsPartDetails;
                ShowPartDocs();
                if (FrmReplace.sNewPartNo.ToString().Equals(string.Empty))
                    return;
                try
                {
                    // Order matters: the display's OLD_PART_NO is filled from the details row's
                    // PART_NO before that PART_NO is overwritten. Example: if the details row
                    // holds A-100 and the dialog returns A-200, both datasets end with PART_NO
                    // A-200 and OLD_PART_NO A-100. Errors in this block are swallowed and the
                    // explorer still refreshes.
                    if ((oDsPartDisplay != null) && (oDsPartDisplay.Tables.Count > 0) && (oDsPartDisplay.Tables[0].Rows.Count > 0))
                    {
                        DataRow[] dr = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'PART_NO'");
                        if (dr.Length > 0)
                        {
                            dr[0]["VALUE"] = FrmReplace.sNewPartNo;
                        }
                        dr = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'OLD_PART_NO'");
                        if (dr.Length > 0)
                        {
                            dr[0]["VALUE"] = oDsPartDetails.Tables[0].Rows[0]["PART_NO"];
                            dr[0]["KEY_FIELD"] = oDsPartDetails.Tables[0].Rows[0]["PART_NO"];
                        }
                        oDsPartDisplay.AcceptChanges();
                    }
                    oDsPartDetails.Tables[0].Rows[0]["OLD_PART_NO"] = oDsPartDetails.Tables[0].Rows[0]["PART_NO"];
                    oDsPartDetails.Tables[0].Rows[0]["PART_NO"] = FrmReplace.sNewPartNo;
                    oDsPartDetails.AcceptChanges();
                }
                catch { }

                // The explorer tree is refreshed only when a replacement happened, since the
                // empty-number case returned above.
                Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.REFRESH_EXPLORER);
            }
            catch (System.Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Deletes the loaded part after confirmation, choosing a route by status and workflow
        /// state. On success it marks the part number deleted in the number generator and closes
        /// the form. Parts in Evolution or None status are checked for a workflow; any other status
        /// needs only DELETE permission. eRet is reset to E_FAIL once the status is read, so a
        /// route that ends without calling Delete leaves E_FAIL and the form stays open.
        /// </summary>
        private void nbiDelete_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            cWorkFlow oWorkFlow = new cWorkFlow(ref oTools);
            WBizLogics.CPartMaster oWBizPartMaster = new WBizLogics.CPartMaster();
            Utilities.DocumentTools oDocTool = new DocumentTools(ref oTools);
            
            Shared.Enumerators.Part_Status ePartStatus = default(Shared.Enumerators.Part_Status);
            bool bHasWorkflow = false;
            bool bIsAccessible = false;
            int iNoOfTasks = 0;
            WBizLogics.CEnum.ReturnCodes eRet = WBizLogics.CEnum.ReturnCodes.E_FAIL;

            NumberGenerator.NumberGen oNumberGenerator = new NumberGenerator.NumberGen(ref oTools); 
            try
            {
                #region Check Extended Esignature

                // Same e-signature gate as the other actions, with the action text "Delete".
                if ((oDsPartDetails != null) && (oDsPartDetails.Tables.Count > 0) && (oDsPartDetails.Tables[0].Rows.Count > 0))
                {
                    String sMessCode = string.Empty;
                    iRet = oDocTool.CheckExtendedObjects((int)Shared.NucleusEnumerators.Nucleus_Objects.PART, "Delete", iPartId, ref sMessCode);
                    if (iRet == -1)
                    {
                        if (sMessCode.Length > 0)
                        {
                            throw new Exception(sMessCode);
                        }
                    }
                }

                #endregion

                #region Workflow Operations

                if ((oDsPartDetails == null) || (oDsPartDetails.Tables.Count == 0) || (oDsPartDetails.Tables[0].Rows.Count == 0)) return;

                // The first confirmation defaults to No (Button2), so pressing Enter cancels. sErr
                // is cleared afterwards so text left from an earlier action is not shown as this
                // delete's result.
                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_220"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }
                
                sErr = string.Empty;
                
                eRet = oWBizPartMaster.GetPartStatus(iPartId, ref ePartStatus, ref sErr);

                // If GetPartStatus does not return S_OK, no deletion is attempted and its return
                // code stays in eRet for the checks after this block.
                if (eRet == WBizLogics.CEnum.ReturnCodes.S_OK)
                {
                    eRet = WBizLogics.CEnum.ReturnCodes.E_FAIL;

                    if ((ePartStatus == Shared.Enumerators.Part_Status.Evolution) || (ePartStatus == Shared.Enumerators.Part_Status.None))
                    {
                        sErr = "";
                        // HasWorkFlow must return a positive value for anything more to happen on
                        // this branch. A workflow with a task count of 0 takes the workflow route
                        // below. No workflow, or a non-zero task count, takes the plain
                        // DELETE-permission route.
                        if (oWorkFlow.HasWorkFlow(iPartId, "PRT", ref bHasWorkflow, ref iNoOfTasks, ref sErr) > 0)
                        {
                            if (bHasWorkflow && iNoOfTasks == 0)
                            {
                                bool bIsCurrUsrInActStage = false;
                                // CurrUsrInActStage decides the permission rule. A user in the
                                // active stage needs full access from GetUserAccess, and an
                                // intFullAccess of 0 shows M_4781. Any other user needs DELETE
                                // permission. Both then confirm the flush, and FlushWorkflow runs
                                // only when Delete returns S_OK, so a failed delete leaves the
                                // workflow in place.
                                iRet = oWorkFlow.CurrUsrInActStage(iPartId, "PRT", ref bIsCurrUsrInActStage, ref sErr);
                                if (iRet > 0)
                                {
                                    if (bIsCurrUsrInActStage)
                                    {
                                        #region Security

                                        int intFullAccess = -1;
                                        iRet = oWorkFlow.GetUserAccess("PRT", iPartId, ref intFullAccess, ref sErr);
                                        // If GetUserAccess does not return 1, nothing is deleted
                                        // and this block shows no message.
                                        if (iRet == 1)
                                        {
                                            if (intFullAccess == 0)
                                            {
                                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4781"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                return;
                                            }

                                            String sMessageConfirmFlush = "This part is being sent through workflow. Deleting this will flush the workflow of the part. Do you want to continue?YES / NO ";

                                            if (MessageBox.Show(oTools.GetMessage(sMessageConfirmFlush, (int)eMessages_ID.M_220, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                            {
                                                eRet = oWBizPartMaster.Delete(iPartId, ref sErr);

                                                if (eRet == WBizLogics.CEnum.ReturnCodes.S_OK)
                                                {
                                                    FlushWorkflow();
                                                }

                                            }
                                            else
                                            {
                                                return;
                                            }
                                        }
                                        #endregion
                                    }
                                    else
                                    {
                                        #region Security

                                        WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);

                                        if (!oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.PART, iPartId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.DELETE, ref sErr))
                                        {
                                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            return;
                                        }


                                        // iRet still holds the CurrUsrInActStage result, so the
                                        // prompt and delete happen only when that call returned
                                        // exactly 1.
                                        if (iRet == 1)
                                        {
                                            String sMessageConfirmFlush = "This part is being sent through workflow. Deleting this will flush the workflow of the part. Do you want to continue?YES / NO ";

                                            if (MessageBox.Show(oTools.GetMessage(sMessageConfirmFlush, (int)eMessages_ID.M_220, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                            {
                                                eRet = oWBizPartMaster.Delete(iPartId, ref sErr);

                                                if (eRet == WBizLogics.CEnum.ReturnCodes.S_OK)
                                                {
                                                    FlushWorkflow();
                                                }

                                            }
                                            else
                                            {
                                                return;
                                            }
                                        }

                                        #endregion
                                    }
                                }
                            }
                            else
                            {
                                #region Security

                                WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);

                                // On this route a permission denial shows the fixed message M_4781
                                // instead of the sErr text the other denials display.
                                if (oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.PART, iPartId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.DELETE, ref sErr))
                                {
                                    sErr = string.Empty;
                                    eRet = oWBizPartMaster.Delete(iPartId, ref sErr);

                                }
                                else
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4781"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }

                                #endregion
                            }

                        }

                    }
                    else
                    {
                        // Parts in any status other than Evolution or None skip the workflow
                        // checks and need only DELETE permission.
                        WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);

                        if (!oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.PART, iPartId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.DELETE, ref sErr))
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        sErr = string.Empty;
                        eRet = oWBizPartMaster.Delete(iPartId, ref sErr);
                    }

                }

                // A return whose integer value is -1 is raised with sErr. Otherwise any non-empty
                // sErr text is shown as information, even after a successful delete.
                if ((int)eRet == -1)
                {
                    throw new Exception(sErr);
                }
                else
                {
                    if (sErr != "")
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    #endregion
                    // Only an S_OK delete reaches cleanup. The number is taken from the display
                    // dataset's PART_NO row, and marking it deleted is skipped when that row is
                    // missing or blank. A failed mark is only logged, so the delete still
                    // completes.
                    if (eRet == WBizLogics.CEnum.ReturnCodes.S_OK)
                    {                     
                        if ((oDsPartDisplay != null) && (oDsPartDisplay.Tables.Count > 0) && (oDsPartDisplay.Tables[0].Rows.Count > 0))
                        {
                            System.Data.DataRow[] dr;
                            dr = oDsPartDisplay.Tables[0].Select("FIELD_NAME='PART_NO'");
                            if (dr.Length > 0 && dr[0]["VALUE"].ToString() != string.Empty)
                            {
                                #region Update Number gen table with Deleted status

                                Nucleus_GateWay.cNumberGenerator oNGen = new Nucleus_GateWay.cNumberGenerator(ref oTools);
                                Shared.NucleusEnumerators.ReturnCode_Nucleus eReturn = oNGen.MarkDeletedNumbers (dr[0]["VALUE"].ToString(), (int)Shared.NucleusEnumerators.Nucleus_Objects.PART, ref sErr);
                                // The Nucleus return code is compared with S_OK's numeric value
                                // cast to the Nucleus enum type.
                                if (eReturn != (Shared.NucleusEnumerators.ReturnCode_Nucleus)WBizLogics.CEnum.ReturnCodes.S_OK)
                                {
                                    try
                                    {
                                        oTools.ErrorLog("Failed to update Deleted status in Number generation table.", sErr, "nbiDelete_LinkClicked", "frmPartDetails", " PartMaster");
                                    }
                                    catch { }
                                }
                                #endregion
                            }
                        }
                        // iStatus is set to 1 before the form closes. The explorer refresh runs
                        // after Close returns.
                        iStatus = 1;
                        this.Close();

                        #region UPDATE THE EXPLORER TREE

                        Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.REFRESH_EXPLORER);

                        #endregion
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
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                
            }
        }

        #endregion
    }
}
