/*
 * Wraps one Tools session and runs parameterised statements through DbHelp, which throws on any
 * database failure. Each public method catches those exceptions, logs them through oTools.ErrorLog
 * with its own method, class and module names, and turns them into -1 or an error text for the
 * caller. The business-rule checks add every blocking reason to one list and join them into a
 * single message. Vault rows in file_store hold either the file bytes in file_data or a file_path
 * for a file kept in the document folder, and that second kind is handed to FileManager. Workspace
 * settings are keyed by login name and object type, and they are written with PostgreSQL upserts
 * so each key keeps one row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Shared;

namespace Utilities
{
    /// <summary>
    /// Object tools shared by the modules: the file vault (FILE_STORE; document files in the document folder), workspace view settings, personal folders and the
    /// business-rule hook CheckExtendedObjects.
    /// </summary>
    public class DocumentTools
    {
        /// <summary>
        /// Decides whether CachePrviewPage writes the ref values to the cache or fills them from
        /// it.
        /// </summary>
        public enum PreviewCacheOperation { Caching, LoadPreview }

        /// <summary>
        /// Copy_File returns this text when the row is missing, holds no bytes, or points to a kept
        /// file that is not on disk.
        /// </summary>
        private const string VAULT_MISSING = "Failed to retrieve file from vault.";
        /// <summary>
        /// OBJECT_PART is compared with object_type in plant_objects and wbs_objects and is the
        /// only type CheckExtendedObjects examines; PART_OBSOLETE is compared with part_status and
        /// DOC_OBSOLETE with doc_status.
        /// </summary>
        private const int OBJECT_PART = 2, PART_OBSOLETE = 3, DOC_OBSOLETE = 3;
        /// <summary>
        /// The same session reference is passed on by ref to every FileManager this class creates.
        /// </summary>
        private Tools oTools;

        public DocumentTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        #region Business rules

        /// <summary>
        /// The business-rule hook run before an action on an object (riObjectType 2 = part; rsAction e.g. "Delete",
        /// "REVISE", "Send"). An action is blocked (-1 and the reason in rsMessage) when the part was extended to the
        /// session's plant from another plant (only its creating plant may change it), when a part to delete is extended to
        /// other plants, has a BOM, is used in a BOM or linked to a WBS task, and when a part to obsolete is still used in
        /// BOMs of parts that are not obsolete. Returns 1 when nothing blocks.
        /// </summary>
        public int CheckExtendedObjects(int riObjectType, string rsAction, int riObjectId, ref string rsMessage)
        {
            try
            {
                rsMessage = string.Empty;
                // Other object types and ids of zero or less return 1 without a query, so the hook
                // lets them through.
                if (riObjectType != OBJECT_PART || riObjectId <= 0) return 1;
                // A part id with no row also passes, at the next check.
                DataTable oPart = DbHelp.Table(oTools, "SELECT part_no FROM part_master WHERE part_id = $1", riObjectId);
                if (oPart.Rows.Count == 0) return 1;
                string sAction = (rsAction ?? string.Empty).Trim();
                // PostgreSQL returns lower-case column names; DataRow lookup falls back to a
                // case-insensitive match, so the upper-case names used throughout still resolve.
                string sPartNo = DbHelp.Text(oPart.Rows[0]["PART_NO"]);
                // Every check runs and adds its own reason, so the message lists all blocks and
                // not only the first one found.
                var oBlocks = new List<string>();

                // COALESCE makes a null operation type count as 0, and it shows the plant id as
                // the code when the plant has no plant_master row.
                DataTable oPlants = DbHelp.Table(oTools,
                    "SELECT PO.PLANT_ID, COALESCE(PO.OPERATION_TYPE, 0) AS OPERATION_TYPE, COALESCE(PM.PLANT_CODE, PO.PLANT_ID::varchar) AS PLANT_CODE FROM plant_objects PO"
                    + " LEFT JOIN plant_master PM ON PM.plant_id = PO.plant_id WHERE PO.object_id = $1 AND PO.object_type = $2 ORDER BY PM.plant_code", riObjectId, OBJECT_PART);
                var oCreation = oPlants.Rows.Cast<DataRow>().Where(r => Convert.ToInt32(r["OPERATION_TYPE"]) == (int)Enumerators.ObjectSharingStatus.Creation).ToList();
                var oExtended = oPlants.Rows.Cast<DataRow>().Where(r => Convert.ToInt32(r["OPERATION_TYPE"]) == (int)Enumerators.ObjectSharingStatus.Extended).ToList();
                // Applies to every action. It is skipped when no plant row is a Creation row or
                // the session has no plant (miPlantID 0). Example: a part created in plant 5,
                // acted on from plant 7, is blocked; from plant 5 it passes.
                if (oCreation.Count > 0 && oTools.miPlantID > 0 && !oCreation.Any(r => Convert.ToInt32(r["PLANT_ID"]) == oTools.miPlantID))
                    oBlocks.Add("The part " + sPartNo + " was created in plant " + string.Join(", ", oCreation.Select(r => r["PLANT_CODE"].ToString()))
                        + "; '" + sAction + "' can be done only in the plant that created it.");

                // Matches the trimmed action case-insensitively, so "delete" and " Delete " both
                // count.
                if (sAction.Equals("Delete", StringComparison.OrdinalIgnoreCase))
                {
                    // Only extensions to plants other than the session's plant block deletion; an
                    // extension to the session's own plant does not.
                    var oOthers = oExtended.Where(r => Convert.ToInt32(r["PLANT_ID"]) != oTools.miPlantID).Select(r => r["PLANT_CODE"].ToString()).ToList();
                    if (oOthers.Count > 0) oBlocks.Add("The part " + sPartNo + " is extended to plant(s) " + string.Join(", ", oOthers) + ".");
                    // Parents are found from bom_dtl child rows through bom_hdr to the parent
                    // part.
                    string sParents = List(DbHelp.Table(oTools,
                        "SELECT DISTINCT PM.PART_NO FROM bom_dtl BD INNER JOIN bom_hdr BH ON BH.bom_id = BD.bom_id INNER JOIN part_master PM ON PM.part_id = BH.parent_part_id"
                        + " WHERE BD.child_part_id = $1 ORDER BY PM.PART_NO", riObjectId));
                    if (sParents.Length > 0) oBlocks.Add("The part " + sPartNo + " is used in the BOM(s) of " + sParents + ".");
                    // Scalar gives null when no row comes back, and LIMIT 1 stops at the first BOM
                    // header found.
                    if (DbHelp.Scalar(oTools, "SELECT 1 FROM bom_hdr WHERE parent_part_id = $1 LIMIT 1", riObjectId) != null)
                        oBlocks.Add("The part " + sPartNo + " has a BOM.");
                    // Tasks marked deleted are ignored; a task's code is shown, or its name when
                    // it has no code.
                    string sTasks = List(DbHelp.Table(oTools,
                        "SELECT DISTINCT COALESCE(WD.TASK_CODE, WD.TASK_NAME) FROM wbs_objects WO INNER JOIN wbs_details WD ON WD.task_id = WO.task_id"
                        + " WHERE WO.object_type = $2 AND WO.object_id = $1 AND COALESCE(WD.is_deleted, 0) = 0 ORDER BY 1", riObjectId, OBJECT_PART));
                    if (sTasks.Length > 0) oBlocks.Add("The part " + sPartNo + " is linked to the task(s) " + sTasks + ".");
                }
                else if (sAction.Equals(Enumerators.Part_Actions.OBSOLETE.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    // Compared with the OBSOLETE enum name. A parent with a null status counts as
                    // 0, so it counts as not obsolete and still blocks.
                    string sParents = List(DbHelp.Table(oTools,
                        "SELECT DISTINCT PM.PART_NO FROM bom_dtl BD INNER JOIN bom_hdr BH ON BH.bom_id = BD.bom_id INNER JOIN part_master PM ON PM.part_id = BH.parent_part_id"
                        + " WHERE BD.child_part_id = $1 AND COALESCE(PM.part_status, 0) <> $2 ORDER BY PM.PART_NO", riObjectId, PART_OBSOLETE));
                    if (sParents.Length > 0) oBlocks.Add("The part " + sPartNo + " is still used in the BOM(s) of " + sParents + ", which are not obsolete.");
                }

                if (oBlocks.Count == 0) return 1;
                // Example: "'Delete' is not allowed for the part P1:" followed by one line for
                // each reason.
                rsMessage = "'" + sAction + "' is not allowed for the part " + sPartNo + ":\n" + string.Join("\n", oBlocks);
                return -1;
            }
            catch (Exception ex)
            {
                // A database failure also returns -1, so an error blocks the action just as a rule
                // does.
                rsMessage = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "CheckExtendedObjects", "DocumentTools", "Utilities");
                return -1;
            }
        }

        /// <summary>
        /// Joins the trimmed first column of each row and drops NULL and empty values, so an empty
        /// table gives "".
        /// </summary>
        private static string List(DataTable roTable)
        {
            return string.Join(", ", roTable.Rows.Cast<DataRow>().Select(r => DbHelp.Text(r[0])).Where(s => s.Length > 0));
        }

        /// <summary>1 with the list of the given documents (IDOC_ID) that are obsolete in rsText (empty when none); -1 on error.</summary>
        public int CheckObsoleteDocuments(DataSet roDsDocuments, ref string rsText)
        {
            try
            {
                rsText = string.Empty;
                // With no table or no IDOC_ID column there is nothing to check, so the result is 1
                // with empty text.
                if (roDsDocuments == null || roDsDocuments.Tables.Count == 0 || !roDsDocuments.Tables[0].Columns.Contains("IDOC_ID")) return 1;
                // Unreadable and non-positive ids are dropped and duplicates removed; for example
                // "12", "x", "12", "0" gives [12].
                int[] aIds = roDsDocuments.Tables[0].Rows.Cast<DataRow>().Select(r => { int i; return int.TryParse(DbHelp.Text(r["IDOC_ID"]), out i) ? i : -1; })
                    .Where(i => i > 0).Distinct().ToArray();
                if (aIds.Length == 0) return 1;
                // The id array is sent as one parameter and matched with ANY.
                DataTable oObsolete = DbHelp.Table(oTools,
                    "SELECT DOC_NO, SHEET_NO FROM doc_info WHERE idoc_id = ANY($1) AND doc_status = $2 ORDER BY doc_no, sheet_no", aIds, DOC_OBSOLETE);
                // A sheet is added only when it is not empty, e.g. "D-1 (sheet 2)".
                if (oObsolete.Rows.Count > 0)
                    rsText = "The following linked document(s) are obsolete:\n" + string.Join("\n", oObsolete.Rows.Cast<DataRow>()
                        .Select(r => DbHelp.Text(r["DOC_NO"]) + (DbHelp.Text(r["SHEET_NO"]).Length > 0 ? " (sheet " + DbHelp.Text(r["SHEET_NO"]) + ")" : string.Empty)));
                // Returns 1 whether or not any obsolete documents were found; callers must check
                // whether rsText is empty.
                return 1;
            }
            catch (Exception ex)
            {
                rsText = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "CheckObsoleteDocuments", "DocumentTools", "Utilities");
                return -1;
            }
        }

        #endregion

        #region File vault

        /// <summary>Stores a local file in the vault: replaces vault file riFileId when it exists, else adds it and sets riFileId. Returns 1 or -1.</summary>
        public int Add_File(ref int riFileId, string rsPath, ref string rsErr, NucleusEnumerators.Document.DocumentType reType)
        {
            try
            {
                // A document file kept in the document folder is replaced there.
                if (riFileId > 0 && DbHelp.Scalar(oTools, "SELECT 1 FROM file_store WHERE file_id = $1 AND file_path IS NOT NULL", riFileId) != null)
                    return new FileManager.FileManager(ref oTools).Store(ref riFileId, rsPath, ref rsErr);
                // Reached when there is no id or the row keeps its bytes in the table. The whole
                // file is read into memory, and a missing file throws into the catch.
                byte[] aData = File.ReadAllBytes(rsPath);
                // Backslashes become the platform separator, so a Windows-style path still gives
                // the bare file name.
                string sName = Path.GetFileName(rsPath.Replace('\\', Path.DirectorySeparatorChar));
                // When the id has no row the update changes 0 rows and the code falls through to
                // the insert, so riFileId is replaced. Example: riFileId 40 with no row gets the
                // new id from the insert.
                if (riFileId > 0 && DbHelp.Exec(oTools, "UPDATE file_store SET file_name = $2, doc_type = $3, file_data = $4, created_by = $5, created_on = LOCALTIMESTAMP WHERE file_id = $1",
                        riFileId, sName, (int)reType, aData, oTools.LoginName ?? string.Empty) > 0)
                    return 1;
                // RETURNING hands back the new key; ScalarInt gives -1 when no row comes back.
                riFileId = DbHelp.ScalarInt(oTools, -1,
                    "INSERT INTO file_store (file_name, doc_type, file_data, created_by, created_on) VALUES ($1, $2, $3, $4, LOCALTIMESTAMP) RETURNING file_id",
                    sName, (int)reType, aData, oTools.LoginName ?? string.Empty);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Add_File", "DocumentTools", "Utilities");
                return -1;
            }
        }

        /// <summary>Copies a vault file to rsPath (to the temp folder under its own name when rsPath is empty). Returns 1, or -1 with rsErr.</summary>
        public int Copy_File(int riFileId, ref string rsPath, ref string rsErr)
        {
            try
            {
                DataTable oFile = DbHelp.Table(oTools, "SELECT file_name, file_data, file_path FROM file_store WHERE file_id = $1", riFileId);
                // When FolderFile gives a path the file is treated as kept in the folder; null
                // means the bytes are in file_data.
                string sKept = oFile.Rows.Count == 0 ? null : FileManager.FileManager.FolderFile(oTools, oFile.Rows[0]["FILE_PATH"]);
                // Fails for a missing row, for a table-stored file whose data is NULL, and for a
                // folder-kept file that is not on disk.
                if (oFile.Rows.Count == 0 || (sKept == null && oFile.Rows[0]["FILE_DATA"] == DBNull.Value) || (sKept != null && !File.Exists(sKept)))
                {
                    rsErr = VAULT_MISSING;
                    return -1;
                }
                // With an empty path the file goes to the temp folder under its stored name, and
                // the caller gets that path back through rsPath.
                if (string.IsNullOrEmpty(rsPath)) rsPath = Path.Combine(Path.GetTempPath(), DbHelp.Text(oFile.Rows[0]["FILE_NAME"]));
                string sFolder = Path.GetDirectoryName(rsPath);
                // Creates the target folder when needed; CreateDirectory does nothing when it
                // already exists.
                if (!string.IsNullOrEmpty(sFolder)) Directory.CreateDirectory(sFolder);
                // The true flag overwrites an existing file at the destination.
                if (sKept != null) File.Copy(sKept, rsPath, true);
                else File.WriteAllBytes(rsPath, (byte[])oFile.Rows[0]["FILE_DATA"]);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Copy_File", "DocumentTools", "Utilities");
                return -1;
            }
        }

        /// <summary>Removes a file from the vault. Returns 1, or -1 with rsErr.</summary>
        public int Remove_File(int riFileId, ref string rsErr)
        {
            try
            {
                // Remove reports the size it freed; this method discards it.
                decimal dSize = 0;
                return new FileManager.FileManager(ref oTools).Remove(riFileId, ref dSize, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Remove_File", "DocumentTools", "Utilities");
                return -1;
            }
        }

        #endregion

        #region Workspace views and settings

        /// <summary>The VIEW_TYPE of a saved workspace view (1 = advanced view, 0 = normal); 0 when unknown, -1 on error.</summary>
        public int GetWorkspaceViewType(int riFileId)
        {
            try
            {
                // Both a missing row and a NULL view type give 0.
                return DbHelp.ScalarInt(oTools, 0, "SELECT COALESCE(view_type, 0) FROM ws_views WHERE file_id = $1", riFileId);
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetWorkspaceViewType", "DocumentTools", "Utilities");
                return -1;
            }
        }

        /// <summary>1 when a saved workspace view opens with the workflow preview pane, 0 when not; -1 on error.</summary>
        public int GetViewsPreviewPaneStatus(int riFileId, ref string rsErr)
        {
            try
            {
                // Any stored value other than 1 is reported as 0.
                return DbHelp.ScalarInt(oTools, 0, "SELECT COALESCE(is_preview_pane, 0) FROM ws_views WHERE file_id = $1", riFileId) == 1 ? 1 : 0;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetViewsPreviewPaneStatus", "DocumentTools", "Utilities");
                return -1;
            }
        }

        /// <summary>
        /// Caching stores the workflow preview pane state of the user's workspace for the object type (WS_PREVIEW_CACHE);
        /// LoadPreview fills the values back from that row, else from the user's latest cached row (left as they are when none).
        /// </summary>
        public void CachePrviewPage(ref string rsMainPage, ref string rsSubPage, ref string rsSplitter, ref string rsNavBar, ref string rsZoom,
            Enumerators.ObjectType reObject, PreviewCacheOperation reOperation, ref string rsInternalSplitter, ref string rsErr)
        {
            try
            {
                // Without a login name, settings are stored and read under the empty name.
                string sLogin = oTools.LoginName ?? string.Empty;
                if (reOperation == PreviewCacheOperation.Caching)
                {
                    // One row is kept per login and object type. Null inputs are stored as empty
                    // text, and clock_timestamp records the actual time of the call, not the start
                    // of the transaction.
                    DbHelp.Exec(oTools,
                        "INSERT INTO ws_preview_cache (login_name, object_type, main_page, sub_page, splitter_distance, nav_bar_status, wf_zoom, internal_splitter_distance, updated_on)"
                        + " VALUES ($1, $2, $3, $4, $5, $6, $7, $8, clock_timestamp()) ON CONFLICT (login_name, object_type) DO UPDATE SET main_page = EXCLUDED.main_page,"
                        + " sub_page = EXCLUDED.sub_page, splitter_distance = EXCLUDED.splitter_distance, nav_bar_status = EXCLUDED.nav_bar_status, wf_zoom = EXCLUDED.wf_zoom,"
                        + " internal_splitter_distance = EXCLUDED.internal_splitter_distance, updated_on = EXCLUDED.updated_on",
                        sLogin, (int)reObject, rsMainPage ?? string.Empty, rsSubPage ?? string.Empty, rsSplitter ?? string.Empty, rsNavBar ?? string.Empty, rsZoom ?? string.Empty, rsInternalSplitter ?? string.Empty);
                    return;
                }
                // Sorting on (object_type = $2) DESC puts the row of the requested type first,
                // then the newest row. Example: with rows only for types 1 and 4, a request for
                // type 2 gets whichever of those was saved last.
                DataTable oCache = DbHelp.Table(oTools,
                    "SELECT * FROM ws_preview_cache WHERE login_name = $1 ORDER BY (object_type = $2) DESC, updated_on DESC LIMIT 1", sLogin, (int)reObject);
                // With no cached rows the ref values keep what the caller passed in.
                if (oCache.Rows.Count == 0) return;
                DataRow oRow = oCache.Rows[0];
                rsMainPage = DbHelp.Text(oRow["MAIN_PAGE"]);
                rsSubPage = DbHelp.Text(oRow["SUB_PAGE"]);
                rsSplitter = DbHelp.Text(oRow["SPLITTER_DISTANCE"]);
                rsNavBar = DbHelp.Text(oRow["NAV_BAR_STATUS"]);
                rsZoom = DbHelp.Text(oRow["WF_ZOOM"]);
                rsInternalSplitter = DbHelp.Text(oRow["INTERNAL_SPLITTER_DISTANCE"]);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "CachePrviewPage", "DocumentTools", "Utilities");
            }
        }

        /// <summary>The remembered answer of the user to "assign a workflow now?" on Send for the object type: 0 ask, 1 assign, 2 do not.</summary>
        public void GetCachedOperationOnSend(ref int riOperation, int riObjectType)
        {
            try
            {
                // With no stored answer the result is 0, so the user is asked.
                riOperation = DbHelp.ScalarInt(oTools, 0, "SELECT operation_id FROM user_cached_operation WHERE login_name = $1 AND object_type = $2", oTools.LoginName ?? string.Empty, riObjectType);
            }
            catch (Exception ex)
            {
                // On an error the answer falls back to 0, so the user is asked again rather than
                // an old choice being applied.
                riOperation = 0;
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetCachedOperationOnSend", "DocumentTools", "Utilities");
            }
        }

        /// <summary>Remembers the user's answer to "assign a workflow now?" on Send for the object type (0 = ask again).</summary>
        public void SetCachedOperationOnSend(int riOperation, int riObjectType)
        {
            try
            {
                // Upserts one answer for each login and object type, replacing any earlier one.
                DbHelp.Exec(oTools,
                    "INSERT INTO user_cached_operation (login_name, object_type, operation_id) VALUES ($1, $2, $3) ON CONFLICT (login_name, object_type) DO UPDATE SET operation_id = EXCLUDED.operation_id",
                    oTools.LoginName ?? string.Empty, riObjectType, riOperation);
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "SetCachedOperationOnSend", "DocumentTools", "Utilities");
            }
        }

        /// <summary>Puts an object into a personal folder (EXPLORER_PF_SEND_TO, with the folder's type). Returns 1, or -1 with rsErr.</summary>
        public int UpdateInPersonalFolder(int riFolderId, int riObjectId, ref string rsErr)
        {
            try
            {
                // The folder's type is copied into the send-to row; a missing folder stops the
                // method before anything is inserted.
                object oType = DbHelp.Scalar(oTools, "SELECT folder_type FROM explorer_folder WHERE folder_id = $1", riFolderId);
                if (oType == null)
                {
                    rsErr = "The personal folder " + riFolderId + " does not exist.";
                    return -1;
                }
                // NOT EXISTS skips an object already in that folder, and the method still returns
                // 1 in that case.
                DbHelp.Exec(oTools,
                    "INSERT INTO explorer_pf_send_to (folder_id, folder_type, object_id) SELECT $1, $2, $3 WHERE NOT EXISTS (SELECT 1 FROM explorer_pf_send_to WHERE folder_id = $1 AND object_id = $3)",
                    riFolderId, Convert.ToInt32(oType), riObjectId);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "UpdateInPersonalFolder", "DocumentTools", "Utilities");
                return -1;
            }
        }

        #endregion
    }
}
