/*
 * Handles the custom characteristics of objects: which characteristics a genealogy node's object
 * type has, the values an object has at a revision, and how those values are searched and saved.
 * Table 0 of a DataSet carries one row per characteristic between calls. GetCustomChar returns
 * blank rows as a search form, CollectingCustomLovs stores list picks beside them, and
 * GetSearchString turns both into a join and a filter. ShowCustomCharValues fills the values and
 * can show the dialog and call SaveCustomChar; ReviseCustomChar carries values forward to a new
 * revision. Every database call and error log goes through the shared Tools, and each public
 * method returns -1 through Fail on an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Shared;

namespace CustomProperties
{
    /// <summary>
    /// Custom characteristics of objects: the list of a genealogy node, their values per object and
    /// revision (CUSTOM_OBJECT_CHAR_DETAILS), the editing dialog, and the search fragments.
    /// </summary>
    public class Custom
    {
        /// <summary>
        /// The Tools given to the constructor; every query, statement, SQL quoting and error log of
        /// this class goes through it.
        /// </summary>
        private readonly Tools oTools;

        /// <summary>True: ShowCustomCharValues shows only the characteristics of odsWf (the workflow stage's).</summary>
        public bool IsForWorkflow { get; set; }

        /// <summary>The workflow stage's characteristics (tables with CHAR_ID, FIELD_NAME, IS_MANDATORY) for IsForWorkflow.</summary>
        public DataSet odsWf { get; set; }

        /// <summary>False: ShowCustomCharValues only reads the values into its DataSet, without the dialog.</summary>
        public bool OpenShowDialogue { get; set; }

        /// <summary>
        /// Only the reference is kept. OpenShowDialogue starts true, so ShowCustomCharValues shows
        /// the dialog unless a caller turns it off.
        /// </summary>
        public Custom(ref Tools roTools)
        {
            oTools = roTools;
            OpenShowDialogue = true;
        }

        /// <summary>
        /// The characteristics (not obsolete) of the object type at a genealogy node, blank, as search
        /// criteria: CHAR_NAME, CHAR_VALUE, DATA_TYPE, FIELD_SIZE, CLASS_ID, CLASS_NAME, CHAR_ID, LOV_TYPE, FIELD_NAME, ...
        /// </summary>
        public int GetCustomChar(int riGenoKey, int riObjectType, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataTable oChars = null;
                // Any result other than 1 is a failure, passed on as -1 with rsErr as the load
                // left it.
                if (CustomStore.LoadChars(oTools, riGenoKey, riObjectType, ref oChars, ref rsErr) != 1) return -1;
                // The loop runs backwards so that RemoveAt does not shift rows not yet visited;
                // going forward, removing row 2 would skip the row that moves into its place.
                for (int i = oChars.Rows.Count - 1; i >= 0; i--)
                {
                    // Kept rows get a blank CHAR_VALUE, so the table serves as an empty form for
                    // search criteria.
                    if (CustomStore.ToInt(oChars.Rows[i]["IS_OBSOLETE"]) == 1) oChars.Rows.RemoveAt(i);
                    else oChars.Rows[i]["CHAR_VALUE"] = DBNull.Value;
                }
                // Commits the removals and blanks, so values the user enters later are the only
                // pending changes.
                oChars.AcceptChanges();
                roDs = new DataSet();
                roDs.Tables.Add(oChars);
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex, "GetCustomChar", ref rsErr);
            }
        }

        /// <summary>
        /// The custom criteria of table 0 (rows with a CHAR_VALUE; LOV picks in table CHAR_LOV with
        /// LOGIC 0 = any, 1 = all) as T-SQL for the object search: rsJoin joins the values (alias
        /// CUS_SRCH) to the object's latest revision, rsFilter starts with " AND ". Both empty without
        /// criteria. rsCategory: the classes searched in. 1, or -1 with the error.
        /// </summary>
        public int GetSearchString(int riObjectType, ref DataSet roDs, ref string rsJoin, ref string rsFilter, ref string rsCategory, ref string rsErr)
        {
            try
            {
                // All three outputs are cleared first, so every early return leaves them empty.
                rsJoin = string.Empty;
                rsFilter = string.Empty;
                rsCategory = string.Empty;
                // A missing or empty DataSet means no criteria, which still counts as success.
                if (roDs == null || roDs.Tables.Count == 0) return 1;
                string sObjectKey = CustomStore.ObjectKey(riObjectType);
                // A type without an object key column cannot be joined; the exception reaches Fail
                // and gives -1.
                if (sObjectKey == null) throw new Exception("Custom properties cannot be searched for object type " + riObjectType + ".");

                DataTable oChars = roDs.Tables[0];
                // CHAR_LOV is used only when it is a table other than table 0, so the
                // characteristics table is never read as a pick table.
                DataTable oLov = roDs.Tables.Contains("CHAR_LOV") && roDs.Tables["CHAR_LOV"] != oChars ? roDs.Tables["CHAR_LOV"] : null;
                Dictionary<string, string> oColumns = null;
                // oColumns holds the columns of the value table, keyed by field name; a field
                // outside it has no stored values.
                if (CustomStore.ValueColumns(oTools, ref oColumns, ref rsErr) != 1) return -1;

                var aConditions = new List<string>();
                var aClasses = new List<string>();
                foreach (DataRow oRow in oChars.Rows)
                {
                    // Deleted rows are skipped because reading their fields would throw.
                    if (oRow.RowState == DataRowState.Deleted) continue;
                    string sValue = oRow["CHAR_VALUE"] == DBNull.Value ? string.Empty : oRow["CHAR_VALUE"].ToString().Trim();
                    if (sValue.Length == 0) continue;
                    string sField = oRow["FIELD_NAME"].ToString().Trim();
                    string sCondition;
                    // IsColumnName must accept the field before it is pasted into SQL. Because the
                    // conditions are ANDed, "1 = 0" makes the whole search return nothing, not
                    // fail.
                    if (!CustomStore.IsColumnName(sField) || !oColumns.ContainsKey(sField))
                        sCondition = "1 = 0";   // no object has a value for it yet
                    else
                        sCondition = Condition(oRow, "CUS_SRCH." + sField.ToUpperInvariant(), sValue, oLov);
                    aConditions.Add(sCondition);
                    // The class name is used if the column exists, else the class id; each class
                    // is listed once, in first-seen order.
                    string sClass = oChars.Columns.Contains("CLASS_NAME") ? oRow["CLASS_NAME"].ToString() : oRow["CLASS_ID"].ToString();
                    if (sClass.Length > 0 && !aClasses.Contains(sClass)) aClasses.Add(sClass);
                }
                // When every row is blank there is no join and no filter, and the outputs stay
                // empty.
                if (aConditions.Count == 0) return 1;

                // The join keeps only the values of the object's highest revision in the value
                // table. For example, an object with value rows at revisions 1 and 2 is matched
                // only on revision 2's values.
                rsJoin = " INNER JOIN CUSTOM_OBJECT_CHAR_DETAILS CUS_SRCH ON CUS_SRCH.OBJECT_ID = " + sObjectKey
                       + " AND CUS_SRCH.OBJECT_TYPE = " + riObjectType
                       + " AND CUS_SRCH.OBJECT_REV_NO = (SELECT MAX(CUS_REV.OBJECT_REV_NO) FROM CUSTOM_OBJECT_CHAR_DETAILS CUS_REV"
                       + " WHERE CUS_REV.OBJECT_ID = " + sObjectKey + " AND CUS_REV.OBJECT_TYPE = " + riObjectType + ") ";
                // All conditions are ANDed, so an object must meet every criterion; two criteria A
                // and B give " AND (A AND B) ".
                rsFilter = " AND (" + string.Join(" AND ", aConditions.ToArray()) + ") ";
                // rsCategory is a comma-separated list of the classes collected above.
                rsCategory = string.Join(",", aClasses.ToArray());
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex, "GetSearchString", ref rsErr);
            }
        }

        /// <summary>One characteristic's criterion on its value column (T-SQL; user values quoted with CompileSQL).</summary>
        private string Condition(DataRow roChar, string rsColumn, string rsValue, DataTable roLov)
        {
            // DATA_TYPE chooses the comparison: 0 or 2 numeric, 3 date, anything else a text
            // prefix. An LOV characteristic is handled first and overrides this.
            int iDataType = CustomStore.ToInt(roChar["DATA_TYPE"]);
            // Without a LOV_TYPE column, no characteristic is treated as a list.
            bool bLov = roChar.Table.Columns.Contains("LOV_TYPE") && CustomStore.ToInt(roChar["LOV_TYPE"]) == 1;
            if (bLov)
            {
                // The picks of the LOV dialog, else the shown text "A||B" (any) or "A&&B" (all).
                var aValues = new List<string>();
                bool bAll = false;
                int iCharId = CustomStore.ToInt(roChar["CHAR_ID"]);
                // Picks are read only when the table has both CHAR_ID and LOV_VALUE.
                if (roLov != null && roLov.Columns.Contains("CHAR_ID") && roLov.Columns.Contains("LOV_VALUE"))
                    foreach (DataRow oPick in roLov.Rows)
                    {
                        // Only picks with this characteristic's CHAR_ID apply.
                        if (oPick.RowState == DataRowState.Deleted || CustomStore.ToInt(oPick["CHAR_ID"]) != iCharId) continue;
                        if (oPick["LOV_VALUE"].ToString().Trim().Length > 0) aValues.Add(oPick["LOV_VALUE"].ToString().Trim());
                        // Each matching pick overwrites bAll, so the LOGIC of the last one
                        // decides.
                        if (roLov.Columns.Contains("LOGIC")) bAll = oPick["LOGIC"].ToString().Trim() == "1";
                    }
                // Without picks, the text is split. "Red&&Blue" gives Red AND Blue. Any "&&" makes
                // every part ANDed, so "Red||Blue&&Green" ANDs all three.
                if (aValues.Count == 0)
                {
                    bAll = rsValue.Contains("&&");
                    foreach (string sPart in rsValue.Split(new[] { "||", "&&" }, StringSplitOptions.RemoveEmptyEntries))
                        if (sPart.Trim().Length > 0) aValues.Add(sPart.Trim());
                }
                var aParts = new List<string>();
                foreach (string sLov in aValues)
                {
                    // An object's LOV value holds its picks joined by ','.
                    string sText = oTools.CompileSQL(sLov);
                    // The four patterns match the value alone, first, last or in the middle of the
                    // list. "Red" matches "Red", "Red,Blue", "Blue,Red" and "Blue,Red,Green", but
                    // not "Redwood".
                    aParts.Add("(" + rsColumn + " LIKE '" + sText + "' OR " + rsColumn + " LIKE '" + sText + ",%' OR "
                             + rsColumn + " LIKE '%," + sText + "' OR " + rsColumn + " LIKE '%," + sText + ",%')");
                }
                // No values gives "1 = 1", which leaves this characteristic unrestricted.
                return aParts.Count == 0 ? "1 = 1" : "(" + string.Join(bAll ? " AND " : " OR ", aParts.ToArray()) + ")";
            }
            if (iDataType == 0 || iDataType == 2)
            {
                decimal dValue;
                // A criterion that does not parse as a number gives "1 = 0", so nothing matches.
                if (!CustomStore.TryParseNumber(rsValue, out dValue)) return "1 = 0";
                // Only values made of digits, '.' and '-' are cast, so text in the column cannot fail the search.
                return "(CASE WHEN LTRIM(RTRIM(TRANSLATE(ISNULL(" + rsColumn + ", 'x'), '0123456789.-', '            '))) = ''"
                     + " THEN CAST(NULLIF(LTRIM(RTRIM(" + rsColumn + ")), '') AS DECIMAL(38, 10)) END) = "
                     + dValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            if (iDataType == 3)
            {
                DateTime dtValue;
                if (!CustomStore.TryParseDate(oTools, rsValue, out dtValue)) return "1 = 0";
                // Matches stored text that begins with the date written in STORED_DATE_FORMAT; a
                // date that does not parse matches nothing.
                return rsColumn + " LIKE '" + dtValue.ToString(CustomStore.STORED_DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture) + "%'";
            }
            // Other types match stored text that begins with the value, quoted by CompileSQL.
            return rsColumn + " LIKE '" + oTools.CompileSQL(rsValue) + "%'";
        }

        /// <summary>
        /// Keeps the LOV values picked for a characteristic in table 0 of roDsLov (CHAR_LOV: CHAR_ID,
        /// LOV_VALUE, LOGIC), replacing its earlier picks; no picks clears them. 1, or -1 with the error.
        /// </summary>
        public int CollectingCustomLovs(ref DataSet roDsLov, DataSet roDsPicked, int riCharId, bool rbForSearch, ref string rsErr)
        {
            try
            {
                // A null DataSet is created here; because it is passed by ref, the caller gets it
                // back.
                if (roDsLov == null) roDsLov = new DataSet();
                // The first table is used whatever its name. A new one is named CHAR_LOV, the name
                // GetSearchString looks for.
                DataTable oLov = roDsLov.Tables.Count > 0 ? roDsLov.Tables[0] : roDsLov.Tables.Add("CHAR_LOV");
                // Missing columns are added, so both new and supplied tables take the three-value
                // Rows.Add below.
                if (!oLov.Columns.Contains("CHAR_ID")) oLov.Columns.Add("CHAR_ID", typeof(int));
                if (!oLov.Columns.Contains("LOV_VALUE")) oLov.Columns.Add("LOV_VALUE", typeof(string));
                if (!oLov.Columns.Contains("LOGIC")) oLov.Columns.Add("LOGIC", typeof(string));

                // Removes this characteristic's earlier picks, going backwards so RemoveAt skips
                // none.
                for (int i = oLov.Rows.Count - 1; i >= 0; i--)
                    if (oLov.Rows[i].RowState != DataRowState.Deleted && CustomStore.ToInt(oLov.Rows[i]["CHAR_ID"]) == riCharId)
                        oLov.Rows.RemoveAt(i);

                if (roDsPicked != null && roDsPicked.Tables.Count > 0)
                {
                    DataTable oPicked = roDsPicked.Tables[0];
                    foreach (DataRow oRow in oPicked.Rows)
                    {
                        // Without a LOV_VALUE column in the picked table, no row is added.
                        if (oRow.RowState == DataRowState.Deleted || !oPicked.Columns.Contains("LOV_VALUE")) continue;
                        // LOGIC "1" is kept only for a search; for anything else every pick is
                        // stored with "0".
                        string sLogic = rbForSearch && oPicked.Columns.Contains("LOGIC") && oRow["LOGIC"].ToString().Trim() == "1" ? "1" : "0";
                        // The values fill the columns by position, in table column order.
                        oLov.Rows.Add(riCharId, oRow["LOV_VALUE"].ToString(), sLogic);
                    }
                }
                // Commits the added rows as unchanged.
                oLov.AcceptChanges();
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex, "CollectingCustomLovs", ref rsErr);
            }
        }

        /// <summary>
        /// Reads the characteristics of the genealogy node (the object's own node when riGenoKey is not
        /// positive) with the object's values at the revision (or the latest one before) into table 0
        /// of roDs, in the shape of GET_CUSTOM_CHAR_DETAILS. With OpenShowDialogue the dialog shows them
        /// (only odsWf's when IsForWorkflow), editable when rbEdit; OK saves them when riSave is 1.
        /// riShowClass 1 shows the class column; rbMandatoryOnly shows only mandatory ones.
        /// 1 on success, 0 when the dialog is cancelled, -1 on error.
        /// </summary>
        public int ShowCustomCharValues(int riGenoKey, int riObjectId, int riObjectType, int riRevNo, ref DataSet roDs,
                                        int riShowClass, int riSave, bool rbEdit, ref string rsErr, bool rbMandatoryOnly)
        {
            try
            {
                string sTable, sKey;
                // When riGenoKey is not positive, the object's own node is read from its table.
                // Types without a table keep the given key.
                int iGenoKey = riGenoKey;
                if (iGenoKey <= 0 && CustomStore.ObjectTable(riObjectType, out sTable, out sKey))
                {
                    DataSet oDsObject = null;
                    if (oTools.Query("SELECT geno_key FROM " + sTable + " WHERE " + sKey + " = $1", ref oDsObject, ref rsErr, riObjectId) != 1) return -1;
                    // If no row is found for the object, the given key stays.
                    if (oDsObject.Tables[0].Rows.Count > 0) iGenoKey = CustomStore.ToInt(oDsObject.Tables[0].Rows[0][0]);
                }
                DataTable oChars = null;
                if (CustomStore.LoadChars(oTools, iGenoKey, riObjectType, ref oChars, ref rsErr) != 1) return -1;

                DataSet oDsValues = null;
                // Reads the latest value row at or below riRevNo. With rows at revisions 1 and 3,
                // riRevNo 2 reads revision 1. Below the earliest revision, no row is found.
                if (oTools.Query("SELECT * FROM " + CustomStore.VALUE_TABLE + " WHERE object_id = $1 AND object_type = $2 AND object_rev_no <= $3"
                               + " ORDER BY object_rev_no DESC LIMIT 1", ref oDsValues, ref rsErr, riObjectId, riObjectType, riRevNo) != 1)
                    return -1;
                DataRow oValues = oDsValues.Tables[0].Rows.Count > 0 ? oDsValues.Tables[0].Rows[0] : null;
                // Without a value row, CHAR_VALUE stays as LoadChars returned it.
                if (oValues != null)
                    foreach (DataRow oChar in oChars.Rows)
                    {
                        string sField = oChar["FIELD_NAME"].ToString();
                        // A NULL in an existing column becomes empty text, because DBNull's
                        // ToString is empty; a field with no column becomes DBNull.
                        oChar["CHAR_VALUE"] = oValues.Table.Columns.Contains(sField) ? oValues[sField].ToString() : (object)DBNull.Value;
                    }
                oChars.AcceptChanges();
                roDs = new DataSet();
                roDs.Tables.Add(oChars);
                // Without the dialog, the method returns here with roDs filled.
                if (!OpenShowDialogue) return 1;

                // The rows the dialog shows, with the workflow stage's mandatory flags.
                var oShown = new List<DataRow>();
                var oMandatory = new HashSet<int>();
                var oWfChars = new HashSet<int>();
                // Rows from every table of odsWf count; a stage's IS_MANDATORY flag makes the
                // characteristic mandatory even if its own flag is not set.
                if (IsForWorkflow && odsWf != null)
                    foreach (DataTable oWf in odsWf.Tables)
                        foreach (DataRow oRow in oWf.Rows)
                        {
                            oWfChars.Add(CustomStore.ToInt(oRow["CHAR_ID"]));
                            if (oWf.Columns.Contains("IS_MANDATORY") && CustomStore.ToInt(oRow["IS_MANDATORY"]) == 1) oMandatory.Add(CustomStore.ToInt(oRow["CHAR_ID"]));
                        }
                foreach (DataRow oChar in oChars.Rows)
                {
                    int iCharId = CustomStore.ToInt(oChar["CHAR_ID"]);
                    // Obsolete characteristics are never shown.
                    if (CustomStore.ToInt(oChar["IS_OBSOLETE"]) == 1) continue;
                    if (IsForWorkflow && !oWfChars.Contains(iCharId)) continue;
                    bool bMandatory = CustomStore.ToInt(oChar["IS_MANDATORY"]) == 1 || oMandatory.Contains(iCharId);
                    if (rbMandatoryOnly && !bMandatory) continue;
                    // oMandatory also gets the shown characteristics that are mandatory by their
                    // own flag, and the dialog receives it.
                    if (bMandatory) oMandatory.Add(iCharId);
                    oShown.Add(oChar);
                }
                // With nothing to show, an information box appears and the result is 1, although
                // rsErr is set.
                if (oShown.Count == 0)
                {
                    rsErr = "There are no custom properties to show.";
                    MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return 1;
                }

                // oShown holds the same DataRow objects as roDs's table, and SaveCustomChar later
                // reads roDs.
                using (var oDialog = new frmCustomValues(oTools, oShown, oMandatory, rbEdit, riShowClass == 1))
                {
                    if (oDialog.ShowDialog() != DialogResult.OK)
                    {
                        rsErr = "The custom properties were not saved.";
                        // A cancel gives 0 only in edit mode; a view-only dialog closing this way
                        // still gives 1.
                        return rbEdit ? 0 : 1;
                    }
                }
                // Values are saved only when editing with riSave 1; otherwise roDs goes back to
                // the caller as it is.
                if (!rbEdit || riSave != 1) return 1;
                return SaveCustomChar(riObjectId, riObjectType, riRevNo, ref roDs, ref rsErr);
            }
            catch (Exception ex)
            {
                return Fail(ex, "ShowCustomCharValues", ref rsErr);
            }
        }

        /// <summary>
        /// Saves the CHAR_VALUE of each FIELD_NAME row of table 0 as the object's values at the revision
        /// (CUSTOM_OBJECT_CHAR_DETAILS, inserted or updated); blank values become NULL. 1, or -1 with the error.
        /// </summary>
        public int SaveCustomChar(int riObjectId, int riObjectType, int riRevNo, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // With nothing to save, the result is 1.
                if (roDs == null || roDs.Tables.Count == 0 || roDs.Tables[0].Rows.Count == 0) return 1;
                DataTable oChars = roDs.Tables[0];
                // The value column can be CHAR_VALUE or VALUE; CHAR_VALUE wins when both exist.
                string sValueColumn = oChars.Columns.Contains("CHAR_VALUE") ? "CHAR_VALUE" : "VALUE";
                // Field names are compared without case, so fields that differ only in case
                // collapse, and the last row wins.
                var oValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                var aErrors = new List<string>();
                foreach (DataRow oRow in oChars.Rows)
                {
                    if (oRow.RowState == DataRowState.Deleted) continue;
                    string sField = oRow["FIELD_NAME"].ToString().Trim();
                    if (sField.Length == 0) continue;
                    string sStored, sReason;
                    // Every failed value adds its reason, so a single exception reports them all
                    // and nothing is written.
                    if (!CustomStore.TryNormalize(oTools, oRow, oRow[sValueColumn], out sStored, out sReason)) aErrors.Add(sReason);
                    oValues[sField] = sStored;
                }
                if (aErrors.Count > 0) throw new Exception(string.Join(Environment.NewLine, aErrors.ToArray()));
                if (oValues.Count == 0) return 1;

                Dictionary<string, string> oColumns = null;
                // oColumns maps each field to the SQL type its column is cast to below.
                if (CustomStore.EnsureColumns(oTools, oValues.Keys, ref oColumns, ref rsErr) != 1) return -1;

                var sColumns = new StringBuilder("object_id, object_type, object_rev_no");
                // Parameters $1 to $3 are the key; each value's number is the count of aArgs after
                // it is added, so the first field is $4 and the next $5.
                var sParams = new StringBuilder("$1, $2, $3");
                var sUpdate = new StringBuilder();
                var aArgs = new List<object> { riObjectId, riObjectType, riRevNo };
                foreach (KeyValuePair<string, string> oValue in oValues)
                {
                    string sColumn = oValue.Key.ToLowerInvariant();
                    aArgs.Add(oValue.Value);
                    sColumns.Append(", ").Append(sColumn);
                    // Each value is sent as text and cast to its column's type.
                    sParams.Append(", CAST($").Append(aArgs.Count).Append("::text AS ").Append(oColumns[oValue.Key]).Append(")");
                    sUpdate.Append(sUpdate.Length > 0 ? ", " : string.Empty).Append(sColumn).Append(" = EXCLUDED.").Append(sColumn);
                }
                // Inserts, or updates the row with the same key triple. Only the listed columns
                // change, so the other columns of an existing row keep their values.
                string sSql = "INSERT INTO " + CustomStore.VALUE_TABLE + " (" + sColumns + ") VALUES (" + sParams + ")"
                            + " ON CONFLICT (object_id, object_type, object_rev_no) DO UPDATE SET " + sUpdate;
                // Any negative result from Execute is a failure.
                if (oTools.Execute(sSql, ref rsErr, aArgs.ToArray()) < 0) return -1;
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex, "SaveCustomChar", ref rsErr);
            }
        }

        /// <summary>
        /// After the object got a new revision: copies its values of the latest earlier revision to the
        /// current one (unless that revision has values already). 1, or -1 with the error.
        /// </summary>
        public int ReviseCustomChar(int riObjectId, int riObjectType, ref string rsErr)
        {
            try
            {
                string sTable, sKey;
                // A type without an object table cannot be revised; the exception becomes -1
                // through Fail.
                if (!CustomStore.ObjectTable(riObjectType, out sTable, out sKey))
                    throw new Exception("Custom properties cannot be revised for object type " + riObjectType + ".");
                DataSet oDs = null;
                // The object's current revision comes from its table; NULL counts as 0.
                if (oTools.Query("SELECT COALESCE(int_rev_no, 0) FROM " + sTable + " WHERE " + sKey + " = $1", ref oDs, ref rsErr, riObjectId) != 1) return -1;
                if (oDs.Tables[0].Rows.Count == 0) throw new Exception("The object " + riObjectId + " does not exist.");
                int iRevNo = CustomStore.ToInt(oDs.Tables[0].Rows[0][0]);

                Dictionary<string, string> oColumns = null;
                if (CustomStore.ValueColumns(oTools, ref oColumns, ref rsErr) != 1) return -1;
                var sColumns = new StringBuilder();
                // Every value column that IsColumnName accepts is copied.
                foreach (string sColumn in oColumns.Keys)
                    if (CustomStore.IsColumnName(sColumn)) sColumns.Append(", ").Append(sColumn.ToLowerInvariant());
                // Copies the row of the highest revision below the current one. With current
                // revision 3 and rows at 1 and 2, revision 2 is copied as 3. With no earlier row,
                // nothing is inserted, and DO NOTHING keeps rows the current revision already has.
                string sSql = "INSERT INTO " + CustomStore.VALUE_TABLE + " (object_id, object_type, object_rev_no" + sColumns + ")"
                            + " SELECT object_id, object_type, $3" + sColumns + " FROM " + CustomStore.VALUE_TABLE
                            + " WHERE object_id = $1 AND object_type = $2 AND object_rev_no = (SELECT MAX(object_rev_no) FROM " + CustomStore.VALUE_TABLE
                            + " WHERE object_id = $1 AND object_type = $2 AND object_rev_no < $3)"
                            + " ON CONFLICT (object_id, object_type, object_rev_no) DO NOTHING";
                if (oTools.Execute(sSql, ref rsErr, riObjectId, riObjectType, iRevNo) < 0) return -1;
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex, "ReviseCustomChar", ref rsErr);
            }
        }

        /// <summary>0 when a mandatory characteristic (not obsolete) of table 0 has no value (their names in rsErr), 1 when all have one, -1 on error.</summary>
        public int CheckMandatoryEntered(DataSet roDs, ref string rsErr)
        {
            try
            {
                // No table, or no IS_MANDATORY column, counts as every value entered.
                if (roDs == null || roDs.Tables.Count == 0) return 1;
                DataTable oChars = roDs.Tables[0];
                if (!oChars.Columns.Contains("IS_MANDATORY")) return 1;
                // Unlike Apply_Dependant_CustomProperty, CHAR_VALUE is preferred here when both
                // columns exist.
                string sValueColumn = oChars.Columns.Contains("CHAR_VALUE") ? "CHAR_VALUE" : "VALUE";
                var aMissing = new List<string>();
                foreach (DataRow oRow in oChars.Rows)
                {
                    if (oRow.RowState == DataRowState.Deleted || CustomStore.ToInt(oRow["IS_MANDATORY"]) != 1) continue;
                    if (oChars.Columns.Contains("IS_OBSOLETE") && CustomStore.ToInt(oRow["IS_OBSOLETE"]) == 1) continue;
                    // A DBNull value has empty text, so it counts as missing.
                    if (oRow[sValueColumn].ToString().Trim().Length == 0) aMissing.Add(oRow["CHAR_NAME"].ToString());
                }
                if (aMissing.Count == 0) return 1;
                rsErr = "Enter the mandatory custom properties: " + string.Join(", ", aMissing.ToArray());
                return 0;
            }
            catch (Exception ex)
            {
                return Fail(ex, "CheckMandatoryEntered", ref rsErr);
            }
        }

        /// <summary>
        /// Applies the rules of CUSTOM_CHAR_DEPENDENCY for the value (column VALUE) the characteristic
        /// (riClassId, riCharId) has in table 0: the dependent characteristics' rows get their values. 1, or -1 with the error.
        /// </summary>
        public int Apply_Dependant_CustomProperty(int riClassId, int riCharId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                if (roDs == null || roDs.Tables.Count == 0) return 1;
                DataTable oChars = roDs.Tables[0];
                // VALUE is preferred here when both columns exist.
                string sValueColumn = oChars.Columns.Contains("VALUE") ? "VALUE" : "CHAR_VALUE";
                // If the source characteristic is not in the table, no rule applies and the result
                // is 1.
                DataRow oSource = FindChar(oChars, riClassId, riCharId);
                if (oSource == null) return 1;

                DataSet oDs = null;
                // Rules match the source value trimmed and without regard to case.
                if (oTools.Query("SELECT dep_class_id, dep_char_id, dep_value FROM custom_char_dependency"
                               + " WHERE class_id = $1 AND char_id = $2 AND upper(trim(char_value)) = upper(trim($3))",
                                 ref oDs, ref rsErr, riClassId, riCharId, oSource[sValueColumn].ToString()) != 1)
                    return -1;
                // Each rule sets its target row. Targets not in the table are skipped, and a later
                // rule for the same target wins. The targets' own rules are not followed.
                foreach (DataRow oRule in oDs.Tables[0].Rows)
                {
                    DataRow oTarget = FindChar(oChars, CustomStore.ToInt(oRule["DEP_CLASS_ID"]), CustomStore.ToInt(oRule["DEP_CHAR_ID"]));
                    if (oTarget != null) oTarget[sValueColumn] = oRule["DEP_VALUE"];
                }
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex, "Apply_Dependant_CustomProperty", ref rsErr);
            }
        }

        /// <summary>
        /// Returns the first row that is not deleted with both the class and the characteristic id,
        /// or null when none matches.
        /// </summary>
        private static DataRow FindChar(DataTable roChars, int riClassId, int riCharId)
        {
            foreach (DataRow oRow in roChars.Rows)
                if (oRow.RowState != DataRowState.Deleted && CustomStore.ToInt(oRow["CLASS_ID"]) == riClassId && CustomStore.ToInt(oRow["CHAR_ID"]) == riCharId)
                    return oRow;
            return null;
        }

        /// <summary>
        /// The message goes to rsErr and the full exception text to the log under the method's
        /// name; the result is always -1.
        /// </summary>
        private int Fail(Exception roEx, string rsMethod, ref string rsErr)
        {
            rsErr = roEx.Message;
            oTools.ErrorLog(roEx.ToString(), roEx.Message, rsMethod, "Custom", "CustomProperties");
            return -1;
        }
    }
}
