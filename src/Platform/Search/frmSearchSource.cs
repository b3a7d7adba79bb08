/*
 * A supply-source picker dialog: the constructor keeps the session, the selection mode and the
 * find text, and has SearchLists build the pick list, whose selection callback copies the chosen
 * rows into coDs. OnLoad then asks SearchLists for the source table, its columns and its captions,
 * binds them and applies the find text. A failed load logs the error, shows it and cancels the
 * dialog, leaving coDs null.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Search
{
    /// <summary>Picks a supply source (SOURCE_MASTER); the pick is in coDs.</summary>
    public class frmSearchSource : Form
    {
        private readonly Tools oTools;
        private readonly Enumerators.SearchSelection eSelection;
        private readonly string sFindText;
        private readonly PickListControl ctlList;

        /// <summary>The picked rows: SOURCE_ID, SOURCE_CODE, SOURCE_NAME; null when cancelled.</summary>
        public DataSet coDs { get; private set; }

        public frmSearchSource(ref Tools roTools, Enumerators.SearchIds reSearch, Enumerators.SearchSelection reSelection, string rsFindText)
        {
            oTools = roTools;
            eSelection = reSelection;
            sFindText = rsFindText;
            ctlList = SearchLists.Prepare(this, "Search Source", () => coDs = SearchLists.AsDataSet(ctlList.Selected));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            DataTable oTable = null;
            string[] aColumns = null, aCaptions = null;
            string sErr = string.Empty;
            // Only a return of 1 counts as success; on failure sErr carries the text that is both
            // logged and shown to the user.
            if (SearchLists.Load(oTools, Enumerators.SearchIds.SourceSearch, false, ref oTable, ref aColumns, ref aCaptions, ref sErr) != 1)
            {
                oTools.ErrorLog(sErr, sErr, "OnLoad", Name, "Search");
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                DialogResult = DialogResult.Cancel;
                return;
            }
            ctlList.Bind(oTable, aColumns, aCaptions, eSelection == Enumerators.SearchSelection.Multiple);
            ctlList.SetFilterText(sFindText);
        }
    }
}
