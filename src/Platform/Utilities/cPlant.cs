/*
 * Reads and writes one row of per-plant attribute values for an object, where each attribute is
 * its own column of OBJECT_ATTRIBUTE_VALUES. GetAttributeValues lists the visible ATTRIBUTE_MASTER
 * rows and fills each row's CHAR_VALUE from the matching column of the object's row, if there is
 * one. SaveAttributeValues turns the rows back into a name-to-value map and hands it to
 * WriteAttributeValues, which builds a single upsert from the names that have a column. The row is
 * keyed by object id, object type, revision and plant, and both public methods turn any exception
 * into -1 with the message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Shared;

namespace Utilities
{
    /// <summary>Plant-specific attribute values of objects: OBJECT_ATTRIBUTE_VALUES, one value column per ATTRIBUTE_MASTER.ATTRIBUTE_NAME.</summary>
    public class cPlant
    {
        private Tools oTools;

        public cPlant(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Every attribute (ATTRIBUTE_NAME, ATTRIBUTE_ID, ATTRIBUTE_LABEL, DATA_TYPE, DECIMAL_SIZE, FIELD_SIZE, LOV_TYPE,
        /// MANDATORY, DEFAULT_VALUE) with the object's value in the plant at that revision as CHAR_VALUE. Returns 1 or -1.
        /// </summary>
        public int GetAttributeValues(int riObjectId, int riObjectType, int riRevNo, int riPlantId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // CHAR_VALUE is selected as a NULL varchar so every attribute row has a text
                // column to fill. Copy gives a table that belongs to no DataSet, which this method
                // can rename and add to its own DataSet.
                DataTable oAttributes = DbHelp.Table(oTools,
                    "SELECT ATTRIBUTE_NAME, ATTRIBUTE_ID, ATTRIBUTE_LABEL, DATA_TYPE, COALESCE(DECIMAL_SIZE, 0) AS DECIMAL_SIZE, COALESCE(FIELD_SIZE, 0) AS FIELD_SIZE"
                    + ", COALESCE(LOV_TYPE, 0) AS LOV_TYPE, COALESCE(MANDATORY, 0) AS MANDATORY, DEFAULT_VALUE, NULL::varchar AS CHAR_VALUE"
                    + " FROM attribute_master WHERE COALESCE(visible, 1) <> 0 ORDER BY attribute_id").Copy();
                oAttributes.TableName = "ATTRIBUTES";
                DataTable oValues = DbHelp.Table(oTools,
                    "SELECT * FROM object_attribute_values WHERE object_id = $1 AND object_type = $2 AND object_rev_no = $3 AND plant_id = $4", riObjectId, riObjectType, riRevNo, riPlantId);
                // The four key columns are the conflict target of the upsert below, so at most one
                // row matches and only Rows[0] is read. With no row, every CHAR_VALUE stays null.
                if (oValues.Rows.Count > 0)
                    foreach (DataRow oRow in oAttributes.Rows)
                    {
                        string sName = DbHelp.Text(oRow["ATTRIBUTE_NAME"]);
                        // An attribute with no column of its name, or with a null in that column,
                        // keeps a null CHAR_VALUE.
                        if (!oValues.Columns.Contains(sName) || oValues.Rows[0][sName] == DBNull.Value) continue;
                        object oValue = oValues.Rows[0][sName];
                        // Date-time values are formatted with the invariant culture as
                        // year/month/day and a 24-hour hours:minutes, the same pattern the
                        // value-list dialog shows. Other types use their own ToString.
                        oRow["CHAR_VALUE"] = oValue is DateTime ? ((DateTime)oValue).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.InvariantCulture) : oValue.ToString();
                    }
                // Marks the filled rows as unchanged, so later edits to CHAR_VALUE show up as
                // Modified rather than the fill itself.
                oAttributes.AcceptChanges();
                roDs = new DataSet();
                roDs.Tables.Add(oAttributes);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetAttributeValues", "cPlant", "Utilities");
                return -1;
            }
        }

        /// <summary>Saves the CHAR_VALUE of each ATTRIBUTE_NAME row as the object's attribute values in the plant at that revision. Returns 1 or -1.</summary>
        public int SaveAttributeValues(int riObjectId, int riObjectType, int riRevNo, int riPlantId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // A null or table-less DataSet counts as nothing to save and returns 1 without
                // touching the database.
                if (roDs == null || roDs.Tables.Count == 0) return 1;
                // The keys ignore case, so two rows whose names differ only in case collapse into
                // one entry, and the later row's value wins.
                var oValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                // Deleted rows are skipped because their current values can't be read, and rows
                // without a name are skipped as well.
                foreach (DataRow oRow in roDs.Tables[0].Rows)
                    if (oRow.RowState != DataRowState.Deleted && DbHelp.Text(oRow["ATTRIBUTE_NAME"]).Length > 0)
                        oValues[DbHelp.Text(oRow["ATTRIBUTE_NAME"])] = oRow["CHAR_VALUE"];
                WriteAttributeValues(oTools, riObjectId, riObjectType, riRevNo, riPlantId, oValues);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "SaveAttributeValues", "cPlant", "Utilities");
                return -1;
            }
        }

        /// <summary>Upserts the OBJECT_ATTRIBUTE_VALUES row of (object, type, revision, plant) with the given attribute values; names without a value column are logged and skipped.</summary>
        internal static void WriteAttributeValues(Tools roDb, int riObjectId, int riObjectType, int riRevNo, int riPlantId, Dictionary<string, object> roValues)
        {
            // The table's columns are read on every call. They are looked up below by the trimmed,
            // lower-cased attribute name.
            Dictionary<string, string> oTypes = DbHelp.ColumnTypes(roDb, "object_attribute_values");
            // The four key values take $1 to $4, so the first value column gets $5.
            var oArgs = new List<object> { riObjectId, riObjectType, riRevNo, riPlantId };
            var oColumns = new List<string>();
            foreach (KeyValuePair<string, object> oPair in roValues)
            {
                string sColumn = oPair.Key.Trim().ToLowerInvariant();
                // Names with no column, or names that would overwrite a key column, are logged and
                // left out instead of failing the whole save.
                if (!oTypes.ContainsKey(sColumn) || new[] { "object_id", "object_type", "object_rev_no", "plant_id" }.Contains(sColumn))
                {
                    roDb.ErrorLog("The attribute " + oPair.Key + " has no value column in OBJECT_ATTRIBUTE_VALUES.", "Attribute not saved", "WriteAttributeValues", "cPlant", "Utilities");
                    continue;
                }
                // A value whose text is empty is stored as NULL. Strings go through Unescape, and
                // other values are passed unchanged to ToDb along with the column's type.
                object oValue = DbHelp.Text(oPair.Value).Length == 0 ? DBNull.Value : oPair.Value is string ? DbHelp.Unescape(oPair.Value) : oPair.Value;
                oArgs.Add(DbHelp.ToDb(oValue, oTypes[sColumn], oPair.Key));
                // oArgs and oColumns grow in step, so the column at index i pairs with parameter
                // $(i + 5).
                oColumns.Add(DbHelp.Ident(sColumn));
            }
            // Example: values for Colour and Weight give columns (object_id, object_type,
            // object_rev_no, plant_id, colour, weight), VALUES ($1 … $6) and DO UPDATE SET colour
            // = EXCLUDED.colour, weight = EXCLUDED.weight. Columns that are not listed keep their
            // stored values. With no usable names the statement becomes DO NOTHING, which still
            // inserts the key row when it is missing.
            string sInsert = "INSERT INTO object_attribute_values (object_id, object_type, object_rev_no, plant_id"
                + string.Concat(oColumns.Select(c => ", " + c)) + ") VALUES ($1, $2, $3, $4" + string.Concat(oColumns.Select((c, i) => ", $" + (i + 5))) + ")"
                + " ON CONFLICT (object_id, object_type, object_rev_no, plant_id) DO "
                + (oColumns.Count == 0 ? "NOTHING" : "UPDATE SET " + string.Join(", ", oColumns.Select(c => c + " = EXCLUDED." + c)));
            DbHelp.Exec(roDb, sInsert, oArgs.ToArray());
        }
    }
}
