/*
 * Handles grid and tree events on the part details form and chooses the in-place editor for the
 * property grid's VALUE column. When the focused row of grdviewPart changes, its IS_CUSTOM flag
 * sends the row to SelectCharEditor, SelectAttrEditor or SelectEditor. Each editor method looks up
 * the field's metadata, picks one of the shared repository items (button, numeric, text or date),
 * sizes it and decides whether the cell may be edited. The focus handler fills
 * oSelectedDataRows[0], which getProjectID later writes the chosen orders into, so the focus
 * handler must run first. Other handlers guard a context menu, refresh the part-used list and
 * handle double-clicks in the document tree.
 */
#region Using
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;

using Shared;

using WSecurity;
using System.Data.SqlClient;
using System.Data.OleDb;
using Search;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraTreeList;
using WMstLogics;



#endregion
namespace PartMaster
{
    public partial class frmPartDetails : Form
    {

        /// <summary>
        /// Cancels the old-revision context menu when the first selected node in xtlObjects has an
        /// empty OBJECT_ID, so the menu only opens on a node that carries an object id. Any
        /// exception while reading the selection is swallowed and the menu opens as usual.
        /// </summary>
        private void cmnuOldRev_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (xtlObjects.Selection[0]["OBJECT_ID"].ToString() == string.Empty)
                {
                    e.Cancel = true;
                    return;
                }
 
            }
            catch (Exception){ }
            
        }

        /// <summary>
        /// Rebuilds the part-used list each time the combo selection changes; any exception from
        /// the rebuild is swallowed.
        /// </summary>
        private void cboPUL_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ShowPartUsedList();
            }
            catch 
            {
            }
                       
        }




        #region Xtratreelist for Document and ECnumber details

        /// <summary>
        /// In CR mode a double-click never opens document details; it picks an ECR row from
        /// xtlPartUsedList instead. In every other mode the document details are shown and any
        /// error is only logged.
        /// </summary>
        private void xtlDocs_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (sFrom == "CR")
            {
                // Needs a selected row with a non-empty column 1, and column 2 must hold the
                // integer value of Part_Used_In.ECR as text.
                if (xtlPartUsedList.Selection.Count > 0 && xtlPartUsedList.Selection[0][1].ToString() != String.Empty)
                    if (xtlPartUsedList.Selection[0][2].ToString() == ((int)Shared.Enumerators.Part_Used_In.ECR).ToString())
                    {

                        // Column 5 holds the object id. A non-numeric value returns before iObjID
                        // is touched, while a value below 1 is stored in iObjID but the form stays
                        // visible.
                        if (xtlPartUsedList.Selection[0][5].ToString() != string.Empty)
                        {
                            int iParsedID;
                            if (!Int32.TryParse(xtlPartUsedList.Selection[0][5].ToString(), out iParsedID)) return;
                            iObjID = iParsedID;
                            if (iObjID < 1) return;
                            // Type 8 is set alongside the chosen id and the form is hidden rather
                            // than closed, so the instance and both fields stay readable after the
                            // double-click.
                            iObjtype = 8;
                            this.Hide();

                        }

                    }

                    // Every CR-mode double-click ends here, whether or not an ECR was picked.
                    return;
            }
            try
            {
                ShowDocumentDetails();
            }
            catch (Exception ex)
            {
                try
                {
                    // A failure inside the logger is swallowed so it never reaches the user.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                {
                }
            }
        }


        #endregion

        /// <summary>
        /// Sets up the VALUE editor for a standard attribute row (IS_CUSTOM 2). It looks the row's
        /// FIELD_NAME up as ATTRIBUTE_NAME in oDsAttributes, reads type, size, decimals, LOV type
        /// and ATTRIBUTE_ID, and keeps the type and id in the form fields iDataType and
        /// iAttributeID. Returns 1 on success or an empty selection. Returns -1 when the attribute
        /// is not found or an exception occurs, with the message in sErr.
        /// </summary>
        private int SelectAttrEditor(DataRow[] oSelectedRow, ref string sErr)
        {
            int iCanModify=0, iFieldSize = 0, iDecimalSize = 0, iLOVType=0;
            // Reset first so a failure before the metadata is read leaves -1 instead of the
            // previous row's type; TryParse below writes 0 when the text is not a number.
            iDataType = -1;
            DataRow[] oRows = null;
            try
            {

              if (oSelectedRow.Length > 0)
                {

                  // Editing is allowed only when the part status is 0 and iCanEditAttribute is
                  // exactly 1; any other combination keeps VALUE read-only.
                  if (iPartStatus != 0 || iCanEditAttribute !=1 )
                  {
                      iCanModify = 0;
                  }
                  else
                  {
                      iCanModify = 1;
                  }
                  
                  sPropertyFieldName = oSelectedRow[0]["FIELD_NAME"].ToString();
                  if (oDsAttributes != null && oDsAttributes.Tables.Count > 0 && oDsAttributes.Tables[0].Rows.Count > 0)
                  {
                      // Single quotes are doubled so a name with an apostrophe still forms a valid
                      // DataTable.Select filter, e.g. O'Ring becomes 'O''Ring'.
                      oRows = oDsAttributes.Tables[0].Select("ATTRIBUTE_NAME='" + sPropertyFieldName.Replace("'", "''") + "'");
                      if (oRows == null || oRows.Length <= 0) return -1;
                  }

                  Int32.TryParse(oRows[0]["DATA_TYPE"].ToString(), out iDataType);
                  Int32.TryParse(oRows[0]["FIELD_SIZE"].ToString(), out iFieldSize);
                  Int32.TryParse(oRows[0]["DECIMAL_SIZE"].ToString(), out iDecimalSize);
                  Int32.TryParse(oRows[0]["LOV_TYPE"].ToString(), out iLOVType);
                  Int32.TryParse(oRows[0]["ATTRIBUTE_ID"].ToString(), out iAttributeID);

                    // The grid as a whole is made editable; each branch below then decides whether
                    // the VALUE column itself can change.
                    grdviewPart.OptionsBehavior.Editable=true;

                    // An LOV type of 1 takes priority over the data type: the value is chosen
                    // through the button editor, and its text box is read-only so nothing can be
                    // typed.
                    if (iLOVType == 1)
                    {
                        rpiButton.ReadOnly = true;
                        try
                        {
                            if (rpiButton.Buttons.Count > 0) rpiButton.Buttons[1].Visible = false;
                        }
                        catch { }
                        // Each branch first turns AllowEdit off and turns it back on only when
                        // iCanModify is 1, so a row never inherits edit permission from the
                        // previously focused row.
                        grdviewPart.Columns["VALUE"].ColumnEdit = rpiButton;
                        grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = false;

                        if (iCanModify == 1)
                        {
                            grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                        }

                    }
                  

                    else
                  if (iDataType == 0)
                  {
                      // Integer type 0 takes its bounds from the field size. For example, size 4
                      // gives MaxValue 10^4-1 = 9999 and MinValue -(10^3-1) = -999.
                      rpiNumeric.MaxValue = Convert.ToDecimal(System.Math.Pow(10, Convert.ToDouble(iFieldSize)) - 1);
                      rpiNumeric.MinValue = new decimal(0) - Convert.ToDecimal(System.Math.Pow(10, Convert.ToDouble(iFieldSize - 1)) - 1);

                      if (iDecimalSize == 0) rpiNumeric.IsFloatValue = false; else rpiNumeric.IsFloatValue = true;
                      rpiNumeric.Mask.EditMask = "";
                      string sMask = string.Empty;
                      // One # per integer digit (field size minus decimals). When no digits remain
                      // the mask stays empty and no EditMask is applied.
                      for (int i = 0; i < iFieldSize - iDecimalSize; i++)
                      {
                          sMask += "#";
                      }
                      if (sMask.Length > 0)
                      {
                          rpiNumeric.Mask.EditMask = sMask;
                      }
                      grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                      grdviewPart.Columns["VALUE"].ColumnEdit = rpiNumeric;
                      if (iCanModify == 1)
                      {
                          grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                      }

                  }
                  else if (iDataType == 1)
                  {
                      // Text type 1 limits the typed length to FIELD_SIZE characters.
                      rpiText.MaxLength = iFieldSize;
                      grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                      grdviewPart.Columns["VALUE"].ColumnEdit = rpiText;
                      if (iCanModify == 1)
                      {
                          grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                      }

                  }
                  else if (iDataType == 2)
                  {
                      // Decimal type 2 shares rpiNumeric with type 0; the bounds set here are
                      // replaced further down by the value built from the digit mask.
                      rpiNumeric.MaxValue = Convert.ToDecimal(System.Math.Pow(10, Convert.ToDouble(iFieldSize)) - 1);
                      rpiNumeric.MinValue = new decimal(0) - Convert.ToDecimal(System.Math.Pow(10, Convert.ToDouble(iFieldSize - 1)) - 1);

                      grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                      grdviewPart.Columns["VALUE"].ColumnEdit = rpiNumeric;
                      rpiNumeric.MaxValue = Convert.ToDecimal(System.Math.Pow(10, Convert.ToDouble(iFieldSize)) - 1);
                      rpiNumeric.MinValue = new decimal(0) - Convert.ToDecimal(System.Math.Pow(10, Convert.ToDouble(iFieldSize - 1)) - 1);

                      if (iDecimalSize == 0) rpiNumeric.IsFloatValue = false; else rpiNumeric.IsFloatValue = true;


                      rpiNumeric.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                      string sMask = string.Empty; string sDecMask = string.Empty;
                      // Builds a display mask and a matching all-nines number together. For
                      // example, size 5 with 2 decimals gives "###.##" and "999.99".
                      for (int i = 0; i < iFieldSize - iDecimalSize; i++)
                      {
                          sMask += "#"; sDecMask += "9";
                      }
                      if (iDecimalSize > 0)
                      {
                          sMask += ".";sDecMask += ".";
                          for (int i = 0; i < iDecimalSize; i++)
                          {
                              sMask += "#";sDecMask += "9";
                          }
                      }
                      rpiNumeric.Mask.EditMask = sMask;
                      // The final bounds are plus and minus that number, so size 5 with 2 decimals
                      // allows -999.99 to 999.99.
                      rpiNumeric.MaxValue = Convert.ToDecimal(sDecMask);
                      rpiNumeric.MinValue = new decimal(0) - Convert.ToDecimal(sDecMask);

                      if (iCanModify == 1)
                      {
                          grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                      }

                  }
                  else if (iDataType == 3)
                  {
                      grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                      // Date type 3 uses the shared date editor, with the user's local date format
                      // for both display and editing.
                      grdviewPart.Columns["VALUE"].ColumnEdit = rpiDate;
                      rpiDate.DisplayFormat.FormatString = oTools.sLocalDateFormat;
                      rpiDate.EditFormat.FormatString = oTools.sLocalDateFormat;
                      if (iCanModify == 1)
                      {
                          grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                      }

                  }
                  
                  
                  // Any other data type falls through without assigning an editor, so the column
                  // keeps the one the previous row set, and still returns 1.
                  return 1;
                }
              return 1;

            }
            catch (Exception ex)
            {
                // The message goes back through sErr; the full exception text is only logged.
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SelectEditor", this.Name, "PartDetails");
                }
                catch
                {
                }
                return -1;
            }
        }
    


        /// <summary>
        /// Sets up the VALUE editor for a custom characteristic row (IS_CUSTOM 1), looking its
        /// FIELD_NAME up in oDSCustomPart. Beyond the data type it applies per-row CAN_MODIFY and
        /// CAN_ADD permissions and the obsolete flag. A local iDataType hides the form's field, so
        /// this method leaves that field as SelectAttrEditor last set it. Returns 0 for the
        /// read-only part states. Otherwise it returns iReturn's starting value of -1, including
        /// after errors, which are only logged.
        /// </summary>
        private int SelectCharEditor(DataRow[] oSelectedRow, ref string sErr)
        {
            #region Local Variables 
            int iCanModify = -1;
            int iCanView = 0;
            int iIsObsolete = 0;
            int isValueEntered = 0;
            int iLOVType = 0;
            int iDataType = -1;
            int iFiledSize = -1;
            int iDecimalSize = -1;
            int iReturn = -1;
            string sCharName = string.Empty;
            #endregion 
            try
            {
                #region Check For Revision Document

                // An extended part locks the whole grid, not just the VALUE column.
                if (iIsExtended == 1)
                {
                    grdviewPart.OptionsBehavior.Editable = false;
                    return 0;
                }

                // Any non-zero part status removes the custom editor and marks VALUE read-only.
                // AllowEdit stays true, so the default editor still opens but cannot change the
                // value.
                if (iPartStatus != 0 || iIsExtended == 1)
                {
                    grdviewPart.Columns["VALUE"].ColumnEdit = null;
                    grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                    grdviewPart.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                    return 0;

                }
                #endregion
                #region Get the properties of the Property Field

                // Starts from a locked but not read-only column; the branches below unlock VALUE
                // only when permissions allow.
                grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                grdviewPart.Columns["VALUE"].OptionsColumn.ReadOnly = false;
                grdviewPart.OptionsBehavior.Editable = true;
                if (oSelectedRow == null || oSelectedRow.Length <= 0 || oSelectedRow[0] == null)
                    return -1;


                #region Select the Property Data Type and Length
                sPropertyFieldName = oSelectedRow[0]["FIELD_NAME"].ToString();
                DataRow[] oSelectedRows = null;
                if (oDSCustomPart != null && oDSCustomPart.Tables.Count > 0 && oDSCustomPart.Tables[0].Rows.Count > 0)
                {
                    oSelectedRows = oDSCustomPart.Tables[0].Select("FIELD_NAME='" + sPropertyFieldName.Replace("'", "''") + "'");
                    if (oSelectedRows == null || oSelectedRows.Length <= 0) return -1;
                }
                Int32.TryParse(oSelectedRows[0]["DATA_TYPE"].ToString().Trim(), out iDataType);
                Int32.TryParse(oSelectedRows[0]["FIELD_SIZE"].ToString(), out iFiledSize);
                Int32.TryParse(oSelectedRows[0]["DECIMAL_SIZE"].ToString(), out iDecimalSize);
                sCharName = oSelectedRows[0]["CHAR_NAME"].ToString();




                // Whether a value already exists decides which permission applies: CAN_MODIFY for
                // an existing value, CAN_ADD for an empty one.
                if (oSelectedRows[0]["CHAR_VALUE"].ToString().Length > 0)
                {
                    isValueEntered = 1;
                }
                else
                {
                    isValueEntered = 0;
                }

                // When the relevant flag is blank the final else grants editing. For example, a
                // filled CHAR_VALUE with a blank CAN_MODIFY ends with iCanModify 1.
                if (oSelectedRows[0]["CAN_MODIFY"].ToString() != "" && isValueEntered == 1)
                {
                    Int32.TryParse(oSelectedRows[0]["CAN_MODIFY"].ToString(), out iCanModify);
                }
                else if (oSelectedRows[0]["CAN_ADD"].ToString() != "" && isValueEntered == 0)
                {
                    Int32.TryParse(oSelectedRows[0]["CAN_ADD"].ToString(), out iCanModify);
                }
                else
                {
                    iCanModify = 1;
                }
                if (oSelectedRows[0]["IS_OBSOLETE"].ToString() != "")
                {
                    Int32.TryParse(oSelectedRows[0]["IS_OBSOLETE"].ToString(), out iIsObsolete);
                }

               

                // A blank CAN_VIEW counts as 1.
                if (oSelectedRows[0]["CAN_VIEW"].ToString() != "")
                {
                    Int32.TryParse(oSelectedRows[0]["CAN_VIEW"].ToString(), out iCanView);
                }
                else
                {
                    iCanView = 1;
                }
             


                Int32.TryParse(oSelectedRows[0]["LOV_TYPE"].ToString(), out iLOVType);


               




                // As for attributes, an LOV type of 1 overrides the data type and forces selection
                // through the read-only button editor.
                if (iLOVType == 1)
                {
                    rpiButton.ReadOnly = true;
                    try
                    {
                        if (rpiButton.Buttons.Count > 0) rpiButton.Buttons[1].Visible = false;
                    }
                    catch { }
                    grdviewPart.Columns["VALUE"].ColumnEdit = rpiButton;
                    grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = false;

                    if (iCanModify == 1)
                    {
                        // An obsolete characteristic stays locked even when the user holds modify
                        // or add permission.
                        if (iIsObsolete == 1)
                        {
                         

                            grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                        }
                        else
                        {
                         

                            grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                        }
                    }

                }
                #endregion

                else
                    if (iDataType == 0)
                    {
                        // Same bounds rule as for attributes. For example, size 3 allows -99 to
                        // 999.
                        rpiNumeric.MaxValue = Convert.ToDecimal(System.Math.Pow(10, Convert.ToDouble(iFiledSize)) - 1);
                        rpiNumeric.MinValue = new decimal(0) - Convert.ToDecimal(System.Math.Pow(10, Convert.ToDouble(iFiledSize - 1)) - 1);

                        if (iDecimalSize == 0) rpiNumeric.IsFloatValue = false; else rpiNumeric.IsFloatValue = true;
                        rpiNumeric.Mask.EditMask = "";
                        string sMask = string.Empty;
                        // One # per integer digit; an empty result leaves EditMask blank.
                        for (int i = 0; i < iFiledSize - iDecimalSize; i++)
                        {
                            sMask += "#";
                        }

                        if (sMask.Length > 0)
                        {
                            rpiNumeric.Mask.EditMask = sMask;
                        }
                        grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                        grdviewPart.Columns["VALUE"].ColumnEdit = rpiNumeric;
                        if (iCanModify == 1)
                        {
                            if (iIsObsolete == 1)
                            {
                                grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                            }
                            else
                            {
                                grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                            }
                        }

                    }
                    else if (iDataType == 1)
                    {
                        // Typed text is limited to FIELD_SIZE characters.
                        rpiText.MaxLength = iFiledSize;
                        grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                        grdviewPart.Columns["VALUE"].ColumnEdit = rpiText;
                        if (iCanModify == 1)
                        {
                            if (iIsObsolete == 1)
                            {
                                grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                            }
                            else
                            {
                                grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                            }
                        }

                    }
                    else if (iDataType == 2)
                    {
                        // These bounds are replaced further down by the number built from the
                        // digit mask.
                        rpiNumeric.MaxValue = Convert.ToDecimal(System.Math.Pow(10, Convert.ToDouble(iFiledSize)) - 1);
                        rpiNumeric.MinValue = new decimal(0) - Convert.ToDecimal(System.Math.Pow(10, Convert.ToDouble(iFiledSize - 1)) - 1);
                        grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                        grdviewPart.Columns["VALUE"].ColumnEdit = rpiNumeric;
                        if (iCanModify == 1)
                        {
                            if (iIsObsolete == 1)
                            {
                                grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                            }
                            else
                            {
                                grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                            }
                        }
                        rpiNumeric.MaxValue = Convert.ToDecimal(System.Math.Pow(10, Convert.ToDouble(iFiledSize)) - 1);
                        rpiNumeric.MinValue = new decimal(0) - Convert.ToDecimal(System.Math.Pow(10, Convert.ToDouble(iFiledSize - 1)) - 1);

                        if (iDecimalSize == 0) rpiNumeric.IsFloatValue = false; else rpiNumeric.IsFloatValue = true;


                        rpiNumeric.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                        // Same mask building as for attributes. For example, size 6 with 0
                        // decimals gives "######" and 999999, with no decimal point appended.
                        string sMask = string.Empty; string sDecMask = string.Empty;
                        for (int i = 0; i < iFiledSize - iDecimalSize; i++)
                        {
                            sMask += "#"; sDecMask += "9";
                        }
                        if (iDecimalSize > 0)
                        {
                            sMask += ".";
                            sDecMask += ".";
                            for (int i = 0; i < iDecimalSize; i++)
                            {
                                sMask += "#"; sDecMask += "9";
                            }
                        }

                        rpiNumeric.Mask.EditMask = sMask;
                        // The final range is symmetric around zero, built from the all-nines
                        // string.
                        rpiNumeric.MaxValue = Convert.ToDecimal(sDecMask);
                        rpiNumeric.MinValue = new decimal(0) - Convert.ToDecimal(sDecMask);
                        if (iCanModify == 1)
                        {
                            if (iIsObsolete == 1)
                            {
                                grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                            }
                            else
                            {
                                grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                            }
                        }

                    }
                    else if (iDataType == 3)
                    {
                        // No format strings are set here, so rpiDate keeps whatever display and
                        // edit formats it already carries.
                        grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                        grdviewPart.Columns["VALUE"].ColumnEdit = rpiDate;
                        if (iCanModify == 1)
                        {
                            if (iIsObsolete == 1)
                            {
                                grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                            }
                            else
                            {
                                grdviewPart.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                            }
                        }

                    }

                #endregion



            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SelectCharEditor.", this.Name, "partmaster");
                }
                catch
                {
                }
            }
            // Every path that reaches this line returns iReturn, which is never reassigned in the
            // method.
            return iReturn;
        }
        /// <summary>
        /// Chooses the editor setup for the newly focused property row. Only the first selected row
        /// is read into oSelectedDataRows[0], which getProjectID later writes to; the array is
        /// sized to the selection count but its other slots stay null. IS_CUSTOM 1 goes to
        /// SelectCharEditor and 2 to SelectAttrEditor. Anything else, including a blank value that
        /// parses to 0, goes to SelectEditor. Return codes are ignored, and sErr receives any
        /// message.
        /// </summary>
        private void grdviewPart_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            int iIsCustom = 0;
            try
            {
                oSelectedRow = (grdPartProperties.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                if (oSelectedRow.Length > 0)
                {
                    oSelectedDataRows = new DataRow[oSelectedRow.Length];
                    oSelectedDataRows[0] = (grdPartProperties.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(oSelectedRow[0]);
                    
                    if (oSelectedDataRows != null && oSelectedDataRows.Length > 0 && oSelectedDataRows[0] != null)
                    {
                        Int32.TryParse(oSelectedDataRows[0]["IS_CUSTOM"].ToString(), out iIsCustom);
                        if (iIsCustom == 1)
                        {
                            SelectCharEditor(oSelectedDataRows, ref sErr);
                        }
                        else
                            if (iIsCustom == 2)
                            {
                                SelectAttrEditor(oSelectedDataRows, ref sErr);
                            }
                            else
                        SelectEditor(oSelectedDataRows, ref sErr);
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {

                    oTools.ErrorLog(ex.ToString(), ex.Message, "grdviewPart_FocusedRowChanged.", this.Name, "partmaster");
                }
                catch
                {
                }
                // Unlike the editor methods, an error here is also shown to the user after
                // logging.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);


            }
        }

        /// <summary>
        /// Lets the user pick orders through the common search and writes them into the focused
        /// property row. Order numbers go to VALUE and order ids to KEY_FIELD as comma-separated
        /// lists, and the same text is pushed into the open cell editor. It relies on
        /// oSelectedDataRows[0] having been filled by the focus handler.
        /// </summary>
        private void getProjectID()
        {
            DataSet oDSProj = new DataSet();
            bool isAll = false;
            CommomSearch oComSearch = new CommomSearch(ref oTools);
            try
            {
                // The current sProjectID is passed by reference to the search, and the chosen
                // orders come back as rows in oDSProj.
                oComSearch.Get_Order(ref oDSProj, ref sProjectID, ref sErr, true);
                if (oDSProj != null && oDSProj.Tables.Count > 0 && oDSProj.Tables[0].Rows.Count > 0)
                {
                    // Both form fields are cleared first so the new selection replaces the old one
                    // instead of being appended to it.
                    sProjectNo = string.Empty;
                    sProjectID = string.Empty;
                    for (int i = 0; i < oDSProj.Tables[0].Rows.Count; i++)
                    {
                        // For example, rows (A1, 5) and (B2, 9) build "A1,B2," and "5,9,". The
                        // trailing commas are cut below, giving VALUE "A1,B2" and KEY_FIELD "5,9".
                        sProjectNo = sProjectNo + oDSProj.Tables[0].Rows[i]["ORDER_NO"].ToString()+",";
                        sProjectID = sProjectID + oDSProj.Tables[0].Rows[i]["ORDER_ID"].ToString()+",";
                    }

                    if (!sProjectNo.Equals(string.Empty))
                    {
                        sProjectNo = sProjectNo.Substring(0, sProjectNo.Length - 1);
                        oSelectedDataRows[0]["VALUE"] = sProjectNo;
                    }
                    if (!sProjectID.Equals(string.Empty))
                    {
                        sProjectID = sProjectID.Substring(0, sProjectID.Length - 1);
                        oSelectedDataRows[0]["KEY_FIELD"] = sProjectID;
                    }
                    if (isAll)
                    {
                        sProjectNo = "All projects selected";
                        oSelectedDataRows[0]["VALUE"] =  sProjectNo;
                    }
                    // The active editor's text is updated too, so the open cell shows the same
                    // list as the underlying data row.
                    DevExpress.XtraGrid.Views.Grid.GridView OGridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdPartProperties.FocusedView;
                    if (OGridView != null) OGridView.ActiveEditor.Text = oSelectedDataRows[0]["VALUE"].ToString();
                }
                else
                {
                    // An empty result leaves the row untouched and only stores the message in sErr
                    // for the caller.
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
                // Releases the references to the search helper and its result set.
                oComSearch = null;
                oDSProj = null;
            }
        }







    }
}
