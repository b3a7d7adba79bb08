/*
 * Copies an existing part's stored details into the form's editable field rows so that a new part
 * can start from them. FillDataForPaste loads the source part identified by iPartID, then walks
 * the common property table oDsPartpropCommon and, field by field, writes the display text into
 * DEFAULT_VALUE and, where one exists, the code or id into DEFAULT_VALUE_INTERNAL. Each group of
 * fields is copied only when its paste flag (iBasicDetails, iShapeDetails, iSourceDetail,
 * iDocument, iCustomDetails) equals 1. Vendors, documents and conversion types go into separate
 * form-level DataSets. Custom values and object attribute values are applied after the field
 * switch, so they overwrite any matching rows it filled. Any failure is logged, shown to the user
 * and rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Shared;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraLayout.Utils;
using NumberGenerator;
using LevelManager;
using FileManager;
using Workflow;
using WBizLogics;
using WMstLogics;
using CustomProperties;
using DevExpress.Data.Filtering;
using System.Data.SqlClient;
namespace PartMaster
{
    public partial class frmPartMaster : System.Windows.Forms.Form
    {
        //Procedure Called From frmPartList to Fill Data For Paste Details
        public void FillDataForPaste()
        {
            int iView = -1;

            // Receives the error text from each business and data call, and becomes the exception
            // message whenever one of those calls reports failure.
            string sMessage = string.Empty;
            // One-element query array in the shape oTools.GetData expects; it is filled only in
            // the basic-details attribute step further down.
            string[] strSelectionQuery = new string[1];

            CPartMaster oPartMaster = new CPartMaster();
            CShapeMaster oShapeMaster = new CShapeMaster();
            // The custom-property helper shares the form's oTools instance, which is passed by
            // reference.
            Custom oCustomProperties = new Custom(ref oTools);

            // Starts at INT_ERROR, so only the value returned by GetPartDetails decides whether
            // the method goes on.
            CEnum.ReturnCodes eRetCode = CEnum.ReturnCodes.INT_ERROR;
            DataSet oAttributeDS = new DataSet();

            DataRow oRow = null;

            DataRow[] arrRows;

            String sValueString = null;

            string attributeName = string.Empty;

            // int.TryParse writes 0 into this variable when INT_REV_NO does not parse, so the -1
            // start value lasts only until the first TryParse runs.
            int iPartIntRevNo = -1;

            // Both DataSets are recreated on every call, so vendors or documents from an earlier
            // paste never carry over; the Contains checks further down only guard within this
            // call.
            oDsVendor = new DataSet();
            oDsDocDetails = new DataSet();

            try
            {
                // Cleared before the fetch because GetPartDetails fills it by reference; it is
                // cleared again once the paste is finished.
                oDsPartDetails = null;
                eRetCode = oPartMaster.GetPartDetails(iPartID, ref oDsPartDetails, ref sMessage);
                // Only INT_ERROR aborts here. Any other return code goes on, and a null or empty
                // result just skips all the copying below.
                if (eRetCode == CEnum.ReturnCodes.INT_ERROR)
                {
                    throw new Exception(sMessage);
                }
                // Runs as soon as the fetch succeeds, before and regardless of whether any detail
                // rows came back.
                GetProjectIDToFill();

                if (oDsPartDetails != null)
                {
                    if (oDsPartDetails.Tables.Count > 0)
                    {
                        // Everything below reads only Rows[0] of the first table, which carries
                        // the part's header values.
                        if (oDsPartDetails.Tables[0].Rows.Count > 0)
                        {

                            if (oDsPartpropCommon != null && oDsPartpropCommon.Tables.Count > 0)
                            {
                                for (int i = 0; i < oDsPartpropCommon.Tables[0].Rows.Count; i++)
                                {
                                    oRow = oDsPartpropCommon.Tables[0].Rows[i];
                                    // Each common row is matched by FIELD_NAME. Names not listed
                                    // in this switch keep their current values. DEFAULT_VALUE
                                    // holds the text the user sees, and DEFAULT_VALUE_INTERNAL
                                    // holds the id or code behind it; for example, UOM shows the
                                    // UOM text but stores UOM_CODE.
                                    switch (oRow["FIELD_NAME"].ToString())
                                    {
                                        case "PART_DESC":
                                            if (iBasicDetails == 1)
                                            {
                                                oRow["DEFAULT_VALUE"] = oDsPartDetails.Tables[0].Rows[0]["PART_DESC"].ToString();
                                            }
                                            break;
                                        case "PART_LONG_DESC":
                                            if (iBasicDetails == 1)
                                            {
                                                oRow["DEFAULT_VALUE"] = oDsPartDetails.Tables[0].Rows[0]["PART_LONG_DESC"].ToString();
                                            }
                                            break;
                                        case "UOM":
                                            if (iBasicDetails == 1)
                                            {
                                                oRow["DEFAULT_VALUE"] = oDsPartDetails.Tables[0].Rows[0]["UOM"].ToString();
                                                oRow["DEFAULT_VALUE_INTERNAL"] = oDsPartDetails.Tables[0].Rows[0]["UOM_CODE"].ToString();
                                            }
                                            break;
                                        case "COST":
                                            if (iBasicDetails == 1)
                                            {
                                                oRow["DEFAULT_VALUE"] = oDsPartDetails.Tables[0].Rows[0]["COST"].ToString();
                                            }
                                            break;
                                        case "EXTERNAL_REV_NO":
                                            if (iBasicDetails == 1)
                                            {
                                                oRow["DEFAULT_VALUE"] = oDsPartDetails.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                                            }
                                            break;
                                        case "END_OF_LIFE":
                                            if (iBasicDetails == 1)
                                            {
                                                // Date fields are overwritten only when the source
                                                // value is neither DBNull nor empty, so the row's
                                                // existing default stays in place otherwise.
                                                if ((oDsPartDetails.Tables[0].Rows[0]["END_OF_LIFE"] != DBNull.Value) && (oDsPartDetails.Tables[0].Rows[0]["END_OF_LIFE"].ToString() != ""))
                                                {
                                                    oRow["DEFAULT_VALUE"] = oDsPartDetails.Tables[0].Rows[0]["END_OF_LIFE"].ToString();
                                                }
                                            }
                                            break;
                                        case "VALID_FROM":
                                            if (iBasicDetails == 1)
                                            {
                                                if ((oDsPartDetails.Tables[0].Rows[0]["VALID_FROM"] != DBNull.Value) && (oDsPartDetails.Tables[0].Rows[0]["VALID_FROM"].ToString() != ""))
                                                {
                                                    oRow["DEFAULT_VALUE"] = oDsPartDetails.Tables[0].Rows[0]["VALID_FROM"].ToString();
                                                }
                                            }
                                            break;
                                        case "CLBTR_PART_NO":
                                            if (iBasicDetails == 1)
                                            {
                                                oRow["DEFAULT_VALUE"] = oDsPartDetails.Tables[0].Rows[0]["CLBTR_PART_NO"].ToString();
                                            }
                                            break;
                                        case "UNIT_WEIGHT":
                                            if (iBasicDetails == 1)
                                            {
                                                oRow["DEFAULT_VALUE"] = oDsPartDetails.Tables[0].Rows[0]["UNIT_WEIGHT"].ToString();
                                            }
                                            break;
                                        case "WEIGHT_UOM":
                                            if (iBasicDetails == 1)
                                            {
                                                // The weight unit shows WEIGHT_UOM_DESC and stores
                                                // the WEIGHT_UOM code internally, the same
                                                // display/internal split used for UOM.
                                                oRow["DEFAULT_VALUE"] = oDsPartDetails.Tables[0].Rows[0]["WEIGHT_UOM_DESC"].ToString();
                                                oRow["DEFAULT_VALUE_INTERNAL"] = oDsPartDetails.Tables[0].Rows[0]["WEIGHT_UOM"].ToString();
                                            }
                                            break;
                                        case "ORDER_ID":
                                            if (iBasicDetails == 1)
                                            {
                                                // Order No is kept as text: when Process is used to combine some columns, it will be of string type
                                                oRow["DEFAULT_VALUE"] = oDsPartDetails.Tables[0].Rows[0]["ORDER_NO"].ToString();

                                            }
                                            break;
                                        case "MANUFACTURER_PART_NO":
                                            if (iBasicDetails == 1)
                                            {
                                                oRow["DEFAULT_VALUE"] = oDsPartDetails.Tables[0].Rows[0]["MANUFACTURER_PART_NO"].ToString();
                                            }
                                            break;
                                        case "PART_TYPE_CODE":
                                            if (iBasicDetails == 1)
                                            {
                                                // The part type is copied only when PART_TYPE_CODE
                                                // has a value. Its internal value is PART_TYPE_ID,
                                                // not the code.
                                                if ((oDsPartDetails.Tables[0].Rows[0]["PART_TYPE_CODE"] != DBNull.Value) && (oDsPartDetails.Tables[0].Rows[0]["PART_TYPE_CODE"].ToString() != ""))
                                                {
                                                    oRow["DEFAULT_VALUE"] = oDsPartDetails.Tables[0].Rows[0]["PART_TYPE_CODE"].ToString();
                                                    oRow["DEFAULT_VALUE_INTERNAL"] = oDsPartDetails.Tables[0].Rows[0]["PART_TYPE_ID"].ToString();
                                                }
                                            }
                                            break;
                                        case "SHAPE_CODE":
                                            // Shape fields are gated by iShapeDetails, not
                                            // iBasicDetails, so shape data can be pasted on its
                                            // own.
                                            if (iShapeDetails == 1)
                                            {
                                                // The presence test is on SHAPE_ID, but the
                                                // displayed value is SHAPE_CODE. int.Parse throws on
                                                // a non-numeric SHAPE_ID, and the outer catch
                                                // handles that exception. The form fields sShapeCode
                                                // and iShapeID are set before FillShapeDetail
                                                // receives the details.
                                                if ((oDsPartDetails.Tables[0].Rows[0]["SHAPE_ID"] != DBNull.Value) && (oDsPartDetails.Tables[0].Rows[0]["SHAPE_ID"].ToString() != ""))
                                                {
                                                    sShapeCode = oDsPartDetails.Tables[0].Rows[0]["SHAPE_CODE"].ToString();
                                                    iShapeID = int.Parse(oDsPartDetails.Tables[0].Rows[0]["SHAPE_ID"].ToString());
                                                    oRow["DEFAULT_VALUE"] = sShapeCode;
                                                    oRow["DEFAULT_VALUE_INTERNAL"] = iShapeID;
                                                    FillShapeDetail(ref oDsPartDetails);
                                                }

                                                // When the fetched details already carry a
                                                // Conv_Type_Details table with rows, those rows are
                                                // merged into a brand-new oDsConvTypeDetails, which
                                                // replaces any earlier one.
                                                if (oDsPartDetails.Tables.Contains("Conv_Type_Details")
                                                    && oDsPartDetails.Tables["Conv_Type_Details"] != null
                                                    && oDsPartDetails.Tables["Conv_Type_Details"].Rows.Count > 0)
                                                {
                                                    oDsConvTypeDetails = new DataSet();
                                                    oDsConvTypeDetails.Merge(oDsPartDetails.Tables["Conv_Type_Details"]);
                                                }
                                                else
                                                {
                                                    //Conv type details is null or doesn't have rows.
                                                    if (oRow["DEFAULT_VALUE"].ToString() != string.Empty)
                                                    {
                                                        oShapeMaster.GetConversionTypes(Convert.ToInt32(oRow["DEFAULT_VALUE_INTERNAL"].ToString()), ref oDsConvTypeDetails, ref sMessage);
                                                    }

                                                    // The fetched table is attached to the part details
                                                    // only when it has rows. Any existing
                                                    // Conv_Type_Details table is removed first and the
                                                    // fetched table renamed, so the fetched rows replace
                                                    // that table rather than being merged into it.
                                                    if (oDsConvTypeDetails != null && oDsConvTypeDetails.Tables.Count > 0 && oDsConvTypeDetails.Tables[0].Rows.Count > 0)
                                                    {
                                                        if (oDsPartDetails.Tables.Contains("Conv_Type_Details"))
                                                            oDsPartDetails.Tables.Remove(oDsPartDetails.Tables["Conv_Type_Details"]);
                                                        oDsConvTypeDetails.Tables[0].TableName = "Conv_Type_Details";
                                                        oDsPartDetails.Merge(oDsConvTypeDetails.Tables[0]);
                                                    }
                                                }
                                            }
                                            break;

                                        case "SOURCE_NAME":
                                            if (iSourceDetail == 1)
                                            {
                                                // Source fields are gated by iSourceDetail. If
                                                // SOURCE_ID is not numeric, TryParse sets iSourceID
                                                // to 0.
                                                if ((oDsPartDetails.Tables[0].Rows[0]["SOURCE_ID"] != DBNull.Value) && (oDsPartDetails.Tables[0].Rows[0]["SOURCE_ID"].ToString() != ""))
                                                {
                                                    int.TryParse(oDsPartDetails.Tables[0].Rows[0]["SOURCE_ID"].ToString(), out iSourceID);
                                                    sSourceName = oDsPartDetails.Tables[0].Rows[0]["SOURCE_NAME"].ToString();
                                                    oRow["DEFAULT_VALUE"] = sSourceName;
                                                    oRow["DEFAULT_VALUE_INTERNAL"] = iSourceID;
                                                    //Create a DataSet for Vendors for Displaying in Grid
                                                    if (!oDsVendor.Tables.Contains("PART_VENDORS"))
                                                    {
                                                        oDsVendor.Tables.Add(oDsPartDetails.Tables["PART_VENDORS"].Copy());
                                                    }
                                                }

                                            }
                                            break;

                                        case "IS_DESIGN_DRIVEN":
                                            if (iBasicDetails == 1)
                                            {
                                                // Yes/No flags keep the raw value internally and
                                                // show "Yes" only for exactly "1". For example, "0",
                                                // "True" or an empty value (DBNull gives "") all
                                                // display "No".
                                                oRow["DEFAULT_VALUE_INTERNAL"] = oDsPartDetails.Tables[0].Rows[0]["IS_DESIGN_DRIVEN"].ToString();
                                                if (oDsPartDetails.Tables[0].Rows[0]["IS_DESIGN_DRIVEN"].ToString().Equals("1"))
                                                {
                                                    oRow["DEFAULT_VALUE"] = "Yes";
                                                }
                                                else
                                                {
                                                    oRow["DEFAULT_VALUE"] = "No";
                                                }
                                            }
                                            break;
                                        case "IS_CONFIGURABLE":
                                            if (iBasicDetails == 1)
                                            {
                                                oRow["DEFAULT_VALUE_INTERNAL"] = oDsPartDetails.Tables[0].Rows[0]["IS_CONFIGURABLE"].ToString();
                                                if (oDsPartDetails.Tables[0].Rows[0]["IS_CONFIGURABLE"].ToString().Equals("1"))
                                                {
                                                    oRow["DEFAULT_VALUE"] = "Yes";
                                                }
                                                else
                                                {
                                                    oRow["DEFAULT_VALUE"] = "No";
                                                }
                                            }
                                            break;
                                        case "IS_APPROVAL_REQD":
                                            if (iBasicDetails == 1)
                                            {
                                                oRow["DEFAULT_VALUE_INTERNAL"] = oDsPartDetails.Tables[0].Rows[0]["IS_APPROVAL_REQD"].ToString();
                                                if (oDsPartDetails.Tables[0].Rows[0]["IS_APPROVAL_REQD"].ToString().Equals("1"))
                                                {
                                                    oRow["DEFAULT_VALUE"] = "Yes";
                                                }
                                                else
                                                {
                                                    oRow["DEFAULT_VALUE"] = "No";
                                                }
                                            }
                                            break;
                                        case "IS_CIR_REF_REQD":
                                            if (iBasicDetails == 1)
                                            {
                                                oRow["DEFAULT_VALUE_INTERNAL"] = oDsPartDetails.Tables[0].Rows[0]["IS_CIR_REF_REQD"].ToString();
                                                if (oDsPartDetails.Tables[0].Rows[0]["IS_CIR_REF_REQD"].ToString().Equals("1"))
                                                {
                                                    oRow["DEFAULT_VALUE"] = "Yes";
                                                }
                                                else
                                                {
                                                    oRow["DEFAULT_VALUE"] = "No";
                                                }
                                            }
                                            break;
                                        case "IS_ASSEMBLY":
                                            if (iBasicDetails == 1)
                                            {
                                                oRow["DEFAULT_VALUE_INTERNAL"] = oDsPartDetails.Tables[0].Rows[0]["IS_ASSEMBLY"].ToString();
                                                if (oDsPartDetails.Tables[0].Rows[0]["IS_ASSEMBLY"].ToString().Equals("1"))
                                                {
                                                    oRow["DEFAULT_VALUE"] = "Yes";
                                                }
                                                else
                                                {
                                                    oRow["DEFAULT_VALUE"] = "No";
                                                }
                                            }
                                            break;
                                        case "IS_WF_REQD":
                                            if (iBasicDetails == 1)
                                            {
                                                oRow["DEFAULT_VALUE_INTERNAL"] = oDsPartDetails.Tables[0].Rows[0]["IS_WF_REQD"].ToString();
                                                if (oDsPartDetails.Tables[0].Rows[0]["IS_WF_REQD"].ToString().Equals("1"))
                                                {
                                                    oRow["DEFAULT_VALUE"] = "Yes";
                                                    // Besides setting the text, the workflow flag also
                                                    // enables or disables the workflow options panel so
                                                    // the panel matches the pasted value.
                                                    pnlWorkflowOPtions.Enabled = true;
                                                }
                                                else
                                                {
                                                    oRow["DEFAULT_VALUE"] = "No";
                                                    pnlWorkflowOPtions.Enabled = false;
                                                }
                                            }
                                            break;
                                        case "IS_ASSEMBLY_DRIVEN":
                                            if (iBasicDetails == 1)
                                            {
                                                oRow["DEFAULT_VALUE_INTERNAL"] = oDsPartDetails.Tables[0].Rows[0]["IS_ASSEMBLY_DRIVEN"].ToString();
                                                if (oDsPartDetails.Tables[0].Rows[0]["IS_ASSEMBLY_DRIVEN"].ToString().Equals("1"))
                                                {
                                                    oRow["DEFAULT_VALUE"] = "Yes";
                                                }
                                                else
                                                {
                                                    oRow["DEFAULT_VALUE"] = "No";
                                                }
                                            }
                                            break;
                                    }
                                    // Commits each row's edits before the next row, so the table's
                                    // rows are left in the Unchanged state rather than Modified.
                                    oDsPartpropCommon.Tables[0].AcceptChanges();
                                }

                            }
                            if (iGenealogy == 1)
                            {
                            }
                            //If Paste option is Checked for Document, then oDsPartDetails will contain Document Details
                            if (iDocument == 1)
                            {
                                // Documents are copied only when the fetched details contain a
                                // Doc_Details table. The table is copied for the same single-owner
                                // reason as the vendors.
                                if (oDsPartDetails != null)
                                {
                                    if (oDsPartDetails.Tables.Contains("Doc_Details"))
                                    {
                                        if (!oDsDocDetails.Tables.Contains("Doc_Details"))
                                        {
                                            oDsDocDetails.Tables.Add(oDsPartDetails.Tables["Doc_Details"].Copy());
                                        }
                                    }
                                }
                            }
                            // This must run before the custom values are fetched, because
                            // ShowCustomCharValues below reads iPartGenKey. Without genealogy the
                            // key is -1 while the form opens (iCallFor 3), so custom values are
                            // looked up by part ID and revision alone; a node picked later is kept.
                            if (iGenealogy != 1 && iCallFor == 3)
                            {
                                iPartGenKey = -1;
                            }

                            //If Paste option is Checked for Custom Details, then Fetch the Custom values of the Selected part
                            if (iCustomDetails == 1)
                            {
                                // The source part's internal revision is read here, together with
                                // iPartGenKey and iPartID, to locate the custom values.
                                int.TryParse(oDsPartDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iPartIntRevNo);
                                // The dialog flag is turned off before ShowCustomCharValues fills
                                // oDsCustom by reference. Its message goes into sMessage, but no
                                // return code is checked here.
                                oCustomProperties.OpenShowDialogue = false;
                                //Show the custom values for the ePart in the General View
                               oCustomProperties.ShowCustomCharValues(iPartGenKey, iPartID, 2, iPartIntRevNo, ref oDsCustom, 1, 1, false, ref sMessage, false);
                                // FillCustomProperties is called with the basic view id only when
                                // the form is currently on another view, so the basic view's rows
                                // are in place before values are copied into them.
                                if (iCurrentViewID != iBasicViewID)
                                {
                                    FillCustomProperties(iBasicViewID);
                                }
                                if (oDsCustom != null)
                                {
                                    if (oDsCustom.Tables.Count > 0)
                                    {
                                        if (oDsCustom.Tables[0].Rows.Count > 0)
                                        {
                                            // Each custom value overwrites DEFAULT_VALUE on every
                                            // common row with the same FIELD_NAME. A value whose
                                            // name matches no row is dropped, and duplicate names
                                            // all receive it. For example, a custom row with
                                            // FIELD_NAME "FINISH" and CHAR_VALUE "Matt" sets
                                            // "Matt" on each "FINISH" row.
                                            for (int i = 0; i < oDsCustom.Tables[0].Rows.Count; i++)
                                            {
                                                oRow = oDsCustom.Tables[0].Rows[i];
                                                arrRows = oDsPartpropCommon.Tables[0].Select("FIELD_NAME = '" + oRow["FIELD_NAME"] + "'");
                                                for (int j = 0; j < arrRows.Length; j++)
                                                {
                                                    arrRows[j]["DEFAULT_VALUE"] = oRow["CHAR_VALUE"];
                                                }
                                            }
                                            // Committed once, after all custom values have been
                                            // applied.
                                            oDsPartpropCommon.Tables[0].AcceptChanges();
                                        }
                                    }
                                }
                            }
                            //If Paste option is Checked for Basic Details, then Fetch the Attribute Values of the Selected part
                            if (iBasicDetails == 1)
                            {
                                // The revision is read again here because this step runs even when
                                // the custom step is skipped.
                                int.TryParse(oDsPartDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iPartIntRevNo);
                                strSelectionQuery[0] = "*,select * from OBJECT_ATTRIBUTE_VALUES where OBJECT_ID = " + iPartID;
                                // GetData reports success only as 1. Any other result aborts the
                                // paste with the returned message.
                                if (oTools.GetData(oTools.Native, strSelectionQuery, ref oAttributeDS, ref sMessage) != 1)
                                {
                                    throw new Exception(sMessage);
                                }

                                // Attributes are copied only when the form's attribute definitions
                                // (oDsAttribute) and the fetched value row both have rows.
                                // Otherwise nothing changes.
                                if (oDsAttribute != null && oDsAttribute.Tables.Count > 0 && oDsAttribute.Tables[0].Rows.Count > 0)
                                {
                                    if (oAttributeDS != null)
                                    {
                                        if (oAttributeDS.Tables.Count > 0)
                                        {
                                            if (oAttributeDS.Tables[0].Rows.Count > 0)
                                            {
                                                for (int i = 0; i < oDsAttribute.Tables[0].Rows.Count; i++)
                                                {
                                                    oRow = oDsAttribute.Tables[0].Rows[i];
                                                    attributeName = oRow["ATTRIBUTE_NAME"].ToString().Trim();
                                                    // Attribute values are stored as columns on a single
                                                    // row, so each trimmed ATTRIBUTE_NAME is used as a
                                                    // column name on Rows[0]. For example, "COLOR "
                                                    // reads column "COLOR". A name with no matching
                                                    // column throws into the catch.
                                                    oRow["DEFAULT_VALUE"] = oAttributeDS.Tables[0].Rows[0][attributeName].ToString();
                                                }
                                                // The values read from the part are committed on the
                                                // attribute definitions before the second pass
                                                // pushes them into the common property rows.
                                                oDsAttribute.AcceptChanges();
                                                for (int i = 0; i < oDsAttribute.Tables[0].Rows.Count; i++)
                                                {
                                                    oRow = oDsAttribute.Tables[0].Rows[i];
                                                    // This second pass copies each attribute's new
                                                    // DEFAULT_VALUE into every common row whose
                                                    // FIELD_NAME equals the attribute name, overwriting
                                                    // anything the switch wrote earlier for that field.
                                                    arrRows = oDsPartpropCommon.Tables[0].Select("FIELD_NAME = '" + oRow["ATTRIBUTE_NAME"] + "'");
                                                    for (int j = 0; j < arrRows.Length; j++)
                                                    {
                                                        arrRows[j]["DEFAULT_VALUE"] = oRow["DEFAULT_VALUE"];
                                                    }
                                                }
                                                oDsPartpropCommon.Tables[0].AcceptChanges();
                                                oDsPartpropCommon.Tables[0].AcceptChanges();
                                            }
                                        }
                                    }
                                }
                            }
                            // The fetched details are dropped once the copying is done, so the
                            // next call always refetches. The vendor, document and conversion
                            // DataSets built above stay on the form.
                            oDsPartDetails = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging has its own try/catch so that a failure while logging cannot replace the
                // original error.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FillDataForPaste", this.Name, "PartMaster");
                }
                catch { }
                // The user sees only the short message. The bare throw then rethrows the original
                // exception with its stack trace intact, so the caller still has to handle it.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                throw;
            }
            finally
            {
                // Runs on every path, including the rethrow, and releases only these local
                // helpers; the form-level data filled above is left as it is.
                oPartMaster = null;
                oShapeMaster = null;
                strSelectionQuery = null;
            }
        }

    }
}
