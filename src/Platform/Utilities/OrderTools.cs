/*
 * Reads an order's planned dates from ORDER_MASTER through DbHelp, which formats them in SQL. It
 * catches every error, logs it through Tools.ErrorLog and turns it into -1 with the message in
 * rsErr.
 */
using System;
using System.Data;
using Shared;

namespace Utilities
{
    /// <summary>Orders / projects (ORDER_MASTER).</summary>
    public class OrderTools
    {
        private Tools oTools;

        public OrderTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>The planned end (rsEndDate) and start (rsStartDate) of an order as yyyy/MM/dd HH:mm (empty when not planned). Returns 1, or -1 with rsErr.</summary>
        public int Get_Order_Dates(int riOrderId, ref string rsEndDate, ref string rsStartDate, ref string rsErr)
        {
            try
            {
                // to_char turns each timestamp into yyyy/MM/dd HH:mm text, so a NULL date stays
                // NULL and DbHelp.Text turns it into an empty string.
                DataTable oOrder = DbHelp.Table(oTools,
                    "SELECT to_char(start_date, 'YYYY/MM/DD HH24:MI') AS START_DATE, to_char(end_date, 'YYYY/MM/DD HH24:MI') AS END_DATE FROM order_master WHERE order_id = $1", riOrderId);
                // An unknown order id yields no row and is reported as -1 without an exception or
                // log entry.
                if (oOrder.Rows.Count == 0)
                {
                    rsErr = "The order " + riOrderId + " does not exist.";
                    return -1;
                }
                rsStartDate = DbHelp.Text(oOrder.Rows[0]["START_DATE"]);
                rsEndDate = DbHelp.Text(oOrder.Rows[0]["END_DATE"]);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Get_Order_Dates", "OrderTools", "Utilities");
                return -1;
            }
        }
    }
}
