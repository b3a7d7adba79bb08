/*
 * Turns a search id into a query, a list of shown columns and their captions, runs the query
 * through Tools.Query and hands back the first result table. Prepare fits a PickListControl into a
 * caller's form and sets DialogResult when the user accepts or cancels. Its callback runs before
 * the form closes, so the caller can copy Selected into a DataSet with AsDataSet. The caller is
 * expected to run Load and then Bind the control while its form loads.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;

namespace Search
{
    /// <summary>The master lists the search dialogs show, by search id: their rows, columns and captions.</summary>
    internal static class SearchLists
    {
        /// <summary>Reads the list of reSearch into roTable; 1, or -1 with the error in rsErr.</summary>
        public static int Load(Tools roTools, Enumerators.SearchIds reSearch, bool rbAssembliesOnly, ref DataTable roTable,
                               ref string[] raColumns, ref string[] raCaptions, ref string rsErr)
        {
            string sSql;
            switch (reSearch)
            {
                case Enumerators.SearchIds.UOM:
                    sSql = "SELECT uom_code, uom FROM uom_mstr ORDER BY uom_code";
                    raColumns = new[] { "UOM_CODE", "UOM" };
                    raCaptions = new[] { "Code", "Unit of measurement" };
                    break;
                case Enumerators.SearchIds.PartType:
                    // IS_ASSEMBLY as the text YES / NO the part screen compares with.
                    sSql = "SELECT part_type_id, part_type_code, part_type_desc,"
                         + " (CASE WHEN COALESCE(is_assembly, 0) = 1 THEN 'YES' ELSE 'NO' END)::varchar AS is_assembly"
                         + " FROM part_type_master WHERE ($1 = 0 OR COALESCE(is_assembly, 0) = 1) ORDER BY part_type_code";
                    raColumns = new[] { "PART_TYPE_CODE", "PART_TYPE_DESC", "IS_ASSEMBLY" };
                    raCaptions = new[] { "Part type", "Description", "Assembly" };
                    break;
                case Enumerators.SearchIds.PartShape:
                    // CONSTANTn is 1 when the dimension n is mandatory: an integer, 0 when not set.
                    sSql = "SELECT shape_id, shape_code, shape_desc, uom_code,"
                         + " dimension1, dimension2, dimension3, dimension4, dimension5, dimension6, dimension7, dimension8, dimension9,"
                         + " COALESCE(constant1, 0)::integer AS constant1, COALESCE(constant2, 0)::integer AS constant2,"
                         + " COALESCE(constant3, 0)::integer AS constant3, COALESCE(constant4, 0)::integer AS constant4,"
                         + " COALESCE(constant5, 0)::integer AS constant5, COALESCE(constant6, 0)::integer AS constant6,"
                         + " COALESCE(constant7, 0)::integer AS constant7, COALESCE(constant8, 0)::integer AS constant8,"
                         + " COALESCE(constant9, 0)::integer AS constant9, formula"
                         + " FROM shape_master ORDER BY shape_code";
                    // Only these three columns are shown; the dimensions, constants and formula
                    // still come back in each picked row, because Selected keeps the full schema.
                    raColumns = new[] { "SHAPE_CODE", "SHAPE_DESC", "UOM_CODE" };
                    raCaptions = new[] { "Shape", "Description", "UOM" };
                    break;
                case Enumerators.SearchIds.SourceSearch:
                    sSql = "SELECT source_id, source_code, source_name FROM source_master ORDER BY source_name";
                    raColumns = new[] { "SOURCE_CODE", "SOURCE_NAME" };
                    raCaptions = new[] { "Code", "Source" };
                    break;
                // Any search id not listed above falls back to the vendor list.
                default:
                    sSql = "SELECT vendor_code, vendor_name FROM vendor_hdr_mst ORDER BY vendor_name";
                    raColumns = new[] { "VENDOR_CODE", "VENDOR_NAME" };
                    raCaptions = new[] { "Code", "Vendor" };
                    break;
            }
            DataSet oDs = null;
            // Only the part type query takes the assemblies-only parameter.
            int iRet = reSearch == Enumerators.SearchIds.PartType
                ? roTools.Query(sSql, ref oDs, ref rsErr, rbAssembliesOnly ? 1 : 0)
                : roTools.Query(sSql, ref oDs, ref rsErr);
            // On failure roTable is left as it was, and rsErr holds whatever Query put there.
            if (iRet != 1) return -1;
            roTable = oDs.Tables[0];
            // Names the table after the search id, so SearchIds.PartType gives PARTTYPE.
            roTable.TableName = reSearch.ToString().ToUpperInvariant();
            return 1;
        }

        /// <summary>Builds a search dialog around a pick list; the caller loads it on Load.</summary>
        public static PickListControl Prepare(Form roForm, string rsTitle, Action roAccepted)
        {
            var oList = new PickListControl { Dock = DockStyle.Fill };
            roForm.Text = rsTitle;
            roForm.StartPosition = FormStartPosition.CenterScreen;
            roForm.ShowInTaskbar = false;
            roForm.MinimizeBox = false;
            roForm.MaximizeBox = false;
            roForm.ClientSize = new Size(540, 400);
            roForm.Controls.Add(oList);
            // The callback runs first, while the control still holds the pick; setting
            // DialogResult then closes the modal form.
            oList.Accepted += (s, e) => { roAccepted(); roForm.DialogResult = DialogResult.OK; };
            oList.Cancelled += (s, e) => { roForm.DialogResult = DialogResult.Cancel; };
            return oList;
        }

        /// <summary>The picked rows as the first table of a new DataSet.</summary>
        public static DataSet AsDataSet(DataTable roRows)
        {
            var oDs = new DataSet();
            // Selected builds a new table on each read, with no DataSet of its own, so it can be
            // added here.
            oDs.Tables.Add(roRows);
            return oDs;
        }
    }
}
