/*
 * Opens the workflow dialogs of a session: picking an active workflow team, sending a workspace
 * item to chosen users, and showing an object's workflow window. Every public method catches its
 * exceptions, logs them through the shared Tools and reports failure with the message in rsErr.
 * Both ShowWorkFlow overloads funnel into Show, which builds frmWorkFlow, loads the run and
 * returns the window's Result. iSelectedSequence is read only when that window is built, so
 * callers set it before calling ShowWorkFlow. SendOption chains a user pick list, a comment prompt
 * and a forward inside one database transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    /// <summary>The workflow lookups and windows: pick a workflow team, show an object's workflow, send an item for review.</summary>
    public class CommonSearch
    {
        private Tools oTools;

        public CommonSearch(ref Tools roTools)
        {
            oTools = roTools;
            // Starts at -1 so no history line is selected until a caller sets one.
            iSelectedSequence = -1;
        }

        /// <summary>The SEQUENCE of the workspace item the workflow window is opened for (its history line is selected); -1 none.</summary>
        public int iSelectedSequence { get; set; }

        /// <summary>Lets the user pick an active workflow team; roDs gets it (WF_TEAM_ID, WF_TEAM_NAME, WF_ID, STAGES). 1 picked, 0 cancelled, -1 with rsErr.</summary>
        public int Get_WFTeam(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // STAGES joins a team's stage names in stage_id order with " > ", e.g. stages 1
                // Draft and 2 Approve give "Draft > Approve"; a NULL status counts as active.
                DataTable oTeams = WFDb.Table(oTools, "SELECT T.wf_team_id AS WF_TEAM_ID, T.wf_team_name AS WF_TEAM_NAME, T.wf_id AS WF_ID,"
                    + " (SELECT string_agg(S.stage_name, ' > ' ORDER BY S.stage_id) FROM wf_team_stage_det S WHERE S.wf_team_id = T.wf_team_id) AS STAGES"
                    + " FROM wf_team_mst T WHERE COALESCE(T.status, 1) = 1 ORDER BY T.wf_team_name");
                if (oTeams.Rows.Count == 0) throw new Exception("There is no active workflow team.");
                DataTable oPicked = frmPickList.Pick(null, "Workflow Teams", "Select a workflow team:", oTeams,
                    new[] { "WF_TEAM_NAME|Workflow team", "STAGES|Stages" }, false);
                // A null pick means the user cancelled: 0 is returned and roDs is left as it was.
                if (oPicked == null) return 0;
                roDs = new DataSet();
                // The picked row travels under the table name WF_TEAM_MST in the returned DataSet.
                oPicked.TableName = "WF_TEAM_MST";
                roDs.Tables.Add(oPicked);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Get_WFTeam", "CommonSearch", "Workflow");
                return -1;
            }
        }

        /// <summary>
        /// Sends the workspace item (first row: ROUTING_SUB_ID) to users the user picks, with a comment: RequestForReview as
        /// review requests, the other options as view-only copies. riSent: the users it went to (0 when cancelled). 1, or -1 with rsErr.
        /// </summary>
        public int SendOption(DataSet roDsWorkspace, cWorkFlow.SendOption reOption, ref int riSent, ref string rsErr)
        {
            try
            {
                // Reset first, so the cancel paths and the error path all leave riSent at 0.
                riSent = 0;
                // ROUTING_SUB_ID is required because the forward below is keyed on it.
                if (roDsWorkspace == null || roDsWorkspace.Tables.Count == 0 || roDsWorkspace.Tables[0].Rows.Count == 0
                    || !roDsWorkspace.Tables[0].Columns.Contains("ROUTING_SUB_ID"))
                    throw new Exception("No workflow item is selected.");
                DataRow oItem = roDsWorkspace.Tables[0].Rows[0];
                DataTable oUsers = frmPickList.Pick(null, reOption == cWorkFlow.SendOption.RequestForReview ? "Request For Review" : "Send For View",
                    "Select the users:", WFEngine.Users(oTools, true), new[] { "LOGIN_NAME|Login", "USER_NAME|Name", "EXT_MAIL_ID|Mail" }, true);
                // Cancelling either dialog still returns 1; callers tell a cancel apart by riSent
                // staying 0.
                if (oUsers == null) return 1;
                string sComments = InputText("Comments", "Comments to the users:");
                // InputText gives null only on cancel; OK with an empty box yields an empty
                // comment and the item is still sent.
                if (sComments == null) return 1;
                var oLogins = new List<string>();
                foreach (DataRow oRow in oUsers.Rows) oLogins.Add(WFDb.Text(oRow["LOGIN_NAME"]));
                int iSent = 0;
                // If Forward throws, the transaction is rolled back and the catch below logs the
                // error and returns -1; iSent is assigned inside the delegate and copied out
                // afterwards.
                WFDb.InTransaction(oTools, delegate
                {
                    // RequestForReview sends as SUB_REVIEW, every other option as SUB_FORWARD; an
                    // unreadable ROUTING_SUB_ID becomes 0.
                    iSent = WFEngine.Forward(oTools, WFDb.Int(oItem["ROUTING_SUB_ID"], 0), oLogins, sComments,
                        reOption == cWorkFlow.SendOption.RequestForReview ? WFEngine.SUB_REVIEW : WFEngine.SUB_FORWARD, false, false);
                });
                riSent = iSent;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "SendOption", "CommonSearch", "Workflow");
                return -1;
            }
        }

        /// <summary>
        /// The workflow window for a workspace item (first row: RUN_ID, ROUTING_SUB_ID, OBJECT_TYPE, OBJECT_ID or PART_ID); with
        /// SendUIOption.Part it offers "Open Details". A cWorkFlow.ReturnValues: SUCCESS, OPENDETAIL, or FAILURE with rsErr.
        /// </summary>
        public int ShowWorkFlow(cWorkFlow.DefaultWorkflowTab reTab, DataSet roDsWorkspace, cWorkFlow.SendUIOption reOption, ref string rsErr)
        {
            try
            {
                if (roDsWorkspace == null || roDsWorkspace.Tables.Count == 0 || roDsWorkspace.Tables[0].Rows.Count == 0)
                    throw new Exception("No workflow item is selected.");
                DataTable oTable = roDsWorkspace.Tables[0];
                DataRow oItem = oTable.Rows[0];
                // Missing columns yield null, which WFDb.Int and WFDb.Text turn into the default
                // or an empty string.
                Func<string, object> fValue = sColumn => oTable.Columns.Contains(sColumn) ? oItem[sColumn] : null;
                string sType = WFDb.Text(fValue("OBJECT_TYPE"));
                // OBJECT_ID wins over PART_ID: a row with PART_ID 57 and no OBJECT_ID column gives
                // 57, and neither gives 0.
                int iObjId = WFDb.Int(fValue("OBJECT_ID"), WFDb.Int(fValue("PART_ID"), 0));
                int iRunId = WFDb.Int(fValue("RUN_ID"), 0);
                // With no type in the row, it is read from wf_run when a run id is known,
                // otherwise "PRT" is assumed.
                if (sType.Length == 0) sType = iRunId > 0 ? WFDb.Text(WFDb.Scalar(oTools, "SELECT object_type FROM wf_run WHERE run_id = $1", iRunId)) : "PRT";
                // The Open Details option is passed only for SendUIOption.Part.
                return Show(reTab, sType, iObjId, iRunId, WFDb.Int(fValue("ROUTING_SUB_ID"), 0), reOption == cWorkFlow.SendUIOption.Part, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "ShowWorkFlow", "CommonSearch", "Workflow");
                return (int)cWorkFlow.ReturnValues.FAILURE;
            }
        }

        /// <summary>The workflow window of an object's latest workflow ("PRT" part, "DOC" document). 1, or -1 with rsErr (e.g. it has none).</summary>
        public int ShowWorkFlow(cWorkFlow.DefaultWorkflowTab reTab, int riObjectId, string rsObjectType, ref string rsErr)
        {
            try
            {
                // Run and routing sub ids are 0 and Open Details is off; only the object id and
                // type identify the workflow.
                return Show(reTab, rsObjectType, riObjectId, 0, 0, false, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "ShowWorkFlow", "CommonSearch", "Workflow");
                return (int)cWorkFlow.ReturnValues.FAILURE;
            }
        }

        private int Show(cWorkFlow.DefaultWorkflowTab reTab, string rsType, int riObjId, int riRunId, int riRoutingSubId, bool rbOpenDetails, ref string rsErr)
        {
            // The form is disposed when the using block ends, after its Result has been read.
            using (var oForm = new frmWorkFlow(oTools, rsType, riObjId, riRunId, riRoutingSubId, reTab, rbOpenDetails, iSelectedSequence))
            {
                // If LoadRun fails the window is never shown and FAILURE is returned with rsErr as
                // LoadRun left it.
                if (!oForm.LoadRun(ref rsErr)) return (int)cWorkFlow.ReturnValues.FAILURE;
                oForm.ShowDialog();
                return oForm.Result;
            }
        }

        /// <summary>A one-line text from the user; null when cancelled.</summary>
        internal static string InputText(string rsTitle, string rsPrompt)
        {
            using (var oForm = new Form { Text = rsTitle, Width = 440, Height = 200, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
            {
                var lblPrompt = new Label { Text = rsPrompt, Dock = DockStyle.Top, Height = 22, Padding = new Padding(6, 4, 0, 0) };
                var txtText = new TextBox { Multiline = true, Dock = DockStyle.Fill };
                var pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
                var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
                // The bar flows right to left, so Cancel, added first, sits rightmost with OK to
                // its left.
                pnlButtons.Controls.Add(btnCancel);
                pnlButtons.Controls.Add(btnOK);
                oForm.Controls.Add(txtText);
                oForm.Controls.Add(lblPrompt);
                oForm.Controls.Add(pnlButtons);
                // Escape cancels; no AcceptButton is set, so only a click on OK accepts.
                oForm.CancelButton = btnCancel;
                // OK returns the trimmed text, which may be empty; any other way of closing
                // returns null.
                return oForm.ShowDialog() == DialogResult.OK ? txtText.Text.Trim() : null;
            }
        }
    }
}
