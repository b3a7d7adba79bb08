using Shared;

namespace Workflow
{
    /// <summary>Workflow runs of objects (WF_RUN, WF_RUN_ROUTING_HISTORY, WF_RUN_STAGE_STATUS).</summary>
    public class cWorkFlow
    {
        private Tools oTools;

        public cWorkFlow(ref Tools roTools)
        {
            oTools = roTools;
        }
    }
}
