using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    /// <summary>Workflow runs of objects (WF_RUN, WF_RUN_ROUTING_HISTORY, WF_RUN_STAGE_STATUS; see db/modules/Workflow.sql).</summary>
    public class cWorkFlow
    {
        /// <summary>The tab the workflow window opens on (Histroy is the same as History).</summary>
        public enum DefaultWorkflowTab { Route = 0, History = 1, Histroy = History, Progress = 2 }

        /// <summary>What the workflow window returns: OPENDETAIL asks the caller to open the object's details.</summary>
        public enum ReturnValues { FAILURE = -1, CANCEL = 0, SUCCESS = 1, OPENDETAIL = 2 }

        /// <summary>How an item is sent: RequestForReview sends review requests, the others view-only copies (forwards).</summary>
        public enum SendOption { None, RequestForReview, SendForView, oneforall }

        /// <summary>The workflow window as a plain dialog, or for a workspace item (with "Open Details").</summary>
        public enum SendUIOption { ShowDialog, Part }

        private Tools oTools;

        public cWorkFlow(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>The answer to Assign's question when the object is already in a workflow: OK ends that one without asking, None asks.</summary>
        public int iMessageboxResult { get; set; }

        /// <summary>
        /// Starts a workflow on an object. Guided: riWFTeamId is the team; the first stage goes to the users chosen with
        /// InsertAssignTempDetails (riAssignMode 3) or the team's stage users. Manual: roDsUsers' first table lists the users
        /// (LOGIN_NAME, SEQUENCE; the lowest SEQUENCE first, the others in turn) and riWFTeamId is the approval type
        /// (1 one of them completes a step, 2 all). riDueInDays 0 = the stage's TIME_ALLOT; riGenoKey &gt; 0: every recipient
        /// must be able to read that node; riProgressMode is kept as PROGRESS_MODE; riMailRequired 1 mails the recipients.
        /// 1, or -1 with rsErr ("Failed to send external mail(s)" when only the mail failed).
        /// </summary>
        public int Assign(int riObjectId, string rsObjectType, int riWFTeamId, int riOrderId, int riDueInDays, int riIsExternal, int riGenoKey,
            int riAssignMode, int riProgressMode, DataSet roDsUsers, string rsComments, int riMailRequired, ref string rsErr)
        {
            try
            {
                string sType = (rsObjectType ?? string.Empty).Trim().ToUpper();
                string sLabel = WFEngine.ObjectLabel(oTools, sType, riObjectId);
                DataTable oUsers = roDsUsers != null && roDsUsers.Tables.Count > 0 ? roDsUsers.Tables[0] : null;
                bool bChosen = oUsers != null && oUsers.Rows.Count > 0 && oUsers.Columns.Contains("STAGE_ID");
                bool bManual = oUsers != null && oUsers.Rows.Count > 0 && !bChosen;
                if (!bManual && riWFTeamId <= 0)
                    throw new Exception("Select a workflow team or the users of a manual workflow for " + sLabel + ".");
                if (!bManual && WFDb.Scalar(oTools, "SELECT 1 FROM wf_team_mst WHERE wf_team_id = $1 AND COALESCE(status, 1) = 1", riWFTeamId) == null)
                    throw new Exception("The workflow team " + riWFTeamId + " does not exist or is not active.");

                DataRow oRun = WFEngine.LatestRun(oTools, sType, riObjectId);
                bool bEndRunning = false;
                if (oRun != null && WFDb.Int(oRun["RUNNING"], 0) == 1)
                {
                    if (iMessageboxResult != (int)WBizLogics.CEnum.MessageBoxResult.OK
                        && MessageBox.Show(sLabel + " is already in a workflow. End that workflow and start the new one?", oTools.ApplicationName,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                        throw new Exception(sLabel + " is already in a workflow.");
                    bEndRunning = true;
                }

                // the manual list in turns: the lowest sequence now, the rest later
                var oTurns = new SortedDictionary<int, List<string>>();
                if (bManual)
                {
                    int iRow = 0;
                    foreach (DataRow oRow in oUsers.Rows)
                    {
                        iRow++;
                        string sUser = WFDb.Unescape(WFDb.Text(oRow["LOGIN_NAME"]));
                        if (sUser.Length == 0) continue;
                        int iSeq = oUsers.Columns.Contains("SEQUENCE") ? WFDb.Int(oRow["SEQUENCE"], iRow) : iRow;
                        if (!oTurns.ContainsKey(iSeq)) oTurns[iSeq] = new List<string>();
                        if (!oTurns[iSeq].Contains(sUser)) oTurns[iSeq].Add(sUser);
                    }
                    if (oTurns.Count == 0) throw new Exception("The manual workflow has no users.");
                }

                List<string> oFirst = null;
                WFDb.InTransaction(oTools, delegate
                {
                    if (bEndRunning) WFEngine.EndRun(oTools, WFDb.Int(oRun["RUN_ID"], 0), sType, riObjectId);
                    WFDb.Exec(oTools, "DELETE FROM wf_assign_temp WHERE upper(object_type) = $1 AND object_id = $2 AND (assign_type = $3 OR $4 = 0)",
                        sType, riObjectId, WFEngine.ASSIGN_MANUAL_PENDING, riAssignMode == 3 ? 1 : 0);
                    if (bChosen) StoreStageUsers(sType, riObjectId, riWFTeamId, oUsers);
                    int iRunId = WFDb.Int(oTools, -1, "INSERT INTO wf_run (object_type, object_id, wf_team_id, guided_unguided) VALUES ($1, $2, NULLIF($3, 0), $4) RETURNING run_id",
                        sType, riObjectId, bManual ? 0 : riWFTeamId, bManual ? 0 : 1);
                    string sRequest = (rsComments ?? string.Empty).Trim().Length > 0 ? WFDb.Unescape(rsComments) : "Please process " + sLabel + ".";
                    if (bManual)
                    {
                        bool bFirst = true;
                        foreach (KeyValuePair<int, List<string>> oTurn in oTurns)
                        {
                            if (bFirst)
                            {
                                oFirst = oTurn.Value;
                                CheckReaders(riGenoKey, oFirst);
                                WFEngine.SendToUsers(oTools, iRunId, 0, oFirst, oTurn.Key, 0, sRequest, riWFTeamId == 2 ? 1 : 0, riDueInDays, riIsExternal, riProgressMode);
                                bFirst = false;
                                continue;
                            }
                            foreach (string sUser in oTurn.Value)
                                WFDb.Exec(oTools, "INSERT INTO wf_assign_temp (object_type, object_id, assign_type, login_name, sequence, created_by, created_on)"
                                    + " VALUES ($1, $2, $3, $4, $5, $6, LOCALTIMESTAMP)", sType, riObjectId, WFEngine.ASSIGN_MANUAL_PENDING, sUser, oTurn.Key, WFEngine.Login(oTools));
                        }
                    }
                    else
                    {
                        int iStage = WFEngine.FirstStage(oTools, riWFTeamId);
                        if (iStage < 0) throw new Exception("The workflow team " + riWFTeamId + " has no stages.");
                        CheckReaders(riGenoKey, WFEngine.StageUsers(oTools, sType, riObjectId, riWFTeamId, iStage));
                        oFirst = WFEngine.SendToStage(oTools, iRunId, sType, riObjectId, riWFTeamId, iStage, 0, sRequest, riDueInDays, riIsExternal, riProgressMode);
                        if (sType == "PRT") WFDb.Exec(oTools, "UPDATE part_master SET work_flow_team_id = $2 WHERE part_id = $1", riObjectId, riWFTeamId);
                    }
                });

                if (riMailRequired == 1)
                {
                    DataTable oMail = WFDb.Table(oTools, "SELECT subject, content, mail_to FROM wf_mail_info WHERE upper(object_type) = $1 AND object_id = $2", sType, riObjectId);
                    string sSubject = oMail.Rows.Count > 0 && WFDb.Text(oMail.Rows[0][0]).Length > 0 ? WFDb.Text(oMail.Rows[0][0]) : "Workflow: " + sLabel;
                    string sBody = oMail.Rows.Count > 0 && WFDb.Text(oMail.Rows[0][1]).Length > 0 ? WFDb.Text(oMail.Rows[0][1])
                        : sLabel + " has been sent to you by " + WFEngine.Login(oTools) + ".\r\n" + WFDb.Unescape(rsComments);
                    if (sType == "PRT")
                    {
                        sSubject = WFDb.Text(WFDb.Scalar(oTools, "SELECT message FROM mail_messageinterpret($1, $2, 'PRT', 'SUBJECT', 0, 0, 0)", sSubject, riObjectId));
                        sBody = WFDb.Text(WFDb.Scalar(oTools, "SELECT message FROM mail_messageinterpret($1, $2, 'PRT', 'MESSAGE', 0, 0, 0)", sBody, riObjectId));
                    }
                    try
                    {
                        WFEngine.SendMail(oTools, oFirst, oMail.Rows.Count > 0 ? WFDb.Text(oMail.Rows[0][2]) : null, sSubject, sBody);
                    }
                    catch (Exception exMail)
                    {
                        rsErr = exMail.Message;
                        return -1;
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Assign", "cWorkFlow", "Workflow");
                return -1;
            }
        }

        /// <summary>Throws when one of the users may not read objects of the genealogy node (riGenoKey &gt; 0).</summary>
        private void CheckReaders(int riGenoKey, List<string> roUsers)
        {
            if (riGenoKey <= 0) return;
            var oDenied = new List<string>();
            foreach (string sUser in roUsers)
                if (!WFDb.HasRight(oTools, riGenoKey, sUser, "CAN_READ")) oDenied.Add(sUser);
            if (oDenied.Count > 0)
                throw new Exception("These users have no read right on the object's genealogy: " + string.Join(", ", oDenied) + ".");
        }

        private void StoreStageUsers(string rsType, int riObjectId, int riTeamId, DataTable roUsers)
        {
            WFDb.Exec(oTools, "DELETE FROM wf_assign_temp WHERE upper(object_type) = $1 AND object_id = $2 AND assign_type = $3", rsType, riObjectId, WFEngine.ASSIGN_STAGE_USERS);
            foreach (DataRow oRow in roUsers.Rows)
            {
                string sUser = WFDb.Unescape(WFDb.Text(oRow["LOGIN_NAME"]));
                int iStage = WFDb.Int(oRow["STAGE_ID"], -1);
                if (sUser.Length == 0 || iStage < 0) continue;
                int iTeam = roUsers.Columns.Contains("WF_TEAM_ID") ? WFDb.Int(oRow["WF_TEAM_ID"], riTeamId) : riTeamId;
                WFDb.Exec(oTools, "INSERT INTO wf_assign_temp (object_type, object_id, assign_type, wf_team_id, stage_id, login_name, created_by, created_on)"
                    + " VALUES ($1, $2, $3, $4, $5, $6, $7, LOCALTIMESTAMP)", rsType, riObjectId, WFEngine.ASSIGN_STAGE_USERS, iTeam, iStage, sUser, WFEngine.Login(oTools));
            }
        }

        /// <summary>
        /// Keeps the users chosen for a workflow before Assign starts it: rbManual false: the first table's STAGE_ID /
        /// LOGIN_NAME rows are the users of those stages of team riWFTeamId (instead of the team's); rbManual true: the second
        /// table's LOGIN_NAME / SEQUENCE rows are the later turns of a manual list. 1, or -1 with rsErr.
        /// </summary>
        public int InsertAssignTempDetails(ref DataSet roDsUsers, bool rbManual, string rsObjectType, int riObjectId, int riWFTeamId, ref string rsErr)
        {
            try
            {
                string sType = (rsObjectType ?? string.Empty).Trim().ToUpper();
                int iTable = rbManual ? 1 : 0;
                if (roDsUsers == null || roDsUsers.Tables.Count <= iTable) return 1;
                DataTable oUsers = roDsUsers.Tables[iTable];
                WFDb.InTransaction(oTools, delegate
                {
                    if (!rbManual)
                    {
                        StoreStageUsers(sType, riObjectId, riWFTeamId, oUsers);
                        return;
                    }
                    WFDb.Exec(oTools, "DELETE FROM wf_assign_temp WHERE upper(object_type) = $1 AND object_id = $2 AND assign_type = $3", sType, riObjectId, WFEngine.ASSIGN_MANUAL_PENDING);
                    int iRow = 0;
                    foreach (DataRow oRow in oUsers.Rows)
                    {
                        iRow++;
                        string sUser = WFDb.Unescape(WFDb.Text(oRow["LOGIN_NAME"]));
                        if (sUser.Length == 0) continue;
                        WFDb.Exec(oTools, "INSERT INTO wf_assign_temp (object_type, object_id, assign_type, login_name, sequence, created_by, created_on)"
                            + " VALUES ($1, $2, $3, $4, $5, $6, LOCALTIMESTAMP)", sType, riObjectId, WFEngine.ASSIGN_MANUAL_PENDING, sUser,
                            oUsers.Columns.Contains("SEQUENCE") ? WFDb.Int(oRow["SEQUENCE"], iRow + 1) : iRow + 1, WFEngine.Login(oTools));
                    }
                });
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "InsertAssignTempDetails", "cWorkFlow", "Workflow");
                return -1;
            }
        }

        /// <summary>Keeps the mail of the object's workflow start (first row: SUBJECT, CONTENT, MAIL_TO) in WF_MAIL_INFO. 1, or -1 with rsErr.</summary>
        public int InsertMailInformation(ref DataSet roDsMail, string rsObjectType, int riObjectId, ref string rsErr)
        {
            try
            {
                if (roDsMail == null || roDsMail.Tables.Count == 0 || roDsMail.Tables[0].Rows.Count == 0) return 1;
                DataTable oMail = roDsMail.Tables[0];
                DataRow oRow = oMail.Rows[0];
                Func<string, string> fValue = sColumn => oMail.Columns.Contains(sColumn) ? WFDb.Unescape(WFDb.Text(oRow[sColumn])) : string.Empty;
                WFDb.Exec(oTools, "INSERT INTO wf_mail_info (object_type, object_id, subject, content, mail_to, created_by, created_on) VALUES ($1, $2, $3, $4, $5, $6, LOCALTIMESTAMP)"
                    + " ON CONFLICT (object_type, object_id) DO UPDATE SET subject = EXCLUDED.subject, content = EXCLUDED.content, mail_to = EXCLUDED.mail_to,"
                    + " created_by = EXCLUDED.created_by, created_on = EXCLUDED.created_on",
                    (rsObjectType ?? string.Empty).Trim().ToUpper(), riObjectId, fValue("SUBJECT"), fValue(oMail.Columns.Contains("CONTENT") ? "CONTENT" : "MESSAGE"),
                    fValue("MAIL_TO"), WFEngine.Login(oTools));
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "InsertMailInformation", "cWorkFlow", "Workflow");
                return -1;
            }
        }

        /// <summary>
        /// rbHasWorkFlow: the object's latest workflow is running (a step is open); riRunStatus: 0 running or never had one,
        /// 1 the latest workflow has ended. 1, or -1 with rsErr.
        /// </summary>
        public int HasWorkFlow(int riObjectId, string rsObjectType, ref bool rbHasWorkFlow, ref int riRunStatus, ref string rsErr)
        {
            try
            {
                DataRow oRun = WFEngine.LatestRun(oTools, rsObjectType, riObjectId);
                rbHasWorkFlow = oRun != null && WFDb.Int(oRun["RUNNING"], 0) == 1;
                riRunStatus = oRun == null || rbHasWorkFlow ? 0 : 1;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "HasWorkFlow", "cWorkFlow", "Workflow");
                return -1;
            }
        }

        /// <summary>
        /// rbHasWorkFlow: the object's workflow is running; rbIsAccessible: it is guided and the login started it or holds
        /// one of its open steps (may reassign its users); riNoOfTasks: its open steps. rsErr on failure.
        /// </summary>
        public void HasWorkFlowIsGuidedWorkflow(int riObjectId, string rsObjectType, ref bool rbHasWorkFlow, ref bool rbIsAccessible, ref int riNoOfTasks, ref string rsErr)
        {
            try
            {
                DataRow oRun = WFEngine.LatestRun(oTools, rsObjectType, riObjectId);
                rbHasWorkFlow = oRun != null && WFDb.Int(oRun["RUNNING"], 0) == 1;
                rbIsAccessible = false;
                riNoOfTasks = 0;
                if (!rbHasWorkFlow) return;
                int iRun = WFDb.Int(oRun["RUN_ID"], 0);
                riNoOfTasks = WFDb.Int(oTools, 0, "SELECT count(*) FROM wf_run_routing_history WHERE run_id = $1 AND status = 0 AND route_sub_type = $2", iRun, WFEngine.SUB_ROUTED);
                string sStarter = WFDb.Text(WFDb.Scalar(oTools, "SELECT sent_by FROM wf_run_routing_history WHERE run_id = $1 ORDER BY routing_sub_id LIMIT 1", iRun));
                bool bHolder = WFDb.Scalar(oTools, "SELECT 1 FROM wf_run_routing_history WHERE run_id = $1 AND status = 0 AND route_sub_type = $2 AND lower(sent_to) = lower($3) LIMIT 1",
                    iRun, WFEngine.SUB_ROUTED, WFEngine.Login(oTools)) != null;
                rbIsAccessible = WFDb.Int(oRun["GUIDED_UNGUIDED"], 0) == 1 && (bHolder || string.Equals(sStarter, WFEngine.Login(oTools), StringComparison.OrdinalIgnoreCase));
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "HasWorkFlowIsGuidedWorkflow", "cWorkFlow", "Workflow");
            }
        }

        /// <summary>rbInActiveStage: a running step of the object waits for the login. 1, or -1 with rsErr.</summary>
        public int CurrUsrInActStage(int riObjectId, string rsObjectType, ref bool rbInActiveStage, ref string rsErr)
        {
            bool bCopy = false;
            return CurrUsrInActStage(riObjectId, rsObjectType, ref rbInActiveStage, ref bCopy, ref rsErr);
        }

        /// <summary>
        /// rbIsApprover: a routed step of the object waits for the login (the login acts on it); rbIsReviewer: the login holds
        /// an open copy of it sent for view or review. 1, or -1 with rsErr.
        /// </summary>
        public int CurrUsrInActStage(int riObjectId, string rsObjectType, ref bool rbIsApprover, ref bool rbIsReviewer, ref string rsErr)
        {
            try
            {
                rbIsApprover = rbIsReviewer = false;
                foreach (DataRow oRow in WFEngine.UserOpenRows(oTools, rsObjectType, riObjectId, WFEngine.Login(oTools)).Rows)
                {
                    if (WFDb.Int(oRow["ROUTE_SUB_TYPE"], -1) == WFEngine.SUB_ROUTED) rbIsApprover = true;
                    else rbIsReviewer = true;
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "CurrUsrInActStage", "cWorkFlow", "Workflow");
                return -1;
            }
        }

        /// <summary>riFullAccess: 1 when an open item of the object gives the login full access (USR_ACCESS 1), else 0. 1, or -1 with rsErr.</summary>
        public int GetUserAccess(string rsObjectType, int riObjectId, ref int riFullAccess, ref string rsErr)
        {
            try
            {
                riFullAccess = 0;
                foreach (DataRow oRow in WFEngine.UserOpenRows(oTools, rsObjectType, riObjectId, WFEngine.Login(oTools)).Rows)
                    if (WFDb.Int(oRow["USR_ACCESS"], 0) == 1) riFullAccess = 1;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetUserAccess", "cWorkFlow", "Workflow");
                return -1;
            }
        }

        /// <summary>rbIsApprovedStage: a routed step waiting for the login is where the object is approved (a release stage, or the last step). 1, or -1 with rsErr.</summary>
        public int IsObjectInApprovedStage(int riObjectId, string rsObjectType, ref bool rbIsApprovedStage, ref string rsErr)
        {
            try
            {
                rbIsApprovedStage = false;
                foreach (DataRow oRow in WFEngine.UserOpenRows(oTools, rsObjectType, riObjectId, WFEngine.Login(oTools)).Rows)
                    if (WFDb.Int(oRow["ROUTE_SUB_TYPE"], -1) == WFEngine.SUB_ROUTED && WFEngine.IsApprovalStep(oTools, oRow)) rbIsApprovedStage = true;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "IsObjectInApprovedStage", "cWorkFlow", "Workflow");
                return -1;
            }
        }

        /// <summary>
        /// roDs (replaced): the login's open items of the object, routed steps first, in the part workspace's columns (RUN_ID,
        /// ROUTING_ID, ROUTING_SUB_ID, STAGE_ID, WF_TEAM_ID, GUIDED_UNGUIDED, PROGRESS_AND_CLOSURE, OBJECT_ID, OBJECT_TYPE, ...).
        /// </summary>
        public void GetWorkSpaceObj(ref DataSet roDs, string rsObjectType, int riObjectId, ref string rsErr)
        {
            try
            {
                DataTable oRows = WFEngine.UserOpenRows(oTools, rsObjectType, riObjectId, WFEngine.Login(oTools));
                oRows.TableName = "WORKSPACE";
                roDs = new DataSet();
                roDs.Tables.Add(oRows);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetWorkSpaceObj", "cWorkFlow", "Workflow");
            }
        }

        /// <summary>Adds one INPUT_ROBOS row per robot (ROBO_ID, OBJECT_ID, OBJECT_TYPE, STAGE_ID, ACTION) for Nucleus_GateWay.cWorkFlow.WFProcess.</summary>
        public void CollectRobosInput(int riObjectId, string rsObjectType, int riStageId, int[] raRobos, ref DataTable roDtRobos, int riAction)
        {
            if (roDtRobos == null) roDtRobos = new DataTable("INPUT_ROBOS");
            foreach (string sColumn in new[] { "ROBO_ID", "OBJECT_ID", "STAGE_ID", "ACTION" })
                if (!roDtRobos.Columns.Contains(sColumn)) roDtRobos.Columns.Add(sColumn, typeof(int));
            if (!roDtRobos.Columns.Contains("OBJECT_TYPE")) roDtRobos.Columns.Add("OBJECT_TYPE", typeof(string));
            if (raRobos == null) return;
            foreach (int iRobo in raRobos)
            {
                DataRow oRow = roDtRobos.NewRow();
                oRow["ROBO_ID"] = iRobo;
                oRow["OBJECT_ID"] = riObjectId;
                oRow["OBJECT_TYPE"] = rsObjectType;
                oRow["STAGE_ID"] = riStageId;
                oRow["ACTION"] = riAction;
                roDtRobos.Rows.Add(oRow);
            }
        }

        /// <summary>
        /// Closes the login's items of the selected workspace rows (ROUTING_SUB_ID): copies sent for view or review, and steps
        /// that another recipient still holds; a step only the login holds must be completed instead. All or none; 1, or -1 with rsErr.
        /// </summary>
        public int CloseRoute(DataTable roDtSelected, ref string rsErr)
        {
            try
            {
                if (roDtSelected == null || roDtSelected.Rows.Count == 0 || !roDtSelected.Columns.Contains("ROUTING_SUB_ID"))
                    throw new Exception("No workspace item is selected.");
                var oIds = new List<int>();
                var oRefused = new List<string>();
                foreach (DataRow oSelected in roDtSelected.Rows)
                {
                    int iSubId = WFDb.Int(oSelected["ROUTING_SUB_ID"], -1);
                    DataRow oRow = WFEngine.RoutingRow(oTools, iSubId);
                    if (oRow == null || WFDb.Int(oRow["STATUS"], 1) != 0 || !string.Equals(WFDb.Text(oRow["SENT_TO"]), WFEngine.Login(oTools), StringComparison.OrdinalIgnoreCase))
                        continue;
                    string sLabel = WFEngine.ObjectLabel(oTools, WFDb.Text(oRow["OBJECT_TYPE"]), WFDb.Int(oRow["OBJECT_ID"], 0));
                    if (WFDb.Int(oRow["ROUTE_SUB_TYPE"], -1) == WFEngine.SUB_ROUTED
                        && WFDb.Int(oTools, 0, "SELECT count(*) FROM wf_run_routing_history WHERE routing_id = $1 AND route_sub_type = $2 AND status = 0 AND routing_sub_id <> $3",
                            WFDb.Int(oRow["ROUTING_ID"], 0), WFEngine.SUB_ROUTED, iSubId) == 0)
                    {
                        string sStage = WFDb.Text(oRow["STAGE_NAME"]);
                        oRefused.Add(sLabel + " is waiting for you" + (sStage.Length > 0 ? " at the stage '" + sStage + "'" : string.Empty) + ": complete it from its workflow or approve it.");
                        continue;
                    }
                    oIds.Add(iSubId);
                }
                if (oRefused.Count > 0) throw new Exception(string.Join("\n", oRefused));
                if (oIds.Count == 0) throw new Exception("The selected items are not open in your workspace.");
                WFDb.InTransaction(oTools, delegate
                {
                    foreach (int iSubId in oIds)
                        WFDb.Exec(oTools, "UPDATE wf_run_routing_history SET status = 1, route_status = $2, is_read = 1 WHERE routing_sub_id = $1 AND status = 0",
                            iSubId, WFEngine.RS_CLOSED);
                });
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "CloseRoute", "cWorkFlow", "Workflow");
                return -1;
            }
        }
    }
}
