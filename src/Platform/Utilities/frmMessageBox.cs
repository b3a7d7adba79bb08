/*
 * Shows a message with a question or information icon, either Yes/No buttons or a single OK
 * button, and a do-not-show-again box, and exposes the choice as numbers. Each button's click sets
 * iMessageBoxResult before the form closes. The result starts at 1, so closing the window any
 * other way reads as No.
 */
using System.Drawing;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    /// <summary>A question with "do not show this again": iMessageBoxResult 0 = Yes (or OK), 1 = No; iDontShow 1 when ticked.</summary>
    public class frmMessageBox : Form
    {
        private Tools oTools;
        private CheckBox chkDontShow;

        public int iMessageBoxResult { get; private set; }
        /// <summary>
        /// Computed from the check box each time it is read: 1 when ticked, 0 otherwise.
        /// </summary>
        public int iDontShow { get { return chkDontShow.Checked ? 1 : 0; } }
        /// <summary>The operation that asks (e.g. "AssignWorkflow").</summary>
        public string sFrom { get; set; }

        /// <summary>riType 0 asks Yes/No, any other value only informs (OK). riReturn is set to -1 (nothing chosen yet).</summary>
        public frmMessageBox(ref Tools roTools, int riType, string rsMessage, ref int riReturn)
        {
            oTools = roTools;
            // riReturn is written only here, to -1. The choice itself is exposed through
            // iMessageBoxResult.
            riReturn = -1;
            iMessageBoxResult = 1;
            UiKit.Dialog(this, roTools != null && !string.IsNullOrEmpty(roTools.ApplicationName) ? roTools.ApplicationName : "Message", 420, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var oIcon = new PictureBox { Image = (riType == 0 ? SystemIcons.Question : SystemIcons.Information).ToBitmap(), Dock = DockStyle.Left, Width = 48, SizeMode = PictureBoxSizeMode.CenterImage };
            var oText = new Label { Text = rsMessage, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(6) };
            chkDontShow = new CheckBox { Text = "Do not show this message again", Dock = DockStyle.Bottom, Height = 24, Padding = new Padding(8, 0, 0, 0) };
            // The fill label is added before the left icon and the bottom check box, so docking
            // sets the edges first and the label takes the remaining space.
            Controls.Add(oText);
            Controls.Add(oIcon);
            Controls.Add(chkDontShow);
            if (riType == 0)
            {
                Button btnYes = UiKit.Button("Yes", DialogResult.Yes), btnNo = UiKit.Button("No", DialogResult.No);
                btnYes.Click += (s, e) => iMessageBoxResult = 0;
                btnNo.Click += (s, e) => iMessageBoxResult = 1;
                UiKit.ButtonBar(this, btnYes, btnNo);
                AcceptButton = btnYes;
                // Esc maps to No in the question form. The information form sets no cancel button.
                CancelButton = btnNo;
            }
            else
            {
                Button btnOk = UiKit.Button("OK", DialogResult.OK);
                btnOk.Click += (s, e) => iMessageBoxResult = 0;
                UiKit.ButtonBar(this, btnOk);
                AcceptButton = btnOk;
            }
        }
    }
}
