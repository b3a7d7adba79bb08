using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Mail;
using Shared;

namespace Workflow
{
    /// <summary>
    /// The workflow engine behind cWorkFlow, CommonSearch, the send forms and Nucleus_GateWay.cWorkFlow: starts runs,
    /// routes steps to stage or manual recipients, completes, forwards, closes and ends (tables: db/modules/Workflow.sql).
    /// </summary>
    internal static class WFEngine
    {
        public const int SUB_FORWARD = 0, SUB_REVIEW = 1, SUB_ROUTED = 2;
        public const int RS_ACTIVE = 0, RS_COMPLETED = 1, RS_CLOSED = 2, RS_WITHDRAWN = 3, RS_REJECTED = 4;
        public const int ASSIGN_STAGE_USERS = 0, ASSIGN_MANUAL_PENDING = 1;

        public enum Decision { Accept, Reject, MoreInfo }

        private const string ROUTING_SEQ = "SELECT nextval(pg_get_serial_sequence('wf_run_routing_history', 'routing_id'))";

        /// <summary>A routing row with its run and stage: the columns of the part workspace (SQL of PartTools.GetPartWorkspaceData).</summary>
        public const string ROUTING_ROW = "SELECT R.OBJECT_TYPE, R.OBJECT_ID, H.ROUTING_ID, H.ROUTING_SUB_ID, H.RUN_ID, H.GUIDED_UNGUIDED, H.SENT_BY, UM.USER_NAME,"
            + " H.SENT_DATE, to_char(H.SENT_DATE, 'YYYY/MM/DD HH24:MI') AS SENT_DATE_STR, H.FROM_STAGE_ID, S.IS_EXTERNAL, H.SENT_TO_STAGE_ID, H.SENT_TO,"
            + " COALESCE(UM.USER_NAME, H.SENT_BY) || E'\\n' || COALESCE(H.REQUEST, '') AS MERGE_MESSAGE, H.ROUTING_COMMENTS, H.USR_ACCESS, H.REQUEST, H.PROGRESS_MODE,"
            + " S.APPROVAL_OF_STAGE, S.STAGE_TYPE, S.STAGE_ID, H.PROGRESS_AND_CLOSURE, R.WF_TEAM_ID, R.GUIDED_UNGUIDED AS OBJECT_GUID_UNGUIDED, H.DUE_DATE, H.SEQUENCE,"
            + " H.IS_READ, H.ROUTE_SUB_TYPE AS OPERATION_TYPE, H.STATUS, H.ROUTE_STATUS, H.ROUTE_SUB_TYPE, TSD.STAGE_NAME, TM.WF_TEAM_NAME, TM.WF_ID,"
            + " PM.PART_ID, PM.PART_NO, PM.PART_DESC, PM.GENO_KEY, PM.INT_REV_NO"
            + " FROM wf_run_routing_history H JOIN wf_run R ON R.run_id = H.run_id LEFT JOIN wf_run_stage_status S ON S.routing_id = H.routing_id"
            + " LEFT JOIN user_mstr UM ON UM.login_name = H.sent_by LEFT JOIN wf_team_mst TM ON TM.wf_team_id = R.wf_team_id"
            + " LEFT JOIN wf_team_stage_det TSD ON TSD.wf_team_id = R.wf_team_id AND TSD.stage_id = S.stage_id"
            + " LEFT JOIN part_master PM ON upper(R.object_type) = 'PRT' AND PM.part_id = R.object_id";

        public static string Login(Tools roTools)
        {
            return roTools.LoginName ?? string.Empty;
        }

        /// <summary>"Part P-100" / "Document D-1 / 1": the object as people know it.</summary>
        public static string ObjectLabel(Tools roTools, string rsType, int riId)
        {
            string sType = (rsType ?? string.Empty).Trim().ToUpper();
            if (sType == "PRT")
                return "Part " + WFDb.Text(WFDb.Scalar(roTools, "SELECT part_no FROM part_master WHERE part_id = $1", riId));
            if (sType == "DOC")
                return "Document " + WFDb.Text(WFDb.Scalar(roTools, "SELECT doc_no || COALESCE(' / ' || sheet_no, '') FROM doc_info WHERE idoc_id = $1", riId));
            return sType + " " + riId;
        }

        /// <summary>The latest run of the object with RUNNING 1 while a routed step is open; null when it never had one.</summary>
        public static DataRow LatestRun(Tools roTools, string rsType, int riId)
        {
            DataTable oRuns = WFDb.Table(roTools, "SELECT R.*, TM.WF_TEAM_NAME, TM.WF_ID, CASE WHEN EXISTS (SELECT 1 FROM wf_run_routing_history H"
                + " WHERE H.run_id = R.run_id AND H.status = 0 AND H.route_sub_type = $3) THEN 1 ELSE 0 END AS RUNNING"
                + " FROM wf_run R LEFT JOIN wf_team_mst TM ON TM.wf_team_id = R.wf_team_id"
                + " WHERE upper(R.object_type) = upper($1) AND R.object_id = $2 ORDER BY R.run_id DESC LIMIT 1", rsType ?? string.Empty, riId, SUB_ROUTED);
            return oRuns.Rows.Count > 0 ? oRuns.Rows[0] : null;
        }

        /// <summary>The open routing rows of the object's runs waiting for the login; routed steps first.</summary>
        public static DataTable UserOpenRows(Tools roTools, string rsType, int riId, string rsLogin)
        {
            return WFDb.Table(roTools, ROUTING_ROW + " WHERE upper(R.object_type) = upper($1) AND R.object_id = $2 AND lower(H.sent_to) = lower($3)"
                + " AND H.status = 0 AND H.route_status = 0 ORDER BY CASE WHEN H.route_sub_type = $4 THEN 0 ELSE 1 END, H.routing_sub_id DESC",
                rsType ?? string.Empty, riId, rsLogin ?? string.Empty, SUB_ROUTED);
        }

        public static DataRow RoutingRow(Tools roTools, int riRoutingSubId)
        {
            DataTable oRows = WFDb.Table(roTools, ROUTING_ROW + " WHERE H.routing_sub_id = $1", riRoutingSubId);
            return oRows.Rows.Count > 0 ? oRows.Rows[0] : null;
        }

        public static DataRow StageRow(Tools roTools, int riTeamId, int riStageId)
        {
            DataTable oRows = WFDb.Table(roTools, "SELECT * FROM wf_team_stage_det WHERE wf_team_id = $1 AND stage_id = $2", riTeamId, riStageId);
            return oRows.Rows.Count > 0 ? oRows.Rows[0] : null;
        }

        /// <summary>The stage a team's workflow starts at: the one no other stage accepts into (else the lowest).</summary>
        public static int FirstStage(Tools roTools, int riTeamId)
        {
            return WFDb.Int(roTools, -1, "SELECT D.stage_id FROM wf_team_stage_det D WHERE D.wf_team_id = $1 ORDER BY CASE WHEN EXISTS (SELECT 1 FROM wf_team_stage_det O"
                + " WHERE O.wf_team_id = D.wf_team_id AND O.accepted = D.stage_id AND O.stage_id <> D.stage_id) THEN 1 ELSE 0 END, D.stage_id LIMIT 1", riTeamId);
        }

        /// <summary>True when the routed step is the last one: a guided stage with no next stage, or a manual list with nobody left.</summary>
        public static bool IsLastStep(Tools roTools, DataRow roRouting)
        {
            int iTeam = WFDb.Int(roRouting["WF_TEAM_ID"], 0), iStage = WFDb.Int(roRouting["STAGE_ID"], 0);
            if (WFDb.Int(roRouting["OBJECT_GUID_UNGUIDED"], 0) == 1 && iTeam > 0 && iStage > 0)
            {
                DataRow oStage = StageRow(roTools, iTeam, iStage);
                int iNext = oStage == null ? 0 : WFDb.Int(oStage["ACCEPTED"], 0);
                return iNext <= 0 || iNext == iStage || StageRow(roTools, iTeam, iNext) == null;
            }
            return WFDb.Scalar(roTools, "SELECT 1 FROM wf_assign_temp WHERE upper(object_type) = upper($1) AND object_id = $2 AND assign_type = $3 LIMIT 1",
                WFDb.Text(roRouting["OBJECT_TYPE"]), WFDb.Int(roRouting["OBJECT_ID"], 0), ASSIGN_MANUAL_PENDING) == null;
        }

        /// <summary>True when the step is a release stage (STAGE_TYPE 2 or 3) or the last step: where the object is approved.</summary>
        public static bool IsApprovalStep(Tools roTools, DataRow roRouting)
        {
            int iType = WFDb.Int(roRouting["STAGE_TYPE"], 0);
            return iType == 2 || iType == 3 || IsLastStep(roTools, roRouting);
        }

        /// <summary>The active users a stage step goes to: those chosen for the object's run (WF_ASSIGN_TEMP), else the team's stage users.</summary>
        public static List<string> StageUsers(Tools roTools, string rsType, int riId, int riTeamId, int riStageId)
        {
            const string ACTIVE = " AND EXISTS (SELECT 1 FROM user_mstr U WHERE lower(U.login_name) = lower(X.login_name) AND COALESCE(U.is_active, 1) = 1) ORDER BY X.login_name";
            DataTable oUsers = WFDb.Table(roTools, "SELECT DISTINCT X.login_name FROM wf_assign_temp X WHERE upper(X.object_type) = upper($1) AND X.object_id = $2"
                + " AND X.assign_type = $3 AND X.wf_team_id = $4 AND X.stage_id = $5" + ACTIVE, rsType, riId, ASSIGN_STAGE_USERS, riTeamId, riStageId);
            if (oUsers.Rows.Count == 0)
                oUsers = WFDb.Table(roTools, "SELECT DISTINCT X.login_name FROM wf_team_stage_users X WHERE X.wf_team_id = $1 AND X.stage_id = $2" + ACTIVE, riTeamId, riStageId);
            var oList = new List<string>();
            foreach (DataRow oRow in oUsers.Rows) oList.Add(WFDb.Text(oRow[0]));
            return oList;
        }

        /// <summary>A new ROUTING_ID with its WF_RUN_STAGE_STATUS row.</summary>
        private static int NewRouting(Tools roTools, int riStageId, int riStageType, int riApprovalOfStage, int riIsExternal)
        {
            int iRoutingId = WFDb.Int(roTools, -1, ROUTING_SEQ);
            WFDb.Exec(roTools, "INSERT INTO wf_run_stage_status (routing_id, stage_id, stage_type, approval_of_stage, is_external) VALUES ($1, $2, $3, $4, $5)",
                iRoutingId, riStageId, riStageType, riApprovalOfStage, riIsExternal);
            return iRoutingId;
        }

        /// <summary>One recipient's routing row (STATUS 0 / ROUTE_STATUS 0: it shows in the recipient's workspace).</summary>
        private static void AddRow(Tools roTools, int riRoutingId, int riRunId, int riGuided, string rsSentTo, int riStageId, int riFromStageId,
            string rsRequest, int riUsrAccess, int riSubType, int riSequence, int riDueDays, int riProgressMode)
        {
            WFDb.Exec(roTools, "INSERT INTO wf_run_routing_history (routing_id, run_id, guided_unguided, sent_by, sent_date, sent_to, sent_to_stage_id, from_stage_id,"
                + " request, usr_access, progress_mode, progress_and_closure, due_date, sequence, status, route_status, route_sub_type, is_read)"
                + " VALUES ($1, $2, $3, $4, LOCALTIMESTAMP, $5, NULLIF($6, 0), NULLIF($7, 0), $8, $9, $10, 0,"
                + " CASE WHEN $11 > 0 THEN LOCALTIMESTAMP + make_interval(days => $11) END, $12, 0, 0, $13, 0)",
                riRoutingId, riRunId, riGuided, Login(roTools), rsSentTo, riStageId, riFromStageId, rsRequest ?? string.Empty, riUsrAccess,
                riProgressMode, riDueDays, riSequence, riSubType);
        }

        /// <summary>Sends a run's step to the recipients of a team stage; the recipients.</summary>
        public static List<string> SendToStage(Tools roTools, int riRunId, string rsType, int riId, int riTeamId, int riStageId, int riFromStageId,
            string rsRequest, int riDueDays, int riIsExternal, int riProgressMode)
        {
            DataRow oStage = StageRow(roTools, riTeamId, riStageId);
            if (oStage == null) throw new Exception("Stage " + riStageId + " is not a stage of the workflow team " + riTeamId + ".");
            List<string> oUsers = StageUsers(roTools, rsType, riId, riTeamId, riStageId);
            if (oUsers.Count == 0)
                throw new Exception("Nobody is assigned to the stage '" + WFDb.Text(oStage["STAGE_NAME"]) + "' of the workflow team: the step cannot be sent.");
            int iRouting = NewRouting(roTools, riStageId, WFDb.Int(oStage["STAGE_TYPE"], 0), WFDb.Int(oStage["APPROVAL_OF_PARALLEL_STAGES"], 0) == 1 ? 1 : 0, riIsExternal);
            int iDue = riDueDays > 0 ? riDueDays : WFDb.Int(oStage["TIME_ALLOT"], 0);
            foreach (string sUser in oUsers)
                AddRow(roTools, iRouting, riRunId, 1, sUser, riStageId, riFromStageId, rsRequest, 1, SUB_ROUTED, 1, iDue, riProgressMode);
            return oUsers;
        }

        /// <summary>Sends a run's step to users outside the stages (manual list, returns); riApprovalAll 1 = every one of them must complete it.</summary>
        public static void SendToUsers(Tools roTools, int riRunId, int riGuided, IList<string> roUsers, int riSequence, int riFromStageId, string rsRequest,
            int riApprovalAll, int riDueDays, int riIsExternal, int riProgressMode)
        {
            if (roUsers.Count == 0) throw new Exception("No user to send the step to.");
            int iRouting = NewRouting(roTools, 0, 0, riApprovalAll == 1 ? 1 : 0, riIsExternal);
            foreach (string sUser in roUsers)
                AddRow(roTools, iRouting, riRunId, riGuided, sUser, 0, riFromStageId, rsRequest, 1, SUB_ROUTED, riSequence, riDueDays, riProgressMode);
        }

        /// <summary>Ends a run: its open rows are withdrawn and the users chosen for it dropped.</summary>
        public static void EndRun(Tools roTools, int riRunId, string rsType, int riId)
        {
            WFDb.Exec(roTools, "UPDATE wf_run_routing_history SET status = 1, route_status = $2 WHERE run_id = $1 AND status = 0", riRunId, RS_WITHDRAWN);
            WFDb.Exec(roTools, "DELETE FROM wf_assign_temp WHERE upper(object_type) = upper($1) AND object_id = $2", rsType, riId);
        }

        /// <summary>The open forwards of a routing that block its completion (ROUTE_SUB_TYPE 0, STATUS 0).</summary>
        public static int OpenForwards(Tools roTools, int riRoutingId)
        {
            return WFDb.Int(roTools, 0, "SELECT count(*) FROM wf_run_routing_history WHERE routing_id = $1 AND route_sub_type = $2 AND status = 0", riRoutingId, SUB_FORWARD);
        }

        /// <summary>
        /// Why the login cannot complete a routing row (empty when it can): open, sent to the login, a routed step,
        /// not blocked by a forward awaited for closure.
        /// </summary>
        public static string CheckCompletable(Tools roTools, DataRow roRouting)
        {
            if (roRouting == null) return "The workflow step does not exist any more.";
            if (WFDb.Int(roRouting["STATUS"], 1) != 0 || WFDb.Int(roRouting["ROUTE_STATUS"], 1) != RS_ACTIVE) return "This workflow step has already been completed or closed.";
            if (!string.Equals(WFDb.Text(roRouting["SENT_TO"]), Login(roTools), StringComparison.OrdinalIgnoreCase)) return "This workflow step is not waiting for you.";
            if (WFDb.Int(roRouting["ROUTE_SUB_TYPE"], -1) != SUB_ROUTED) return "This item was sent to you for information only: close it from the workspace.";
            if (WFDb.Int(roRouting["PROGRESS_AND_CLOSURE"], 0) > 0 && OpenForwards(roTools, WFDb.Int(roRouting["ROUTING_ID"], 0)) > 0)
                return "Cannot complete the workflow now, the operation is blocked by another 'Forward' operation.";
            return string.Empty;
        }

        /// <summary>
        /// Completes the login's routed step with a decision and moves the run on (stage ACCEPTED / REJECTED / MOREINFO, or
        /// the next users of a manual list; a manual return goes back to the sender). raRobos: the robots to run when the
        /// stage is accepted (null = those of the stage). 1 = moved on or waiting for the other recipients, 2 = the run ended.
        /// Runs in the caller's transaction; throws with the reason when refused.
        /// </summary>
        public static int CompleteStep(Tools roTools, int riRoutingSubId, Decision reDecision, string rsComments, int[] raRobos)
        {
            DataRow oRow = RoutingRow(roTools, riRoutingSubId);
            string sWhy = CheckCompletable(roTools, oRow);
            if (sWhy.Length > 0) throw new Exception(sWhy);
            int iRouting = WFDb.Int(oRow["ROUTING_ID"], 0), iRun = WFDb.Int(oRow["RUN_ID"], 0), iTeam = WFDb.Int(oRow["WF_TEAM_ID"], 0);
            int iStage = WFDb.Int(oRow["STAGE_ID"], 0), iId = WFDb.Int(oRow["OBJECT_ID"], 0), iSeq = WFDb.Int(oRow["SEQUENCE"], 1);
            int iProgressMode = WFDb.Int(oRow["PROGRESS_MODE"], 0);
            string sType = WFDb.Text(oRow["OBJECT_TYPE"]);
            bool bGuided = WFDb.Int(oRow["OBJECT_GUID_UNGUIDED"], 0) == 1 && iTeam > 0 && iStage > 0;

            WFDb.Exec(roTools, "UPDATE wf_run_routing_history SET status = 1, route_status = $2, routing_comments = $3, is_read = 1 WHERE routing_sub_id = $1",
                riRoutingSubId, reDecision == Decision.Accept ? RS_COMPLETED : RS_REJECTED, rsComments ?? string.Empty);
            if (reDecision == Decision.Accept && WFDb.Int(oRow["APPROVAL_OF_STAGE"], 0) == 1
                && WFDb.Int(roTools, 0, "SELECT count(*) FROM wf_run_routing_history WHERE routing_id = $1 AND route_sub_type = $2 AND status = 0", iRouting, SUB_ROUTED) > 0)
                return 1;
            WFDb.Exec(roTools, "UPDATE wf_run_routing_history SET status = 1, route_status = $2 WHERE routing_id = $1 AND status = 0", iRouting, RS_WITHDRAWN);

            if (bGuided)
            {
                DataRow oStage = StageRow(roTools, iTeam, iStage);
                string sColumn = reDecision == Decision.Accept ? "ACCEPTED" : reDecision == Decision.Reject ? "REJECTED" : "MOREINFO";
                int iNext = oStage == null ? 0 : WFDb.Int(oStage[sColumn], 0), iResult = 2;
                if (iNext > 0 && StageRow(roTools, iTeam, iNext) != null)
                {
                    SendToStage(roTools, iRun, sType, iId, iTeam, iNext, iStage, rsComments, 0, 0, iProgressMode);
                    iResult = 1;
                }
                else
                    EndRun(roTools, iRun, sType, iId);
                if (reDecision == Decision.Accept) RunRobots(roTools, iRun, iTeam, iStage, raRobos);
                return iResult;
            }

            if (reDecision == Decision.Accept)
            {
                DataTable oPending = WFDb.Table(roTools, "SELECT login_name, sequence FROM wf_assign_temp WHERE upper(object_type) = upper($1) AND object_id = $2 AND assign_type = $3"
                    + " AND sequence = (SELECT min(sequence) FROM wf_assign_temp WHERE upper(object_type) = upper($1) AND object_id = $2 AND assign_type = $3) ORDER BY login_name",
                    sType, iId, ASSIGN_MANUAL_PENDING);
                if (oPending.Rows.Count > 0)
                {
                    var oUsers = new List<string>();
                    foreach (DataRow oUser in oPending.Rows) oUsers.Add(WFDb.Text(oUser["LOGIN_NAME"]));
                    int iNextSeq = WFDb.Int(oPending.Rows[0]["SEQUENCE"], iSeq + 1);
                    WFDb.Exec(roTools, "DELETE FROM wf_assign_temp WHERE upper(object_type) = upper($1) AND object_id = $2 AND assign_type = $3 AND sequence = $4",
                        sType, iId, ASSIGN_MANUAL_PENDING, iNextSeq);
                    SendToUsers(roTools, iRun, 0, oUsers, iNextSeq, 0, rsComments, WFDb.Int(oRow["APPROVAL_OF_STAGE"], 0), 0, 0, iProgressMode);
                    return 1;
                }
                EndRun(roTools, iRun, sType, iId);
                return 2;
            }
            string sSender = WFDb.Text(oRow["SENT_BY"]);
            if (sSender.Length == 0 || string.Equals(sSender, Login(roTools), StringComparison.OrdinalIgnoreCase))
            {
                EndRun(roTools, iRun, sType, iId);
                return 2;
            }
            SendToUsers(roTools, iRun, WFDb.Int(oRow["OBJECT_GUID_UNGUIDED"], 0), new[] { sSender }, iSeq, iStage, rsComments, 0, 0, 0, iProgressMode);
            return 1;
        }

        /// <summary>The robots of a completed stage (WF_STAGE_ROBOS, ACTIVATE_ON 0) that are to run.</summary>
        public static int[] StageRobots(Tools roTools, int riTeamId, int riStageId)
        {
            DataTable oRobos = WFDb.Table(roTools, "SELECT robo_id FROM wf_stage_robos WHERE wf_team_id = $1 AND stage_id = $2 AND activate_on = 0 ORDER BY robo_id", riTeamId, riStageId);
            var aIds = new int[oRobos.Rows.Count];
            for (int i = 0; i < aIds.Length; i++) aIds[i] = WFDb.Int(oRobos.Rows[i][0], 0);
            return aIds;
        }

        /// <summary>Runs robots: NOTIFY sends the object for information (ROUTE_SUB_TYPE 1) to the robot's user.</summary>
        private static void RunRobots(Tools roTools, int riRunId, int riTeamId, int riStageId, int[] raRobos)
        {
            int[] aRobos = raRobos ?? StageRobots(roTools, riTeamId, riStageId);
            foreach (int iRobo in aRobos)
            {
                DataTable oRobo = WFDb.Table(roTools, "SELECT robo_action, notify_login FROM wf_stage_robos WHERE robo_id = $1", iRobo);
                if (oRobo.Rows.Count == 0 || WFDb.Text(oRobo.Rows[0][0]).ToUpper() != "NOTIFY" || WFDb.Text(oRobo.Rows[0][1]).Length == 0) continue;
                int iRouting = NewRouting(roTools, riStageId, 0, 0, 0);
                DataRow oStage = StageRow(roTools, riTeamId, riStageId);
                AddRow(roTools, iRouting, riRunId, 1, WFDb.Text(oRobo.Rows[0][1]), riStageId, riStageId,
                    "The stage '" + (oStage == null ? riStageId.ToString() : WFDb.Text(oStage["STAGE_NAME"])) + "' has been completed.", 0, SUB_REVIEW, 1, 0, 0);
            }
        }

        /// <summary>
        /// Sends the login's open item on to users: a copy for view (ROUTE_SUB_TYPE 0 forward / 1 review, USR_ACCESS 0) in
        /// the same routing, or (rbPassOn, routed steps only) the step itself, which then leaves the login's workspace.
        /// rbWait: the login cannot complete the step before the copies are closed. The number of users it went to.
        /// </summary>
        public static int Forward(Tools roTools, int riRoutingSubId, IList<string> roUsers, string rsComments, int riSubType, bool rbWait, bool rbPassOn)
        {
            DataRow oRow = RoutingRow(roTools, riRoutingSubId);
            if (oRow == null || WFDb.Int(oRow["STATUS"], 1) != 0 || WFDb.Int(oRow["ROUTE_STATUS"], 1) != RS_ACTIVE)
                throw new Exception("The workflow step of this item has already been completed or closed.");
            if (!string.Equals(WFDb.Text(oRow["SENT_TO"]), Login(roTools), StringComparison.OrdinalIgnoreCase))
                throw new Exception("This item is not in your workspace.");
            bool bRouted = WFDb.Int(oRow["ROUTE_SUB_TYPE"], -1) == SUB_ROUTED;
            if (rbPassOn && !bRouted) throw new Exception("Only a workflow step sent to you can be passed on.");
            int iRouting = WFDb.Int(oRow["ROUTING_ID"], 0), iSent = 0;
            foreach (string sUser in roUsers)
            {
                if (string.Equals(sUser, Login(roTools), StringComparison.OrdinalIgnoreCase)) continue;
                if (WFDb.Scalar(roTools, "SELECT 1 FROM wf_run_routing_history WHERE routing_id = $1 AND lower(sent_to) = lower($2) AND status = 0 LIMIT 1", iRouting, sUser) != null) continue;
                AddRow(roTools, iRouting, WFDb.Int(oRow["RUN_ID"], 0), WFDb.Int(oRow["GUIDED_UNGUIDED"], 0), sUser, WFDb.Int(oRow["SENT_TO_STAGE_ID"], 0),
                    WFDb.Int(oRow["SENT_TO_STAGE_ID"], 0), rsComments, rbPassOn ? 1 : 0, rbPassOn ? SUB_ROUTED : riSubType, WFDb.Int(oRow["SEQUENCE"], 1), 0,
                    WFDb.Int(oRow["PROGRESS_MODE"], 0));
                iSent++;
            }
            if (iSent == 0) throw new Exception("The selected users already have this item.");
            if (rbPassOn)
                WFDb.Exec(roTools, "UPDATE wf_run_routing_history SET status = 1, route_status = $2, routing_comments = $3, is_read = 1 WHERE routing_sub_id = $1",
                    riRoutingSubId, RS_COMPLETED, "Passed on: " + string.Join(", ", roUsers));
            else if (rbWait && bRouted)
                WFDb.Exec(roTools, "UPDATE wf_run_routing_history SET progress_and_closure = 1 WHERE routing_sub_id = $1", riRoutingSubId);
            return iSent;
        }

        /// <summary>Marks the login's open rows of a routing read (IS_READ 1).</summary>
        public static void MarkRead(Tools roTools, int riRoutingId)
        {
            WFDb.Exec(roTools, "UPDATE wf_run_routing_history SET is_read = 1 WHERE routing_id = $1 AND lower(sent_to) = lower($2) AND status = 0", riRoutingId, Login(roTools));
        }

        /// <summary>The active users (LOGIN_NAME, USER_NAME, EXT_MAIL_ID), the login left out when rbWithoutMe.</summary>
        public static DataTable Users(Tools roTools, bool rbWithoutMe)
        {
            return WFDb.Table(roTools, "SELECT login_name AS LOGIN_NAME, COALESCE(user_name, login_name) AS USER_NAME, ext_mail_id AS EXT_MAIL_ID FROM user_mstr"
                + " WHERE COALESCE(is_active, 1) = 1 AND ($1 = 0 OR lower(login_name) <> lower($2)) ORDER BY user_name, login_name", rbWithoutMe ? 1 : 0, Login(roTools));
        }

        /// <summary>
        /// Mails the users (their USER_MSTR.EXT_MAIL_ID) and extra addresses (delivered by the stand-in MailServer.MailDrop);
        /// nothing while the session suppresses mails. Throws "Failed to send external mail(s)".
        /// </summary>
        public static void SendMail(Tools roTools, IEnumerable<string> roLogins, string rsExtraTo, string rsSubject, string rsBody)
        {
            if (roTools.SuppressMails != -1) return;
            try
            {
                var oTo = new List<string>();
                foreach (string sLogin in roLogins)
                {
                    string sMail = WFDb.Text(WFDb.Scalar(roTools, "SELECT ext_mail_id FROM user_mstr WHERE lower(login_name) = lower($1)", sLogin));
                    if (sMail.Length > 0 && !oTo.Contains(sMail)) oTo.Add(sMail);
                }
                foreach (string sMail in (rsExtraTo ?? string.Empty).Split(';', ','))
                    if (sMail.Trim().Length > 0 && !oTo.Contains(sMail.Trim())) oTo.Add(sMail.Trim());
                if (oTo.Count == 0) return;
                string sFrom = WFDb.Text(WFDb.Scalar(roTools, "SELECT ext_mail_id FROM user_mstr WHERE lower(login_name) = lower($1)", Login(roTools)));
                using (var oMessage = new MailMessage { From = new MailAddress(sFrom.Length > 0 ? sFrom : "partmaster@localhost"), Subject = rsSubject ?? string.Empty, Body = rsBody ?? string.Empty })
                {
                    foreach (string sMail in oTo) oMessage.To.Add(sMail);
                    MailServer.MailDrop.Send(oMessage);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to send external mail(s): " + ex.Message, ex);
            }
        }
    }
}
