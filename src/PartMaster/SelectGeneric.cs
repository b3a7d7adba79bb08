/*
 * Lets both import forms run several generic SELECTs at once. Each form forwards to
 * GenericSelect.Select with its own session, and that method builds one statement per FROM text,
 * runs them all together, and names each result table after its FROM text.
 */
namespace PartMaster
{
    using System;
    using System.Data;
    using Shared;

    public partial class frmBulkImport
    {
        private bool SelectGeneric(string[][] asColumns, string[] asFrom, string[] asQualifiers, ref DataSet roDs, ref string rsErr)
        {
            return GenericSelect.Select(oTools, asColumns, asFrom, asQualifiers, ref roDs, ref rsErr);
        }
    }

    public partial class frmExcelPartEdit
    {
        private bool SelectGeneric(string[][] asColumns, string[] asFrom, string[] asQualifiers, ref DataSet roDs, ref string rsErr)
        {
            return GenericSelect.Select(oTools, asColumns, asFrom, asQualifiers, ref roDs, ref rsErr);
        }
    }

    /// <summary>
    /// One SELECT per index: the columns of asColumns[i] from the FROM text asFrom[i] (which may carry
    /// joins, WHERE and ORDER BY), with asQualifiers[i] as WHERE when given. Each result is a table named
    /// after its FROM text.
    /// </summary>
    internal static class GenericSelect
    {
        internal static bool Select(Tools roTools, string[][] asColumns, string[] asFrom, string[] asQualifiers, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // asColumns needs an entry for every index of asFrom. A shorter array throws, and
                // the catch turns that into false.
                string[] asSql = new string[asFrom.Length];
                for (int i = 0; i < asFrom.Length; i++)
                {
                    // A qualifier is optional per index. A null array, a shorter array or an empty
                    // entry adds no WHERE.
                    string sWhere = asQualifiers != null && i < asQualifiers.Length && !string.IsNullOrEmpty(asQualifiers[i]) ? " WHERE " + asQualifiers[i] : string.Empty;
                    // For example, the columns {"part_id","part_no"}, the FROM text "part_master"
                    // and the qualifier "part_id = 5" give "*,SELECT part_id,part_no FROM
                    // part_master WHERE part_id = 5".
                    asSql[i] = "*,SELECT " + string.Join(",", asColumns[i]) + " FROM " + asFrom[i] + sWhere;
                }
                DataSet oDs = null;
                if (roTools.GetData(roTools.Native, asSql, ref oDs, ref rsErr) != 1)
                    return false;
                // Table i is named after FROM text i with its spaces trimmed. Callers find results
                // by that name, so this pairing depends on the tables coming back in statement
                // order.
                for (int i = 0; i < oDs.Tables.Count; i++)
                    oDs.Tables[i].TableName = asFrom[i].Trim();
                // roDs is replaced only on success. On failure the caller's DataSet is left as it
                // was.
                roDs = oDs;
                return true;
            }
            catch (Exception ex)
            {
                // Any exception becomes false, with its message in rsErr, and is also logged.
                rsErr = ex.Message;
                roTools.ErrorLog(ex.ToString(), ex.Message, "SelectGeneric", "GenericSelect", "PartMaster");
                return false;
            }
        }
    }
}
