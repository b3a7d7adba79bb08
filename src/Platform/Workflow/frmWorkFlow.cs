/*
 * Shows one workflow run of an object in three tabs: its route, its history, and the actions the
 * current login can take on an item waiting for them. The caller builds the form, calls LoadRun,
 * which finds the run when none was given, and then shows it. RefreshRun reloads the run, the
 * history and route grids, finds the login's open routing row in this run and rebuilds the action
 * buttons. Every action runs through AddAction's error handling and ends with RefreshRun, so the
 * tabs and buttons follow the new state. NewGrid is shared with the send dialog.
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
    /// The workflow window of an object's run (CommonSearch.ShowWorkFlow): its route (stages or manual turns), its history,
    /// and on Progress what the login can do with the item waiting for it (accept, reject, ask for more information, send
    /// on, pass on, forward, close a copy).
    /// </summary>
    internal class frmWorkFlow : Form
    {
        private readonly Tools oTools;
        private readonly string sObjType;
        private readonly int iObjId;
        /// <summary>
        /// Zero or less until LoadRun picks the object's latest run.
        /// </summary>
        private int iRunId;
        /// <summary>
        /// The routing row the caller pointed at; RefreshRun replaces it with the row found for the
        /// login, and every action works on this id.
        /// </summary>
        private int iRoutingSubId;
        private readonly int iSequence;
        private DataRow oRun;
        /// <summary>
        /// The open routing row of this run addressed to the current login, or null; it decides
        /// which actions are offered.
        /// </summary>
        private DataRow oMine;

        private readonly Label lblHeader = new Label();
        private readonly TabControl tabMain = new TabControl();
        private readonly TabPage tpRoute = new TabPage("Route");
        private readonly TabPage tpHistory = new TabPage("History");
        private readonly TabPage tpProgress = new TabPage("Progress");
        private readonly DataGridView grdRoute = NewGrid();
        private readonly DataGridView grdHistory = NewGrid();
        private readonly Label lblWaiting = new Label();
        private readonly TextBox txtComments = new TextBox();
        private readonly FlowLayoutPanel pnlActions = new FlowLayoutPanel();

        /// <summary>cWorkFlow.ReturnValues: SUCCESS when closed, OPENDETAIL when the user asked for the object's details.</summary>
        public int Result { get; private set; }

        public frmWorkFlow(Tools roTools, string rsObjType, int riObjId, int riRunId, int riRoutingSubId, cWorkFlow.DefaultWorkflowTab reTab, bool rbOpenDetails, int riSequence)
        {
            oTools = roTools;
            // Trimmed and upper-cased so the "PRT" check in BuildActions does not depend on the
            // caller's casing; null becomes empty.
            sObjType = (rsObjType ?? string.Empty).Trim().ToUpper();
            iObjId = riObjId;
            iRunId = riRunId;
            iRoutingSubId = riRoutingSubId;
            iSequence = riSequence;
            // Closing with Close keeps SUCCESS; only the Open Details button changes it.
            Result = (int)cWorkFlow.ReturnValues.SUCCESS;

            Text = "Workflow";
            Size = new Size(860, 560);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            lblHeader.Dock = DockStyle.Top;
            lblHeader.Height = 44;
            lblHeader.Padding = new Padding(8, 4, 8, 4);
            lblHeader.Font = new Font(Font, FontStyle.Bold);

            tpRoute.Controls.Add(grdRoute);
            tpHistory.Controls.Add(grdHistory);
            lblWaiting.Dock = DockStyle.Top;
            lblWaiting.Height = 70;
            lblWaiting.Padding = new Padding(6);
            var lblComments = new Label { Text = "Comments:", Dock = DockStyle.Top, Height = 20, Padding = new Padding(6, 4, 0, 0) };
            txtComments.Multiline = true;
            txtComments.ScrollBars = ScrollBars.Vertical;
            txtComments.Dock = DockStyle.Fill;
            pnlActions.Dock = DockStyle.Bottom;
            pnlActions.Height = 72;
            pnlActions.Padding = new Padding(4);
            tpProgress.Controls.Add(txtComments);
            tpProgress.Controls.Add(lblComments);
            tpProgress.Controls.Add(lblWaiting);
            tpProgress.Controls.Add(pnlActions);
            tabMain.Dock = DockStyle.Fill;
            tabMain.TabPages.AddRange(new[] { tpRoute, tpHistory, tpProgress });

            var pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            var btnClose = new Button { Text = "Close", Width = 90, DialogResult = DialogResult.Cancel };
            pnlButtons.Controls.Add(btnClose);
            if (rbOpenDetails)
            {
                var btnDetails = new Button { Text = "Open Details", Width = 110 };
                // Closes with OK and OPENDETAIL so the caller can open the object's details.
                btnDetails.Click += (s, e) => { Result = (int)cWorkFlow.ReturnValues.OPENDETAIL; DialogResult = DialogResult.OK; };
                pnlButtons.Controls.Add(btnDetails);
            }
            CancelButton = btnClose;
            // The Fill tab control is added first so it is docked last, below the header and above
            // the buttons.
            Controls.Add(tabMain);
            Controls.Add(lblHeader);
            Controls.Add(pnlButtons);
            // Any tab value other than Route or Progress opens History.
            tabMain.SelectedTab = reTab == cWorkFlow.DefaultWorkflowTab.Route ? tpRoute : reTab == cWorkFlow.DefaultWorkflowTab.Progress ? tpProgress : tpHistory;
        }

        /// <summary>
        /// A read-only grid with full-row selection and no add or delete rows, also used by the
        /// send dialog for its item list.
        /// </summary>
        internal static DataGridView NewGrid()
        {
            return new DataGridView
            {
                Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, BackgroundColor = SystemColors.Window
            };
        }

        /// <summary>Loads the run; false (with the reason) when the object never had a workflow.</summary>
        public bool LoadRun(ref string rsErr)
        {
            // With no run given, the object's latest run is used; an object without any run
            // returns false with the message in rsErr.
            if (iRunId <= 0)
            {
                DataRow oLatest = WFEngine.LatestRun(oTools, sObjType, iObjId);
                if (oLatest == null)
                {
                    rsErr = WFEngine.ObjectLabel(oTools, sObjType, iObjId) + " has no workflow.";
                    return false;
                }
                iRunId = WFDb.Int(oLatest["RUN_ID"], 0);
            }
            // RefreshRun throws when the run row is missing; LoadRun does not catch it.
            RefreshRun();
            return true;
        }

        private void RefreshRun()
        {
            // RUNNING is 1 while any history row of the run is an open (status 0) routed step; $1
            // is the run id and $2 SUB_ROUTED.
            DataTable oRuns = WFDb.Table(oTools, "SELECT R.*, TM.WF_TEAM_NAME, CASE WHEN EXISTS (SELECT 1 FROM wf_run_routing_history H WHERE H.run_id = R.run_id"
                + " AND H.status = 0 AND H.route_sub_type = $2) THEN 1 ELSE 0 END AS RUNNING FROM wf_run R LEFT JOIN wf_team_mst TM ON TM.wf_team_id = R.wf_team_id WHERE R.run_id = $1",
                iRunId, WFEngine.SUB_ROUTED);
            if (oRuns.Rows.Count == 0) throw new Exception("The workflow " + iRunId + " does not exist.");
            oRun = oRuns.Rows[0];
            // GUIDED_UNGUIDED 1 marks a team run, shown with the team name; any other value is
            // shown as a manual workflow.
            bool bGuided = WFDb.Int(oRun["GUIDED_UNGUIDED"], 0) == 1;
            lblHeader.Text = WFEngine.ObjectLabel(oTools, WFDb.Text(oRun["OBJECT_TYPE"]), WFDb.Int(oRun["OBJECT_ID"], 0)) + "\n"
                + (bGuided ? "Workflow team " + WFDb.Text(oRun["WF_TEAM_NAME"]) : "Manual workflow") + " - "
                + (WFDb.Int(oRun["RUNNING"], 0) == 1 ? "in progress" : "ended");

            // Fetched once and shared by the history grid and the route table, in routing_sub_id
            // order.
            DataTable oHistory = WFDb.Table(oTools, WFEngine.ROUTING_ROW + " WHERE H.run_id = $1 ORDER BY H.routing_sub_id", iRunId);
            LoadHistory(oTools, grdHistory, oHistory, iSequence);
            grdRoute.DataSource = RouteTable(oTools, oRun, oHistory);

            oMine = null;
            // The row passed in is kept only while it is still open, belongs to this run and is
            // sent to the current login, compared without case.
            if (iRoutingSubId > 0)
            {
                DataRow oRow = WFEngine.RoutingRow(oTools, iRoutingSubId);
                if (oRow != null && WFDb.Int(oRow["STATUS"], 1) == 0 && WFDb.Int(oRow["RUN_ID"], 0) == iRunId
                    && string.Equals(WFDb.Text(oRow["SENT_TO"]), WFEngine.Login(oTools), StringComparison.OrdinalIgnoreCase)) oMine = oRow;
            }
            // Otherwise the first open row of the login for this object that belongs to this run
            // is taken.
            if (oMine == null)
                foreach (DataRow oRow in WFEngine.UserOpenRows(oTools, WFDb.Text(oRun["OBJECT_TYPE"]), WFDb.Int(oRun["OBJECT_ID"], 0), WFEngine.Login(oTools)).Rows)
                    if (WFDb.Int(oRow["RUN_ID"], 0) == iRunId) { oMine = oRow; break; }
            if (oMine != null)
            {
                iRoutingSubId = WFDb.Int(oMine["ROUTING_SUB_ID"], 0);
                // Marked read by ROUTING_ID, while the actions use the ROUTING_SUB_ID stored just
                // above.
                WFEngine.MarkRead(oTools, WFDb.Int(oMine["ROUTING_ID"], 0));
            }
            // Rebuilt on every refresh, so the buttons follow the state after an action.
            BuildActions();
        }

        /// <summary>Fills a history grid: one line per recipient of each send, the row of the given sequence selected.</summary>
        internal static void LoadHistory(Tools roTools, DataGridView roGrid, DataTable roRows, int riSequence)
        {
            var oTable = new DataTable();
            foreach (string sColumn in new[] { "Sent on", "From", "To", "Stage", "Kind", "Request", "Comments", "State", "Sequence" }) oTable.Columns.Add(sColumn);
            foreach (DataRow oRow in roRows.Rows)
            {
                // ROUTE_SUB_TYPE decides the Kind column: SUB_ROUTED is a step, SUB_FORWARD a
                // forward, and any other value review / information.
                int iSub = WFDb.Int(oRow["ROUTE_SUB_TYPE"], -1), iState = WFDb.Int(oRow["ROUTE_STATUS"], 0);
                string sStage = WFDb.Text(oRow["STAGE_NAME"]);
                // A row with STATUS 0 is open (read when IS_READ is 1); a finished row takes its
                // state from ROUTE_STATUS, and a value other than completed, closed or rejected
                // shows as Withdrawn. An empty stage name marks a manual send.
                oTable.Rows.Add(WFDb.Text(oRow["SENT_DATE_STR"]), WFDb.Text(oRow["SENT_BY"]), WFDb.Text(oRow["SENT_TO"]),
                    sStage.Length > 0 ? sStage : "Manually sent to the User(s)",
                    iSub == WFEngine.SUB_ROUTED ? "Step" : iSub == WFEngine.SUB_FORWARD ? "Forward" : "Review / information",
                    WFDb.Text(oRow["REQUEST"]), WFDb.Text(oRow["ROUTING_COMMENTS"]),
                    WFDb.Int(oRow["STATUS"], 0) == 0 ? (WFDb.Int(oRow["IS_READ"], 0) == 1 ? "Open (read)" : "Open")
                        : iState == WFEngine.RS_COMPLETED ? "Completed" : iState == WFEngine.RS_CLOSED ? "Closed" : iState == WFEngine.RS_REJECTED ? "Returned / rejected" : "Withdrawn",
                    WFDb.Text(oRow["SEQUENCE"]));
            }
            roGrid.DataSource = oTable;
            // Binding selects a row by default; it is cleared so that only the row matched below
            // is highlighted.
            roGrid.ClearSelection();
            // Searching from the bottom selects the latest still-open row of the given sequence,
            // and a negative sequence selects nothing; grid rows line up with table rows because
            // the grid was just bound without sorting.
            if (riSequence >= 0)
                for (int i = roGrid.Rows.Count - 1; i >= 0; i--)
                    if (oTable.Rows[i]["Sequence"].ToString() == riSequence.ToString() && oTable.Rows[i]["State"].ToString().StartsWith("Open"))
                    {
                        roGrid.Rows[i].Selected = true;
                        break;
                    }
        }

        /// <summary>The route of a run: per stage (guided) or turn (manual) who has it, who did it, and where it goes next.</summary>
        internal static DataTable RouteTable(Tools roTools, DataRow roRun, DataTable roHistory)
        {
            var oTable = new DataTable();
            foreach (string sColumn in new[] { "Step", "Stage / turn", "State", "Users", "On accept" }) oTable.Columns.Add(sColumn);
            var oStages = new List<string[]>();
            int iTeam = WFDb.Int(roRun["WF_TEAM_ID"], 0);
            // A guided run with a team lists every stage of the team in stage_id order; any other
            // run is shown as manual turns.
            if (WFDb.Int(roRun["GUIDED_UNGUIDED"], 0) == 1 && iTeam > 0)
            {
                // The self join finds the stage named in S.accepted, the one reached on accept.
                foreach (DataRow oStage in WFDb.Table(roTools, "SELECT S.stage_id, S.stage_name, S.stage_type, N.stage_name AS next_name FROM wf_team_stage_det S"
                    + " LEFT JOIN wf_team_stage_det N ON N.wf_team_id = S.wf_team_id AND N.stage_id = S.accepted WHERE S.wf_team_id = $1 ORDER BY S.stage_id", iTeam).Rows)
                {
                    string sStage = WFDb.Text(oStage["STAGE_ID"]);
                    string sNext = WFDb.Text(oStage["NEXT_NAME"]);
                    // Stage types 2 and 3 are labelled release; a stage with no accept target is
                    // shown as the end of the workflow.
                    oTable.Rows.Add(sStage, WFDb.Text(oStage["STAGE_NAME"]) + (WFDb.Int(oStage["STAGE_TYPE"], 0) == 2 || WFDb.Int(oStage["STAGE_TYPE"], 0) == 3 ? " (release)" : string.Empty),
                        StepState(roHistory, "STAGE_ID", sStage), StepUsers(roHistory, "STAGE_ID", sStage), sNext.Length > 0 ? sNext : "end of the workflow");
                }
                return oTable;
            }
            // Keyed by SEQUENCE, so several routed rows of one turn collapse into one and turns
            // come out ascending: sequences 2, 1, 2 give turns 1 and 2.
            var oTurns = new SortedDictionary<int, string>();
            foreach (DataRow oRow in roHistory.Rows)
                if (WFDb.Int(oRow["ROUTE_SUB_TYPE"], -1) == WFEngine.SUB_ROUTED) oTurns[WFDb.Int(oRow["SEQUENCE"], 1)] = null;
            foreach (int iTurn in oTurns.Keys)
                oTable.Rows.Add(iTurn, "Turn " + iTurn, StepState(roHistory, "SEQUENCE", iTurn.ToString()), StepUsers(roHistory, "SEQUENCE", iTurn.ToString()), "next turn");
            // Pending manual assignments are added after the reached turns, one row per sequence,
            // with its logins joined alphabetically and the state Not reached.
            foreach (DataRow oPending in WFDb.Table(roTools, "SELECT sequence, string_agg(login_name, ', ' ORDER BY login_name) FROM wf_assign_temp WHERE upper(object_type) = upper($1)"
                + " AND object_id = $2 AND assign_type = $3 GROUP BY sequence ORDER BY sequence", WFDb.Text(roRun["OBJECT_TYPE"]), WFDb.Int(roRun["OBJECT_ID"], 0), WFEngine.ASSIGN_MANUAL_PENDING).Rows)
                oTable.Rows.Add(WFDb.Text(oPending[0]), "Turn " + WFDb.Text(oPending[0]), "Not reached", WFDb.Text(oPending[1]), "next turn");
            return oTable;
        }

        /// <summary>
        /// Only routed step rows whose column equals rsValue count: any open one makes the step
        /// Active, otherwise any completed one makes it Done, and a step with only rejected or
        /// closed rows stays Not reached.
        /// </summary>
        private static string StepState(DataTable roHistory, string rsColumn, string rsValue)
        {
            bool bOpen = false, bDone = false;
            foreach (DataRow oRow in roHistory.Rows)
            {
                if (WFDb.Int(oRow["ROUTE_SUB_TYPE"], -1) != WFEngine.SUB_ROUTED || WFDb.Text(oRow[rsColumn]) != rsValue) continue;
                if (WFDb.Int(oRow["STATUS"], 0) == 0) bOpen = true;
                else if (WFDb.Int(oRow["ROUTE_STATUS"], 0) == WFEngine.RS_COMPLETED) bDone = true;
            }
            return bOpen ? "Active" : bDone ? "Done" : "Not reached";
        }

        /// <summary>
        /// Lists each login once, open recipients before finishers: one open and one completed row
        /// give "waiting for A; done by B", and no matching rows give an empty string.
        /// </summary>
        private static string StepUsers(DataTable roHistory, string rsColumn, string rsValue)
        {
            var oOpen = new List<string>();
            var oDone = new List<string>();
            foreach (DataRow oRow in roHistory.Rows)
            {
                if (WFDb.Int(oRow["ROUTE_SUB_TYPE"], -1) != WFEngine.SUB_ROUTED || WFDb.Text(oRow[rsColumn]) != rsValue) continue;
                string sUser = WFDb.Text(oRow["SENT_TO"]);
                if (WFDb.Int(oRow["STATUS"], 0) == 0) { if (!oOpen.Contains(sUser)) oOpen.Add(sUser); }
                else if (WFDb.Int(oRow["ROUTE_STATUS"], 0) == WFEngine.RS_COMPLETED && !oDone.Contains(sUser)) oDone.Add(sUser);
            }
            return (oOpen.Count > 0 ? "waiting for " + string.Join(", ", oOpen) : string.Empty)
                + (oOpen.Count > 0 && oDone.Count > 0 ? "; " : string.Empty) + (oDone.Count > 0 ? "done by " + string.Join(", ", oDone) : string.Empty);
        }

        private void BuildActions()
        {
            pnlActions.Controls.Clear();
            // Comments can be typed only when something waits for the login.
            txtComments.Enabled = oMine != null;
            if (oMine == null)
            {
                lblWaiting.Text = "Nothing in this workflow is waiting for you.";
                return;
            }
            lblWaiting.Text = "Sent to you by " + WFDb.Text(oMine["SENT_BY"]) + " on " + WFDb.Text(oMine["SENT_DATE_STR"])
                + (WFDb.Text(oMine["STAGE_NAME"]).Length > 0 ? " at the stage '" + WFDb.Text(oMine["STAGE_NAME"]) + "'" : string.Empty) + ":\n" + WFDb.Text(oMine["REQUEST"]);
            // A routed step gets the deciding actions; a forwarded or review copy can only be sent
            // on or closed.
            bool bStep = WFDb.Int(oMine["ROUTE_SUB_TYPE"], -1) == WFEngine.SUB_ROUTED;
            if (bStep)
            {
                // Guided needs the object's guided flag, a team and a stage; only then are Reject
                // and More information offered, otherwise the reject button reads Return to
                // sender.
                bool bGuided = WFDb.Int(oMine["OBJECT_GUID_UNGUIDED"], 0) == 1 && WFDb.Int(oMine["WF_TEAM_ID"], 0) > 0 && WFDb.Int(oMine["STAGE_ID"], 0) > 0;
                bool bLast = WFEngine.IsLastStep(oTools, oMine);
                Button btnAccept = AddAction(bLast ? "Complete" : "Accept", () => Complete(WFEngine.Decision.Accept));
                // On the last step of a part the accept button is disabled, and the label tells
                // the user to approve the part instead.
                if (bLast && sObjType == "PRT")
                {
                    btnAccept.Enabled = false;
                    lblWaiting.Text += "\n(This is the last step: approve the part to complete its workflow.)";
                }
                AddAction(bGuided ? "Reject" : "Return to sender", () => Complete(WFEngine.Decision.Reject));
                if (bGuided) AddAction("More information", () => Complete(WFEngine.Decision.MoreInfo));
                AddAction("Pass on...", () => SendCopy(true, WFEngine.SUB_ROUTED));
            }
            // Offered for steps and copies alike; SendCopy works on the current iRoutingSubId.
            AddAction("Forward...", () => SendCopy(false, WFEngine.SUB_FORWARD));
            AddAction("Request review...", () => SendCopy(false, WFEngine.SUB_REVIEW));
            // Only copies can be closed directly; steps end through the decisions above.
            if (!bStep) AddAction("Close item", CloseCopy);
        }

        private Button AddAction(string rsText, Action roAction)
        {
            var btnAction = new Button { Text = rsText, AutoSize = true, MinimumSize = new Size(100, 28) };
            // Each action's exceptions, including the comment check in Complete, are logged with
            // the button text as the place and shown, and the form stays open.
            btnAction.Click += (s, e) =>
            {
                try
                {
                    roAction();
                }
                catch (Exception ex)
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, rsText, Name, "Workflow");
                    MessageBox.Show(this, ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            };
            pnlActions.Controls.Add(btnAction);
            return btnAction;
        }

        private void Complete(WFEngine.Decision reDecision)
        {
            // Reject and More information need a comment; accepting does not.
            if (reDecision != WFEngine.Decision.Accept && txtComments.Text.Trim().Length == 0)
                throw new Exception("Please enter a comment.");
            int iResult = 0;
            // An iResult of 2 from CompleteStep is reported as the workflow having ended; any
            // other value as Done.
            WFDb.InTransaction(oTools, delegate { iResult = WFEngine.CompleteStep(oTools, iRoutingSubId, reDecision, txtComments.Text.Trim(), null); });
            txtComments.Clear();
            MessageBox.Show(this, iResult == 2 ? "The workflow has ended." : "Done.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            // The refresh finds the login's next open row in this run, if any, and rebuilds the
            // buttons.
            RefreshRun();
        }

        private void SendCopy(bool rbPassOn, int riSubType)
        {
            // The picker allows several logins; cancelling it returns null and nothing is sent.
            DataTable oUsers = frmPickList.Pick(this, rbPassOn ? "Pass On" : "Send To", "Select the users:", WFEngine.Users(oTools, true),
                new[] { "LOGIN_NAME|Login", "USER_NAME|Name", "EXT_MAIL_ID|Mail" }, true);
            if (oUsers == null) return;
            var oLogins = new List<string>();
            foreach (DataRow oRow in oUsers.Rows) oLogins.Add(WFDb.Text(oRow["LOGIN_NAME"]));
            int iSent = 0;
            // Wait is always false here; rbPassOn true hands the step itself over instead of
            // sending a copy.
            WFDb.InTransaction(oTools, delegate { iSent = WFEngine.Forward(oTools, iRoutingSubId, oLogins, txtComments.Text.Trim(), riSubType, false, rbPassOn); });
            txtComments.Clear();
            MessageBox.Show(this, "Sent to " + iSent + " user(s).", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            RefreshRun();
        }

        private void CloseCopy()
        {
            var oRows = new DataTable();
            oRows.Columns.Add("ROUTING_SUB_ID", typeof(int));
            oRows.Rows.Add(iRoutingSubId);
            string sErr = string.Empty;
            // Copied to a local because a readonly field cannot be passed by ref outside a
            // constructor.
            Tools oSession = oTools;
            // CloseRoute takes a table of ROUTING_SUB_ID rows, here only the current one; any
            // result other than 1 throws its message, which AddAction shows.
            if (new cWorkFlow(ref oSession).CloseRoute(oRows, ref sErr) != 1) throw new Exception(sErr);
            RefreshRun();
        }
    }
}
