/*
 * Checks the data gateway of a signed-in Tools session directly, without any form. GetData turns
 * the statements of its slot array into the tables of one DataSet and returns 1, or returns -1
 * with the error text in sErr, as ExecuteSQL also does. DBTransaction brackets statements run
 * through Session.Execute, so that a rollback undoes them.
 */
using System.Data;
using Shared;
using Xunit;

namespace PartMaster.Tests
{
    public class GatewayTests
    {
        [Fact]
        public void ResultSetsBecomeTablesInOrderAndNullSlotsAreSkipped()
        {
            Tools oTools = Session.SignIn();
            DataSet oDs = null;
            string sErr = string.Empty;
            // The first slot holds two statements and yields tables 0 and 1. The null slot yields
            // none. The third slot, leading space and all, yields table 2, which makes three
            // tables in all.
            int iRet = oTools.GetData(oTools.Native, new[] { "*,SELECT 1 AS FIRST; SELECT 2 AS SECOND", null, " *, SELECT TOP 1 LOGIN_NAME FROM USER_MSTR ORDER BY LOGIN_NAME" }, ref oDs, ref sErr);

            Assert.Equal(1, iRet);
            Assert.Equal(3, oDs.Tables.Count);
            Assert.Equal(1, oDs.Tables[0].Rows[0]["FIRST"]);
            Assert.Equal(2, oDs.Tables[1].Rows[0]["SECOND"]);
            Assert.Single(oDs.Tables[2].Rows);
        }

        [Fact]
        public void AFailingStatementReturnsMinusOneWithItsMessage()
        {
            Tools oTools = Session.SignIn();
            DataSet oDs = null;
            string sErr = string.Empty;
            string[] aResult = null;

            Assert.Equal(-1, oTools.GetData(oTools.Native, new[] { "*,SELECT * FROM NO_SUCH_TABLE" }, ref oDs, ref sErr));
            Assert.Contains("no_such_table", sErr);
            // Cleared so that the next assertion sees only the message ExecuteSQL writes, not the
            // one GetData left.
            sErr = string.Empty;
            Assert.Equal(-1, oTools.ExecuteSQL(oTools.Native, new[] { "UPDATE NO_SUCH_TABLE SET X = 1" }, ref aResult, ref sErr));
            Assert.NotEqual(string.Empty, sErr);
        }

        [Fact]
        public void DBTransactionRollsBackWhatRanInIt()
        {
            Tools oTools = Session.SignIn();
            string sErr = string.Empty, sCount = string.Empty;
            // Starting with no such row makes the counts after the insert and after the rollback
            // exactly 1 and 0, whatever an earlier run left.
            Session.Execute(oTools, "DELETE FROM MESSAGE_SETTING WHERE LOGIN_NAME = 'rollback-test'");

            Assert.Equal(1, oTools.DBTransaction("B", ref sErr));
            Session.Execute(oTools, "IF EXISTS(SELECT * FROM MESSAGE_SETTING WHERE LOGIN_NAME = 'rollback-test') UPDATE MESSAGE_SETTING SET PART_CREATE_MAIL = 1 WHERE LOGIN_NAME = 'rollback-test' ELSE INSERT INTO MESSAGE_SETTING (LOGIN_NAME, PART_CREATE_MAIL) VALUES ('rollback-test', 1)");
            oTools.GetFieldValue("COUNT(*)", "MESSAGE_SETTING", "LOGIN_NAME = 'rollback-test'", ref sCount, ref sErr);
            Assert.Equal("1", sCount);
            Assert.Equal(1, oTools.DBTransaction("R", ref sErr));

            oTools.GetFieldValue("COUNT(*)", "MESSAGE_SETTING", "LOGIN_NAME = 'rollback-test'", ref sCount, ref sErr);
            Assert.Equal("0", sCount);
        }
    }
}
