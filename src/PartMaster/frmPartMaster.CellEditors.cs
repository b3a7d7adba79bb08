/*
 * Chooses and sets up the in-cell editor for the DEFAULT_VALUE column of gvPartproperties, based
 * on the row being edited. Each method checks for one kind of row: custom fields (IS_CUSTOM "1"),
 * attributes (IS_CUSTOM "2"), two date fields, two numeric fields, or a fixed list of lookup
 * fields. On a match it assigns one of the shared repository editors (spin, text, date or button)
 * and sets its limits, mask and the column's edit flags. rpiSpinEdit, rpiTextEdit and
 * rpiButtonEdit are single shared instances and ColumnEdit applies to the whole column, so each
 * matching call overwrites earlier settings, and anything a branch does not touch keeps its
 * previous value. Every method catches its own exceptions, shows the message and then tries to log
 * it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Columns;

namespace PartMaster
{
    public partial class frmPartMaster : System.Windows.Forms.Form
    {
        /// <summary>
        /// Picks the editor for a custom-field row by looking up its definition in the first table
        /// of oDsCustom and switching on DATA_TYPE (0 and 2 spin, 1 text, 3 date). LOV_TYPE 1 then
        /// replaces that choice with the button editor.
        /// </summary>
        private void ManageCustomEditer(DataRow oDataRow)
        {
            try
            {
                // Rows whose IS_CUSTOM is anything other than "1" leave the column editor
                // untouched.
                if (oDataRow["IS_CUSTOM"].ToString() == "1")
                {
                    // The -1 starting values match no branch, so when no definition row is found
                    // nothing below changes the column.
                    int iProp_Type = -1;
                    int iLov_Type = -1;
                    int iSize = -1, iDecimal = -1;
                    if (oDsCustom != null && oDsCustom.Tables.Count > 0)
                    {
                        // Doubling single quotes keeps a field name containing an apostrophe valid
                        // inside the DataTable.Select filter. Only the first matching row is used.
                        DataRow[] oDr = oDsCustom.Tables[0].Select("FIELD_NAME='" + oDataRow["FIELD_NAME"].ToString().Replace("'", "''") + "'");
                        if (oDr.Length > 0)
                        {
                            // A failed TryParse sets its output to 0, not -1. A found row with a
                            // blank DATA_TYPE therefore takes the type 0 branch, and a blank
                            // DECIMAL_SIZE counts as no decimals.
                            Int32.TryParse(oDr[0]["DATA_TYPE"].ToString(), out iProp_Type);
                            Int32.TryParse(oDr[0]["LOV_TYPE"].ToString(), out iLov_Type);
                            Int32.TryParse(oDr[0]["FIELD_SIZE"].ToString(), out iSize);
                            Int32.TryParse(oDr[0]["DECIMAL_SIZE"].ToString(), out iDecimal);
                        }

                        if (iProp_Type == 0)
                        {
                            // The range is 10^size - 1 upward and one digit shorter downward. For
                            // example, FIELD_SIZE 5 gives MaxValue 99999 and MinValue -9999.
                            rpiSpinEdit.MaxValue = Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(iSize)) - 1);
                            rpiSpinEdit.MinValue = 0 - Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(iSize - 1)) - 1);
                            if (iDecimal == 0)
                                rpiSpinEdit.IsFloatValue = false;
                            else
                                rpiSpinEdit.IsFloatValue = true;


                            // MaskType is not set in this branch, so the mask type last set on the
                            // shared spin editor applies. The mask holds only the integer digits:
                            // size 5 with 2 decimals gives "###". When size is not greater than
                            // decimals, the mask stays empty.
                            rpiSpinEdit.Mask.EditMask = "";
                            string sMask = string.Empty;

                            for (int iCount = 0; iCount < (iSize - iDecimal); iCount++)
                            {
                                sMask += "#";
                            }

                            if (sMask.Length > 0)
                            {
                                rpiSpinEdit.Mask.EditMask = sMask;

                            }
                            // Setting ColumnEdit on the column switches the editor for every cell
                            // in DEFAULT_VALUE, not only the current row.
                            gvPartproperties.Columns["DEFAULT_VALUE"].ColumnEdit = rpiSpinEdit;
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = false;
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                        }
                        else if (iProp_Type == 1)
                        {
                            int iMaxLength = 0;
                            // FIELD_SIZE is parsed again here as the text length limit. It becomes
                            // 0 when it is not a number.
                            Int32.TryParse(oDr[0]["FIELD_SIZE"].ToString(), out iMaxLength);

                            gvPartproperties.Columns["DEFAULT_VALUE"].ColumnEdit = rpiTextEdit;
                            rpiTextEdit.MaxLength = iMaxLength;
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;

                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = false;
                        }
                        else if (iProp_Type == 2)
                        {
                            // These two bounds are overwritten further down by the digit-string
                            // range, so only IsFloatValue from this block has a lasting effect.
                            rpiSpinEdit.MaxValue = Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(iSize)) - 1);
                            rpiSpinEdit.MinValue = 0 - Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(iSize - 1)) - 1);
                            if (iDecimal == 0)
                                rpiSpinEdit.IsFloatValue = false;
                            else
                                rpiSpinEdit.IsFloatValue = true;

                            rpiSpinEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                            string sMask = string.Empty;
                            string sRegEx = string.Empty;
                            // Builds a mask and a matching all-nines string digit by digit. For
                            // example, size 7 with 2 decimals gives mask "#####.##" and string
                            // "99999.99". Size 4 with 0 decimals gives "####" and "9999".
                            for (int iCount = 0; iCount < (iSize - iDecimal); iCount++)
                            {
                                sMask += "#";
                                sRegEx += "9";
                            }
                            if (iDecimal > 0)
                            {
                                sMask += ".";
                                sRegEx += ".";
                                for (int iCount = 0; iCount < iDecimal; iCount++)
                                {
                                    sMask += "#";
                                    sRegEx += "9";
                                }

                            }

                            rpiSpinEdit.Mask.EditMask = sMask;

                            // The final range is plus or minus the all-nines value, e.g. -99999.99
                            // to 99999.99. If size and decimals are both 0, the string is empty,
                            // Convert.ToDecimal throws FormatException, and the catch block below
                            // reports it.
                            rpiSpinEdit.MaxValue = System.Convert.ToDecimal(sRegEx);
                            rpiSpinEdit.MinValue = 0 - System.Convert.ToDecimal(sRegEx);

                            gvPartproperties.Columns["DEFAULT_VALUE"].ColumnEdit = rpiSpinEdit;
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = false;
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                        }
                        else if (iProp_Type == 3)
                        {
                            // The date editor is shared with ManageDateEditer, and no size or
                            // decimal setting applies to it.
                            gvPartproperties.Columns["DEFAULT_VALUE"].ColumnEdit = rpiDateEdit;
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = false;
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                        }
                        // Checked after the type switch so that any list-of-values field ends up
                        // with the button editor. With ReadOnly true and AllowEdit true the editor
                        // can still open, but its text cannot be changed by typing.
                        if (iLov_Type == 1)
                        {
                            gvPartproperties.Columns["DEFAULT_VALUE"].ColumnEdit = rpiButtonEdit;
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = true;
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                        }

                    }
                }
            }
            catch (Exception e)
            {
                // The error is shown to the user first. The method then returns normally, with the
                // column left in whatever state it reached before the failure.
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Logging has its own empty catch so that a failure while writing the log cannot
                // escape the handler.
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "ManageCustomEditer",this.Name,"PART_MASTER" );
                }
                catch { }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Mirrors ManageCustomEditer step for step, with the same sizing rules and examples. It
        /// differs only in the rows it handles: IS_CUSTOM "2", looked up in oDsAttribute. It is
        /// logged under an empty method name.
        /// </summary>
        private void ManageAttributeEditor(DataRow oDataRow)
        {
            // These are declared outside the try but are read only inside it. The -1 values again
            // mean "no definition found, change nothing".
            int iProp_Type = -1;
            int iLov_Type = -1;
            int iSize = -1, iDecimal = -1;
            //Attribute property
            try
            {
                if (oDataRow["IS_CUSTOM"].ToString() == "2")
                {
                    if (oDsAttribute != null && oDsAttribute.Tables.Count > 0)
                    {
                        // The attribute table is keyed by ATTRIBUTE_NAME, but it is matched
                        // against the grid row's FIELD_NAME value.
                        DataRow[] oDr = oDsAttribute.Tables[0].Select("ATTRIBUTE_NAME='" + oDataRow["FIELD_NAME"].ToString().Replace("'", "''") + "'");
                        if (oDr.Length > 0)
                        {
                            // As in the custom path, an unparseable DATA_TYPE becomes 0 and
                            // selects the first spin branch.
                            Int32.TryParse(oDr[0]["DATA_TYPE"].ToString(), out iProp_Type);
                            Int32.TryParse(oDr[0]["LOV_TYPE"].ToString(), out iLov_Type);
                            Int32.TryParse(oDr[0]["FIELD_SIZE"].ToString(), out iSize);
                            Int32.TryParse(oDr[0]["DECIMAL_SIZE"].ToString(), out iDecimal);
                        }

                        if (iProp_Type == 0)
                        {
                            rpiSpinEdit.MaxValue = Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(iSize)) - 1);
                            rpiSpinEdit.MinValue = 0 - Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(iSize - 1)) - 1);
                            if (iDecimal == 0)
                                rpiSpinEdit.IsFloatValue = false;
                            else
                                rpiSpinEdit.IsFloatValue = true;


                            rpiSpinEdit.Mask.EditMask = "";
                            string sMask = string.Empty;

                            for (int iCount = 0; iCount < (iSize - iDecimal); iCount++)
                            {
                                sMask += "#";
                            }

                            if (sMask.Length > 0)
                            {
                                rpiSpinEdit.Mask.EditMask = sMask;

                            }
                            gvPartproperties.Columns["DEFAULT_VALUE"].ColumnEdit = rpiSpinEdit;
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = false;
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                        }
                        else if (iProp_Type == 1)
                        {
                            int iMaxLength = 0;
                            Int32.TryParse(oDr[0]["FIELD_SIZE"].ToString(), out iMaxLength);

                            gvPartproperties.Columns["DEFAULT_VALUE"].ColumnEdit = rpiTextEdit;
                            rpiTextEdit.MaxLength = iMaxLength;
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;

                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = false;
                        }
                        else if (iProp_Type == 2)
                        {
                            // Replaced at the end of this branch by the all-nines bounds, exactly
                            // as in the custom-field version.
                            rpiSpinEdit.MaxValue = Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(iSize)) - 1);
                            rpiSpinEdit.MinValue = 0 - Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(iSize - 1)) - 1);
                            if (iDecimal == 0)
                                rpiSpinEdit.IsFloatValue = false;
                            else
                                rpiSpinEdit.IsFloatValue = true;

                            rpiSpinEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                            string sMask = string.Empty;
                            string sRegEx = string.Empty;
                            for (int iCount = 0; iCount < (iSize - iDecimal); iCount++)
                            {
                                sMask += "#";
                                sRegEx += "9";
                            }
                            if (iDecimal > 0)
                            {
                                sMask += ".";
                                sRegEx += ".";
                                for (int iCount = 0; iCount < iDecimal; iCount++)
                                {
                                    sMask += "#";
                                    sRegEx += "9";
                                }

                            }

                            rpiSpinEdit.Mask.EditMask = sMask;

                            // An empty digit string (size and decimals both 0) makes this
                            // conversion throw, and the catch block below handles it.
                            rpiSpinEdit.MaxValue = System.Convert.ToDecimal(sRegEx);
                            rpiSpinEdit.MinValue = 0 - System.Convert.ToDecimal(sRegEx);

                            gvPartproperties.Columns["DEFAULT_VALUE"].ColumnEdit = rpiSpinEdit;
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = false;
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                        }
                        else if (iProp_Type == 3)
                        {
                            gvPartproperties.Columns["DEFAULT_VALUE"].ColumnEdit = rpiDateEdit;
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = false;
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                        }
                        // The list-of-values check wins over the data type here too, leaving a
                        // button editor whose text cannot be typed into.
                        if (iLov_Type == 1)
                        {
                            gvPartproperties.Columns["DEFAULT_VALUE"].ColumnEdit = rpiButtonEdit;
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = true;
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "",this.Name,"LEVEL MGR" );
                }
                catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Gives the END_OF_LIFE and VALID_FROM rows the shared date editor and makes them
        /// editable. Any other field name leaves the column unchanged.
        /// </summary>
        private void ManageDateEditer(DataRow oDataRow)
        {
            try
            {

                //Date Property
                if (oDataRow["FIELD_NAME"].ToString().Equals("END_OF_LIFE") || oDataRow["FIELD_NAME"].ToString().Equals("VALID_FROM"))
                {
                    gvPartproperties.Columns["DEFAULT_VALUE"].ColumnEdit = rpiDateEdit;
                    gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = false;
                    gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "",this.Name,"partmaster" );
                }
                catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Gives the COST and UNIT_WEIGHT rows the shared spin editor. Only UNIT_WEIGHT gets its
        /// own mask and range.
        /// </summary>
        private void ManageSpinEditer(DataRow oDataRow)
        {
            try
            {
                if (oDataRow["FIELD_NAME"].ToString().Equals("COST") || oDataRow["FIELD_NAME"].ToString().Equals("UNIT_WEIGHT"))
                {
                    if (oDataRow["FIELD_NAME"].ToString().Equals("UNIT_WEIGHT"))
                    {

                        // 12 integer digits and 6 decimals. Replacing '#' with '9' turns the mask
                        // into the bound 999999999999.999999, so the range is plus or minus that
                        // value.
                        string sMask = "############" + "." + "######";
                        rpiSpinEdit.Mask.EditMask = sMask;

                        rpiSpinEdit.MaxValue = System.Convert.ToDecimal(sMask.Replace("#", "9"));
                        rpiSpinEdit.MinValue = 0 - System.Convert.ToDecimal(sMask.Replace("#", "9"));
                    }
                    // COST becomes integer-only. Its mask, MaxValue and MinValue are not set here,
                    // so the values last left on the shared spin editor apply.
                    if (oDataRow["FIELD_NAME"].ToString().Equals("COST"))
                        rpiSpinEdit.IsFloatValue = false;
                    else
                        rpiSpinEdit.IsFloatValue = true;
                    gvPartproperties.Columns["DEFAULT_VALUE"].ColumnEdit = rpiSpinEdit;
                    gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = false;
                    gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "",this.Name,"partmaster" );
                }
                catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Gives the listed lookup fields the button editor. ReadOnly with AllowEdit lets the
        /// button be used while blocking typed text.
        /// </summary>
        private void ManageButtonEditer(DataRow oDataRow)
        {
            try
            {
                if (oDataRow["FIELD_NAME"].ToString().Equals("PART_NO") || oDataRow["FIELD_NAME"].ToString().Equals("PART_TYPE_CODE") || oDataRow["FIELD_NAME"].ToString().Equals("UOM") || oDataRow["FIELD_NAME"].ToString().Equals("SHAPE_CODE") || oDataRow["FIELD_NAME"].ToString().Equals("SOURCE_NAME") || oDataRow["FIELD_NAME"].ToString().Equals("ORDER_ID") || oDataRow["FIELD_NAME"].ToString().Equals("WEIGHT_UOM"))
                {
                    gvPartproperties.Columns["DEFAULT_VALUE"].ColumnEdit = rpiButtonEdit;
                    gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.AllowEdit = true;
                    gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = true;
                    if (oDataRow["FIELD_NAME"].ToString().Equals("PART_NO"))
                    {
                        // PART_NO is the one exception: it becomes typeable when iIsAutoNum is
                        // anything other than 1, and stays read-only when numbers are generated
                        // automatically.
                        if (iIsAutoNum == 1)
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = true;
                        else
                            gvPartproperties.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = false;

                        // The length limit is set only for a positive iPartLength and only on
                        // PART_NO. Otherwise the shared button editor keeps whatever MaxLength it
                        // already had.
                        if (iPartLength > 0)
                            rpiButtonEdit.MaxLength = iPartLength;
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    // The same show-then-log pattern as the other methods. A failure while logging
                    // is ignored.
                    oTools.ErrorLog(e.ToString(), e.Message, "",this.Name,"LEVEL MGR" );
                }
                catch { }
            }
            finally
            {
            }

        }
    }
}
