/*
 * Lets the user set up a workflow in one of two modes, switched by radio buttons that swap a team
 * panel and a manual panel. The constructor loads the teams, and loading the teams loads the
 * stages of the selected team. In team mode, the user picks a team in the combo, which reloads the
 * stage grid and drops earlier per-stage choices. ChooseStageUsers then records the logins picked
 * for a stage in oChosen. In manual mode, AddManualUsers appends picked users to oManual, which is
 * bound to the grid, each in a new turn. Confirm turns this state into the PreUsers, ManualUsers
 * and Mail data sets and closes with OK. On a missing choice it shows a message and keeps the
 * dialog open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;
using Workflow;

namespace Document
{
    /// <summary>
    /// Chooses the workflow of an object (DocumentTools.AssignWorkflowToObjects): a predefined team (with the users of its
    /// stages, changeable) or a manual list of users in turns, the mail to the recipients, and whether to start it.
    /// </summary>
    internal class frmAssignWorkflow : Form
    {
        private readonly Tools oTools;
        private readonly RadioButton optGuided = new RadioButton { Text = "Predefined workflow team", AutoSize = true, Checked = true };
        private readonly RadioButton optManual = new RadioButton { Text = "Manual workflow (choose the users)", AutoSize = true };
        private readonly ComboBox cboTeam = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 320 };
        private readonly DataGridView grdStages = frmWorkFlow.NewGrid();
        private readonly DataGridView grdManual = new DataGridView();
        private readonly ComboBox cboApproval = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 320 };
        private readonly CheckBox chkMail = new CheckBox { Text = "Send a mail to the recipients", AutoSize = true };
        private readonly TextBox txtSubject = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox txtMessage = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };
        private readonly CheckBox chkStart = new CheckBox { Text = "Start the workflow when the object is saved", AutoSize = true, Checked = true };
        private readonly Panel pnlGuided = new Panel { Dock = DockStyle.Fill };
        private readonly Panel pnlManual = new Panel { Dock = DockStyle.Fill, Visible = false };
        /// <summary>
        /// Bound as the combo's data source, so a combo index is also a row index here;
        /// SelectedTeam relies on this.
        /// </summary>
        private DataTable oTeams;
        /// <summary>
        /// ChooseStageUsers reads this table by the grid's current row index.
        /// </summary>
        private DataTable oStages;
        private readonly DataTable oManual = new DataTable("MANUAL_USERS");
        /// <summary>
        /// Stage id to the logins the user picked in this dialog. It holds only stages changed here
        /// and is cleared whenever the team changes.
        /// </summary>
        private readonly Dictionary<int, List<string>> oChosen = new Dictionary<int, List<string>>();

        public int TeamId { get; private set; }
        public string TeamName { get; private set; }
        /// <summary>
        /// These read the controls directly, so they are still valid after the dialog has closed.
        /// </summary>
        public bool Guided { get { return optGuided.Checked; } }
        public int MailRequired { get { return chkMail.Checked ? 1 : 0; } }
        /// <summary>
        /// "2" for the second approval entry (all users), otherwise "1".
        /// </summary>
        public string ApproveType { get { return cboApproval.SelectedIndex == 1 ? "2" : "1"; } }
        public bool StartNow { get { return chkStart.Checked; } }
        /// <summary>
        /// Set only by Confirm, so they stay null after Cancel.
        /// </summary>
        public DataSet PreUsers { get; private set; }
        public DataSet ManualUsers { get; private set; }
        public DataSet Mail { get; private set; }

        public frmAssignWorkflow(Tools roTools, string rsTitle, int riOrderId, int riDefaultTeamId)
        {
            oTools = roTools;
            Text = rsTitle;
            Size = new Size(720, 600);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            var pnlMode = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30, Padding = new Padding(4) };
            pnlMode.Controls.Add(optGuided);
            pnlMode.Controls.Add(optManual);
            // The two radio buttons share a container and uncheck each other, so this one handler
            // runs on both switches.
            optGuided.CheckedChanged += (s, e) => { pnlGuided.Visible = optGuided.Checked; pnlManual.Visible = !optGuided.Checked; };

            var pnlTeam = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34, Padding = new Padding(4) };
            var btnUsers = new Button { Text = "Users of the stage...", AutoSize = true };
            pnlTeam.Controls.Add(new Label { Text = "Team:", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            pnlTeam.Controls.Add(cboTeam);
            pnlTeam.Controls.Add(btnUsers);
            pnlGuided.Controls.Add(grdStages);
            pnlGuided.Controls.Add(pnlTeam);
            cboTeam.SelectedIndexChanged += (s, e) => LoadStages();
            btnUsers.Click += (s, e) => ChooseStageUsers();
            grdStages.CellDoubleClick += (s, e) => ChooseStageUsers();
            // Columns only exist after binding, so captions are set here; Captions skips names the
            // grid lacks.
            grdStages.DataBindingComplete += (s, e) => Captions(grdStages, "STAGE_ID|Stage", "STAGE_NAME|Name", "USERS|Users (double-click to change)");
            grdManual.DataBindingComplete += (s, e) => Captions(grdManual, "SEQUENCE|Turn", "LOGIN_NAME|Login", "USER_NAME|Name");

            oManual.Columns.Add("SEQUENCE", typeof(int));
            oManual.Columns.Add("LOGIN_NAME", typeof(string));
            oManual.Columns.Add("USER_NAME", typeof(string));
            grdManual.Dock = DockStyle.Fill;
            grdManual.AllowUserToAddRows = false;
            grdManual.RowHeadersVisible = false;
            grdManual.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // A user can edit SEQUENCE in this grid to put several users in the same turn.
            grdManual.DataSource = oManual;
            var pnlManualButtons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34, Padding = new Padding(4) };
            var btnAdd = new Button { Text = "Add users...", AutoSize = true };
            var btnRemove = new Button { Text = "Remove", AutoSize = true };
            btnAdd.Click += (s, e) => AddManualUsers();
            btnRemove.Click += (s, e) => { foreach (DataGridViewRow oRow in grdManual.SelectedRows) oManual.Rows.RemoveAt(oRow.Index); };
            cboApproval.Items.AddRange(new object[] { "One user of a turn completes it", "All users of a turn must complete it" });
            // The default maps to ApproveType "1".
            cboApproval.SelectedIndex = 0;
            pnlManualButtons.Controls.Add(btnAdd);
            pnlManualButtons.Controls.Add(btnRemove);
            pnlManualButtons.Controls.Add(cboApproval);
            pnlManual.Controls.Add(grdManual);
            // Last added docks first: the buttons go at the top, this label below them, and the
            // grid fills the rest.
            pnlManual.Controls.Add(new Label { Text = "Users in turns (the same SEQUENCE gets it at the same time):", Dock = DockStyle.Top, Height = 20 });
            pnlManual.Controls.Add(pnlManualButtons);

            var pnlMail = new TableLayoutPanel { Dock = DockStyle.Bottom, Height = 150, ColumnCount = 2, RowCount = 4, Padding = new Padding(4) };
            pnlMail.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70));
            pnlMail.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            pnlMail.RowStyles.Add(new RowStyle(SizeType.Absolute, 26));
            pnlMail.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
            pnlMail.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            pnlMail.RowStyles.Add(new RowStyle(SizeType.Absolute, 26));
            pnlMail.Controls.Add(chkMail, 1, 0);
            pnlMail.Controls.Add(new Label { Text = "Subject:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            pnlMail.Controls.Add(txtSubject, 1, 1);
            pnlMail.Controls.Add(new Label { Text = "Message:", AutoSize = true }, 0, 2);
            pnlMail.Controls.Add(txtMessage, 1, 2);
            pnlMail.Controls.Add(chkStart, 1, 3);

            // Right-to-left flow puts Cancel, added first, at the far right with OK to its left.
            var pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            // Cancel closes through its DialogResult. OK has none, so the dialog stays open until
            // Confirm sets DialogResult.
            var btnCancel = new Button { Text = "Cancel", Width = 85, DialogResult = DialogResult.Cancel };
            var btnOK = new Button { Text = "OK", Width = 85 };
            btnOK.Click += (s, e) => Confirm();
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnOK);
            CancelButton = btnCancel;

            var pnlBody = new Panel { Dock = DockStyle.Fill };
            pnlBody.Controls.Add(pnlGuided);
            pnlBody.Controls.Add(pnlManual);
            // Docking runs from the last added control: buttons at the bottom, the mail panel
            // above them, the mode bar at the top, and the body fills the rest.
            Controls.Add(pnlBody);
            Controls.Add(pnlMode);
            Controls.Add(pnlMail);
            Controls.Add(pnlButtons);
            // Runs last so that every control it fills already exists.
            LoadTeams(riOrderId, riDefaultTeamId);
        }

        /// <summary>
        /// Each entry is "COLUMN|Caption".
        /// </summary>
        private static void Captions(DataGridView roGrid, params string[] raCaptions)
        {
            foreach (string sCaption in raCaptions)
            {
                string[] aPart = sCaption.Split('|');
                if (roGrid.Columns.Contains(aPart[0])) roGrid.Columns[aPart[0]].HeaderText = aPart[1];
            }
        }

        /// <summary>The active teams; for an order with a workflow plan those whose stages are in the plan (all when none is).</summary>
        private void LoadTeams(int riOrderId, int riDefaultTeamId)
        {
            const string TEAMS = "SELECT T.wf_team_id AS WF_TEAM_ID, T.wf_team_name AS WF_TEAM_NAME FROM wf_team_mst T WHERE COALESCE(T.status, 1) = 1";
            // With an order, only active teams that have a stage whose name matches a stage in
            // that order's workflow plan, ignoring case. A null status counts as active.
            oTeams = riOrderId > 0 ? WFDb.Table(oTools, TEAMS + " AND EXISTS (SELECT 1 FROM wf_team_stage_det S JOIN order_wfplan_template P ON upper(P.stage_name) = upper(S.stage_name)"
                + " WHERE S.wf_team_id = T.wf_team_id AND P.project_id = $1) ORDER BY T.wf_team_name", riOrderId) : new DataTable();
            // No order, or no matching team, falls back to all active teams.
            if (oTeams.Rows.Count == 0) oTeams = WFDb.Table(oTools, TEAMS + " ORDER BY T.wf_team_name");
            cboTeam.DisplayMember = "WF_TEAM_NAME";
            cboTeam.ValueMember = "WF_TEAM_ID";
            cboTeam.DataSource = oTeams;
            // Selects the proposed team if it is listed. Example: id 7 in the third row selects
            // index 2; otherwise the combo's own selection stays.
            for (int i = 0; i < oTeams.Rows.Count; i++)
                if (WFDb.Int(oTeams.Rows[i]["WF_TEAM_ID"], 0) == riDefaultTeamId) cboTeam.SelectedIndex = i;
            // Loads the stages of the final selection even if no index change fired.
            LoadStages();
        }

        private int SelectedTeam()
        {
            // With no selection this returns 0, which loads no stages and makes Confirm refuse the
            // team mode.
            return cboTeam.SelectedIndex < 0 ? 0 : WFDb.Int(oTeams.Rows[cboTeam.SelectedIndex]["WF_TEAM_ID"], 0);
        }

        private void LoadStages()
        {
            // Choices are keyed by stage id of the previous team, so they are dropped; switching
            // team discards them.
            oChosen.Clear();
            // USERS shows the team's own logins of each stage, joined by ", ", as the starting
            // point.
            oStages = WFDb.Table(oTools, "SELECT S.stage_id AS STAGE_ID, S.stage_name AS STAGE_NAME, (SELECT string_agg(U.login_name, ', ' ORDER BY U.login_name)"
                + " FROM wf_team_stage_users U WHERE U.wf_team_id = S.wf_team_id AND U.stage_id = S.stage_id) AS USERS FROM wf_team_stage_det S WHERE S.wf_team_id = $1 ORDER BY S.stage_id",
                SelectedTeam());
            grdStages.DataSource = oStages;
        }

        private void ChooseStageUsers()
        {
            // Nothing happens when the grid has no current row.
            if (grdStages.CurrentRow == null || grdStages.CurrentRow.Index < 0) return;
            DataRow oStage = oStages.Rows[grdStages.CurrentRow.Index];
            DataTable oPicked = frmPickList.Pick(this, "Users of " + WFDb.Text(oStage["STAGE_NAME"]), "Select the users of the stage:", WFEngine.Users(oTools, false),
                new[] { "LOGIN_NAME|Login", "USER_NAME|Name" }, true);
            // A null result means the picker was cancelled, and the earlier choice stays. A pick
            // of zero users stores an empty list, so that stage adds no PRE_USERS rows.
            if (oPicked == null) return;
            var oUsers = new List<string>();
            foreach (DataRow oRow in oPicked.Rows) oUsers.Add(WFDb.Text(oRow["LOGIN_NAME"]));
            oChosen[WFDb.Int(oStage["STAGE_ID"], 0)] = oUsers;
            // Only updates the display; Confirm reads oChosen, not this column.
            oStage["USERS"] = string.Join(", ", oUsers);
        }

        private void AddManualUsers()
        {
            DataTable oPicked = frmPickList.Pick(this, "Manual Workflow", "Select the users:", WFEngine.Users(oTools, false), new[] { "LOGIN_NAME|Login", "USER_NAME|Name" }, true);
            if (oPicked == null) return;
            int iSeq = 0;
            // Each picked user gets a new turn after the highest one present. Example: turns 1 and
            // 2 exist and two users are picked, so they get 3 and 4.
            foreach (DataRow oRow in oManual.Rows) iSeq = Math.Max(iSeq, WFDb.Int(oRow["SEQUENCE"], 0));
            foreach (DataRow oRow in oPicked.Rows)
                oManual.Rows.Add(++iSeq, WFDb.Text(oRow["LOGIN_NAME"]), WFDb.Text(oRow["USER_NAME"]));
        }

        private void Confirm()
        {
            try
            {
                // Commits a cell still being edited, so a typed SEQUENCE is in oManual before it
                // is read.
                grdManual.EndEdit();
                PreUsers = new DataSet();
                // All three tables are created in both modes, so the caller always gets PRE_USERS,
                // MANUAL_USERS and PENDING_USERS, even when they are empty.
                DataTable oPre = PreUsers.Tables.Add("PRE_USERS");
                oPre.Columns.Add("WF_TEAM_ID", typeof(int));
                oPre.Columns.Add("STAGE_ID", typeof(int));
                oPre.Columns.Add("LOGIN_NAME", typeof(string));
                ManualUsers = new DataSet();
                DataTable oUsers = oManual.Clone();
                ManualUsers.Tables.Add(oUsers);
                DataTable oLater = oManual.Clone();
                oLater.TableName = "PENDING_USERS";
                ManualUsers.Tables.Add(oLater);
                if (optGuided.Checked)
                {
                    TeamId = SelectedTeam();
                    if (TeamId <= 0) throw new Exception("Please select a workflow team.");
                    TeamName = cboTeam.Text;
                    // Only stages the user re-picked give rows; stages left at the team's users
                    // give none.
                    foreach (KeyValuePair<int, List<string>> oStage in oChosen)
                        foreach (string sUser in oStage.Value) oPre.Rows.Add(TeamId, oStage.Key, sUser);
                }
                else
                {
                    if (oManual.Rows.Count == 0) throw new Exception("Please add the users of the manual workflow.");
                    TeamId = 0;
                    TeamName = "Manual";
                    // iFirst is the lowest turn. Every row goes to MANUAL_USERS, and rows of later
                    // turns also go to PENDING_USERS. Example: turns 2, 2 and 5 give three users,
                    // and only the turn-5 row is pending.
                    int iFirst = int.MaxValue;
                    foreach (DataRow oRow in oManual.Rows) iFirst = Math.Min(iFirst, WFDb.Int(oRow["SEQUENCE"], 1));
                    foreach (DataRow oRow in oManual.Rows)
                    {
                        oUsers.ImportRow(oRow);
                        if (WFDb.Int(oRow["SEQUENCE"], 1) > iFirst) oLater.ImportRow(oRow);
                    }
                }
                Mail = new DataSet();
                DataTable oMail = Mail.Tables.Add("MAIL");
                foreach (string sColumn in new[] { "SUBJECT", "CONTENT", "MAIL_TO" }) oMail.Columns.Add(sColumn, typeof(string));
                // A row is added only when mail is ticked; the subject is trimmed, the message is
                // not, and MAIL_TO is left empty.
                if (chkMail.Checked) oMail.Rows.Add(txtSubject.Text.Trim(), txtMessage.Text, string.Empty);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // DialogResult is not set, so the dialog stays open for a correction.
                MessageBox.Show(this, ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
