using System;
using System.Collections.Generic;
using System.Data;
using Shared;

namespace CustomProperties
{
    /// <summary>Checks on custom characteristics entered by the user.</summary>
    public class Functions
    {
        private readonly Tools oTools;

        public Functions(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Checks the custom search criteria of table 0 (CHAR_NAME, CHAR_VALUE, DATA_TYPE, FIELD_SIZE,
        /// LOV_TYPE): numbers, dates, text length. 1 when they fit, 0 with the reasons in rsErr, -1 on error.
        /// </summary>
        public int ValidateCustomPropertiesForSearch(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                if (roDs == null || roDs.Tables.Count == 0) return 1;
                DataTable oChars = roDs.Tables[0];
                if (!oChars.Columns.Contains("CHAR_VALUE") || !oChars.Columns.Contains("DATA_TYPE")) return 1;
                var aErrors = new List<string>();
                foreach (DataRow oRow in oChars.Rows)
                {
                    if (oRow.RowState == DataRowState.Deleted) continue;
                    string sStored, sReason;
                    if (!CustomStore.TryNormalize(oTools, oRow, oRow["CHAR_VALUE"], out sStored, out sReason)) aErrors.Add(sReason);
                }
                if (aErrors.Count == 0) return 1;
                rsErr = string.Join(Environment.NewLine, aErrors.ToArray());
                return 0;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "ValidateCustomPropertiesForSearch", "Functions", "CustomProperties");
                return -1;
            }
        }
    }
}
