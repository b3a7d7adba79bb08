/*
 * Gives the business logic static access to one shared Tools instance. Each method forwards to
 * moTools; most turn its integer or Enumerators result into CEnum.ReturnCodes, while ExecuteSQL
 * and CompileSQL pass results through unchanged. moTools must be assigned before any call. GetData
 * and ExecuteSQL run against moTools.Native.
 */
using System.Data;
using Shared;

namespace WBizLogics
{
    /// <summary>The business logic's static gateway over the signed-in session's Tools.</summary>
    public static class CAccessGateway
    {
        public static Tools moTools;
        public static object msLoginName;
        public static object miPlantID;

        private static CEnum.ReturnCodes Code(int riResult)
        {
            // Only 1 counts as success; 0 or any other value becomes FAILURE (-1).
            return riResult == 1 ? CEnum.ReturnCodes.SUCCESS : CEnum.ReturnCodes.FAILURE;
        }

        public static string CompileSQL(string rsText)
        {
            return moTools.CompileSQL(rsText);
        }

        public static CEnum.ReturnCodes GetData(string[] rsSql, ref DataSet roDs, ref string rsErr)
        {
            return Code(moTools.GetData(moTools.Native, rsSql, ref roDs, ref rsErr));
        }

        public static int ExecuteSQL(string[] rsSql, ref string[] rsResult, ref string rsErr)
        {
            return moTools.ExecuteSQL(moTools.Native, rsSql, ref rsResult, ref rsErr);
        }

        public static CEnum.ReturnCodes GetFieldValue(string rsSql, ref string rsValue, ref string rsErr)
        {
            return Code(moTools.GetSingleValue(rsSql, ref rsValue, ref rsErr));
        }

        public static CEnum.ReturnCodes GetFieldValue(string rsField, string rsTable, string rsWhere, ref string rsValue, ref string rsErr)
        {
            // Only eSuccess maps to SUCCESS; every other code becomes FAILURE.
            return moTools.GetFieldValue(rsField, rsTable, rsWhere, ref rsValue, ref rsErr) == Enumerators.ReturnCodes.eSuccess
                ? CEnum.ReturnCodes.SUCCESS : CEnum.ReturnCodes.FAILURE;
        }

        public static CEnum.ReturnCodes GetCount(string rsTable, string rsWhere, ref int riCount, ref string rsErr)
        {
            string sValue = string.Empty;
            // The count runs as a COUNT(*) field lookup on the table with the caller's WHERE text.
            CEnum.ReturnCodes eResult = GetFieldValue("COUNT(*)", rsTable, rsWhere, ref sValue, ref rsErr);
            // When TryParse fails it writes 0, so a failed lookup or a non-number leaves riCount
            // at 0. The return code still reports the failure.
            int.TryParse(sValue, out riCount);
            return eResult;
        }

        public static CEnum.ReturnCodes GetDate(ref string rsDate, ref string rsErr)
        {
            return Code(moTools.GetDate(ref rsDate, ref rsErr));
        }
    }
}
