/*
 * Lists characteristic rows in a grid, with each grid row's Tag pointing back to its source
 * DataRow. In edit mode the Value column is editable, and list-valued characteristics get a combo
 * box filled from custom_lov_mstr. OK first commits the grid edit, then normalizes every value
 * through CustomStore.TryNormalize and checks the mandatory set. Only when every row passes does
 * it write the stored text back into each row's CHAR_VALUE and close with DialogResult.OK; Cancel
 * or Close leaves the rows unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;

namespace CustomProperties
{
    /// <summary>Shows (and edits) the values of an object's custom characteristics; OK writes them to the rows' CHAR_VALUE.</summary>
    internal class frmCustomValues : Form
    {
        private readonly Tools oTools;
        /// <summary>
        /// These rows are read for display and, on a successful OK, written in place; they need
        /// CHAR_ID, CHAR_NAME, CLASS_NAME, DATA_TYPE, LOV_TYPE and CHAR_VALUE columns.
        /// </summary>
        private readonly List<DataRow> oChars;
        /// <summary>
        /// Holds CHAR_ID values, not row indexes; a matching row gets " *" after its name and must
        /// not be left blank on OK.
        /// </summary>
        private readonly HashSet<int> oMandatory;
        private readonly bool bEdit;
        private readonly DataGridView grdValues = new DataGridView();

        public frmCustomValues(Tools roTools, List<DataRow> roChars, HashSet<int> roMandatory, bool rbEdit, bool rbShowClass)
        {
            oTools = roTools;
            oChars = roChars;
            oMandatory = roMandatory;
            bEdit = rbEdit;
            Text = rbEdit ? "Edit Custom Properties" : "Custom Properties";
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(600, 420);

            grdValues.Dock = DockStyle.Fill;
            grdValues.AllowUserToAddRows = false;
            grdValues.AllowUserToDeleteRows = false;
            grdValues.RowHeadersVisible = false;
            grdValues.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grdValues.EditMode = DataGridViewEditMode.EditOnEnter;
            // Setting ThrowException to false keeps grid data errors from being thrown.
            grdValues.DataError += (s, e) => { e.ThrowException = false; };
            grdValues.Columns.Add(new DataGridViewTextBoxColumn { Name = "CLASS_NAME", HeaderText = "Class", ReadOnly = true, Visible = rbShowClass, FillWeight = 60 });
            grdValues.Columns.Add(new DataGridViewTextBoxColumn { Name = "CHAR_NAME", HeaderText = "Property", ReadOnly = true, FillWeight = 80 });
            grdValues.Columns.Add(new DataGridViewTextBoxColumn { Name = "CHAR_VALUE", HeaderText = "Value", ReadOnly = !rbEdit, FillWeight = 120 });
            grdValues.Columns.Add(new DataGridViewTextBoxColumn { Name = "DATA_TYPE", HeaderText = "Type", ReadOnly = true, FillWeight = 40 });

            var pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            var btnOK = new Button { Text = "OK", Anchor = AnchorStyles.Right | AnchorStyles.Top };
            var btnCancel = new Button { Text = rbEdit ? "Cancel" : "Close", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Top };
            btnOK.Click += btnOK_Click;
            // In view mode only the Cancel button shows, captioned Close, so the dialog can only
            // end with DialogResult.Cancel.
            btnOK.Visible = rbEdit;
            pnlButtons.Controls.AddRange(new Control[] { btnOK, btnCancel });
            // The buttons are placed by hand on each panel resize: Cancel sits 8 px from the right
            // edge and OK 6 px to its left.
            pnlButtons.Resize += (s, e) =>
            {
                btnCancel.Location = new Point(pnlButtons.Width - btnCancel.Width - 8, 8);
                btnOK.Location = new Point(btnCancel.Left - btnOK.Width - 6, 8);
            };
            var lblHint = new Label { Dock = DockStyle.Top, Height = 22, Text = rbEdit ? "Properties marked * must have a value." : string.Empty, Padding = new Padding(6, 4, 0, 0) };
            // The grid is added first so its Fill docking is laid out after the label and button
            // panel have claimed the top and bottom edges.
            Controls.Add(grdValues);
            Controls.Add(lblHint);
            Controls.Add(pnlButtons);
            CancelButton = btnCancel;
            // FillRows runs last because it needs the grid columns and bEdit to be set.
            FillRows();
        }

        private void FillRows()
        {
            foreach (DataRow oChar in oChars)
            {
                int iCharId = CustomStore.ToInt(oChar["CHAR_ID"]);
                int iDataType = CustomStore.ToInt(oChar["DATA_TYPE"]);
                bool bLov = CustomStore.ToInt(oChar["LOV_TYPE"]) == 1;
                // Date values are shown in the session's date format, for example stored
                // 2024/03/05 becomes 05.03.2024 when sLocalDateFormat is dd.MM.yyyy.
                string sValue = CustomStore.ForDisplay(oTools, oChar, oChar["CHAR_VALUE"]);
                // LOV_TYPE 1 takes precedence over DATA_TYPE for the Type label, and any data type
                // other than 0, 2 or 3 shows as Text.
                int iRow = grdValues.Rows.Add(oChar["CLASS_NAME"].ToString(),
                                              oChar["CHAR_NAME"] + (oMandatory.Contains(iCharId) ? " *" : string.Empty),
                                              sValue,
                                              bLov ? "List" : iDataType == 0 ? "Integer" : iDataType == 2 ? "Decimal" : iDataType == 3 ? "Date" : "Text");
                DataGridViewRow oGridRow = grdValues.Rows[iRow];
                oGridRow.Tag = oChar;
                // List characteristics get a combo cell only when editing; in view mode they keep
                // the plain read-only text cell.
                if (bLov && bEdit)
                {
                    var oCell = new DataGridViewComboBoxCell { FlatStyle = FlatStyle.Flat };
                    // The blank entry lets the user clear a list value.
                    oCell.Items.Add(string.Empty);
                    foreach (string sLov in LovValues(iCharId)) oCell.Items.Add(sLov);
                    // A current value that is not in the list is added so it can still be shown
                    // and kept.
                    if (!oCell.Items.Contains(sValue)) oCell.Items.Add(sValue);
                    oGridRow.Cells["CHAR_VALUE"] = oCell;
                    oCell.Value = sValue;
                }
                else if (bEdit && iDataType == 3)
                    oGridRow.Cells["CHAR_VALUE"].ToolTipText = "Date as " + oTools.sLocalDateFormat;
            }
        }

        private List<string> LovValues(int riCharId)
        {
            var aValues = new List<string>();
            DataSet oDs = null;
            string sErr = string.Empty;
            // If this query fails, the failure is logged and the combo offers only the blank entry
            // and the current value.
            if (oTools.Query("SELECT DISTINCT lov_value FROM custom_lov_mstr WHERE char_id = $1 AND lov_value IS NOT NULL ORDER BY lov_value", ref oDs, ref sErr, riCharId) == 1)
                foreach (DataRow oRow in oDs.Tables[0].Rows) aValues.Add(oRow[0].ToString());
            else
                oTools.ErrorLog(sErr, sErr, "LovValues", Name, "CustomProperties");
            return aValues;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // EndEdit commits the cell still being edited so its typed text is what gets
            // validated.
            grdValues.EndEdit();
            var aErrors = new List<string>();
            var oStored = new Dictionary<DataRow, string>();
            foreach (DataGridViewRow oGridRow in grdValues.Rows)
            {
                var oChar = (DataRow)oGridRow.Tag;
                string sStored, sReason;
                // For an integer characteristic, "3.5" fails as not a whole number and " 42 " is
                // stored as "42"; a blank value passes with sStored set to null.
                if (!CustomStore.TryNormalize(oTools, oChar, oGridRow.Cells["CHAR_VALUE"].Value, out sStored, out sReason))
                    aErrors.Add(sReason);
                else if (sStored == null && oMandatory.Contains(CustomStore.ToInt(oChar["CHAR_ID"])))
                    aErrors.Add("Enter a value for '" + oChar["CHAR_NAME"] + "'.");
                // Values are only collected here, so a single failing row leaves every DataRow
                // untouched.
                oStored[oChar] = sStored;
            }
            if (aErrors.Count > 0)
            {
                MessageBox.Show(string.Join(Environment.NewLine, aErrors.ToArray()), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            foreach (KeyValuePair<DataRow, string> oValue in oStored)
                oValue.Key["CHAR_VALUE"] = (object)oValue.Value ?? DBNull.Value;
            // Setting DialogResult closes the modal form and reports the saved values to the
            // caller.
            DialogResult = DialogResult.OK;
        }
    }
}
