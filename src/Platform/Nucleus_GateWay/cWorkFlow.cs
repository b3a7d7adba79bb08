using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Shared;
using Workflow;

namespace Nucleus_GateWay
{
    /// <summary>
    /// The workflow operations of the object gateway: the caller fills INPUT_MAIN (PROCESS_ID, RUN_ID, ROUTING_ID,
    /// ROUTING_SUB_ID, ROUTING_COMMENTS) and INPUT_ROBOS, validates, then processes (CompleteWFProcess completes the login's
    /// current step and moves the run on, or ends it). Messages come back as "&lt;MESSAGE&gt;text&lt;/MESSAGE&gt;" in the last header.
    /// </summary>
    public class cWorkFlow
    {
        private Tools oTools;

        public cWorkFlow(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>roDs: the empty input tables of the operation (INPUT_MAIN, INPUT_ROBOS); rsHeaders: their names.</summary>
        public NucleusEnumerators.ReturnCode_Nucleus GetSchema(NucleusEnumerators.WorkFlow.Operations reOperation, ref DataSet roDs, ref string[] rsHeaders)
        {
            try
            {
                roDs = new DataSet("WF_" + reOperation);
                DataTable oMain = roDs.Tables.Add("INPUT_MAIN");
                foreach (string sColumn in new[] { "PROCESS_ID", "RUN_ID", "ROUTING_ID", "ROUTING_SUB_ID" }) oMain.Columns.Add(sColumn, typeof(int));
                oMain.Columns.Add("ROUTING_COMMENTS", typeof(string));
                DataTable oRobos = roDs.Tables.Add("INPUT_ROBOS");
                Tools oSession = oTools;
                new Workflow.cWorkFlow(ref oSession).CollectRobosInput(0, string.Empty, 0, null, ref oRobos, 0);
                rsHeaders = new[] { "INPUT_MAIN", "INPUT_ROBOS" };
                return NucleusEnumerators.ReturnCode_Nucleus.Successfull;
            }
            catch (Exception ex)
            {
                rsHeaders = new[] { Tagged(ex.Message) };
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetSchema", "cWorkFlow", "Nucleus_GateWay");
                return NucleusEnumerators.ReturnCode_Nucleus.Failed;
            }
        }

        /// <summary>
        /// Completed with the robots (raRobos: WF_STAGE_ROBOS ids) that run when the stage riStageId of the team is completed;
        /// Successfull when it has none; Failed with the message in rsHeaders.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus IsRobosAvailable(int riRunId, int riTeamId, int riStageId, NucleusEnumerators.WorkFlow.RobosActivateOn reActivateOn,
            ref int[] raRobos, ref string[] rsHeaders)
        {
            try
            {
                raRobos = WFEngine.StageRobots(oTools, riTeamId, riStageId);
                return raRobos.Length > 0 ? NucleusEnumerators.ReturnCode_Nucleus.Completed : NucleusEnumerators.ReturnCode_Nucleus.Successfull;
            }
            catch (Exception ex)
            {
                rsHeaders = new[] { Tagged(ex.Message) };
                oTools.ErrorLog(ex.ToString(), ex.Message, "IsRobosAvailable", "cWorkFlow", "Nucleus_GateWay");
                return NucleusEnumerators.ReturnCode_Nucleus.Failed;
            }
        }

        /// <summary>The text of a gateway message without its tags.</summary>
        public object RemoveMessageTag(string rsMessage)
        {
            return Regex.Replace(rsMessage ?? string.Empty, "<[^>]*>", string.Empty).Trim();
        }

        private static string Tagged(string rsMessage)
        {
            return "<MESSAGE>" + rsMessage + "</MESSAGE>";
        }

        /// <summary>
        /// Checks that the step can be completed: the routing row is open and waiting for the login, belongs to RUN_ID, is not
        /// blocked by a forward, and the mandatory custom properties mapped to its stage are filled. Failed: the reason in
        /// INPUT_MAIN._NUCLEUS_ERROR_MESSAGE_ and the last header.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus ValidateWFProcess(NucleusEnumerators.WorkFlow.Operations reOperation, ref DataSet roDs, ref string[] rsHeaders)
        {
            try
            {
                DataRow oInput = InputRow(roDs);
                DataRow oRow = WFEngine.RoutingRow(oTools, WFDb.Int(oInput["ROUTING_SUB_ID"], 0));
                string sWhy = WFEngine.CheckCompletable(oTools, oRow);
                if (sWhy.Length == 0 && WFDb.Int(oInput["RUN_ID"], 0) > 0 && WFDb.Int(oRow["RUN_ID"], 0) != WFDb.Int(oInput["RUN_ID"], 0))
                    sWhy = "The workflow step does not belong to the workflow " + oInput["RUN_ID"] + ".";
                if (sWhy.Length == 0) sWhy = MissingCustomProperties(oRow);
                if (sWhy.Length > 0) return Fail(roDs, ref rsHeaders, sWhy);
                rsHeaders = new[] { "INPUT_MAIN", "INPUT_ROBOS", Tagged("OK") };
                return NucleusEnumerators.ReturnCode_Nucleus.Successfull;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "ValidateWFProcess", "cWorkFlow", "Nucleus_GateWay");
                return Fail(roDs, ref rsHeaders, ex.Message);
            }
        }

        /// <summary>
        /// CompleteWFProcess: completes the step with ROUTING_COMMENTS, runs the INPUT_ROBOS robots and moves the run to the
        /// stage its ACCEPTED names (or the next turn of a manual list). Successfull = moved on, Completed = the run ended,
        /// Failed with the reason.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus WFProcess(NucleusEnumerators.WorkFlow.Operations reOperation, ref DataSet roDs, ref string[] rsHeaders)
        {
            try
            {
                DataRow oInput = InputRow(roDs);
                var oRobos = new List<int>();
                if (roDs.Tables.Contains("INPUT_ROBOS") && roDs.Tables["INPUT_ROBOS"].Columns.Contains("ROBO_ID"))
                    foreach (DataRow oRobo in roDs.Tables["INPUT_ROBOS"].Rows)
                        if (oRobo.RowState != DataRowState.Deleted && WFDb.Int(oRobo["ROBO_ID"], 0) > 0 && !oRobos.Contains(WFDb.Int(oRobo["ROBO_ID"], 0))) oRobos.Add(WFDb.Int(oRobo["ROBO_ID"], 0));
                int iResult = 0;
                WFDb.InTransaction(oTools, delegate
                {
                    iResult = WFEngine.CompleteStep(oTools, WFDb.Int(oInput["ROUTING_SUB_ID"], 0), WFEngine.Decision.Accept,
                        WFDb.Unescape(WFDb.Text(oInput["ROUTING_COMMENTS"])), oRobos.ToArray());
                });
                rsHeaders = new[] { "INPUT_MAIN", "INPUT_ROBOS", Tagged(iResult == 2 ? "The workflow has ended." : "The workflow has moved on.") };
                return iResult == 2 ? NucleusEnumerators.ReturnCode_Nucleus.Completed : NucleusEnumerators.ReturnCode_Nucleus.Successfull;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "WFProcess", "cWorkFlow", "Nucleus_GateWay");
                return Fail(roDs, ref rsHeaders, ex.Message);
            }
        }

        private static DataRow InputRow(DataSet roDs)
        {
            if (roDs == null || !roDs.Tables.Contains("INPUT_MAIN") || roDs.Tables["INPUT_MAIN"].Rows.Count == 0)
                throw new Exception("The workflow step to process is missing (INPUT_MAIN).");
            return roDs.Tables["INPUT_MAIN"].Rows[0];
        }

        private static NucleusEnumerators.ReturnCode_Nucleus Fail(DataSet roDs, ref string[] rsHeaders, string rsWhy)
        {
            if (roDs != null && roDs.Tables.Contains("INPUT_MAIN") && roDs.Tables["INPUT_MAIN"].Rows.Count > 0)
            {
                DataTable oMain = roDs.Tables["INPUT_MAIN"];
                if (!oMain.Columns.Contains("_NUCLEUS_ERROR_MESSAGE_")) oMain.Columns.Add("_NUCLEUS_ERROR_MESSAGE_", typeof(string));
                oMain.Rows[0]["_NUCLEUS_ERROR_MESSAGE_"] = rsWhy;
            }
            rsHeaders = new[] { "INPUT_MAIN", "INPUT_ROBOS", Tagged(rsWhy) };
            return NucleusEnumerators.ReturnCode_Nucleus.Failed;
        }

        /// <summary>
        /// The mandatory custom properties (CUSTOM_CLASS_WORKFLOW_LINK of the step's team or workflow and stage, for classes of
        /// the object's genealogy node) that the object has no value for; empty when all are filled.
        /// </summary>
        private string MissingCustomProperties(DataRow roRouting)
        {
            int iStage = WFDb.Int(roRouting["STAGE_ID"], 0), iTeam = WFDb.Int(roRouting["WF_TEAM_ID"], 0), iWf = WFDb.Int(roRouting["WF_ID"], 0);
            if (iStage <= 0) return string.Empty;
            string sType = WFDb.Text(roRouting["OBJECT_TYPE"]).ToUpper();
            int iObjId = WFDb.Int(roRouting["OBJECT_ID"], 0), iObjType = sType == "DOC" ? 0 : 2;
            DataTable oObject = WFDb.Table(oTools, sType == "DOC" ? "SELECT geno_key, int_rev_no FROM doc_info WHERE idoc_id = $1" : "SELECT geno_key, int_rev_no FROM part_master WHERE part_id = $1", iObjId);
            if (oObject.Rows.Count == 0) return string.Empty;
            DataTable oMandatory = WFDb.Table(oTools, "SELECT DISTINCT CCM.field_name, CCM.char_name FROM custom_obj_type_class_link CTCL"
                + " JOIN custom_class_workflow_link CWL ON CWL.o_c_link_id = CTCL.o_c_link_id JOIN custom_char_mstr CCM ON CCM.char_id = CWL.char_id"
                + " WHERE CTCL.obj_type_id = $1 AND CWL.wf_stage_id = $2 AND CWL.is_mandatory = 1 AND (CWL.wf_team_id = $3 OR CWL.wf_id = $4)",
                WFDb.Int(oObject.Rows[0]["GENO_KEY"], -1), iStage, iTeam, iWf);
            if (oMandatory.Rows.Count == 0) return string.Empty;
            DataTable oValues = WFDb.Table(oTools, "SELECT * FROM custom_object_char_details WHERE object_id = $1 AND object_type = $2 AND object_rev_no = $3",
                iObjId, iObjType, WFDb.Int(oObject.Rows[0]["INT_REV_NO"], 0));
            var oMissing = new List<string>();
            foreach (DataRow oChar in oMandatory.Rows)
            {
                string sField = WFDb.Text(oChar["FIELD_NAME"]);
                if (oValues.Rows.Count == 0 || !oValues.Columns.Contains(sField) || WFDb.Text(oValues.Rows[0][sField]).Length == 0)
                    oMissing.Add(WFDb.Text(oChar["CHAR_NAME"]));
            }
            return oMissing.Count == 0 ? string.Empty : "Mandatory Custom properties are not updated for this stage: " + string.Join(", ", oMissing) + ".";
        }
    }
}
