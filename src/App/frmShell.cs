using System;
using System.Linq;
using System.Windows.Forms;
using Shared;

namespace PartMasterApp
{
    /// <summary>
    /// The shell: an MDI main window that opens the module's screens and shows what the module
    /// asks of the product's other modules (BOM, documents, change requests, process structures, help).
    /// </summary>
    public class frmShell : Form
    {
        private Tools oTools;
        private MenuStrip mnuMain = new MenuStrip();
        private ToolStripMenuItem mnuParts = new ToolStripMenuItem("&Parts");
        private StatusStrip stsMain = new StatusStrip();
        private ToolStripStatusLabel lblStatus = new ToolStripStatusLabel();
        private ToolStripStatusLabel lblUser = new ToolStripStatusLabel();

        public frmShell(Tools roTools)
        {
            oTools = roTools;
            Text = oTools.ApplicationName;
            IsMdiContainer = true;
            WindowState = FormWindowState.Maximized;
            Width = 1200;
            Height = 900;
            // Each entry opens one of the module's screens; it is enabled once the screen is in the build.
            AddScreen("mnuWorkspace", "Part &Workspace", null);
            AddScreen("mnuPartSearch", "Part &Search", () => new PartMaster.frmPartSearch(ref oTools));
            AddScreen("mnuNewPart", "&New Part", () => new PartMaster.frmPartMaster(ref oTools));
            AddScreen("mnuBulkImport", "&Bulk Import from Excel", null);
            AddScreen("mnuAttributeImport", "&Attribute Import from Excel", null);
            AddScreen("mnuSettings", "Part S&ettings", null);
            mnuParts.DropDownItems.Add(new ToolStripSeparator());
            mnuParts.DropDownItems.Add(new ToolStripMenuItem("E&xit", null, (s, e) => Close()));
            mnuMain.Items.Add(mnuParts);
            mnuMain.Items.Add(new ToolStripMenuItem("&Window") { Name = "mnuWindow" });
            mnuMain.MdiWindowListItem = (ToolStripMenuItem)mnuMain.Items["mnuWindow"];
            MainMenuStrip = mnuMain;
            lblUser.Text = "Signed in as " + oTools.UserName + " (" + oTools.LoginName + ")";
            lblStatus.Spring = true;
            lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            stsMain.Items.Add(lblStatus);
            stsMain.Items.Add(lblUser);
            Controls.Add(stsMain);
            Controls.Add(mnuMain);
            oTools.StatusMessage += (s, e) => ShowStatus(e.Message);
            oTools.HostRequest += OnHostRequest;
        }

        private void AddScreen(string rsName, string rsText, Func<Form> roOpen)
        {
            var oItem = new ToolStripMenuItem(rsText) { Name = rsName, Enabled = roOpen != null };
            oItem.Click += (s, e) => ShowChild(roOpen());
            mnuParts.DropDownItems.Add(oItem);
        }

        /// <summary>Shows a screen of the module as a window of the shell.</summary>
        public void ShowChild(Form roForm)
        {
            if (roForm == null || roForm.IsDisposed) return;
            roForm.MdiParent = this;
            roForm.Show();
            roForm.Activate();
        }

        private void ShowStatus(string rsText)
        {
            if (InvokeRequired) { BeginInvoke(new Action<string>(ShowStatus), rsText); return; }
            lblStatus.Text = rsText ?? string.Empty;
        }

        /// <summary>
        /// The modules that served these requests are not part of this project: the shell says what was asked for.
        /// </summary>
        private void OnHostRequest(object sender, HostRequestEventArgs e)
        {
            if (InvokeRequired) { Invoke(new EventHandler<HostRequestEventArgs>(OnHostRequest), sender, e); return; }
            if (e.Request == "RefreshWorkspace")
            {
                ShowStatus("Workspace: " + e.Args[0] + " " + e.Args[1] + " item(s)");
                return;
            }
            string sArgs = string.Join(", ", e.Args.Select(a => a == null ? "(none)" : a.ToString()));
            ShowStatus(e.Request + "(" + sArgs + ")");
            MessageBox.Show(this, "Requested of the product's other modules: " + e.Request + "(" + sArgs + ").\n"
                + "That module is not part of this project.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
