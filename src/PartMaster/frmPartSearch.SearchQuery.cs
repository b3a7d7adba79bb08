/*
 * Builds and starts the part search for this form. Criteria come in as FIELD/VALUE rows in
 * oDsLocal, plus the custom-property grids and the chosen personal folder. After checking the
 * custom properties and the date criteria, the method builds two SQL Server statements: a result
 * query and a row-count query. Both go to a MyThread running on a background thread. Control runs
 * in this order: clear the result controls, confirm an empty search, check the custom properties,
 * copy the criteria into locals, check date years, build the SELECT list, the joins and the WHERE
 * text, then start the thread. The method reads and writes form fields such as eObjSharingStatus,
 * sDocPersonalFolder, iPersonalFolderId, newThrd, mt and oDs, so their values carry over between
 * searches.
 */
#region Using Directives
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Globalization;
using WBizLogics;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
#endregion Using Directives

namespace PartMaster
{
    public partial class frmPartSearch : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns nothing. Its work is to hand the two query strings to a new MyThread and copy
        /// mt.oDs into oDs. The early returns for a declined empty search, failed validation and
        /// years before 1800 all leave through the finally block, as do exceptions. That block
        /// clears the status message, resets the cursor and calls EnableAll, so the form always
        /// ends up re-enabled.
        /// </summary>
        private void SearchParts()
        {

            // Reused for three calls that report success differently.
            // ValidateCustomPropertiesForSearch and GetPersonalFolderRules must return 1 or the
            // search stops. For GetSearchString only -1 is acted on, and it clears the
            // custom-property SQL instead of stopping.
            int iSQLRetValue = -1;
            // Its starting value does not matter because it is set to 5 before the criteria loop.
            // A value of 5 adds no PART_STATUS condition. The values 0 to 3 are compared directly
            // with PART_MASTER.PART_STATUS, and are the same codes the PART_STATUS_DISP CASE in
            // the SELECT turns into text.
            int iStatusCode = 0;
            int iLocalPlantId = -1;
            int iPlantId = 0;
            string sPartNo = string.Empty;
            string sPartDesc = string.Empty;
            string sPartLongDesc = string.Empty;
            string sExtRevNo = string.Empty;
            string sShapeId = string.Empty;
            string sWFTeamId = string.Empty;
            string sPartGenoKey = string.Empty;
            string sPartTypeId = string.Empty;
            string sSoureceId = string.Empty;
            string sPartUomCode = string.Empty;
            string sSourceCode = string.Empty;
            string sVendorCode = string.Empty;
            string sVendorRemarks = string.Empty;
            string sPartNoSecondary = string.Empty;
            string sClbtrPartNo = string.Empty;
            string sManufPartNo = string.Empty;
            string sCost = string.Empty;
            string sOldPartNo = string.Empty;
            string sEndOfLife = string.Empty;
            // These flags start at "0" and only a criterion value of exactly "1" changes them. "0"
            // means no restriction, not a requirement that the column be 0. A criterion row with
            // VALUE "0" leaves the flag at "0", so no condition is added for that column.
            string sIsUnderRev = "0";
            string sIsDesignDriven = "0";
            string sIsAssemblyDriven = "0";
            string sIsAssembly = "0";
            string sIsConfigurable = "0";
            string sIsApprovalReqd = "0";
            string sIsCirRefReqd = "0";
            string sIsWFReqd = "0";
            string sCreatedBy = string.Empty;
            // Each start/end pair holds either empty text or the criterion date re-rendered as
            // "yyyy/MM/dd HH:mm" with en-US formatting. The year check and the WHERE builders
            // parse these strings again rather than using the raw grid value.
            string sCreatedStart = string.Empty;
            string sCreatedEnd = string.Empty;
            string sRelBy = string.Empty;
            string sRelStart = string.Empty;
            string sRelEnd = string.Empty;
            string sAppBy = string.Empty;
            string sAppStart = string.Empty;
            string sAppEnd = string.Empty;
            string sEditBy = string.Empty;
            string sEditStart = string.Empty;
            string sEditEnd = string.Empty;
            string sRejectBy = string.Empty;
            string sRejectStart = string.Empty;
            string sRejectEnd = string.Empty;
            string sRevisedBy = string.Empty;
            string sRevisedStart = string.Empty;
            string sRevisedEnd = string.Empty;
            string sObsoleteBy = string.Empty;
            string sObsoleteStart = string.Empty;
            string sObsoleteEnd = string.Empty;
            string sRevokeBy = string.Empty;
            string sRevokeStart = string.Empty;
            string sRevokeEnd = string.Empty;
            string sLinkDocNo = string.Empty;
            string sRefDocNo = string.Empty;
            // sPersonalFolderRule takes the RULE_DESC of the selected folder.
            // GetPersonalFolderRules turns it into sFolderRuleCompiled, which is pasted as-is into
            // the personal-folder subquery after its EXPLORER_PF_SEND_TO join condition.
            string sPersonalFolderRule = string.Empty;
            string sFolderRuleCompiled = "";
            string sMsgString = string.Empty;
            // Both are filled by GetSearchString. The join text is appended to both queries after
            // every other join and before WHERE. The filter text is appended at the end of the
            // WHERE clause, after all built-in conditions and any sSearchCriteria.
            string sCustPropertySearchFilter = string.Empty;
            string sCustPropertySearchJoin = string.Empty;
            string sRecordLimit = string.Empty;
            string sSearchAdvanced = string.Empty;
            string sCategory = string.Empty;
            // Index 0 holds the result query and index 1 the count query. The two strings share
            // the criteria text in sAndSQL and the custom-property SQL, and both go to MyThread
            // together.
            string[] sOutputSQLStringArray = new string[2];
            string plantcode = string.Empty;
            // Takes the rows oDsPersonalFolder returns for the selected folder id. Only the first
            // match is used.
            DataRow[] oDr = null;


            WBizLogics.CEnum.ReturnCodes iReturn = CEnum.ReturnCodes.RetFatalError;
            // oDsCustTemp gets a merged copy of oDsCustomProperties for GetSearchString. oDsTemp
            // is replaced by a Copy for validation. Both calls take their DataSet by ref and work
            // on these copies rather than on oDsCustomProperties itself.
            DataSet oDsCustTemp = new DataSet();
            DataSet oDsTemp = new DataSet();


            // The status message and wait cursor are set before the try, so the finally block can
            // undo them on every exit path, including the early returns.
            oTools.Msg("Searching...");

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;


            try
            {
                // Clears the tree list and grid before building a new search, so rows from the
                // previous search are not shown while the new one runs. EndCurrentEdit closes any
                // edit still open on the tree list.
                xtlSR.Nodes.Clear();
                xtlSR.DataSource = null;
                grdSR.DataSource = null;
                this.xtlSR.EndCurrentEdit();

                // Refresh repaints the label at once. Without it the text could wait until this
                // method returns, because the method runs on the UI thread up to the point where
                // the thread starts.
                this.lblMessage.Text = "Searching...";
                this.lblMessage.Refresh();

                // Moves focus between the two property grids and then calls PostEditor. This
                // happens before the custom properties are merged and copied below, so those
                // copies see whatever PostEditor commits from an open cell editor.
                grdCustProperty.Focus();
                grdWrenchProperty.Focus();
                PostEditor();
                // Must run after PostEditor. Merge and Copy both take the data as it stands at
                // this moment, and later edits are not seen by this search.
                oDsCustTemp.Merge(oDsCustomProperties);
                oDsTemp = oDsCustomProperties.Copy();

                // When IsEmptySearch reports no criteria, the user must confirm. The default
                // button is the second one (No), so pressing Enter cancels the search. Choosing No
                // returns early through the finally block.
                if (this.IsEmptySearch())
                {
                    if (System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7670"), 713016, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        return;
                    }
                }


                // Builds the TOP clause inserted right after SELECT DISTINCT in the result query.
                // For a spinner value of 250 the text is " TOP 250 ". A value of 0 or less falls
                // back to 1000 rows. The count query is not limited.
                if (this.nudMaxRecords.Value > 0)
                {
                    sRecordLimit = " TOP " + Convert.ToInt32(this.nudMaxRecords.Value) + " ";
                }
                else
                {
                    sRecordLimit = " TOP  1000 ";
                }

                // Validation runs on the oDsTemp copy. Any result other than 1 shows sMsgString as
                // an information box and returns before any SQL is built.
                CustomProperties.Functions weuTestFunc = new CustomProperties.Functions(ref oTools);
                iSQLRetValue = weuTestFunc.ValidateCustomPropertiesForSearch(ref oDsTemp, ref sMsgString);
                if (iSQLRetValue != 1)
                {
                    System.Windows.Forms.MessageBox.Show(sMsgString, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                CustomProperties.Custom weuCustom = new CustomProperties.Custom(ref oTools);

                // Fills the custom-property join, filter and category from the merged copy. The
                // first argument, 2, is passed as it stands.
                iSQLRetValue = weuCustom.GetSearchString(2, ref oDsCustTemp, ref sCustPropertySearchJoin, ref sCustPropertySearchFilter, ref sCategory, ref sMsgString);

                // A result of -1 drops any partial join or filter text, so the search continues
                // with no custom-property conditions instead of stopping.
                if (iSQLRetValue == -1)
                {
                    sCustPropertySearchFilter = "";
                    sCustPropertySearchJoin = "";
                }

                // Resets to "no status filter" before reading criteria. The loop changes it only
                // when a PART_STATUS row holds one of the listed values, so an unrecognized status
                // text also searches all statuses.
                iStatusCode = 5;

                // Each row of oDsLocal's first table is one criterion: FIELD names it and VALUE
                // holds the entered text. Rows with a blank VALUE are skipped, except
                // PERSONAL_FOLDERS, which the else branch handles. If two rows share a FIELD, the
                // later row overwrites text and date values, while a flag set to "1" stays set.
                foreach (DataRow oDr1 in oDsLocal.Tables[0].Rows)
                {
                    if (oDr1["VALUE"].ToString().Trim() != "")
                    {
                        // FIELD is compared case-sensitively after trimming. A field name in other
                        // casing falls through every branch and is ignored.
                        if (oDr1["FIELD"].ToString().Trim().Equals("PART_NO"))
                        {
                            sPartNo = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("PART_DESC"))
                        {
                            sPartDesc = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("PART_LONG_DESC"))
                        {
                            sPartLongDesc = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("USER_REV_NO"))
                        {
                            sExtRevNo = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("PART_STATUS"))
                        {
                            // "Work In Progress" must match exactly, case included. Approved,
                            // Released and Obsoleted are matched after ToUpper, so any casing
                            // works. For example, "released" sets 2, which becomes PART_STATUS = 2
                            // in the WHERE text.
                            if (oDr1["VALUE"].ToString().Trim().Equals("Work In Progress"))
                            {
                                iStatusCode = 0;
                            }
                            else if (oDr1["VALUE"].ToString().Trim().ToUpper().Equals("APPROVED"))
                            {
                                iStatusCode = 1;
                            }
                            else if (oDr1["VALUE"].ToString().Trim().ToUpper().Equals("RELEASED"))
                            {
                                iStatusCode = 2;
                            }
                            else if (oDr1["VALUE"].ToString().Trim().ToUpper().Equals("OBSOLETED"))
                            {
                                iStatusCode = 3;
                            }
                            else if (oDr1["VALUE"].ToString().Trim().Equals("<ALL>"))
                            {
                                iStatusCode = 5;
                            }
                            else if (oDr1["VALUE"].ToString().Trim().Equals(""))
                            {
                                iStatusCode = 5;
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("EXTENDED_STATUS"))
                        {
                            // Sets the eObjSharingStatus form field, compared after ToUpper. It
                            // only affects the query when a plant code is also given. Because it
                            // is a field and is not reset here, a search without an
                            // EXTENDED_STATUS value keeps the setting from an earlier call.
                            if (oDr1["VALUE"].ToString().Trim().ToUpper().Equals("CREATED"))
                            {
                                eObjSharingStatus = Shared.Enumerators.ObjectSharingStatus.Creation ;
                            }
                            else if (oDr1["VALUE"].ToString().Trim().ToUpper().Equals("EXTENDED"))
                            {
                                eObjSharingStatus = Shared.Enumerators.ObjectSharingStatus.Extended ;
                            }
                            else if (oDr1["VALUE"].ToString().Trim().ToUpper().Equals("<ALL>"))
                            {
                                eObjSharingStatus = Shared.Enumerators.ObjectSharingStatus.All ;
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("GENO_KEY"))
                        {
                            // This value is matched later against GENEALOGY.GENEALOGY_STRING with
                            // a prefix LIKE, not against PART_MASTER.GENO_KEY.
                            sPartGenoKey = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("PART_TYPE_CODE"))
                        {
                            sPartTypeId = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("PLANT_CODE"))
                        {
                            // Holds the plant code text only. The code is turned into a PLANT_ID
                            // after the SQL text is built, by a lookup in oDsPlants.
                            plantcode = oDr1["VALUE"].ToString().Trim();  
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("UOM"))
                        {
                            sPartUomCode = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("SOURCE_NAME"))
                        {
                            // This value is matched against SOURCE_MASTER.SOURCE_NAME with a
                            // prefix LIKE. VENDOR_NAME and VENDOR_REMARKS are handled the same way
                            // against the vendor header and the part-vendor details.
                            sSoureceId = oDr1["VALUE"].ToString().Trim().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("VENDOR_NAME"))
                        {
                            sVendorCode = oDr1["VALUE"].ToString().Trim().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("VENDOR_REMARKS"))
                        {
                            sVendorRemarks = oDr1["VALUE"].ToString().Trim().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Equals("SHAPE_CODE"))
                        {
                            sShapeId = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Equals("WF_NAME"))
                        {
                            sWFTeamId = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("CLBTR_PART_NO"))
                        {
                            sClbtrPartNo = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("MANUFACTURER_PART_NO"))
                        {
                            sManufPartNo = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("COST"))
                        {
                            sCost = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("OLD_PART_NO"))
                        {
                            sOldPartNo = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("END_OF_LIFE"))
                        {
                            sEndOfLife = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("IS_UNDER_REV"))
                        {
                            // Only the exact text "1" sets a flag. Any other value, such as "true"
                            // or "0", leaves it at "0" and adds no condition.
                            if (oDr1["VALUE"].ToString().Trim().Trim().Equals("1"))
                            {
                                sIsUnderRev = "1";
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("IS_DESIGN_DRIVEN"))
                        {
                            if (oDr1["VALUE"].ToString().Trim().Trim().Equals("1"))
                            {
                                sIsDesignDriven = "1";
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("IS_ASSEMBLY_DRIVEN"))
                        {
                            if (oDr1["VALUE"].ToString().Trim().Trim().Equals("1"))
                            {
                                sIsAssemblyDriven = "1";
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("IS_ASSEMBLY"))
                        {
                            if (oDr1["VALUE"].ToString().Trim().Trim().Equals("1"))
                            {
                                sIsAssembly = "1";
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("IS_CONFIGURABLE"))
                        {
                            if (oDr1["VALUE"].ToString().Trim().Trim().Equals("1"))
                            {
                                sIsConfigurable = "1";
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("IS_APPROVAL_REQD"))
                        {
                            if (oDr1["VALUE"].ToString().Trim().Trim().Equals("1"))
                            {
                                sIsApprovalReqd = "1";
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("IS_CIR_REF_REQD"))
                        {
                            if (oDr1["VALUE"].ToString().Trim().Trim().Equals("1"))
                            {
                                sIsCirRefReqd = "1";
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("IS_WF_REQD"))
                        {
                            if (oDr1["VALUE"].ToString().Trim().Trim().Equals("1"))
                            {
                                sIsWFReqd = "1";
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("CREATED_BY"))
                        {
                            sCreatedBy = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("CREATED_START"))
                        {
                            if (!oDr1["VALUE"].ToString().Trim().Equals(""))
                            {
                                // Convert.ToDateTime parses with the current culture, and the
                                // result is rewritten in a fixed en-US "yyyy/MM/dd HH:mm" form,
                                // for example 2:05 PM becomes 14:05. Text that cannot be parsed
                                // throws. The outer catch then logs the error, and no query is
                                // started.
                                DateTime tmpDate = Convert.ToDateTime(oDr1["VALUE"].ToString().Trim());
                                sCreatedStart = tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("CREATED_END"))
                        {
                            if (!oDr1["VALUE"].ToString().Trim().Trim().Equals(""))
                            {
                                DateTime tmpDate = Convert.ToDateTime(oDr1["VALUE"].ToString());
                                sCreatedEnd = tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("RELEASED_BY"))
                        {
                            sRelBy = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("RELEASED_START"))
                        {
                            if (!oDr1["VALUE"].ToString().Trim().Equals(""))
                            {
                                DateTime tmpDate =Convert.ToDateTime(oDr1["VALUE"].ToString().Trim());
                                sRelStart = tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")); 
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("RELEASED_END"))
                        {
                            if (!oDr1["VALUE"].ToString().Trim().Equals(""))
                            {
                                DateTime tmpDate = Convert.ToDateTime(oDr1["VALUE"].ToString().Trim());
                                sRelEnd = tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("APPROVED_BY"))
                        {
                            sAppBy = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("APPROVED_START"))
                        {
                            if (!oDr1["VALUE"].ToString().Trim().Equals(""))
                            {
                                DateTime tmpDate = Convert.ToDateTime(oDr1["VALUE"].ToString().Trim());
                                sAppStart = tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("APPROVED_END"))
                        {
                            if (!oDr1["VALUE"].ToString().Trim().Equals(""))
                            {
                                DateTime tmpDate = Convert.ToDateTime(oDr1["VALUE"].ToString().Trim());
                                sAppEnd = tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("LAST_EDITED_BY"))
                        {
                            sEditBy = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("LAST_EDITED_START"))
                        {
                            if (!oDr1["VALUE"].ToString().Trim().Equals(""))
                            {
                                DateTime tmpDate = Convert.ToDateTime(oDr1["VALUE"].ToString().Trim());
                                sEditStart = tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("LAST_EDITED_END"))
                        {
                            if (!oDr1["VALUE"].ToString().Trim().Equals(""))
                            {
                                DateTime tmpDate = Convert.ToDateTime(oDr1["VALUE"].ToString().Trim());
                                sEditEnd = tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("REJECTED_BY"))
                        {
                            sRejectBy = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("REJECTED_START"))
                        {
                            if (!oDr1["VALUE"].ToString().Trim().Equals(""))
                            {
                                DateTime tmpDate = Convert.ToDateTime(oDr1["VALUE"].ToString().Trim());
                                sRejectStart = tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("REJECTED_END"))
                        {
                            if (!oDr1["VALUE"].ToString().Trim().Equals(""))
                            {
                                DateTime tmpDate = Convert.ToDateTime(oDr1["VALUE"].ToString().Trim());
                                sRejectEnd = tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("REVISED_BY"))
                        {
                            sRevisedBy = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("REVISED_START"))
                        {
                            if (!oDr1["VALUE"].ToString().Trim().Equals(""))
                            {
                                DateTime tmpDate = Convert.ToDateTime(oDr1["VALUE"].ToString().Trim());
                                sRevisedStart = tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("REVISED_END"))
                        {
                            if (!oDr1["VALUE"].ToString().Trim().Equals(""))
                            {
                                DateTime tmpDate = Convert.ToDateTime(oDr1["VALUE"].ToString().Trim());
                                sRevisedEnd = tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("OBSOLETED_BY"))
                        {
                            sObsoleteBy = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("OBSOLETED_START"))
                        {
                            if (!oDr1["VALUE"].ToString().Trim().Equals(""))
                            {
                                DateTime tmpDate = Convert.ToDateTime(oDr1["VALUE"].ToString().Trim());
                                sObsoleteStart = tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("OBSOLETED_END"))
                        {
                            if (!oDr1["VALUE"].ToString().Trim().Equals(""))
                            {
                                DateTime tmpDate = Convert.ToDateTime(oDr1["VALUE"].ToString().Trim());
                                sObsoleteEnd = tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("REVOKED_BY"))
                        {
                            sRevokeBy = oDr1["VALUE"].ToString().Trim();
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("REVOKED_START"))
                        {
                            if (!oDr1["VALUE"].ToString().Trim().Equals(""))
                            {
                                DateTime tmpDate = Convert.ToDateTime(oDr1["VALUE"].ToString().Trim());
                                sRevokeStart = tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("REVOKED_END"))
                        {
                            if (!oDr1["VALUE"].ToString().Trim().Equals(""))
                            {
                                DateTime tmpDate = Convert.ToDateTime(oDr1["VALUE"].ToString().Trim());
                                sRevokeEnd = tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("LINK_DOC_NO"))
                        {
                            if (!oDr1["VALUE"].ToString().Trim().Equals(""))
                            {
                                sLinkDocNo = oDr1["VALUE"].ToString().Trim();
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("REF_DOC_NO"))
                        {
                            if (!oDr1["VALUE"].ToString().Trim().Equals(""))
                            {
                                sRefDocNo = oDr1["VALUE"].ToString().Trim();
                            }
                        }
                        else if (oDr1["FIELD"].ToString().Trim().Equals("PERSONAL_FOLDERS"))
                        {
                            // A folder is only applied when iPersonalFolderId is already above -1
                            // and oDsPersonalFolder has a row with that FOLDER_ID. Otherwise
                            // sPersonalFolderRule stays empty and sDocPersonalFolder keeps its
                            // earlier value.
                            if (!oDr1["VALUE"].ToString().Trim().Trim().Equals(""))
                            {
                                //Select query to fetch the Personal Folder Names and Rule Descriptions
                                if (iPersonalFolderId > -1)
                                {
                                    // The id is an int joined into a DataTable.Select expression,
                                    // so the filter reads like "FOLDER_ID= 12".
                                    oDr = oDsPersonalFolder.Tables[0].Select("FOLDER_ID= " + iPersonalFolderId);
                                    if (oDr.Length > 0)
                                    {
                                        sPersonalFolderRule = oDr[0]["RULE_DESC"].ToString();
                                        // sDocPersonalFolder is a form field. A non-empty value
                                        // later adds the personal-folder INNER JOIN to the result
                                        // query.
                                        sDocPersonalFolder = oDr[0]["FOLDER_NAME"].ToString();
                                    }
                                }
                            }
                        }
                    }
                    else if (oDr1["FIELD"].ToString().Trim().Equals("PERSONAL_FOLDERS"))
                    {
                        // The criterion emptied by hand searches without a folder, as Clear does.
                        sDocPersonalFolder = string.Empty;
                        // Resetting the id to -1 means GetPersonalFolderRules and the folder join
                        // see no folder, matching the cleared sDocPersonalFolder.
                        iPersonalFolderId = -1;
                    }
                }

                //Finding the Personal folder rule and obtaining the corresponding formatted SQL string
                iSQLRetValue = GetPersonalFolderRules(sPersonalFolderRule, iPersonalFolderId, ref sFolderRuleCompiled, ref sMsgString);
                // Runs even when no folder is selected, with an empty rule and the current id. A
                // result other than 1 throws. The catch below only logs it, so the user sees no
                // message box and no search starts.
                if (iSQLRetValue != 1) throw (new Exception(sMsgString));

                // The end-of-life value is stored as typed, not normalized like the other dates,
                // and is parsed here and again when its condition is built.
                if (sEndOfLife.Length > 0)
                {
                    DateTime tmpDate = Convert.ToDateTime(sEndOfLife);
                    if (tmpDate.Year < 1800)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3015"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // The year checks run in a fixed order: end of life, then created, released,
                // approved, edited, rejected, revised, obsoleted and revoked, each start before
                // its end. Only the first value with a year below 1800 is reported, each with its
                // own message key, and the search returns before any SQL is built.
                if (sCreatedStart.Length > 0)
                {
                    DateTime tmpDate = Convert.ToDateTime(sCreatedStart);
                    if (tmpDate.Year < 1800)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3011"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sCreatedEnd.Length > 0)
                {
                    DateTime tmpDate = Convert.ToDateTime(sCreatedEnd);
                    if (tmpDate.Year < 1800)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3008"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sRelStart.Length > 0)
                {
                    DateTime tmpDate = Convert.ToDateTime(sRelStart);
                    if (tmpDate.Year < 1800)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3048"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sRelEnd.Length > 0)
                {
                    DateTime tmpDate = Convert.ToDateTime(sRelEnd);
                    if (tmpDate.Year < 1800)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3046"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sAppStart.Length > 0)
                {
                    DateTime tmpDate = Convert.ToDateTime(sAppStart);
                    if (tmpDate.Year < 1800)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3002"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sAppEnd.Length > 0)
                {
                    DateTime tmpDate = Convert.ToDateTime(sAppEnd);
                    if (tmpDate.Year < 1800)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3001"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sEditStart.Length > 0)
                {
                    DateTime tmpDate = Convert.ToDateTime(sEditStart);
                    if (tmpDate.Year < 1800)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3023"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sEditEnd.Length > 0)
                {
                    DateTime tmpDate = Convert.ToDateTime(sEditEnd);
                    if (tmpDate.Year < 1800)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3022"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sRejectStart.Length > 0)
                {
                    DateTime tmpDate = Convert.ToDateTime(sRejectStart);
                    if (tmpDate.Year < 1800)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3045"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sRejectEnd.Length > 0)
                {
                    DateTime tmpDate = Convert.ToDateTime(sRejectEnd);
                    if (tmpDate.Year < 1800)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3044"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sRevisedStart.Length > 0)
                {
                    DateTime tmpDate = Convert.ToDateTime(sRevisedStart);
                    if (tmpDate.Year < 1800)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3051"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sRevisedEnd.Length > 0)
                {
                    DateTime tmpDate = Convert.ToDateTime(sRevisedEnd);
                    if (tmpDate.Year < 1800)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3050"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sObsoleteStart.Length > 0)
                {
                    DateTime tmpDate = Convert.ToDateTime(sObsoleteStart);
                    if (tmpDate.Year < 1800)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3038"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sObsoleteEnd.Length > 0)
                {
                    DateTime tmpDate = Convert.ToDateTime(sObsoleteEnd);
                    if (tmpDate.Year < 1800)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3037"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sRevokeStart.Length > 0)
                {
                    DateTime tmpDate = Convert.ToDateTime(sRevokeStart);
                    if (tmpDate.Year < 1800)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3053"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // Once this last check passes, every non-empty date string holds a year of 1800 or
                // later. It can be parsed again safely by the range builders below.
                if (sRevokeEnd.Length > 0)
                {
                    DateTime tmpDate = Convert.ToDateTime(sRevokeEnd);
                    if (tmpDate.Year < 1800)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3052"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                string sAttrSearch, sAttrJoin;

                sAttrSearch = string.Empty;
                sAttrJoin = string.Empty;

                // When this setting is 1, the result query gains a PROCESS_EXISTS column. It is
                // 'Yes' when the OUTER APPLY finds a PROCESS_HEADER row for the part, and 'No'
                // otherwise. The count query is unchanged.
                if (oTools.IntegrateProcessStructure == 1)
                {
                    // The trailing comma matters. sAttrSearch is placed just before " 1 AS
                    // PART_IMAGE", so the list reads "PROCESS_EXISTS, 1 AS PART_IMAGE" when
                    // enabled and starts at "1 AS PART_IMAGE" when empty.
                    sAttrSearch = "(CASE ISNULL(PH.PART_ID,0) WHEN 0  THEN 'No' ELSE 'Yes' END) AS PROCESS_EXISTS,";
                    sAttrJoin = " OUTER APPLY (SELECT PART_ID FROM PROCESS_HEADER WHERE PART_ID=PART_MASTER .PART_ID) PH ";
                }

                // Both queries start with the literal "*," before SELECT, and MyThread receives
                // that text unchanged. LINK_REFER is 1 when the joined PD1 row has an IDOC_ID
                // above 0. LINK_DOC and REFER_DOC check for any PART_DOCUMENTS row of LINK_TYPE 0
                // or 1. The *_DISP columns turn code '1' into Yes or No, and status codes 0 to 3
                // into text. Any other status code shows as Work In Progress, and an unknown
                // ERP_STATUS shows as Data Error.
                sOutputSQLStringArray[0] = "*,"
                    + "SELECT  DISTINCT " + sRecordLimit + sAttrSearch + " 1 AS PART_IMAGE"
                    + ",PART_MASTER.PART_ID"
                    + ",CASE WHEN(SELECT TOP 1 PD1.IDOC_ID)>0 THEN 1 ELSE 0 END AS LINK_REFER"
                    + ", CASE WHEN(SELECT TOP 1 P1.IDOC_ID FROM PART_DOCUMENTS P1 WHERE P1.LINK_TYPE=0 AND P1.PART_ID =PD1.PART_ID)>0 THEN 1 ELSE 0 END AS LINK_DOC"
                    + ", CASE WHEN (SELECT TOP 1 P2.IDOC_ID FROM PART_DOCUMENTS P2 WHERE P2.LINK_TYPE=1 AND P2.PART_ID =PD1.PART_ID)>0 THEN 1 ELSE 0 END AS REFER_DOC"


                    + ", PART_MASTER.PART_NO"
                    + ", PART_MASTER.PART_DESC"
                    + ",  (CASE ISNULL(BH.PARENT_PART_ID,0) WHEN 0  THEN 'No' ELSE 'Yes' END) AS BOM_EXISTS"
                    + ", PART_MASTER.PART_LONG_DESC"
                    + ",PART_MASTER.GENO_KEY"
                    + ",GENEALOGY.GENEALOGY_STRING"
                    + ",GENEALOGY.PARENT_GENO_KEY"

                    + ",  PART_MASTER.REV_SERIES_ID"
                    + ",REV_SERIES_HDR_MST.DESCR as REV_SERIES "
                    + ",PART_MASTER.INT_REV_NO"
                    + ",REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO AS USER_REV_NO"

                    + ", PART_MASTER.UOM_CODE"
                    + ",UOM_MSTR.UOM"
                    + ", PART_MASTER.SOURCE_ID"
                    + ", PART_MASTER.UNIT_WEIGHT"
                    + ",SOURCE_MASTER.SOURCE_CODE"
                    + ", SOURCE_MASTER.SOURCE_NAME"
                    + ",  (SELECT CASE PART_MASTER.ERP_STATUS WHEN '0' THEN 'Created in Wrench' WHEN '1' THEN 'Available in Wrench' WHEN '2' THEN 'Available in Interface Tables' ELSE 'Data Error' END) AS ERP_STATUS"
                    + ", ERP_STATUS AS ERP_STATUS_CODE"
                    + ", PART_MASTER.WEIGHT_UOM"
                    + ",  PART_MASTER.PART_TYPE_ID"
                    + ",PART_TYPE_MASTER.PART_TYPE_CODE"
                    + ",PLM.PLANT_ID"
                    + ",PLM.PLANT_CODE"
                    + ",PLM.PLANT_DESC"
                    + ", PART_MASTER.PART_STATUS"
                    + ",PART_MASTER.SHAPE_ID"
                    + ", PART_MASTER.UNIT_WEIGHT"
                    + ", (SELECT CASE PART_MASTER.PART_STATUS WHEN '0' THEN 'Work In Progress' WHEN '1' THEN  'Approved' WHEN '2' THEN  'Released' WHEN '3' THEN  'Obsoleted' ELSE 'Work In Progress' END) AS PART_STATUS_DISP"
                    + ", PART_MASTER.IS_UNDER_REV"
                    + ",PART_MASTER.IS_DESIGN_DRIVEN"
                    + ",PART_MASTER.IS_ASSEMBLY_DRIVEN"
                    + ", PART_MASTER.IS_CONFIGURABLE"
                    + ",PART_MASTER.IS_APPROVAL_REQD"
                    + ",PART_MASTER.IS_CIR_REF_REQD"
                    + ",PART_MASTER.IS_ASSEMBLY"
                    + ",PART_MASTER.IS_WF_REQD "
                    + ", (SELECT CASE PART_MASTER.IS_UNDER_REV WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_UNDER_REV_DISP"
                    + ", (SELECT CASE PART_MASTER.IS_DESIGN_DRIVEN WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_DESIGN_DRIVEN_DISP"
                    + ", (SELECT CASE PART_MASTER.IS_ASSEMBLY_DRIVEN WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_ASSEMBLY_DRIVEN_DISP"
                    + ", (SELECT CASE PART_MASTER.IS_CONFIGURABLE WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_CONFIGURABLE_DISP"
                    + ", (SELECT CASE PART_MASTER.IS_APPROVAL_REQD WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_APPROVAL_REQD_DISP"
                    + ", (SELECT CASE PART_MASTER.IS_CIR_REF_REQD WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_CIR_REF_REQD_DISP"
                    + ", (SELECT CASE PART_MASTER.IS_ASSEMBLY WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_ASSEMBLY_DISP"
                    + ", (SELECT CASE PART_MASTER.IS_WF_REQD WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_WF_REQD_DISP"
                    + ", PART_MASTER.WORK_FLOW_TEAM_ID"
                    + ",WF_TEAM_MST.WF_TEAM_NAME"
                    + ", PART_MASTER.OLD_PART_NO"
                    + ",PART_MASTER.HAS_DOCUMENTS"
                    + " , PART_MASTER.COMMENT_ON_CURRENT_STATUS"
                    + ",PART_MASTER.END_OF_LIFE"
                    + ", PART_MASTER.CREATED_BY"
                    + ",PART_MASTER.CREATED_ON"
                    + " , PART_MASTER.LAST_EDITED_BY"
                    + ",PART_MASTER.LAST_EDITED_ON"
                    + ", PART_MASTER.APPROVED_BY"
                    + ", PART_MASTER.APPROVED_ON"
                    + " , PART_MASTER.REJECTED_BY"
                    + ", PART_MASTER.REJECTED_ON"
                    + ",PART_MASTER.RELEASED_BY"
                    + ",PART_MASTER.RELEASED_ON"
                    + " , PART_MASTER.REVISED_BY"
                    + ",PART_MASTER.REVISED_ON"
                    + ",PART_MASTER.OBSOLETED_BY"
                    + ",PART_MASTER.OBSOLETED_ON"
                    + " , PART_MASTER.REVOKED_BY"
                    + ",PART_MASTER.REVOKED_ON"
                    + ",PART_MASTER.SRV_ID"
                    + ",PART_MASTER.PART_ORIGIN"
                    + ", PART_MASTER.CLBTR_PART_NO"
                    + ",PART_MASTER.MANUFACTURER_PART_NO"
                    + ", PART_MASTER.COST"
                    + ",PART_MASTER.IMAGE_ID"
                    + ", PART_MASTER.DIM_VALUE_1"
                    + ",PART_MASTER.DIM_VALUE_2"
                    + ",PART_MASTER.DIM_VALUE_3"
                    + ",PART_MASTER.DIM_VALUE_4"
                    + ",PART_MASTER.DIM_VALUE_5"
                    + ",PART_MASTER.DIM_VALUE_6"
                    + ",PART_MASTER.DIM_VALUE_7"
                    + ",PART_MASTER.DIM_VALUE_8"
                    + ",PART_MASTER.DIM_VALUE_9"
                    + " , "
                    + "  SHAPE_MASTER.SHAPE_CODE"
                    + ",SHAPE_MASTER.SHAPE_DESC"
                    + ",SHAPE_MASTER.DIMENSION1"
                    + ",SHAPE_MASTER.DIMENSION2"
                    + ",SHAPE_MASTER.DIMENSION3"
                    + ",SHAPE_MASTER.DIMENSION4"
                    + ",SHAPE_MASTER.DIMENSION5"
                    + ",SHAPE_MASTER.DIMENSION6"
                    + ",SHAPE_MASTER.DIMENSION7"
                    + ",SHAPE_MASTER.DIMENSION8"
                    + ",SHAPE_MASTER.DIMENSION9"
                    + " , "
                    + "  SHAPE_MASTER.CONSTANT1"
                    + ",SHAPE_MASTER.CONSTANT2"
                    + ",SHAPE_MASTER.CONSTANT3"
                    + ",SHAPE_MASTER.CONSTANT4"
                    + ",SHAPE_MASTER.CONSTANT5"
                    + ",SHAPE_MASTER.CONSTANT6"
                    + ",SHAPE_MASTER.CONSTANT7"
                    + ",SHAPE_MASTER.CONSTANT8"
                    + ",SHAPE_MASTER.CONSTANT9"
                    + ",SHAPE_MASTER.FORMULA"
                    + ",SHAPE_MASTER.UOM_CODE AS SHAPE_UOM_CODE " //for the shape uom currency conversions.
                    + " , OVA.*  ";
                // In advanced view the extra column names from msSQLViewFieldNames are appended
                // after OVA.* and a comma. The joins those columns need are added from
                // msSQLViewJoins after the folder join, so the two must be kept in step.
                if (bAdvancedView)
                {
                    sOutputSQLStringArray[0] += " , " + msSQLViewFieldNames + " ";
                }
                // BOM_EXISTS comes from the OUTER APPLY on BOM_HDR. PART_DOCUMENTS and DOC_INFO
                // are joined twice, as PD1/DI1 and PD2/DI2, so the linked-document and
                // referenced-document conditions can match different document rows. OVA is limited
                // to the part's current INT_REV_NO, the plant found through PLANT_OBJECTS and
                // object type 2. Because every join is an outer join, parts without matching rows
                // still appear with NULL columns.
                sOutputSQLStringArray[0] += " FROM PART_MASTER  " + sAttrJoin
                    + "   OUTER APPLY (SELECT PARENT_PART_ID FROM BOM_HDR  WHERE PARENT_PART_ID=PART_MASTER .PART_ID) BH  LEFT OUTER JOIN SHAPE_MASTER  "
                    + "ON SHAPE_MASTER.SHAPE_ID=PART_MASTER.SHAPE_ID  LEFT OUTER JOIN SOURCE_MASTER  ON "
                    + "SOURCE_MASTER.SOURCE_ID=PART_MASTER.SOURCE_ID  LEFT OUTER JOIN "

                    + "REV_SERIES_DTL_MSTR   ON REV_SERIES_DTL_MSTR.REV_SERIES_ID=PART_MASTER.REV_SERIES_ID and "
                    + "REV_SERIES_DTL_MSTR.INTERNAL_REV_NO=PART_MASTER.INT_REV_NO_INDEX "

                    + "LEFT OUTER JOIN PART_TYPE_MASTER  ON PART_TYPE_MASTER.PART_TYPE_ID=PART_MASTER.PART_TYPE_ID  LEFT OUTER JOIN "
                    + "UOM_MSTR  ON UOM_MSTR.UOM_CODE=PART_MASTER.UOM_CODE"

                    + " LEFT OUTER JOIN REV_SERIES_HDR_MST "
                    + " ON REV_SERIES_HDR_MST.REV_SERIES_ID=PART_MASTER.REV_SERIES_ID "

                    + " LEFT OUTER JOIN WF_TEAM_MST  ON WF_TEAM_MST.WF_TEAM_ID=PART_MASTER.WORK_FLOW_TEAM_ID "

                    + " LEFT OUTER JOIN"
                    + " GENEALOGY ON PART_MASTER.GENO_KEY = GENEALOGY.GENO_KEY "
                    + " LEFT OUTER JOIN PART_DOCUMENTS PD1 ON PART_MASTER.PART_ID=PD1.PART_ID "
                    + " LEFT OUTER JOIN DOC_INFO DI1 ON DI1.IDOC_ID=PD1.IDOC_ID "
                    + " LEFT OUTER JOIN PART_DOCUMENTS PD2 ON PART_MASTER.PART_ID=PD2.PART_ID  LEFT OUTER JOIN DOC_INFO DI2 ON DI2.IDOC_ID=PD2.IDOC_ID"
                    + " LEFT OUTER JOIN PLANT_OBJECTS PO ON PART_MASTER.PART_ID=PO.OBJECT_ID "
                    + " AND PO.OBJECT_TYPE = " + 2 + " "
                    + " LEFT OUTER JOIN PLANT_MASTER PLM ON PO.PLANT_ID=PLM.PLANT_ID "
                    + " LEFT OUTER JOIN PART_SOURCE_VENDOR_DETAILS"
                    + " ON PART_MASTER.PART_ID=PART_SOURCE_VENDOR_DETAILS.PART_ID"
                    + " LEFT OUTER JOIN VENDOR_HDR_MST ON VENDOR_HDR_MST.VENDOR_CODE=PART_SOURCE_VENDOR_DETAILS.VENDOR_CODE"
                    + " LEFT JOIN OBJECT_ATTRIBUTE_VALUES OVA "
                    + " on OVA.OBJECT_ID=PART_MASTER.PART_ID AND PART_MASTER.INT_REV_NO=OVA.OBJECT_REV_NO AND OVA.PLANT_ID=PO.PLANT_ID AND OVA.OBJECT_TYPE=2 "
                    ;

                // With a folder name set, an INNER JOIN to subquery PF keeps only part ids that
                // subquery returns. The subquery joins EXPLORER_PF_SEND_TO on the folder id,
                // folder type 2 and the part, followed by the compiled folder-rule text, which
                // ends up inside the subquery before its closing parenthesis.
                if (sDocPersonalFolder.Length > 0)
                {
                    sOutputSQLStringArray[0] += "INNER JOIN (SELECT DISTINCT   PART_MASTER.PART_ID AS OBJECT_ID  FROM PART_MASTER "
                        + " LEFT OUTER JOIN SHAPE_MASTER  ON SHAPE_MASTER.SHAPE_ID=PART_MASTER.SHAPE_ID "
                        + " LEFT OUTER JOIN SOURCE_MASTER  ON SOURCE_MASTER.SOURCE_ID=PART_MASTER.SOURCE_ID "
                        + " LEFT OUTER JOIN "

                        + " REV_SERIES_DTL_MSTR ON REV_SERIES_DTL_MSTR.REV_SERIES_ID=PART_MASTER.REV_SERIES_ID and "
                        + " REV_SERIES_DTL_MSTR.INTERNAL_REV_NO=PART_MASTER.INT_REV_NO "
                        + " LEFT OUTER JOIN"

                        + " PART_TYPE_MASTER ON PART_TYPE_MASTER.PART_TYPE_ID=PART_MASTER.PART_TYPE_ID "
                        + " LEFT OUTER JOIN UOM_MSTR  ON UOM_MSTR.UOM_CODE=PART_MASTER.UOM_CODE "

                        + " LEFT OUTER JOIN REV_SERIES_HDR_MST "
                        + " ON REV_SERIES_HDR_MST.REV_SERIES_ID=PART_MASTER.REV_SERIES_ID " 
                        + " LEFT OUTER JOIN GENEALOGY ON PART_MASTER.GENO_KEY = GENEALOGY.GENO_KEY " 

                        + " LEFT OUTER JOIN PART_DOCUMENTS PD ON PART_MASTER.PART_ID=PD.PART_ID "
                        + " LEFT OUTER JOIN DOC_INFO DI ON DI.IDOC_ID=PD.IDOC_ID "
                        + " LEFT JOIN EXPLORER_PF_SEND_TO EPS ON EPS.FOLDER_ID= " + iPersonalFolderId
                        + " AND EPS.FOLDER_TYPE= " + 2 + " "
                        + " AND EPS.OBJECT_ID=  PART_MASTER.PART_ID  " + sFolderRuleCompiled + " )PF "
                        + " ON PF.OBJECT_ID= PART_MASTER.PART_ID ";

                }
                if (bAdvancedView)
                {
                    sOutputSQLStringArray[0] += " " + msSQLViewJoins + " ";
                }
                // The count query wraps a SELECT DISTINCT over the part id and the same display
                // columns used in filtering, and counts the rows. It is closed by the " )A"
                // appended with the WHERE text. It has no TOP, so it counts every match, not just
                // the rows returned.
                sOutputSQLStringArray[1] = "*,"
                    + "SELECT  COUNT(*) AS ICOUNT FROM( "
                    + "SELECT  DISTINCT PART_MASTER.PART_ID, SHAPE_MASTER.SHAPE_CODE "

                    + ",  SOURCE_MASTER.SOURCE_NAME "

                    + ", REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO AS USER_REV_NO"
                    + ", PART_TYPE_MASTER.PART_TYPE_CODE "
                    + " , UOM_MSTR.UOM  "
                    + ", REV_SERIES_HDR_MST.DESCR as REV_SERIES "
                    + ", WF_TEAM_MST.WF_TEAM_NAME"

                    + " , GENEALOGY.GENEALOGY_STRING "

                    + " FROM PART_MASTER   "

                    + " LEFT OUTER JOIN SHAPE_MASTER  "
                    + "ON SHAPE_MASTER.SHAPE_ID=PART_MASTER.SHAPE_ID "
                    + " LEFT OUTER JOIN SOURCE_MASTER  ON "
                    + "SOURCE_MASTER.SOURCE_ID=PART_MASTER.SOURCE_ID "
                    + " LEFT OUTER JOIN "
                    + "REV_SERIES_DTL_MSTR"

                    + "   ON REV_SERIES_DTL_MSTR.REV_SERIES_ID=PART_MASTER.REV_SERIES_ID "
                    + " and REV_SERIES_DTL_MSTR.INTERNAL_REV_NO=PART_MASTER.INT_REV_NO_INDEX  "

                    + "LEFT OUTER JOIN PART_TYPE_MASTER "
                    + " ON PART_TYPE_MASTER.PART_TYPE_ID=PART_MASTER.PART_TYPE_ID "
                    + " LEFT OUTER JOIN UOM_MSTR  ON UOM_MSTR.UOM_CODE=PART_MASTER.UOM_CODE "
                    + " LEFT OUTER JOIN REV_SERIES_HDR_MST"
                    + "  ON REV_SERIES_HDR_MST.REV_SERIES_ID=PART_MASTER.REV_SERIES_ID "


                    + " LEFT OUTER JOIN WF_TEAM_MST  ON WF_TEAM_MST.WF_TEAM_ID=PART_MASTER.WORK_FLOW_TEAM_ID "
                    + " LEFT OUTER JOIN GENEALOGY ON PART_MASTER.GENO_KEY = GENEALOGY.GENO_KEY "
                    + " LEFT OUTER JOIN PART_DOCUMENTS PD1 ON PART_MASTER.PART_ID=PD1.PART_ID "
                    + " LEFT OUTER JOIN DOC_INFO DI1 ON DI1.IDOC_ID=PD1.IDOC_ID "
                    + " LEFT OUTER JOIN PART_DOCUMENTS PD2 ON PART_MASTER.PART_ID=PD2.PART_ID  LEFT OUTER JOIN DOC_INFO DI2 ON DI2.IDOC_ID=PD2.IDOC_ID"
                    + " LEFT OUTER JOIN PLANT_OBJECTS PO ON PART_MASTER.PART_ID=PO.OBJECT_ID "
                    + " AND PO.OBJECT_TYPE = " + 2 + " "
                    + " LEFT OUTER JOIN PLANT_MASTER PLM ON PO.PLANT_ID=PLM.PLANT_ID "
                    + " LEFT OUTER JOIN PART_SOURCE_VENDOR_DETAILS"
                    + " ON PART_MASTER.PART_ID=PART_SOURCE_VENDOR_DETAILS.PART_ID"
                    + " LEFT OUTER JOIN vendor_hdr_mst "
                    + " ON vendor_hdr_mst.VENDOR_CODE=PART_SOURCE_VENDOR_DETAILS.VENDOR_CODE ";
                // The custom-property join must come after all built-in joins and before WHERE,
                // since its conditions may refer to aliases added above.
                sOutputSQLStringArray[0] += sCustPropertySearchJoin;
                sOutputSQLStringArray[1] += sCustPropertySearchJoin;
                // Both queries get the same base condition: parts with PART_ID 0 or 1 are never
                // returned. Because a condition is already in place, every later clause can begin
                // with "And".
                sOutputSQLStringArray[0] += " WHERE PART_MASTER.PART_ID > 1 ";
                sOutputSQLStringArray[1] += " WHERE PART_MASTER.PART_ID > 1 ";

                // sAndSQL collects every built-in condition once and is appended to both queries,
                // so the count and the result list filter the same way. sPlantSQL is declared but
                // the plant condition is written into sAndSQL.
                string sAndSQL = string.Empty;
                string sPlantSQL = "";

                // Text criteria pass through oTools.CompileSQL and get a trailing %, making a
                // prefix match. Part number AB matches AB, AB-1 and ABC, but not XAB.
                if (!sPartNo.Trim().Equals(""))
                {
                    sAndSQL += "And PART_MASTER.PART_NO like '"
                        + oTools.CompileSQL(sPartNo) + "%' ";
                }

                if (!sPartDesc.Trim().Equals(""))
                {
                    sAndSQL += "And PART_MASTER.PART_DESC like '"
                        + oTools.CompileSQL(sPartDesc) + "%' ";
                }

                if (!sPartLongDesc.Trim().Equals(""))
                {
                    sAndSQL += "And PART_MASTER.PART_LONG_DESC like '"
                        + oTools.CompileSQL(sPartLongDesc) + "%' ";
                }

                // The user revision number and cost (below) use equality rather than LIKE, so
                // partial values match nothing.
                if (!sExtRevNo.Trim().Equals(""))
                {

                    sAndSQL += "And REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO = '"

                        + oTools.CompileSQL(sExtRevNo) + "' ";
                }

                // Only a recognized status adds a condition. For Approved the text is "And
                // PART_MASTER.PART_STATUS = 1 ".
                if (iStatusCode != 5)
                {
                    sAndSQL += "And PART_MASTER.PART_STATUS = " + iStatusCode + " ";
                }

                // The genealogy criterion is a prefix of the genealogy string, so a value also
                // matches every string that begins with it.
                if (!sPartGenoKey.Trim().Equals(""))
                {
                    sAndSQL += "AND  GENEALOGY.GENEALOGY_STRING LIKE '" + oTools.CompileSQL(sPartGenoKey.Trim()) + "%'";
                }

                // The part type, UOM, source, vendor, vendor remarks, shape, workflow team,
                // collaborator, manufacturer and old part number criteria all compare display text
                // in joined tables or PART_MASTER with a prefix LIKE, not their ids.
                if (!sPartTypeId.Trim().Equals(""))
                {
                    sAndSQL += "And PART_TYPE_MASTER.PART_TYPE_CODE LIKE '"
                        + oTools.CompileSQL(sPartTypeId) + "%' ";
                }

                if (!sPartUomCode.Trim().Equals(""))
                {
                    sAndSQL += "And UOM_MSTR.UOM like '"
                        + oTools.CompileSQL(sPartUomCode) + "%' ";
                }

                if (!sSoureceId.Trim().Equals(""))
                {
                    sAndSQL += "And SOURCE_MASTER.SOURCE_NAME like '"
                        + oTools.CompileSQL(sSoureceId) + "%' ";
                }

                if (!sVendorCode.Trim().Equals(""))
                {
                    sAndSQL += "And vendor_hdr_mst.VENDOR_NAME like '"
                        + oTools.CompileSQL(sVendorCode) + "%' ";
                }

                if (!sVendorRemarks.Trim().Equals(""))
                {
                    sAndSQL += "And PART_SOURCE_VENDOR_DETAILS.VENDOR_REMARKS like '"
                        + oTools.CompileSQL(sVendorRemarks) + "%' ";
                }

                if (!sShapeId.Trim().Equals(""))
                {
                    sAndSQL += "And SHAPE_MASTER.SHAPE_CODE like '"
                        + oTools.CompileSQL(sShapeId) + "%' ";
                }

                if (!sWFTeamId.Trim().Equals(""))
                {
                    sAndSQL += "And WF_TEAM_MST.WF_TEAM_NAME like '"
                        + oTools.CompileSQL(sWFTeamId) + "%' ";
                }

                if (!sClbtrPartNo.Trim().Equals(""))
                {
                    sAndSQL += "And PART_MASTER.CLBTR_PART_NO like '"
                        + oTools.CompileSQL(sClbtrPartNo) + "%' ";
                }

                if (!sManufPartNo.Trim().Equals(""))
                {
                    sAndSQL += "And PART_MASTER.MANUFACTURER_PART_NO like '"
                        + oTools.CompileSQL(sManufPartNo) + "%' ";
                }

                if (!sCost.Trim().Equals(""))
                {

                    // Cost is compared as a quoted string against PART_MASTER.COST, so the typed
                    // text must convert to exactly the stored value.
                    sAndSQL += "And PART_MASTER.COST = '" + oTools.CompileSQL(sCost) + "' ";
                }

                if (!sOldPartNo.Trim().Equals(""))
                {
                    sAndSQL += "And PART_MASTER.OLD_PART_NO like '"
                        + oTools.CompileSQL(sOldPartNo) + "%' ";
                }
                // The end-of-life condition is equality to the minute after re-formatting. A
                // stored value with seconds set does not match.
                if (!sEndOfLife.Trim().Equals(""))
                {
                    DateTime tmpDate = Convert.ToDateTime(sEndOfLife);
                    sAndSQL += "And PART_MASTER.END_OF_LIFE = '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                }

                // Each flag adds an "= 1" condition only when set. Unset flags leave the column
                // unrestricted.
                if (sIsUnderRev == "1")
                {
                    sAndSQL += "And PART_MASTER.IS_UNDER_REV = 1 ";
                }

                if (sIsDesignDriven == "1")
                {
                    sAndSQL += "And PART_MASTER.IS_DESIGN_DRIVEN = 1 ";
                }

                if (sIsAssemblyDriven == "1")
                {
                    sAndSQL += "And PART_MASTER.IS_ASSEMBLY_DRIVEN = 1 ";
                }

                if (sIsAssembly == "1")
                {
                    sAndSQL += "And PART_MASTER.IS_ASSEMBLY = 1 ";
                }
                if (sIsConfigurable == "1")
                {
                    sAndSQL += "And PART_MASTER.IS_CONFIGURABLE = 1 ";
                }

                if (sIsApprovalReqd == "1")
                {
                    sAndSQL += "And PART_MASTER.IS_APPROVAL_REQD = 1 ";
                }

                if (sIsCirRefReqd == "1")
                {
                    sAndSQL += "And PART_MASTER.IS_CIR_REF_REQD = 1 ";
                }

                if (sIsWFReqd == "1")
                {
                    sAndSQL += "And PART_MASTER.IS_WF_REQD = 1 ";
                }

                if (!sCreatedBy.Trim().Equals(""))
                {
                    sAndSQL += "And PART_MASTER.CREATED_BY like '"
                        + oTools.CompileSQL(sCreatedBy) + "%' ";
                }
                // With only a start date the condition is >=, and with only an end date it is <=.
                // With both it is BETWEEN, and here the end date gets one day added. An end of
                // midnight on some day becomes midnight of the next day, so parts created any time
                // on the end day match. The end-only case and the other date ranges below use the
                // end date as entered.
                if (!sCreatedStart.Trim().Equals("") || !sCreatedEnd.Trim().Equals(""))
                {
                    if (!sCreatedStart.Trim().Equals("") && sCreatedEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sCreatedStart);
                        sAndSQL += "And PART_MASTER.CREATED_ON >= '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                    else if (sCreatedStart.Trim().Equals("") && !sCreatedEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sCreatedEnd);
                        sAndSQL += "And PART_MASTER.CREATED_ON <= '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                    else if (!sCreatedStart.Trim().Equals("") && !sCreatedEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sCreatedStart);
                        sAndSQL += "And PART_MASTER.CREATED_ON between '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                        tmpDate = Convert.ToDateTime(sCreatedEnd);
                        tmpDate = tmpDate.AddDays(1);
                        sAndSQL += "' and '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                }
                if (!sRelBy.Trim().Equals(""))
                {
                    sAndSQL += "And PART_MASTER.RELEASED_BY like '"
                        + oTools.CompileSQL(sRelBy) + "%' ";
                }
                // With both dates set this range uses BETWEEN start and end as given, with no
                // added day. An end date at 00:00 therefore excludes releases later that day. The
                // approved, edited, rejected, revised, obsoleted and revoked ranges below follow
                // the same pattern.
                if (!sRelStart.Trim().Equals("") || !sRelEnd.Trim().Equals(""))
                {
                    if (!sRelStart.Trim().Equals("") && sRelEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sRelStart);
                        sAndSQL += "And PART_MASTER.RELEASED_ON >= '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                    else if (sRelStart.Trim().Equals("") && !sRelEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sRelEnd);
                        sAndSQL += "And PART_MASTER.RELEASED_ON <= '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                    else if (!sRelStart.Trim().Equals("") && !sRelEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sRelStart);
                        sAndSQL += "And PART_MASTER.RELEASED_ON between '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                        tmpDate = Convert.ToDateTime(sRelEnd);
                        sAndSQL += "' and '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                }
                if (!sAppBy.Trim().Equals(""))
                {
                    sAndSQL += "And PART_MASTER.APPROVED_BY like '"
                        + oTools.CompileSQL(sAppBy) + "%' ";
                }

                if (!sAppStart.Trim().Equals("") || !sAppEnd.Trim().Equals(""))
                {
                    if (!sAppStart.Trim().Equals("") && sAppEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sAppStart);
                        sAndSQL += "And PART_MASTER.APPROVED_ON >= '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                    else if (sAppStart.Trim().Equals("") && !sAppEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sAppEnd);
                        sAndSQL += "And PART_MASTER.APPROVED_ON <= '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                    else if (!sAppStart.Trim().Equals("") && !sAppEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sAppStart);
                        sAndSQL += "And PART_MASTER.APPROVED_ON between '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                        tmpDate = Convert.ToDateTime(sAppEnd);
                        sAndSQL += "' and '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                }
                if (!sEditBy.Trim().Equals(""))
                {
                    sAndSQL += "And PART_MASTER.LAST_EDITED_BY like '"
                        + oTools.CompileSQL(sEditBy) + "%' ";
                }

                if (!sEditStart.Trim().Equals("") || !sEditEnd.Trim().Equals(""))
                {
                    if (!sEditStart.Trim().Equals("") && sEditEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sEditStart);
                        sAndSQL += "And PART_MASTER.LAST_EDITED_ON >= '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                    else if (sEditStart.Trim().Equals("") && !sEditEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sEditEnd);
                        sAndSQL += "And PART_MASTER.LAST_EDITED_ON <= '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                    else if (!sEditStart.Trim().Equals("") && !sEditEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sEditStart);
                        sAndSQL += "And PART_MASTER.LAST_EDITED_ON between '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                        tmpDate = Convert.ToDateTime(sEditEnd);
                        sAndSQL += "' and '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                }
                if (!sRejectBy.Trim().Equals(""))
                {
                    sAndSQL += "And PART_MASTER.REJECTED_BY like '"
                        + oTools.CompileSQL(sRejectBy) + "%' ";
                }

                if (!sRejectStart.Trim().Equals("") || !sRejectEnd.Trim().Equals(""))
                {
                    if (!sRejectStart.Trim().Equals("") && sRejectEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sRejectStart);
                        sAndSQL += "And PART_MASTER.REJECTED_ON >= '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                    else if (sRejectStart.Trim().Equals("") && !sRejectEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sRejectEnd);
                        sAndSQL += "And PART_MASTER.REJECTED_ON <= '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                    else if (!sRejectStart.Trim().Equals("") && !sRejectEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sRejectStart);
                        sAndSQL += "And PART_MASTER.REJECTED_ON between '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                        tmpDate = Convert.ToDateTime(sRejectEnd);
                        sAndSQL += "' and '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                }
                if (!sRevisedBy.Trim().Equals(""))
                {
                    sAndSQL += "And PART_MASTER.REVISED_BY like '"
                        + oTools.CompileSQL(sRevisedBy) + "%' ";
                }

                if (!sRevisedStart.Trim().Equals("") || !sRevisedEnd.Trim().Equals(""))
                {
                    if (!sRevisedStart.Trim().Equals("") && sRevisedEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sRevisedStart);
                        sAndSQL += "And PART_MASTER.REVISED_ON >= '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                    else if (sRevisedStart.Trim().Equals("") && !sRevisedEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sRevisedEnd);
                        sAndSQL += "And PART_MASTER.REVISED_ON <= '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                    else if (!sRevisedStart.Trim().Equals("") && !sRevisedEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sRevisedStart);
                        sAndSQL += "And PART_MASTER.REVISED_ON between '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                        tmpDate = Convert.ToDateTime(sRevisedEnd);
                        sAndSQL += "' and '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                }
                if (!sObsoleteBy.Trim().Equals(""))
                {
                    sAndSQL += "And PART_MASTER.OBSOLETED_BY like '"
                        + oTools.CompileSQL(sObsoleteBy) + "%' ";
                }

                if (!sObsoleteStart.Trim().Equals("") || !sObsoleteEnd.Trim().Equals(""))
                {
                    if (!sObsoleteStart.Trim().Equals("") && sObsoleteEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sObsoleteStart);
                        sAndSQL += "And PART_MASTER.OBSOLETED_ON >= '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                    else if (sObsoleteStart.Trim().Equals("") && !sObsoleteEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sObsoleteEnd);
                        sAndSQL += "And PART_MASTER.OBSOLETED_ON <= '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                    else if (!sObsoleteStart.Trim().Equals("") && !sObsoleteEnd.Trim().Equals(""))
                    {

                        DateTime tmpDate = Convert.ToDateTime(sObsoleteStart);
                        sAndSQL += "And PART_MASTER.OBSOLETED_ON between '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                        tmpDate = Convert.ToDateTime(sObsoleteEnd);
                        sAndSQL += "' and '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                }
                if (!sRevokeBy.Trim().Equals(""))
                {
                    sAndSQL += "And PART_MASTER.REVOKED_BY like '"
                        + oTools.CompileSQL(sRevokeBy) + "%' ";
                }

                if (!sRevokeStart.Trim().Equals("") || !sRevokeEnd.Trim().Equals(""))
                {
                    if (!sRevokeStart.Trim().Equals("") && sRevokeEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sRevokeStart);
                        sAndSQL += "And PART_MASTER.REVOKED_ON >= '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                    else if (sRevokeStart.Trim().Equals("") && !sRevokeEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sRevokeEnd);
                        sAndSQL += "And PART_MASTER.REVOKED_ON <= '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                    else if (!sRevokeStart.Trim().Equals("") && !sRevokeEnd.Trim().Equals(""))
                    {
                        DateTime tmpDate = Convert.ToDateTime(sRevokeStart);
                        sAndSQL += "And PART_MASTER.REVOKED_ON between '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                        tmpDate = Convert.ToDateTime(sRevokeEnd);
                        sAndSQL += "' and '" + tmpDate.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                    }
                }

                // The plant code is looked up in oDsPlants by exact PLANT_CODE. If no row matches,
                // or PLANT_ID does not parse, iPlantId stays 0 and the condition becomes PLANT_ID
                // = 0.
                if (!plantcode.Trim().Equals(""))
                {
                    DataRow[] drTemp = oDsPlants.Tables[0].Select("PLANT_CODE ='" + oTools.CompileSQL(plantcode) + "'");
                    if (drTemp.Length > 0)
                    {
                        Int32.TryParse(drTemp[0]["PLANT_ID"].ToString(), out iPlantId);
                    }
                    // With sharing status All, only the plant id is filtered. Otherwise
                    // PO.OPERATION_TYPE must equal the enum's integer value, for example the value
                    // of Extended for the EXTENDED criterion.
                    if (eObjSharingStatus == Shared.Enumerators.ObjectSharingStatus.All)
                    {
                        sAndSQL += "And PLM.PLANT_ID = " + iPlantId;
                    }
                    else
                    {
                        sAndSQL += "And PLM.PLANT_ID = " + iPlantId + " AND PO.OPERATION_TYPE = " + (int)eObjSharingStatus;
                    }
                }

                // For Linked Documents search
                if (sLinkDocNo != string.Empty)
                {
                    // A linked-document match needs a DOC_NO prefix on DI1 and LINK_TYPE 0 on the
                    // same PD1 row. The referenced-document condition below uses PD2/DI2 with
                    // LINK_TYPE 1, so a part can meet both through different documents.
                    sAndSQL += " AND DI1.DOC_NO like '"
                             + oTools.CompileSQL(sLinkDocNo) + "%' AND PD1.LINK_TYPE=0";
                }

                // For Referrenced Documents search
                if (sRefDocNo != string.Empty)
                {
                    sAndSQL += " AND DI2.DOC_NO like '"
                             + oTools.CompileSQL(sRefDocNo) + "%' AND PD2.LINK_TYPE=1";
                }
                // sSearchCriteria and sFilterList are form fields appended after the built-in
                // conditions. sFilterList is added as is, so it must start with its own connector.
                // sSearchCriteria gets " AND " in front of it here.
                if (sSearchCriteria != null && sSearchCriteria != string.Empty)
                {
                    sOutputSQLStringArray[0] += sAndSQL + sSearchAdvanced + sFilterList +
                                                                              " AND " + sSearchCriteria +
                                                                              sCustPropertySearchFilter +
                                                                              " ORDER BY PART_MASTER.PART_NO ASC";
                        

                    // The count query gets the same conditions but no ORDER BY, since SQL Server
                    // rejects ORDER BY inside a derived table that has no TOP. " )A" closes the
                    // derived table opened in its SELECT.
                    sOutputSQLStringArray[1] += sAndSQL + sFilterList +
                                                                                   " AND " + sSearchCriteria +
                                                                                   sCustPropertySearchFilter + " )A";
                } else
			    {
				    // Without extra criteria both queries still get sFilterList and the
				    // custom-property filter. The result query again ends with ORDER BY
				    // PART_MASTER.PART_NO ascending.
				    sOutputSQLStringArray[0] += sAndSQL + sSearchAdvanced + sFilterList +
				                                                   sCustPropertySearchFilter + " ORDER BY PART_MASTER.PART_NO ASC";
				    sOutputSQLStringArray[1] += sAndSQL + sFilterList +
				                                                    sCustPropertySearchFilter + " )A";
			    }
                           
                // A search thread from an earlier call that is still running is aborted and
                // dropped before a new one starts, so only one search thread is kept in newThrd at
                // a time.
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
                // StartProgress is set just before the thread starts. The wait cursor is set again
                // because the focus changes and message boxes above may have reset it.
                StartProgress = true;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // MyThread receives both query strings, oTools by ref and this form. Its run
                // method executes on the new thread.
                mt = new MyThread(sOutputSQLStringArray, ref oTools, this);
                newThrd = new System.Threading.Thread(new System.Threading.ThreadStart(mt.run));
                // IsBackground lets the process exit even if the search is still running when the
                // form closes.
                newThrd.IsBackground = true;
                newThrd.Start();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                if (mt != null)
                {
                    // Copies whatever mt.oDs refers to at this point. The thread has only just
                    // been started, so this does not wait for run to finish.
                    oDs = mt.oDs;
                }
            }
            catch (Exception exc)
            {
                // Logging is wrapped in its own try with an empty catch, so a failure while
                // logging cannot escape the handler and skip the finally block.
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "PartSearch");
                }
                catch
                {
                }
            }

            finally
            {
                // Runs on every exit, including early returns. Msg with no arguments replaces the
                // "Searching..." status, and EnableAll re-enables the form's controls. The wait
                // cursor set above lasts only until this point.
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                EnableAll();
            }
        }//End SearchParts
    }
}
