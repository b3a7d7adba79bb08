/*
 * Lists the distinct values of one characteristic in custom_lov_mstr as a checked list and returns
 * the ticked ones. OnLoad gathers the earlier picks, either from the given table (rows of this
 * characteristic only) or by parsing sLOVvalues. It builds coDs from them before the dialog shows,
 * so set bfromAddDocument and sLOVvalues before ShowDialog. OK then replaces coDs and sLOVvalues
 * with the ticked values and the any/all choice.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;

namespace CustomProperties
{
    /// <summary>
    /// Picks values of a list-of-values characteristic (CUSTOM_LOV_MSTR). For a search it also asks
    /// whether an object must have any or all of them. The picks are in coDs (CHAR_LOV: CHAR_ID,
    /// LOV_VALUE, LOGIC 0 = any, 1 = all) and sLOVvalues (joined by ','); Cancel keeps the earlier picks.
    /// </summary>
    public class frmSearchLOV : Form
    {
        private readonly Tools oTools;
        /// <summary>
        /// Filters the rows of the earlier-picks table and is written as CHAR_ID on every output
        /// row.
        /// </summary>
        private readonly int iCharId;
        /// <summary>
        /// May be null; OnLoad then falls back to the text in sLOVvalues.
        /// </summary>
        private readonly DataTable oDtPicked;
        private readonly bool bForSearch;
        private readonly CheckedListBox lstValues = new CheckedListBox();
        private readonly RadioButton rdoAny = new RadioButton();
        private readonly RadioButton rdoAll = new RadioButton();

        /// <summary>True: the values in sLOVvalues are the earlier picks to tick.</summary>
        public bool bfromAddDocument { get; set; }

        /// <summary>The picked values (in: the earlier picks when bfromAddDocument; out: the picks joined by ',').</summary>
        public string sLOVvalues { get; set; }

        /// <summary>The picked values as table CHAR_LOV (CHAR_ID, LOV_VALUE, LOGIC).</summary>
        public DataSet coDs { get; private set; }

        /// <summary>
        /// roDtPicked: the earlier picks (LOV_VALUE, LOGIC) of the characteristic; rbForSearch: picking
        /// criteria. riObjectType, riObjectId and riCalledFrom say where it is used.
        /// </summary>
        public frmSearchLOV(ref Tools roTools, int riClassId, int riCharId, int riObjectType, int riObjectId, int riCalledFrom, DataTable roDtPicked, bool rbForSearch)
        {
            oTools = roTools;
            iCharId = riCharId;
            oDtPicked = roDtPicked;
            bForSearch = rbForSearch;
            sLOVvalues = string.Empty;

            Text = "Select Values";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            ClientSize = new Size(340, 400);

            lstValues.Dock = DockStyle.Fill;
            lstValues.CheckOnClick = true;
            lstValues.IntegralHeight = false;

            // The any/all choice only shows for a search; OnLoad overwrites the default set here.
            var pnlLogic = new Panel { Dock = DockStyle.Bottom, Height = 52, Visible = rbForSearch };
            rdoAny.Text = "Objects with any of the values";
            rdoAny.AutoSize = true;
            rdoAny.Location = new Point(8, 6);
            rdoAny.Checked = true;
            rdoAll.Text = "Objects with all of the values";
            rdoAll.AutoSize = true;
            rdoAll.Location = new Point(8, 28);
            pnlLogic.Controls.AddRange(new Control[] { rdoAny, rdoAll });

            var pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            var btnOK = new Button { Text = "OK", Anchor = AnchorStyles.Right | AnchorStyles.Top };
            var btnCancel = new Button { Text = "Cancel", Anchor = AnchorStyles.Right | AnchorStyles.Top };
            var btnClear = new Button { Text = "Clear", Location = new Point(8, 8) };
            // Both lists come from the list box in display order. Example: "A" and "B" ticked with
            // "all" gives two rows with LOGIC "1" and sLOVvalues "A,B".
            btnOK.Click += (s, e) => { coDs = Picks(CheckedValues(), rdoAll.Checked ? "1" : "0"); sLOVvalues = string.Join(",", CheckedValues().ToArray()); DialogResult = DialogResult.OK; };
            btnCancel.Click += (s, e) => DialogResult = DialogResult.Cancel;
            // Only unticks; OK after Clear returns an empty CHAR_ID table and an empty sLOVvalues.
            btnClear.Click += (s, e) => { for (int i = 0; i < lstValues.Items.Count; i++) lstValues.SetItemChecked(i, false); };
            pnlButtons.Controls.AddRange(new Control[] { btnClear, btnOK, btnCancel });
            // The panel's width is only known after layout, so OK and Cancel are kept at the right
            // edge on every resize; Clear stays at the left.
            pnlButtons.Resize += (s, e) =>
            {
                btnCancel.Location = new Point(pnlButtons.Width - btnCancel.Width - 8, 8);
                btnOK.Location = new Point(btnCancel.Left - btnOK.Width - 6, 8);
            };
            // Last-added controls dock first: the buttons go to the very bottom, the logic panel
            // above them, and the list fills the rest.
            Controls.Add(lstValues);
            Controls.Add(pnlLogic);
            Controls.Add(pnlButtons);
            AcceptButton = btnOK;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The earlier picks: the given table, else the text of sLOVvalues.
            var aEarlier = new List<string>();
            string sLogic = "0";
            // Deleted rows are skipped, and CHAR_ID filters only when the table has that column.
            // The LOGIC of the last kept row wins, and any value but "1" counts as any.
            if (oDtPicked != null && oDtPicked.Columns.Contains("LOV_VALUE"))
                foreach (DataRow oRow in oDtPicked.Rows)
                {
                    if (oRow.RowState == DataRowState.Deleted) continue;
                    if (oDtPicked.Columns.Contains("CHAR_ID") && CustomStore.ToInt(oRow["CHAR_ID"]) != iCharId) continue;
                    aEarlier.Add(oRow["LOV_VALUE"].ToString());
                    if (oDtPicked.Columns.Contains("LOGIC")) sLogic = oRow["LOGIC"].ToString().Trim() == "1" ? "1" : "0";
                }
            // The text is parsed only when the table gave nothing. An "&&" anywhere makes it
            // "all". Example: "A&&B" gives all with A and B; "A||B,C" gives any with A, B and C.
            if (aEarlier.Count == 0 && bfromAddDocument && !string.IsNullOrEmpty(sLOVvalues))
            {
                if (sLOVvalues.Contains("&&")) sLogic = "1";
                foreach (string sPart in sLOVvalues.Split(new[] { ",", "||", "&&" }, StringSplitOptions.RemoveEmptyEntries))
                    if (sPart.Trim().Length > 0) aEarlier.Add(sPart.Trim());
            }
            rdoAll.Checked = sLogic == "1";
            rdoAny.Checked = !rdoAll.Checked;
            // Built here so that Cancel returns the earlier picks unchanged.
            coDs = Picks(aEarlier, sLogic);
            // Given text is kept as it was, separators included; only an empty value is filled
            // from the table's picks.
            if (sLOVvalues.Length == 0) sLOVvalues = string.Join(",", aEarlier.ToArray());

            DataSet oDs = null;
            string sErr = string.Empty;
            // Setting DialogResult inside OnLoad closes the dialog right away after the error is
            // logged and shown.
            if (oTools.Query("SELECT DISTINCT lov_value FROM custom_lov_mstr WHERE char_id = $1 AND lov_value IS NOT NULL ORDER BY lov_value",
                             ref oDs, ref sErr, iCharId) != 1)
            {
                oTools.ErrorLog(sErr, sErr, "OnLoad", Name, "CustomProperties");
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                DialogResult = DialogResult.Cancel;
                return;
            }
            foreach (DataRow oRow in oDs.Tables[0].Rows)
            {
                string sValue = oRow[0].ToString();
                // Matching ignores case. An earlier pick that is no longer in the master list is
                // not shown, so OK drops it.
                lstValues.Items.Add(sValue, aEarlier.Exists(s => string.Equals(s, sValue, StringComparison.OrdinalIgnoreCase)));
            }
            // The dialog stays open with an empty list.
            if (lstValues.Items.Count == 0)
                MessageBox.Show("No values are defined for this property.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private List<string> CheckedValues()
        {
            var aValues = new List<string>();
            foreach (object oItem in lstValues.CheckedItems) aValues.Add(oItem.ToString());
            return aValues;
        }

        /// <summary>
        /// One row per value, duplicates included. LOGIC is forced to "0" outside a search.
        /// AcceptChanges leaves the rows Unchanged rather than Added.
        /// </summary>
        private DataSet Picks(List<string> raValues, string rsLogic)
        {
            var oDs = new DataSet();
            DataTable oTable = oDs.Tables.Add("CHAR_LOV");
            oTable.Columns.Add("CHAR_ID", typeof(int));
            oTable.Columns.Add("LOV_VALUE", typeof(string));
            oTable.Columns.Add("LOGIC", typeof(string));
            foreach (string sValue in raValues) oTable.Rows.Add(iCharId, sValue, bForSearch ? rsLogic : "0");
            oTable.AcceptChanges();
            return oDs;
        }
    }
}
