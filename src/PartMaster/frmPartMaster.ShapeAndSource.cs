/*
 * Lets the part master form pick a shape, a source, orders and custom list values through search
 * dialogs and copy each choice into the form's shared datasets and grid editor. GetShape runs the
 * shape search, then FillShape stores the shape id and code and builds one property row per named
 * dimension. FillShapeDetail then replaces those rows with detail rows that also carry values, and
 * the shape's conversion types are merged into the part dataset. FillSource writes the chosen
 * source into the selected property row and hands its id to FillVendors, which loads and numbers
 * approved vendors. getProjectID joins chosen orders into comma lists, and ShowLovValues edits a
 * custom property's list values. Results are passed through form fields, and every method except
 * FillShape shows exceptions in a message box and then logs them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.ViewInfo;
using Shared;
using DevExpress.XtraEditors.Controls;
using WBizLogics;
using CustomProperties;

namespace PartMaster
{
    public partial class frmPartMaster : System.Windows.Forms.Form
    {
		#region "Shape Fill"
        /// <summary>
        /// Applies a shape choice in three steps that must stay in this order. FillShape sets
        /// iShapeID and builds bare dimension rows. GetShapeDetails then fetches the stored
        /// details. FillShapeDetail swaps in rows that also carry values. When the dialog returns
        /// no rows, nothing on the form changes.
        /// </summary>
        private void GetShape()
        {
            WMstLogics.CShapeMaster oMaster = new WMstLogics.CShapeMaster();

            // The search form gets the shared tool object by reference and the SINGLE selection
            // mode; the code below reads only the first result row.
            Search.frmSerach oSearch = new Search.frmSerach(ref oTools, Shared.Enumerators.SearchIds.sSHAPE, Shared.Enumerators.SearchSelection.SINGLE, "");

            try
            {
                // The wait cursor is reset in finally, so it is restored even when a step below
                // throws.
                Cursor.Current = Cursors.WaitCursor;
                oSearch.Text = "Search Shape";
                oSearch.ShowDialog();

                oDsSearchResults = new DataSet();
                // The field takes the dialog's result set; if it is null or has no rows, none of
                // the shape fields, property rows or conversion rows are touched.
                oDsSearchResults = oSearch.PropDsSearchResult;

                if (oDsSearchResults != null && oDsSearchResults.Tables.Count > 0 && oDsSearchResults.Tables[0].Rows.Count > 0)
                {
                    // FillShape must run first: it sets iShapeID and sShapeCode, which the
                    // conversion lookup below relies on, and it empties the property and
                    // conversion rows of the previous shape.
                    FillShape(ref oDsSearchResults, ref sErr);
                    // The id is parsed again from the same first row; a non-numeric SHAPE_ID
                    // throws FormatException here and lands in the catch below, after FillShape
                    // has already updated the form.
                    oMaster.GetShapeDetails(Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["SHAPE_ID"].ToString()), ref oDsShapeDetails,  ref sErr);
                    // When the shape has no detail rows, the bare rows built by FillShape stay in
                    // place and the conversion table in oDsPartDetails is left as it was.
                    if (oDsShapeDetails != null && oDsShapeDetails.Tables.Count > 0 && oDsShapeDetails.Tables[0].Rows.Count > 0)
                    {
                        FillShapeDetail(ref oDsShapeDetails);
                        // Uses the iShapeID field set by FillShape rather than the value parsed
                        // above; both come from the same SHAPE_ID cell, so they agree.
                        oMaster.GetConversionTypes(iShapeID, ref oDsConvTypeDetails, ref sErr);
                        // The old conversion table is dropped first, also when the new shape has
                        // none. Merge would otherwise combine the new rows with the ones kept from
                        // a previously chosen shape under the same table name.
                        if (oDsPartDetails.Tables.Contains("Conv_Type_Details"))
                            oDsPartDetails.Tables.Remove(oDsPartDetails.Tables["Conv_Type_Details"]);
                        if (oDsConvTypeDetails != null && oDsConvTypeDetails.Tables.Count > 0 && oDsConvTypeDetails.Tables[0].Rows.Count > 0)
                        {
                            oDsConvTypeDetails.Tables[0].TableName = "Conv_Type_Details";
                            oDsPartDetails.Merge(oDsConvTypeDetails.Tables[0]);

                        }

                    }

                }
            }
            catch (Exception ex)
            {
              // The error is shown first and then logged; the empty inner catch keeps a logging
              // failure from escaping the handler.
              MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
              try
              {
                  oTools.ErrorLog(ex.ToString(), ex.Message, "GetShape", this.Name, "partmaster");
              }
              catch
              {
              }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                // Only the local references are dropped; the form fields filled above keep their
                // new values.
                oMaster = null;
                oSearch = null;
            }
        }


        /// <summary>
        /// Copies the first search row into the form. It stores the id and code, writes the code
        /// into the matching common property row and into the grid's open editor, and rebuilds
        /// oDsShapeProperties from the nine DIMENSIONn/CONSTANTn column pairs. Returns 1 on
        /// success, and also when the result set is empty and nothing is done. Returns -1 when any
        /// step throws, with no message shown.
        /// </summary>
        private Int32 FillShape(ref DataSet oDsSearchResults, ref string rsErr)
        {
            Int32 iRet = -1;
            try
            {
                if (oDsSearchResults != null && oDsSearchResults.Tables.Count > 0 && oDsSearchResults.Tables[0].Rows.Count > 0)
                {
                    // int.Parse throws on an empty or non-numeric SHAPE_ID, which ends the method
                    // with -1 before any property row changes.
                    iShapeID = int.Parse(oDsSearchResults.Tables[0].Rows[0]["SHAPE_ID"].ToString());
                    sShapeCode = oDsSearchResults.Tables[0].Rows[0]["SHAPE_CODE"].ToString();

                    if (oDsPartpropCommon != null && oDsPartpropCommon.Tables.Count > 0 && oDsPartpropCommon.Tables[0].Rows.Count > 0)
                    {
                        // The filter is built from the current view fields. Example:
                        // iCurrentViewID 3 and iViewType 1 give FIELD_NAME='SHAPE_CODE'AND
                        // VIEW_ID= 3 AND VIEW_TYPE= 1. Only the first match is updated.
                        DataRow[] oDrOBJ = oDsPartpropCommon.Tables[0].Select("FIELD_NAME='SHAPE_CODE'AND VIEW_ID= " + iCurrentViewID + " AND VIEW_TYPE= " + iViewType);
                        if (oDrOBJ.Length > 0)
                        {
                            // ActiveEditor is the grid's open cell editor. If no cell is being
                            // edited it is null, and the resulting exception makes the method
                            // return -1 with iShapeID and sShapeCode already set.
                            gvPartproperties.ActiveEditor.Text = sShapeCode;
                            oDrOBJ[0]["DEFAULT_VALUE"] = sShapeCode;
                            // DEFAULT_VALUE keeps the code shown to the user and
                            // DEFAULT_VALUE_INTERNAL the numeric id behind it.
                            oDrOBJ[0]["DEFAULT_VALUE_INTERNAL"] = iShapeID;
                        }
                        // AcceptChanges sets the edited rows back to the Unchanged state, so these
                        // values are not held as pending changes in the common properties dataset.
                        oDsPartpropCommon.AcceptChanges();
                    }

                    // Both datasets are emptied only when both exist. Clear removes rows but keeps
                    // tables and columns, so Tables[0] below stays usable. If either dataset is
                    // null, the old property rows stay and the new ones are appended to them.
                    if (oDsShapeDetails != null && oDsConvTypeDetails != null)
                    {
                        oDsShapeProperties.Clear();
                        oDsConvTypeDetails.Clear();
                    
                    }

                    // Each of the nine slots is handled the same way. A non-empty DIMENSIONn adds
                    // a row with FIELD_NAME VAR_SIZEn, IS_MANDATORY from CONSTANTn and the
                    // dimension's label as PROPERTY_NAME. Example: DIMENSION2 Width with CONSTANT2
                    // 1 gives VAR_SIZE2, mandatory 1 and label "Width *". An empty DIMENSION3 adds
                    // no VAR_SIZE3 row, so the row count equals the number of named dimensions.
                    if (oDsSearchResults.Tables[0].Rows[0]["DIMENSION1"].ToString() != string.Empty)
                    {
                        DataRow dr = oDsShapeProperties.Tables[0].NewRow();
                        dr["FIELD_NAME"] = "VAR_SIZE1";
                        // CONSTANTn must hold an integer whenever its dimension is named. An empty
                        // or null value makes Convert.ToInt32 throw, and the method returns -1
                        // with only the earlier slots added.
                        dr["IS_MANDATORY"] = Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT1"].ToString());

                        if (Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT1"]) == 1)
                        {
                            // The trailing asterisk marks mandatory dimensions in the label. Any
                            // CONSTANTn value other than 1 gives the plain label, while
                            // IS_MANDATORY still stores the raw number.
                            dr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION1"].ToString() + " *";
                        }
                        else
                        {
                            dr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION1"].ToString();
                        }
                        oDsShapeProperties.Tables[0].Rows.Add(dr);

                    }

                    if (oDsSearchResults.Tables[0].Rows[0]["DIMENSION2"].ToString() != string.Empty)
                    {
                        DataRow dr = oDsShapeProperties.Tables[0].NewRow();
                        dr["FIELD_NAME"] = "VAR_SIZE2";
                        dr["IS_MANDATORY"] = Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT2"].ToString());

                        if (Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT2"]) == 1)
                        {
                            dr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION2"].ToString() + " *";
                        }
                        else
                        {
                            dr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION2"].ToString();
                        }
                        oDsShapeProperties.Tables[0].Rows.Add(dr);


                    }

                    if (oDsSearchResults.Tables[0].Rows[0]["DIMENSION3"].ToString() != string.Empty)
                    {
                        DataRow dr = oDsShapeProperties.Tables[0].NewRow();
                        dr["FIELD_NAME"] = "VAR_SIZE3";
                        dr["IS_MANDATORY"] = Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT3"].ToString());

                        if (Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT3"]) == 1)
                        {
                            dr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION3"].ToString() + " *";
                        }
                        else
                        {
                            dr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION3"].ToString();
                        }
                        oDsShapeProperties.Tables[0].Rows.Add(dr);


                    }

                    if (oDsSearchResults.Tables[0].Rows[0]["DIMENSION4"].ToString() != string.Empty)
                    {
                        DataRow dr = oDsShapeProperties.Tables[0].NewRow();
                        dr["FIELD_NAME"] = "VAR_SIZE4";
                        dr["IS_MANDATORY"] = Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT4"].ToString());

                        if (Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT4"]) == 1)
                        {
                            dr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION4"].ToString() + " *";
                        }
                        else
                        {
                            dr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION4"].ToString();
                        }
                        oDsShapeProperties.Tables[0].Rows.Add(dr);


                    }

                    if (oDsSearchResults.Tables[0].Rows[0]["DIMENSION5"].ToString() != string.Empty)
                    {
                        DataRow dr = oDsShapeProperties.Tables[0].NewRow();
                        dr["FIELD_NAME"] = "VAR_SIZE5";
                        dr["IS_MANDATORY"] = Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT5"].ToString());

                        if (Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT5"]) == 1)
                        {
                            dr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION5"].ToString() + " *";
                        }
                        else
                        {
                            dr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION5"].ToString();
                        }
                        oDsShapeProperties.Tables[0].Rows.Add(dr);


                    }

                    if (oDsSearchResults.Tables[0].Rows[0]["DIMENSION6"].ToString() != string.Empty)
                    {
                        DataRow dr = oDsShapeProperties.Tables[0].NewRow();
                        dr["FIELD_NAME"] = "VAR_SIZE6";
                        dr["IS_MANDATORY"] = Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT6"].ToString());

                        if (Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT6"]) == 1)
                        {
                            dr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION6"].ToString() + " *";
                        }
                        else
                        {
                            dr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION6"].ToString();
                        }
                        oDsShapeProperties.Tables[0].Rows.Add(dr);


                    }

                    if (oDsSearchResults.Tables[0].Rows[0]["DIMENSION7"].ToString() != string.Empty)
                    {
                        DataRow dr = oDsShapeProperties.Tables[0].NewRow();
                        dr["FIELD_NAME"] = "VAR_SIZE7";
                        dr["IS_MANDATORY"] = Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT7"].ToString());

                        if (Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT7"]) == 1)
                        {
                            dr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION7"].ToString() + " *";
                        }
                        else
                        {
                            dr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION7"].ToString();
                        }
                        oDsShapeProperties.Tables[0].Rows.Add(dr);


                    }

                    if (oDsSearchResults.Tables[0].Rows[0]["DIMENSION8"].ToString() != string.Empty)
                    {
                        DataRow dr = oDsShapeProperties.Tables[0].NewRow();
                        dr["FIELD_NAME"] = "VAR_SIZE8";
                        dr["IS_MANDATORY"] = Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT8"].ToString());

                        if (Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT8"]) == 1)
                        {
                            dr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION8"].ToString() + " *";
                        }
                        else
                        {
                            dr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION8"].ToString();
                        }
                        oDsShapeProperties.Tables[0].Rows.Add(dr);


                    }
                    if (oDsSearchResults.Tables[0].Rows[0]["DIMENSION9"].ToString() != string.Empty)
                    {
                        DataRow dr = oDsShapeProperties.Tables[0].NewRow();
                        dr["FIELD_NAME"] = "VAR_SIZE9";
                        dr["IS_MANDATORY"] = Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT9"].ToString());

                        if (Convert.ToInt32(oDsSearchResults.Tables[0].Rows[0]["CONSTANT9"]) == 1)
                        {
                            dr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION9"].ToString() + " *";
                        }
                        else
                        {
                            dr["PROPERTY_NAME"] = oDsSearchResults.Tables[0].Rows[0]["DIMENSION9"].ToString();
                        }
                        oDsShapeProperties.Tables[0].Rows.Add(dr);


                    }

                    // Accepting here leaves every rebuilt row in the Unchanged state.
                    oDsShapeProperties.AcceptChanges();
                 
                }
            }
            catch (Exception)
            {
                // -1 is the only failure signal: the caller gets no exception and no message.
                iRet = -1;
                return iRet;
            }
            iRet = 1;

            return iRet;

        }
		#endregion
		
        #region "Project Source Fill"


        /// <summary>
        /// Runs the single-selection source search and copies the first chosen source into the
        /// grid's open editor and the selected property row. It then sets sSourceName and
        /// iSourceID, commits the editor to the grid and loads that source's vendors. When the
        /// dialog returns no rows, nothing changes.
        /// </summary>
        private void FillSource()
        {
            DataSet oDsSource = new DataSet();

            Search.frmSearchSource oSearch = new Search.frmSearchSource(ref oTools, Shared.Enumerators.SearchIds.sSOURCE, Shared.Enumerators.SearchSelection.SINGLE, "");

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                oSearch.Text = "Search Source";
                oSearch.BringToFront();
                oSearch.ShowDialog();

                oDsSource = new DataSet();
                oDsSource = oSearch.coDs;
                // The vendor lookup started from here always runs in edit mode.
                CEnum.Action eAction = CEnum.Action.edit;
                if (oDsSource != null && oDsSource.Tables.Count > 0 && oDsSource.Tables[0].Rows.Count > 0)
                {
                    gvPartproperties.ActiveEditor.Text = oDsSource.Tables[0].Rows[0]["SOURCE_NAME"].ToString();
                    // oSelectedDataRows[0] must already point at the property row being edited. A
                    // null or empty array throws after the editor text has changed, and the catch
                    // shows the message.
                    oSelectedDataRows[0]["DEFAULT_VALUE"] = oDsSource.Tables[0].Rows[0]["SOURCE_NAME"].ToString();
                    oSelectedDataRows[0]["DEFAULT_VALUE_INTERNAL"] = oDsSource.Tables[0].Rows[0]["SOURCE_ID"].ToString();
                    sSourceName = oDsSource.Tables[0].Rows[0]["SOURCE_NAME"].ToString();
                    
                    // int.Parse throws on a non-numeric SOURCE_ID after the name fields are set,
                    // so a failure here leaves sSourceName updated and iSourceID at its old value.
                    iSourceID = int.Parse( oDsSource.Tables[0].Rows[0]["SOURCE_ID"].ToString());
                   
                    // Changes are accepted before PostEditor pushes the editor's text into the
                    // grid. FillVendors runs last, so vendors are loaded only after every source
                    // field is set.
                    oDsPartpropCommon.AcceptChanges();
                    gvPartproperties.PostEditor();
                    FillVendors(Convert.ToInt32(oDsSource.Tables[0].Rows[0]["SOURCE_ID"].ToString()), eAction);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Partmaster");
                }
                catch
                {
                }
            }
            finally
            {
                oDsSource = null;
                oSearch = null;
            }
        }

        /// <summary>
        /// Loads the approved vendors of a source into oDsVendor and numbers them with a PRIORITY
        /// starting at 1, in table order. A value of zero or below skips the call and leaves
        /// oDsVendor as it is. A result of -1 from GetApprovedListofVendors leaves the table
        /// unprocessed. The error text goes into a local sErr, so the form's own error field is not
        /// changed.
        /// </summary>
        private void FillVendors(Int32 iValue, CEnum.Action eAction)
        {
            WMstLogics.CSourceMaster oClsSource = new WMstLogics.CSourceMaster();
            // -1 is passed as the value type on every call made from here.
            Int32 iValueType = -1;
            string sErr = string.Empty;
            DataRow dr = null;

            int itempPriority = 1;
            try
            {
                if (iValue > 0)
                {
                    if (oClsSource.GetApprovedListofVendors(iValue, Convert.ToInt32(iValueType), eAction, ref oDsVendor, ref sErr) != -1)
                    {
                        if (oDsVendor != null)
                        {
                            // Two columns are added on top of what the lookup returned.
                            // Columns.Add throws DuplicateNameException if the table already has
                            // either column, and the catch below then shows it.
                            oDsVendor.Tables[0].Columns.Add("PRIORITY", typeof(Int32));
                            oDsVendor.Tables[0].Columns.Add("VENDOR_REMARKS", typeof(string));
                            oDsVendor.Tables[0].AcceptChanges();
                            if (oDsVendor.Tables.Count > 0)
                            {
                                DataRow dribmvendor = null;
                                for (int i = 0; i < oDsVendor.Tables[0].Rows.Count; i++)
                                {
                                    dribmvendor = oDsVendor.Tables[0].Rows[i];
                                    // Rows.Find searches the table's primary key, here with the
                                    // row's own VENDOR_CODE, and throws if the table has no
                                    // primary key. A row gets the next priority only when Find
                                    // returns a row. Example: vendors A, B and C, all found, get
                                    // priorities 1, 2 and 3 in the order the rows arrive.
                                    dr = oDsVendor.Tables[0].Rows.Find(dribmvendor["VENDOR_CODE"]);

                                    if (dr != null)
                                    {
                                        dribmvendor["PRIORITY"] = itempPriority;
                                        itempPriority = itempPriority + 1;
                                    }
                                }
                                // Accepting the whole dataset keeps the assigned priorities as
                                // current values instead of pending edits.
                                oDsVendor.AcceptChanges();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                {
                }
            }
            finally
            {
                oClsSource = null;
            }
        }
        #endregion

        #region "Fill ShapeDetail"

        /// <summary>
        /// Rebuilds oDsShapeProperties from the shape's detail rows. It works like the slot checks
        /// in FillShape, but each row also carries the stored value from DIM_VALUE_n in
        /// COLUMN_VALUE. It loops over every detail row, so two detail rows that each name three
        /// dimensions yield six property rows. On error the message is shown and logged, and the
        /// table may hold only the rows added before the failure.
        /// </summary>
        private void FillShapeDetail(ref DataSet oDsShapeDetails)
        {
            try
            {
                if (oDsShapeDetails != null && oDsShapeDetails.Tables.Count > 0 && oDsShapeDetails.Tables[0].Rows.Count > 0)
                {
                    // Clear runs once, before the loop. The rows FillShape built are replaced,
                    // while rows from later detail rows add to those of earlier ones instead of
                    // replacing them.
                    oDsShapeProperties.Clear();

                    DataRow drShapeDetail = null;
                    for (int j = 0; j < oDsShapeDetails.Tables[0].Rows.Count; j++)
                    {
                        drShapeDetail = oDsShapeDetails.Tables[0].Rows[j];

                        if (drShapeDetail["DIMENSION1"].ToString() != string.Empty)
                        {
                            DataRow drShapeProp = oDsShapeProperties.Tables[0].NewRow();
                            drShapeProp["FIELD_NAME"] = "VAR_SIZE1";
                            // As in FillShape, CONSTANTn must be an integer whenever DIMENSIONn is
                            // named, or Convert.ToInt32 throws.
                            drShapeProp["IS_MANDATORY"] = Convert.ToInt32(drShapeDetail["CONSTANT1"].ToString());

                            if (Convert.ToInt32(drShapeDetail["CONSTANT1"]) == 1)
                            {
                                drShapeProp["PROPERTY_NAME"] = drShapeDetail["DIMENSION1"].ToString() + " *";
                            }
                            else
                            {
                                drShapeProp["PROPERTY_NAME"] = drShapeDetail["DIMENSION1"].ToString();
                            }
                            // The value is stored as text; a database null becomes an empty string
                            // through ToString.
                            drShapeProp["COLUMN_VALUE"] = drShapeDetail["DIM_VALUE_1"].ToString();
                            oDsShapeProperties.Tables[0].Rows.Add(drShapeProp);

                        }

                        if (drShapeDetail["DIMENSION2"].ToString() != string.Empty)
                        {
                            DataRow drShapeProp = oDsShapeProperties.Tables[0].NewRow();
                            drShapeProp["FIELD_NAME"] = "VAR_SIZE2";
                            drShapeProp["IS_MANDATORY"] = Convert.ToInt32(drShapeDetail["CONSTANT2"].ToString());

                            if (Convert.ToInt32(drShapeDetail["CONSTANT2"]) == 1)
                            {
                                drShapeProp["PROPERTY_NAME"] = drShapeDetail["DIMENSION2"].ToString() + " *";
                            }
                            else
                            {
                                drShapeProp["PROPERTY_NAME"] = drShapeDetail["DIMENSION2"].ToString();
                            }
                            drShapeProp["COLUMN_VALUE"] = drShapeDetail["DIM_VALUE_2"].ToString();
                            oDsShapeProperties.Tables[0].Rows.Add(drShapeProp);

                        }

                        if (drShapeDetail["DIMENSION3"].ToString() != string.Empty)
                        {
                            DataRow drShapeProp = oDsShapeProperties.Tables[0].NewRow();
                            drShapeProp["FIELD_NAME"] = "VAR_SIZE3";
                            drShapeProp["IS_MANDATORY"] = Convert.ToInt32(drShapeDetail["CONSTANT3"].ToString());

                            if (Convert.ToInt32(drShapeDetail["CONSTANT3"]) == 1)
                            {
                                drShapeProp["PROPERTY_NAME"] = drShapeDetail["DIMENSION3"].ToString() + " *";
                            }
                            else
                            {
                                drShapeProp["PROPERTY_NAME"] = drShapeDetail["DIMENSION3"].ToString();
                            }
                            drShapeProp["COLUMN_VALUE"] = drShapeDetail["DIM_VALUE_3"].ToString();
                            oDsShapeProperties.Tables[0].Rows.Add(drShapeProp);

                        }

                        if (drShapeDetail["DIMENSION4"].ToString() != string.Empty)
                        {
                            DataRow drShapeProp = oDsShapeProperties.Tables[0].NewRow();
                            drShapeProp["FIELD_NAME"] = "VAR_SIZE4";
                            drShapeProp["IS_MANDATORY"] = Convert.ToInt32(drShapeDetail["CONSTANT4"].ToString());

                            if (Convert.ToInt32(drShapeDetail["CONSTANT4"]) == 1)
                            {
                                drShapeProp["PROPERTY_NAME"] = drShapeDetail["DIMENSION4"].ToString() + " *";
                            }
                            else
                            {
                                drShapeProp["PROPERTY_NAME"] = drShapeDetail["DIMENSION4"].ToString();
                            }
                            drShapeProp["COLUMN_VALUE"] = drShapeDetail["DIM_VALUE_4"].ToString();
                            oDsShapeProperties.Tables[0].Rows.Add(drShapeProp);

                        }

                        if (drShapeDetail["DIMENSION5"].ToString() != string.Empty)
                        {
                            DataRow drShapeProp = oDsShapeProperties.Tables[0].NewRow();
                            drShapeProp["FIELD_NAME"] = "VAR_SIZE5";
                            drShapeProp["IS_MANDATORY"] = Convert.ToInt32(drShapeDetail["CONSTANT5"].ToString());

                            if (Convert.ToInt32(drShapeDetail["CONSTANT5"]) == 1)
                            {
                                drShapeProp["PROPERTY_NAME"] = drShapeDetail["DIMENSION5"].ToString() + " *";
                            }
                            else
                            {
                                drShapeProp["PROPERTY_NAME"] = drShapeDetail["DIMENSION5"].ToString();
                            }
                            drShapeProp["COLUMN_VALUE"] = drShapeDetail["DIM_VALUE_5"].ToString();
                            oDsShapeProperties.Tables[0].Rows.Add(drShapeProp);

                        }

                        if (drShapeDetail["DIMENSION6"].ToString() != string.Empty)
                        {
                            DataRow drShapeProp = oDsShapeProperties.Tables[0].NewRow();
                            drShapeProp["FIELD_NAME"] = "VAR_SIZE6";
                            drShapeProp["IS_MANDATORY"] = Convert.ToInt32(drShapeDetail["CONSTANT6"].ToString());

                            if (Convert.ToInt32(drShapeDetail["CONSTANT6"]) == 1)
                            {
                                drShapeProp["PROPERTY_NAME"] = drShapeDetail["DIMENSION6"].ToString() + " *";
                            }
                            else
                            {
                                drShapeProp["PROPERTY_NAME"] = drShapeDetail["DIMENSION6"].ToString();
                            }
                            drShapeProp["COLUMN_VALUE"] = drShapeDetail["DIM_VALUE_6"].ToString();
                            oDsShapeProperties.Tables[0].Rows.Add(drShapeProp);

                        }

                        if (drShapeDetail["DIMENSION7"].ToString() != string.Empty)
                        {
                            DataRow drShapeProp = oDsShapeProperties.Tables[0].NewRow();
                            drShapeProp["FIELD_NAME"] = "VAR_SIZE7";
                            drShapeProp["IS_MANDATORY"] = Convert.ToInt32(drShapeDetail["CONSTANT7"].ToString());

                            if (Convert.ToInt32(drShapeDetail["CONSTANT7"]) == 1)
                            {
                                drShapeProp["PROPERTY_NAME"] = drShapeDetail["DIMENSION7"].ToString() + " *";
                            }
                            else
                            {
                                drShapeProp["PROPERTY_NAME"] = drShapeDetail["DIMENSION7"].ToString();
                            }
                            drShapeProp["COLUMN_VALUE"] = drShapeDetail["DIM_VALUE_7"].ToString();
                            oDsShapeProperties.Tables[0].Rows.Add(drShapeProp);

                        }

                        if (drShapeDetail["DIMENSION8"].ToString() != string.Empty)
                        {
                            DataRow drShapeProp = oDsShapeProperties.Tables[0].NewRow();
                            drShapeProp["FIELD_NAME"] = "VAR_SIZE8";
                            drShapeProp["IS_MANDATORY"] = Convert.ToInt32(drShapeDetail["CONSTANT8"].ToString());

                            if (Convert.ToInt32(drShapeDetail["CONSTANT8"]) == 1)
                            {
                                drShapeProp["PROPERTY_NAME"] = drShapeDetail["DIMENSION8"].ToString() + " *";
                            }
                            else
                            {
                                drShapeProp["PROPERTY_NAME"] = drShapeDetail["DIMENSION8"].ToString();
                            }
                            drShapeProp["COLUMN_VALUE"] = drShapeDetail["DIM_VALUE_8"].ToString();
                            oDsShapeProperties.Tables[0].Rows.Add(drShapeProp);

                        }
                        if (drShapeDetail["DIMENSION9"].ToString() != string.Empty)
                        {
                            DataRow drShapeProp = oDsShapeProperties.Tables[0].NewRow();
                            drShapeProp["FIELD_NAME"] = "VAR_SIZE9";
                            drShapeProp["IS_MANDATORY"] = Convert.ToInt32(drShapeDetail["CONSTANT9"].ToString());

                            if (Convert.ToInt32(drShapeDetail["CONSTANT9"]) == 1)
                            {
                                drShapeProp["PROPERTY_NAME"] = drShapeDetail["DIMENSION9"].ToString() + " *";
                            }
                            else
                            {
                                drShapeProp["PROPERTY_NAME"] = drShapeDetail["DIMENSION9"].ToString();
                            }
                            drShapeProp["COLUMN_VALUE"] = drShapeDetail["DIM_VALUE_9"].ToString();
                            oDsShapeProperties.Tables[0].Rows.Add(drShapeProp);

                        }
                    }
                    // All rows added for every detail row are accepted together, leaving them
                    // Unchanged.
                    oDsShapeProperties.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FillShapeDetail.", this.Name, "partmaster");
                }
                catch
                {
                }
            }
            finally
            {
            }

        }
        #endregion


		#region "Order"

        /// <summary>
        /// Opens the order search through CommomSearch and turns the chosen orders into two
        /// comma-separated strings in the same row order: sProjectNo holds the order numbers and
        /// sProjectID the order ids. The current sProjectID is passed to Get_Order by reference, so
        /// Get_Order receives it and can replace it before the lists below are rebuilt.
        /// </summary>
        private void getProjectID()
        {

            DataSet oDsOrder = new DataSet();
            Search.CommomSearch cCommonSearch = new Search.CommomSearch(ref oTools);
            DataRow oDataRow = null;
            try
            {
                cCommonSearch.Get_Order(ref oDsOrder, ref sProjectID, ref sErr, true);

                if (oDsOrder != null && oDsOrder.Tables.Count > 0 && oDsOrder.Tables[0].Rows.Count > 0)
                {
                    // Both strings are reset before the loop, so a new selection replaces the
                    // previous one instead of extending it.
                    sProjectNo = string.Empty;
                    sProjectID = string.Empty;
                    for (int i = 0; i < oDsOrder.Tables[0].Rows.Count; i++)
                    {
                        oDataRow = oDsOrder.Tables[0].Rows[i];
                        // Each value is followed by a comma, and the trailing comma is cut off
                        // below. Example: rows (P-10, 4) and (P-11, 7) give P-10,P-11 and 4,7.
                        sProjectNo = sProjectNo + oDataRow["ORDER_NO"].ToString() + ",";
                        sProjectID = sProjectID + oDataRow["ORDER_ID"].ToString() + ",";
                    }

                    // With at least one row, each string ends in a comma. The check keeps
                    // Substring from getting a length of -1 on an empty string.
                    if (!sProjectNo.Equals(string.Empty))
                    {
                        sProjectNo = sProjectNo.Substring(0, sProjectNo.Length - 1);
                    }
                    if (!sProjectID.Equals(string.Empty))
                    {
                        sProjectID = sProjectID.Substring(0, sProjectID.Length - 1);
                    }
                }
                else
                {
                    // When no orders come back, sProjectNo and sProjectID are not rebuilt here,
                    // and the message text is put into sErr instead of being shown.
                    sErr = WMsg.MsgManager.GetMessage("M_5796");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "getProjectID.", this.Name, "partmaster");
                }
                catch
                {
                }
            }
            finally
            {
                oDsOrder = null;
                cCommonSearch = null;
            }
        }
        #endregion


		#region "Custom Property"

        /// <summary>
        /// Edits the list values of the custom property named by sFieldName. It finds the
        /// property's class and characteristic ids, opens the list picker with that
        /// characteristic's known values and the row's current text, then writes the chosen values
        /// back to the selected row and the open editor. The choice is passed to
        /// CollectingCustomLovs to update oDsCustomLov. Apply_Dependant_CustomProperty runs only
        /// when at least one value was picked.
        /// </summary>
        private void ShowLovValues()
        {
            Int32 iClassId = -1;
            Int32 iCharId = -1;
            string sLovValue = string.Empty;
            DataRow[] droLovValue = null;
            DataTable oDataTable = new DataTable();
            Custom oCustom = null;
            string sMsg = string.Empty;
            try
            {
                if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                {

                    // Only the first matching row is used; sFieldName goes through
                    // oTools.CompileSQL before it is placed inside the quoted filter.
                    droLovValue = oDsCustom.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sFieldName) + "'");
                    if (droLovValue != null && droLovValue.Length > 0)
                    {
                        // TryParse sets the out value to 0 when parsing fails, so a blank CLASS_ID
                        // or CHAR_ID reaches the picker as 0, not -1.
                        Int32.TryParse(droLovValue[0]["CLASS_ID"].ToString(), out iClassId);
                        Int32.TryParse(droLovValue[0]["CHAR_ID"].ToString(), out iCharId);

                        sLovValue = droLovValue[0]["CHAR_VALUE"].ToString();
                        if (oDsCustomLov != null && oDsCustomLov.Tables.Count > 0)
                        {
                            // The filter is set on the table's shared DefaultView and stays on it
                            // after this method; ToTable copies only the rows of this
                            // characteristic. Example: iCharId 7 gives CHAR_ID=7. Without
                            // oDsCustomLov, the picker gets an empty table.
                            oDsCustomLov.Tables[0].DefaultView.RowFilter = "CHAR_ID=" + iCharId;
                            oDataTable = oDsCustomLov.Tables[0].DefaultView.ToTable();
                        }

                        CustomProperties.frmSearchLOV frmProperyVal = new CustomProperties.frmSearchLOV(ref oTools, iClassId, iCharId, 2, 0, 0, oDataTable, false);
                        frmProperyVal.StartPosition = FormStartPosition.CenterScreen;
                        try
                        {
                            // The current DEFAULT_VALUE is handed to the picker as the
                            // preselection. The empty catch lets the picker open without it when
                            // oSelectedDataRows is null or empty.
                            if (oSelectedDataRows[0]["DEFAULT_VALUE"].ToString().Length > 0)
                            {
                                frmProperyVal.sLOVvalues = oSelectedDataRows[0]["DEFAULT_VALUE"].ToString();
                                frmProperyVal.bfromAddDocument = true;
                            }
                        }
                        catch
                        {
                        }
                        frmProperyVal.ShowDialog();

                        DataSet oDsCustomValues = frmProperyVal.coDs;

                        if (oDsCustomValues != null && oDsCustomValues.Tables.Count > 0 && oDsCustomValues.Tables[0].Rows.Count > 0)
                        {
                            string stemp = string.Empty;

                           
                            // Each chosen LOV_VALUE gets a trailing comma. Example: A and B give
                            // "A,B,".
                            foreach (DataRow drow in oDsCustomValues.Tables[0].Rows)
                                stemp += drow["LOV_VALUE"].ToString() + ",";

                            // Text over 98 characters is cut to 98 and "..." is appended. The last
                            // character is then removed below, so "A,B," becomes "A,B", while a
                            // cut text of 101 characters becomes 100 characters ending in "..".
                            if (stemp.Length > 98)
                            {
                                stemp = stemp.Substring(0, 98) + "...";
                            }
                            if (oSelectedDataRows != null && oSelectedDataRows.Length > 0)
                            {
                                oSelectedDataRows[0]["DEFAULT_VALUE"] = stemp.Substring(0, stemp.Length - 1);
                                gvPartproperties.ActiveEditor.Text = stemp.Substring(0, stemp.Length - 1);
                            }
                            if (oCustom == null)
                                oCustom = new Custom(ref oTools);

                            // oDsCustomLov is passed by reference along with the chosen values for
                            // this characteristic. A -1 result is turned into an exception
                            // carrying sMsg, so the outer catch shows it.
                            if (oCustom.CollectingCustomLovs(ref oDsCustomLov, oDsCustomValues, iCharId, false, ref sMsg) == -1)
                                throw (new Exception(sMsg));

                            // Dependent properties are applied only after both the display text
                            // and the list values are updated.
                            Apply_Dependant_CustomProperty();
                        }
                        else
                        {
                            if (oCustom == null)
                                oCustom = new Custom(ref oTools);
                            // CollectingCustomLovs also runs when nothing was picked, and receives
                            // that null or empty set as it stands.
                            if (oCustom.CollectingCustomLovs(ref oDsCustomLov, oDsCustomValues, iCharId, false, ref sMsg) == -1)
                                throw (new Exception(sMsg));

                            //In case no values are selected reset the values.
                            try
                            {
                                // DEFAULT_VALUE is cleared only when the picker's sLOVvalues ends
                                // up empty. A null sLOVvalues throws and is swallowed, which
                                // leaves the old value in place.
                                if (oSelectedDataRows != null && oSelectedDataRows.Length > 0 && frmProperyVal.sLOVvalues.Length == 0)
                                    oSelectedDataRows[0]["DEFAULT_VALUE"] = string.Empty;
                            }
                            catch
                            {
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the picker, from CollectingCustomLovs or from the dependent
                // update are shown first and then logged; a logging failure is swallowed.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowLovValues.", this.Name, "partmaster");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }
        #endregion

    }
}
