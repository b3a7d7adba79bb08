/*
 * Fills a list box with the stored values of one attribute, read from the text, date or number
 * value table according to the data type. The selected entry is returned as text once the dialog
 * closes with OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    /// <summary>Lets the user pick a value of a plant attribute's value list (NUM/TEXT/DATE_LOV_MASTER by its data type).</summary>
    public class frmAttributeSearchLOV : Form
    {
        private Tools oTools;
        private ListBox lstValues;

        /// <summary>The picked value (dates as yyyy/MM/dd HH:mm); empty when cancelled.</summary>
        public string sLOVvalues
        {
            // Only an OK close with an item selected yields a value. Cancel, closing the window,
            // or OK with nothing selected all give an empty string.
            get { return DialogResult == DialogResult.OK && lstValues.SelectedItem != null ? lstValues.SelectedItem.ToString() : string.Empty; }
        }

        /// <summary>riDataType: 1 text, 3 date, any other number (0 integer, 2 decimal).</summary>
        public frmAttributeSearchLOV(ref Tools roTools, int riAttributeId, int riDataType)
        {
            oTools = roTools;
            UiKit.Dialog(this, "Select Value", 320, 300);
            lstValues = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            try
            {
                // Type 1 reads the text table and 3 reads the date table. Every other number,
                // including unknown ones, reads the number table. Each value is cast to text, so
                // the list holds strings.
                string sSql = riDataType == 1 ? "SELECT lov_value::varchar FROM text_lov_master WHERE attribute_id = $1 ORDER BY lov_value"
                    : riDataType == 3 ? "SELECT to_char(lov_value, 'YYYY/MM/DD HH24:MI') FROM date_lov_master WHERE attribute_id = $1 ORDER BY lov_value"
                    : "SELECT lov_value::varchar FROM num_lov_master WHERE attribute_id = $1 ORDER BY lov_value";
                foreach (DataRow oRow in DbHelp.Table(oTools, sSql, riAttributeId).Rows) lstValues.Items.Add(DbHelp.Text(oRow[0]));
            }
            catch (Exception ex)
            {
                // A failed query is shown and logged, and the dialog still opens with an empty
                // list and the no-values caption.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                oTools.ErrorLog(ex.ToString(), ex.Message, "frmAttributeSearchLOV", "frmAttributeSearchLOV", "Utilities");
            }
            // The fill control is added before the top caption, so docking places the caption
            // first and the list takes the rest.
            Controls.Add(lstValues);
            Controls.Add(UiKit.Caption(lstValues.Items.Count == 0 ? "This attribute has no list of values." : "Select a value:"));
            Button btnOk = UiKit.Button("OK", DialogResult.OK), btnCancel = UiKit.Button("Cancel", DialogResult.Cancel);
            UiKit.ButtonBar(this, btnOk, btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            // Double-clicking a selected item closes the dialog as OK, the same as the OK button.
            lstValues.DoubleClick += (s, e) => { if (lstValues.SelectedItem != null) { DialogResult = DialogResult.OK; } };
        }
    }
}
