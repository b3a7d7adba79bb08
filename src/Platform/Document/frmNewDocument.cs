/*
 * Collects the details of a new document in a modal dialog: a genealogy node of object 0, number,
 * sheet number, description, optional sheet size, sheet count and an optional existing file. The
 * constructor fills both lists, prefills the number and description from the caller, and
 * preselects the given genealogy node. When rbNoWithLevelCode is set, each genealogy selection
 * rewrites the number as the part number followed by that node's level code. OK runs Confirm,
 * which closes the dialog only when its checks pass; the caller then reads the trimmed values
 * through the public properties.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Shared;
using Workflow;

namespace Document
{
    /// <summary>The details of a new document (DocumentTools.Add_InPART): genealogy, number, sheet, description, size, sheets, file.</summary>
    internal class frmNewDocument : Form
    {
        private readonly Tools oTools;
        private readonly ComboBox cboGenealogy = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly TextBox txtDocNo = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox txtSheetNo = new TextBox { Dock = DockStyle.Fill, Text = "1" };
        private readonly TextBox txtDescription = new TextBox { Dock = DockStyle.Fill };
        private readonly ComboBox cboSize = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly NumericUpDown numSheets = new NumericUpDown { Minimum = 1, Maximum = 9999, Value = 1, Dock = DockStyle.Left };
        private readonly TextBox txtFile = new TextBox { Dock = DockStyle.Fill, ReadOnly = true };
        /// <summary>
        /// Rows in the same order as the cboGenealogy items, so a combo index is also a row index;
        /// GenoKey and the selection handler rely on this.
        /// </summary>
        private readonly DataTable oGenealogy;
        private readonly string sPartNo;
        private readonly bool bNoWithLevelCode;

        /// <summary>
        /// Returns 0 when nothing is selected, which Confirm rejects.
        /// </summary>
        public int GenoKey { get { return cboGenealogy.SelectedIndex < 0 ? 0 : WFDb.Int(oGenealogy.Rows[cboGenealogy.SelectedIndex]["GENO_KEY"], 0); } }
        public string DocNo { get { return txtDocNo.Text.Trim(); } }
        public string SheetNo { get { return txtSheetNo.Text.Trim(); } }
        public string Description { get { return txtDescription.Text.Trim(); } }
        /// <summary>
        /// Index 0 is "(none)" and gives null; any other item has the form "size description", and
        /// the text before the first space is returned, so "A3 Large sheet" gives "A3".
        /// </summary>
        public string SheetSize { get { return cboSize.SelectedIndex <= 0 ? null : cboSize.SelectedItem.ToString().Split(' ')[0]; } }
        public int Sheets { get { return (int)numSheets.Value; } }
        /// <summary>
        /// Empty when no file was chosen, which Confirm allows.
        /// </summary>
        public string FilePath { get { return txtFile.Text; } }

        /// <param name="rbNoWithLevelCode">The number is the part number followed by the level code of the chosen genealogy.</param>
        public frmNewDocument(Tools roTools, string rsPartNo, string rsDescription, int riGenoKey, bool rbNoWithLevelCode)
        {
            oTools = roTools;
            sPartNo = rsPartNo ?? string.Empty;
            bNoWithLevelCode = rbNoWithLevelCode;
            Text = "New Document";
            Size = new Size(560, 330);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            var pnlFields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 7, Padding = new Padding(8) };
            pnlFields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
            pnlFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            var pnlFile = new Panel { Dock = DockStyle.Fill, Height = 26 };
            var btnBrowse = new Button { Text = "...", Dock = DockStyle.Right, Width = 32 };
            btnBrowse.Click += (s, e) => Browse();
            pnlFile.Controls.Add(txtFile);
            pnlFile.Controls.Add(btnBrowse);
            // The two arrays are parallel: row i of the layout pairs aLabels[i] with aFields[i].
            string[] aLabels = { "Genealogy:", "Document no:", "Sheet no:", "Description:", "Sheet size:", "No. of sheets:", "File:" };
            Control[] aFields = { cboGenealogy, txtDocNo, txtSheetNo, txtDescription, cboSize, numSheets, pnlFile };
            for (int i = 0; i < aLabels.Length; i++)
            {
                pnlFields.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
                pnlFields.Controls.Add(new Label { Text = aLabels[i], AutoSize = true, Anchor = AnchorStyles.Left }, 0, i);
                pnlFields.Controls.Add(aFields[i], 1, i);
            }
            var pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            var btnCancel = new Button { Text = "Cancel", Width = 85, DialogResult = DialogResult.Cancel };
            var btnOK = new Button { Text = "OK", Width = 85 };
            btnOK.Click += (s, e) => Confirm();
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnOK);
            CancelButton = btnCancel;
            Controls.Add(pnlFields);
            Controls.Add(pnlButtons);

            oGenealogy = WFDb.Table(oTools, "SELECT geno_key AS GENO_KEY, level_code AS LEVEL_CODE, genealogy_string AS GENEALOGY_STRING FROM genealogy WHERE object = 0 ORDER BY genealogy_string");
            foreach (DataRow oRow in oGenealogy.Rows) cboGenealogy.Items.Add(WFDb.Text(oRow["GENEALOGY_STRING"]));
            // "(none)" at index 0 is the default and maps to a null SheetSize.
            cboSize.Items.Add("(none)");
            foreach (DataRow oRow in WFDb.Table(oTools, "SELECT sht_size, sht_desc FROM doc_size_mstr ORDER BY sht_size").Rows)
                cboSize.Items.Add(WFDb.Text(oRow[0]) + " " + WFDb.Text(oRow[1]));
            cboSize.SelectedIndex = 0;
            txtDocNo.Text = sPartNo;
            txtDescription.Text = rsDescription ?? string.Empty;
            // The handler is attached before the preselection below, so the preselection fires it
            // and a level-coded number appears at once; any later selection overwrites whatever
            // number was typed.
            cboGenealogy.SelectedIndexChanged += (s, e) => { if (bNoWithLevelCode) txtDocNo.Text = sPartNo + WFDb.Text(oGenealogy.Rows[cboGenealogy.SelectedIndex]["LEVEL_CODE"]); };
            // Selects the row whose key matches riGenoKey. When none matches, the first row is
            // selected; when the list is empty, nothing is selected and Confirm blocks OK.
            for (int i = 0; i < oGenealogy.Rows.Count; i++)
                if (WFDb.Int(oGenealogy.Rows[i]["GENO_KEY"], 0) == riGenoKey) cboGenealogy.SelectedIndex = i;
            if (cboGenealogy.SelectedIndex < 0 && cboGenealogy.Items.Count > 0) cboGenealogy.SelectedIndex = 0;
        }

        private void Browse()
        {
            // CheckFileExists only holds at the moment of picking, so Confirm checks the file
            // again.
            using (var oDialog = new OpenFileDialog { Title = "Document File", CheckFileExists = true })
                if (oDialog.ShowDialog(this) == DialogResult.OK) txtFile.Text = oDialog.FileName;
        }

        private void Confirm()
        {
            // Checks run in order and only the first failure is shown: genealogy, number,
            // description, then file existence only when a path is given. With no genealogy and an
            // empty number, only the genealogy message appears. The sheet number is not checked.
            string sWhy = GenoKey <= 0 ? "Please select the document genealogy." : DocNo.Length == 0 ? "Please enter the document number."
                : Description.Length == 0 ? "Please enter the description." : FilePath.Length > 0 && !File.Exists(FilePath) ? "The file does not exist." : string.Empty;
            if (sWhy.Length > 0)
            {
                MessageBox.Show(this, sWhy, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Setting DialogResult closes the modal form with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
