/*
 * Builds the data set that a new part is saved from, using the default values entered on the
 * form's current view, and returns 1 when it is ready or -1 when a check fails. Create first loads
 * empty PART_MASTER and PART_UOM_CONV_FACTOR tables into oDsPartDetails to get their columns. It
 * then fills one part row from the view's field defaults and copies in shape dimensions, UOM
 * conversion factors, vendors and manual workflow users. Last, it writes custom property and
 * attribute values into oDsCustom and oDsAttribute. Each failed check shows a message and returns
 * -1. DefaultRevisionSeries supplies the configured revision series when the view gives none.
 */
#region NameSpaces...
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;

using WBizLogics;
using WMsg;
using Search;
using Shared;
using Utilities;

using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Columns;

using RevisionManagement;
using NucleusLib = Nucleus_GateWay;
using FileManagerLib = FileManager;
#endregion

namespace PartMaster
{
    public partial class frmPartMaster : Form
    {
        #region Events...
        /// <summary>
        /// To Create Part
        /// </summary>
        /// <returns></returns>
        private int Create()
        {
            // Holds the result code of each GetDate or DefaultRevisionSeries call in turn; the
            // date checks treat any value other than 1 as failure.
            int iReturn = -1;
            // Stays -1 unless a revision series is found in oDsDefaultProperties or through
            // DefaultRevisionSeries.
            int iRevSerId = -1;

            string sErrMsg = string.Empty;
            string sDate = string.Empty;
            string sCurrentDate = string.Empty;
            string sConstants = string.Empty;
            // These two flags are set by the UNIT_WEIGHT and WEIGHT_UOM cases and checked together
            // after the loop, because a unit weight may not be saved without its weight UOM.
            int iIsUnitWeight = 0;
            int iIsWeightUOM = 0;

            string[] sSQL = new string[1];
            CEnum.ReturnCodes iRetVal = ((CEnum.ReturnCodes)(-1));
            CPartMaster oPartMaster = new CPartMaster();
            DataRow oDrVal = null;
            DataRow oDrShapeProp = null;
            DataRow odrShapeVal = null;
            DataRow oDrConvFact = null;
            DataRow oDrSource = null;
            try
            {
                // Both statements carry the condition 1=0, so they return no rows, only the
                // columns; Tables[0] is then the part table and Tables[1] the conversion factor
                // table, and the code below relies on that order.
                sSQL[0] = "*, select * from PART_MASTER where 1=0 ;select * from PART_UOM_CONV_FACTOR where 1=0 ";
                // The result goes into the form's oDsPartDetails; a failed read throws, and the
                // catch block logs the error, shows its text and returns -1.
                iRetVal = CAccessGateway.GetData(sSQL, ref oDsPartDetails, ref sErrMsg);
                if (iRetVal == CEnum.ReturnCodes.eFAILED)
                {
                    throw (new Exception(sErrMsg));
                }
                // When the read gives no tables, every step below is skipped and the method still
                // returns 1.
                if (oDsPartDetails != null && oDsPartDetails.Tables.Count > 0)
                {
                    oDsPartDetails.Tables[0].TableName = "PartDetails";
                    // These columns are added to the part table for values that the view supplies,
                    // and none of these names may already come back from PART_MASTER, because
                    // adding a duplicate column name throws.
                    oDsPartDetails.Tables[0].Columns.Add("UOM");
                    oDsPartDetails.Tables[0].Columns.Add("SHAPE_CODE");
                    oDsPartDetails.Tables[0].Columns.Add("WORK_FLOW_TEAM_CODE");
                    oDsPartDetails.Tables[0].Columns.Add("SOURCE_NAME");
                    oDsPartDetails.Tables[0].Columns.Add("PART_TYPE_CODE");
                    oDsPartDetails.Tables[0].Columns.Add("PART_LENGTH");
                    oDsPartDetails.Tables[0].Columns.Add("ORDER_ID");
                    // The new row stays detached from PartDetails until Rows.Add after the shape
                    // section, so each check up to that point can return -1 before the table holds
                    // the row.
                    oDrPartDetails = oDsPartDetails.Tables[0].NewRow();
                    FillDefaultValuesToSave();
                    // Only field rows of the current view ID and view type are used; each row's
                    // FIELD_NAME picks the column its default value goes to, and any name with no
                    // case is ignored.
                    DataRow[] drVals = oDsPartpropCommon.Tables[0].Select("VIEW_ID = " + iCurrentViewID + " AND VIEW_TYPE = " + iViewType);
                    oDrVal = oDsPartpropCommon.Tables[0].NewRow();
                    if (drVals.Length > 0)
                    {
                        for (int i = 0; i < drVals.Length; i++)
                        {
                            oDrVal = drVals[i];
                            switch (oDrVal["FIELD_NAME"].ToString())
                            {
                                case "PART_NO":
                                    // Text typed by the user goes through CompileSQL before it is
                                    // stored; the part number is also kept in sPartName.
                                    oDrPartDetails["PART_NO"] = oTools.CompileSQL(oDrVal["DEFAULT_VALUE"].ToString());
                                    sPartName = oTools.CompileSQL(oDrVal["DEFAULT_VALUE"].ToString());
                                    break;

                                case "PART_DESC":
                                    oDrPartDetails["PART_DESC"] = oTools.CompileSQL(oDrVal["DEFAULT_VALUE"].ToString());
                                    break;

                                case "PART_LONG_DESC":
                                    oDrPartDetails["PART_LONG_DESC"] = oTools.CompileSQL(oDrVal["DEFAULT_VALUE"].ToString());
                                    break;

                                case "VALID_FROM":
                                    // When VALID_FROM has a default it is parsed as a date; when
                                    // it is empty, the current date from GetDate is used, and if
                                    // GetDate fails the method stops with -1.
                                    if (oDrVal["DEFAULT_VALUE"].ToString() != string.Empty)
                                    {
                                        oDrPartDetails["VALID_FROM"] = Convert.ToDateTime(oDrVal["DEFAULT_VALUE"].ToString());
                                    }
                                    else
                                    {
                                        iReturn  = oTools.GetDate(ref sCurrentDate, ref sErrMsg);
                                        if (iReturn != 1)
                                        {
                                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_5994"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            return -1;
                                        }
                                        // The date is stored as text in the fixed en-US form
                                        // "yyyy/MM/dd HH:mm", so the result does not depend on the
                                        // user's regional settings.
                                        sCurrentDate = Convert.ToDateTime(sCurrentDate).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                        oDrPartDetails["VALID_FROM"] = sCurrentDate;
                                    }
                                    break;

                                case "END_OF_LIFE":
                                    // sDate receives the current date, which is used as the lower
                                    // bound for END_OF_LIFE only when VALID_FROM has no default.
                                    iReturn = oTools.GetDate(ref sDate, ref sErrMsg);

                                    // An empty END_OF_LIFE leaves the column unset, and so does a
                                    // view that has no VALID_FROM row; otherwise END_OF_LIFE must
                                    // be on or after the bound, with an equal value accepted.
                                    if (oDrVal["DEFAULT_VALUE"].ToString() != string.Empty)
                                    {
                                        DataRow[] dr = oDsPartpropCommon.Tables[0].Select("FIELD_NAME = 'VALID_FROM' AND VIEW_ID = " + iCurrentViewID + " AND VIEW_TYPE =" + iViewType);
                                        if (dr.Length > 0)
                                        {
                                            if (dr[0]["DEFAULT_VALUE"].ToString().Length == 0)
                                            {
                                                if (Convert.ToDateTime(oDrVal["DEFAULT_VALUE"].ToString()) >= Convert.ToDateTime(sDate))
                                                    oDrPartDetails["END_OF_LIFE"] = oDrVal["DEFAULT_VALUE"];
                                                else
                                                {
                                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3814"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                    return -1;
                                                }
                                            }
                                            else
                                            {
                                                // When VALID_FROM has a default, END_OF_LIFE is
                                                // compared with that value rather than with today,
                                                // so a part can end in the past as long as it ends
                                                // no earlier than it starts.
                                                if (Convert.ToDateTime(dr[0]["DEFAULT_VALUE"].ToString()) <= Convert.ToDateTime(oDrVal["DEFAULT_VALUE"].ToString()))
                                                    oDrPartDetails["END_OF_LIFE"] = oDrVal["DEFAULT_VALUE"];
                                                else
                                                {
                                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3815"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                    return -1;
                                                }
                                            }
                                        }
                                    }
                                    break;

                                case "CLBTR_PART_NO":
                                    oDrPartDetails["CLBTR_PART_NO"] = oTools.CompileSQL(oDrVal["DEFAULT_VALUE"].ToString());
                                    break;

                                case "UOM":
                                    oDrPartDetails["UOM"] = oDrVal["DEFAULT_VALUE"];
                                    break;

                                case "SHAPE_CODE":
                                    oDrPartDetails["SHAPE_CODE"] = oDrVal["DEFAULT_VALUE"];
                                    break;

                                case "WORK_FLOW_TEAM_CODE":
                                    oDrPartDetails["WORK_FLOW_TEAM_CODE"] = oDrVal["DEFAULT_VALUE"];
                                    break;

                                case "SOURCE_NAME":
                                    oDrPartDetails["SOURCE_NAME"] =   oTools.CompileSQL(oDrVal["DEFAULT_VALUE"].ToString());
                                    // SOURCE_ID comes from the form field iSourceID, not from the
                                    // view's default value.
                                    oDrPartDetails["SOURCE_ID"] = iSourceID;
                                    break;

                                case "PART_TYPE_CODE":
                                    oDrPartDetails["PART_TYPE_CODE"] = oDrVal["DEFAULT_VALUE"];
                                    // IsAssembly derives an assembly flag from the part type into
                                    // sConstants, and an empty result leaves IS_ASSEMBLY as it
                                    // was. If the view also has an IS_ASSEMBLY row, whichever of
                                    // the two rows comes later in drVals decides the value.
                                    IsAssembly(oDrVal["DEFAULT_VALUE"].ToString(), ref sConstants);
                                    if (sConstants != string.Empty) oDrPartDetails["IS_ASSEMBLY"] = sConstants;
                                    break;

                                case "MANUFACTURER_PART_NO":
                                    oDrPartDetails["MANUFACTURER_PART_NO"] = oTools.CompileSQL(oDrVal["DEFAULT_VALUE"].ToString());
                                    break;

                                case "GENO_KEY":
                                    // GENO_KEY and WEIGHT_UOM store DEFAULT_VALUE_INTERNAL, not
                                    // the text shown on the view.
                                    oDrPartDetails["GENO_KEY"] = oDrVal["DEFAULT_VALUE_INTERNAL"];
                                    break;

                                case "COST":
                                    if (oDrVal["DEFAULT_VALUE"].ToString() != string.Empty)
                                    {
                                        oDrPartDetails["COST"] = oDrVal["DEFAULT_VALUE"].ToString();
                                    }
                                    break;

                                case "ORDER_ID":
                                    oDrPartDetails["ORDER_ID"] = oDrVal["DEFAULT_VALUE"];
                                    break;

                                case "UNIT_WEIGHT":
                                    if (oDrVal["DEFAULT_VALUE"].ToString() != string.Empty)
                                    {
                                        iIsUnitWeight = 1;
                                        oDrPartDetails["UNIT_WEIGHT"] = oDrVal["DEFAULT_VALUE"];
                                    }
                                    break;

                                case "WEIGHT_UOM":
                                    if (oDrVal["DEFAULT_VALUE"].ToString() != string.Empty)
                                    {
                                        iIsWeightUOM = 1;
                                        oDrPartDetails["WEIGHT_UOM"] = oDrVal["DEFAULT_VALUE_INTERNAL"];
                                    }
                                    break;

                                case "IS_DESIGN_DRIVEN":

                                    // Only the exact, case-sensitive text "Yes" gives 1; any other
                                    // value, including an empty one, gives 0. The same rule holds
                                    // for each of the Yes/No flags below.
                                    if (oDrVal["DEFAULT_VALUE"].ToString().Equals("Yes"))
                                        oDrPartDetails["IS_DESIGN_DRIVEN"] = 1;
                                    else
                                        oDrPartDetails["IS_DESIGN_DRIVEN"] = 0;

                                    break;

                                case "IS_CONFIGURABLE":
                                    if (oDrVal["DEFAULT_VALUE"].ToString().Equals("Yes"))
                                        oDrPartDetails["IS_CONFIGURABLE"] = 1;
                                    else
                                        oDrPartDetails["IS_CONFIGURABLE"] = 0;

                                    break;

                                case "IS_APPROVAL_REQD":
                                    if (oDrVal["DEFAULT_VALUE"].ToString().Equals("Yes"))
                                        oDrPartDetails["IS_APPROVAL_REQD"] = 1;
                                    else
                                        oDrPartDetails["IS_APPROVAL_REQD"] = 0;

                                    break;

                                case "IS_CIR_REF_REQD":
                                    if (oDrVal["DEFAULT_VALUE"].ToString().Equals("Yes"))
                                        oDrPartDetails["IS_CIR_REF_REQD"] = 1;
                                    else
                                        oDrPartDetails["IS_CIR_REF_REQD"] = 0;
                                    break;

                                case "IS_ASSEMBLY":
                                    if (oDrVal["DEFAULT_VALUE"].ToString().Equals("Yes"))
                                        oDrPartDetails["IS_ASSEMBLY"] = 1;
                                    else
                                        oDrPartDetails["IS_ASSEMBLY"] = 0;

                                    break;

                                case "IS_WF_REQD":
                                    if (oDrVal["DEFAULT_VALUE"].ToString().Equals("Yes"))
                                    {
                                        oDrPartDetails["IS_WF_REQD"] = 1;
                                        oDrPartDetails["WORK_FLOW_TEAM_CODE"] = sWFTEAMNAME;
                                        oDrPartDetails["WORK_FLOW_TEAM_ID"] = iWFTEAMID;
                                    }
                                    else
                                        oDrPartDetails["IS_WF_REQD"] = 0;

                                    break;

                                case "IS_ASSEMBLY_DRIVEN":

                                    if (oDrVal["DEFAULT_VALUE"].ToString().Equals("Yes"))
                                        oDrPartDetails["IS_ASSEMBLY_DRIVEN"] = 1;
                                    else
                                        oDrPartDetails["IS_ASSEMBLY_DRIVEN"] = 0;
                                    break;
                            }

                            // These two assignments run after the switch for every field row, so
                            // both columns always end up holding sWFTEAMNAME and iWFTEAMID,
                            // whatever the WORK_FLOW_TEAM_CODE or IS_WF_REQD cases wrote before.
                            oDrPartDetails["WORK_FLOW_TEAM_CODE"] = sWFTEAMNAME;
                            oDrPartDetails["WORK_FLOW_TEAM_ID"] = iWFTEAMID;

                        }// End for loop
                        // The revision series is taken from the first default-properties row.
                        // int.TryParse sets iRevSerId to 0 for text that is not a number, which
                        // leads to the configured fallback. When oDsDefaultProperties has no rows,
                        // neither lookup runs and iRevSerId keeps -1.
                        if (oDsDefaultProperties != null && oDsDefaultProperties.Tables.Count > 0 && oDsDefaultProperties.Tables[0].Rows.Count > 0)
                        {
                            int.TryParse(oDsDefaultProperties.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iRevSerId);                            
                            if (iRevSerId <= 0)
                            {
                                // Only iRevSerId is checked after this call, not its result code,
                                // so a failed lookup and a lookup that finds nothing both end in
                                // the M_7961 message.
                                iReturn = DefaultRevisionSeries(ref iRevSerId);
                                if (iRevSerId <= 0)
                                {
                                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7961"), (int)WMsg.CMessage.eMessageID.MC_CC_NA_WITH_PARA, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return -1;
                                }
                            }
                        }

                        // A weight UOM given without a unit weight is allowed; only the reverse
                        // case is rejected.
                        if (iIsUnitWeight == 1 && iIsWeightUOM == 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_3056"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return -1;
                        }

                        // CREATED_ON is read from GetDate again instead of reusing sDate from the
                        // END_OF_LIFE case, because that case runs only when the view has the
                        // field.
                        sDate = string.Empty;
                        iReturn = oTools.GetDate(ref sDate, ref sErrMsg);
                        if (iReturn != 1)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_5994"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return -1;
                        }
                        sDate = Convert.ToDateTime(sDate).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                        oDrPartDetails["CREATED_ON"] = sDate;

                        oDrPartDetails["REV_SERIES_ID"] = iRevSerId;
                        // A new part always starts at internal revision 0 and version 0, and
                        // IMAGE_ID is taken from the form's iImageFileId.
                        oDrPartDetails["INT_REV_NO"] = "0";
                        oDrPartDetails["INT_VER_NO"] = "0";
                        oDrPartDetails["IMAGE_ID"] = iImageFileId;
                    }

                    #region Shape Details...
                    // This section runs even when the view returned no field rows, and it checks
                    // only the SHAPE_CODE default of the current view.
                    DataRow[] drShapeProperties = oDsPartpropCommon.Tables[0].Select("FIELD_NAME = 'SHAPE_CODE' AND VIEW_ID = " + iCurrentViewID + " AND VIEW_TYPE =" + (iViewType));
                    if (drShapeProperties.Length > 0)
                    {
                        // An empty shape code discards any entered shape properties and conversion
                        // factors and nulls all nine dimension columns, so no dimensions are stored
                        // without a shape.
                        if (drShapeProperties[0]["DEFAULT_VALUE"].ToString() != string.Empty)
                        {
                            #region Set UOM Conversion Details...
                            // The first pass checks every mandatory shape property before the
                            // second pass writes any dimension, so one missing mandatory value
                            // stops the create with -1.
                            if (oDsShapeProperties != null && oDsShapeProperties.Tables.Count > 0 && oDsShapeProperties.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < oDsShapeProperties.Tables[0].Rows.Count; i++)
                                {
                                    oDrShapeProp = oDsShapeProperties.Tables[0].Rows[i];
                                    if (oDrShapeProp["COLUMN_VALUE"].ToString() == string.Empty && oDrShapeProp["IS_MANDATORY"].ToString() == "1")
                                    {
                                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1982"), (int)WMsg.CMessage.eMessageID.MC_CC_NA_WITH_PARA, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return -1;
                                    }
                                }
                                for (int i = 0; i < oDsShapeProperties.Tables[0].Rows.Count; i++)
                                {
                                    odrShapeVal = oDsShapeProperties.Tables[0].Rows[i];
                                    if (odrShapeVal["COLUMN_VALUE"].ToString() != string.Empty)
                                    {
                                        // Each VAR_SIZEn field maps to DIM_VALUE_n; for example, a
                                        // VAR_SIZE3 row with the value 12.5 sets DIM_VALUE_3 to
                                        // "12.5". Other field names are ignored, and empty values
                                        // leave their column as it is.
                                        if (odrShapeVal["FIELD_NAME"].ToString() == "VAR_SIZE1") oDrPartDetails["DIM_VALUE_1"] = odrShapeVal["COLUMN_VALUE"].ToString();
                                        else if (odrShapeVal["FIELD_NAME"].ToString() == "VAR_SIZE2") oDrPartDetails["DIM_VALUE_2"] = odrShapeVal["COLUMN_VALUE"].ToString();
                                        else if (odrShapeVal["FIELD_NAME"].ToString() == "VAR_SIZE3") oDrPartDetails["DIM_VALUE_3"] = odrShapeVal["COLUMN_VALUE"].ToString();
                                        else if (odrShapeVal["FIELD_NAME"].ToString() == "VAR_SIZE4") oDrPartDetails["DIM_VALUE_4"] = odrShapeVal["COLUMN_VALUE"].ToString();
                                        else if (odrShapeVal["FIELD_NAME"].ToString() == "VAR_SIZE5") oDrPartDetails["DIM_VALUE_5"] = odrShapeVal["COLUMN_VALUE"].ToString();
                                        else if (odrShapeVal["FIELD_NAME"].ToString() == "VAR_SIZE6") oDrPartDetails["DIM_VALUE_6"] = odrShapeVal["COLUMN_VALUE"].ToString();
                                        else if (odrShapeVal["FIELD_NAME"].ToString() == "VAR_SIZE7") oDrPartDetails["DIM_VALUE_7"] = odrShapeVal["COLUMN_VALUE"].ToString();
                                        else if (odrShapeVal["FIELD_NAME"].ToString() == "VAR_SIZE8") oDrPartDetails["DIM_VALUE_8"] = odrShapeVal["COLUMN_VALUE"].ToString();
                                        else if (odrShapeVal["FIELD_NAME"].ToString() == "VAR_SIZE9") oDrPartDetails["DIM_VALUE_9"] = odrShapeVal["COLUMN_VALUE"].ToString();
                                    }
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            oDsShapeProperties.Clear();
                            oDsConvTypeDetails.Clear();
                            oDrPartDetails["DIM_VALUE_1"] = DBNull.Value;
                            oDrPartDetails["DIM_VALUE_2"] = DBNull.Value;
                            oDrPartDetails["DIM_VALUE_3"] = DBNull.Value;
                            oDrPartDetails["DIM_VALUE_4"] = DBNull.Value;
                            oDrPartDetails["DIM_VALUE_5"] = DBNull.Value;
                            oDrPartDetails["DIM_VALUE_6"] = DBNull.Value;
                            oDrPartDetails["DIM_VALUE_7"] = DBNull.Value;
                            oDrPartDetails["DIM_VALUE_8"] = DBNull.Value;
                            oDrPartDetails["DIM_VALUE_9"] = DBNull.Value;
                        }
                    }
                    #endregion                    

                    // After this line the part row belongs to PartDetails, so the checks that
                    // follow leave the row in the table even when they return -1.
                    oDsPartDetails.Tables[0].Rows.Add(oDrPartDetails);

                    #region UOM Conversation Details...
                    // The conversion factor rows go into the second table from the query, renamed
                    // Conv_Type_Details. oDrPartDetails is reused here for those rows, so after
                    // this block it no longer points to the part row.
                    if (oDsPartDetails.Tables.Count > 1)
                    {
                        oDsPartDetails.Tables[1].TableName = "Conv_Type_Details";
                        if (oDsConvTypeDetails != null && oDsConvTypeDetails.Tables.Count > 0 && oDsConvTypeDetails.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < oDsConvTypeDetails.Tables[0].Rows.Count; i++)
                            {
                                oDrConvFact = oDsConvTypeDetails.Tables[0].Rows[i];

                                // Every conversion row is checked for a factor before any row is
                                // added, so the table is never filled only in part.
                                if (oDrConvFact["CON_FACT"].ToString() == string.Empty)
                                {
                                    MessageBox.Show(oTools.GetMessage("Failed to create part, some of the UOMs does not have conversion factor in the shape details. Please specify the conversion factor and try again.", (int)WMsg.CMessage.eMessageID.MC_CC_NA_WITH_PARA, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return -1;
                                }
                            }
                            for (int i = 0; i < oDsConvTypeDetails.Tables[0].Rows.Count; i++)
                            {
                                odrShapeVal = oDsConvTypeDetails.Tables[0].Rows[i];

                                oDrPartDetails = oDsPartDetails.Tables[1].NewRow();
                                oDrPartDetails["CON_ID"] = odrShapeVal["CON_ID"];
                                // CON_TYPE and CON_UOM go through CompileSQL, while CON_ID and
                                // CON_FACT are copied as they are.
                                oDrPartDetails["CON_TYPE"] = oTools.CompileSQL(odrShapeVal["CON_TYPE"].ToString());
                                oDrPartDetails["CON_UOM"] = oTools.CompileSQL(odrShapeVal["CON_UOM"].ToString());
                                oDrPartDetails["CON_FACT"] = odrShapeVal["CON_FACT"];

                                oDsPartDetails.Tables[1].Rows.Add(oDrPartDetails);
                            }
                        }
                    }
                    #endregion                    

                    #region Vendors Details
                    if (oDsVendor != null && oDsVendor.Tables.Count > 0)
                    {
                        // The vendor table is renamed before the merge so that it goes into
                        // oDsPartDetails as PART_VENDORS.
                        oDsVendor.Tables[0].TableName = "PART_VENDORS";
                        oDsPartDetails.Merge(oDsVendor.Tables[0]);
                    }
                    // AcceptChanges marks every row in oDsPartDetails as Unchanged, including the
                    // part, conversion and vendor rows added above, so any later code that looks
                    // for rows in the Added state will not find them.
                    oDsPartDetails.AcceptChanges();
                    #endregion Vendors Details

                    #region Custom Properties...
                    // Fields with IS_CUSTOM = 1 are custom properties; each default goes into
                    // CHAR_VALUE of the first oDsCustom row with the same FIELD_NAME, and fields
                    // with no match are skipped.
                    DataRow[] drCustomValues = oDsPartpropCommon.Tables[0].Select("IS_CUSTOM = 1 AND VIEW_ID = " + iCurrentViewID + " AND VIEW_TYPE = " + iViewType);
                    oDrVal = oDsPartpropCommon.Tables[0].NewRow();

                    if (drCustomValues.Length > 0)
                    {
                        for (int i = 0; i < drCustomValues.Length; i++)
                        {
                            oDrVal = drCustomValues[i];
                            DataRow[] drDetails = oDsCustom.Tables[0].Select("FIELD_NAME = '" + oDrVal["FIELD_NAME"] + "'");
                            if (drDetails.Length > 0)
                            {
                                drDetails[0]["CHAR_VALUE"] = oDrVal["DEFAULT_VALUE"];
                            }
                        }
                        oDsCustom.AcceptChanges();
                    }
                    #endregion                    

                    #region Workflow Details...
                    // An old ManualWorkFlow table is removed first, because merging into an
                    // existing table of that name would add to its rows from an earlier call
                    // instead of replacing them.
                    if (oDsPartDetails.Tables.Contains("ManualWorkFlow"))
                    {
                        oDsPartDetails.Tables.Remove("ManualWorkFlow");
                        oDsPartDetails.AcceptChanges();
                    }
                    if (oDsMFUsers != null && oDsMFUsers.Tables.Count > 0 && oDsMFUsers.Tables[0].Rows.Count > 0)
                    {
                        DataTable dtWorkFlow = new DataTable();
                        // A copy is merged so that oDsMFUsers itself is left unchanged when the
                        // table is renamed.
                        dtWorkFlow = oDsMFUsers.Tables[0].Copy();
                        dtWorkFlow.TableName = "ManualWorkFlow";
                        oDsPartDetails.Merge(dtWorkFlow);
                    }
                    #endregion                                        

                    #region Attribute Details...
                    drCustomValues = null;
                    // Fields with IS_CUSTOM = 2 are attributes; they are matched to oDsAttribute
                    // by ATTRIBUTE_NAME, and the default goes into that row's DEFAULT_VALUE.
                    drCustomValues = oDsPartpropCommon.Tables[0].Select("IS_CUSTOM = 2 AND VIEW_ID = " + iCurrentViewID + " AND VIEW_TYPE = " + iViewType);
                    oDrVal = oDsPartpropCommon.Tables[0].NewRow();

                    if (drCustomValues.Length > 0)
                    {
                        for (int i = 0; i < drCustomValues.Length; i++)
                        {
                            oDrVal = drCustomValues[i];
                            DataRow[] drDetails = oDsAttribute.Tables[0].Select("ATTRIBUTE_NAME = '" + oDrVal["FIELD_NAME"] + "'");
                            if (drDetails.Length > 0)
                            {
                                drDetails[0]["DEFAULT_VALUE"] = oDrVal["DEFAULT_VALUE"];
                            }
                        }
                        oDsAttribute.AcceptChanges();
                    }
                    #endregion
                }
                // The caller gets 1 only when every check passed or when the schema read returned
                // no tables.
                return 1;
            }
            catch (Exception ex)
            {
                // Logging has its own try block so that a failure while writing the log cannot
                // stop the error message from showing.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message,"", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return -1;
            }
            finally
            {
                sErrMsg = null;
                sSQL = null;
                oPartMaster = null;
            }
        }

        /// <summary>
        /// Reads REV_SERIES_ID from the first CONFIG_PART row through the native connection into
        /// riRevSerId. If the query fails, returns no rows or gives an empty value, riRevSerId is
        /// left unchanged and the method still returns 1. It returns -1 only when an exception is
        /// thrown, for example when the value cannot be converted to an integer, and the caller
        /// then checks riRevSerId rather than this result.
        /// </summary>
        private int DefaultRevisionSeries(ref int riRevSerId)
        {
            string[] sSQL = new string[1];
            string sErrMsg = "";
            int iReturn = -1;
            int iRead = -1;
            DataSet MydataSet = new DataSet();
            try
            {
                sSQL[0] = "*, SELECT REV_SERIES_ID  FROM CONFIG_PART ";
                iReturn = oTools.GetData(oTools.Native, sSQL, ref MydataSet, ref sErrMsg);
                if (iReturn == 1)
                {
                    if (MydataSet != null && MydataSet.Tables.Count != 0 && MydataSet.Tables[0].Rows.Count != 0)
                    {
                        // A DBNull cell gives an empty string from ToString, so the empty-string
                        // test also covers a NULL column.
                        if (MydataSet.Tables[0].Rows[0]["REV_SERIES_ID"] != null && MydataSet.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != string.Empty)
                        {
                            riRevSerId = Convert.ToInt32(MydataSet.Tables[0].Rows[0]["REV_SERIES_ID"]);
                        }
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch { }
                return -1;
            }
            finally
            {
                // The data set is disposed in finally, so it is released on the success path and
                // the exception path alike.
                MydataSet.Dispose();
                MydataSet = null;
                sSQL = null;
            }
        }//End DefaultRevisionSeries
        #endregion Events...

    }
}
