using System.Data;
using System.Windows.Forms;

namespace Utilities
{
    /// <summary>Shows a message with the rows it is about (e.g. the dependent parts that block an approval).</summary>
    public class frmHelpGrid : Form
    {
        /// <summary>rsKeyColumn names the id column of the rows, which is not shown.</summary>
        public frmHelpGrid(string rsMessage, DataSet roDs, string rsKeyColumn)
        {
            UiKit.Dialog(this, "Details", 560, 320);
            DataGridView oGrid = UiKit.Grid();
            if (roDs != null && roDs.Tables.Count > 0) oGrid.DataSource = roDs.Tables[0];
            oGrid.DataBindingComplete += (s, e) =>
            {
                if (!string.IsNullOrEmpty(rsKeyColumn) && oGrid.Columns.Contains(rsKeyColumn)) oGrid.Columns[rsKeyColumn].Visible = false;
            };
            Controls.Add(oGrid);
            Controls.Add(UiKit.Caption(rsMessage));
            Button btnClose = UiKit.Button("Close", DialogResult.OK);
            UiKit.ButtonBar(this, btnClose);
            AcceptButton = btnClose;
            CancelButton = btnClose;
        }
    }
}
