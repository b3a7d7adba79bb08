/*
 * Runs the Approve action of the part details form as a chain of checks: open extended objects,
 * edited and mandatory attributes, mandatory custom properties, user confirmation, administrator
 * security, workflow state and any pending forward. When workflow data is loaded it builds and
 * dry-validates a workflow completion request. It then validates the part, may auto-create a
 * change request, requires a comment, changes the part status, refreshes the cached datasets and
 * buttons, and only then submits the workflow completion. ValidateCustomProperties and
 * ShowCustomProps resolve the same run, part key, revision and stage-linked characteristics, one
 * to check mandatory values and one to open the editor. All share form fields such as
 * oDsPartDetails, oDsWorkFlowData, oDsData, iPartStatus, iRet, sErr and oTools.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace PartMaster
{
    public partial class frmPartDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Every check before the status change either shows a message and returns or throws into
        /// the single catch below, so nothing is written until all of them pass. The workflow
        /// completion request in odsResult is built and validated early, but WFProcess runs only
        /// after ChangeStatusPart succeeds. A part can therefore end up approved while its workflow
        /// fails to close, which is why that failure message begins by saying the part was
        /// approved.
        /// </summary>
        private void nbiApprove_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
                       
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            WBizLogics.CEnum.ReturnCodes oRetCode = WBizLogics.CEnum.ReturnCodes.ERR_FAILURE;
            WBizLogics.CPartMaster oBizPartMaster = new WBizLogics.CPartMaster();
            Boolean bMandatoryValidationPassed = false;
            bool bIsPartUnderWF = false;
            bool bIsWFComplete = false;
            bool bIsForApprovedStage = false;
            int iGuidedOrUnGuided = 0;
            Workflow.cWorkFlow oWf = new Workflow.cWorkFlow(ref oTools);
            string sComments = string.Empty;
            DataSet odsResult = new DataSet();
            Utilities.MailTools oMail = new Utilities.MailTools(ref oTools);
            Utilities.PartTools oPartTools = new Utilities.PartTools(ref oTools);
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools); //Specify Class Type
            // Single-entry query array in the "*,SELECT ..." form that oTools.GetData takes, as
            // every query in this file does; it is filled only for the pending-forward check.
            string[] sNewData = new string[1];
            // Stays -1 unless read from PROGRESS_AND_CLOSURE, and only a value above 0 enables the
            // pending-forward query.
            int iProgressApprovClosure = -1;
            DataSet dsChecking = new DataSet();
            // Receives GetData's return code for the pending-forward query; the block is entered
            // only when it is above 0 and the result table also has rows.
            int iCountForwardNotExists = -1;
            try
            {
                
                    //if approval part has any open jir, cannot approve.
                {
                    // Runs only when the part row is loaded. CheckExtendedObjects returning -1
                    // with a message throws, so the outer catch logs and shows it; -1 with an
                    // empty message lets approval continue.
                    if (oDsPartDetails != null && oDsPartDetails.Tables.Count > 0 && oDsPartDetails.Tables[0].Rows.Count > 0)
                    {
                        string sOutMessage = string.Empty;
                        // iRet is not declared in this method, so the value it receives here
                        // remains visible to other members of the form.
                        iRet = oDocTools.CheckExtendedObjects(2, Shared.Enumerators.Part_Actions.ApprovalWorkFlow.ToString(), iPartId, ref sOutMessage);
                        if (iRet == -1)
                        {
                            if (sOutMessage.Length > 0)
                            {
                                throw new Exception(sOutMessage);
                            }
                        }
                    }
                }

                // Attributes are loaded on demand so GetEditedAttribute and
                // CheckMandatoryAttributes have a dataset to read.
                if (oDsAttributes == null || oDsAttributes.Tables.Count == 0)
                {
                    ShowAttributes();
                }
                // A -1 from GetEditedAttribute ends the action without any message from this
                // handler.
                if (GetEditedAttribute() ==-1)
                {
                    return;
                }

                // Validate Mandatory attributes
                if (oBizPartMaster.CheckMandatoryAttributes(oDsAttributes) != 1)
                {
                    // sErr is a member, not a local; throwing it sends the text to the outer catch
                    // for logging and display.
                    sErr = WMsg.MsgManager.GetMessage("M_6723");
                    throw new Exception(sErr);
                }

                // Both stay -1 when there is no workflow row. If the row exists but a value does
                // not parse, int.TryParse sets them to 0, e.g. an empty RUN_ID gives iRunId 0.
                int iStageId = -1;
                int iRunId = -1;
                // Validate mandatory custom properties
                if (oDsWorkFlowData != null && oDsWorkFlowData.Tables.Count > 0 && oDsWorkFlowData.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["RUN_ID"].ToString(), out iRunId);
                    int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["STAGE_ID"].ToString(), out iStageId);

                    // On a non-1 result the user is warned and the custom properties editor is
                    // opened for the current stage so the missing values can be entered; the
                    // approve action then stops and must be started again.
                    iRet = ValidateCustomProperties(iRunId, iStageId, ref sErr);
                    if (iRet != 1)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        ShowCustomProps();
                        return;
                    }
                    // Cleared so the text from the custom property check does not carry into the
                    // later checks that reuse sErr.
                    sErr = "";
                }

                // Without a part row there is nothing to approve, so the handler returns silently;
                // later code reads Rows[0] of this table on the strength of this check.
                if (oDsPartDetails == null || oDsPartDetails.Tables.Count == 0 || oDsPartDetails.Tables[0].Rows.Count == 0)
                {
                    return;
                }

                // The default button is No (Button2), and any answer other than Yes cancels.
                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_195"), oTools.ApplicationName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }

                //PRT_PARTS check security
                if (
                   !oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.PartMaster, this.iPartId,
                                               oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Administrator,
                                                ref sErr))
                {
                    // The user needs Administrator access to this part id under PartMaster; the
                    // text SM_CheckSecurity places in sErr is shown.
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Reset so the workflow checks below start from an empty message.
                sErr = "";

                // Verify if the document is configured in a workflow.
                if (oWf.HasWorkFlow(iPartId, "PRT", ref bIsPartUnderWF, ref iGuidedOrUnGuided, ref sErr) > 0)
                {
                    //check if any forward exists for the current run in waiting or arrived status
                    if (bIsPartUnderWF)
                    {                        
                        // The pending-forward check needs the loaded workflow row, since
                        // ROUTING_ID and PROGRESS_AND_CLOSURE come from it.
                        if (oDsWorkFlowData != null && oDsWorkFlowData.Tables.Count > 0 && oDsWorkFlowData.Tables[0].Rows.Count > 0)
                        {
                            // A value that does not parse leaves 0 from TryParse, which skips the
                            // check just like the -1 default would.
                            int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["PROGRESS_AND_CLOSURE"].ToString(), out iProgressApprovClosure);
                            if(iProgressApprovClosure >0)
                            {
                                // Looks for routing history rows of the current routing with
                                // ROUTE_SUB_TYPE 0 and STATUS 0; any such row blocks approval.
                                // Convert.ToInt64 throws on a non-numeric ROUTING_ID, which the
                                // outer catch reports.
                                sNewData[0] = "*,SELECT * FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID=" + System.Convert.ToInt64(oDsWorkFlowData.Tables[0].Rows[0]["ROUTING_ID"].ToString()) + " and ROUTE_SUB_TYPE=0 and STATUS=0";
                                iCountForwardNotExists = oTools.GetData(oTools.Native, sNewData, ref dsChecking, ref sErr);
                                if (iCountForwardNotExists > 0)
                                {
                                    if (dsChecking != null && dsChecking.Tables.Count > 0 && dsChecking.Tables[0].Rows.Count > 0)
                                    {
                                        // The English text is passed together with a message
                                        // number to oTools.GetMessage, which supplies the text
                                        // shown.
                                        MessageBox.Show(oTools.GetMessage("Failed to approve part. Cannot Complete workflow now, Operation is blocked by another 'Forward' operation.", 305063, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return;
                                    }
                                }
                            }
                        }


                     }
                    // The stage checks below run only when HasWorkFlow reported iGuidedOrUnGuided
                    // as 0.
                    if (bIsPartUnderWF && iGuidedOrUnGuided==0)
                    {
                        // iStageType is a form member. When it is 4, oDsWorkFlowData is pointed at
                        // the same object as oDsData, and that sharing is why a later step
                        // compares the two by reference before clearing oDsData.
                        if (iStageType ==4)
                        {
                            oDsWorkFlowData = oDsData;
                        }


                        //check whether user has access to complete workflow or not
                        if (bIsPartUnderWF && oDsWorkFlowData == null)
                        {
                            // A part under a workflow with no loaded workflow data cannot be
                            // completed here, so the user is told and the action stops.
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4200"), 305063, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        //Make sure the user is in an active waiting/ arrived/ prelaunch stage
                        iRet = oWf.CurrUsrInActStage(iPartId, "PRT", ref bIsWFComplete, ref sErr);
                        // Blocks only when the call succeeded (iRet above 0) and reported
                        // bIsWFComplete false; a failed call does not stop approval.
                        if (iRet > 0 && !bIsWFComplete)
                        {
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4398"), 305063, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }

                        // Make sure the user is in a approved stage, as its mandatory to complete approval
                        iRet = 0;
                         // Same pattern as above: only a successful call reporting
                         // bIsForApprovedStage false blocks the action.
                         iRet = oWf.IsObjectInApprovedStage(iPartId, "PRT", ref bIsForApprovedStage, ref sErr);
                        if (iRet > 0 && !bIsForApprovedStage)
                        {
                            MessageBox.Show(oTools.GetMessage("User is not in the Final Release stage of the Workflow.", 305063, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            return;
                        }

                    }
                    // Reached only when HasWorkFlow returned above 0. If it returned 0 or less,
                    // this IS_WF_REQD check and all the stage checks above are skipped.
                    if (!bIsPartUnderWF)
                    {
                        //this section is executed if document does not have any workflows attached.
                        //if any workflows attached, this block will be skipped.
                        int iIsWfReqd = -1;
                        // An empty or non-numeric IS_WF_REQD parses to 0, which does not block;
                        // only exactly 1 stops approval for a part that has no workflow.
                        int.TryParse(oDsPartDetails.Tables[0].Rows[0]["IS_WF_REQD"].ToString(), out iIsWfReqd);
                        if (iIsWfReqd == 1)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2339"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                }

                // Complete the workflow, if the document is under a workflow.
                odsResult = new DataSet();
                string[] sHeaders = null;
                int iRunId1 = -1;
                int iRoutingId = -1;
                int iRoutingSubId = -1;
                int iTeamId = -1;
                int iStageId1 = -1;
                int iObjectId = -1;
                string sObjectType = string.Empty;
                int[] iArrRobosStages = null;
                int iGetSubInputs = 0;
                // A different class from oWf above: this one builds, validates and submits the
                // completion request, while oWf handles the checks and robots input collection.
                Nucleus_GateWay.cWorkFlow oWF = new Nucleus_GateWay.cWorkFlow(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus oRetVal = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;
                // The request is prepared whenever a workflow row is loaded, regardless of the
                // guided flag checked earlier; without a row the status change goes ahead with no
                // workflow step.
                if (oDsWorkFlowData != null && oDsWorkFlowData.Tables.Count > 0 && oDsWorkFlowData.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["RUN_ID"].ToString(), out iRunId1);
                    int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRoutingId);
                    int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString(), out iRoutingSubId);
                    int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iTeamId);
                    int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["STAGE_ID"].ToString(), out iStageId1);
                    int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iObjectId);
                    // GUIDED_UNGUIDED from the row decides below whether robots input is gathered;
                    // only the value 1 does.
                    int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["GUIDED_UNGUIDED"].ToString(), out iGetSubInputs);
                    sObjectType = oDsWorkFlowData.Tables[0].Rows[0]["OBJECT_TYPE"].ToString().Trim();

                    // Build the schema.
                    oRetVal = oWF.GetSchema(Shared.NucleusEnumerators.WorkFlow.Operations.CompleteWFProcess, ref odsResult, ref sHeaders);
                    if (oRetVal == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed)
                    {
                        throw new Exception("Failed to get schema from server.");
                    }
                    // Build the object / header
                    DataRow oDr = odsResult.Tables["INPUT_MAIN"].NewRow();
                    // One header row carries the run and routing identifiers copied from the
                    // workflow row.
                    oDr["PROCESS_ID"] = 1;
                    oDr["RUN_ID"] = iRunId1;
                    oDr["ROUTING_ID"] = iRoutingId;
                    oDr["ROUTING_SUB_ID"] = iRoutingSubId;
                    // A fixed routing comment; the user's approval comment is collected later and
                    // sent with the status change, not here.
                    oDr["ROUTING_COMMENTS"] = "Work flow completed. Part Approved.";
                    odsResult.Tables["INPUT_MAIN"].Rows.Add(oDr);

                    //Add robots input if any are available
                    if (iGetSubInputs == 1 && oWF.IsRobosAvailable(iRunId1, iTeamId, iStageId1, Shared.NucleusEnumerators.WorkFlow.RobosActivateOn.Completed, ref iArrRobosStages, ref sHeaders) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Completed)
                    {
                        DataTable oDt = odsResult.Tables["INPUT_ROBOS"];
                        // The INPUT_ROBOS table is passed by ref so CollectRobosInput can add rows
                        // directly into the request dataset.
                        oWf.CollectRobosInput(iObjectId, sObjectType, iStageId1, iArrRobosStages, ref oDt, (int)Shared.Enumerators.Part_Actions.ApprovalWorkFlow);
                        // AcceptChanges on the DataSet commits pending rows in every table,
                        // including the header row added above.
                        odsResult.AcceptChanges();
                    }

                    // Validate the Workflow process, returns true if allowed to approve. 
                    oRetVal = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;
                    // A dry validation of the same request that WFProcess submits after the status
                    // change, so a workflow that cannot complete is caught before the part is
                    // altered.
                    oRetVal = oWF.ValidateWFProcess(Shared.NucleusEnumerators.WorkFlow.Operations.CompleteWFProcess, ref odsResult, ref sHeaders);
                    if (oRetVal == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed)
                    {
                        
                        // The error text comes from the _NUCLEUS_ERROR_MESSAGE_ column when the
                        // server added it to INPUT_MAIN, otherwise from the last sHeaders entry
                        // after RemoveMessageTag.
                        if (odsResult.Tables["INPUT_MAIN"].Columns.Contains("_NUCLEUS_ERROR_MESSAGE_"))
                            sErr = WMsg.MsgManager.GetMessage("M_5836") + odsResult.Tables["INPUT_MAIN"].Rows[0]["_NUCLEUS_ERROR_MESSAGE_"].ToString();
                        else
                            sErr = WMsg.MsgManager.GetMessage("M_5836") + oWF.RemoveMessageTag(sHeaders[sHeaders.Length - 1].ToString());
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        //Show those custom properties which are blank and mandatory
                        if (sErr.Contains("Mandatory Custom properties are not updated"))
                        {
                            ShowCustomProps();
                        }
                        return; 
                    }
                }//End of if oDsWorkFlowData!= null ..... 

                // Cleared before Validate, which writes its own message into sErr by ref.
                sErr = "";

                // Validate document
                DataSet odsReturn = new DataSet();
                // On ERR_FAILURE with rows in odsReturn, the user may view those rows in a grid
                // keyed on PART_ID, and the action stops either way. ERR_FAILURE without rows
                // throws sErr. Success with bMandatoryValidationPassed false shows sErr and stops.
                oRetCode = oBizPartMaster.Validate(iPartId, ref bMandatoryValidationPassed, Shared.Enumerators.Part_Actions.ApprovalWorkFlow, ref odsReturn, ref oTools, ref sErr);
                if (oRetCode == WBizLogics.CEnum.ReturnCodes.ERR_FAILURE)
                {
                    if ((odsReturn != null) && odsReturn.Tables.Count > 0 && odsReturn.Tables[0].Rows.Count > 0)
                    {
                        if (MessageBox.Show(this, oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7691"), 2300165, true), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            //confirm for dependent documents.
                            Utilities.frmHelpGrid oFrmValidateData = new Utilities.frmHelpGrid(sErr, odsReturn, "PART_ID");
                            oFrmValidateData.ShowDialog();
                        }
                        return;
                    }
                    else
                    {
                        throw new Exception(sErr);
                    }
                }
                else
                {
                    if (!bMandatoryValidationPassed)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                //Changes to auto create cn
                if (System.Convert.ToInt32(oDsPartDetails.Tables[0].Rows[0]["IS_UNDER_REV"].ToString()) > 0)
                {
                    // Taken when IS_UNDER_REV is above 0; Convert.ToInt32 throws on an empty value
                    // into the outer catch. A failing AutoCreateCNRequest sets iRet to -1 and
                    // returns without a message from this handler.
                    DataSet dsPRNDetails = null;
                    oRetCode = oPartTools.AutoCreateCNRequest(iPartId, ref dsPRNDetails, ref sErr);

                    if (oRetCode == WBizLogics.CEnum.ReturnCodes.ERR_FAILURE)
                    {
                        iRet = -1;
                        return;
                    }
                
                }

                // Maintain comments and attachments
                Utilities.frmInputBox oFrmInputBox = new Utilities.frmInputBox(ref oTools, true);
                // Prompt text and caption of the modal comment box; the user must supply a comment
                // before the status changes.
                oFrmInputBox.lblPrompt.Text = "Comment on Approve";
                oFrmInputBox.Text = "Add Comments.";
                oFrmInputBox.StartPosition = FormStartPosition.CenterScreen;
                oFrmInputBox.ShowDialog();

                // An empty or null comment cancels the approval with a message.
                if (oFrmInputBox.PropInputText != string.Empty && oFrmInputBox.PropInputText != null)
                {
                    // The comment passes through CompileSQL, and that returned text is what is
                    // sent with the status change and copied into the cached datasets.
                    sComments = oTools.CompileSQL(oFrmInputBox.PropInputText);
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_5440"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Restored to the default cursor in the finally block on every exit, including the
                // early returns.
                Cursor.Current = Cursors.WaitCursor;

                //do approve
                oRetCode = oPartTools.ChangeStatusPart(iPartId, ref iPartStatus, Shared.Enumerators.Part_Actions.ApprovalWorkFlow, ref sComments, ref sErr);
                // ChangeStatusPart writes the resulting status into the member iPartStatus through
                // ref; ERR_FAILURE throws sErr.
                if (oRetCode == WBizLogics.CEnum.ReturnCodes.ERR_FAILURE)
                {
                    throw new Exception(sErr);
                }

                // Dispaly message
                if (oRetCode == WBizLogics.CEnum.ReturnCodes.SUCCESS)
                {
                    //Set the status to new status
                    try
                    {

                        // This inner try has an empty catch, so any exception while refreshing the
                        // cached datasets is discarded and the flow continues to the button state
                        // and the workflow completion.
                        if (oDsPartDisplay != null && oDsPartDisplay.Tables.Count > 0 && oDsPartDisplay.Tables[0].Rows.Count > 0)
                        {
                            // The PART_STATUS display row shows the enum name of the new status,
                            // except that WIP is shown as "Work In Progress". For example, a
                            // status of Released gives "Released" in both VALUE and KEY_FIELD.
                            DataRow[] oDataRows = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'PART_STATUS'");
                            if (oDataRows.Length > 0)
                            {
                                string shortStatus = String.Empty;
                                if (((Shared.Enumerators.Part_Status)iPartStatus).ToString() == Shared.Enumerators.Part_Status.WIP.ToString())
                                {
                                    shortStatus = "Work In Progress";
                                }
                                else
                                {
                                    shortStatus = ((Shared.Enumerators.Part_Status)iPartStatus).ToString();
                                }
                                oDataRows[0]["VALUE"] = shortStatus;
                                oDataRows[0]["KEY_FIELD"] = shortStatus;

                                // Commits the edited cells so the display dataset holds no pending
                                // changes.
                                oDsPartDisplay.AcceptChanges();
                            }

                            oDataRows = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'COMMENT_ON_CURRENT_STATUS'");
                            if (oDataRows.Length > 0)
                            {
                                // The comment shown is the CompileSQL result stored in sComments.
                                oDataRows[0]["VALUE"] = sComments;
                                oDataRows[0]["KEY_FIELD"] = sComments;
                                oDsPartDisplay.AcceptChanges();
                            }

                        }

                        //Update global PartDetails dataset
                        if (oDsPartDetails != null || oDsPartDetails.Tables.Count > 0 || oDsPartDetails.Tables[0].Rows.Count > 0)
                        {
                            // Keeps the cached part row in step with the new status and comment
                            // for later checks on this form.
                            oDsPartDetails.Tables[0].Rows[0]["PART_STATUS"] = iPartStatus;
                            oDsPartDetails.Tables[0].Rows[0]["COMMENT_ON_CURRENT_STATUS"] = sComments;
                            oDsPartDetails.AcceptChanges();
                        }
                    }
                    catch
                    { 
                    }
                // The save buttons stay enabled only when the new status is InWork and
                // iCanEditAttribute is Yes.
                if (iPartStatus != (int)Shared.Enumerators.Part_Status.InWork || iCanEditAttribute !=(int)Shared.Enumerators.YesNo.Yes)
                {
                    btnOK.Enabled = false;
                    btnOKClose.Enabled = false;
                        //disable tab editing here.
                    if (((Shared.Enumerators.Part_Status)iPartStatus).ToString().ToUpper() == Enumerators.Part_Status.Released.ToString().ToUpper() && !object.ReferenceEquals(oDsData, oDsWorkFlowData))
                    {
                        oDsData.Tables.Clear();
                    }
                    
                        
                }
                else
                {
                    btnOK.Enabled = true;
                    btnOKClose.Enabled = true;
                }
                // Runs after the button state is set, using the new status.
                ValidateEditSecurity();


                // Make sure the data is valid
                if (oDsWorkFlowData != null && oDsWorkFlowData.Tables.Count > 0 && oDsWorkFlowData.Tables[0].Rows.Count > 0)
                {
                    // Perform the workflow operation.
                    oRetVal = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;
                    // Submits the request that was built and validated before the status change;
                    // on failure the thrown text says the part is approved but the workflow was
                    // not released.
                    oRetVal = oWF.WFProcess(Shared.NucleusEnumerators.WorkFlow.Operations.CompleteWFProcess, ref odsResult, ref sHeaders);
                    if (oRetVal == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed)
                    {
                        throw new Exception(oTools.GetMessage("Part approved successfully.\n\nFailed to release workflow.\n\n", 305078, true) + sErr);  
                    }
                    CalledFromWorkspace = 0;//User come from Part Details Directly
                    // With the workflow row and oDsData emptied, a later approve on this form
                    // skips the workflow request block because the row checks fail.
                    oDsWorkFlowData.Clear();
                    oDsData.Tables.Clear();
                    // Compares the enum's integer values: a status above InWork disables routing
                    // and forwarding.
                    if (iPartStatus > (int)Shared.Enumerators.Part_Status.InWork)
                    {
                        navBarItemRoute.Enabled = false;
                        nbiForward.Enabled = false;
                    }
                }
                    if (sErr != WMsg.MsgManager.GetMessage(""))
                        MessageBox.Show(oTools.GetMessage(sErr, 1100031, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (System.Exception ex)
            {
                // Logging has its own try so a failure in ErrorLog cannot stop the message box
                // below.
                try
                { 
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                {  }
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            finally
            {
                oBizPartMaster = null;
                sComments = null;
                // Runs on every exit path, including the early returns, so the wait cursor never
                // stays on.
                Cursor.Current = Cursors.Default;
                dsChecking = null;
            }
        }

        /// <summary>
        /// Returns 1 when every mandatory characteristic linked to the stage has a value for the
        /// part, otherwise -1 with sErr set. It resolves the run's workflow and team ids, the
        /// part's GENO_KEY and revision, then the linked characteristics, and finally the part's
        /// stored values. Any exception returns -1 with sErr set to the last GetData error text.
        /// </summary>
        private int ValidateCustomProperties(int iRunid, int iStage_id,ref string sErr)
        {
            int iRetV = -1;
            int iWfId = -1;
            int iWfTeamId = -1;
            int iObjectId = -1;
            int iObjectType = -1;
            int iGenokey = -1;
            int iRevNo = 0;

            DataSet dsResult = new DataSet();
            DataSet dsCharacteristics = new DataSet();
            DataSet odsforRun = new DataSet();
            DataSet odsformaster = new DataSet();
            
            string[] sHeaders = null;
            string sCharName = "";
            bool bNotFilled = false;
            string sErrMsg = "";
            
      
            try
            {

                // The run lookup runs only for a positive run id; iWfId and iWfTeamId otherwise
                // keep -1.
                if (iRunid > 0)
                {
                    //get work flow id
                    sHeaders = new string[1];
                    sHeaders[0] = string.Format(@"*,
                                               SELECT WR.WF_TEAM_ID,WTM.WF_ID,WR.OBJECT_TYPE,WR.OBJECT_ID FROM WF_RUN WR 
                                    INNER JOIN WF_TEAM_MST WTM ON WR.WF_TEAM_ID = WTM.WF_TEAM_ID 
                                               WHERE WR.RUN_ID = {0} ", iRunid);
                    iRetV = oTools.GetData(oTools.Native, sHeaders, ref odsforRun, ref sErrMsg);
                    if (iRetV != 1)
                        throw new Exception(sErrMsg);

                    if (odsforRun != null && odsforRun.Tables.Count > 0 && odsforRun.Tables[0].Rows.Count > 0)
                    {
                        // The empty-string guard keeps the -1 default, since TryParse would set 0
                        // for an empty value; an id of -1 then matches no link rows in the queries
                        // below.
                        if (odsforRun.Tables[0].Rows[0]["WF_ID"].ToString() != "")
                        {
                            int.TryParse(odsforRun.Tables[0].Rows[0]["WF_ID"].ToString(), out iWfId);
                        }
                        if (odsforRun.Tables[0].Rows[0]["WF_TEAM_ID"].ToString() != "")
                        {
                            int.TryParse(odsforRun.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWfTeamId);
                        }
                    }


                }//end if iRunId

                // OBJECT_ID from the run row is the part id used for the PART_MASTER lookup.
                if (odsforRun.Tables[0].Rows[0]["OBJECT_ID"].ToString() != "")
                {
                    int.TryParse(odsforRun.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iObjectId);
                }
                sHeaders = new string[1];
                sHeaders[0] = string.Format(@"*,SELECT GENO_KEY,INT_REV_NO AS REVISION_NO FROM PART_MASTER WHERE PART_ID = {0}", iObjectId);
                // The same value 2 is used for the values query below and in ShowCustomProps.
                iObjectType = 2;
                iRetV = oTools.GetData(oTools.Native, sHeaders, ref odsformaster, ref sErrMsg);
                if (iRetV != 1)
                    throw new Exception(sErrMsg);


                if (odsformaster != null && odsformaster.Tables.Count > 0 && odsformaster.Tables[0].Rows.Count > 0)
                {
                    // When GENO_KEY is empty, iGenokey stays -1 and iRevNo stays 0.
                    if (odsformaster.Tables[0].Rows[0]["GENO_KEY"].ToString() != "")
                    {
                        int.TryParse(odsformaster.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenokey);
                        int.TryParse(odsformaster.Tables[0].Rows[0]["REVISION_NO"].ToString(), out iRevNo);
                    }

                }

                //get charactrsitics mapped for this workflow and this class 
                sHeaders = new string[2];

                // Two queries in one call: the first finds characteristics linked through the
                // workflow team, the second those linked directly through the workflow id. Both
                // are limited to class links whose OBJ_TYPE_ID is GENO_KEY and to the given stage.
                sHeaders[0] = string.Format(@"*,
                                        SELECT CWL.CHAR_ID,CCM.FIELD_NAME,CWL.IS_MANDATORY,CWL.CLASS_ID 
                                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID
	                        INNER JOIN  WF_TEAM_MST WTM ON WTM.WF_TEAM_ID = CWL.WF_TEAM_ID
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = WTM.WF_ID 
				                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1}   AND CWL.WF_STAGE_ID = {1}
                                        AND CWL.WF_TEAM_ID = {2}", iGenokey, iStage_id,iWfTeamId);
                sHeaders[1] = string.Format(@"*,SELECT CWL.CHAR_ID,CCM.FIELD_NAME,CWL.IS_MANDATORY,CWL.CLASS_ID 
				                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID	
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = CWL.WF_ID
				                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1}  AND CWL.WF_STAGE_ID = {1}
                                        AND CWL.WF_ID = {2}", iGenokey, iStage_id, iWfId);
                // One GetData call returns both result sets, as Tables[0] and Tables[1] in the
                // order of sHeaders.
                iRetV = oTools.GetData(oTools.Native, sHeaders, ref dsResult, ref sErrMsg);
                if (iRetV != 1)
                    throw new Exception(sErrMsg);
                //then get character data for the object

                if (dsResult != null && dsResult.Tables.Count > 0 && (dsResult.Tables[0].Rows.Count > 0 || dsResult.Tables[1].Rows.Count>0) )
                {
                    sErrMsg = "";
                    sHeaders = new string[1];
                    // Reads the part's values for this object type and revision; each
                    // characteristic is a column named by its FIELD_NAME in the first returned
                    // row.
                    sHeaders[0] = string.Concat("*, SELECT * FROM CUSTOM_OBJECT_CHAR_DETAILS ","WHERE OBJECT_ID= "
                        , iObjectId, " AND OBJECT_TYPE = " , iObjectType," AND OBJECT_REV_NO = " , iRevNo);
                    //now check all mandatory character's values are filled for the object
                    iRetV = oTools.GetData(oTools.Native, sHeaders, ref dsCharacteristics, ref sErrMsg);
                    if (iRetV != 1)
                        throw new Exception(sErrMsg);


                    // If the part has no row of values, no mandatory entry is checked and the
                    // method returns 1.
                    if (dsCharacteristics != null && dsCharacteristics.Tables.Count > 0 && dsCharacteristics.Tables[0].Rows.Count > 0)
                    {
                        for (int iCount = 0; iCount < dsResult.Tables[0].Rows.Count; iCount++)
                        {
                            // IS_MANDATORY is compared as the string "1". For example, a mandatory
                            // FIELD_NAME whose value is DBNull or empty gives "" and sets
                            // bNotFilled; a FIELD_NAME with no matching column makes the indexer
                            // throw, which returns -1.
                            if (dsResult.Tables[0].Rows[iCount]["IS_MANDATORY"].ToString() == "1")
                            {
                                sCharName = dsResult.Tables[0].Rows[iCount]["FIELD_NAME"].ToString();
                                if (dsCharacteristics.Tables[0].Rows[0][sCharName].ToString() == "")
                                {
                                    bNotFilled = true;
                                    break;
                                }
                                
                            }
                            sCharName = "";
                        }
                        // The team-independent list is scanned only when the team-linked list
                        // found nothing missing.
                        if(!bNotFilled)
                        {
                            for (int iCount = 0; iCount < dsResult.Tables[1].Rows.Count; iCount++)
                            {
                                if (dsResult.Tables[1].Rows[iCount]["IS_MANDATORY"].ToString() == "1")
                                {
                                    sCharName = dsResult.Tables[1].Rows[iCount]["FIELD_NAME"].ToString();
                                    if (dsCharacteristics.Tables[0].Rows[0][sCharName].ToString() == "")
                                    {
                                        bNotFilled = true;
                                        break;
                                    }
                                
                                }
                                sCharName = "";
                            }
                        }
                    }
                    
                }
                if (bNotFilled == true)
                {
                    // Only a missing mandatory value sets this message; query errors return -1
                    // through the catch with the GetData text.
                    sErr = WMsg.MsgManager.GetMessage("M_5835");
                    return -1;
                }
                return 1;
            }
            catch(System.Exception)
            {
                sErr = sErrMsg;
                return -1;
            }

        }

        /// <summary>
        /// Opens the custom properties editor in workflow mode with the characteristics linked to
        /// the current stage, so the user can fill missing values. It reads oDsWorkFlowData's first
        /// row without a guard, and GetData failures throw out of this method. Both callers in the
        /// approve handler reach it only when a workflow row is loaded and inside that handler's
        /// try.
        /// </summary>
        private void ShowCustomProps()
        {
            int iRunid = -1;
                int iWfId = -1;
                int iWfTeamId = -1;
                int iObjectId = -1;
                int iObjectType = -1;
                int iStageId = -1;
                int iGenokey = -1;
                int iRevNo = -1;
                int iret = -1;

            DataSet dsResult = new DataSet();
            DataSet odsforRun = new DataSet();
            DataSet odsformaster =new DataSet(); 
            DataSet dsCharacteristics = new DataSet();
            string[] sHeaders = null;
            string sErrMsg = "";
            string sCustomErr = "";


            // The run id comes from the loaded workflow row; the workflow and team ids are then
            // read from the database because the row may not carry them.
            int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["RUN_ID"].ToString(), out iRunid);
            //the workflow dataset might not have the workflow and team ids,
            //so, get them explcitly from db.
            if (iRunid > 0)
            {
                //get work flow id
                sHeaders = new string[1];
                // Unlike the lookup in ValidateCustomProperties, this one does not fetch the
                // object id; it is taken from the workflow row below.
                sHeaders[0] = string.Concat("*,SELECT WR.WF_TEAM_ID,WTM.WF_ID FROM WF_RUN WR JOIN WF_TEAM_MST WTM ON WR.WF_TEAM_ID = WTM.WF_TEAM_ID WHERE WR.RUN_ID = ", iRunid);
             
               
                iret = oTools.GetData(oTools.Native, sHeaders, ref odsforRun, ref sErrMsg);
                if (iret != 1)
                    throw new Exception(sErrMsg);

                if (odsforRun != null && odsforRun.Tables.Count > 0 && odsforRun.Tables[0].Rows.Count > 0)
                {
                    if (odsforRun.Tables[0].Rows[0]["WF_ID"].ToString() != "")
                    {
                        int.TryParse(odsforRun.Tables[0].Rows[0]["WF_ID"].ToString(), out iWfId);
                    }
                    if (odsforRun.Tables[0].Rows[0]["WF_TEAM_ID"].ToString() != "")
                    {
                        int.TryParse(odsforRun.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWfTeamId);
                    }


                } // end if RunID

            }

            if (oDsWorkFlowData.Tables[0].Rows[0]["OBJECT_ID"].ToString() != "")
                {
                    int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iObjectId);
                }
                sHeaders = new string[1];
                sHeaders[0] = string.Format(@"*,SELECT GENO_KEY,INT_REV_NO AS REVISION_NO FROM PART_MASTER WHERE PART_ID = {0}",iObjectId);
                iObjectType = 2;
                // This result goes into iRet, the form member the approve handler also uses,
                // rather than into the local iret.
                iRet = oTools.GetData(oTools.Native, sHeaders, ref odsformaster, ref sErrMsg);
                if (iRet != 1)
                    throw new Exception(sErrMsg);


                if (odsformaster != null && odsformaster.Tables.Count > 0 && odsformaster.Tables[0].Rows.Count > 0)
                {
                    if (odsformaster.Tables[0].Rows[0]["GENO_KEY"].ToString() != "")
                    {
                        int.TryParse(odsformaster.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenokey);
                        int.TryParse(odsformaster.Tables[0].Rows[0]["REVISION_NO"].ToString(), out iRevNo);
                    }

                }

            // Without a STAGE_ID, iStageId stays -1 and the link queries return no rows, so the
            // editor is not opened.
            if (oDsWorkFlowData.Tables[0].Rows[0]["STAGE_ID"].ToString() != "")
            {
                int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["STAGE_ID"].ToString(), out iStageId);
            }

            //get char based on class marked to work flow and WF type and stage id and workflow it self
            sHeaders = new string[2];
            // Same two link queries as in ValidateCustomProperties, minus CLASS_ID, so the editor
            // lists the same characteristics that the check validated.
            sHeaders[0] = string.Format(@"*,
                                        SELECT CWL.CHAR_ID,CCM.FIELD_NAME,CWL.IS_MANDATORY 
                                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID
	                        INNER JOIN  WF_TEAM_MST WTM ON WTM.WF_TEAM_ID = CWL.WF_TEAM_ID
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = WTM.WF_ID 
				                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1}  AND CWL.WF_STAGE_ID = {1}
                                        AND CWL.WF_TEAM_ID = {2}", iGenokey, iStageId,iWfTeamId);
            sHeaders[1] = string.Format(@"*,SELECT CWL.CHAR_ID,CCM.FIELD_NAME,CWL.IS_MANDATORY
				                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID	
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = CWL.WF_ID
				                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1} AND CWL.WF_STAGE_ID = {1}
                                        AND CWL.WF_ID = {2}", iGenokey, iStageId, iWfId);
            iret = oTools.GetData(oTools.Native, sHeaders, ref dsResult, ref sErrMsg);
            if (iret != 1)
                throw new Exception(sErrMsg);
            // The editor is shown only when at least one linked characteristic exists.
            if (dsResult != null && dsResult.Tables.Count > 0 && (dsResult.Tables[0].Rows.Count > 0 ||dsResult.Tables[1].Rows.Count>0))
            {

                // invoke custom properties box
                if (iret == 1)
                {

                    // The link rows are passed through odsWf with IsForWorkflow set, together with
                    // the part's GENO_KEY, id, object type and revision, so the editor shows the
                    // stage-linked characteristics for that revision.
                    CustomProperties.Custom oFrmCustomProperties = new CustomProperties.Custom(ref oTools);

                    oFrmCustomProperties.IsForWorkflow = true;
                    oFrmCustomProperties.odsWf = new DataSet();
                    oFrmCustomProperties.odsWf = dsResult;
                    iret = oFrmCustomProperties.ShowCustomCharValues(iGenokey, iObjectId, iObjectType, iRevNo, ref dsCharacteristics, 1, 1, true, ref sCustomErr, false);
                    // A non-1 result shows a warning with the editor's error text appended and
                    // returns.
                    if (iret != 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_656") + sCustomErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Workflow mode and the link rows are cleared from the editor instance after a
                    // successful show.
                    oFrmCustomProperties.IsForWorkflow = false;
                    oFrmCustomProperties.odsWf = null;
            }
            }
        }
    }
}
