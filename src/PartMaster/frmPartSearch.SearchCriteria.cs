/*
 * Builds and resets the search criteria that the part search form shows in two grids. One grid
 * lists fixed part properties as NAME, FIELD and VALUE rows, and the other lists custom properties
 * loaded for a genealogy key. FillWrenchSerachCriteria creates the fixed-property table in
 * oDsLocal and fills in defaults from form state. ShowCustomPropertyList loads the custom
 * properties into oDsCustomProperties. ShowOpenSaveSearch either writes both tables out as a saved
 * search or reads a saved search back into them, matching on the FIELD and CHAR_ID/CLASS_ID keys.
 * ClearUI blanks both tables and the result views, and IsEmptySearch reports whether any criterion
 * still holds a value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Columns.Compatible;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace PartMaster
{
    public partial class frmPartSearch : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds the fixed-property criteria table from scratch, writes its defaults and binds
        /// it to grdWrenchProperty through gridView1. Each row pairs a display label (NAME) with a
        /// key (FIELD). The FIELD text is the key that ShowOpenSaveSearch saves as CONTROL_NAME and
        /// matches against SEARCH_LOCATION when loading, so renaming a FIELD breaks that matching.
        /// </summary>
        private void FillWrenchSerachCriteria()
        {
            // Replacing oDsLocal discards any values the user had typed, so calling this again
            // resets the whole criteria grid.
            oDsLocal = null;
            oDsLocal = new System.Data.DataSet();

            // The three columns are added without a type, so they hold strings, and every VALUE
            // starts as DBNull until set below.
            oDsLocal.Tables.Add();
            oDsLocal.Tables[0].Columns.Add("NAME");
            oDsLocal.Tables[0].Columns.Add("FIELD");
            oDsLocal.Tables[0].Columns.Add("VALUE");

            // AcceptChanges after each Add marks the rows Unchanged; the default values written in
            // the loop further down come after the last call, so those rows end up Modified.
            oDsLocal.AcceptChanges();

            // Rows appear in the grid in the order they are added here, because the DefaultView
            // bound at the end has no sort.
            System.Data.DataRow oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Part Number";
            oRow["FIELD"] = "PART_NO";
            oDsLocal.Tables[0].Rows.Add(oRow);


            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Part Description";
            oRow["FIELD"] = "PART_DESC";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Part Long Description";
            oRow["FIELD"] = "PART_LONG_DESC";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();

            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Part Status";
            oRow["FIELD"] = "PART_STATUS";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Plant Code";
            oRow["FIELD"] = "PLANT_CODE";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Extended Status";
            oRow["FIELD"] = "EXTENDED_STATUS";
            oDsLocal.Tables[0].Rows.Add(oRow);


            oDsLocal.AcceptChanges();

            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Created From";
            oRow["FIELD"] = "CREATED_START";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Created To";
            oRow["FIELD"] = "CREATED_END";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Revision Number";
            oRow["FIELD"] = "USER_REV_NO";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Genealogy";
            oRow["FIELD"] = "GENO_KEY";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Personal Folders";
            oRow["FIELD"] = "PERSONAL_FOLDERS";
            oDsLocal.Tables[0].Rows.Add(oRow);

            //Basic Properties

            oDsLocal.AcceptChanges();

            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Part Type";
            oRow["FIELD"] = "PART_TYPE_CODE";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "UOM";
            oRow["FIELD"] = "UOM";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Shape";
            oRow["FIELD"] = "SHAPE_CODE";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Source Name";
            oRow["FIELD"] = "SOURCE_NAME";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Vendor Name";
            oRow["FIELD"] = "VENDOR_NAME";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Vendor Remarks";
            oRow["FIELD"] = "VENDOR_REMARKS";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Link Document Number";
            oRow["FIELD"] = "LINK_DOC_NO";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Refer Document Number";
            oRow["FIELD"] = "REF_DOC_NO";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Workflow Team";
            oRow["FIELD"] = "WF_NAME";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Drawing Part";
            oRow["FIELD"] = "IS_DESIGN_DRIVEN";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Is Assembly Driven";
            oRow["FIELD"] = "IS_ASSEMBLY_DRIVEN";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Is Under Revision";
            oRow["FIELD"] = "IS_UNDER_REV";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Is Configurable";
            oRow["FIELD"] = "IS_CONFIGURABLE";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Is Approval Required";
            oRow["FIELD"] = "IS_APPROVAL_REQD";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Is Circuit Ref Required";
            oRow["FIELD"] = "IS_CIR_REF_REQD";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Is Assembly";
            oRow["FIELD"] = "IS_ASSEMBLY";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Is Workflow Required";
            oRow["FIELD"] = "IS_WF_REQD";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Old Part Number";
            oRow["FIELD"] = "OLD_PART_NO";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "End Of Life";
            oRow["FIELD"] = "END_OF_LIFE";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Cost";
            oRow["FIELD"] = "COST";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Manufacturer Part Number";
            oRow["FIELD"] = "MANUFACTURER_PART_NO";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Collaborator Part Number";
            oRow["FIELD"] = "CLBTR_PART_NO";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Created By";
            oRow["FIELD"] = "CREATED_BY";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Last Edited By";
            oRow["FIELD"] = "LAST_EDITED_BY";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Last Edited From";
            oRow["FIELD"] = "LAST_EDITED_START";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = "Last Edited To";
            oRow["FIELD"] = "LAST_EDITED_END";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = " Approved By";
            oRow["FIELD"] = "APPROVED_BY";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = " Approved From";
            oRow["FIELD"] = "APPROVED_START";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = " Approved To";
            oRow["FIELD"] = "APPROVED_END";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = " Rejected By";
            oRow["FIELD"] = "REJECTED_BY";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = " Rejected From";
            oRow["FIELD"] = "REJECTED_START";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = " Rejected To";
            oRow["FIELD"] = "REJECTED_END";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = " Released By";
            oRow["FIELD"] = "RELEASED_BY";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = " Released From";
            oRow["FIELD"] = "RELEASED_START";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = " Released To";
            oRow["FIELD"] = "RELEASED_END";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = " Revised By";
            oRow["FIELD"] = "REVISED_BY";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = " Revised From";
            oRow["FIELD"] = "REVISED_START";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = " Revised To";
            oRow["FIELD"] = "REVISED_END";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = " Obsoleted By";
            oRow["FIELD"] = "OBSOLETED_BY";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = " Obsoleted From";
            oRow["FIELD"] = "OBSOLETED_START";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = " Obsoleted To";
            oRow["FIELD"] = "OBSOLETED_END";
            oDsLocal.Tables[0].Rows.Add(oRow);


            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = " Revoked By";
            oRow["FIELD"] = "REVOKED_BY";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();
            oRow = oDsLocal.Tables[0].NewRow();
            oRow["NAME"] = " Revoked From";
            oRow["FIELD"] = "REVOKED_START";
            oDsLocal.Tables[0].Rows.Add(oRow);

            oDsLocal.AcceptChanges();

            // Looks up the code of the current plant so it can be put into the PLANT_CODE row; if
            // the plant list is empty or has no match, sPlantCode keeps whatever it held before.
            if (oDsPlants != null && oDsPlants.Tables.Count > 0 && oDsPlants.Tables[0].Rows.Count > 0)
            {
                // The filter is a DataTable expression built by concatenating the numeric id, for
                // example "PLANT_ID = 5", and only the first matching row is used.
                System.Data.DataRow[] odrs = oDsPlants.Tables[0].Select("PLANT_ID = " + oTools.miPlantID);
                if (odrs.Length > 0)
                {
                    sPlantCode = odrs[0]["PLANT_CODE"].ToString();
                }
            }

            // Second pass over the new rows to write the defaults, matched on the trimmed FIELD
            // text; a row whose FIELD matches none of these checks keeps a null VALUE.
            foreach (System.Data.DataRow row in oDsLocal.Tables[0].Rows)
            {
                // The genealogy row takes sGenealogyString when it has text and otherwise falls
                // back to sDefaultGenealogyString, so this row always gets a value here.
                if (row["FIELD"].ToString().Trim().Equals("GENO_KEY"))
                {
                    if (sGenealogyString.Length > 0)
                    {
                        row["VALUE"] = sGenealogyString;
                    }
                    else
                    {
                        row["VALUE"] = sDefaultGenealogyString;
                    }
                }
                if (row["FIELD"].ToString().Trim().Equals("PART_DESC"))
                    row["VALUE"] = sPartDesc;
                if (row["FIELD"].ToString().Trim().Equals("PART_LONG_DESC"))
                    row["VALUE"] = sPartLongDesc;


                // The yes/no property rows start as "0", and ShowOpenSaveSearch leaves out rows
                // holding "0" when it saves a search.
                if (row["FIELD"].ToString().Trim().Equals("IS_UNDER_REV"))
                    row["VALUE"] = "0";
                if (row["FIELD"].ToString().Trim().Equals("IS_DESIGN_DRIVEN"))
                    row["VALUE"] = "0";
                if (row["FIELD"].ToString().Trim().Equals("IS_ASSEMBLY_DRIVEN"))
                    row["VALUE"] = "0";
                if (row["FIELD"].ToString().Trim().Equals("IS_CONFIGURABLE"))
                    row["VALUE"] = "0";
                if (row["FIELD"].ToString().Trim().Equals("IS_APPROVAL_REQD"))
                    row["VALUE"] = "0";
                if (row["FIELD"].ToString().Trim().Equals("IS_CIR_REF_REQD"))
                    row["VALUE"] = "0";
                if (row["FIELD"].ToString().Trim().Equals("IS_ASSEMBLY"))
                    row["VALUE"] = "0";
                if (row["FIELD"].ToString().Trim().Equals("IS_WF_REQD"))
                    row["VALUE"] = "0";


                // Part status is set to "Released" only when sFrom is "CR" or "CN"; for any other
                // sFrom the row stays null.
                if (row["FIELD"].ToString().Trim().Equals("PART_STATUS"))
                {
                    if (sFrom == "CR" || sFrom == "CN")
                        row["VALUE"] = "Released";
                }

                if (row["FIELD"].ToString().Trim().Equals("PLANT_CODE"))
                {
                    row["VALUE"] = sPlantCode;
                }
                if (row["FIELD"].ToString().Trim().Equals("EXTENDED_STATUS"))
                {
                    // The extended status default is the enum member's name, as produced by
                    // ToString on eObjSharingStatus.
                    row["VALUE"] = eObjSharingStatus.ToString();
                }

                // The personal folder row is filled only when the form was opened from a personal
                // folder; otherwise it stays null.
                if (bIsFromPersonalFolder)
                {
                    if (row["FIELD"].ToString().Trim().Equals("PERSONAL_FOLDERS"))
                    {
                        row["VALUE"] = sPersonalFolderName;
                    }
                }

            }

            // Binding the DefaultView means edits made in the grid go straight into oDsLocal,
            // which the other methods read.
            grdWrenchProperty.MainView = gridView1;
            grdWrenchProperty.DataSource = oDsLocal.Tables[0].DefaultView;

        }

        /// <summary>
        /// Returns false as soon as any fixed-property VALUE or custom CHAR_VALUE has non-blank
        /// text after trimming, and true when none does. Any non-blank text counts, including "0"
        /// in the yes/no rows.
        /// </summary>
        private bool IsEmptySearch()
        {
            try
            {
                System.Data.DataRow row;
                // The fixed-property rows are checked first, so a value there returns false even
                // if oDsCustomProperties has not been loaded.
                foreach (System.Data.DataRow row_Loopvariable in oDsLocal.Tables[0].Rows)
                {
                    row = row_Loopvariable;
                    if (!row["VALUE"].ToString().Trim().Equals(""))
                    {
                        return false;
                    }

                }

                // Reaching this loop needs oDsCustomProperties to have a table. If it has none,
                // the exception goes to the catch below and the search is reported as empty.
                foreach (System.Data.DataRow row_Loopvariable in oDsCustomProperties.Tables[0].Rows)
                {
                    row = row_Loopvariable;
                    if (!row["CHAR_VALUE"].ToString().Trim().Equals(""))
                    {
                        return false;
                    }

                }

                return true;
            }
            catch
            {
                // Any failure while reading the tables, such as a null dataset or a missing
                // column, is treated as an empty search.
                return true;
            }
        }

        /// <summary>
        /// Loads the custom properties for the given genealogy key into oDsCustomProperties, adds a
        /// readable data type column and a key, and binds the result to grdCustProperty. A status
        /// message and a wait cursor are shown while it runs, and both are reset after the
        /// try/catch.
        /// </summary>
        private void ShowCustomPropertyList(int iPartGenoKey)
        {
            int ReturnStatus = -1;
            int intLoop = 0;
            int iDataType = 0;
            int iRowsCount = 0;
            string strMessage = "";
            oTools.Msg("Reading custom properties...");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {

                // The old dataset is dropped first, so if the load fails the custom grid's
                // previous rows are no longer in oDsCustomProperties.
                oDsCustomProperties = null;
                oDsCustomProperties = new System.Data.DataSet();
                CustomProperties.Custom oCustomProperties = new CustomProperties.Custom(ref oTools);

                // The key is passed along with the constant 2, and the call fills
                // oDsCustomProperties by reference; the returned status is stored but this method
                // does not act on it.
                ReturnStatus = oCustomProperties.GetCustomChar(iPartGenoKey, 2, ref oDsCustomProperties, ref strMessage);

                // When the load gives no table or no rows, nothing below runs and the grid binding
                // is left as it was.
                if (oDsCustomProperties != null && oDsCustomProperties.Tables.Count > 0 && oDsCustomProperties.Tables[0].Rows.Count > 0)
                {

                    // DATA_TYPE_EXTERNAL holds a label for the numeric DATA_TYPE code, for
                    // display.
                    oDsCustomProperties.Tables[0].Columns.Add("DATA_TYPE_EXTERNAL");

                    iRowsCount = oDsCustomProperties.Tables[0].Rows.Count;
                    for (intLoop = 0; intLoop < iRowsCount; intLoop++)
                    {

                        // Convert.ToInt32 throws on a blank or non-numeric DATA_TYPE, which sends
                        // control to the catch. By then the rows already handled have their
                        // labels, and the grid is not rebound.
                        iDataType = System.Convert.ToInt32(oDsCustomProperties.Tables[0].Rows[intLoop]["DATA_TYPE"].ToString().Trim());

                        // Code 1 maps to "Text", 0 to "Numeric" and 3 to "Date". Any other code,
                        // for example 2, leaves DATA_TYPE_EXTERNAL null.
                        switch (iDataType)
                        {
                            case 1:
                                {

                                    oDsCustomProperties.Tables[0].Rows[intLoop]["DATA_TYPE_EXTERNAL"] = "Text";
                                    break;
                                }
                            case 0:
                                {
                                    oDsCustomProperties.Tables[0].Rows[intLoop]["DATA_TYPE_EXTERNAL"] = "Numeric";
                                    break;
                                }
                            case 3:
                                {

                                    oDsCustomProperties.Tables[0].Rows[intLoop]["DATA_TYPE_EXTERNAL"] = "Date";
                                    break;
                                }
                        }

                    }
                    // The key is the pair CLASS_ID and CHAR_ID. Setting it throws if two rows
                    // share the same pair, and ShowOpenSaveSearch relies on that pair to place
                    // saved values.
                    oDsCustomProperties.Tables[0].PrimaryKey = new DataColumn[2] { oDsCustomProperties.Tables[0].Columns["CLASS_ID"], oDsCustomProperties.Tables[0].Columns["CHAR_ID"] };

                    // SL_NO is added as an empty int column, after the key is set, and nothing in
                    // this method fills it.
                    oDsCustomProperties.Tables[0].Columns.Add("SL_NO", typeof(int));

                    // Accepting changes here makes the labels just written the baseline state of
                    // each row.
                    oDsCustomProperties.Tables[0].AcceptChanges();
                    grdCustProperty.MainView = CPgridView;
                    grdCustProperty.DataSource = oDsCustomProperties.Tables[0].DefaultView;
                    // Expanding all groups shows every property row at once if the view groups
                    // them.
                    CPgridView.ExpandAllGroups();

                    // Only a fresh, empty oDsCustomLov is created here.
                    oDsCustomLov = new System.Data.DataSet();
                }


            }
            catch (System.Exception excep)
            {
                // Logging is wrapped in its own try so that a failure while logging still lets the
                // user see the original message below.
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "PartMaster");
                }
                catch
                {
                }

                // The exception message is shown with the application name as the caption and an
                // information icon.
                System.Windows.Forms.MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }


            // Clears the status text and restores the cursor on both the success and the failure
            // path, because the catch above does not rethrow.
            oTools.Msg();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Saves or opens a search depending on iSave_Open_Staus, which is 0 for saving and 1 for
        /// opening; any other value does nothing. iType is passed to Open_SaveSearch unchanged.
        /// Saving copies the filled-in criteria into tables from the search object and hands them
        /// over; opening takes SEARCH_LOCATION/SEARCH_VALUE rows back and writes them into oDsLocal
        /// and oDsCustomProperties.
        /// </summary>
        private void ShowOpenSaveSearch(int iSave_Open_Staus, int iType)
        {
            int iIndex = 0;
            int iReturnStatus = -1;
            string strMessage = "";
            string sParentId = "";
            string sChildID = "";
            // Both datasets are passed by reference, so the search object can fill or replace
            // them.
            DataSet oDS = new DataSet();
            DataSet oDsCustome = new DataSet();


            DataRow row3 = null;
            DataRow row4 = null;

            Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);

            try
            {
                // Save path: Get_Save_Search_Dataset supplies the BASIC_TABLE and CUSTOM_TABLE
                // that the current criteria are copied into.
                if (iSave_Open_Staus == 0)
                {
                    iReturnStatus = oSearch.Get_Save_Search_Dataset(ref oDS, ref oDsCustome, ref strMessage);
                    // A status of -1 means the call failed, and its message is shown before
                    // returning. A status of 0 skips the copying, so the emptiness check below
                    // stops the save.
                    if (iReturnStatus == -1)
                    {
                        System.Windows.Forms.MessageBox.Show(strMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    if (iReturnStatus > 0)
                    {
                        DataRow row1;
                        foreach (System.Data.DataRow row1_Loopvariable in oDsLocal.Tables[0].Rows)
                        {
                            row1 = row1_Loopvariable;
                            // Only rows with a non-blank trimmed VALUE are saved, as CONTROL_NAME
                            // (the FIELD key) and CONTROL_VALUE.
                            if (!row1["VALUE"].ToString().Trim().Equals(""))
                            {
                                // For the listed yes/no fields, a value of "0" hits continue,
                                // which moves on to the next row of the foreach and skips the
                                // save. Any other value hits break, which only leaves the switch,
                                // so the row is still saved.
                                switch (row1["FIELD"].ToString())
                                {
                                    case "IS_UNDER_REV":
                                    case "IS_DESIGN_DRIVEN":
                                    case "IS_CONFIGURABLE":
                                    case "IS_APPROVAL_REQD":
                                    case "IS_CIR_REF_REQD":
                                    case "ASSEMBLY":
                                    case "IS_WF_REQD":
                                    case "IS_ASSEMBLY_DRIVEN":

                                        {
                                            if (row1["VALUE"].ToString().Trim().Equals("0"))
                                            {
                                                continue;
                                            }
                                            break;
                                        }
                                }

                                row3 = oDS.Tables["BASIC_TABLE"].NewRow();
                                row3["CONTROL_NAME"] = row1["FIELD"].ToString().Trim();
                                row3["CONTROL_VALUE"] = row1["VALUE"].ToString().Trim();
                                oDS.Tables["BASIC_TABLE"].Rows.Add(row3);
                            }
                        }



                        // Custom properties are saved only when they have been loaded.
                        if (oDsCustomProperties != null)
                        {
                            if (oDsCustomProperties.Tables.Count > 0)
                            {

                                foreach (System.Data.DataRow row1_Loopvariable in oDsCustomProperties.Tables[0].Rows)
                                {
                                    row1 = row1_Loopvariable;
                                    // A new row is made for every custom property but added only
                                    // when CHAR_VALUE has text; the rows that are not added are
                                    // simply not kept.
                                    row4 = oDsCustome.Tables["CUSTOM_TABLE"].NewRow();
                                    if (!row1["CHAR_VALUE"].ToString().Trim().Equals(""))
                                    {
                                        row4["CHAR_ID"] = row1["CHAR_ID"].ToString();
                                        row4["CLASS_ID"] = row1["CLASS_ID"].ToString();
                                        row4["CHAR_VALUE"] = row1["CHAR_VALUE"].ToString();
                                        row4["CHAR_NAME"] = row1["CHAR_NAME"].ToString();
                                        oDsCustome.Tables["CUSTOM_TABLE"].Rows.Add(row4);
                                    }



                                }
                            }
                        }

                    }

                    // The check uses the first table of each dataset. When neither holds a row
                    // there is nothing to save, so a message is shown and the save is cancelled.
                    if (oDS.Tables[0].Rows.Count == 0 && oDsCustome.Tables[0].Rows.Count == 0)
                    {
                        System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4078"), 713029, true),
                            oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Setting iSave_Open_Staus to 0 on the search object before calling
                    // Open_SaveSearch selects the save behavior for the same call that the open
                    // path uses with 1.
                    oSearch.iSave_Open_Staus = 0;
                    iReturnStatus = oSearch.Open_SaveSearch(iType, ref oDS, ref oDsCustome, ref strMessage);

                    if (iReturnStatus == -1)
                    {
                        return;
                    }
                }

                // Open path: Open_SaveSearch fills oDS and oDsCustome with the chosen search's
                // rows, and a status of -1 or 0 leaves the current criteria untouched.
                if (iSave_Open_Staus == 1)
                {
                    oSearch.iSave_Open_Staus = 1;
                    iReturnStatus = oSearch.Open_SaveSearch(iType, ref oDS, ref oDsCustome, ref strMessage);

                    if (iReturnStatus == -1)
                    {
                        return;
                    }

                    if (iReturnStatus > 0)
                    {

                        // Clears the existing criteria before applying the saved ones. Doing it
                        // the other way round would wipe the values just loaded. ClearUI also
                        // empties the custom property rows, so they are put back with blank values.
                        if (oDS.Tables[0].Rows.Count > 0 || oDsCustomProperties.Tables[0].Rows.Count>0)
                        {
                            // The custom rows are copied before ClearUI empties the table, so the
                            // copy can put the same properties back as rows.
                            DataTable oCustRows = oDsCustomProperties.Tables[0].Copy();
                            ClearUI();
                            foreach (System.Data.DataRow row_c in oCustRows.Rows)
                            {
                                // Each put-back row has its CHAR_VALUE set to null, so only the
                                // values from the saved search show after loading. For example, a
                                // property that was "10" before loading and is absent from the
                                // saved search ends blank.
                                row_c["CHAR_VALUE"] = DBNull.Value;
                                oDsCustomProperties.Tables[0].ImportRow(row_c);
                            }
                            // Accepting changes makes the put-back rows Unchanged before the saved
                            // values are written.
                            oDsCustomProperties.Tables[0].AcceptChanges();
                        }

                        // Fixed-property rows are matched to saved rows by comparing FIELD and
                        // SEARCH_LOCATION, both trimmed and upper-cased. If two saved rows match
                        // the same field, the later one wins. Fields missing from the saved search
                        // keep what ClearUI set.
                        foreach (System.Data.DataRow row_a in oDsLocal.Tables[0].Rows)
                        {
                            foreach (System.Data.DataRow row_b in oDS.Tables[0].Rows)
                            {
                                if (row_a["FIELD"].ToString().Trim().ToUpper().Equals(row_b["SEARCH_LOCATION"].ToString().Trim().ToUpper()))
                                {
                                    row_a["VALUE"] = row_b["SEARCH_VALUE"].ToString();
                                }
                            }
                        }

                        oDsLocal.AcceptChanges();


                        // Saved custom values are applied only when both sides have rows.
                        if (oDsCustome.Tables[0].Rows.Count > 0 && oDsCustomProperties.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow row_a in oDsCustomProperties.Tables[0].Rows)
                            {
                                foreach (System.Data.DataRow row_b in oDsCustome.Tables[0].Rows)
                                {
                                    // SEARCH_LOCATION is split at its first hyphen. For "12-7",
                                    // sParentId is "12" and sChildID is "7", which matches the row
                                    // whose CHAR_ID is 12 and whose CLASS_ID is 7.
                                    iIndex = row_b["SEARCH_LOCATION"].ToString().IndexOf("-");
                                    sParentId = row_b["SEARCH_LOCATION"].ToString().Substring(0, iIndex);
                                    sChildID = row_b["SEARCH_LOCATION"].ToString().Substring(iIndex + 1);
                                    // A SEARCH_LOCATION with no hyphen makes IndexOf return -1 and
                                    // Substring throw, and a non-numeric id makes ToInt32 throw.
                                    // Either error ends the loop in the silent catch, leaving any
                                    // values already applied in place.
                                    if (System.Convert.ToInt32(row_a["CHAR_ID"].ToString()) == System.Convert.ToInt32(sParentId)
                                        && System.Convert.ToInt32(row_a["CLASS_ID"].ToString()) == System.Convert.ToInt32(sChildID))
                                    {
                                        row_a["CHAR_VALUE"] = row_b["SEARCH_VALUE"].ToString();
                                    }
                                }
                            }

                        }
                    }
                }

            }
            catch
            {
                // Do nothing
            }

        }

        /// <summary>
        /// Resets the search screen. It empties the custom property rows, puts defaults back into
        /// the fixed-property VALUEs, resets the result count label, and empties and unbinds the
        /// result tree and grid. Any exception is swallowed, so a failure partway through leaves
        /// the rest unreset with no message.
        /// </summary>
        private void ClearUI()
        {
            try
            {
                if (oDsCustomProperties != null)
                {
                    if (oDsCustomProperties.Tables.Count > 0)
                    {
                        // This removes the custom property rows themselves and not just their
                        // values, so the custom grid is empty until something puts rows back in.
                        oDsCustomProperties.Tables[0].Rows.Clear();
                    }
                }


                if (oDsLocal != null)
                {
                    foreach (System.Data.DataRow row in oDsLocal.Tables[0].Rows)
                    {
                        // Every VALUE is blanked first. The yes/no fields then get integer 0,
                        // which the untyped string column stores as "0".
                        row["VALUE"] = "";
                        if (row["FIELD"].ToString().Trim().Equals("IS_UNDER_REV"))
                            row["VALUE"] = 0;
                        if (row["FIELD"].ToString().Trim().Equals("IS_DESIGN_DRIVEN"))
                            row["VALUE"] = 0;
                        if (row["FIELD"].ToString().Trim().Equals("IS_CONFIGURABLE"))
                            row["VALUE"] = 0;
                        if (row["FIELD"].ToString().Trim().Equals("IS_APPROVAL_REQD"))
                            row["VALUE"] = 0;
                        if (row["FIELD"].ToString().Trim().Equals("IS_CIR_REF_REQD"))
                            row["VALUE"] = 0;
                        if (row["FIELD"].ToString().Trim().Equals("IS_ASSEMBLY"))
                            row["VALUE"] = 0;
                        if (row["FIELD"].ToString().Trim().Equals("SHOW_ALL_PLANTS_DATA"))
                            row["VALUE"] = 0;
                        if (row["FIELD"].ToString().Trim().Equals("IS_ASSEMBLY_DRIVEN"))
                            row["VALUE"] = 0;
                        if (row["FIELD"].ToString().Trim().Equals("IS_WF_REQD"))
                            row["VALUE"] = 0;



                        // The genealogy row gets sGenealogyString back only when that string has
                        // text and is_task_refer is false; otherwise it stays blank, with no
                        // fallback to sDefaultGenealogyString as in FillWrenchSerachCriteria.
                        if (row["FIELD"].ToString().Trim().Equals("GENO_KEY"))
                        {
                            if (sGenealogyString != string.Empty && !is_task_refer)
                            {
                                row["VALUE"] = sGenealogyString;
                            }
                        }

                        // The plant code is put back only when the plant may be changed.
                        if (row["FIELD"].ToString().Trim().Equals("PLANT_CODE"))
                        {
                            if (sPlantCode != string.Empty)
                            {
                                if(eCanChangePlant==Shared.Enumerators.CanChangePlant.Yes)
                                row["VALUE"] = sPlantCode;
                            }
                        }

                        // This second check sets sPlantCode whenever it has text, whatever
                        // eCanChangePlant holds, so a non-empty plant code ends up in the row in
                        // both cases.
                        if (row["FIELD"].ToString().Trim().Equals("PLANT_CODE"))
                        {
                            if (sPlantCode != string.Empty)
                            {
                                row["VALUE"] = sPlantCode;
                            }
                        }

                        if (row["FIELD"].ToString().Trim().Equals("EXTENDED_STATUS"))
                        {
                            // Extended status resets to "<ALL>", the list's item that the search reads as all.
                            row["VALUE"] = "<ALL>";

                        }

                    }

                    // Accepting changes makes the reset values the baseline state of the rows.
                    oDsLocal.AcceptChanges();
                }

                // The grids are refreshed so the bound views show the reset values.
                grdWrenchProperty.RefreshDataSource();
                grdCustProperty.Refresh();

                lblMessage.Text = "0 Part(s)";
                lblMessage.Refresh();

                // Clearing oDsSearch's rows empties any data bound to it before the tree is
                // unbound below.
                if (oDsSearch != null)
                {
                    if (oDsSearch.Tables.Count > 0)
                    {
                        oDsSearch.Tables[0].Rows.Clear();
                        xtlSR.Refresh();
                    }
                }

                // The tree's nodes are cleared and its data source is removed, so it shows nothing
                // until it is bound again.
                xtlSR.Nodes.Clear();
                xtlSR.DataSource = null;

                xtlSR.Refresh();


                // oDs's first table is emptied and grdSR is unbound. The unbinding happens
                // whenever oDs is not null, even if it has no tables.
                if (oDs != null)
                {
                    if (oDs.Tables.Count > 0)
                    {
                        oDs.Tables[0].Rows.Clear();
                        xtlSR.Refresh();
                        grdSR.RefreshDataSource();


                    }

                    grdSR.DataSource = null;
                }

            }

            catch
            {
                //Do nothing
            }

        }

        
    }
}
