/*
 * A general picker dialog whose list comes from SearchLists for the given search id, with the
 * chosen rows copied into PropDsSearchResult by the selection callback. The constructor picks the
 * window title from the id. OnLoad loads, binds and filters the list, or logs and shows the error
 * and cancels the dialog, so the result stays null.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Search
{
    /// <summary>Picks units of measurement, part types or shapes (by search id); the pick is in PropDsSearchResult.</summary>
    public class frmSerach : Form
    {
        private readonly Tools oTools;
        private readonly Enumerators.SearchIds eSearch;
        private readonly Enumerators.SearchSelection eSelection;
        private readonly string sFindText;
        private readonly PickListControl ctlList;

        /// <summary>The picked rows (UOM_CODE, UOM / PART_TYPE_ID, PART_TYPE_CODE, ... / SHAPE_ID, SHAPE_CODE, DIMENSIONn, CONSTANTn); null when cancelled.</summary>
        public DataSet PropDsSearchResult { get; private set; }

        public frmSerach(ref Tools roTools, Enumerators.SearchIds reSearch, Enumerators.SearchSelection reSelection, string rsFindText)
        {
            oTools = roTools;
            eSearch = reSearch;
            eSelection = reSelection;
            sFindText = rsFindText;
            // Aliases such as Shape or sSHAPE share PartShape's value, so they get the same title;
            // any id not named here, VendorSearch included, falls through to "Search Vendor".
            string sTitle = reSearch == Enumerators.SearchIds.UOM ? "Search Unit of Measurement"
                : reSearch == Enumerators.SearchIds.PartType ? "Search Part Type"
                : reSearch == Enumerators.SearchIds.PartShape ? "Search Shape"
                : reSearch == Enumerators.SearchIds.SourceSearch ? "Search Source" : "Search Vendor";
            ctlList = SearchLists.Prepare(this, sTitle, () => PropDsSearchResult = SearchLists.AsDataSet(ctlList.Selected));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            DataTable oTable = null;
            string[] aColumns = null, aCaptions = null;
            string sErr = string.Empty;
            if (SearchLists.Load(oTools, eSearch, false, ref oTable, ref aColumns, ref aCaptions, ref sErr) != 1)
            {
                oTools.ErrorLog(sErr, sErr, "OnLoad", Name, "Search");
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                DialogResult = DialogResult.Cancel;
                return;
            }
            // Multi-select is on only for Multiple; Single and its aliases SINGLE, SingleType and
            // InSingleSelection are all one value, so they all give single selection.
            ctlList.Bind(oTable, aColumns, aCaptions, eSelection == Enumerators.SearchSelection.Multiple);
            ctlList.SetFilterText(sFindText);
        }
    }
}
