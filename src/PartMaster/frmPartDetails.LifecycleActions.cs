/*
 * Runs the part lifecycle actions (revoke, obsolete, fast-track revise and revise) launched from
 * navigation-bar links on the part details form. The revoke, obsolete and direct revise paths
 * follow the same order: check extended objects, confirm with the user, check the action
 * permission, validate through CPartMaster, collect a required comment, then change the status
 * through PartTools. After a successful change, each handler writes the new status, comment and,
 * where queried, revision data into the form's shared oDsPartDisplay and oDsPartDetails datasets.
 * Each then recomputes whether btnOK and btnOKClose are enabled. All handlers share form state
 * such as iPartId, iPartStatus, iRet, sErr and oTools, and they update it in place.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraNavBar;
using WBizLogics;
using Nucleus_GateWay;
using System.Data.SqlClient;




namespace PartMaster
{
    public partial class frmPartDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Revokes the loaded part. It stops silently when no part row is loaded or the user
        /// declines the confirmation, and stops with a message on a permission, validation or
        /// empty-comment problem. Any thrown exception ends in the outer catch, which logs it and
        /// shows its message.
        /// </summary>
        private void nbiRevoke_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            CPartMaster oPartMaster = new CPartMaster();
            CEnum.ReturnCodes oReturnCode = CEnum.ReturnCodes.FAILURE;
            string sCommentOnStatus = string.Empty;
            bool bValidated = false;
            Utilities.PartTools oPartTools = new Utilities.PartTools(ref oTools);
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);

            try
            {
                string sReferences;

                // The extended-object check runs before the early-exit guards and the
                // confirmation, so a blocking reference is reported even before the user is asked
                // anything.
                if (oDsPartDetails != null)
                {
                    if (oDsPartDetails.Tables.Count > 0)
                    {
                        if (oDsPartDetails.Tables[0].Rows.Count > 0)
                        {

                            sReferences = string.Empty;
                            //Revoke Event
                            iRet = oDocTools.CheckExtendedObjects((int)Shared.Enumerators.PartType.PART, Shared.Enumerators.Part_Actions.REVOKE.ToString(), iPartId, ref sReferences);
                            // Only a result of -1 that also carries reference text aborts the
                            // action; the text becomes the exception message shown to the user. A
                            // -1 with empty text, or any other result, lets the revoke continue.
                            if (iRet == -1)
                            {
                                if (sReferences.Length > 0)
                                {
                                    throw new Exception(sReferences);
                                }
                            }
                        }
                    }
                }


                // Repeats the row-count condition above so the handler returns quietly, with no
                // message, when no part row is loaded.
                if (oDsPartDetails == null)
                    return;
                else if (oDsPartDetails.Tables.Count == 0)
                    return;
                else if (oDsPartDetails.Tables[0].Rows.Count == 0)
                    return;
                // The second button (No) is the default, so pressing Enter cancels; only an
                // explicit Yes continues.
                if (!(MessageBox.Show(WMsg.MsgManager.GetMessage("M_307"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes))
                {
                    return;
                }

                // Requires PARTREVOKE access on this part for the logged-in user; on denial, sErr
                // holds the text shown to the user.
                if (oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Parts,iPartId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.PARTREVOKE, ref sErr) == false)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }


                // sErr is cleared first so that any message shown after Validate comes from
                // Validate alone.
                sErr = "";
                DataSet oDs = new DataSet();
                // A FAILURE return is treated as an error and thrown. A non-failure return with
                // bValidated false is a business refusal: sErr is shown and the action stops. oDs
                // is filled by reference but is not read afterwards.
                oReturnCode = oPartMaster.Validate(iPartId, ref bValidated, Shared.Enumerators.Part_Actions.REVOKE, ref oDs, ref oTools, ref sErr);
                if (oReturnCode == CEnum.ReturnCodes.FAILURE)
                {
                    throw new Exception(sErr);
                }
                if (bValidated == false)
                {

                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Opens a modal comment box; the revoke cannot go ahead without a comment.
                Utilities.frmInputBox oInputBox = new Utilities.frmInputBox(ref oTools, true);
                oInputBox.lblPrompt.Text = "Comment on Revoke";
                oInputBox.Text = "Add Comments.";
                oInputBox.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                oInputBox.ShowDialog();
                // An empty or null comment aborts with a message before any status change is made.
                if (oInputBox.PropInputText != string.Empty && oInputBox.PropInputText != null)
                {
                    // The typed text goes through CompileSQL, and a suffix is added only when that
                    // result is not empty. For example, a CompileSQL result of "line stopped"
                    // becomes "line stopped (Revoked comments)". The suffixed text is what is
                    // stored and displayed.
                    sCommentOnStatus = oTools.CompileSQL(oInputBox.PropInputText);
                    if (sCommentOnStatus != string.Empty)
                        sCommentOnStatus = sCommentOnStatus + " (Revoked comments)";
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_5440"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // The wait cursor is reset to the default in the finally block, so it is restored
                // on every exit path after this point.
                Cursor.Current = Cursors.WaitCursor;
                // iPartStatus and sCommentOnStatus are passed by reference. The display and button
                // logic below read these variables after the call, so they reflect whatever
                // ChangeStatusPart leaves in them.
                oReturnCode = oPartTools.ChangeStatusPart(iPartId, ref iPartStatus, Shared.Enumerators.Part_Actions.REVOKE, ref sCommentOnStatus, ref sErr);

                // FAILURE is thrown to the outer catch. A return code that is neither FAILURE nor
                // SUCCESS skips the refresh and button updates without a message.
                if (oReturnCode == CEnum.ReturnCodes.FAILURE)
                {
                    throw new Exception(sErr);
                }

                if (oReturnCode == CEnum.ReturnCodes.SUCCESS)
                {
                    // Exceptions during the refresh are caught and discarded. The first failing
                    // step skips the remaining dataset updates, but the button and message logic
                    // after this block still runs.
                    try
                    {
                        DataSet osqlDS = null;
                        string[] sSQLs = new string[1];
                        // Fetches the external revision, internal revision and end-of-life date of
                        // the part's current revision by joining PART_MASTER to
                        // REV_SERIES_DTL_MSTR on the series and internal revision number.
                        sSQLs[0] = " *, SELECT EXTERNAL_REV_NO,INT_REV_NO,END_OF_LIFE  FROM PART_MASTER PM INNER JOIN REV_SERIES_DTL_MSTR RSDM  ON RSDM.REV_SERIES_ID=PM.REV_SERIES_ID AND RSDM.INTERNAL_REV_NO=PM.INT_REV_NO WHERE PART_ID=" + iPartId;

                        // The return code is not checked here; later steps decide what to copy by
                        // looking at whether osqlDS has a table with rows.
                        oReturnCode = CAccessGateway.GetData(sSQLs, ref osqlDS, ref sErr);

                        if (oDsPartDisplay != null)
                        {
                            if (oDsPartDisplay.Tables.Count > 0)
                            {
                                if (oDsPartDisplay.Tables[0].Rows.Count > 0)
                                {
                                    // oDsPartDisplay holds one row per field, found by FIELD_NAME,
                                    // with VALUE and KEY_FIELD columns. Only the first matching
                                    // row is updated.
                                    DataRow[] dr = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'PART_STATUS'");
                                    if (dr.Length > 0)
                                    {
                                        string sStatus = string.Empty;
                                        // WIP is shown as "Work In Progress"; any other status is
                                        // shown by its enum name. Both VALUE and KEY_FIELD receive
                                        // the same text.
                                        if (((Shared.Enumerators.Part_Status)iPartStatus).ToString() == "WIP")
                                        {
                                            sStatus = "Work In Progress";
                                        }
                                        else
                                        {
                                            sStatus = ((Shared.Enumerators.Part_Status)iPartStatus).ToString();
                                        }

                                        dr[0]["VALUE"] = sStatus;
                                        dr[0]["KEY_FIELD"] = sStatus;
                                        // AcceptChanges after each edit marks the display rows as
                                        // unchanged, so these edits do not count as pending user
                                        // changes.
                                        oDsPartDisplay.AcceptChanges();

                                    }
                                    // The comment row receives the suffixed comment, not the raw
                                    // text typed by the user.
                                    DataRow[] dr1 = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'COMMENT_ON_CURRENT_STATUS'");
                                    if (dr1.Length > 0)
                                    {
                                        dr1[0]["VALUE"] = sCommentOnStatus;
                                        dr1[0]["KEY_FIELD"] = sCommentOnStatus;
                                        oDsPartDisplay.AcceptChanges();

                                    }
                                    // In the revision row, VALUE holds the external revision and
                                    // KEY_FIELD holds the internal revision. If the query returned
                                    // no row, the old values stay, though AcceptChanges still
                                    // runs.
                                    dr = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'EXTERNAL_REV_NO'");
                                    if (dr.Length > 0)
                                    {
                                        if (osqlDS != null)
                                        {
                                            if (osqlDS.Tables.Count > 0)
                                            {
                                                if (osqlDS.Tables[0].Rows.Count > 0)
                                                {
                                                    dr[0]["VALUE"] = osqlDS.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                                                    dr[0]["KEY_FIELD"] = osqlDS.Tables[0].Rows[0]["INT_REV_NO"].ToString();
                                                }
                                            }
                                        }
                                        oDsPartDisplay.AcceptChanges();

                                    }
                                    // For END_OF_LIFE, VALUE gets a formatted date or null, while
                                    // KEY_FIELD keeps the raw column value.
                                    dr = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'END_OF_LIFE'");
                                    if (dr.Length > 0)
                                    {
                                        if (osqlDS != null)
                                        {
                                            if (osqlDS.Tables.Count > 0)
                                            {
                                                if (osqlDS.Tables[0].Rows.Count > 0)
                                                {
                                                    // A non-empty value is parsed with
                                                    // Convert.ToDateTime and formatted with
                                                    // oTools.sLocalDateFormat, and an empty value leaves
                                                    // VALUE null. A string that cannot be parsed throws,
                                                    // which ends the refresh through the swallowing
                                                    // catch.
                                                    if(!osqlDS.Tables[0].Rows[0]["END_OF_LIFE"].ToString().Equals(string.Empty))
                                                        dr[0]["VALUE"] = Convert.ToDateTime(osqlDS.Tables[0].Rows[0]["END_OF_LIFE"].ToString()).ToString(oTools.sLocalDateFormat);
                                                    else
                                                        dr[0]["VALUE"] =null;

                                                    // KEY_FIELD keeps the raw database value, which may
                                                    // be DBNull, rather than the formatted text.
                                                    dr[0]["KEY_FIELD"] = osqlDS.Tables[0].Rows[0]["END_OF_LIFE"];
                                                    
                                                }
                                            }
                                        }
                                        oDsPartDisplay.AcceptChanges();

                                    }
                                }
                            }


                        }
                        // The first row of oDsPartDetails is updated too, so both datasets agree
                        // with the new status and comment. This runs whether or not the display
                        // dataset had the matching rows.
                        oDsPartDetails.Tables[0].Rows[0]["PART_STATUS"] = iPartStatus;
                        oDsPartDetails.Tables[0].Rows[0]["COMMENT_ON_CURRENT_STATUS"] = sCommentOnStatus;
                        if (osqlDS != null)
                        {
                            if (osqlDS.Tables.Count > 0)
                            {
                                if (osqlDS.Tables[0].Rows.Count > 0)
                                {
                                    oDsPartDetails.Tables[0].Rows[0]["EXTERNAL_REV_NO"] = osqlDS.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                                    oDsPartDetails.Tables[0].Rows[0]["INT_REV_NO"] = osqlDS.Tables[0].Rows[0]["INT_REV_NO"].ToString();
                                    // Here an empty end-of-life value becomes DBNull, while a date
                                    // is stored as text in the local date format, matching the
                                    // display row.
                                    if (!osqlDS.Tables[0].Rows[0]["END_OF_LIFE"].ToString().Equals(string.Empty))
                                        oDsPartDetails.Tables[0].Rows[0]["END_OF_LIFE"] = Convert.ToDateTime(osqlDS.Tables[0].Rows[0]["END_OF_LIFE"].ToString()).ToString(oTools.sLocalDateFormat);
                                    else
                                        oDsPartDetails.Tables[0].Rows[0]["END_OF_LIFE"] = System.DBNull.Value;
                                }

                            }

                        }

                        // Commits the edits so the details row does not appear modified after the
                        // status change.
                        oDsPartDetails.AcceptChanges();
                    }
                    catch
                    {

                    }
                    // Editing stays possible only while the part is WIP and attribute editing is
                    // allowed; any other status, or a lack of that permission, disables both
                    // buttons.
                    if ((iPartStatus != (int)Shared.Enumerators.Part_Status.WIP) || (iCanEditAttribute != (int)Shared.Enumerators.Security.Allowed))
                    {
                        btnOK.Enabled = false;
                        btnOKClose.Enabled = false;
                    }
                    else
                    {
                        // Only the revoke path also requires MODIFY access before enabling the
                        // buttons. On denial the buttons keep their previous state, and sErr may
                        // now hold that check's text for the message below.
                        if (oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Parts,iPartId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.MODIFY, ref sErr) == true)
                        {
                            btnOK.Enabled = true;
                            btnOKClose.Enabled = true;
                        }
                    }

                    // ValidateEditSecurity runs after the button states are set above.
                    this.ValidateEditSecurity();
                    // Shows a message only when sErr differs from the message returned for an
                    // empty key; sErr may have been set by the status change or by the MODIFY
                    // check.
                    if (sErr != WMsg.MsgManager.GetMessage(""))
                        MessageBox.Show(oTools.GetMessage(sErr, 1100031, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }
            }

            catch (Exception err)
            {
                // Logging is wrapped on its own so a failure to log does not stop the user from
                // seeing the error message.
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "PartMaster");
                }
                catch
                {
                }
                // The user sees only err.Message; the full exception text goes to the log call
                // above.
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                // Runs on every exit, including the early returns, and always restores the default
                // cursor.
                oPartMaster = null;
                sCommentOnStatus = null;

                Cursor.Current = Cursors.Default;
            }

        }

        /// <summary>
        /// Marks the loaded part obsolete, following the same checks, confirmation, validation and
        /// comment steps as revoke. It uses the OBSOLETE action and the PARTOBSOLETE permission,
        /// and it refreshes only the status and comment afterwards.
        /// </summary>
        private void nbiObsolate_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            CPartMaster oPartMaster = new CPartMaster();
            CEnum.ReturnCodes oReturnCode = CEnum.ReturnCodes.FAILURE;
            string sCommentOnStatus = string.Empty;
            bool bValidated = false;
            Utilities.PartTools oPartTools = new Utilities.PartTools(ref oTools);
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);

            try
            {
                string sReferences;
                if (oDsPartDetails != null)
                {
                    if (oDsPartDetails.Tables.Count > 0)
                    {
                        if (oDsPartDetails.Tables[0].Rows.Count > 0)
                        {
                            //Obsolate Event
                            sReferences = string.Empty;
                            // Same extended-object check as revoke, keyed by the OBSOLETE action
                            // name.
                            iRet = oDocTools.CheckExtendedObjects((int)Shared.Enumerators.PartType.PART, Shared.Enumerators.Part_Actions.OBSOLETE.ToString(), iPartId, ref sReferences);
                            if (iRet == -1)
                            {
                                if (sReferences.Length > 0)
                                {
                                    throw new Exception(sReferences);
                                }
                            }
                        }
                    }
                }
                // Stops quietly when no part row is loaded.
                if (oDsPartDetails == null)
                    return;
                else if (oDsPartDetails.Tables.Count == 0)
                    return;
                else if (oDsPartDetails.Tables[0].Rows.Count == 0)
                    return;
                // Declining, or accepting the default second button, leaves the part unchanged.
                if (!(MessageBox.Show(WMsg.MsgManager.GetMessage("M_253"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes))
                {
                    return;
                }

                // Requires PARTOBSOLETE access; the denial text in sErr is shown to the user.
                if (oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Parts,iPartId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.PARTOBSOLETE, ref sErr) == false)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }


                sErr = "";
                DataSet oDs = new DataSet();
                // A FAILURE return is thrown, while a false bValidated shows sErr and stops
                // without an exception.
                oReturnCode = oPartMaster.Validate(iPartId, ref bValidated, Shared.Enumerators.Part_Actions.OBSOLETE, ref oDs, ref oTools, ref sErr);
                if (oReturnCode == CEnum.ReturnCodes.FAILURE)
                {
                    throw new Exception(sErr);
                }
                if (bValidated == false)
                {

                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // A comment is required; an empty entry shows the same message as the revoke path.
                Utilities.frmInputBox oInputBox = new Utilities.frmInputBox(ref oTools, true);
                oInputBox.lblPrompt.Text = "Comment on Obsolete";
                oInputBox.Text = "Add Comments.";
                oInputBox.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                oInputBox.ShowDialog();
                if (oInputBox.PropInputText != string.Empty && oInputBox.PropInputText != null)
                {
                    // Adds the " (Obsoleted comments)" suffix only when the CompileSQL result is
                    // not empty.
                    sCommentOnStatus = oTools.CompileSQL(oInputBox.PropInputText);
                    if (sCommentOnStatus != string.Empty)
                        sCommentOnStatus = sCommentOnStatus + " (Obsoleted comments)";
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_5440"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;
                // The new status comes back through iPartStatus, which the refresh and button
                // logic then use.
                oReturnCode = oPartTools.ChangeStatusPart(iPartId, ref iPartStatus, Shared.Enumerators.Part_Actions.OBSOLETE, ref sCommentOnStatus, ref sErr);

                if (oReturnCode == CEnum.ReturnCodes.FAILURE)
                {
                    throw new Exception(sErr);
                }

                if (oReturnCode == CEnum.ReturnCodes.SUCCESS)
                {
                    // Unlike revoke, no revision or end-of-life data is re-queried; only the
                    // status and comment rows are refreshed. Exceptions in this block are
                    // discarded.
                    try
                    {


                        if (oDsPartDisplay != null)
                        {
                            if (oDsPartDisplay.Tables.Count > 0)
                            {
                                if (oDsPartDisplay.Tables[0].Rows.Count > 0)
                                {
                                    DataRow[] dr = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'PART_STATUS'");
                                    if (dr.Length > 0)
                                    {
                                        string sStatus = string.Empty;
                                        // WIP is mapped to "Work In Progress"; other statuses use
                                        // their enum name.
                                        if (((Shared.Enumerators.Part_Status)iPartStatus).ToString() == "WIP")
                                        {
                                            sStatus = "Work In Progress";
                                        }
                                        else
                                        {
                                            sStatus = ((Shared.Enumerators.Part_Status)iPartStatus).ToString();
                                        }
                                        dr[0]["VALUE"] = sStatus;
                                        dr[0]["KEY_FIELD"] = sStatus;
                                        oDsPartDisplay.AcceptChanges();

                                    }
                                    DataRow[] dr1 = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'COMMENT_ON_CURRENT_STATUS'");
                                    if (dr1.Length > 0)
                                    {
                                        dr1[0]["VALUE"] = sCommentOnStatus;
                                        dr1[0]["KEY_FIELD"] = sCommentOnStatus;
                                        oDsPartDisplay.AcceptChanges();

                                    }
                                }
                            }


                        }
                        // Mirrors the new status and comment into the first details row and
                        // commits them.
                        oDsPartDetails.Tables[0].Rows[0]["PART_STATUS"] = iPartStatus;
                        oDsPartDetails.Tables[0].Rows[0]["COMMENT_ON_CURRENT_STATUS"] = sCommentOnStatus;
                        oDsPartDetails.AcceptChanges();
                    }
                    catch
                    {

                    }
                    // Sets the buttons from the status and attribute permission alone; this path
                    // has no extra MODIFY check.
                    if ((iPartStatus != (int)Shared.Enumerators.Part_Status.WIP) || (iCanEditAttribute != (int)Shared.Enumerators.Security.Allowed))
                    {
                        btnOK.Enabled = false;
                        btnOKClose.Enabled = false;
                    }
                    else
                    {
                        btnOK.Enabled = true;
                        btnOKClose.Enabled = true;
                    }

                    // After ValidateEditSecurity, any text left in sErr by the status change is
                    // shown as a message.
                    this.ValidateEditSecurity();
                    if (sErr != WMsg.MsgManager.GetMessage(""))
                        MessageBox.Show(oTools.GetMessage(sErr, 1100031, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }
            }

            catch (Exception err)
            {
                // Logging failures are ignored so the error message is still shown.
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "PartMaster");
                }
                catch
                {
                }
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                // Restores the default cursor on every exit path.
                oPartMaster = null;
                sCommentOnStatus = null;

                Cursor.Current = Cursors.Default;
            }

        }
        /// <summary>
        /// Runs a fast-track revise by raising FastTrakPartCR_Event for the loaded part. It then
        /// reloads the part status from PART_MASTER and refreshes the status fields and buttons. It
        /// asks for no confirmation, permission or comment here, and it does not change the cursor.
        /// </summary>
        private void nbiFTRevise_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            CPartMaster oPartMaster = new CPartMaster();
            
            try
            {
                if (oDsPartDetails != null)
                {
                    if (oDsPartDetails.Tables.Count > 0)
                    {
                        if (oDsPartDetails.Tables[0].Rows.Count > 0)
                        {

                            string sReferences = string.Empty;
                            // The action is passed as the literal text "Fast Track Revise" rather
                            // than an enum name. A -1 result with reference text aborts through
                            // the outer catch.
                            iRet = oDocTools.CheckExtendedObjects((int)Shared.Enumerators.PartType.PART, "Fast Track Revise", iPartId, ref sReferences);
                            if (iRet == -1)
                            {
                                if (sReferences.Length > 0)
                                {
                                    throw new Exception(sReferences);
                                }
                            }
                        }
                    }
                }


                // Stops quietly when no part row is loaded, so the event is raised only for a
                // loaded part.
                if (oDsPartDetails == null)
                    return;
                else if (oDsPartDetails.Tables.Count == 0)
                    return;
                else if (oDsPartDetails.Tables[0].Rows.Count == 0)
                    return;

                // The status is not passed back from this call, so it is read again from the
                // database below.
                oTools.FastTrakPartCR_Event(iPartId, 0);
                // Everything after the event is in a catch that discards exceptions. A failed read
                // or conversion skips the refresh and the button update, and no message is shown.
                try
                {
                    // Reads PART_STATUS for this part from PART_MASTER as a string into
                    // sPartStatus.
                    string  sCondn = "PART_ID= " + iPartId;
                    string sPartStatus = string.Empty;
                    oTools.GetFieldValue("PART_STATUS", "PART_MASTER", sCondn, ref sPartStatus, ref sErr);
                    // An empty result keeps the current iPartStatus, so the display shows the
                    // status from before the event.
                    if (sPartStatus != string.Empty)
                    {
                        // A non-numeric value throws here, which the inner catch discards,
                        // skipping every later step.
                        iPartStatus = Convert.ToInt32(sPartStatus);
               
                    }
                    if (oDsPartDisplay != null)
                    {
                        if (oDsPartDisplay.Tables.Count > 0)
                        {
                            if (oDsPartDisplay.Tables[0].Rows.Count > 0)
                            {
                                DataRow[] dr = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'PART_STATUS'");
                                if (dr.Length > 0)
                                {
                                    // sPartStatus is reused for the display text: WIP becomes
                                    // "Work In Progress", and other statuses become their enum
                                    // name.
                                    if (((Shared.Enumerators.Part_Status)iPartStatus).ToString() == "WIP")
                                    {
                                        sPartStatus = "Work In Progress";
                                    }
                                    else
                                    {
                                        sPartStatus = ((Shared.Enumerators.Part_Status)iPartStatus).ToString();
                                    }

                                    dr[0]["VALUE"] = sPartStatus;
                                    dr[0]["KEY_FIELD"] = sPartStatus;
                                    oDsPartDisplay.AcceptChanges();

                                }
                            }
                        }


                    }
                    // Only the status is mirrored here; the comment and revision fields are left
                    // as they were.
                    oDsPartDetails.Tables[0].Rows[0]["PART_STATUS"] = iPartStatus;
                    oDsPartDetails.AcceptChanges();

                    // Same rule as the other actions: the buttons are enabled only for a WIP part
                    // with attribute editing allowed.
                    if ((iPartStatus != (int)Shared.Enumerators.Part_Status.WIP) || (iCanEditAttribute != (int)Shared.Enumerators.Security.Allowed))
                    {
                        btnOK.Enabled = false;
                        btnOKClose.Enabled = false;
                    }
                    else
                    {
                        btnOK.Enabled = true;
                        btnOKClose.Enabled = true;
                    }

                    // Runs inside the swallowing try, so it is skipped if an earlier refresh step
                    // threw.
                    this.ValidateEditSecurity();
                }
                catch
                {

                }
            }

            catch (Exception err)
            {
                // Catches failures from the extended-object check and logs them. Logging errors
                // are ignored so the message still appears.
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "PartMaster");
                }
                catch
                {
                }
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Revises the loaded part. When iCR4Part is zero, it confirms, checks permission,
        /// validates, collects a comment and changes the status directly, then refreshes the
        /// revision numbers and revises custom characteristics. Otherwise it only raises
        /// RaisePartCR_Event.
        /// </summary>
        private void nbiRevise_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            CPartMaster oPartMaster = new CPartMaster();
            CEnum.ReturnCodes oReturnCode = CEnum.ReturnCodes.FAILURE;
            string sCommentOnStatus = string.Empty;
            bool bValidated = false;
            Utilities.PartTools oPartTools = new Utilities.PartTools(ref oTools);
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);

            try
            {
                if (oDsPartDetails != null)
                {
                    if (oDsPartDetails.Tables.Count > 0)
                    {
                        if (oDsPartDetails.Tables[0].Rows.Count > 0)
                        {

                            string sReferences = string.Empty;
                            //Revise Event
                            iRet = oDocTools.CheckExtendedObjects((int)Shared.Enumerators.PartType.PART, Shared.Enumerators.Part_Actions.REVISE.ToString(), iPartId, ref sReferences);
                            if (iRet == -1)
                            {
                                if (sReferences.Length > 0)
                                {
                                    throw new Exception(sReferences);
                                }
                            }
                        }
                    }
                }

                // Only a zero iCR4Part takes the direct revise path; any other value goes to
                // RaisePartCR_Event without the guards, confirmation or comment below.
                if (iCR4Part == 0)
                {
                    if (oDsPartDetails == null)
                        return;
                    else if (oDsPartDetails.Tables.Count == 0)
                        return;
                    else if (oDsPartDetails.Tables[0].Rows.Count == 0)
                        return;
                    // Defaults to No; only Yes continues the revise.
                    if (!(MessageBox.Show(WMsg.MsgManager.GetMessage("M_303"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes))
                    {
                        return;
                    }

                    // Requires PARTREVISE access; on denial, sErr is shown and nothing changes.
                    if (oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Parts,iPartId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.PARTREVISE, ref sErr) == false)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }


                    sErr = "";
                    DataSet oDs = new DataSet();
                    // A FAILURE return is thrown, while a false bValidated shows sErr and stops.
                    oReturnCode = oPartMaster.Validate(iPartId, ref bValidated, Shared.Enumerators.Part_Actions.REVISE, ref oDs, ref oTools, ref sErr);
                    if (oReturnCode == CEnum.ReturnCodes.FAILURE)
                    {
                        throw new Exception(sErr);
                    }
                    if (bValidated == false)
                    {

                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // The input box is built with false here, whereas revoke and obsolete pass
                    // true.
                    Utilities.frmInputBox oInputBox = new Utilities.frmInputBox(ref oTools, false);
                    oInputBox.lblPrompt.Text = "Comment on Revise";
                    oInputBox.Text = "Add Comments.";
                    oInputBox.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    oInputBox.ShowDialog();
                    // An empty or null comment aborts with a message key different from the one
                    // used by revoke and obsolete.
                    if (oInputBox.PropInputText != string.Empty && oInputBox.PropInputText != null)
                    {
                        sCommentOnStatus = oTools.CompileSQL(oInputBox.PropInputText);
                        if (sCommentOnStatus != string.Empty)
                            sCommentOnStatus = sCommentOnStatus + " (Revised comments)";
                    }
                    else
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_592"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    Cursor.Current = Cursors.WaitCursor;
                    // The status and comment may be changed through the ref arguments and are read
                    // by the refresh below.
                    oReturnCode = oPartTools.ChangeStatusPart(iPartId, ref iPartStatus, Shared.Enumerators.Part_Actions.REVISE, ref sCommentOnStatus, ref sErr);

                    if (oReturnCode == CEnum.ReturnCodes.FAILURE)
                    {
                        throw new Exception(sErr);
                    }

                    if (oReturnCode == CEnum.ReturnCodes.SUCCESS)
                    {
                        // Refresh failures are discarded, so the button and message logic after
                        // this block still runs.
                        try
                        {
                            string[] sSqls = new string[1];
                            DataSet oDataS = new DataSet();
                            // Selects the internal and external revision numbers of the part's
                            // current revision, matched by its series and INT_REV_NO.
                            sSqls[0] = " *,SELECT RSDM.INTERNAL_REV_NO ,RSDM.EXTERNAL_REV_NO  FROM REV_SERIES_HDR_MST RSDL" +
                            "   INNER  JOIN REV_SERIES_DTL_MSTR RSDM " +
                            " on  RSDL.REV_SERIES_ID= RSDM.REV_SERIES_ID " +
                            " INNER JOIN PART_MASTER PM ON  PM.REV_SERIES_ID = RSDM.REV_SERIES_ID" +
                            " WHERE   RSDM.INTERNAL_REV_NO=PM.INT_REV_NO AND PM.PART_ID =  " + iPartId;

                            // The return code is not checked; the conditions below look at oDataS
                            // directly.
                            oReturnCode = CAccessGateway.GetData(sSqls, ref oDataS, ref sErr);

                            if (oDsPartDisplay != null)
                            {
                                if (oDsPartDisplay.Tables.Count > 0)
                                {
                                    if (oDsPartDisplay.Tables[0].Rows.Count > 0)
                                    {
                                        DataRow[] dr = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'PART_STATUS'");
                                        if (dr.Length > 0)
                                        {
                                            string sStatus = string.Empty;
                                            if (((Shared.Enumerators.Part_Status)iPartStatus).ToString() == "WIP")
                                            {
                                                sStatus = "Work In Progress";
                                            }
                                            else
                                            {
                                                sStatus = ((Shared.Enumerators.Part_Status)iPartStatus).ToString();
                                            }
                                            dr[0]["VALUE"] = sStatus;
                                            dr[0]["KEY_FIELD"] = sStatus;
                                            oDsPartDisplay.AcceptChanges();

                                        }
                                        dr = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'EXTERNAL_REV_NO'");
                                        if (dr.Length > 0)
                                        {
                                            // Revision fields are replaced only when a row exists
                                            // and both revision numbers are non-empty. For
                                            // example, an internal revision of 3 with an empty
                                            // external one leaves the old values.
                                            if (oDataS != null && oDataS.Tables.Count > 0 && oDataS.Tables[0].Rows.Count > 0 && oDataS.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString().Length > 0 && oDataS.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString().Length > 0)
                                            {
                                                // KEY_FIELD holds the internal revision number and
                                                // VALUE holds the external one shown to the user.
                                                dr[0]["KEY_FIELD"] = oDataS.Tables[0].Rows[0]["INTERNAL_REV_NO"];
                                                dr[0]["VALUE"] = oDataS.Tables[0].Rows[0]["EXTERNAL_REV_NO"];
                                            }
                                            oDsPartDisplay.AcceptChanges();

                                        }
                                        // The comment row receives the comment text as it stands
                                        // after ChangeStatusPart.
                                        DataRow[] dr1 = oDsPartDisplay.Tables[0].Select("FIELD_NAME = 'COMMENT_ON_CURRENT_STATUS'");
                                        if (dr1.Length > 0)
                                        {
                                            dr1[0]["VALUE"] = sCommentOnStatus;
                                            dr1[0]["KEY_FIELD"] = sCommentOnStatus;
                                            oDsPartDisplay.AcceptChanges();

                                        }
                                    }
                                }


                            }
                            // Mirrors the status and comment into the first details row before the
                            // revision numbers are applied.
                            oDsPartDetails.Tables[0].Rows[0]["PART_STATUS"] = iPartStatus;
                            oDsPartDetails.Tables[0].Rows[0]["COMMENT_ON_CURRENT_STATUS"] = sCommentOnStatus;

                            // Uses the same both-non-empty condition as the display, so the
                            // details and display revision values stay in step.
                            if (oDataS != null && oDataS.Tables.Count > 0 && oDataS.Tables[0].Rows.Count > 0 && oDataS.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString().Length > 0 && oDataS.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString().Length > 0)
                            {
                                oDsPartDetails.Tables[0].Rows[0]["INT_REV_NO"] = oDataS.Tables[0].Rows[0]["INTERNAL_REV_NO"];
                                oDsPartDetails.Tables[0].Rows[0]["EXTERNAL_REV_NO"] = oDataS.Tables[0].Rows[0]["EXTERNAL_REV_NO"];
                            }
                            oDsPartDetails.AcceptChanges();

                            // A -1 result returns at once: the custom characteristics are not
                            // revised, and the button and message logic is skipped. The finally
                            // block still resets the cursor.
                            if (GetEditedCustomChar(ref oDSCustomPart, ref sErr) == -1)
                                return;
                            CustomProperties.Custom oCustom = new CustomProperties.Custom(ref oTools);


                            // ReviseCustomChar is called only when the custom dataset has rows.
                            // Its result goes into the shared iRet, and any text it puts in sErr
                            // is shown below.
                            if (oDSCustomPart != null)
                            {
                                if (oDSCustomPart.Tables.Count > 0)
                                {

                                    if (oDSCustomPart.Tables[0].Rows.Count > 0)
                                    {
                                        iRet = oCustom.ReviseCustomChar(iPartId, (int)Shared.Enumerators.PartType.PART, ref sErr);

                                    }
                                }

                            }
                        }
                        catch
                        {

                        }
                        // Buttons are enabled only for a WIP part with attribute editing allowed;
                        // otherwise both are disabled.
                        if ((iPartStatus != (int)Shared.Enumerators.Part_Status.WIP) || (iCanEditAttribute != (int)Shared.Enumerators.Security.Allowed))
                        {
                            btnOK.Enabled = false;
                            btnOKClose.Enabled = false;
                        }
                        else
                        {
                            btnOK.Enabled = true;
                            btnOKClose.Enabled = true;
                        }

                        this.ValidateEditSecurity();
                        // Shows any text left in sErr by the status change or by the custom
                        // characteristic revision.
                        if (sErr != WMsg.MsgManager.GetMessage(""))
                            MessageBox.Show(oTools.GetMessage(sErr, 1100031, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                }
                else
                {
                    // When iCR4Part is non-zero, the revise is handed to RaisePartCR_Event, and
                    // none of the refresh or button logic runs here.
                    oTools.RaisePartCR_Event(iPartId, 0);
                }
            }
            catch (Exception err)
            {
                // Logging failures are ignored so the user still sees the message.
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "PartMaster");
                }
                catch
                {
                }
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                // Restores the default cursor on every exit, including the early returns on both
                // branches.
                oPartMaster = null;
                sCommentOnStatus = null;

                Cursor.Current = Cursors.Default;
            }

        }
    }
}
