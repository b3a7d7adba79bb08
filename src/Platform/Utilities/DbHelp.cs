using System;
using System.Collections.Generic;
using System.Data;
using Shared;

namespace Utilities
{
    /// <summary>Parameterised PostgreSQL calls of the Utilities, WBizLogics, WMstLogics and NumberGenerator modules; errors are thrown.</summary>
    internal static class DbHelp
    {
        private static readonly Dictionary<string, Dictionary<string, string>> oColumnTypes =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The first result table of a $1.. statement (an empty table when it returns none).</summary>
        public static DataTable Table(Tools roTools, string rsSql, params object[] raValues)
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            if (roTools.Query(rsSql, ref oDs, ref sErr, raValues) != 1) throw new Exception(sErr);
            return oDs.Tables.Count > 0 ? oDs.Tables[0] : new DataTable();
        }

        /// <summary>The first column of the first row, or null when there is no row or the value is NULL.</summary>
        public static object Scalar(Tools roTools, string rsSql, params object[] raValues)
        {
            DataTable oTable = Table(roTools, rsSql, raValues);
            if (oTable.Rows.Count == 0 || oTable.Rows[0][0] == DBNull.Value) return null;
            return oTable.Rows[0][0];
        }

        public static int ScalarInt(Tools roTools, int riDefault, string rsSql, params object[] raValues)
        {
            object oValue = Scalar(roTools, rsSql, raValues);
            return oValue == null ? riDefault : Convert.ToInt32(oValue);
        }

        /// <summary>Runs a $1.. statement; returns the rows it changed.</summary>
        public static int Exec(Tools roTools, string rsSql, params object[] raValues)
        {
            string sErr = string.Empty;
            int iRows = roTools.Execute(rsSql, ref sErr, raValues);
            if (iRows < 0 && !string.IsNullOrEmpty(sErr)) throw new Exception(sErr);
            return iRows;
        }

        public static void Begin(Tools roTools)
        {
            string sErr = string.Empty;
            if (roTools.DBTransaction("B", ref sErr) != 1) throw new Exception(sErr);
        }

        public static void Commit(Tools roTools)
        {
            string sErr = string.Empty;
            if (roTools.DBTransaction("C", ref sErr) != 1) throw new Exception(sErr);
        }

        /// <summary>Rolls back the open transaction, if any; never throws.</summary>
        public static void Rollback(Tools roTools)
        {
            string sErr = string.Empty;
            try { roTools.DBTransaction("R", ref sErr); } catch { }
        }

        /// <summary>Undoes the quote doubling of CompileSQL on a value that callers escaped for concatenated SQL.</summary>
        public static string Unescape(object roValue)
        {
            return roValue == null || roValue == DBNull.Value ? null : roValue.ToString().Replace("''", "'");
        }

        public static string Text(object roValue)
        {
            return roValue == null || roValue == DBNull.Value ? string.Empty : roValue.ToString().Trim();
        }

        /// <summary>The PostgreSQL data types of a table's columns (lower-case names), read once.</summary>
        public static Dictionary<string, string> ColumnTypes(Tools roTools, string rsTable)
        {
            lock (oColumnTypes)
            {
                Dictionary<string, string> oTypes;
                if (oColumnTypes.TryGetValue(rsTable, out oTypes)) return oTypes;
                oTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (DataRow oRow in Table(roTools, "SELECT column_name, data_type FROM information_schema.columns WHERE table_schema = current_schema() AND table_name = lower($1)", rsTable).Rows)
                    oTypes[oRow[0].ToString()] = oRow[1].ToString();
                // Columns are added at run time (attribute and custom value columns): only a complete read is kept.
                if (!rsTable.Equals("object_attribute_values", StringComparison.OrdinalIgnoreCase)) oColumnTypes[rsTable] = oTypes;
                return oTypes;
            }
        }

        /// <summary>A quoted identifier for a column name that exists in the table (never user text as such).</summary>
        public static string Ident(string rsName)
        {
            return "\"" + rsName.ToLowerInvariant().Replace("\"", "\"\"") + "\"";
        }

        /// <summary>The value to send for a column of the given PostgreSQL type; empty text is NULL. Throws on an unreadable value.</summary>
        public static object ToDb(object roValue, string rsPgType, string rsColumn)
        {
            if (roValue == null || roValue == DBNull.Value) return DBNull.Value;
            if (roValue is string && ((string)roValue).Trim().Length == 0 && rsPgType != "character varying" && rsPgType != "text") return DBNull.Value;
            switch (rsPgType)
            {
                case "integer":
                case "smallint":
                case "bigint":
                    if (roValue is bool) return (bool)roValue ? 1 : 0;
                    decimal dInt;
                    if (!decimal.TryParse(roValue.ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out dInt)
                        && !decimal.TryParse(roValue.ToString(), out dInt))
                        throw new Exception("'" + roValue + "' is not a whole number (" + rsColumn + ").");
                    return rsPgType == "bigint" ? (object)(long)dInt : (int)dInt;
                case "numeric":
                case "double precision":
                case "real":
                    decimal dValue;
                    if (!decimal.TryParse(roValue.ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out dValue)
                        && !decimal.TryParse(roValue.ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out dValue))
                        throw new Exception("'" + roValue + "' is not a number (" + rsColumn + ").");
                    return rsPgType == "numeric" ? (object)dValue : (double)dValue;
                case "timestamp without time zone":
                case "timestamp with time zone":
                case "date":
                    if (roValue is DateTime) return DateTime.SpecifyKind((DateTime)roValue, DateTimeKind.Unspecified);
                    DateTime dtValue = DateTime.MinValue;
                    string sErr = string.Empty;
                    if (!new CDateTimeFormatter().ForceFormat(roValue.ToString(), ref dtValue, ref sErr))
                        throw new Exception("'" + roValue + "' is not a date (" + rsColumn + ").");
                    return DateTime.SpecifyKind(dtValue, DateTimeKind.Unspecified);
                default:
                    return roValue.ToString();
            }
        }
    }
}
