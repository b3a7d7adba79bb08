/*
 * Hosts the module's settings page inside a fixed dialog that has its own OK and Cancel bar. The
 * page is embedded as a child control and is shown only after the dialog itself. Cancel closes the
 * dialog through its DialogResult. OK closes it only after the page's statements have been built
 * and run. On failure the error is logged and shown, and the dialog stays open so the user can
 * correct the page or cancel.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Shared;

namespace PartMasterApp
{
    /// <summary>
    /// The shell's settings dialog: shows the module's settings page (frmPartSettings) with OK and
    /// Cancel. OK runs the statements the page gives (GetQueryForExecution) through the gateway.
    /// </summary>
    public class frmSettings : Form
    {
        private Tools oTools;
        private PartMaster.frmPartSettings oPage;
        private Panel pnlButtons = new Panel();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();

        public frmSettings(ref Tools roTools)
        {
            oTools = roTools;
            // The page is turned into a borderless, docked child control so that it can live
            // inside this dialog instead of opening as a window of its own.
            oPage = new PartMaster.frmPartSettings(ref oTools);
            oPage.TopLevel = false;
            oPage.FormBorderStyle = FormBorderStyle.None;
            oPage.Dock = DockStyle.Fill;
            Text = oPage.Text;
            // The extra 40 pixels are for the button panel below. For example, a page of 400 by
            // 300 gives a client area of 400 by 340.
            ClientSize = new Size(oPage.ClientSize.Width, oPage.ClientSize.Height + 40);
            btnOk.Text = "OK";
            btnOk.Name = "btnOk";
            // With a 400-pixel width, OK spans 230–305 and Cancel spans 315–390. That leaves 10
            // pixels between the buttons and 10 at the right edge.
            btnOk.SetBounds(ClientSize.Width - 170, 8, 75, 25);
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.Text = "Cancel";
            btnCancel.Name = "btnCancel";
            btnCancel.SetBounds(ClientSize.Width - 85, 8, 75, 25);
            // Cancel closes the modal dialog by itself. OK has no DialogResult, so the dialog
            // closes only when btnOk_Click sets one.
            btnCancel.DialogResult = DialogResult.Cancel;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 40;
            pnlButtons.Controls.Add(btnOk);
            pnlButtons.Controls.Add(btnCancel);
            Controls.Add(oPage);
            // The panel is added after the page. Docking is laid out from the last control
            // backwards, so the panel takes the bottom edge first and the page's Fill gets the
            // rest.
            Controls.Add(pnlButtons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "frmSettings";
            Shown += new EventHandler(frmSettings_Shown);
        }

        // The page is shown once the dialog is: a form shown before the modal loop starts is
        // disabled by it like the other open forms.
        private void frmSettings_Shown(object sender, EventArgs e)
        {
            oPage.Show();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            string[] aResult = null;
            ArrayList oSql = new ArrayList();
            try
            {
                // The statements are run only if the page built them. The error text comes from
                // whichever of the two steps failed.
                if (oPage.GetQueryForExecution(ref oSql, ref sErr) != 1
                    || oTools.ExecuteSQL(oTools.Native, (string[])oSql.ToArray(typeof(string)), ref aResult, ref sErr) != 1)
                    throw new Exception("The settings could not be saved.\n\n" + sErr);
                // Setting DialogResult ends the modal loop, so success closes the dialog.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // A failure to log is swallowed so that the user still sees the message.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnOk_Click", Name, "PartMasterApp");
                }
                catch { }
                MessageBox.Show(this, ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
