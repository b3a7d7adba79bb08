using System;
using System.Data;
using Shared;

namespace Workflow
{
    /// <summary>Parameterised PostgreSQL through the session's Tools for the Workflow, Nucleus_GateWay, Document, FileManager modules; failures throw.</summary>
    internal static class WFDb
    {
        /// <summary>The first result table of a statement with parameters $1, $2, ...</summary>
        public static DataTable Table(Tools roTools, string rsSql, params object[] raValues)
        {
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            if (roTools.Query(rsSql, ref oDs, ref sErr, raValues) != 1) throw new Exception(sErr);
            if (oDs.Tables.Count == 0) return new DataTable();
            DataTable oTable = oDs.Tables[0];
            oDs.Tables.Remove(oTable);
            return oTable;
        }

        /// <summary>Runs a statement; the rows it changed.</summary>
        public static int Exec(Tools roTools, string rsSql, params object[] raValues)
        {
            string sErr = string.Empty;
            int iRows = roTools.Execute(rsSql, ref sErr, raValues);
            if (iRows < 0) throw new Exception(sErr);
            return iRows;
        }

        /// <summary>The first value of the first row, or null.</summary>
        public static object Scalar(Tools roTools, string rsSql, params object[] raValues)
        {
            DataTable oTable = Table(roTools, rsSql, raValues);
            return oTable.Rows.Count > 0 && oTable.Columns.Count > 0 && oTable.Rows[0][0] != DBNull.Value ? oTable.Rows[0][0] : null;
        }

        public static int Int(Tools roTools, int riDefault, string rsSql, params object[] raValues)
        {
            object oValue = Scalar(roTools, rsSql, raValues);
            return oValue == null ? riDefault : Convert.ToInt32(oValue);
        }

        public static int Int(object roValue, int riDefault)
        {
            int iValue;
            return roValue != null && roValue != DBNull.Value && int.TryParse(roValue.ToString(), out iValue) ? iValue : riDefault;
        }

        public static string Text(object roValue)
        {
            return roValue == null || roValue == DBNull.Value ? string.Empty : roValue.ToString().Trim();
        }

        /// <summary>Undoes Tools.CompileSQL (doubled quotes) on a value a caller escaped for T-SQL.</summary>
        public static string Unescape(string rsText)
        {
            return (rsText ?? string.Empty).Replace("''", "'");
        }

        /// <summary>Runs the work in one transaction: committed when it returns, rolled back when it throws.</summary>
        public static void InTransaction(Tools roTools, Action roWork)
        {
            string sErr = string.Empty;
            if (roTools.DBTransaction("B", ref sErr) != 1) throw new Exception(sErr);
            try
            {
                roWork();
            }
            catch
            {
                string sIgnore = string.Empty;
                roTools.DBTransaction("R", ref sIgnore);
                throw;
            }
            if (roTools.DBTransaction("C", ref sErr) != 1) throw new Exception(sErr);
        }

        /// <summary>True when the login may use the access column (CAN_READ, CAN_EDIT, ...) on a genealogy node, directly or through a group.</summary>
        public static bool HasRight(Tools roTools, int riGenoKey, string rsLogin, string rsRightColumn)
        {
            string sSql = "SELECT 1 FROM sec_genealogy_user WHERE geno_key = $1 AND lower(login_name) = lower($2) AND " + rsRightColumn + " = 1"
                + " UNION ALL SELECT 1 FROM sec_genealogy_user_grp g JOIN users_in_group u ON u.group_code = g.user_group_id"
                + " WHERE g.geno_key = $1 AND lower(u.login_name) = lower($2) AND g." + rsRightColumn + " = 1 LIMIT 1";
            return Scalar(roTools, sSql, riGenoKey, rsLogin ?? string.Empty) != null;
        }
    }
}
