/*
 * Shows a message with an icon picked from a MessageBoxIcon, OK and Cancel buttons, and a Show
 * Details button that enlarges the dialog to show a detail text and a grid. sDetailedMsg and
 * oDsDetails are read when that button is pressed, not when they are set. The new DialogResult
 * property hides the form's own and reduces it to the strings OK and Cancel.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    /// <summary>A message with a "show details" part (a detail text and/or rows); DialogResult is "OK" or "Cancel".</summary>
    public class frmMessageDetails : Form
    {
        private Tools oTools;
        private Label lblMessage;
        private Panel pnlDetails;
        private TextBox txtDetails;
        private DataGridView grdDetails;

        public string sShowMessage { get { return lblMessage.Text; } set { lblMessage.Text = value; } }
        public string sDetailedMsg { get; set; }
        /// <summary>The operation that reports (e.g. "PART_DOCUMENT_ADD").</summary>
        public string UIFrom { get; set; }
        public DataSet oDsDetails { get; set; }
        /// <summary>"OK" when the user chose to go on, else "Cancel".</summary>
        public new string DialogResult { get { return base.DialogResult == System.Windows.Forms.DialogResult.OK ? "OK" : "Cancel"; } }

        public frmMessageDetails(MessageBoxIcon reIcon, ref Tools roTools)
        {
            oTools = roTools;
            UiKit.Dialog(this, roTools != null && !string.IsNullOrEmpty(roTools.ApplicationName) ? roTools.ApplicationName : "Message", 520, 150);
            // Only Question, Error and Warning get their own icon, and every other value,
            // including None, shows the information icon. Hand and Stop share Error's value, and
            // Exclamation shares Warning's.
            Icon oIcon = reIcon == MessageBoxIcon.Question ? SystemIcons.Question : reIcon == MessageBoxIcon.Error ? SystemIcons.Error
                : reIcon == MessageBoxIcon.Warning ? SystemIcons.Warning : SystemIcons.Information;
            var oTop = new Panel { Dock = DockStyle.Top, Height = 70 };
            oTop.Controls.Add(lblMessage = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(6) });
            oTop.Controls.Add(new PictureBox { Image = oIcon.ToBitmap(), Dock = DockStyle.Left, Width = 48, SizeMode = PictureBoxSizeMode.CenterImage });
            pnlDetails = new Panel { Dock = DockStyle.Fill, Visible = false, Padding = new Padding(6) };
            pnlDetails.Controls.Add(grdDetails = UiKit.Grid());
            // The text box docks to the top of the panel, and the grid, added first, fills what is
            // left below it.
            pnlDetails.Controls.Add(txtDetails = new TextBox { Dock = DockStyle.Top, Multiline = true, ReadOnly = true, Height = 60, ScrollBars = ScrollBars.Vertical });
            Controls.Add(pnlDetails);
            Controls.Add(oTop);
            Button btnOk = UiKit.Button("OK", System.Windows.Forms.DialogResult.OK), btnCancel = UiKit.Button("Cancel", System.Windows.Forms.DialogResult.Cancel);
            Button btnDetails = new Button { Text = "Show Details >>", Width = 120, Height = 27 };
            btnDetails.Click += (s, e) => ToggleDetails(btnDetails);
            UiKit.ButtonBar(this, btnOk, btnCancel, btnDetails);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void ToggleDetails(Button roButton)
        {
            pnlDetails.Visible = !pnlDetails.Visible;
            roButton.Text = pnlDetails.Visible ? "<< Hide Details" : "Show Details >>";
            // Text and rows are reloaded on every toggle, hiding included, so changes made to them
            // meanwhile appear on the next show. A null or empty text hides the box and leaves the
            // whole panel to the grid.
            txtDetails.Text = sDetailedMsg ?? string.Empty;
            txtDetails.Visible = !string.IsNullOrEmpty(sDetailedMsg);
            grdDetails.DataSource = oDsDetails != null && oDsDetails.Tables.Count > 0 ? oDsDetails.Tables[0] : null;
            // The client height switches between 150, the size the constructor sets, and 400, and
            // the width is kept.
            ClientSize = new Size(ClientSize.Width, pnlDetails.Visible ? 400 : 150);
        }
    }
}
