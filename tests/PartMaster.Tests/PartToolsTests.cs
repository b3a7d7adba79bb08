/*
 * Seeds one part, a workflow run on it and a routing row sent from clerk to admin, then checks
 * what the part workspace query returns when run as admin. The query is expected to list that part
 * once, with its number, status text, merged message, sender and sent date. Every seeded row uses
 * id 990001.
 */
using System.Data;
using Shared;
using Xunit;

namespace PartMaster.Tests
{
    public class PartToolsTests
    {
        [Fact]
        public void WorkspaceListsThePartRoutedToTheSignedInUser()
        {
            Tools oTools = Session.SignIn();
            // Child rows are deleted before WF_RUN and PART_MASTER, all in one call ahead of the
            // inserts, so rows left by an earlier run are cleared and the fixed ids can be
            // inserted again.
            Session.Execute(oTools,
                "DELETE FROM WF_RUN_STAGE_STATUS WHERE ROUTING_ID = 990001; DELETE FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID = 990001;"
                + " DELETE FROM WF_RUN WHERE RUN_ID = 990001; DELETE FROM PART_MASTER WHERE PART_ID = 990001",
                "INSERT INTO PART_MASTER (PART_ID, PART_NO, PART_DESC, GENO_KEY, INT_REV_NO, PART_STATUS) VALUES (990001, 'WS-0001', 'Routed part', 1, 0, 0)",
                "INSERT INTO WF_RUN (RUN_ID, OBJECT_TYPE, OBJECT_ID, WF_TEAM_ID, GUIDED_UNGUIDED) VALUES (990001, 'PRT', 990001, 1, 1)",
                "INSERT INTO WF_RUN_ROUTING_HISTORY (ROUTING_ID, ROUTING_SUB_ID, RUN_ID, SENT_BY, SENT_DATE, SENT_TO, REQUEST, STATUS, ROUTE_STATUS, ROUTE_SUB_TYPE, SEQUENCE, IS_READ)"
                + " VALUES (990001, 990001, 990001, 'clerk', '2026/12/01 10:00', 'admin', 'Please check', 0, 0, 1, 1, 0)",
                "INSERT INTO WF_RUN_STAGE_STATUS (ROUTING_ID, STAGE_ID, STAGE_TYPE, APPROVAL_OF_STAGE, IS_EXTERNAL) VALUES (990001, 1, 0, 0, 0)");

            DataSet oDs = null;
            string sErr = string.Empty;
            string[] aSql = null;
            // Empty filters and zero are passed; oDs, sErr and aSql are filled through ref, and a
            // return of 1 means success, with sErr giving the failure text for the assertion.
            int iRet = new PartTools(ref oTools).GetPartWorkspaceData(string.Empty, string.Empty, ref oDs, 0, ref sErr, ref aSql);

            Assert.True(iRet == 1, sErr);
            DataRow[] aRows = oDs.Tables[0].Select("PART_ID = 990001");
            Assert.Single(aRows);
            Assert.Equal("WS-0001", aRows[0]["PART_NO"]);
            Assert.Equal("Work In Progress", aRows[0]["PART_STATUS"]);
            // The merged message is expected to begin with the row's user name followed by a
            // newline.
            Assert.StartsWith(aRows[0]["USER_NAME"] + "\n", aRows[0]["MERGE_MESSAGE"].ToString());
            Assert.Equal("clerk", aRows[0]["SENT_BY"]);
            Assert.NotEqual(string.Empty, aRows[0]["SENT_DATE_STR"].ToString());
        }
    }
}
