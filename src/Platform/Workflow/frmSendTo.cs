/*
 * Sends workspace items to users chosen in a checked list, with one comment, as forwarded copies,
 * review requests or handed-over steps. frmSendTo and frmSendObject only store oDsItems and
 * bPassOn, or set the review box, before the dialog is shown. The base builds the controls and, on
 * Load, reads the user list and one display row per item. Send maps the checked entries back to
 * login names by position, then calls WFEngine.Forward for each item in its own transaction and
 * reports the items that failed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    /// <summary>
    /// The send dialog behind frmSendTo and frmSendObject: the workspace items (ROUTING_SUB_ID, PART_NO, PART_DESC, STAGE_NAME),
    /// the users to send them to, a comment; each item goes to the checked users as a view-only copy (forward), a review
    /// request, or - passed on - as the step itself.
    /// </summary>
    public abstract class frmSendBase : Form
    {
        /// <summary>
        /// Handed down to the derived classes and used for every database call and log entry.
        /// </summary>
        protected Tools oTools;
        /// <summary>
        /// Set by a derived constructor or by WSDetails; only its first table is read, one item per
        /// row.
        /// </summary>
        protected DataSet oDsItems;
        private readonly DataGridView grdItems = frmWorkFlow.NewGrid();
        private readonly CheckedListBox lstUsers = new CheckedListBox();
        private readonly TextBox txtComments = new TextBox();
        protected readonly CheckBox chkWait = new CheckBox();
        protected readonly CheckBox chkReview = new CheckBox();
        /// <summary>
        /// True for pass-on: the wait and review boxes are hidden and the items' steps themselves
        /// are handed over.
        /// </summary>
        protected bool bPassOn;
        /// <summary>
        /// Rows in the same order as the lstUsers entries; Send maps checked indices back to these
        /// rows by position, so the list must not be sorted or reordered.
        /// </summary>
        private DataTable oUsers;

        /// <summary>True after the items were sent with OK.</summary>
        public bool IsSent { get; private set; }

        protected frmSendBase(Tools roTools, string rsTitle)
        {
            oTools = roTools;
            Text = rsTitle;
            Size = new Size(720, 520);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            var splMain = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            var lblItems = new Label { Text = "Items:", Dock = DockStyle.Top, Height = 20, Padding = new Padding(4, 4, 0, 0) };
            splMain.Panel1.Controls.Add(grdItems);
            splMain.Panel1.Controls.Add(lblItems);

            var splLower = new SplitContainer { Dock = DockStyle.Fill };
            var lblUsers = new Label { Text = "Send to:", Dock = DockStyle.Top, Height = 20, Padding = new Padding(4, 4, 0, 0) };
            lstUsers.Dock = DockStyle.Fill;
            lstUsers.CheckOnClick = true;
            splLower.Panel1.Controls.Add(lstUsers);
            splLower.Panel1.Controls.Add(lblUsers);
            var lblComments = new Label { Text = "Comments:", Dock = DockStyle.Top, Height = 20, Padding = new Padding(4, 4, 0, 0) };
            txtComments.Multiline = true;
            txtComments.ScrollBars = ScrollBars.Vertical;
            txtComments.Dock = DockStyle.Fill;
            chkWait.Text = "Wait until they have closed it before I complete the step";
            chkWait.Dock = DockStyle.Bottom;
            chkReview.Text = "Ask them for a review (instead of sending for view)";
            chkReview.Dock = DockStyle.Bottom;
            splLower.Panel2.Controls.Add(txtComments);
            splLower.Panel2.Controls.Add(lblComments);
            splLower.Panel2.Controls.Add(chkReview);
            splLower.Panel2.Controls.Add(chkWait);
            splMain.Panel2.Controls.Add(splLower);

            var pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            var btnCancel = new Button { Text = "Cancel", Width = 85, DialogResult = DialogResult.Cancel };
            var btnOK = new Button { Text = "Send", Width = 85 };
            btnOK.Click += (s, e) => Send();
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnOK);
            CancelButton = btnCancel;
            Controls.Add(splMain);
            Controls.Add(pnlButtons);
            // Splitter sizes and lists are set on Load, when the form has its size and the derived
            // constructor or the WSDetails setter has stored the items; during the base
            // constructor oDsItems is still null.
            Load += (s, e) =>
            {
                // A third of the height, at least 60 pixels: a height of 450 gives 150, and 150
                // gives 60.
                splMain.SplitterDistance = Math.Max(splMain.Height / 3, 60);
                // Two fifths of the width, at least 100 pixels: a width of 700 gives 280.
                splLower.SplitterDistance = Math.Max(splLower.Width * 2 / 5, 100);
                LoadLists();
            };
        }

        private void LoadLists()
        {
            try
            {
                oUsers = WFEngine.Users(oTools, true);
                lstUsers.Items.Clear();
                // Each entry reads as the user name followed by the login in parentheses.
                foreach (DataRow oRow in oUsers.Rows) lstUsers.Items.Add(WFDb.Text(oRow["USER_NAME"]) + " (" + WFDb.Text(oRow["LOGIN_NAME"]) + ")");
                var oShown = new DataTable();
                // The grid gets a separate display table, so binding it does not change the item
                // DataSet.
                foreach (string sColumn in new[] { "No", "Description", "Stage", "Sent by" }) oShown.Columns.Add(sColumn);
                if (oDsItems != null && oDsItems.Tables.Count > 0)
                    foreach (DataRow oItem in oDsItems.Tables[0].Rows)
                    {
                        // STAGE_NAME and SENT_BY come from the item's routing row, not from the
                        // item row; when no routing row is found, both cells stay blank.
                        DataRow oRow = WFEngine.RoutingRow(oTools, WFDb.Int(Value(oItem, "ROUTING_SUB_ID"), 0));
                        oShown.Rows.Add(WFDb.Text(Value(oItem, "PART_NO")), WFDb.Text(Value(oItem, "PART_DESC")),
                            oRow == null ? string.Empty : WFDb.Text(oRow["STAGE_NAME"]), oRow == null ? string.Empty : WFDb.Text(oRow["SENT_BY"]));
                    }
                grdItems.DataSource = oShown;
                // Hidden for pass-on, but Send still reads their Checked values.
                chkWait.Visible = !bPassOn;
                chkReview.Visible = !bPassOn;
            }
            catch (Exception ex)
            {
                // Load errors are logged and shown, and the dialog stays open with whatever was
                // filled so far.
                oTools.ErrorLog(ex.ToString(), ex.Message, "LoadLists", Name, "Workflow");
                MessageBox.Show(this, ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Gives null instead of throwing when the item row lacks the column, so item tables with
        /// fewer columns still load.
        /// </summary>
        private static object Value(DataRow roRow, string rsColumn)
        {
            return roRow.Table.Columns.Contains(rsColumn) ? roRow[rsColumn] : null;
        }

        private void Send()
        {
            try
            {
                var oLogins = new List<string>();
                // CheckedIndices are positions in lstUsers, which match oUsers rows because both
                // were filled in the same loop.
                foreach (int iIndex in lstUsers.CheckedIndices) oLogins.Add(WFDb.Text(oUsers.Rows[iIndex]["LOGIN_NAME"]));
                // Validation failures go to the outer catch, which only shows the message, so the
                // dialog stays open.
                if (oLogins.Count == 0) throw new Exception("Please check the users to send to.");
                if (oDsItems == null || oDsItems.Tables.Count == 0 || oDsItems.Tables[0].Rows.Count == 0) throw new Exception("There is no item to send.");
                var oErrors = new List<string>();
                int iSent = 0;
                foreach (DataRow oItem in oDsItems.Tables[0].Rows)
                {
                    try
                    {
                        // One transaction per item, so a failure in one item does not stop the
                        // others; its error is recorded under the item's PART_NO.
                        WFDb.InTransaction(oTools, delegate
                        {
                            // Every item gets the same logins, comment, kind (SUB_REVIEW when the
                            // review box is checked, else SUB_FORWARD), wait flag and pass-on
                            // flag.
                            WFEngine.Forward(oTools, WFDb.Int(Value(oItem, "ROUTING_SUB_ID"), 0), oLogins, txtComments.Text.Trim(),
                                chkReview.Checked ? WFEngine.SUB_REVIEW : WFEngine.SUB_FORWARD, chkWait.Checked, bPassOn);
                        });
                        iSent++;
                    }
                    catch (Exception exItem)
                    {
                        oErrors.Add(WFDb.Text(Value(oItem, "PART_NO")) + ": " + exItem.Message);
                    }
                }
                // With three items of which one fails, iSent is 2: the message reads "Sent 2 of 3
                // item(s)." followed by the error, and the dialog then closes with OK.
                IsSent = iSent > 0;
                if (oErrors.Count > 0)
                    MessageBox.Show(this, "Sent " + iSent + " of " + oDsItems.Tables[0].Rows.Count + " item(s).\n\n" + string.Join("\n", oErrors), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // When nothing was sent the dialog stays open for another try.
                if (IsSent) DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }

    /// <summary>Sends several workspace items at once (rbPassOn: hands the steps themselves over instead of sending view-only copies).</summary>
    public class frmSendTo : frmSendBase
    {
        /// <summary>
        /// The base constructor runs first and the fields are stored here, before Load reads them;
        /// the title becomes "Pass On" or "Forward".
        /// </summary>
        public frmSendTo(ref Tools roTools, ref DataSet roDsItems, string rsObjectType, bool rbPassOn) : base(roTools, rbPassOn ? "Pass On" : "Forward")
        {
            oDsItems = roDsItems;
            bPassOn = rbPassOn;
        }
    }

    /// <summary>Sends one workspace item (WSDetails) to users; SendOption RequestForReview asks them for a review.</summary>
    public class frmSendObject : frmSendBase
    {
        public frmSendObject(ref Tools roTools) : base(roTools, "Forward")
        {
        }

        /// <summary>The workspace item (one row: ROUTING_SUB_ID, PART_NO, PART_DESC, ...).</summary>
        public DataSet WSDetails
        {
            get { return oDsItems; }
            // Must be set before the dialog is shown, since the item grid is filled only once, on
            // Load.
            set { oDsItems = value; }
        }

        /// <summary>RequestForReview: a review request; the other options: view-only copies, one comment for all recipients.</summary>
        public cWorkFlow.SendOption SendOption
        {
            // Only the review box holds the option: any value other than RequestForReview leaves
            // it unchecked and reads back as oneforall.
            get { return chkReview.Checked ? cWorkFlow.SendOption.RequestForReview : cWorkFlow.SendOption.oneforall; }
            set { chkReview.Checked = value == cWorkFlow.SendOption.RequestForReview; }
        }
    }
}
