/*
 * Saves a new part from the part-master form. It first checks the part number and external
 * revision typed into the property grid and the user's right to create in the chosen genealogy,
 * then passes the assembled part dataset to CPartMaster.Create. After a successful create it
 * stores attribute values, the folder link, the number-generator status and the custom
 * characteristics. It can then start an approval workflow, offer notification mail to approvers
 * and open the new part's details. Save reads and writes form fields shared across the partial
 * class, such as oDsPartpropCommon, oDsPartDetails, iPartID, iPartGenKey and the workflow
 * datasets, so those must be filled by earlier form activity before it runs. Failures reported by
 * the data layer are turned into exceptions and handled in one catch, while the save button calls
 * Save(false) so the form stays open for the next part.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using WBizLogics;
using Utilities;
using Shared;
using NumberGenerator;
using CustomProperties;
using Nucleus_GateWay;
using WSecurity;
using Workflow;
using cWorkFlow = Workflow.cWorkFlow;
using WMsg;

namespace PartMaster
{
    ///<summary>Summary For frmPartMaster</summary>
    ///<version>1.0.0</version>
    public partial class frmPartMaster : System.Windows.Forms.Form
    {
        #region METHODS
        /// <summary>
        /// Save(),saves the entered parts under selected genealogy
        /// </summary>
        /// <param name="SaveAndClose"></param>
        public void Save(bool SaveAndClose)
        {
            // Result codes and counters start at failure values (FAILED, -1) and change only when
            // a later call reports otherwise.
            CPartMaster oPartMaster = new CPartMaster();
            CEnum.ReturnCodes result = CEnum.ReturnCodes.FAILED;
            CEnum.ReturnCodes oEnumResult = CEnum.ReturnCodes.FAILED;
            string sSaveMsg = string.Empty;
            bool bValidation = false;
            int iRes = -1;
            int iRetGateWay = -1;
            int iRetVal = -1;
            // Each helper is built over the form's shared oTools object, passed by reference, so
            // they all work with the same tool instance as the form.
            NumberGenerator.NumberGen oNumberGenerator = new NumberGenerator.NumberGen(ref oTools);
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
            cPlant oPlant = new cPlant(ref oTools);
            Nucleus_GateWay.cSecurity oGatewaySecurity = new Nucleus_GateWay.cSecurity(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus RetEnumSecurity = NucleusEnumerators.ReturnCode_Nucleus.GENERALERROR;
            DataSet oDsResult = new DataSet();
            NucleusEnumerators.SecurityAccess SecAccess = new NucleusEnumerators.SecurityAccess();

            try
            {
                // Commits the value still being edited in the focused grid cell, so the
                // DEFAULT_VALUE checks below see the user's last entry and not the value from
                // before the edit.
                this.gcPartProperties.FocusedView.PostEditor();
                // With no property rows there is nothing to validate or save, so the method
                // returns without any message; the finally block still runs.
                if (oDsPartpropCommon == null || oDsPartpropCommon.Tables.Count <= 0 || oDsPartpropCommon.Tables[0].Rows.Count == 0)
                    return;

                // The first table of oDsPartpropCommon holds one row per property, with the user's
                // value in DEFAULT_VALUE; the part-number and revision checks below read from it.
                DataTable aTable = oDsPartpropCommon.Tables[0];

                //VALIDATE THE PART
                DataRow[] aRows;

                // Limits the match to the property rows of the current view. For example, view 3
                // and view type 1 give the filter "FIELD_NAME = 'PART_NO' AND VIEW_ID = 3 AND
                // VIEW_TYPE= 1". If no row matches, the part-number checks are skipped.
                aRows = aTable.Select("FIELD_NAME = 'PART_NO' AND VIEW_ID = " + iCurrentViewID + " AND VIEW_TYPE= " + iViewType);
                if (aRows.Length > 0)
                {
                    // A blank part number, after trimming, always stops the save. With
                    // auto-numbering on (iIsAutoNum == 1) a number is generated into the form
                    // first, so the user can review it and save again.
                    if (aRows[0]["DEFAULT_VALUE"].ToString().Trim().Equals(String.Empty))
                    {

                        if (iIsAutoNum == 1)
                        {
                            MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_2528"), 1100031, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            GeneratePartNumber();
                            return;
                        }
                        else
                        {
                            MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_2461"), 1100031, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }

                    // The length rule applies only when iPartLength is positive. For example, with
                    // iPartLength 8 the trimmed value "AB123" has length 5, so the message naming
                    // 8 is shown and the save stops. A zero or negative length turns the check
                    // off.
                    if (iPartLength > 0 && aRows[0]["DEFAULT_VALUE"].ToString().Trim().Length != iPartLength)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2345") + iPartLength + " for the selected genealogy", oTools.ApplicationName, MessageBoxButtons.OK,
                                                 MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                // The external revision is looked up the same way as the part number.
                aRows = aTable.Select("FIELD_NAME = 'EXTERNAL_REV_NO' AND VIEW_ID = " + iCurrentViewID + " AND VIEW_TYPE= " + iViewType);
                if (aRows.Length > 0)
                {
                    // Unlike the part number, this value is not trimmed, so only a truly empty
                    // string is rejected.
                    if (aRows[0]["DEFAULT_VALUE"].ToString().Equals(String.Empty))
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3168"), 1100031, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                // The genealogy create right is checked only when a genealogy key is set. On
                // refusal, sErr holds the text that is shown to the user.
                if (iPartGenKey > 0)
                {
                    CSecurity oPartGenSecurity = new CSecurity(ref oTools);
                    if (!oPartGenSecurity.SM_CheckGenealogySecurity(NucleusEnumerators.Nucleus_Objects.Part, iPartGenKey, oTools.LoginName, CSecurity.SecurityAccess.GENEALOGY_CREATE, ref sErr))
                    {

                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                //To Create Hidden Columns.
                if (Create() == -1)
                    return;

                // Only a return of 1 lets the save go on. Any other value skips the whole save
                // body without a message here, and only the finally block runs.
                iRetGateWay = ValidateMandatoryProperties();
                if (iRetGateWay == 1)
                {
                    // Validate in "ADD" mode reports two different outcomes. A FAILED return means
                    // validation itself could not run, and it is thrown to the catch below. A
                    // false bValidation means the data broke a rule, and sErr is shown as a
                    // message.
                    result = oPartMaster.Validate(ref oDsPartDetails, ref bValidation, "ADD", ref sErr);
                    if (result == CEnum.ReturnCodes.FAILED)
                    {
                        throw new Exception(sErr);
                    }

                    if (!bValidation)
                    {
                        MessageBox.Show(oTools.GetMessage(sErr, 1100031, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // Clears any text left by validation so it cannot be taken for a message from
                    // the custom-property check.
                    sErr = "";
                    Custom oCustom = new Custom(ref oTools);
                    // The custom mandatory check runs for any key other than -1, so a key of 0 is
                    // checked here even though the genealogy security check above needs a key
                    // above 0.
                    if (iPartGenKey != -1)
                    {

                        if (oCustom.CheckMandatoryEntered(oDsCustom, ref sErr) == 0)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_2340"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }

                    // Create returns the new part's id and status through iPartID and iPartStatus.
                    // Every later step that stores data against the part uses that id. On success,
                    // sErr holds the text that is shown at the end when no workflow is started.
                    oEnumResult = oPartMaster.Create(ref oDsPartDetails, ref iPartID, ref iPartStatus, ref sErr, oTools);


                    if (oEnumResult == CEnum.ReturnCodes.FAILED)
                    {
                        throw new Exception(sErr);
                    }
                    // The follow-up saves run only on SUCCESS. A code that is neither FAILED nor
                    // SUCCESS skips them, but the mail and final-message steps below still run.
                    if (oEnumResult == CEnum.ReturnCodes.SUCCESS)
                    {
                        // Set to 1 after any successful create, and nothing in this method sets it
                        // back.
                        iAnyTimeCreate = 1;
                        sSaveMsg = sErr;
                        // Attribute values are saved only when the attribute dataset has rows.
                        if (oDsAttribute != null && oDsAttribute.Tables.Count > 0 && oDsAttribute.Tables[0].Rows.Count > 0)
                        {
                            //Attribute table has default value , hence change it to char_value
                            iRetVal = oDsAttribute.Tables[0].Columns.IndexOf("DEFAULT_VALUE");
                            // SaveAttributeValues is given the table with its value column named
                            // CHAR_VALUE. The column is renamed back to DEFAULT_VALUE afterwards
                            // so the rest of the form finds it under its usual name.
                            oDsAttribute.Tables[0].Columns[iRetVal].ColumnName = CConstant.StringConstants.CHAR_VALUE;
                            // A result other than 1 throws with sErr, which sends control to the
                            // catch below and skips the remaining follow-up steps.
                            iRet = oPlant.SaveAttributeValues(iPartID, 2, 0, oTools.miPlantID, ref oDsAttribute, ref sErr);
                            if (iRet != 1)
                                throw new Exception(sErr);
                            //Revert back to default value
                            iRetVal = oDsAttribute.Tables[0].Columns.IndexOf("CHAR_VALUE");
                            // Restores the DEFAULT_VALUE name after a successful attribute save.
                            oDsAttribute.Tables[0].Columns[iRetVal].ColumnName = CConstant.StringConstants.DEFAULT_VALUE;
                        }

                        // The new part is linked to a personal folder only when FolderID is
                        // positive. The finally block later resets FolderID to -1 so the next part
                        // does not reuse it.
                        if (FolderID > 0)
                        {
                            if (oDocumentTools.UpdateInPersonalFolder(FolderID, iPartID, ref sErr) < 0)
                            {
                                throw new Exception(sErr);
                            }
                        }

                        // Shows a status text and a wait cursor while the remaining saves run.
                        oTools.Msg("Saving Custom Properties...");
                        Cursor.Current = Cursors.WaitCursor;

                        // Passes the flags in oDsUpdateFlag to the number generator.
                        iRet = oNumberGenerator.Update_Status(oDsUpdateFlag);

                        // There are two number-generation paths. With a template selected, the
                        // generated number is recorded against the new part, and the template id
                        // is then cleared so the next part does not reuse it. Without a template,
                        // the number's status is updated through both the NumberGen helper and the
                        // gateway.
                        if (iSelectedTempl_id > 0)
                        {
                            //update_ObjectInfo
                            if (oNumberGenerator.Update_ObjectInfo(iSelectedTempl_id, sPartName, iPartID, NucleusEnumerators.Nucleus_Objects.Part) != 1)
                            {
                                // Failures in number-generation bookkeeping are only logged and do
                                // not stop the save. Errors thrown by the logger itself are
                                // swallowed so they cannot stop it either.
                                try
                                {
                                    oTools.ErrorLog("Failed to Update Number Generation Table .", "Failed to Update Number Generation Table.", "Save", this.Name, "PartMaster");
                                }
                                catch
                                {
                                }
                            }
                            iSelectedTempl_id = 0;
                        }
                        else
                        {
                            // Passes the part name and the new id so the generated number is tied
                            // to the part that now exists.
                            if (oNumberGenerator.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.Part, sPartName, 0, iPartID, ref sErr) != 1)
                            {
                                try
                                {
                                    oTools.ErrorLog(sErr, sErr, "Save", this.Name, "PartMaster");
                                }
                                catch
                                {
                                }
                            }

                            Nucleus_GateWay.cNumberGenerator oNumberGenerator_Gateway = new Nucleus_GateWay.cNumberGenerator(ref oTools);

                            // The gateway status update uses the same part name and id. A result
                            // other than Successfull is only logged.
                            if (oNumberGenerator_Gateway.UpdateNumberGenerationStatus(sPartName, 2, iPartID, ref sErr) != NucleusEnumerators.ReturnCode_Nucleus.Successfull)
                            {
                                try
                                {
                                    oTools.ErrorLog(sErr, sErr, "Save", this.Name, "PartMaster");
                                }
                                catch
                                {
                                }
                            }

                        }

                        // Custom characteristics are saved only for a positive part id and a
                        // non-empty custom dataset. A result other than 1 throws with sErr.
                        if (iPartID > 0)
                        {
                            if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                            {
                                iRet = oCustom.SaveCustomChar(iPartID, 2, 0, ref oDsCustom, ref sErr);
                                if (iRet != 1)
                                    throw new Exception(sErr);
                            }
                        }
                        // The project id is parsed into iRes, which is passed to Assign below. An
                        // empty string gives -1, and text that cannot be parsed gives 0 because
                        // TryParse sets its output to 0 on failure. For example, "12" gives 12 and
                        // "12a" gives 0.
                        if (sProjectID.Length > 0)
                            Int32.TryParse(sProjectID, out iRes);
                        else
                            iRes = -1;
                        // The workflow starts only when the user ticked the start-workflow box.
                        if (chkStartWorkFlow.Checked)
                        {
                            cWorkFlow oWF = new cWorkFlow(ref oTools);
                            int result1 = -1;
                            int iUserGrpCode = 0;
                            string sContent = string.Empty;
                            // In "PreDefined" mode the approving group is the team id iWFTEAMID,
                            // and any manually chosen users are cleared so only the team is used.
                            // In the other mode the predefined users are cleared, the group value
                            // 1 is used and the mail body is taken from the first oDsMail row when
                            // it has a non-empty CONTENT.
                            if (sSelectedWorkFlowType == "PreDefined")
                            {
                                result1 = iWFTEAMID;
                                if (oDsMFUsers != null && oDsMFUsers.Tables.Count > 0 && oDsMFUsers.Tables[0].Rows.Count > 0)
                                    oDsMFUsers.Tables[0].Rows.Clear();
                            }
                            else
                            {
                                if (oDsPreUsers != null && oDsPreUsers.Tables.Count > 0 && oDsPreUsers.Tables[0].Rows.Count > 0)
                                    oDsPreUsers.Tables[0].Rows.Clear();

                                result1 = 1; // Any Aeo Memebers Can Approve
                                if (oDsMail != null && oDsMail.Tables.Count > 0 && oDsMail.Tables[0].Rows.Count > 0)
                                    if (oDsMail.Tables[0].Columns.Contains("CONTENT"))
                                        if (oDsMail.Tables[0].Rows[0]["CONTENT"].ToString().Length > 0)
                                            sContent = oDsMail.Tables[0].Rows[0]["CONTENT"].ToString();
                            }

                            // Mail information is stored against the new part before assignment
                            // whenever mail rows exist, in either mode.
                            if (oDsMail != null && oDsMail.Tables.Count > 0 && oDsMail.Tables[0].Rows.Count > 0)
                            {

                                iRetVal = oWF.InsertMailInformation(ref oDsMail, "PRT", iPartID, ref sErr);
                            }

                            // Cleared so that after CheckSecurity a non-empty sErr can only come
                            // from that call.
                            sErr = string.Empty;
                            // A Successfull return only means the check ran. A refused approve
                            // right shows up as text in sErr, and the workflow is then marked as
                            // failed with -1. If the call itself does not succeed, no branch runs
                            // and iWorkflowStarted keeps whatever value it already had.
                            RetEnumSecurity = oGatewaySecurity.CheckSecurity<NucleusEnumerators.Part.Security>(iPartID, NucleusEnumerators.Nucleus_Objects.Part, NucleusEnumerators.Part.Security.APPROVE, oTools.LoginName, ref SecAccess, ref sErr);

                            if (RetEnumSecurity == NucleusEnumerators.ReturnCode_Nucleus.Successfull)
                            {
                                if (sErr.Length > 0)
                                {
                                    iRet = -1;
                                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    iWorkflowStarted = -1;
                                }
                                else
                                {
                                    // When predefined users exist, they are first written as
                                    // temporary assignment details and Assign is called with value
                                    // 3 and no message box result. If that insert does not return
                                    // 1, Assign is not called and iWorkflowStarted is not changed.
                                    if (oDsPreUsers != null && oDsPreUsers.Tables.Count > 0 && oDsPreUsers.Tables[0].Rows.Count > 0)
                                    {
                                        iRetVal = oWF.InsertAssignTempDetails(ref oDsPreUsers, false, "PRT", iPartID, result1, ref sErr);
                                        if (iRetVal == 1)
                                        {
                                            oWF.iMessageboxResult = (int)CEnum.MessageBoxResult.None;
                                            iRetVal = oWF.Assign(iPartID, "PRT", result1, iRes, 0, 0, iPartGenKey, 3, 0, oDsMFUsers, sContent, iMAILREQUIRED, ref sErr);
                                            // iWorkflowStarted records the outcome for the final
                                            // message: -2 when the error text reports failed
                                            // external mail, -1 for any other failure and 1 when
                                            // the workflow started.
                                            if (iRetVal == -1)
                                            {
                                                if (sErr.Contains("Failed to send external mail(s)"))
                                                    iWorkflowStarted = -2;
                                                else
                                                    iWorkflowStarted = -1;
                                            }
                                            else
                                                iWorkflowStarted = 1;
                                        }
                                    }
                                    else
                                    {
                                        // When bGUIEDORUNGUDIED is false and the second table of
                                        // oDsMFUsers has rows, those users are inserted as
                                        // temporary details before the assignment.
                                        if (!bGUIEDORUNGUDIED)
                                        {
                                            if (oDsMFUsers != null && oDsMFUsers.Tables.Count > 1 && oDsMFUsers.Tables[1].Rows.Count > 0)
                                            {
                                                iRetVal = oWF.InsertAssignTempDetails(ref oDsMFUsers, true, "PRT", iPartID, 1, ref sErr);
                                            }
                                        }
                                        oWF.iMessageboxResult = (int)CEnum.MessageBoxResult.OK;
                                        // Without predefined users, Assign runs with value 1 and
                                        // an OK message box result. The -2, -1 and 1 outcomes are
                                        // the same as in the branch above.
                                        iRetVal = oWF.Assign(iPartID, "PRT", result1, iRes, 0, 0, iPartGenKey, 1, 0, oDsMFUsers, sContent, iMAILREQUIRED, ref sErr);
                                        if (iRetVal == -1)
                                        {
                                            if (sErr.Contains("Failed to send external mail(s)"))
                                                iWorkflowStarted = -2;
                                            else
                                                iWorkflowStarted = -1;
                                        }
                                        else
                                            iWorkflowStarted = 1;

                                    }


                                }
                            }
                        }
                        // The project link is written after the workflow step, using the same
                        // sProjectID that was parsed into iRes.
                        if (sProjectID.Length > 0)
                        {
                            insertProjectID();
                        }

                    }

                    #region SENDING MAIL INFORMATION
                    // Send Mail To Administrator(S)
                    try
                    {
                        // Creation mail goes out only when no workflow was saved and no
                        // manual-user dataset exists, and then only for a part whose status is 0.
                        // The surrounding try swallows every error, so mailing can never undo or
                        // interrupt the save.
                        if (iWFSaved == 0 && (oDsMFUsers == null || oDsMFUsers.Tables.Count == 0))
                        {
                            if (iPartStatus == 0)
                            {
                                string date = string.Empty;
                                // The server date is fetched and written into the message body in
                                // the yyyy/MM/dd HH:mm format.
                                CAccessGateway.GetDate(ref date, ref sErr);
                                string[] sSqlStmts = new string[1];
                                string[] sSqlStmts1 = new string[1];
                                string[] sSqlStmts2 = new string[1];
                                sErr = string.Empty;
                                DataSet dsUsersDetails = new DataSet();
                                DataSet dsMailContacts = new DataSet();
                                int iChkSel = 0;
                                int iCount = 0;
                                string sSubjectTest = " Part Created. ";
                                string sContent = "Part " + sPartName + " has been Created \r\nCreated by : " + oTools.LoginName + "\r\nCreated  on : " + Convert.ToDateTime(date).ToString("yyyy/MM/dd HH:mm") + " .";
                                // The body goes through CompileSQL because it is placed inside
                                // quoted literals of the SQL text below.
                                sContent = CAccessGateway.CompileSQL(sContent);
                                Enumerators.Part_Actions Partty = new Enumerators.Part_Actions();
                                int iMailPartCreate = 0;
                                bool bDoNotShow = false;

                                // Lists approvers for the part's genealogy: users given the
                                // approve right directly, joined by UNION with members of groups
                                // given that right. Both selects return the same literal columns,
                                // so a user found both ways appears once. Every row starts
                                // selected (_W_SEARCH_RESULT_SEL = 1) and carries the subject and
                                // message.
                                sSqlStmts[0] = "*, "
                                       + " SELECT DISTINCT '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,USER_MSTR.LOGIN_NAME,'User With Approve Right ' as ACTION,0 as IS_MANDATORY, USER_MSTR.USER_NAME,USER_MSTR.EXT_MAIL_ID ,'" + sSubjectTest + "' as SUBJECT,'" + sContent + " ' as MESSAGE "
                                      + " FROM SEC_GENEALOGY_USER,USER_MSTR "
                                      + " WHERE SEC_GENEALOGY_USER.GENO_KEY = " + iPartGenKey
                                      + " AND  SEC_GENEALOGY_USER.LOGIN_NAME =USER_MSTR.LOGIN_NAME AND " + CConstant.FieldConstants.CAN_APPROVE + " =1"
                                      + " UNION "
                                      + " SELECT DISTINCT '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,USER_MSTR.LOGIN_NAME,'User With Approve Right ' as ACTION,0 as IS_MANDATORY, USER_MSTR.USER_NAME,USER_MSTR.EXT_MAIL_ID ,'" + sSubjectTest + "' as SUBJECT,'" + sContent + " ' as MESSAGE "
                                      + " FROM USER_MSTR"
                                       + " INNER JOIN  USERS_IN_GROUP ON USER_MSTR.LOGIN_NAME = USERS_IN_GROUP.LOGIN_NAME"
                                       + " INNER JOIN  SEC_GENEALOGY_USER_GRP ON USERS_IN_GROUP.GROUP_CODE = SEC_GENEALOGY_USER_GRP.USER_GROUP_ID "
                                      + " WHERE SEC_GENEALOGY_USER_GRP.GENO_KEY = " + iPartGenKey
                                      + " AND  " + CConstant.FieldConstants.CAN_APPROVE + " =1";
                                CAccessGateway.GetData(sSqlStmts, ref dsUsersDetails, ref sErr);

                                // Mail is prepared only when at least one approver was found and
                                // oTools.SuppressMails is -1.
                                if (dsUsersDetails != null && dsUsersDetails.Tables.Count > 0 && dsUsersDetails.Tables[0].Rows.Count > 0 && oTools.SuppressMails == -1)
                                {
                                    #region  CODE FOR SENDING MAILS ON CREATION
                                    DataSet dsSelectedUsersDetails = new DataSet();
                                    result = CAccessGateway.GetDate(ref date, ref sErr);

                                    // Reads the current user's PART_CREATE_MAIL preference, which
                                    // decides whether the recipient dialog is shown.
                                    sSqlStmts1[0] = "*,SELECT PART_CREATE_MAIL FROM MESSAGE_SETTING WHERE LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "'";

                                    iRetVal = oTools.GetData(oTools.Native, sSqlStmts1, ref dsSelectedUsersDetails, ref sErr);
                                    if (dsSelectedUsersDetails != null && dsSelectedUsersDetails.Tables.Count > 0 && dsSelectedUsersDetails.Tables[0].Rows.Count > 0)
                                    {
                                        if (Partty == Enumerators.Part_Actions.Create)
                                        {

                                            // A blank or non-numeric value parses to 0, which
                                            // means the dialog is shown, as it is when the user
                                            // has no MESSAGE_SETTING row.
                                            int.TryParse(dsSelectedUsersDetails.Tables[0].Rows[0]["PART_CREATE_MAIL"].ToString(), out iMailPartCreate);
                                        }
                                    }
                                    if (iMailPartCreate == 0)
                                    {
                                        // The dialog lets the user edit the recipients. The rows
                                        // it returns and whether OK was pressed decide what is
                                        // sent.
                                        frmSelectUsers frmsend = new frmSelectUsers(ref oTools, ref dsUsersDetails, sSubjectTest, sContent);
                                        frmsend.Text = " Send Mail On Part " + Partty;
                                        if (Partty == Enumerators.Part_Actions.Check_In || Partty == Enumerators.Part_Actions.Create
                                             || Partty == Enumerators.Part_Actions.Delete)
                                            frmsend.IForDocUpdationMail = 1;
                                        frmsend.SObjectType = "PRT";
                                        frmsend.IObjectId = iPartID;
                                        frmsend.BShowMailConfigure = true;
                                        frmsend.ShowDialog();
                                        dsMailContacts = frmsend.PropoDsUsers;
                                        bValidation = frmsend.BOKButtonClicked;
                                        if (Partty == Enumerators.Part_Actions.Check_In || Partty == Enumerators.Part_Actions.Create
                                             || Partty == Enumerators.Part_Actions.Delete)
                                        {

                                            // Stores the dialog's "do not show" choice with an
                                            // update-or-insert, so each login keeps one
                                            // MESSAGE_SETTING row.
                                            sSqlStmts1[0] = " IF EXISTS (SELECT * FROM MESSAGE_SETTING WHERE LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "')" +
                                               "UPDATE MESSAGE_SETTING SET PART_CREATE_MAIL =" + frmsend.IDoNotShowMessage + " WHERE LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "' ELSE " +
                                                " INSERT INTO MESSAGE_SETTING(LOGIN_NAME,PART_CREATE_MAIL ) VALUES( '" + oTools.CompileSQL(oTools.LoginName) + "'," + frmsend.IDoNotShowMessage + ")";
                                        }
                                        iRetVal = oTools.ExecuteSQL(oTools.Native, sSqlStmts1, ref sSqlStmts2, ref sErr);
                                    }
                                    else
                                    {
                                        // When the dialog is turned off, every approver is mailed
                                        // without asking. Rows are numbered 1..n in
                                        // _W_SEARCH_RESULT_ID (for example, three rows get 1, 2
                                        // and 3), and that column becomes the primary key so the
                                        // duplicate filter below can tell rows apart.
                                        if (dsUsersDetails != null && dsUsersDetails.Tables.Count > 0 && dsUsersDetails.Tables[0].Columns.Contains("_W_SEARCH_RESULT_ID"))
                                        {
                                            if (dsUsersDetails.Tables[0].Rows.Count > 0)
                                            {
                                                for (int i = 0; i < dsUsersDetails.Tables[0].Rows.Count; ++i)
                                                {
                                                    dsUsersDetails.Tables[0].Rows[i]["_W_SEARCH_RESULT_ID"] = i + 1;
                                                }
                                                dsUsersDetails.AcceptChanges();
                                            }
                                            dsUsersDetails.Tables[0].PrimaryKey = new DataColumn[] { dsUsersDetails.Tables[0].Columns["_W_SEARCH_RESULT_ID"] };
                                        }
                                        dsMailContacts = dsUsersDetails;
                                        bValidation = true;
                                    }
                                    // Nothing is sent unless the dialog was confirmed or the
                                    // dialog-free path was taken.
                                    if (bValidation)
                                    {
                                        if (dsMailContacts != null && dsMailContacts.Tables.Count != 0 && dsMailContacts.Tables[0].Rows.Count != 0)
                                        {
                                            // Duplicates are removed from a copy while the
                                            // original rows are walked. For each login, the other
                                            // unchecked rows with that login are dropped and the
                                            // current row is marked CHECKED. For example, with
                                            // rows 1 and 2 both for the same login, step 1 removes
                                            // row 2 and marks row 1. Step 2 then finds row 1
                                            // already marked and row 2 gone, so one row per login
                                            // remains.
                                            DataSet dsMailUserDetails = dsMailContacts.Copy();
                                            DataTable dtdsMailUserDetails = dsMailUserDetails.Tables[0];
                                            dtdsMailUserDetails.Columns.Add("CHECKED");
                                            string sLoginName = string.Empty;
                                            string sChkNSel = string.Empty;
                                            iCount = dsMailContacts.Tables[0].Rows.Count;
                                            for (int i = 0; i < iCount; i++)
                                            {
                                                sChkNSel = dsMailContacts.Tables[0].Rows[i]["_W_SEARCH_RESULT_ID"].ToString();
                                                // Single quotes are doubled because the login name
                                                // is placed inside a quoted DataTable.Select filter.
                                                sLoginName = dsMailContacts.Tables[0].Rows[i]["LOGIN_NAME"].ToString().Replace("'", "''");

                                                DataRow[] DRsMail = dsMailUserDetails.Tables[0].Select("LOGIN_NAME = '" + sLoginName + "' AND   _W_SEARCH_RESULT_ID <> '" + sChkNSel + "' and  CHECKED is null");
                                                DataRow[] DRsMail1 = dsMailUserDetails.Tables[0].Select("LOGIN_NAME = '" + sLoginName + "' AND   _W_SEARCH_RESULT_ID = '" + sChkNSel + "'");

                                                if (DRsMail.Length > 0)
                                                {
                                                    foreach (DataRow dRow in DRsMail)
                                                    {
                                                        dsMailUserDetails.Tables[0].Rows.Remove(dRow);
                                                    }
                                                }
                                                if (DRsMail1.Length > 0)
                                                {
                                                    DRsMail1[0]["CHECKED"] = 1;
                                                }

                                                dsMailUserDetails.AcceptChanges();
                                            }

                                            // Maps the part action to the external mail list kind
                                            // passed to SendMail. If no action matches, the enum's
                                            // default value is used.
                                            Enumerators.Mail.ExternalMailList iExternalMailListCreate = new Enumerators.Mail.ExternalMailList();

                                            if (Partty == Enumerators.Part_Actions.Create)
                                            {
                                                iExternalMailListCreate = Enumerators.Mail.ExternalMailList.PARTCREATE;
                                            }
                                            if (Partty == Enumerators.Part_Actions.Check_In)
                                            {
                                                iExternalMailListCreate = Enumerators.Mail.ExternalMailList.PARTCHECKIN;
                                            }
                                            if (Partty == Enumerators.Part_Actions.Check_Out)
                                            {
                                                iExternalMailListCreate = Enumerators.Mail.ExternalMailList.PARTCHECKOUT;
                                            }
                                            if (Partty == Enumerators.Part_Actions.Delete)
                                            {
                                                iExternalMailListCreate = Enumerators.Mail.ExternalMailList.PARTDELETE;
                                            }
                                            if (Partty == Enumerators.Part_Actions.Revise)
                                            {
                                                iExternalMailListCreate = Enumerators.Mail.ExternalMailList.PARTREVISE;
                                            }
                                            if (Partty == Enumerators.Part_Actions.Reject)
                                            {
                                                iExternalMailListCreate = Enumerators.Mail.ExternalMailList.PARTREJECT;
                                            }

                                            // Each recipient's subject and message are resolved
                                            // through Mail_MessageInterpret for this part. Both
                                            // statements pass 'SUBJECT' as the type. A resolved
                                            // value replaces the text only when it is non-empty,
                                            // and a failed lookup keeps the original text.
                                            foreach (DataRow drResolveMail in dsMailUserDetails.Tables[0].Rows)
                                            {

                                                sSqlStmts2 = new string[2];
                                                iRetGateWay = 0;
                                                DataSet dsResolveMail = new DataSet();
                                                sSqlStmts2[0] = "*,Mail_MessageInterpret '" + oTools.CompileSQL(drResolveMail["SUBJECT"].ToString()) + "'," + iPartID + ",'PRT','SUBJECT',0 , 0 ," + oTools.ServerID;
                                                sSqlStmts2[1] = "*,Mail_MessageInterpret '" + oTools.CompileSQL(drResolveMail["MESSAGE"].ToString()) + "'," + iPartID + ",'PRT','SUBJECT',0 , 0 ," + oTools.ServerID;
                                                iRetGateWay = oTools.GetData(oTools.Native, sSqlStmts2, ref dsResolveMail, ref sErr);

                                                if (iRetGateWay > 0)
                                                {
                                                    if (dsResolveMail != null && dsResolveMail.Tables.Count > 0)
                                                    {
                                                        if (dsResolveMail.Tables[0].Rows.Count > 0)
                                                        {
                                                            if (!dsResolveMail.Tables[0].Rows[0][0].ToString().Equals(string.Empty))
                                                                drResolveMail["SUBJECT"] = dsResolveMail.Tables[0].Rows[0][0].ToString();
                                                        }
                                                        if (dsResolveMail.Tables.Count > 1 && dsResolveMail.Tables[1].Rows.Count > 0)
                                                        {
                                                            if (!dsResolveMail.Tables[1].Rows[0][0].ToString().Equals(string.Empty))
                                                                drResolveMail["MESSAGE"] = dsResolveMail.Tables[1].Rows[0][0].ToString();
                                                        }
                                                    }
                                                }
                                            }
                                            // Sends the filtered recipient rows; iChkSel is passed
                                            // by reference to SendMail.
                                            WBizLogics.CUtilities_Mail oMail = new CUtilities_Mail(ref WBizLogics.CAccessGateway.moTools);
                                            oMail.SendMail(dsMailUserDetails, ref iChkSel, WBizLogics.CAccessGateway.msLoginName, "PRT", iPartID, iExternalMailListCreate, ref sErr);
                                        }
                                    }
                                    #endregion
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    #endregion

                    // With a workflow requested, the message depends on iWorkflowStarted: -2 means
                    // mail failed, -1 means the start failed and any other value means it started.
                    // Without a workflow, the create message kept in sSaveMsg is shown.
                    if (chkStartWorkFlow.Checked)
                    {
                        if (iWorkflowStarted == -2)
                        {
                            MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_7697"), 702047, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else if (iWorkflowStarted == -1)
                        {
                            MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_7698"), 702048, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_2348"), 702047, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }

                    }
                    else
                    {
                        MessageBox.Show(sSaveMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    #region PERFORM ADDITIONALOPERATION

                    string[] stmtPerformadditiona = new string[2];
                    DataSet ResultSetAdditional = new DataSet();
                    int ret;
                    ret = 0;
                    // PERF_ADDITIONAL_OPERATION is a per-user setting. A value of 1 opens the part
                    // details at once. A null value, or no settings row at all, shows the
                    // additional-operations dialog first. Any other value opens nothing.
                    stmtPerformadditiona[0] = "*,SELECT PERF_ADDITIONAL_OPERATION FROM MESSAGE_SETTING WHERE  LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "'";
                    ret = oTools.GetData(oTools.Native, stmtPerformadditiona, ref ResultSetAdditional, ref sErr);
                    int iModalOpen;
                    iModalOpen = 0;

                    if (ResultSetAdditional != null && ResultSetAdditional.Tables.Count > 0 && ResultSetAdditional.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(ResultSetAdditional.Tables[0].Rows[0]["PERF_ADDITIONAL_OPERATION"].ToString(), out iModalOpen);
                        if (iModalOpen == 1)
                        {
                            // Opens the new part modally, titled with PART_NO from the first row
                            // of oDsPartDetails, inside the same MDI parent.
                            frmPartDetails oPartDetails = new frmPartDetails(iPartID, ref oTools);
                            oPartDetails.Text = "Part-" + oDsPartDetails.Tables[0].Rows[0]["PART_NO"].ToString();
                            oPartDetails.MdiParent = this.MdiParent;
                            oPartDetails.StartPosition = FormStartPosition.CenterScreen;
                            oPartDetails.ShowInTaskbar = false;
                            oPartDetails.PlantID = oTools.miPlantID;
                            oPartDetails.ShowDialog();
                        }
                        else
                            if (ResultSetAdditional.Tables[0].Rows[0]["PERF_ADDITIONAL_OPERATION"].Equals(DBNull.Value))
                            {

                                // The dialog receives this form. After it closes,
                                // iAdditionaloperation decides whether the part details open, and
                                // the finally block also reads that field.
                                frmAdditionalOperations oAdditionalOperations = new frmAdditionalOperations(ref oTools, this);
                                oAdditionalOperations.ShowDialog();
                                if (iAdditionaloperation == 1)
                                {
                                    frmPartDetails oPartDetails = new frmPartDetails(iPartID, ref oTools);
                                    oPartDetails.Text = "Part-" + oDsPartDetails.Tables[0].Rows[0]["PART_NO"].ToString();
                                    oPartDetails.MdiParent = this.MdiParent;
                                    oPartDetails.StartPosition = FormStartPosition.CenterScreen;
                                    oPartDetails.ShowInTaskbar = false;
                                    oPartDetails.PlantID = oTools.miPlantID;
                                    oPartDetails.ShowDialog();
                                }

                            }

                    }
                    else
                    {

                        frmAdditionalOperations oAdditionalOperations = new frmAdditionalOperations(ref oTools, this);
                        oAdditionalOperations.ShowDialog();
                        if (iAdditionaloperation == 1)
                        {
                            frmPartDetails oPartDetails = new frmPartDetails(iPartID, ref oTools);
                            oPartDetails.Text = "Part-" + oDsPartDetails.Tables[0].Rows[0]["PART_NO"].ToString();
                            oPartDetails.MdiParent = this.MdiParent;
                            oPartDetails.StartPosition = FormStartPosition.CenterScreen;
                            oPartDetails.ShowInTaskbar = false;
                            oPartDetails.PlantID = oTools.miPlantID;
                            oPartDetails.ShowDialog();
                        }
                    }
                    #endregion PERFORM ADDITIONALOPERATION CODE ENDS

                    // When the form stays open, its properties and defaults are reloaded for the
                    // same genealogy so another part can be entered at once.
                    if (!SaveAndClose)
                    {
                        ShowObjectProperties(iPartGenKey, 0);
                        DefaultPropAndSettings();
                        //The next part starts without this part's source, vendors and workflow
                        iSourceID = -1;
                        oDsVendor = new DataSet();
                        iWFSaved = 0;
                        oDsPreUsers = new DataSet();
                        oDsMFUsers = new DataSet();
                        oDsMail = new DataSet();
                        chkStartWorkFlow.Checked = false;
                    }
                    else if (SaveAndClose)
                    {
                        // Save-and-close gives the caller DialogResult.OK before the form closes.
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
            }
            catch (Exception ex)
            {
                //Do Not Save A Corrupt Log Here
                try
                {
                    // The full exception text is logged. If logging fails, that error is swallowed
                    // so the user still sees ex.Message.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                {
                }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                // Cleanup runs only when iAdditionaloperation is 0. It re-localises the form and
                // resets FolderID to -1 so a later save does not reuse this part's folder.
                if (iAdditionaloperation == 0)
                {
                    LocaliseItems();
                    oPartMaster = null;
                    oNumberGenerator = null;
                    FolderID = -1;
                    oDocumentTools = null;
                    oPlant = null;
                }


            }
        }

        #endregion

        #region EVENTS

        /// <summary>
        /// The Save button saves without closing, and it catches any exception that escapes Save to
        /// log it and show its message.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                //SAVE AND DO NOT CLOSE
                Save(false);
            }
            catch (Exception ex)
            {
                //Do Not Save A Corrupt Log Here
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

        #endregion
    }
}
