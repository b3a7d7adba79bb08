/*
 * Lists every order from ORDER_MASTER, sorted by number with dates as YYYY/MM/DD, so the user can
 * pick one. OK or a double click on a row closes the dialog with DialogResult.OK. The dialog uses
 * the gateway's session Tools. A failed query shows the message and still opens the dialog.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    /// <summary>Lets the user pick the order (project) an import belongs to (ORDER_MASTER).</summary>
    public class frmSelectOrderType : Form
    {
        private DataGridView grdOrders;

        public frmSelectOrderType()
        {
            Tools oTools = WBizLogics.CAccessGateway.moTools;
            UiKit.Dialog(this, "Select Order", 420, 300);
            grdOrders = UiKit.Grid();
            try
            {
                grdOrders.DataSource = DbHelp.Table(oTools,
                    "SELECT ORDER_ID, ORDER_NO, to_char(START_DATE, 'YYYY/MM/DD') AS START_DATE, to_char(END_DATE, 'YYYY/MM/DD') AS END_DATE FROM order_master ORDER BY order_no");
                // ORDER_ID stays in the bound table but is hidden once binding completes. The
                // column exists only after the data source is set, which is why this waits for
                // DataBindingComplete.
                grdOrders.DataBindingComplete += (s, e) => { if (grdOrders.Columns.Contains("ORDER_ID")) grdOrders.Columns["ORDER_ID"].Visible = false; };
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Select Order", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The gateway's Tools may not be set yet, so it is checked before the error is
                // logged.
                if (oTools != null) oTools.ErrorLog(ex.ToString(), ex.Message, "frmSelectOrderType", "frmSelectOrderType", "Utilities");
            }
            Controls.Add(grdOrders);
            Button btnOk = UiKit.Button("OK", DialogResult.OK), btnCancel = UiKit.Button("Cancel", DialogResult.Cancel);
            UiKit.ButtonBar(this, btnOk, btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            // Header cells report RowIndex -1, so double-clicking a header does not close the
            // dialog.
            grdOrders.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) DialogResult = DialogResult.OK; };
        }
    }
}
