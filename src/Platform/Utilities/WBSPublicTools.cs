using System;
using System.Data;
using Shared;

namespace Utilities
{
    /// <summary>Links of objects to WBS tasks (WBS_OBJECTS, WBS_DETAILS).</summary>
    public class WBSPublicTools
    {
        private Tools oTools;

        public WBSPublicTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// The WBS task with a workflow team that the object ("PART" or "DOC") is linked to (riTaskId, -1 when none) and its
        /// "TASK_CODE - TASK_NAME" in rsTaskName. Returns 1, or -1 with the error in rsTaskName.
        /// </summary>
        public int Get_Task_ID_LinkItem(int riObjectId, ref int riTaskId, string rsObjectType, ref string rsTaskName)
        {
            try
            {
                int iObjectType = "DOC".Equals((rsObjectType ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase) ? 0 : 2;
                DataTable oTask = DbHelp.Table(oTools,
                    "SELECT WD.TASK_ID, WD.TASK_CODE, WD.TASK_NAME FROM wbs_objects WO INNER JOIN wbs_details WD ON WD.task_id = WO.task_id"
                    + " WHERE WO.object_type = $1 AND WO.object_id = $2 AND COALESCE(WO.link_type, 0) = 0 AND WD.wf_team_id IS NOT NULL AND COALESCE(WD.is_deleted, 0) = 0"
                    + " ORDER BY WO.is_bompartdoc DESC NULLS LAST, WD.task_id LIMIT 1", iObjectType, riObjectId);
                riTaskId = -1;
                if (oTask.Rows.Count == 0) return 1;
                riTaskId = Convert.ToInt32(oTask.Rows[0]["TASK_ID"]);
                rsTaskName = DbHelp.Text(oTask.Rows[0]["TASK_CODE"]) + " - " + DbHelp.Text(oTask.Rows[0]["TASK_NAME"]);
                return 1;
            }
            catch (Exception ex)
            {
                rsTaskName = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Get_Task_ID_LinkItem", "WBSPublicTools", "Utilities");
                return -1;
            }
        }
    }
}
