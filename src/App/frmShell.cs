using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using Shared;

namespace PartMasterApp
{
    /// <summary>
    /// The shell: an MDI main window that opens the module's screens and shows what the module
    /// asks of the product's other modules (BOM, documents, change requests, process structures, help).
    /// </summary>
    public class frmShell : Form, IShowObject
    {
        private Tools oTools;
        private MenuStrip mnuMain = new MenuStrip();
        private ToolStripMenuItem mnuParts = new ToolStripMenuItem("&Parts");
        private StatusStrip stsMain = new StatusStrip();
        private ToolStripStatusLabel lblStatus = new ToolStripStatusLabel();
        private ToolStripStatusLabel lblUser = new ToolStripStatusLabel();
        // The left pane: the container (a navigation pane) holding the items bar whose items the part workspace binds (AddMenuItem).
        private NavBarControl nbcContainer = new NavBarControl { Name = "nbcContainer", Dock = DockStyle.Left, Width = 200 };
        private NavBarControl nbcItems = new NavBarControl { Name = "nbcItems", Dock = DockStyle.Fill };
        private PartMaster.frmPartWorkspace oWorkspace;

        public frmShell(Tools roTools)
        {
            oTools = roTools;
            Text = oTools.ApplicationName;
            IsMdiContainer = true;
            WindowState = FormWindowState.Maximized;
            Width = 1200;
            Height = 900;
            // Each entry opens one of the module's screens; it is enabled once the screen is in the build.
            AddScreen("mnuWorkspace", "Part &Workspace", OpenWorkspace);
            AddScreen("mnuPartSearch", "Part &Search", () => new PartMaster.frmPartSearch(ref oTools));
            // New Part is a dialog, as the module's own callers open it: its save opens the new part's details modally.
            mnuParts.DropDownItems.Add(new ToolStripMenuItem("&New Part", null, (s, e) => ShowNewPart()) { Name = "mnuNewPart" });
            AddScreen("mnuBulkImport", "&Bulk Import from Excel", OpenBulkImport);
            mnuParts.DropDownItems.Add(new ToolStripMenuItem("Part S&ettings", null, (s, e) => ShowSettings()) { Name = "mnuSettings" });
            mnuParts.DropDownItems.Add(new ToolStripSeparator());
            mnuParts.DropDownItems.Add(new ToolStripMenuItem("E&xit", null, (s, e) => Close()));
            mnuMain.Items.Add(mnuParts);
            mnuMain.Items.Add(new ToolStripMenuItem("&Window") { Name = "mnuWindow" });
            // The Window list is the shell's own, as the product's shell kept it: hidden windows are listed too.
            ((ToolStripMenuItem)mnuMain.Items["mnuWindow"]).DropDownOpening += (s, e) => FillWindowList();
            MdiChildActivate += (s, e) => FillWindowList();
            MainMenuStrip = mnuMain;
            lblUser.Text = "Signed in as " + oTools.UserName + " (" + oTools.LoginName + ")";
            lblStatus.Spring = true;
            lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            stsMain.Items.Add(lblStatus);
            stsMain.Items.Add(lblUser);
            AddNavigationPane();
            Controls.Add(stsMain);
            Controls.Add(mnuMain);
            // The workspace reloads in the background only while it is the active window (Tools.WSActiveForm 7).
            MdiChildActivate += (s, e) => oTools.WSActiveForm = ActiveMdiChild is PartMaster.frmPartWorkspace ? 7 : 0;
            Shown += (s, e) => OpenWorkspace();
            oTools.StatusMessage += (s, e) => ShowStatus(e.Message);
            oTools.HostRequest += OnHostRequest;
            oTools.oIShowObj = this;
        }

        private void AddScreen(string rsName, string rsText, Func<Form> roOpen)
        {
            var oItem = new ToolStripMenuItem(rsText) { Name = rsName, Enabled = roOpen != null };
            oItem.Click += (s, e) => ShowChild(roOpen());
            mnuParts.DropDownItems.Add(oItem);
        }

        private void AddNavigationPane()
        {
            nbcContainer.View = new DevExpress.XtraNavBar.ViewInfo.NavigationPaneViewInfoRegistrator();
            nbcContainer.OptionsNavPane.ExpandedWidth = 200;
            var nbgWorkspace = new NavBarGroup { Name = "nbgWorkspace", Caption = "Workspace", GroupStyle = NavBarGroupStyle.ControlContainer };
            nbcContainer.Groups.Add(nbgWorkspace);
            nbgWorkspace.ControlContainer.Controls.Add(nbcItems);
            var nbgParts = new NavBarGroup { Name = "nbgParts", Caption = "Parts", Expanded = true };
            foreach (string[] aItem in new[] { new[] { "nbiPartShowDetails", "Show details" }, new[] { "nbiPartRoute", "Route" }, new[] { "nbiPartForward", "Forward" },
                new[] { "nbiSendToPFolderPart", "Send to personal folder" }, new[] { "nbiPartClose", "Close" }, new[] { "nbiExpandallP", "Expand all" }, new[] { "nbiCollapseP", "Collapse all" } })
                nbgParts.ItemLinks.AddRange(new[] { new NavBarItemLink(new NavBarItem { Name = aItem[0], Caption = aItem[1] }) });
            nbcItems.Groups.Add(nbgParts);
            Controls.Add(nbcContainer);
        }

        /// <summary>The part workspace, opened as the product's shell did: with the shell's navigation bars, its items bound, its list loaded.</summary>
        private Form OpenWorkspace()
        {
            if (oWorkspace == null || oWorkspace.IsDisposed)
            {
                oWorkspace = new PartMaster.frmPartWorkspace(ref oTools, ref nbcItems, ref nbcContainer);
                oWorkspace.AddMenuItem();
                ShowChild(oWorkspace);
                oWorkspace.DisplayPartDetails();
            }
            return oWorkspace;
        }

        private void ShowNewPart()
        {
            using (var oNewPart = new PartMaster.frmPartMaster(ref oTools))
                oNewPart.ShowDialog(this);
        }

        /// <summary>Shows a screen of the module as a window of the shell.</summary>
        public void ShowChild(Form roForm)
        {
            if (roForm == null || roForm.IsDisposed) return;
            roForm.MdiParent = this;
            roForm.Show();
            roForm.Activate();
        }

        /// <summary>The Excel bulk import; the parts it validates are imported as Part Details imports them.</summary>
        private Form OpenBulkImport()
        {
            var oImport = new PartMaster.frmBulkImport(ref oTools);
            oImport.EventValidImport += (s, e) => ImportParts(e.ImportData);
            return oImport;
        }

        private void ImportParts(System.Data.DataSet roDsImport)
        {
            int iParts = 0, iDocs = 0;
            string sErr = string.Empty;
            if (new WBizLogics.CPartMaster().ImportParts(ref roDsImport, ref iParts, ref iDocs, ref sErr) != WBizLogics.CEnum.ReturnCodes.SUCCESS)
            {
                MessageBox.Show(this, "Failed to import the parts.\n\n" + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.REFRESH_EXPLORER);
            MessageBox.Show(this, sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>The shell's settings dialog with the module's part settings page; OK saves them.</summary>
        private void ShowSettings()
        {
            using (var oDialog = new frmSettings(ref oTools))
                oDialog.ShowDialog(this);
        }

        /// <summary>Lists the shell's windows, hidden ones too (Part Search hides itself to minimize); choosing one shows it again, restored.</summary>
        private void FillWindowList()
        {
            var mnuWindow = (ToolStripMenuItem)mnuMain.Items["mnuWindow"];
            mnuWindow.DropDownItems.Clear();
            foreach (Form oChild in MdiChildren)
            {
                Form oForm = oChild;
                mnuWindow.DropDownItems.Add(new ToolStripMenuItem("&" + (mnuWindow.DropDownItems.Count + 1) + " " + oForm.Text, null, (s, e) =>
                {
                    if (oForm.WindowState == FormWindowState.Minimized) oForm.WindowState = FormWindowState.Normal;
                    ShowChild(oForm);
                }) { Checked = oForm == ActiveMdiChild });
            }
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
            if (e.Request == "ShowDocSearch")
            {
                e.Result = PickDocument();
                return;
            }
            if (e.Request == "RefreshWorkspace")
            {
                ShowStatus("Workspace: " + e.Args[0] + " " + e.Args[1] + " item(s)");
                return;
            }
            if (e.Request == "FastTrakPartCR")
            {
                FastTrackRevise((int)e.Args[0]);
                return;
            }
            string sArgs = string.Join(", ", e.Args.Select(a => a == null ? "(none)" : a.ToString()));
            ShowStatus(e.Request + "(" + sArgs + ")");
            MessageBox.Show(this, "Requested of the product's other modules: " + e.Request + "(" + sArgs + ").\n"
                + "That module is not part of this project.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The change module's fast-track change of a part: without a change request, the part (released, with the
        /// revise right) is revised at once to the next revision of its series.
        /// </summary>
        private void FastTrackRevise(int riPartId)
        {
            string sErr = string.Empty, sComment = "Fast-track revision";
            int iStatus = 0;
            if (!new WSecurity.CSecurity(ref oTools).SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Parts, riPartId, oTools.LoginName,
                    WSecurity.CSecurity.SecurityAccess.PARTREVISE, ref sErr)
                || new Utilities.PartTools(ref oTools).ChangeStatusPart(riPartId, ref iStatus, Enumerators.Part_Actions.REVISE, ref sComment, ref sErr)
                    != WBizLogics.CEnum.ReturnCodes.SUCCESS)
                MessageBox.Show(this, sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>The document search of the product's document module: a plain pick list of DOC_INFO (null when cancelled).</summary>
        private System.Data.DataSet PickDocument()
        {
            System.Data.DataSet oDs = null;
            string sErr = string.Empty;
            if (new Search.CommomSearch(ref oTools).Get_Documents(ref oDs, ref sErr) != 1)
            {
                MessageBox.Show(this, sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }
            return oDs;
        }

        /// <summary>The process structure module is not part of this project: the shell says what was asked for.</summary>
        public void ViewProcessStructureDetails(int riPartId)
        {
            OnHostRequest(oTools, new HostRequestEventArgs("ViewProcessStructureDetails", new object[] { riPartId }));
        }

        public void CreateProcessStructureFromPartSearch(int riPartId, string rsProcessExists, string rsPartNo, string rsPartDesc, string rsUom)
        {
            OnHostRequest(oTools, new HostRequestEventArgs("CreateProcessStructureFromPartSearch", new object[] { riPartId, rsPartNo, rsPartDesc, rsUom }));
        }
    }
}
