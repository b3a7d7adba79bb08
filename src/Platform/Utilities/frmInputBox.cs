using System.Windows.Forms;
using Shared;

namespace Utilities
{
    /// <summary>Asks the user for a text (a comment on a status change); PropInputText is empty when cancelled.</summary>
    public class frmInputBox : Form
    {
        private Tools oTools;
        private TextBox txtInput;
        private Button btnOk;
        private bool bMandatory;
        public Label lblPrompt;

        /// <summary>rbMandatory: OK is enabled only once a text is entered.</summary>
        public frmInputBox(ref Tools roTools, bool rbMandatory)
        {
            oTools = roTools;
            bMandatory = rbMandatory;
            UiKit.Dialog(this, "Input", 420, 190);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            txtInput = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true, MaxLength = 2000 };
            lblPrompt = UiKit.Caption("Comment");
            lblPrompt.Height = 28;
            var oBody = new Panel { Dock = DockStyle.Fill, Padding = new Padding(6) };
            oBody.Controls.Add(txtInput);
            Controls.Add(oBody);
            Controls.Add(lblPrompt);
            btnOk = UiKit.Button("OK", DialogResult.OK);
            Button btnCancel = UiKit.Button("Cancel", DialogResult.Cancel);
            UiKit.ButtonBar(this, btnOk, btnCancel);
            CancelButton = btnCancel;
            btnOk.Enabled = !bMandatory;
            txtInput.TextChanged += (s, e) => btnOk.Enabled = !bMandatory || txtInput.Text.Trim().Length > 0;
        }

        /// <summary>The text entered (trimmed); empty when the dialog was cancelled.</summary>
        public string PropInputText
        {
            get { return DialogResult == DialogResult.OK ? txtInput.Text.Trim() : string.Empty; }
        }
    }
}
