/*
 * A vendor picker dialog that, when given a source code or name, ranks and marks the vendors tied
 * to that source. The constructor turns null source arguments into empty strings, which OnLoad
 * relies on for its Length checks and its SQL parameters, and wires the selection callback that
 * fills coDs. OnLoad runs one parameterised query through Tools.Query and binds two or three
 * columns, depending on whether a source was given, before applying the find text. A query failure
 * logs and shows the error and cancels the dialog.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Search
{
    /// <summary>
    /// Picks a vendor (VENDOR_HDR_MST); the pick is in coDs. When a source is given, the vendors approved
    /// for it (SOURCE_APPROVED_VENDORS) or supplying its parts (PART_SOURCE_VENDOR_DETAILS) come first, marked Yes.
    /// </summary>
    public class frmSearchVendor : Form
    {
        private readonly Tools oTools;
        private readonly Enumerators.SearchSelection eSelection;
        private readonly string sFindText;
        private readonly string sSourceCode;
        private readonly string sSourceName;
        private readonly PickListControl ctlList;

        /// <summary>The picked rows: VENDOR_CODE, VENDOR_NAME, SUPPLIES_SOURCE; null when cancelled.</summary>
        public DataSet coDs { get; private set; }

        public frmSearchVendor(ref Tools roTools, Enumerators.SearchIds reSearch, Enumerators.SearchSelection reSelection, string rsFindText, string rsSourceCode, string rsSourceName)
        {
            oTools = roTools;
            eSelection = reSelection;
            sFindText = rsFindText;
            sSourceCode = rsSourceCode ?? string.Empty;
            sSourceName = rsSourceName ?? string.Empty;
            ctlList = SearchLists.Prepare(this, "Search Vendor", () => coDs = SearchLists.AsDataSet(ctlList.Selected));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            DataSet oDs = null;
            string sErr = string.Empty;
            // Approved for the source (SOURCE_APPROVED_VENDORS) or already supplying its parts.
            string sSql = "SELECT v.vendor_code, v.vendor_name,"
                        + " (CASE WHEN $1 <> '' AND (EXISTS (SELECT 1 FROM source_approved_vendors sav"
                        + "   JOIN source_master sm ON sm.source_id = sav.source_id"
                        + "  WHERE sav.vendor_code = v.vendor_code AND sav.is_approved = 1"
                        + "    AND (upper(sm.source_code) = upper($1) OR upper(sm.source_name) = upper($2)))"
                        + " OR EXISTS (SELECT 1 FROM part_source_vendor_details psv"
                        + "   JOIN part_master pm ON pm.part_id = psv.part_id"
                        + "   JOIN source_master sm ON sm.source_id = pm.source_id"
                        + "  WHERE psv.vendor_code = v.vendor_code"
                        + "    AND (upper(sm.source_code) = upper($1) OR upper(sm.source_name) = upper($2))))"
                        + " THEN 'Yes' ELSE '' END)::varchar AS supplies_source"
                        + " FROM vendor_hdr_mst v ORDER BY 3 DESC, v.vendor_name";
            // $1 is the code when one is given, else the name, and $2 is always the name. For
            // example, an empty code with the name "Main" gives $1 = $2 = "Main", compared without
            // case against both source_code and source_name. With both empty, $1 <> '' fails and
            // every row gets '', so ORDER BY 3 DESC leaves plain name order; otherwise 'Yes' sorts
            // above '' and the marked vendors come first.
            if (oTools.Query(sSql, ref oDs, ref sErr, sSourceCode.Length > 0 ? sSourceCode : sSourceName, sSourceName) != 1)
            {
                oTools.ErrorLog(sErr, sErr, "OnLoad", Name, "Search");
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                DialogResult = DialogResult.Cancel;
                return;
            }
            // Query started from a null DataSet, so Tables[0] is this result; its column names
            // arrive upper-cased by Tools.ReadTable, matching the names bound below.
            DataTable oTable = oDs.Tables[0];
            oTable.TableName = "VENDORS";
            if (sSourceName.Length > 0 || sSourceCode.Length > 0)
                ctlList.Bind(oTable, new[] { "VENDOR_CODE", "VENDOR_NAME", "SUPPLIES_SOURCE" },
                             new[] { "Code", "Vendor", "Supplies " + (sSourceName.Length > 0 ? sSourceName : sSourceCode) }, eSelection == Enumerators.SearchSelection.Multiple);
            else
                ctlList.Bind(oTable, new[] { "VENDOR_CODE", "VENDOR_NAME" }, new[] { "Code", "Vendor" }, eSelection == Enumerators.SearchSelection.Multiple);
            ctlList.SetFilterText(sFindText);
        }
    }
}
