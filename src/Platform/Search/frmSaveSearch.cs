/*
 * Asks for the name and sharing of a search to save. The combo offers the user's saved searches,
 * and choosing one copies its IS_PUBLIC setting to the check box. Save stays open on an empty
 * name, and asks before replacing an existing name, compared without regard to case. The caller
 * reads SearchName and IsPublic once the dialog returns OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Search
{
    /// <summary>Asks the name (new, or one of the user's saved searches to replace) and the sharing of a search to save.</summary>
    internal class frmSaveSearch : Form
    {
        private readonly ComboBox cboName = new ComboBox();
        private readonly CheckBox chkPublic = new CheckBox();
        private readonly DataTable oOwnSearches;

        /// <summary>
        /// Trimmed, so a name of spaces alone counts as empty.
        /// </summary>
        public string SearchName { get { return cboName.Text.Trim(); } }
        public bool IsPublic { get { return chkPublic.Checked; } }

        /// <summary>roOwnSearches: the user's saved searches (SEARCH_NAME, IS_PUBLIC).</summary>
        public frmSaveSearch(DataTable roOwnSearches, string rsApplicationName)
        {
            oOwnSearches = roOwnSearches;
            Text = "Save Search";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(380, 130);

            var lblName = new Label { Text = "Search name:", AutoSize = true, Location = new Point(10, 15) };
            cboName.Location = new Point(100, 12);
            cboName.Width = 268;
            cboName.MaxLength = 100;
            foreach (DataRow oRow in roOwnSearches.Rows) cboName.Items.Add(oRow["SEARCH_NAME"].ToString());
            cboName.SelectedIndexChanged += (s, e) =>
            {
                DataRow oRow = Find(SearchName);
                // Only an exact, case-insensitive match of a saved name changes the check box;
                // IS_PUBLIC 1 ticks it.
                if (oRow != null) chkPublic.Checked = Convert.ToInt32(oRow["IS_PUBLIC"]) == 1;
            };
            chkPublic.Text = "Share this search with all users";
            chkPublic.AutoSize = true;
            chkPublic.Location = new Point(100, 45);

            var btnOK = new Button { Text = "Save", Location = new Point(212, 90) };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(293, 90) };
            // The Save button has no DialogResult of its own, so an empty name or a refused
            // replacement leaves the dialog open.
            btnOK.Click += (s, e) =>
            {
                if (SearchName.Length == 0)
                {
                    MessageBox.Show("Enter a name for the search.", rsApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // "weekly" matches a saved "Weekly", so the user is asked before it is replaced.
                if (Find(SearchName) != null && MessageBox.Show("A search named '" + SearchName + "' exists already. Replace it?", rsApplicationName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { lblName, cboName, chkPublic, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Returns the first saved row whose name matches without regard to case, or null when none
        /// does.
        /// </summary>
        private DataRow Find(string rsName)
        {
            foreach (DataRow oRow in oOwnSearches.Rows)
                if (string.Equals(oRow["SEARCH_NAME"].ToString(), rsName, StringComparison.OrdinalIgnoreCase)) return oRow;
            return null;
        }
    }
}
