using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using Shared;

namespace CustomProperties
{
    /// <summary>
    /// The custom characteristics of an object type and their values in CUSTOM_OBJECT_CHAR_DETAILS
    /// (one text column per CUSTOM_CHAR_MSTR.FIELD_NAME). DATA_TYPE 0 integer, 1 text, 2 decimal,
    /// 3 date; LOV_TYPE 1 = values from CUSTOM_LOV_MSTR. Values are stored as text: dates yyyy/MM/dd,
    /// numbers with a '.' point.
    /// </summary>
    internal static class CustomStore
    {
        public const string VALUE_TABLE = "custom_object_char_details";
        public const string STORED_DATE_FORMAT = "yyyy/MM/dd";
        private static readonly Regex oIdentifier = new Regex("^[A-Za-z_][A-Za-z0-9_]{0,62}$");

        /// <summary>True when the name can stand unquoted in SQL as a column of the value table.</summary>
        public static bool IsColumnName(string rsName)
        {
            return rsName != null && oIdentifier.IsMatch(rsName);
        }

        /// <summary>
        /// The characteristics of the object type at the genealogy node (and its ancestors), or of any
        /// node when riGenoKey is not positive: FIELD_NAME, CHAR_NAME, CHAR_ID, CLASS_ID, CLASS_NAME,
        /// DATA_TYPE, LOV_TYPE, FIELD_SIZE, DECIMAL_SIZE, IS_MANDATORY, IS_OBSOLETE, DEFAULT_VALUE,
        /// CHAR_VALUE (the default), TABLE_ID.
        /// </summary>
        public static int LoadChars(Tools roTools, int riGenoKey, int riObjectType, ref DataTable roTable, ref string rsErr)
        {
            DataSet oDs = null;
            int iRet;
            if (riGenoKey > 0)
                iRet = roTools.Query("SELECT * FROM get_custom_char_details($1, $2, $3) ORDER BY class_id, char_id",
                                     ref oDs, ref rsErr, riGenoKey, riObjectType, roTools.LoginName ?? string.Empty);
            else
                iRet = roTools.Query("SELECT DISTINCT ON (cc.class_id, cm.char_id)"
                                   + " cm.field_name, cm.char_name, cm.char_id, cc.class_id, cls.class_name, cm.data_type,"
                                   + " COALESCE(cm.lov_type, 0) AS lov_type, cm.field_size, cm.decimal_size,"
                                   + " COALESCE(cm.is_mandatory, 0) AS is_mandatory, COALESCE(cm.is_obsolete, 0) AS is_obsolete,"
                                   + " cm.default_value, cm.default_value AS char_value, cm.table_id"
                                   + " FROM custom_obj_type_class_link l"
                                   + " JOIN custom_class_char_mstr cc ON cc.class_id = l.class_id"
                                   + " JOIN custom_char_mstr cm ON cm.char_id = cc.char_id"
                                   + " LEFT JOIN custom_class_mstr cls ON cls.class_id = cc.class_id"
                                   + " WHERE l.obj_type = $1 ORDER BY cc.class_id, cm.char_id",
                                     ref oDs, ref rsErr, riObjectType);
            if (iRet != 1) return -1;
            roTable = oDs.Tables[0];
            oDs.Tables.Remove(roTable);
            roTable.TableName = "CUSTOM_CHAR";
            return 1;
        }

        /// <summary>The value columns of CUSTOM_OBJECT_CHAR_DETAILS (upper case) with their SQL types.</summary>
        public static int ValueColumns(Tools roTools, ref Dictionary<string, string> roColumns, ref string rsErr)
        {
            DataSet oDs = null;
            string sSql = "SELECT upper(a.attname)::varchar AS column_name, format_type(a.atttypid, a.atttypmod)::varchar AS column_type"
                        + " FROM pg_attribute a WHERE a.attrelid = $1::regclass AND a.attnum > 0 AND NOT a.attisdropped"
                        + " AND a.attname NOT IN ('object_id', 'object_type', 'object_rev_no')";
            if (roTools.Query(sSql, ref oDs, ref rsErr, VALUE_TABLE) != 1) return -1;
            roColumns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow oRow in oDs.Tables[0].Rows) roColumns[oRow["COLUMN_NAME"].ToString()] = oRow["COLUMN_TYPE"].ToString();
            return 1;
        }

        /// <summary>Adds the value columns that are still missing, as varchar; returns the columns then present.</summary>
        public static int EnsureColumns(Tools roTools, IEnumerable<string> raFields, ref Dictionary<string, string> roColumns, ref string rsErr)
        {
            if (ValueColumns(roTools, ref roColumns, ref rsErr) != 1) return -1;
            bool bAdded = false;
            foreach (string sField in raFields)
            {
                if (roColumns.ContainsKey(sField)) continue;
                if (!IsColumnName(sField))
                {
                    rsErr = "'" + sField + "' is not a valid field name for a custom characteristic.";
                    return -1;
                }
                DataSet oDs = null;
                if (roTools.Query("ALTER TABLE " + VALUE_TABLE + " ADD COLUMN IF NOT EXISTS " + sField.ToLowerInvariant() + " varchar", ref oDs, ref rsErr) != 1)
                    return -1;
                bAdded = true;
            }
            return bAdded ? ValueColumns(roTools, ref roColumns, ref rsErr) : 1;
        }

        public static int ToInt(object roValue)
        {
            int iValue;
            return roValue != null && roValue != DBNull.Value && int.TryParse(roValue.ToString().Trim(), out iValue) ? iValue : 0;
        }

        public static bool TryParseNumber(string rsText, out decimal rdValue)
        {
            return decimal.TryParse(rsText.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out rdValue)
                || decimal.TryParse(rsText.Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out rdValue);
        }

        /// <summary>Reads a date in the session's formats, the stored format, or the running culture.</summary>
        public static bool TryParseDate(Tools roTools, string rsText, out DateTime rdValue)
        {
            string sText = rsText.Trim();
            var aFormats = new List<string> { STORED_DATE_FORMAT, "yyyy/MM/dd HH:mm", "yyyy/MM/dd HH:mm:ss", "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss" };
            if (!string.IsNullOrEmpty(roTools.sLocalDateFormat)) aFormats.Insert(0, roTools.sLocalDateFormat);
            if (!string.IsNullOrEmpty(roTools.sLocalDateTimeFormat)) aFormats.Insert(1, roTools.sLocalDateTimeFormat);
            return DateTime.TryParseExact(sText, aFormats.ToArray(), CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out rdValue)
                || DateTime.TryParse(sText, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out rdValue)
                || DateTime.TryParse(sText, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out rdValue);
        }

        /// <summary>
        /// The text a characteristic value is stored as (null when blank); false with the reason when
        /// the value does not fit the characteristic (type, size).
        /// </summary>
        public static bool TryNormalize(Tools roTools, DataRow roChar, object roValue, out string rsStored, out string rsReason)
        {
            rsStored = null;
            rsReason = null;
            string sText = roValue == null || roValue == DBNull.Value ? string.Empty
                         : roValue is DateTime ? ((DateTime)roValue).ToString(STORED_DATE_FORMAT, CultureInfo.InvariantCulture)
                         : Convert.ToString(roValue, CultureInfo.InvariantCulture).Trim();
            if (sText.Length == 0) return true;
            int iDataType = ToInt(roChar["DATA_TYPE"]);
            int iSize = roChar.Table.Columns.Contains("FIELD_SIZE") ? ToInt(roChar["FIELD_SIZE"]) : 0;
            bool bLov = roChar.Table.Columns.Contains("LOV_TYPE") && ToInt(roChar["LOV_TYPE"]) == 1;
            string sName = roChar["CHAR_NAME"].ToString();
            if (!bLov && (iDataType == 0 || iDataType == 2))
            {
                decimal dValue;
                if (!TryParseNumber(sText, out dValue))
                {
                    rsReason = "The value of '" + sName + "' must be a number.";
                    return false;
                }
                if (iDataType == 0 && dValue != decimal.Truncate(dValue))
                {
                    rsReason = "The value of '" + sName + "' must be a whole number.";
                    return false;
                }
                rsStored = dValue.ToString(CultureInfo.InvariantCulture);
                return true;
            }
            if (!bLov && iDataType == 3)
            {
                DateTime dtValue;
                if (!TryParseDate(roTools, sText, out dtValue))
                {
                    rsReason = "The value of '" + sName + "' must be a date.";
                    return false;
                }
                rsStored = dtValue.ToString(STORED_DATE_FORMAT, CultureInfo.InvariantCulture);
                return true;
            }
            if (!bLov && iSize > 0 && sText.Length > iSize)
            {
                rsReason = "The value of '" + sName + "' may have at most " + iSize + " characters.";
                return false;
            }
            rsStored = sText;
            return true;
        }

        /// <summary>A stored value as the user reads it: dates in the session's date format.</summary>
        public static string ForDisplay(Tools roTools, DataRow roChar, object roValue)
        {
            string sText = roValue == null || roValue == DBNull.Value ? string.Empty : roValue.ToString();
            DateTime dtValue;
            if (sText.Length > 0 && ToInt(roChar["DATA_TYPE"]) == 3 && TryParseDate(roTools, sText, out dtValue))
                return dtValue.ToString(string.IsNullOrEmpty(roTools.sLocalDateFormat) ? STORED_DATE_FORMAT : roTools.sLocalDateFormat, CultureInfo.InvariantCulture);
            return sText;
        }

        /// <summary>The key column of the object the values belong to, in the part / document search statements.</summary>
        public static string ObjectKey(int riObjectType)
        {
            switch (riObjectType)
            {
                case 2: return "PART_MASTER.PART_ID";
                case 0: return "DOC_INFO.IDOC_ID";
                default: return null;
            }
        }

        /// <summary>The table and key of an object type, to read its current revision and genealogy.</summary>
        public static bool ObjectTable(int riObjectType, out string rsTable, out string rsKey)
        {
            rsTable = riObjectType == 2 ? "part_master" : riObjectType == 0 ? "doc_info" : null;
            rsKey = riObjectType == 2 ? "part_id" : riObjectType == 0 ? "idoc_id" : null;
            return rsTable != null;
        }
    }
}
