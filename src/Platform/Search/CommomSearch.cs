/*
 * Provides the look-up dialogs of the search screens and the saving and reopening of search
 * criteria. Each look-up runs one query through Tools, shows the rows in PickList, and hands back
 * the picked rows as a renamed table. The two genealogy look-ups share LoadGenealogy and the tree
 * picker. Saved searches are a header row per name, user and object type, plus ordered detail rows
 * for plain and custom criteria. Open_SaveSearch(int, ...) chooses between saving and opening
 * through iSave_Open_Staus, which must be set before the call. Failures are logged through Fail
 * and reported as -1 with the message in rsErr.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Search
{
    /// <summary>
    /// The look-ups of the search screens (users, genealogy, orders, units, templates) and the saved
    /// searches (SAVED_SEARCH_HDR / SAVED_SEARCH_DTL). The look-ups open a pick list; they return 1 and
    /// the picked rows in the first table (no rows when the user cancels), or -1 with the error.
    /// </summary>
    public class CommomSearch
    {
        /// <summary>
        /// Every query, transaction and error log goes through this shared Tools instance, which
        /// also supplies the current login.
        /// </summary>
        private readonly Tools oTools;

        /// <summary>What Open_SaveSearch(int, ...) does: 0 saves the criteria given, 1 opens a saved search.</summary>
        public int iSave_Open_Staus { get; set; }

        public CommomSearch(ref Tools roTools)
        {
            oTools = roTools;
        }

        #region Look-ups

        /// <summary>Picks a user (USER_MSTR, with the groups of USERS_IN_GROUP): LOGIN_NAME, USER_NAME, USER_GROUPS.</summary>
        public int Get_GroupUsers(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // A user's groups are matched on login name without regard to case and listed as
                // "A, B", or as an empty string when there are none. A user whose is_active is
                // NULL counts as active.
                string sSql = "SELECT u.login_name, u.user_name,"
                            + " COALESCE((SELECT string_agg(g.group_code, ', ' ORDER BY g.group_code) FROM users_in_group g"
                            + "           WHERE lower(g.login_name) = lower(u.login_name)), '')::varchar AS user_groups"
                            + " FROM user_mstr u WHERE COALESCE(u.is_active, 1) = 1 ORDER BY u.login_name";
                // Pick returns 1 even when the user cancels; the table then has the columns but no
                // rows.
                return Pick(sSql, "Search User", new[] { "LOGIN_NAME", "USER_NAME", "USER_GROUPS" }, new[] { "Login", "Name", "Groups" },
                            false, null, "USERS", ref roDs, ref rsErr);
            }
            catch (Exception ex)
            {
                return Fail(ex, "Get_GroupUsers", ref rsErr);
            }
        }

        /// <summary>Picks a unit of measurement (UOM_MSTR): UOM_CODE, UOM.</summary>
        public int Get_UOM(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                return Pick("SELECT uom_code, uom FROM uom_mstr ORDER BY uom_code", "Search Unit of Measurement",
                            new[] { "UOM_CODE", "UOM" }, new[] { "Code", "Unit of measurement" }, false, null, "UOM", ref roDs, ref rsErr);
            }
            catch (Exception ex)
            {
                return Fail(ex, "Get_UOM", ref rsErr);
            }
        }

        /// <summary>Picks a document (DOC_INFO): IDOC_ID, DOC_NO, SHEET_NO, DOC_DESCRIPTION, with its genealogy.</summary>
        public int Get_Documents(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // The left join keeps documents that have no genealogy, with a null
                // GENEALOGY_STRING. IDOC_ID is returned but not shown in the list.
                string sSql = "SELECT d.idoc_id, d.doc_no, d.sheet_no, d.doc_description, g.genealogy_string"
                            + " FROM doc_info d LEFT JOIN genealogy g ON g.geno_key = d.geno_key ORDER BY d.doc_no, d.sheet_no";
                return Pick(sSql, "Search Document", new[] { "DOC_NO", "SHEET_NO", "DOC_DESCRIPTION", "GENEALOGY_STRING" },
                            new[] { "Document", "Sheet", "Description", "Genealogy" }, false, null, "DOCUMENTS", ref roDs, ref rsErr);
            }
            catch (Exception ex)
            {
                return Fail(ex, "Get_Documents", ref rsErr);
            }
        }

        /// <summary>
        /// Picks orders (ORDER_MASTER): ORDER_ID, ORDER_NO. rsOrderIds (comma list) are ticked at the
        /// start; rbMultiSelect allows several. The picked rows come back in the first table.
        /// </summary>
        public void Get_Order(ref DataSet roDs, ref string rsOrderIds, ref string rsErr, bool rbMultiSelect)
        {
            try
            {
                // Ids are trimmed and blanks dropped, so "7, 12," ticks orders 7 and 12. They are
                // matched against ORDER_ID's text form.
                var oCurrent = new HashSet<string>();
                foreach (string sId in (rsOrderIds ?? string.Empty).Split(','))
                    if (sId.Trim().Length > 0) oCurrent.Add(sId.Trim());
                // The result of Pick is discarded, so callers learn of a failure only from rsErr.
                Pick("SELECT order_id, order_no FROM order_master ORDER BY order_no", "Search Project",
                     new[] { "ORDER_NO" }, new[] { "Order / project" }, rbMultiSelect,
                     oRow => oCurrent.Contains(oRow["ORDER_ID"].ToString()), "ORDERS", ref roDs, ref rsErr);
            }
            catch (Exception ex)
            {
                // The -1 from Fail is discarded here as well, since the method returns nothing.
                Fail(ex, "Get_Order", ref rsErr);
            }
        }

        /// <summary>
        /// The Excel template of the bulk import (BULK_IMPORT_TEMPLATE not yet mapped to a field link):
        /// FILE_ID, ORIGINAL_F_NAME in the first row. -1 when there is none or the user cancels.
        /// </summary>
        public int Get_NonMappedTemplates(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataSet oDs = null;
                if (oTools.Query("SELECT file_id, original_f_name FROM bulk_import_template WHERE link_id IS NULL ORDER BY original_f_name",
                                 ref oDs, ref rsErr) != 1)
                    return -1;
                DataTable oTable = oDs.Tables[0];
                // The table is detached from its query DataSet because a DataTable can belong to
                // only one DataSet, and it is passed on into a new one.
                oDs.Tables.Remove(oTable);
                oTable.TableName = "TEMPLATES";
                if (oTable.Rows.Count == 0)
                {
                    rsErr = "No Excel template is available for the bulk import.";
                    MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Having no template is reported both in a message box and as -1, in the same
                    // way as a cancelled pick.
                    return -1;
                }
                // A single template is taken without showing the list.
                if (oTable.Rows.Count > 1)
                {
                    oTable = PickList.Show("Select Template", oTable, new[] { "ORIGINAL_F_NAME" }, new[] { "Template" }, false, null);
                    if (oTable == null || oTable.Rows.Count == 0)
                    {
                        rsErr = "No template was selected.";
                        return -1;
                    }
                    // The table PickList returns is renamed so that callers always find TEMPLATES.
                    oTable.TableName = "TEMPLATES";
                }
                roDs = SearchLists.AsDataSet(oTable);
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex, "Get_NonMappedTemplates", ref rsErr);
            }
        }

        /// <summary>
        /// Picks a genealogy node of the object type from its tree. riGenoKey: the node shown first, then
        /// the node picked; roDt: every node of the tree (GENO_KEY, PARENT_GENO_KEY, LEVEL_CODE,
        /// LEVEL_DESCRIPTION, GENEALOGY_COMBINATION, GENEALOGY_STRING, ...) with the picked one in row 0.
        /// 1 when a node is picked, 0 when the user cancels, -1 on error.
        /// </summary>
        public int Get_Genealogy(Enumerators.Objects reObject, ref int riGenoKey, ref DataTable roDt, ref string rsErr)
        {
            try
            {
                DataTable oNodes = null;
                // LoadGenealogy also fails when the object type has no nodes, so an empty tree
                // gives -1, not 0.
                if (LoadGenealogy(reObject, ref oNodes, ref rsErr) != 1) return -1;
                List<int> oPicked = PickList.ShowGenealogy("Select Genealogy", oNodes, false, riGenoKey);
                if (oPicked == null || oPicked.Count == 0) return 0;

                // Clone copies only the columns. The picked node is imported first and the
                // remaining nodes after it, so row 0 is the pick while the whole tree is still
                // returned.
                DataTable oResult = oNodes.Clone();
                foreach (DataRow oRow in oNodes.Rows)
                    if (Convert.ToInt32(oRow["GENO_KEY"]) == oPicked[0]) oResult.ImportRow(oRow);
                foreach (DataRow oRow in oNodes.Rows)
                    if (Convert.ToInt32(oRow["GENO_KEY"]) != oPicked[0]) oResult.ImportRow(oRow);
                oResult.AcceptChanges();
                riGenoKey = oPicked[0];
                roDt = oResult;
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex, "Get_Genealogy", ref rsErr);
            }
        }

        /// <summary>
        /// Picks one genealogy node (several with rbMultiSelect) of the object type. roDt: the picked
        /// nodes (GENO_KEY, GENEALOGY_STRING, ...); riGenoKey the first one; rsGenealogyStrings their
        /// strings, comma separated. 1 when picked, 0 when the user cancels, -1 on error.
        /// </summary>
        public int Get_Genealogy(Enumerators.Objects reObject, bool rbMultiSelect, ref int riGenoKey, ref string rsGenealogyStrings, ref DataTable roDt, ref string rsErr)
        {
            try
            {
                DataTable oNodes = null;
                if (LoadGenealogy(reObject, ref oNodes, ref rsErr) != 1) return -1;
                List<int> oPicked = PickList.ShowGenealogy("Select Genealogy", oNodes, rbMultiSelect, riGenoKey);
                if (oPicked == null || oPicked.Count == 0) return 0;

                // Only the picked nodes are kept, in the tree's query order (level number, then
                // level code), not the order of picking. riGenoKey is therefore the first of them
                // in that order.
                DataTable oResult = oNodes.Clone();
                var aStrings = new List<string>();
                foreach (DataRow oRow in oNodes.Rows)
                {
                    if (!oPicked.Contains(Convert.ToInt32(oRow["GENO_KEY"]))) continue;
                    oResult.ImportRow(oRow);
                    aStrings.Add(oRow["GENEALOGY_STRING"].ToString());
                }
                oResult.AcceptChanges();
                riGenoKey = Convert.ToInt32(oResult.Rows[0]["GENO_KEY"]);
                // The strings are joined by a bare comma with no space, e.g. "A/B,A/C".
                rsGenealogyStrings = string.Join(",", aStrings.ToArray());
                roDt = oResult;
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex, "Get_Genealogy", ref rsErr);
            }
        }

        private int LoadGenealogy(Enumerators.Objects reObject, ref DataTable roNodes, ref string rsErr)
        {
            DataSet oDs = null;
            // In PostgreSQL, ' - ' || NULL is NULL, so a node without a description shows just its
            // level code. With a description it shows e.g. "A1 - Assembly". IMAGE_INDEX is always
            // 0 here.
            string sSql = "SELECT g.geno_key, g.parent_geno_key, g.object, g.level_number, g.level_code, g.level_description,"
                        + " COALESCE(g.is_hidden_in_tree, 0) AS is_hidden_in_tree,"
                        + " (g.level_code || COALESCE(' - ' || g.level_description, ''))::varchar AS genealogy_combination,"
                        + " g.genealogy_string, g.gen_str_disp_style_code, g.small_icon_file_id, 0 AS image_index"
                        + " FROM genealogy g WHERE g.object = $1 ORDER BY g.level_number, g.level_code";
            if (oTools.Query(sSql, ref oDs, ref rsErr, (int)reObject) != 1) return -1;
            roNodes = oDs.Tables[0];
            // The node table is renamed GENEALOGY for callers that look it up by name.
            roNodes.TableName = "GENEALOGY";
            if (roNodes.Rows.Count > 0) return 1;
            rsErr = "No genealogy is defined for " + reObject + ".";
            return -1;
        }

        /// <summary>Runs the list query, lets the user pick, and puts the picked rows (maybe none) into roDs.</summary>
        private int Pick(string rsSql, string rsTitle, string[] raColumns, string[] raCaptions, bool rbMulti,
                         Func<DataRow, bool> roPreselect, string rsTableName, ref DataSet roDs, ref string rsErr)
        {
            DataSet oDs = null;
            if (oTools.Query(rsSql, ref oDs, ref rsErr) != 1) return -1;
            // A cancelled pick yields null, which is replaced by an empty copy of the columns, so
            // callers always get the table.
            DataTable oPicked = PickList.Show(rsTitle, oDs.Tables[0], raColumns, raCaptions, rbMulti, roPreselect) ?? oDs.Tables[0].Clone();
            oPicked.TableName = rsTableName;
            roDs = SearchLists.AsDataSet(oPicked);
            return 1;
        }

        #endregion

        #region Saved searches

        /// <summary>Empty BASIC_TABLE (CONTROL_NAME, CONTROL_VALUE) and CUSTOM_TABLE (CHAR_ID, CLASS_ID, CHAR_VALUE, CHAR_NAME) to fill with criteria.</summary>
        public int Get_Save_Search_Dataset(ref DataSet roDs, ref DataSet roDsCustom, ref string rsErr)
        {
            // Both tables start empty; callers fill them and pass them to Open_SaveSearch(int,
            // ...) with iSave_Open_Staus 0.
            try
            {
                roDs = new DataSet();
                DataTable oBasic = roDs.Tables.Add("BASIC_TABLE");
                oBasic.Columns.Add("CONTROL_NAME", typeof(string));
                oBasic.Columns.Add("CONTROL_VALUE", typeof(string));
                roDsCustom = new DataSet();
                DataTable oCustom = roDsCustom.Tables.Add("CUSTOM_TABLE");
                oCustom.Columns.Add("CHAR_ID", typeof(int));
                oCustom.Columns.Add("CLASS_ID", typeof(int));
                oCustom.Columns.Add("CHAR_VALUE", typeof(string));
                oCustom.Columns.Add("CHAR_NAME", typeof(string));
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex, "Get_Save_Search_Dataset", ref rsErr);
            }
        }

        /// <summary>
        /// The saved searches of an object type: table 0 the user's own, table 1 those other users
        /// share; each with SEARCH_ID, SEARCH_NAME, LOGIN_NAME.
        /// </summary>
        public int Get_Saved_Searches(int riObjectType, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // The code indexes Tables[0] and Tables[1], so each Query on this DataSet is taken
                // to add its result as a further table.
                DataSet oDs = new DataSet();
                string sSql = "SELECT search_id, search_name, login_name FROM saved_search_hdr WHERE object_type = $1 AND ";
                // The user's own searches are matched on login without regard to case, public or
                // not.
                if (oTools.Query(sSql + "lower(login_name) = lower($2) ORDER BY search_name", ref oDs, ref rsErr, riObjectType, oTools.LoginName ?? string.Empty) != 1)
                    return -1;
                // Shared searches exclude the user's own, so a public search of the user appears
                // only in table 0.
                if (oTools.Query(sSql + "is_public = 1 AND lower(login_name) <> lower($2) ORDER BY search_name, login_name", ref oDs, ref rsErr, riObjectType, oTools.LoginName ?? string.Empty) != 1)
                    return -1;
                oDs.Tables[0].TableName = "OWN_SEARCHES";
                oDs.Tables[1].TableName = "SHARED_SEARCHES";
                roDs = oDs;
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex, "Get_Saved_Searches", ref rsErr);
            }
        }

        /// <summary>
        /// Opens a saved search by name: riItem 0 the user's own, 1 one another user shares. Table 0 of
        /// roDsValues holds the criteria (SEARCH_LOCATION = field, SEARCH_VALUE), table 0 of roDsCustom
        /// the custom ones (SEARCH_LOCATION = "CHAR_ID-CLASS_ID"). 1 when found, 0 when not, -1 on error.
        /// </summary>
        public int Open_SaveSearch(string rsSearchName, int riItem, int riObjectType, ref DataSet roDsValues, ref DataSet roDsCustom, ref string rsErr)
        {
            try
            {
                DataSet oDs = null;
                // Names match trimmed and without regard to case. Among shared searches, several
                // users may use the same name; the one with the lowest search_id is opened.
                string sSql = "SELECT search_id FROM saved_search_hdr WHERE object_type = $1 AND lower(search_name) = lower($2) AND "
                            + (riItem == 0 ? "lower(login_name) = lower($3)" : "is_public = 1 AND lower(login_name) <> lower($3)")
                            + " ORDER BY search_id LIMIT 1";
                if (oTools.Query(sSql, ref oDs, ref rsErr, riObjectType, (rsSearchName ?? string.Empty).Trim(), oTools.LoginName ?? string.Empty) != 1)
                    return -1;
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    rsErr = "The saved search '" + rsSearchName + "' does not exist.";
                    // A search that is not found still returns tables of the same three columns as
                    // ReadCriteria, so callers can read them without null checks.
                    roDsValues = EmptyCriteria("SEARCH_VALUES");
                    roDsCustom = EmptyCriteria("SEARCH_CUSTOM_VALUES");
                    return 0;
                }
                return ReadCriteria(Convert.ToInt32(oDs.Tables[0].Rows[0][0]), ref roDsValues, ref roDsCustom, ref rsErr);
            }
            catch (Exception ex)
            {
                return Fail(ex, "Open_SaveSearch", ref rsErr);
            }
        }

        /// <summary>
        /// iSave_Open_Staus 0: asks a name and saves the criteria of roDs.BASIC_TABLE and
        /// roDsCustom.CUSTOM_TABLE as the user's search. 1: lets the user pick a saved search and
        /// returns its criteria as Open_SaveSearch(name, ...) does. 1 done, 0 cancelled, -1 error (shown).
        /// </summary>
        public int Open_SaveSearch(int riObjectType, ref DataSet roDs, ref DataSet roDsCustom, ref string rsErr)
        {
            try
            {
                // Only 0 saves; any other value of iSave_Open_Staus opens.
                return iSave_Open_Staus == 0
                    ? SaveSearch(riObjectType, roDs, roDsCustom, ref rsErr)
                    : OpenSearch(riObjectType, ref roDs, ref roDsCustom, ref rsErr);
            }
            catch (Exception ex)
            {
                Fail(ex, "Open_SaveSearch", ref rsErr);
                // Only exceptions reach this message box; a -1 returned without an exception is
                // not shown here.
                MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return -1;
            }
        }

        private int SaveSearch(int riObjectType, DataSet roDs, DataSet roDsCustom, ref string rsErr)
        {
            DataTable oBasic = roDs != null && roDs.Tables.Contains("BASIC_TABLE") ? roDs.Tables["BASIC_TABLE"] : null;
            DataTable oCustom = roDsCustom != null && roDsCustom.Tables.Contains("CUSTOM_TABLE") ? roDsCustom.Tables["CUSTOM_TABLE"] : null;
            // At least one plain or custom criterion is required; otherwise the user is told and 0
            // is returned.
            if ((oBasic == null || oBasic.Rows.Count == 0) && (oCustom == null || oCustom.Rows.Count == 0))
            {
                rsErr = "There are no search criteria to save.";
                MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 0;
            }

            DataSet oOwn = null;
            // The user's existing searches of this object type are handed to the save dialog,
            // which returns the name and the shared flag.
            if (oTools.Query("SELECT search_name, is_public FROM saved_search_hdr WHERE object_type = $1 AND lower(login_name) = lower($2) ORDER BY search_name",
                             ref oOwn, ref rsErr, riObjectType, oTools.LoginName ?? string.Empty) != 1)
                throw new Exception(rsErr);
            string sName;
            bool bPublic;
            using (var oDialog = new frmSaveSearch(oOwn.Tables[0], oTools.ApplicationName))
            {
                if (oDialog.ShowDialog() != DialogResult.OK) return 0;
                sName = oDialog.SearchName;
                bPublic = oDialog.IsPublic;
            }

            // The header and all detail rows are written in one transaction: "B" here, "C" after
            // the last insert, and "R" in the catch on any failure.
            if (oTools.DBTransaction("B", ref rsErr) != 1) throw new Exception(rsErr);
            try
            {
                DataSet oDsId = null;
                // Saving under a name the user already has for this object type, whatever its
                // case, overwrites that header and keeps its search_id. The old detail rows are
                // therefore deleted and rewritten.
                string sSql = "INSERT INTO saved_search_hdr (search_name, object_type, login_name, is_public, saved_on)"
                            + " VALUES ($1, $2, $3, $4, LOCALTIMESTAMP)"
                            + " ON CONFLICT (lower(login_name), object_type, lower(search_name))"
                            + " DO UPDATE SET search_name = EXCLUDED.search_name, is_public = EXCLUDED.is_public, saved_on = EXCLUDED.saved_on"
                            + " RETURNING search_id";
                if (oTools.Query(sSql, ref oDsId, ref rsErr, sName, riObjectType, oTools.LoginName ?? string.Empty, bPublic ? 1 : 0) != 1)
                    throw new Exception(rsErr);
                int iSearchId = Convert.ToInt32(oDsId.Tables[0].Rows[0][0]);
                if (oTools.Execute("DELETE FROM saved_search_dtl WHERE search_id = $1", ref rsErr, iSearchId) < 0)
                    throw new Exception(rsErr);

                const string sInsert = "INSERT INTO saved_search_dtl (search_id, sl_no, is_custom, search_location, search_value, char_name) VALUES ($1, $2, $3, $4, $5, $6)";
                // SL_NO numbers plain criteria first, then custom ones, in one sequence. Two plain
                // rows and one custom row get 1, 2 and 3. ReadCriteria restores this order.
                int iSlNo = 0;
                if (oBasic != null)
                    foreach (DataRow oRow in oBasic.Rows)
                        if (oTools.Execute(sInsert, ref rsErr, iSearchId, ++iSlNo, 0, oRow["CONTROL_NAME"].ToString(), oRow["CONTROL_VALUE"].ToString(), null) < 0)
                            throw new Exception(rsErr);
                if (oCustom != null)
                    foreach (DataRow oRow in oCustom.Rows)
                        if (oTools.Execute(sInsert, ref rsErr, iSearchId, ++iSlNo, 1, oRow["CHAR_ID"] + "-" + oRow["CLASS_ID"],
                                           oRow["CHAR_VALUE"].ToString(), oRow["CHAR_NAME"].ToString()) < 0)
                            throw new Exception(rsErr);
                if (oTools.DBTransaction("C", ref rsErr) != 1) throw new Exception(rsErr);
                return 1;
            }
            catch
            {
                // The rollback writes into its own string, so its error cannot replace rsErr. The
                // bare throw keeps the original exception and its stack.
                string sRollback = string.Empty;
                oTools.DBTransaction("R", ref sRollback);
                throw;
            }
        }

        private int OpenSearch(int riObjectType, ref DataSet roDs, ref DataSet roDsCustom, ref string rsErr)
        {
            DataSet oDs = null;
            // In PostgreSQL, false sorts before true, so DESC on the own-login test lists the
            // user's own searches first. A public search of the user's own appears once.
            string sSql = "SELECT search_id, search_name, login_name, (CASE WHEN is_public = 1 THEN 'Yes' ELSE '' END)::varchar AS shared"
                        + " FROM saved_search_hdr WHERE object_type = $1 AND (lower(login_name) = lower($2) OR is_public = 1)"
                        + " ORDER BY (lower(login_name) = lower($2)) DESC, search_name";
            if (oTools.Query(sSql, ref oDs, ref rsErr, riObjectType, oTools.LoginName ?? string.Empty) != 1)
                throw new Exception(rsErr);
            DataTable oPicked = PickList.Show("Open Saved Search", oDs.Tables[0], new[] { "SEARCH_NAME", "LOGIN_NAME", "SHARED" },
                                              new[] { "Search", "Saved by", "Shared" }, false, null);
            // A cancelled pick opens nothing and returns 0.
            if (oPicked == null || oPicked.Rows.Count == 0) return 0;
            return ReadCriteria(Convert.ToInt32(oPicked.Rows[0]["SEARCH_ID"]), ref roDs, ref roDsCustom, ref rsErr);
        }

        private int ReadCriteria(int riSearchId, ref DataSet roDsValues, ref DataSet roDsCustom, ref string rsErr)
        {
            // The same query runs twice: is_custom 0 gives the plain criteria and 1 the custom
            // ones, each in SL_NO order.
            const string sSql = "SELECT search_location, search_value, char_name FROM saved_search_dtl WHERE search_id = $1 AND is_custom = $2 ORDER BY sl_no";
            DataSet oValues = null, oCustom = null;
            if (oTools.Query(sSql, ref oValues, ref rsErr, riSearchId, 0) != 1) return -1;
            if (oTools.Query(sSql, ref oCustom, ref rsErr, riSearchId, 1) != 1) return -1;
            // Tables are renamed to the names that Open_SaveSearch's not-found path also uses.
            oValues.Tables[0].TableName = "SEARCH_VALUES";
            oCustom.Tables[0].TableName = "SEARCH_CUSTOM_VALUES";
            roDsValues = oValues;
            roDsCustom = oCustom;
            return 1;
        }

        private static DataSet EmptyCriteria(string rsTableName)
        {
            var oDs = new DataSet();
            DataTable oTable = oDs.Tables.Add(rsTableName);
            oTable.Columns.Add("SEARCH_LOCATION", typeof(string));
            oTable.Columns.Add("SEARCH_VALUE", typeof(string));
            oTable.Columns.Add("CHAR_NAME", typeof(string));
            return oDs;
        }

        #endregion

        /// <summary>
        /// Logs the full exception under the calling method's name and returns -1, leaving the
        /// message in rsErr.
        /// </summary>
        private int Fail(Exception roEx, string rsMethod, ref string rsErr)
        {
            rsErr = roEx.Message;
            oTools.ErrorLog(roEx.ToString(), roEx.Message, rsMethod, "CommomSearch", "Search");
            return -1;
        }
    }
}
