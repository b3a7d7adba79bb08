using System;
using System.Data;
using Shared;
using WBizLogics;

namespace RevisionManagement
{
    /// <summary>Revision series (REV_SERIES_HDR_MST / REV_SERIES_DTL_MSTR) and their use by orders.</summary>
    public class RevisionManagement
    {
        private readonly Tools oTools;

        public RevisionManagement(ref Tools roTools) : this(ref roTools, CEnum.RevisionSeries.Part)
        {
        }

        /// <summary>reSeries: the kind of objects whose revision series are handled (every series serves parts).</summary>
        public RevisionManagement(ref Tools roTools, CEnum.RevisionSeries reSeries)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Lets the user pick a revision series for the kind of objects: the first table holds the picked
        /// one (REV_SERIES_ID, REV_SERIES, DESCR, REVISIONS). 1 when picked, 0 when cancelled or none exists, -1 on error.
        /// </summary>
        public int Get_RevisionSeries(CEnum.RevisionSeries reSeries, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataSet oDs = null;
                string sSql = "SELECT h.rev_series_id, h.rev_series, h.descr,"
                            + " COALESCE(string_agg(d.external_rev_no, ', ' ORDER BY d.internal_rev_no), '')::varchar AS revisions"
                            + " FROM rev_series_hdr_mst h LEFT JOIN rev_series_dtl_mstr d ON d.rev_series_id = h.rev_series_id"
                            + " GROUP BY h.rev_series_id, h.rev_series, h.descr ORDER BY h.rev_series";
                if (oTools.Query(sSql, ref oDs, ref rsErr) != 1) return -1;
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    rsErr = "No revision series is defined.";
                    System.Windows.Forms.MessageBox.Show(rsErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return 0;
                }
                DataTable oPicked = Search.PickList.Show("Select " + reSeries + " Revision Series", oDs.Tables[0],
                                                         new[] { "REV_SERIES", "DESCR", "REVISIONS" }, new[] { "Series", "Description", "Revisions" }, false, null);
                if (oPicked == null || oPicked.Rows.Count == 0) return 0;
                oPicked.TableName = "REV_SERIES";
                roDs = new DataSet();
                roDs.Tables.Add(oPicked);
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex, "Get_RevisionSeries", ref rsErr);
            }
        }

        /// <summary>rbAttached: the order has a revision series (ORDER_MASTER.REV_SERIES_ID) that exists. 1, or -1 with the error.</summary>
        public int IsRevisionSeriesAttachedWithOrder(int riOrderId, ref bool rbAttached, ref string rsErr)
        {
            try
            {
                DataSet oDs = null;
                string sSql = "SELECT EXISTS (SELECT 1 FROM order_master o JOIN rev_series_hdr_mst h ON h.rev_series_id = o.rev_series_id"
                            + " WHERE o.order_id = $1)";
                if (oTools.Query(sSql, ref oDs, ref rsErr, riOrderId) != 1) return -1;
                rbAttached = Convert.ToBoolean(oDs.Tables[0].Rows[0][0]);
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex, "IsRevisionSeriesAttachedWithOrder", ref rsErr);
            }
        }

        private int Fail(Exception roEx, string rsMethod, ref string rsErr)
        {
            rsErr = roEx.Message;
            oTools.ErrorLog(roEx.ToString(), roEx.Message, rsMethod, "RevisionManagement", "RevisionManagement");
            return -1;
        }
    }
}
