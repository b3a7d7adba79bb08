using System;
using System.Data;
using Shared;
using Utilities;
using WBizLogics;

namespace WMstLogics
{
    /// <summary>Sources (SOURCE_MASTER) and the vendors approved for them (SOURCE_APPROVED_VENDORS).</summary>
    public class CSourceMaster
    {
        /// <summary>
        /// The vendors approved for a source, keyed on VENDOR_CODE (VENDOR_CODE, VENDOR_NAME). riValueType and
        /// reAction (adding or editing a part) list the same vendors. Returns 1, or -1 with rsErr.
        /// </summary>
        public int GetApprovedListofVendors(int riSourceId, int riValueType, CEnum.Action reAction, ref DataSet roDs, ref string rsErr)
        {
            Tools oTools = CAccessGateway.moTools;
            try
            {
                DataTable oVendors = DbHelp.Table(oTools,
                    "SELECT V.VENDOR_CODE, V.VENDOR_NAME FROM source_approved_vendors SAV INNER JOIN vendor_hdr_mst V ON V.vendor_code = SAV.vendor_code"
                    + " WHERE SAV.source_id = $1 AND SAV.is_approved = 1 ORDER BY V.vendor_name, V.vendor_code", riSourceId).Copy();
                oVendors.TableName = "APPROVED_VENDORS";
                oVendors.PrimaryKey = new[] { oVendors.Columns["VENDOR_CODE"] };
                roDs = new DataSet();
                roDs.Tables.Add(oVendors);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetApprovedListofVendors", "CSourceMaster", "WMstLogics");
                return -1;
            }
        }
    }
}
