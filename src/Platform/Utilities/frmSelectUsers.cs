/*
 * Works on a copy of the first table handed in. Absent columns are added as text, and a boolean
 * SEND column is added, which is the only cell the grid lets the user edit. The subject and
 * message boxes start from the first row's values, or else from the texts passed in. On Load,
 * ShowObject applies the caller's settings. Send runs Collect, which builds PropoDsUsers while the
 * modal loop is still running, before ShowDialog returns OK. Callers set BShowMailConfigure,
 * SObjectType, IObjectId and IForDocUpdationMail before showing the dialog.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    /// <summary>
    /// Lets the user choose who is mailed about an object and edit the subject and message: the rows handed in
    /// (LOGIN_NAME, USER_NAME, EXT_MAIL_ID, SUBJECT, MESSAGE, _W_SEARCH_RESULT_ID, _W_SEARCH_RESULT_SEL) come back in
    /// PropoDsUsers, only the ticked ones, numbered in _W_SEARCH_RESULT_ID.
    /// </summary>
    public class frmSelectUsers : Form
    {
        private Tools oTools;
        /// <summary>
        /// The working copy the grid edits; SEND exists only here, never in the caller's table.
        /// </summary>
        private DataTable oUsers;
        private DataGridView grdUsers;
        private TextBox txtSubject, txtMessage;
        private CheckBox chkDoNotShow;
        private Label lblObject;

        public bool BOKButtonClicked { get; private set; }
        /// <summary>Shows "do not show this again" (the answer is IDoNotShowMessage).</summary>
        public bool BShowMailConfigure { get; set; }
        /// <summary>1 when the mail is about a change of the object (creation, check-in, deletion).</summary>
        public int IForDocUpdationMail { get; set; }
        public int IObjectId { get; set; }
        /// <summary>The object type: "PRT" (part) or "DOC".</summary>
        public string SObjectType { get; set; }
        /// <summary>1 when the user asked not to be asked again, else 0.</summary>
        public object IDoNotShowMessage { get { return chkDoNotShow.Checked ? 1 : 0; } }
        public DataSet PropoDsUsers { get; private set; }

        public frmSelectUsers(ref Tools roTools, ref DataSet roDsUsers, string rsSubject, string rsMessage)
        {
            oTools = roTools;
            UiKit.Dialog(this, "Send Mail", 620, 440);
            // Because the rows are copied, ticking in the grid never changes the caller's DataSet.
            // With no table at all, an empty USERS table is used.
            oUsers = roDsUsers != null && roDsUsers.Tables.Count > 0 ? roDsUsers.Tables[0].Copy() : new DataTable("USERS");
            // Adding the absent columns lets the code below read SUBJECT, MESSAGE and the id
            // without checking. _W_SEARCH_RESULT_SEL is not added, which is why the SEND rule
            // falls back to ticked.
            foreach (string sColumn in new[] { "_W_SEARCH_RESULT_ID", "LOGIN_NAME", "USER_NAME", "EXT_MAIL_ID", "SUBJECT", "MESSAGE" })
                if (!oUsers.Columns.Contains(sColumn)) oUsers.Columns.Add(sColumn, typeof(string));
            if (!oUsers.Columns.Contains("SEND")) oUsers.Columns.Add("SEND", typeof(bool));
            foreach (DataRow oRow in oUsers.Rows)
                oRow["SEND"] = !oUsers.Columns.Contains("_W_SEARCH_RESULT_SEL") || DbHelp.Text(oRow["_W_SEARCH_RESULT_SEL"]) != "0";

            grdUsers = UiKit.Grid();
            grdUsers.ReadOnly = false;
            // Only the columns declared here are shown. The text columns are read-only, so SEND is
            // the only cell the user can change.
            grdUsers.AutoGenerateColumns = false;
            grdUsers.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "SEND", HeaderText = "Send", FillWeight = 20, MinimumWidth = 45 });
            foreach (string[] aColumn in new[] { new[] { "LOGIN_NAME", "Login" }, new[] { "USER_NAME", "User" }, new[] { "EXT_MAIL_ID", "Mail" } })
                grdUsers.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = aColumn[0], HeaderText = aColumn[1], ReadOnly = true });
            // The Why column appears only when the caller supplies ACTION.
            if (oUsers.Columns.Contains("ACTION")) grdUsers.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ACTION", HeaderText = "Why", ReadOnly = true });
            grdUsers.DataSource = oUsers;

            // A non-empty SUBJECT already stored with the first row wins over rsSubject. Unescape
            // is applied only to the passed text; stored values are taken as they are.
            string sSubject = oUsers.Rows.Count > 0 && DbHelp.Text(oUsers.Rows[0]["SUBJECT"]).Length > 0 ? DbHelp.Text(oUsers.Rows[0]["SUBJECT"]) : DbHelp.Text(DbHelp.Unescape(rsSubject));
            string sMessage = oUsers.Rows.Count > 0 && DbHelp.Text(oUsers.Rows[0]["MESSAGE"]).Length > 0 ? DbHelp.Text(oUsers.Rows[0]["MESSAGE"]) : DbHelp.Text(DbHelp.Unescape(rsMessage));
            var oMail = new TableLayoutPanel { Dock = DockStyle.Bottom, Height = 150, ColumnCount = 2, Padding = new Padding(6) };
            oMail.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80));
            oMail.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            oMail.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
            oMail.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            oMail.Controls.Add(new Label { Text = "Subject", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            oMail.Controls.Add(txtSubject = new TextBox { Text = sSubject, Dock = DockStyle.Fill }, 1, 0);
            oMail.Controls.Add(new Label { Text = "Message", AutoSize = true, Anchor = AnchorStyles.Left | AnchorStyles.Top }, 0, 1);
            // First "\r\n" is collapsed to "\n", then every "\n" becomes Environment.NewLine. Lone
            // and Windows line breaks both show as lines, and no "\r" is doubled.
            oMail.Controls.Add(txtMessage = new TextBox { Text = sMessage.Replace("\r\n", "\n").Replace("\n", Environment.NewLine), Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical }, 1, 1);

            // The grid docks to fill, so it is added first. Controls added later are docked before
            // it, and the grid takes what space is left.
            Controls.Add(grdUsers);
            Controls.Add(lblObject = UiKit.Caption("Select the users to mail:"));
            Controls.Add(oMail);
            Controls.Add(chkDoNotShow = new CheckBox { Text = "Do not show this window again (mail everyone listed)", Dock = DockStyle.Bottom, Height = 24, Padding = new Padding(8, 0, 0, 0) });
            Button btnOk = UiKit.Button("Send", DialogResult.OK), btnCancel = UiKit.Button("Cancel", DialogResult.Cancel);
            UiKit.ButtonBar(this, btnOk, btnCancel);
            CancelButton = btnCancel;
            // The Click handler runs before the modal loop closes the form for the button's OK
            // result, so PropoDsUsers is ready when ShowDialog returns.
            btnOk.Click += (s, e) => Collect();
            // The setup waits for Load so that it reads the properties the caller sets after
            // construction.
            Load += (s, e) => ShowObject();
        }

        private void ShowObject()
        {
            // The checkbox is hidden unless the caller asked for it; IDoNotShowMessage then reads
            // 0.
            chkDoNotShow.Visible = BShowMailConfigure;
            try
            {
                // Only a part with a positive id gets the part-number caption; "DOC" and other
                // types keep the default caption.
                if ("PRT".Equals(SObjectType, StringComparison.OrdinalIgnoreCase) && IObjectId > 0)
                    lblObject.Text = "Part " + DbHelp.Text(DbHelp.Scalar(oTools, "SELECT part_no FROM part_master WHERE part_id = $1", IObjectId))
                        + (IForDocUpdationMail == 1 ? " has changed." : ".") + " Select the users to mail:";
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "ShowObject", "frmSelectUsers", "Utilities");
            }
        }

        /// <summary>Keeps the ticked users, numbered, with the subject and message as edited.</summary>
        private void Collect()
        {
            // Commits a tick still being edited in the current cell, or the last click would not
            // reach SEND.
            grdUsers.EndEdit();
            // Clone copies the schema without rows. Removing SEND gives the caller back only its
            // own columns plus any added text columns.
            DataTable oChosen = oUsers.Clone();
            oChosen.Columns.Remove("SEND");
            int iNo = 0;
            foreach (DataRow oRow in oUsers.Rows)
            {
                // Anything that is not a true boolean, such as DBNull, counts as unticked.
                if (!(oRow["SEND"] is bool) || !(bool)oRow["SEND"]) continue;
                DataRow oNew = oChosen.NewRow();
                foreach (DataColumn oColumn in oChosen.Columns) oNew[oColumn.ColumnName] = oRow[oColumn.ColumnName];
                // Numbering covers ticked rows only. Ticking the first and third of three users
                // gives "1" and "2".
                oNew["_W_SEARCH_RESULT_ID"] = (++iNo).ToString();
                oNew["SUBJECT"] = txtSubject.Text.Trim();
                oNew["MESSAGE"] = txtMessage.Text.Trim();
                oChosen.Rows.Add(oNew);
            }
            // AcceptChanges leaves the returned rows Unchanged, so they read as saved rather than
            // as added.
            oChosen.AcceptChanges();
            PropoDsUsers = new DataSet();
            PropoDsUsers.Tables.Add(oChosen);
            // Set only here, so the flag stays false after Cancel or a closed window.
            BOKButtonClicked = true;
        }
    }
}
