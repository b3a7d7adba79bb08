/*
 * Holds the part business logic, using the session's Tools or one passed in. Create validates and
 * inserts a single part with its child rows, while the details and defaults queries return
 * DataSets of named tables. CheckAction holds the status rules used by approval, revision,
 * obsolete, revoke, reject and delete. The rest renumbers parts and documents, keeps per-user
 * caches, and bulk-imports parts, documents and plant attributes. Create, Delete, ImportParts and
 * BulkImportAttributes each open a transaction, set bOpen, and roll back in their catch only while
 * bOpen is true. Errors are logged and returned as FAILURE or ERROR with the message in rsErr,
 * which several methods also fill with a success text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Shared;
using Utilities;

namespace WBizLogics
{
    /// <summary>The part business logic: creation, details, lifecycle rules, renumbering, deletion and bulk import support.</summary>
    public class CPartMaster
    {
        /// <summary>
        /// These values match PART_STATUS and the SQL CASE texts below: 1 Approved, 2 Released, 3
        /// Obsolete, anything else Work In Progress. Changing one means changing those CASE
        /// expressions too.
        /// </summary>
        internal const int STATUS_WIP = 0, STATUS_APPROVED = 1, STATUS_RELEASED = 2, STATUS_OBSOLETE = 3;
        /// <summary>
        /// The object code of parts, used in GENEALOGY.OBJECT and as OBJECT_TYPE in PLANT_OBJECTS
        /// and the other object-keyed tables.
        /// </summary>
        internal const int OBJECT_PART = 2;

        // PART_MASTER columns a new part never takes from the row handed in: they are set by the creation itself.
        private static readonly HashSet<string> aNotCopied = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "part_id", "created_on", "last_edited_on", "approved_by", "approved_on", "rejected_by", "rejected_on", "released_by", "released_on",
            "revised_by", "revised_on", "obsoleted_by", "obsoleted_on", "revoked_by", "revoked_on"
        };

        /// <summary>
        /// Reads the gateway on each use, so the current session Tools is always taken. Methods
        /// that take a roTools prefer it when it is not null.
        /// </summary>
        private Tools oTools
        {
            get { return CAccessGateway.moTools; }
        }

        #region Creation

        /// <summary>
        /// Checks a new part ("ADD"): table "PartDetails" (PART_MASTER columns plus UOM, SHAPE_CODE, SOURCE_NAME,
        /// PART_TYPE_CODE), "Conv_Type_Details" and "PART_VENDORS". rbOk false with the reason in rsErr when it may not be saved.
        /// </summary>
        public CEnum.ReturnCodes Validate(ref DataSet roDsPart, ref bool rbOk, string rsMode, ref string rsErr)
        {
            try
            {
                // Only "ADD" is known, in any case and with spaces trimmed; a null mode counts as
                // empty and is refused.
                if (!"ADD".Equals((rsMode ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    rsErr = "Unknown validation mode '" + rsMode + "'.";
                    return CEnum.ReturnCodes.FAILURE;
                }
                // A refused part still returns SUCCESS, with rbOk false and the reason in rsErr.
                // FAILURE means the check itself could not run.
                string sReason = ValidateNewPart(oTools, roDsPart);
                rbOk = sReason == null;
                rsErr = sReason ?? string.Empty;
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Validate", "CPartMaster", "WBizLogics");
                return CEnum.ReturnCodes.FAILURE;
            }
        }

        /// <summary>
        /// Creates the part of table "PartDetails" in Work In Progress at internal revision 0, with its conversion factors
        /// ("Conv_Type_Details" -> PART_UOM_CONV_FACTOR), vendors ("PART_VENDORS" -> PART_SOURCE_VENDOR_DETAILS), manual
        /// workflow ("ManualWorkFlow" -> PART_MANUAL_WORKFLOW), its creation plant (PLANT_OBJECTS) and first revision row
        /// (PART_MASTER_REV). riPartId / riStatus receive the new part; rsErr the message to show.
        /// </summary>
        public CEnum.ReturnCodes Create(ref DataSet roDsPart, ref int riPartId, ref int riStatus, ref string rsErr, Tools roTools)
        {
            // A Tools passed in decides which connection all reads and writes use; without one,
            // the session's is used.
            Tools oDb = roTools ?? oTools;
            bool bOpen = false;
            try
            {
                // The checks run again here, so a caller that skips Validate still cannot create a
                // part that breaks them.
                string sReason = ValidateNewPart(oDb, roDsPart);
                if (sReason != null)
                {
                    rsErr = sReason;
                    return CEnum.ReturnCodes.FAILURE;
                }
                // The checks above already refused a missing row, so oPart is set here.
                DataRow oPart = PartRow(roDsPart);
                // Resolved values go in first. The copy loop skips any key already present, so a
                // PART_STATUS or UOM_CODE in the row cannot override them.
                Dictionary<string, object> oValues = ResolveNewPart(oDb, oPart);
                Dictionary<string, string> oTypes = DbHelp.ColumnTypes(oDb, "part_master");
                // Copies only columns whose lower-case name exists in PART_MASTER and is neither
                // resolved nor in aNotCopied. A column the table lacks, such as SHAPE_CODE, is
                // dropped.
                foreach (DataColumn oColumn in oPart.Table.Columns)
                {
                    string sName = oColumn.ColumnName.ToLowerInvariant();
                    if (!oTypes.ContainsKey(sName) || oValues.ContainsKey(sName) || aNotCopied.Contains(sName)) continue;
                    object oValue = oPart[oColumn];
                    if (oValue is string) oValue = DbHelp.Unescape(oValue);
                    // Each value is converted to the database type of its column, so text from the
                    // form is stored as numbers or dates as needed.
                    oValues[sName] = DbHelp.ToDb(oValue, oTypes[sName], oColumn.ColumnName);
                }

                // Columns, placeholders and values are built in step, so the nth value gets $n.
                // For example, part_no and then uom_code become $1 and $2.
                var oColumns = new List<string>();
                var oParams = new List<string>();
                var oArgs = new List<object>();
                foreach (KeyValuePair<string, object> oPair in oValues)
                {
                    // Only column names enter the SQL text, through DbHelp.Ident; every value goes
                    // as a parameter.
                    oColumns.Add(DbHelp.Ident(oPair.Key));
                    oArgs.Add(oPair.Value);
                    oParams.Add("$" + oArgs.Count);
                }

                // The transaction starts only after all reading and checking, so an error before
                // this point has nothing to roll back.
                DbHelp.Begin(oDb);
                bOpen = true;
                // Both timestamps come from the server's LOCALTIMESTAMP. The returned PART_ID keys
                // every child row below.
                int iPartId = DbHelp.ScalarInt(oDb, -1,
                    "INSERT INTO part_master (" + string.Join(", ", oColumns) + ", created_on, last_edited_on) VALUES (" + string.Join(", ", oParams) + ", LOCALTIMESTAMP, LOCALTIMESTAMP) RETURNING part_id",
                    oArgs.ToArray());

                DataTable oConv = roDsPart.Tables.Contains("Conv_Type_Details") ? roDsPart.Tables["Conv_Type_Details"] : null;
                if (oConv != null)
                    foreach (DataRow oRow in oConv.Rows)
                    {
                        // Rows the caller deleted are skipped, since the values of a deleted
                        // DataRow cannot be read.
                        if (oRow.RowState == DataRowState.Deleted) continue;
                        DbHelp.Exec(oDb, "INSERT INTO part_uom_conv_factor (part_id, con_id, con_type, con_uom, con_fact) VALUES ($1, $2, $3, $4, $5)",
                            iPartId, DbHelp.ToDb(oRow["CON_ID"], "integer", "CON_ID"), DbHelp.Unescape(oRow["CON_TYPE"]), DbHelp.Unescape(oRow["CON_UOM"]),
                            DbHelp.ToDb(oRow["CON_FACT"], "numeric", "CON_FACT"));
                    }

                DataTable oVendors = roDsPart.Tables.Contains("PART_VENDORS") ? roDsPart.Tables["PART_VENDORS"] : null;
                if (oVendors != null)
                {
                    // The position counts only vendors that are kept. An explicit PRIORITY wins; a
                    // blank one takes the row's place among vendors with a code. For example, A
                    // (blank), no code, B (blank) gives A 1 and B 2.
                    int iPriority = 0;
                    foreach (DataRow oRow in oVendors.Rows)
                    {
                        if (oRow.RowState == DataRowState.Deleted || DbHelp.Text(oRow["VENDOR_CODE"]).Length == 0) continue;
                        iPriority++;
                        object oPriority = oVendors.Columns.Contains("PRIORITY") && DbHelp.Text(oRow["PRIORITY"]).Length > 0 ? DbHelp.ToDb(oRow["PRIORITY"], "integer", "PRIORITY") : (object)iPriority;
                        object oRemarks = oVendors.Columns.Contains("VENDOR_REMARKS") ? (object)DbHelp.Unescape(oRow["VENDOR_REMARKS"]) : DBNull.Value;
                        // If a vendor code repeats, its first row is kept and later ones are
                        // ignored.
                        DbHelp.Exec(oDb, "INSERT INTO part_source_vendor_details (part_id, vendor_code, priority, vendor_remarks) VALUES ($1, $2, $3, $4) ON CONFLICT (part_id, vendor_code) DO NOTHING",
                            iPartId, DbHelp.Text(oRow["VENDOR_CODE"]), oPriority, oRemarks ?? (object)DBNull.Value);
                    }
                }

                DataTable oManual = roDsPart.Tables.Contains("ManualWorkFlow") ? roDsPart.Tables["ManualWorkFlow"] : null;
                if (oManual != null)
                {
                    // Each kept workflow row gets SL_NO 1, 2, 3 … in table order.
                    int iSlNo = 0;
                    foreach (DataRow oRow in oManual.Rows)
                    {
                        if (oRow.RowState == DataRowState.Deleted) continue;
                        // ROW_DATA stores every column of the row as "NAME=value" lines, including
                        // columns the table has no field for. For example, STAGE_ID 3 and SEQ 1
                        // give "STAGE_ID=3\nSEQ=1\n".
                        var oData = new StringBuilder();
                        foreach (DataColumn oColumn in oManual.Columns)
                            oData.Append(oColumn.ColumnName).Append('=').Append(DbHelp.Text(oRow[oColumn])).Append('\n');
                        int iStage;
                        // A STAGE_ID that is not a whole number, or is absent, is stored as NULL.
                        object oStage = oManual.Columns.Contains("STAGE_ID") && int.TryParse(DbHelp.Text(oRow["STAGE_ID"]), out iStage) ? (object)iStage : DBNull.Value;
                        object oLogin = oManual.Columns.Contains("LOGIN_NAME") ? (object)DbHelp.Text(oRow["LOGIN_NAME"]) : DBNull.Value;
                        DbHelp.Exec(oDb, "INSERT INTO part_manual_workflow (part_id, sl_no, login_name, stage_id, row_data) VALUES ($1, $2, $3, $4, $5)",
                            iPartId, ++iSlNo, oLogin, oStage, oData.ToString());
                    }
                }

                // A plant row is written only when the session has a plant (id above 0).
                if (oDb.miPlantID > 0)
                    DbHelp.Exec(oDb, "INSERT INTO plant_objects (object_id, object_type, plant_id, operation_type) VALUES ($1, $2, $3, $4)",
                        iPartId, OBJECT_PART, oDb.miPlantID, (int)Enumerators.ObjectSharingStatus.Creation);

                // The revision row reads back the stored part, so REVISION_NO is the series'
                // external number for INT_REV_NO 0, the entry the checks require.
                DbHelp.Exec(oDb,
                    "INSERT INTO part_master_rev (part_id, int_rev_no, revision_no, revised_by, revised_on, changes)"
                    + " SELECT PM.part_id, PM.int_rev_no, RSD.external_rev_no, $2, LOCALTIMESTAMP, 'Created' FROM part_master PM"
                    + " LEFT JOIN rev_series_dtl_mstr RSD ON RSD.rev_series_id = PM.rev_series_id AND RSD.internal_rev_no = PM.int_rev_no WHERE PM.part_id = $1",
                    iPartId, oDb.LoginName ?? string.Empty);
                DbHelp.Commit(oDb);
                bOpen = false;

                riPartId = iPartId;
                riStatus = STATUS_WIP;
                // The message uses the part number as it was stored in oValues.
                rsErr = "Part " + oValues["part_no"] + " has been created successfully.";
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                if (bOpen) DbHelp.Rollback(oDb);
                rsErr = ex.Message;
                oDb.ErrorLog(ex.ToString(), ex.Message, "Create", "CPartMaster", "WBizLogics");
                return CEnum.ReturnCodes.FAILURE;
            }
        }

        /// <summary>
        /// Uses "PartDetails" when present, else the first table. Returns the first row that is not
        /// deleted, so any later rows are ignored.
        /// </summary>
        private static DataRow PartRow(DataSet roDsPart)
        {
            if (roDsPart == null || roDsPart.Tables.Count == 0) return null;
            DataTable oTable = roDsPart.Tables.Contains("PartDetails") ? roDsPart.Tables["PartDetails"] : roDsPart.Tables[0];
            foreach (DataRow oRow in oTable.Rows)
                if (oRow.RowState != DataRowState.Deleted) return oRow;
            return null;
        }

        private static string Cell(DataRow roRow, string rsColumn)
        {
            // A missing column reads as "", so callers may leave optional fields out of the table.
            return roRow.Table.Columns.Contains(rsColumn) ? DbHelp.Text(DbHelp.Unescape(roRow[rsColumn])) : string.Empty;
        }

        /// <summary>The reason a new part cannot be saved, or null.</summary>
        private static string ValidateNewPart(Tools roDb, DataSet roDsPart)
        {
            DataRow oPart = PartRow(roDsPart);
            if (oPart == null) return "There are no part details to save.";
            string sPartNo = Cell(oPart, "PART_NO");
            if (sPartNo.Length == 0) return "Please enter the part number.";
            if (Cell(oPart, "PART_DESC").Length == 0) return "Please enter the part description.";
            // Stored numbers are compared trimmed and ignoring case, so a stored " ab12 " blocks
            // "AB12".
            if (DbHelp.Scalar(roDb, "SELECT 1 FROM part_master WHERE upper(trim(part_no)) = upper($1) LIMIT 1", sPartNo) != null)
                return "The part number " + sPartNo + " already exists. Please enter another part number.";

            int iGenoKey;
            // GENO_KEY must be a positive integer, and it must belong to a genealogy whose OBJECT
            // is the part code.
            if (!int.TryParse(Cell(oPart, "GENO_KEY"), out iGenoKey) || iGenoKey <= 0)
                return "Please select the genealogy of the part.";
            if (DbHelp.Scalar(roDb, "SELECT 1 FROM genealogy WHERE geno_key = $1 AND object = $2", iGenoKey, OBJECT_PART) == null)
                return "The selected genealogy is not a part genealogy.";
            // A PART_LENGTH of 0, or no settings row (default 0), allows any length. A length of
            // 8, for example, refuses "AB12".
            int iLength = DbHelp.ScalarInt(roDb, 0, "SELECT part_length FROM dp_level_part WHERE geno_key = $1", iGenoKey);
            if (iLength > 0 && sPartNo.Length != iLength)
                return "The part number must have " + iLength + " characters for the selected genealogy.";

            // The part starts at internal revision 0, and its first revision row reads that entry,
            // so the series must contain it.
            int iRevSeries;
            if (!int.TryParse(Cell(oPart, "REV_SERIES_ID"), out iRevSeries) || iRevSeries <= 0)
                return "No revision series is set for the part. Please set the part revision series in the part settings.";
            if (DbHelp.Scalar(roDb, "SELECT 1 FROM rev_series_dtl_mstr WHERE rev_series_id = $1 AND internal_rev_no = 0", iRevSeries) == null)
                return "The revision series of the part has no first revision (internal revision 0).";

            string sUom = Cell(oPart, "UOM");
            // UOM, as text or code, is checked first. UOM_CODE is checked only when UOM is empty,
            // the same order ResolveNewPart takes.
            if (sUom.Length > 0 && ResolveUom(roDb, sUom) == null) return "The unit of measure " + sUom + " does not exist.";
            string sUomCode = Cell(oPart, "UOM_CODE");
            if (sUom.Length == 0 && sUomCode.Length > 0 && ResolveUom(roDb, sUomCode) == null) return "The unit of measure " + sUomCode + " does not exist.";
            string sWeightUom = Cell(oPart, "WEIGHT_UOM");
            if (sWeightUom.Length > 0 && ResolveUom(roDb, sWeightUom) == null) return "The weight unit " + sWeightUom + " does not exist.";
            string sType = Cell(oPart, "PART_TYPE_CODE");
            if (sType.Length > 0 && DbHelp.Scalar(roDb, "SELECT part_type_id FROM part_type_master WHERE upper(part_type_code) = upper($1)", sType) == null)
                return "The part type " + sType + " does not exist.";
            string sShape = Cell(oPart, "SHAPE_CODE");
            if (sShape.Length > 0 && DbHelp.Scalar(roDb, "SELECT shape_id FROM shape_master WHERE upper(shape_code) = upper($1)", sShape) == null)
                return "The shape " + sShape + " does not exist.";
            // SOURCE_ID and WORK_FLOW_TEAM_ID are optional. A non-number or a value of 0 or less
            // passes here and is stored as NULL.
            int iSourceId;
            if (int.TryParse(Cell(oPart, "SOURCE_ID"), out iSourceId) && iSourceId > 0
                && DbHelp.Scalar(roDb, "SELECT 1 FROM source_master WHERE source_id = $1", iSourceId) == null)
                return "The source of the part does not exist.";
            int iTeam;
            if (int.TryParse(Cell(oPart, "WORK_FLOW_TEAM_ID"), out iTeam) && iTeam > 0
                && DbHelp.Scalar(roDb, "SELECT 1 FROM wf_team_mst WHERE wf_team_id = $1", iTeam) == null)
                return "The workflow team of the part does not exist.";

            // An empty date is allowed and an unparsable one is refused. An end equal to the start
            // passes; only an earlier end is refused.
            DateTime dtFrom = DateTime.MinValue, dtEnd = DateTime.MinValue;
            string sErr = string.Empty;
            var oFormatter = new CDateTimeFormatter();
            bool bFrom = Cell(oPart, "VALID_FROM").Length > 0 && oFormatter.ForceFormat(Cell(oPart, "VALID_FROM"), ref dtFrom, ref sErr);
            bool bEnd = Cell(oPart, "END_OF_LIFE").Length > 0 && oFormatter.ForceFormat(Cell(oPart, "END_OF_LIFE"), ref dtEnd, ref sErr);
            if (Cell(oPart, "VALID_FROM").Length > 0 && !bFrom) return "The valid-from date is not a valid date.";
            if (Cell(oPart, "END_OF_LIFE").Length > 0 && !bEnd) return "The end-of-life date is not a valid date.";
            if (bFrom && bEnd && dtEnd < dtFrom) return "The end-of-life date must not be earlier than the valid-from date.";

            // Each kept conversion row needs a CON_FACT that parses as a decimal. An empty factor
            // fails here rather than at the insert.
            if (roDsPart.Tables.Contains("Conv_Type_Details"))
                foreach (DataRow oRow in roDsPart.Tables["Conv_Type_Details"].Rows)
                {
                    if (oRow.RowState == DataRowState.Deleted) continue;
                    decimal dFactor;
                    if (!decimal.TryParse(DbHelp.Text(oRow["CON_FACT"]), out dFactor))
                        return "The conversion factor of " + DbHelp.Text(oRow["CON_TYPE"]) + " (" + DbHelp.Text(oRow["CON_UOM"]) + ") is not a number.";
                }
            if (roDsPart.Tables.Contains("PART_VENDORS"))
                foreach (DataRow oRow in roDsPart.Tables["PART_VENDORS"].Rows)
                {
                    // Rows without a vendor code are skipped here, just as Create skips them.
                    if (oRow.RowState == DataRowState.Deleted || DbHelp.Text(oRow["VENDOR_CODE"]).Length == 0) continue;
                    if (DbHelp.Scalar(roDb, "SELECT 1 FROM vendor_hdr_mst WHERE vendor_code = $1", DbHelp.Text(oRow["VENDOR_CODE"])) == null)
                        return "The vendor " + DbHelp.Text(oRow["VENDOR_CODE"]) + " does not exist.";
                }
            return null;
        }

        /// <summary>The values of a new part that come from its codes and the session rather than from the row as it is.</summary>
        private static Dictionary<string, object> ResolveNewPart(Tools roDb, DataRow roPart)
        {
            // The keys ignore case, so Create's lower-case column check finds them.
            var oValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            oValues["part_no"] = Cell(roPart, "PART_NO");
            // UOM wins over UOM_CODE, and both go through ResolveUom, so either the unit's code or
            // its text is accepted.
            string sUom = Cell(roPart, "UOM").Length > 0 ? Cell(roPart, "UOM") : Cell(roPart, "UOM_CODE");
            oValues["uom_code"] = sUom.Length > 0 ? (object)ResolveUom(roDb, sUom) : DBNull.Value;
            if (Cell(roPart, "WEIGHT_UOM").Length > 0) oValues["weight_uom"] = ResolveUom(roDb, Cell(roPart, "WEIGHT_UOM"));
            string sType = Cell(roPart, "PART_TYPE_CODE");
            if (sType.Length > 0)
            {
                // The type code was found by the checks, so the first row is present.
                DataTable oType = DbHelp.Table(roDb, "SELECT part_type_id, is_assembly FROM part_type_master WHERE upper(part_type_code) = upper($1)", sType);
                oValues["part_type_id"] = oType.Rows[0]["PART_TYPE_ID"];
            }
            string sShape = Cell(roPart, "SHAPE_CODE");
            oValues["shape_id"] = sShape.Length > 0 ? DbHelp.Scalar(roDb, "SELECT shape_id FROM shape_master WHERE upper(shape_code) = upper($1)", sShape) : DBNull.Value;
            int iId;
            // Ids that are not positive integers are stored as NULL rather than 0.
            oValues["source_id"] = int.TryParse(Cell(roPart, "SOURCE_ID"), out iId) && iId > 0 ? (object)iId : DBNull.Value;
            oValues["work_flow_team_id"] = int.TryParse(Cell(roPart, "WORK_FLOW_TEAM_ID"), out iId) && iId > 0 ? (object)iId : DBNull.Value;
            oValues["image_id"] = int.TryParse(Cell(roPart, "IMAGE_ID"), out iId) && iId > 0 ? (object)iId : DBNull.Value;
            // Every new part starts at internal revision 0, in Work In Progress, not under
            // revision and with no documents. Create relies on this for its returned status and
            // first revision row.
            oValues["int_rev_no"] = 0;
            oValues["int_rev_no_index"] = 0;
            oValues["int_ver_no"] = 0;
            oValues["part_status"] = STATUS_WIP;
            oValues["is_under_rev"] = 0;
            oValues["has_documents"] = 0;
            // Creator and last editor are the session login, or "" when there is none.
            oValues["created_by"] = roDb.LoginName ?? string.Empty;
            oValues["last_edited_by"] = roDb.LoginName ?? string.Empty;
            return oValues;
        }

        /// <summary>The UOM_CODE of a unit given by its code or its text, or null.</summary>
        private static string ResolveUom(Tools roDb, string rsUom)
        {
            // The value may be either the unit's code or its text, matched ignoring case and
            // trimmed; at most one code is returned.
            object oCode = DbHelp.Scalar(roDb, "SELECT uom_code FROM uom_mstr WHERE upper(uom_code) = upper($1) UNION ALL SELECT uom_code FROM uom_mstr WHERE upper(uom) = upper($1) LIMIT 1", rsUom.Trim());
            return oCode == null ? null : oCode.ToString();
        }

        #endregion

        #region Details and defaults

        /// <summary>
        /// The part: T[0] its PART_MASTER row with its codes and texts (EXTERNAL_REV_NO, UOM, PART_TYPE_CODE, SHAPE_CODE and
        /// the shape's DIMENSION/CONSTANT columns, SOURCE_NAME, WF_TEAM_NAME, ORDER_NO, WEIGHT_UOM_DESC, ...), then the named
        /// tables Doc_Details, Conv_Type_Details, PART_VENDORS, Used_List (where used) and Controll_Settings (CONFIG_PART).
        /// FAILURE with an empty T[0] when the part does not exist.
        /// </summary>
        public CEnum.ReturnCodes GetPartDetails(int riPartId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // Builds the nine shape column pairs, for example ", SM.DIMENSION1,
                // COALESCE(SM.CONSTANT1, 0)::integer AS CONSTANT1" through 9. A constant that is
                // not set reads 0.
                var oShape = new StringBuilder();
                for (int i = 1; i <= 9; i++)
                    oShape.Append(", SM.DIMENSION").Append(i).Append(", COALESCE(SM.CONSTANT").Append(i).Append(", 0)::integer AS CONSTANT").Append(i);
                DataSet oDs = new DataSet();
                // PartDetails must stay first, because callers and the not-found check use
                // Tables[0]. ORDER_NO joins all linked orders in ORDER_ID order, for example
                // "A1,B7", and ORDER_ID is the lowest linked id. A NULL or 0 status reads Work In
                // Progress.
                AddTable(oDs, "PartDetails",
                    "SELECT PM.*, RSD.EXTERNAL_REV_NO, PT.PART_TYPE_CODE, PT.PART_TYPE_DESC, U.UOM, WU.UOM AS WEIGHT_UOM_DESC, SM.SHAPE_CODE, SM.SHAPE_DESC" + oShape
                    + ", SRC.SOURCE_CODE, SRC.SOURCE_NAME, WT.WF_TEAM_NAME, G.GENEALOGY_STRING, RSH.DESCR AS REV_SERIES_DESC"
                    + ", (SELECT string_agg(OM.ORDER_NO, ',' ORDER BY OM.ORDER_ID) FROM part_order_link POL INNER JOIN order_master OM ON OM.order_id = POL.order_id WHERE POL.part_id = PM.part_id) AS ORDER_NO"
                    + ", (SELECT MIN(POL.ORDER_ID) FROM part_order_link POL WHERE POL.part_id = PM.part_id) AS ORDER_ID"
                    + ", CASE PM.PART_STATUS WHEN 1 THEN 'Approved' WHEN 2 THEN 'Released' WHEN 3 THEN 'Obsolete' ELSE 'Work In Progress' END AS PART_STATUS_DESC"
                    + " FROM part_master PM"
                    + " LEFT JOIN rev_series_dtl_mstr RSD ON RSD.rev_series_id = PM.rev_series_id AND RSD.internal_rev_no = PM.int_rev_no"
                    + " LEFT JOIN rev_series_hdr_mst RSH ON RSH.rev_series_id = PM.rev_series_id"
                    + " LEFT JOIN part_type_master PT ON PT.part_type_id = PM.part_type_id"
                    + " LEFT JOIN uom_mstr U ON U.uom_code = PM.uom_code LEFT JOIN uom_mstr WU ON WU.uom_code = PM.weight_uom"
                    + " LEFT JOIN shape_master SM ON SM.shape_id = PM.shape_id LEFT JOIN source_master SRC ON SRC.source_id = PM.source_id"
                    + " LEFT JOIN wf_team_mst WT ON WT.wf_team_id = PM.work_flow_team_id LEFT JOIN genealogy G ON G.geno_key = PM.geno_key"
                    + " WHERE PM.part_id = $1", riPartId);
                // LINK_TYPE 0 is a link and any other value a reference. USER_REV_NO is the
                // document's internal revision as text.
                AddTable(oDs, "Doc_Details",
                    "SELECT CASE PD.LINK_TYPE WHEN 0 THEN 'LINK' ELSE 'REFER' END AS LR, PD.IDOC_ID, PD.LINK_TYPE, PD.LINKED_REFERED_DESC, PD.DOC_REVNO"
                    + ", DI.DOC_NO, DI.DOC_DESCRIPTION, DI.SHEET_NO, DI.NO_OF_SHEETS, DI.SHT_SIZE, DS.SHT_DESC, DI.INT_REV_NO, DI.INT_REV_NO::varchar AS USER_REV_NO"
                    + ", DI.DOC_STATUS, CASE DI.DOC_STATUS WHEN 1 THEN 'Approved' WHEN 2 THEN 'Released' WHEN 3 THEN 'Obsolete' ELSE 'Work In Progress' END AS DOC_STATUS_DESC"
                    + ", CASE PD.LINK_TYPE WHEN 0 THEN 'Linked' ELSE 'Referred' END AS LINKED_REFERED_DESC_TEXT, DI.GENO_KEY, G.GENEALOGY_STRING AS GENEALOGY_STRING_DESC"
                    + " FROM part_documents PD INNER JOIN doc_info DI ON DI.idoc_id = PD.idoc_id LEFT JOIN doc_size_mstr DS ON DS.sht_size = DI.sht_size"
                    + " LEFT JOIN genealogy G ON G.geno_key = DI.geno_key WHERE PD.part_id = $1 ORDER BY PD.link_type, DI.doc_no, DI.sheet_no", riPartId);
                // Conversion rows keep their shape formula and input unit through the left join,
                // even when the shape entry is missing.
                AddTable(oDs, "Conv_Type_Details",
                    "SELECT SCT.INPUT_UOM, PUC.CON_ID, PUC.CON_TYPE, PUC.CON_UOM, SCT.CON_FORMULA, PUC.CON_FACT, PUC.PART_ID FROM part_uom_conv_factor PUC"
                    + " LEFT JOIN shape_conv_type SCT ON SCT.con_id = PUC.con_id WHERE PUC.part_id = $1 ORDER BY PUC.con_id", riPartId);
                DataTable oVendors = AddTable(oDs, "PART_VENDORS",
                    "SELECT PSV.VENDOR_CODE, V.VENDOR_NAME, PSV.PRIORITY, PSV.VENDOR_REMARKS FROM part_source_vendor_details PSV"
                    + " LEFT JOIN vendor_hdr_mst V ON V.vendor_code = PSV.vendor_code WHERE PSV.part_id = $1 ORDER BY PSV.priority, PSV.vendor_code", riPartId);
                // With VENDOR_CODE as the key, callers can find and merge vendor rows by code.
                oVendors.PrimaryKey = new[] { oVendors.Columns["VENDOR_CODE"] };
                // The where-used query starts at the BOMs that hold the part and then climbs to
                // the BOMs that hold each parent. The 20-level cap also ends cycles. DISTINCT
                // merges a parent reached by several paths. For example, A in B and B in C gives a
                // row for B with child A and one for C with child B.
                AddTable(oDs, "Used_List",
                    "WITH RECURSIVE used AS ("
                    + " SELECT BH.parent_part_id AS id, BD.child_part_id, BH.bom_id, BH.bom_category_id, BH.is_variant, BD.base_qty, BD.sub_item_no, 1 AS depth"
                    + " FROM bom_dtl BD INNER JOIN bom_hdr BH ON BH.bom_id = BD.bom_id WHERE BD.child_part_id = $1"
                    + " UNION SELECT BH.parent_part_id, BD.child_part_id, BH.bom_id, BH.bom_category_id, BH.is_variant, BD.base_qty, BD.sub_item_no, U.depth + 1"
                    + " FROM used U INNER JOIN bom_dtl BD ON BD.child_part_id = U.id INNER JOIN bom_hdr BH ON BH.bom_id = BD.bom_id WHERE U.depth < 20)"
                    + " SELECT DISTINCT U.ID, PM.PART_NO AS NO, PM.PART_DESC AS DESCRIPTION, U.CHILD_PART_ID, U.BOM_ID, U.BOM_CATEGORY_ID AS BOM_USAGE_ID, U.IS_VARIANT AS BOM_ALT"
                    + ", U.BASE_QTY AS QTY, CU.UOM, U.SUB_ITEM_NO, CASE U.IS_VARIANT WHEN 1 THEN 'Variant' ELSE 'Alternate' END AS SUB_ITEM_TYPE, G.GENEALOGY_STRING, PT.PART_TYPE_CODE"
                    + " FROM used U INNER JOIN part_master PM ON PM.part_id = U.id LEFT JOIN part_master CP ON CP.part_id = U.child_part_id"
                    + " LEFT JOIN uom_mstr CU ON CU.uom_code = CP.uom_code LEFT JOIN genealogy G ON G.geno_key = PM.geno_key"
                    + " LEFT JOIN part_type_master PT ON PT.part_type_id = PM.part_type_id ORDER BY U.ID, U.CHILD_PART_ID", riPartId);
                // Only the first configuration row is returned.
                AddTable(oDs, "Controll_Settings", "SELECT * FROM config_part LIMIT 1");
                roDs = oDs;
                // roDs is set before this check, so a missing part still hands the caller the
                // empty tables, along with FAILURE.
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    rsErr = "The part " + riPartId + " does not exist.";
                    return CEnum.ReturnCodes.FAILURE;
                }
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetPartDetails", "CPartMaster", "WBizLogics");
                return CEnum.ReturnCodes.FAILURE;
            }
        }

        private DataTable AddTable(DataSet roDs, string rsName, string rsSql, params object[] raValues)
        {
            // Copy gives a table that belongs to no DataSet, as Tables.Add requires, and the
            // rename affects only that copy.
            DataTable oTable = DbHelp.Table(oTools, rsSql, raValues).Copy();
            oTable.TableName = rsName;
            roDs.Tables.Add(oTable);
            return oTable;
        }

        /// <summary>
        /// The defaults of a part genealogy node (DP_LEVEL_PART of the node or its nearest ancestor; the node of riPartId
        /// when riGenoKey is not given): T[0] one row with the flags, texts, type, unit, team, PART_LENGTH, PART_NUM_TMPL_ID,
        /// CAN_CHANGE_NUM_LOGIC, REV_SERIES_ID and EXTERNAL_REV_NO of internal revision 0 of the series; table
        /// CONTROLLSETTINGS with PART_NUM_AUTOGEN.
        /// </summary>
        public CEnum.ReturnCodes GetDefaultPropAndSettings(int riPartId, int riGenoKey, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                int iGenoKey = riGenoKey;
                // The part's node is used only when no key is given (0 or less) and a part id is.
                // A missing part gives -1.
                if (iGenoKey <= 0 && riPartId > 0)
                    iGenoKey = DbHelp.ScalarInt(oTools, -1, "SELECT geno_key FROM part_master WHERE part_id = $1", riPartId);
                DataSet oDs = new DataSet();
                // The query walks from the node up through its parents, at most 50 steps, and
                // keeps the settings of the nearest node that has a DP_LEVEL_PART row. For
                // example, node 30 without settings under parent 12 with settings gets 12's
                // settings. Joining onto a one-row select always gives exactly one row: with no
                // settings anywhere, the flags read 0 and the series comes from CONFIG_PART.
                // IS_ASSEMBLY falls back to the part type's flag.
                AddTable(oDs, "DEFAULT_PROPERTIES",
                    "WITH RECURSIVE chain AS (SELECT geno_key, parent_geno_key, 0 AS depth FROM genealogy WHERE geno_key = $1"
                    + " UNION ALL SELECT G.geno_key, G.parent_geno_key, C.depth + 1 FROM chain C INNER JOIN genealogy G ON G.geno_key = C.parent_geno_key WHERE C.depth < 50),"
                    + " dp AS (SELECT D.* FROM chain C INNER JOIN dp_level_part D ON D.geno_key = C.geno_key ORDER BY C.depth LIMIT 1),"
                    + " cfg AS (SELECT rev_series_id FROM config_part LIMIT 1)"
                    + " SELECT $1 AS GENO_KEY, COALESCE(dp.IS_WF_REQD, 0) AS IS_WF_REQD, dp.WORK_FLOW_TEAM_ID, WT.WF_TEAM_NAME, COALESCE(dp.IS_DESIGN_DRIVEN, 0) AS IS_DESIGN_DRIVEN"
                    + ", COALESCE(dp.IS_ASSEMBLY_DRIVEN, 0) AS IS_ASSEMBLY_DRIVEN, COALESCE(dp.IS_ASSEMBLY, PT.IS_ASSEMBLY, 0) AS IS_ASSEMBLY, COALESCE(dp.IS_CONFIGURABLE, 0) AS IS_CONFIGURABLE"
                    + ", COALESCE(dp.IS_APPROVAL_REQD, 0) AS IS_APPROVAL_REQD, COALESCE(dp.IS_CIR_REF_REQD, 0) AS IS_CIR_REF_REQD, U.UOM, dp.UOM_CODE, dp.PART_DESC, dp.PART_LONG_DESC"
                    + ", PT.PART_TYPE_CODE, dp.PART_TYPE_ID, COALESCE(dp.REV_SERIES_ID, cfg.rev_series_id) AS REV_SERIES_ID, RSD.EXTERNAL_REV_NO, dp.PART_LENGTH"
                    + ", dp.PART_NUM_TMPL_ID, dp.CAN_CHANGE_NUM_LOGIC, dp.DEFAULT_DOC_GENO_KEY"
                    + " FROM (SELECT 1) one LEFT JOIN dp ON TRUE LEFT JOIN cfg ON TRUE"
                    + " LEFT JOIN wf_team_mst WT ON WT.wf_team_id = dp.work_flow_team_id LEFT JOIN uom_mstr U ON U.uom_code = dp.uom_code"
                    + " LEFT JOIN part_type_master PT ON PT.part_type_id = dp.part_type_id"
                    + " LEFT JOIN rev_series_dtl_mstr RSD ON RSD.rev_series_id = COALESCE(dp.rev_series_id, cfg.rev_series_id) AND RSD.internal_rev_no = 0", iGenoKey);
                // A NULL autogeneration flag reads 0.
                AddTable(oDs, "CONTROLLSETTINGS", "SELECT COALESCE(PART_NUM_AUTOGEN, 0) AS PART_NUM_AUTOGEN, REV_SERIES_ID FROM config_part LIMIT 1");
                roDs = oDs;
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetDefaultPropAndSettings", "CPartMaster", "WBizLogics");
                return CEnum.ReturnCodes.FAILURE;
            }
        }

        /// <summary>The part's PART_STATUS (None and FAILURE when the part does not exist).</summary>
        public CEnum.ReturnCodes GetPartStatus(int riPartId, ref Enumerators.Part_Status reStatus, ref string rsErr)
        {
            try
            {
                // A NULL status reads 0 (Work In Progress); a null result means no such part.
                object oStatus = DbHelp.Scalar(oTools, "SELECT COALESCE(part_status, 0) FROM part_master WHERE part_id = $1", riPartId);
                if (oStatus == null)
                {
                    reStatus = Enumerators.Part_Status.None;
                    rsErr = "The part " + riPartId + " does not exist.";
                    return CEnum.ReturnCodes.FAILURE;
                }
                // The stored number is cast straight to Part_Status.
                reStatus = (Enumerators.Part_Status)Convert.ToInt32(oStatus);
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetPartStatus", "CPartMaster", "WBizLogics");
                return CEnum.ReturnCodes.FAILURE;
            }
        }

        #endregion

        #region Lifecycle rules

        /// <summary>
        /// Whether an action is allowed now (rbOk, else the reason in rsErr). ApprovalWorkFlow: Work In Progress or Approved,
        /// with every BOM component approved/released (else ERR_FAILURE and the components in roDs); REVISE: Released with a
        /// next revision in the series; OBSOLETE: Approved or Released; REVOKE: Obsolete, Approved, or a revision in work;
        /// Reject: Work In Progress or Approved; Delete: Work In Progress and used in no BOM.
        /// </summary>
        public CEnum.ReturnCodes Validate(int riPartId, ref bool rbOk, Enumerators.Part_Actions reAction, ref DataSet roDs, ref Tools roTools, ref string rsErr)
        {
            // A Tools passed in decides which connection the checks read from.
            Tools oDb = roTools ?? oTools;
            try
            {
                DataTable oBlocking = null;
                string sReason = CheckAction(oDb, riPartId, reAction, ref oBlocking);
                rbOk = sReason == null;
                rsErr = sReason ?? string.Empty;
                // Only an approval check fills the blocking table. When it has rows, the result is
                // ERR_FAILURE with rbOk false and the components in roDs. An empty table gives
                // SUCCESS.
                if (oBlocking != null && oBlocking.Rows.Count > 0)
                {
                    roDs = new DataSet();
                    roDs.Tables.Add(oBlocking);
                    return CEnum.ReturnCodes.ERR_FAILURE;
                }
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oDb.ErrorLog(ex.ToString(), ex.Message, "Validate", "CPartMaster", "WBizLogics");
                return CEnum.ReturnCodes.FAILURE;
            }
        }

        /// <summary>The part row the lifecycle rules look at, or null.</summary>
        internal static DataRow LifecycleRow(Tools roDb, int riPartId)
        {
            // NEXT_REV_NO is the lowest internal revision of the series above the current one, and
            // PREV_REV_NO the highest below it. For a series 0, 1, 3 at revision 1, next is 3 and
            // previous is 0; either is NULL when there is none. NULL statuses and revisions read
            // 0.
            DataTable oPart = DbHelp.Table(roDb,
                "SELECT PM.PART_ID, PM.PART_NO, COALESCE(PM.PART_STATUS, 0) AS PART_STATUS, COALESCE(PM.INT_REV_NO, 0) AS INT_REV_NO, PM.REV_SERIES_ID"
                + ", COALESCE(PM.IS_UNDER_REV, 0) AS IS_UNDER_REV, COALESCE(PM.IS_APPROVAL_REQD, 0) AS IS_APPROVAL_REQD"
                + ", (SELECT MIN(internal_rev_no) FROM rev_series_dtl_mstr R WHERE R.rev_series_id = PM.rev_series_id AND R.internal_rev_no > COALESCE(PM.int_rev_no, 0)) AS NEXT_REV_NO"
                + ", (SELECT MAX(internal_rev_no) FROM rev_series_dtl_mstr R WHERE R.rev_series_id = PM.rev_series_id AND R.internal_rev_no < COALESCE(PM.int_rev_no, 0)) AS PREV_REV_NO"
                + " FROM part_master PM WHERE PM.part_id = $1", riPartId);
            return oPart.Rows.Count == 0 ? null : oPart.Rows[0];
        }

        /// <summary>The status an approval takes the part to: Approved when an approval step is required first, else Released.</summary>
        internal static int ApprovalTarget(DataRow roPart)
        {
            // For example, a Work In Progress part with IS_APPROVAL_REQD 1 goes to Approved, and
            // without it to Released; an Approved part goes to Released.
            return Convert.ToInt32(roPart["PART_STATUS"]) == STATUS_WIP && Convert.ToInt32(roPart["IS_APPROVAL_REQD"]) == 1 ? STATUS_APPROVED : STATUS_RELEASED;
        }

        /// <summary>
        /// Unknown numbers read Work In Progress, the same as the SQL CASE texts.
        /// </summary>
        private static string StatusText(int riStatus)
        {
            switch (riStatus)
            {
                case STATUS_APPROVED: return "Approved";
                case STATUS_RELEASED: return "Released";
                case STATUS_OBSOLETE: return "Obsolete";
                default: return "Work In Progress";
            }
        }

        /// <summary>The reason an action is not allowed now, or null; roBlocking gets the BOM components that block an approval.</summary>
        internal static string CheckAction(Tools roDb, int riPartId, Enumerators.Part_Actions reAction, ref DataTable roBlocking)
        {
            DataRow oPart = LifecycleRow(roDb, riPartId);
            if (oPart == null) return "The part " + riPartId + " does not exist.";
            int iStatus = Convert.ToInt32(oPart["PART_STATUS"]);
            bool bUnderRev = Convert.ToInt32(oPart["IS_UNDER_REV"]) == 1;
            // This prefix is shared by most refusal messages, for example "The part X is Released;
            // …".
            string sPart = "The part " + oPart["PART_NO"] + " is " + StatusText(iStatus);
            switch (reAction)
            {
                case Enumerators.Part_Actions.ApprovalWorkFlow:
                    if (iStatus != STATUS_WIP && iStatus != STATUS_APPROVED) return sPart + "; only a part in Work In Progress or Approved can be approved.";
                    int iTarget = ApprovalTarget(oPart);
                    // Blocking components are the children of any BOM with this part as parent,
                    // other than the part itself, that are not Released. When the target is
                    // Approved, Approved children also pass. So for a Released target an Approved
                    // child blocks, and for an Approved target only Work In Progress or Obsolete
                    // children block.
                    roBlocking = DbHelp.Table(roDb,
                        "SELECT DISTINCT CP.PART_ID, CP.PART_NO, CP.PART_DESC, CASE COALESCE(CP.PART_STATUS, 0) WHEN 1 THEN 'Approved' WHEN 2 THEN 'Released' WHEN 3 THEN 'Obsolete' ELSE 'Work In Progress' END AS PART_STATUS"
                        + " FROM bom_hdr BH INNER JOIN bom_dtl BD ON BD.bom_id = BH.bom_id INNER JOIN part_master CP ON CP.part_id = BD.child_part_id"
                        + " WHERE BH.parent_part_id = $1 AND CP.part_id <> $1 AND NOT (COALESCE(CP.part_status, 0) = 2 OR ($2 = 1 AND COALESCE(CP.part_status, 0) = 1))"
                        + " ORDER BY CP.PART_NO", riPartId, iTarget).Copy();
                    roBlocking.TableName = "DEPENDENT_PARTS";
                    if (roBlocking.Rows.Count > 0)
                        return "The part " + oPart["PART_NO"] + " cannot be " + (iTarget == STATUS_RELEASED ? "released" : "approved") + ": " + roBlocking.Rows.Count
                            + " of its BOM components are not " + (iTarget == STATUS_RELEASED ? "released" : "approved or released") + ".";
                    return null;
                case Enumerators.Part_Actions.Reject:
                    // Reject follows the same status rule as approval, without the BOM check.
                    return iStatus == STATUS_WIP || iStatus == STATUS_APPROVED ? null : sPart + "; only a part in Work In Progress or Approved can be rejected.";
                case Enumerators.Part_Actions.REVISE:
                    // Revising needs a Released part that is not already under revision and whose
                    // series has a later revision.
                    if (iStatus != STATUS_RELEASED) return sPart + "; only a released part can be revised.";
                    if (bUnderRev) return "The part " + oPart["PART_NO"] + " is already under revision.";
                    if (oPart["NEXT_REV_NO"] == DBNull.Value) return "The revision series of the part " + oPart["PART_NO"] + " has no further revision.";
                    return null;
                case Enumerators.Part_Actions.OBSOLETE:
                    return iStatus == STATUS_APPROVED || iStatus == STATUS_RELEASED ? null : sPart + "; only an approved or released part can be obsoleted.";
                case Enumerators.Part_Actions.REVOKE:
                    // Revoke is allowed from Obsolete or Approved, or from Work In Progress while
                    // under revision with an earlier revision to return to.
                    if (iStatus == STATUS_OBSOLETE || iStatus == STATUS_APPROVED) return null;
                    if (iStatus == STATUS_WIP && bUnderRev && oPart["PREV_REV_NO"] != DBNull.Value) return null;
                    return sPart + "; only an obsoleted or approved part, or a revision in work, can be revoked.";
                case Enumerators.Part_Actions.Delete:
                    // Delete needs Work In Progress, and the part must be neither a component nor
                    // a parent in any BOM.
                    if (iStatus != STATUS_WIP) return sPart + "; only a part in Work In Progress can be deleted.";
                    if (DbHelp.Scalar(roDb, "SELECT 1 FROM bom_dtl WHERE child_part_id = $1 LIMIT 1", riPartId) != null)
                        return "The part " + oPart["PART_NO"] + " is used in a BOM and cannot be deleted.";
                    if (DbHelp.Scalar(roDb, "SELECT 1 FROM bom_hdr WHERE parent_part_id = $1 LIMIT 1", riPartId) != null)
                        return "The part " + oPart["PART_NO"] + " has a BOM and cannot be deleted.";
                    return null;
                default:
                    // Any other action returns a reason, so rbOk is false for it.
                    return "The action " + reAction + " is not a part status change.";
            }
        }

        /// <summary>Deletes a Work In Progress part that is used in no BOM (with all its revisions), with its own rows in the part tables.</summary>
        public CEnum.ReturnCodes Delete(int riPartId, ref string rsErr)
        {
            Tools oDb = oTools;
            bool bOpen = false;
            try
            {
                DataTable oNone = null;
                // A part that breaks the delete rule is refused before anything is removed.
                string sReason = CheckAction(oDb, riPartId, Enumerators.Part_Actions.Delete, ref oNone);
                if (sReason != null)
                {
                    rsErr = sReason;
                    return CEnum.ReturnCodes.FAILURE;
                }
                // The number is read before the rows go, for the message.
                string sPartNo = DbHelp.Scalar(oDb, "SELECT part_no FROM part_master WHERE part_id = $1", riPartId).ToString();
                DbHelp.Begin(oDb);
                bOpen = true;
                // Rows keyed by PART_ID are removed first, then the object-keyed rows filtered to
                // the part code, so documents sharing the id are untouched. The PART_MASTER row
                // goes last, after every row that refers to it.
                foreach (string sTable in new[] { "part_uom_conv_factor", "part_source_vendor_details", "part_documents", "part_master_rev", "recent_part_access_list", "part_order_link", "part_manual_workflow", "part_cn_request" })
                    DbHelp.Exec(oDb, "DELETE FROM " + sTable + " WHERE part_id = $1", riPartId);
                foreach (string sTable in new[] { "object_attribute_values", "custom_object_char_details", "plant_objects", "wbs_objects" })
                    DbHelp.Exec(oDb, "DELETE FROM " + sTable + " WHERE object_id = $1 AND object_type = $2", riPartId, OBJECT_PART);
                DbHelp.Exec(oDb, "DELETE FROM explorer_pf_send_to WHERE object_id = $1 AND folder_type = $2", riPartId, OBJECT_PART);
                DbHelp.Exec(oDb, "DELETE FROM dp_object_link_geno WHERE object_id = $1 AND object = $2", riPartId, OBJECT_PART);
                DbHelp.Exec(oDb, "DELETE FROM part_master WHERE part_id = $1", riPartId);
                DbHelp.Commit(oDb);
                bOpen = false;
                rsErr = "Part " + sPartNo + " has been deleted.";
                // S_OK has the same value as SUCCESS.
                return CEnum.ReturnCodes.S_OK;
            }
            catch (Exception ex)
            {
                if (bOpen) DbHelp.Rollback(oDb);
                rsErr = ex.Message;
                oDb.ErrorLog(ex.ToString(), ex.Message, "Delete", "CPartMaster", "WBizLogics");
                return CEnum.ReturnCodes.FAILURE;
            }
        }

        /// <summary>1 when every mandatory attribute row (MANDATORY = 1) has a CHAR_VALUE, else 0; -1 on error.</summary>
        public int CheckMandatoryAttributes(DataSet roDsAttributes)
        {
            try
            {
                // With no table, or without MANDATORY or CHAR_VALUE, there is nothing to check and
                // the result is 1.
                if (roDsAttributes == null || roDsAttributes.Tables.Count == 0) return 1;
                DataTable oTable = roDsAttributes.Tables[0];
                if (!oTable.Columns.Contains("MANDATORY") || !oTable.Columns.Contains("CHAR_VALUE")) return 1;
                foreach (DataRow oRow in oTable.Rows)
                    if (oRow.RowState != DataRowState.Deleted && DbHelp.Text(oRow["MANDATORY"]) == "1" && DbHelp.Text(oRow["CHAR_VALUE"]).Length == 0) return 0;
                return 1;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "CheckMandatoryAttributes", "CPartMaster", "WBizLogics");
                return -1;
            }
        }

        #endregion

        #region Renumbering

        /// <summary>Renumbers a part: PART_NO becomes rsNewNo, OLD_PART_NO keeps rsOldNo. rsErr gets the message to show.</summary>
        public CEnum.ReturnCodes Replace(int riPartId, string rsOldNo, string rsNewNo, string rsComment, ref string rsErr)
        {
            try
            {
                string sNew = DbHelp.Text(DbHelp.Unescape(rsNewNo));
                DataTable oPart = DbHelp.Table(oTools, "SELECT part_no, geno_key, COALESCE(part_status, 0) AS part_status FROM part_master WHERE part_id = $1", riPartId);
                if (oPart.Rows.Count == 0)
                {
                    rsErr = "The part " + riPartId + " does not exist.";
                    return CEnum.ReturnCodes.ERROR;
                }
                string sCurrent = DbHelp.Text(oPart.Rows[0]["PART_NO"]);
                if (sNew.Length == 0)
                {
                    rsErr = "Please enter the new part number.";
                    return CEnum.ReturnCodes.ERROR;
                }
                // The comparison is exact, so a change of case only passes here. The duplicate
                // check below skips this part, so that change is allowed.
                if (sNew == sCurrent)
                {
                    rsErr = "The new part number is the same as the current one.";
                    return CEnum.ReturnCodes.ERROR;
                }
                // Any status except Obsolete may be renumbered.
                if (Convert.ToInt32(oPart.Rows[0]["PART_STATUS"]) == STATUS_OBSOLETE)
                {
                    rsErr = "The part " + sCurrent + " is obsolete and cannot be renumbered.";
                    return CEnum.ReturnCodes.ERROR;
                }
                if (DbHelp.Scalar(oTools, "SELECT 1 FROM part_master WHERE upper(trim(part_no)) = upper($1) AND part_id <> $2 LIMIT 1", sNew, riPartId) != null)
                {
                    rsErr = "The part number " + sNew + " already exists. Please enter another part number.";
                    return CEnum.ReturnCodes.ERROR;
                }
                // A part without a genealogy has no length rule.
                int iLength = oPart.Rows[0]["GENO_KEY"] == DBNull.Value ? 0
                    : DbHelp.ScalarInt(oTools, 0, "SELECT part_length FROM dp_level_part WHERE geno_key = $1", oPart.Rows[0]["GENO_KEY"]);
                if (iLength > 0 && sNew.Length != iLength)
                {
                    rsErr = "The part number must have " + iLength + " characters for the genealogy of the part.";
                    return CEnum.ReturnCodes.ERROR;
                }
                // OLD_PART_NO gets rsOldNo when it is given, else the current number. For example,
                // current "P-1", rsOldNo "" and new "P-2" store "P-1" as the old number.
                string sOld = DbHelp.Text(DbHelp.Unescape(rsOldNo));
                string sComment = DbHelp.Text(DbHelp.Unescape(rsComment));
                // The comment replaces COMMENT_ON_CURRENT_STATUS only when it is not empty. The
                // single UPDATE needs no transaction.
                DbHelp.Exec(oTools,
                    "UPDATE part_master SET part_no = $2, old_part_no = $3, last_edited_by = $4, last_edited_on = LOCALTIMESTAMP"
                    + ", comment_on_current_status = CASE WHEN $5 = '' THEN comment_on_current_status ELSE $5 END WHERE part_id = $1",
                    riPartId, sNew, sOld.Length > 0 ? sOld : sCurrent, oTools.LoginName ?? string.Empty, sComment);
                rsErr = "The part number " + (sOld.Length > 0 ? sOld : sCurrent) + " has been replaced by " + sNew + ".";
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Replace", "CPartMaster", "WBizLogics");
                return CEnum.ReturnCodes.ERROR;
            }
        }

        /// <summary>Renumbers a document linked to a renumbered part (DOC_INFO.DOC_NO), unless that number is taken on the sheet.</summary>
        public CEnum.ReturnCodes ReplaceDocNo(int riDocId, string rsNewDocNo, string rsSheetNo, string rsComment, ref string rsErr, ref Tools roTools)
        {
            Tools oDb = roTools ?? oTools;
            try
            {
                string sNew = DbHelp.Text(DbHelp.Unescape(rsNewDocNo));
                // The sheet is compared with stored sheets trimmed, and a NULL sheet counts as "".
                string sSheet = DbHelp.Text(rsSheetNo);
                if (sNew.Length == 0)
                {
                    rsErr = "The new document number is empty.";
                    return CEnum.ReturnCodes.FAILURE;
                }
                // The same number may exist on another sheet. For example, "D1" sheet "2" may sit
                // beside "D1" sheet "1".
                if (DbHelp.Scalar(oDb, "SELECT 1 FROM doc_info WHERE upper(trim(doc_no)) = upper($1) AND COALESCE(trim(sheet_no), '') = $2 AND idoc_id <> $3 LIMIT 1", sNew, sSheet, riDocId) != null)
                {
                    rsErr = "The document number " + sNew + " (sheet " + sSheet + ") already exists.";
                    return CEnum.ReturnCodes.FAILURE;
                }
                // An update count of 0 is read as a missing document.
                if (DbHelp.Exec(oDb, "UPDATE doc_info SET doc_no = $2 WHERE idoc_id = $1", riDocId, sNew) == 0)
                {
                    rsErr = "The document " + riDocId + " does not exist.";
                    return CEnum.ReturnCodes.FAILURE;
                }
                rsErr = "The document number has been replaced by " + sNew + ".";
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oDb.ErrorLog(ex.ToString(), ex.Message, "ReplaceDocNo", "CPartMaster", "WBizLogics");
                return CEnum.ReturnCodes.FAILURE;
            }
        }

        #endregion

        #region Per-user state

        /// <summary>Remembers the parts of a search result (PART_ID) as the user's recently accessed parts (the newest 100 are kept).</summary>
        public void SAVE_RECENT_ACCESSED_LIST(ref DataSet roDsParts, ref string rsErr)
        {
            try
            {
                // Without a PART_ID column the call returns quietly and rsErr is unchanged.
                if (roDsParts == null || roDsParts.Tables.Count == 0 || !roDsParts.Tables[0].Columns.Contains("PART_ID")) return;
                var oIds = new List<int>();
                foreach (DataRow oRow in roDsParts.Tables[0].Rows)
                {
                    int iId;
                    // Keeps positive ids once each, in result order, and stops at the first 100.
                    if (oRow.RowState != DataRowState.Deleted && int.TryParse(DbHelp.Text(oRow["PART_ID"]), out iId) && iId > 0 && !oIds.Contains(iId)) oIds.Add(iId);
                    if (oIds.Count == 100) break;
                }
                if (oIds.Count == 0) return;
                DateTime dtNow = DateTime.Now;
                // Each id gets the current time minus its position in milliseconds, so the first
                // result is the newest. Three ids get now, now−1 ms and now−2 ms. The kind is
                // Unspecified to suit a timestamp column without a time zone.
                DateTime[] aTimes = oIds.Select((i, n) => DateTime.SpecifyKind(dtNow.AddMilliseconds(-n), DateTimeKind.Unspecified)).ToArray();
                string sLogin = oTools.LoginName ?? string.Empty;
                // The two arrays are unnested in pairs, ids missing from PART_MASTER are skipped,
                // and a part already in the list gets the new time.
                DbHelp.Exec(oTools,
                    "INSERT INTO recent_part_access_list (part_id, login_name, accessed_on) SELECT P.id, $2, P.t FROM unnest($1::integer[], $3::timestamp[]) AS P(id, t)"
                    + " WHERE EXISTS (SELECT 1 FROM part_master PM WHERE PM.part_id = P.id)"
                    + " ON CONFLICT (part_id, login_name) DO UPDATE SET accessed_on = EXCLUDED.accessed_on", oIds.ToArray(), sLogin, aTimes);
                // Keeps the newest 100 rows per login; part_id breaks ties in time.
                DbHelp.Exec(oTools,
                    "DELETE FROM recent_part_access_list WHERE login_name = $1 AND part_id NOT IN"
                    + " (SELECT part_id FROM recent_part_access_list WHERE login_name = $1 ORDER BY accessed_on DESC, part_id LIMIT 100)", sLogin);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "SAVE_RECENT_ACCESSED_LIST", "CPartMaster", "WBizLogics");
            }
        }

        /// <summary>Remembers the property view last used on a genealogy node (OBJECT_VIEWS_CACHE; view -2 when none). Returns 1 or -1.</summary>
        public int SaveViewsforAddandUpdate(int riGenoKey, int riObject, int riViewType, int riViewId, string rsLogin, ref Tools roTools, ref string rsErr)
        {
            Tools oDb = roTools ?? oTools;
            try
            {
                // Without a positive node nothing is stored, and the result is still 1.
                if (riGenoKey <= 0) return 1;
                // Only a null rsLogin falls back to the session login; an empty string is used as
                // it is.
                string sLogin = rsLogin ?? oDb.LoginName ?? string.Empty;
                // Deleting first keeps one row per node, login and object.
                DbHelp.Exec(oDb, "DELETE FROM object_views_cache WHERE geno_key = $1 AND login_name = $2 AND customize_object = $3", riGenoKey, sLogin, riObject);
                // A view id of 0 or less is stored as -2. View type 1 is stored as personal and
                // anything else as 0.
                DbHelp.Exec(oDb, "INSERT INTO object_views_cache (view_id, is_personalize, geno_key, login_name, customize_object) VALUES ($1, $2, $3, $4, $5)",
                    riViewId > 0 ? riViewId : -2, riViewType == 1 ? 1 : 0, riGenoKey, sLogin, riObject);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oDb.ErrorLog(ex.ToString(), ex.Message, "SaveViewsforAddandUpdate", "CPartMaster", "WBizLogics");
                return -1;
            }
        }

        #endregion

        #region Excel import

        /// <summary>The open (status 0) import script of a WBS: 1 with its IMPORT_ID and FILE_ID, 0 when there is none, -1 on error.</summary>
        public int GetOpenImportScript(int riWbsId, ref int riImportId, ref int riFileId, ref string rsErr)
        {
            try
            {
                // Takes the newest open script, the one with the highest IMPORT_ID; a NULL status
                // counts as open.
                DataTable oScript = DbHelp.Table(oTools, "SELECT import_id, file_id FROM wbs_import_hdr WHERE wbs_id = $1 AND COALESCE(status, 0) = 0 ORDER BY import_id DESC LIMIT 1", riWbsId);
                if (oScript.Rows.Count == 0)
                {
                    // With no open script both ids are -1 and the result is 0.
                    riImportId = -1;
                    riFileId = -1;
                    return 0;
                }
                riImportId = Convert.ToInt32(oScript.Rows[0]["IMPORT_ID"]);
                // A script without a file gives FILE_ID -1.
                riFileId = oScript.Rows[0]["FILE_ID"] == DBNull.Value ? -1 : Convert.ToInt32(oScript.Rows[0]["FILE_ID"]);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetOpenImportScript", "CPartMaster", "WBizLogics");
                return -1;
            }
        }

        /// <summary>The master tables a part/document import is checked against, each under its name (PART_MASTER, PART_GENEALOGY, DP_LEVEL_PART, ...).</summary>
        public CEnum.ReturnCodes GetDataToValidateBulckImport(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataSet oDs = new DataSet();
                // Each table is added under the name the import looks it up by. A failed query
                // fails the whole set.
                AddTable(oDs, "PART_MASTER", "SELECT PART_NO FROM part_master");
                AddTable(oDs, "PART_GENEALOGY", "SELECT GENEALOGY_STRING, GENO_KEY FROM genealogy WHERE object = $1 ORDER BY genealogy_string", OBJECT_PART);
                // A length of 0 allows any part number length (as for a new part); the import checks only a length it is given.
                AddTable(oDs, "DP_LEVEL_PART", "SELECT GENO_KEY, NULLIF(PART_LENGTH, 0) AS PART_LENGTH FROM dp_level_part");
                AddTable(oDs, "PART_TYPE_MASTER", "SELECT PART_TYPE_CODE, PART_TYPE_ID, COALESCE(IS_ASSEMBLY, 0) AS IS_ASSEMBLY FROM part_type_master");
                AddTable(oDs, "REV_SERIES_HDR_MST", "SELECT REV_SERIES, REV_SERIES_ID FROM rev_series_hdr_mst");
                AddTable(oDs, "UOM_MSTR", "SELECT UOM, UOM_CODE FROM uom_mstr");
                AddTable(oDs, "SOURCE_MASTER", "SELECT SOURCE_NAME, SOURCE_ID FROM source_master");
                AddTable(oDs, "VENDOR_HDR_MST", "SELECT VENDOR_NAME, VENDOR_CODE FROM vendor_hdr_mst");
                // REL marks a team that has a stage of type 2 or 3. Only status-1 teams are
                // listed, sorted by that text, so "NREL" teams come before "REL".
                AddTable(oDs, "WF_TEAM_MST",
                    "SELECT WT.WF_TEAM_NAME, WT.WF_TEAM_ID, CASE WHEN EXISTS (SELECT 1 FROM wf_team_stage_det S WHERE S.wf_team_id = WT.wf_team_id AND S.stage_type IN (2, 3)) THEN 'REL' ELSE 'NREL' END AS REL"
                    + " FROM wf_team_mst WT WHERE WT.status = 1 ORDER BY REL");
                AddTable(oDs, "SHAPE_MASTER", "SELECT SHAPE_CODE, SHAPE_ID FROM shape_master");
                // A NULL IS_ACTIVE counts as an active user.
                AddTable(oDs, "USER_MSTR", "SELECT LOGIN_NAME FROM user_mstr WHERE COALESCE(is_active, 1) = 1");
                AddTable(oDs, "PLANT_MASTER", "SELECT PLANT_CODE, PLANT_ID FROM plant_master");
                AddTable(oDs, "PLANT_USER_MASTER", "SELECT PM.PLANT_CODE, PU.LOGIN_NAME FROM plant_user_master PU INNER JOIN plant_master PM ON PM.plant_id = PU.plant_id");
                // Object 0 marks document genealogies, which sit beside the part ones above.
                AddTable(oDs, "DOC_GENEALOGY", "SELECT GENEALOGY_STRING AS DOCUMENT_GENEALOGY, GENO_KEY FROM genealogy WHERE object = 0 ORDER BY genealogy_string");
                AddTable(oDs, "DOC_SIZE_MSTR", "SELECT SHT_DESC, SHT_SIZE FROM doc_size_mstr");
                AddTable(oDs, "DOC_CATE_TYPE_MSTR", "SELECT CATE_CODE, DOC_TYPE_CODE FROM doc_cate_type_mstr");
                AddTable(oDs, "DOC_APR_REQ_CODES_MSTR", "SELECT APR_REQ_CODE FROM doc_apr_req_codes_mstr");
                AddTable(oDs, "DISCIPLINE_MSTR", "SELECT DISPLN_CODE FROM discipline_mstr");
                AddTable(oDs, "OTHUNIT_HDR_MSTR", "SELECT OTHER_UNIT_CODE FROM othunit_hdr_mstr");
                AddTable(oDs, "CUSTOMER_MSTR", "SELECT CUSTOMER_CODE FROM customer_mstr");
                AddTable(oDs, "ORDER_APP_STATUS_CODES", "SELECT DISTINCT APP_STAT_CODE FROM order_app_status_codes");
                // For each part or document node, the query walks up its ancestors, at most 50
                // steps, and lists the non-obsolete characteristics of every class linked to the
                // node or an ancestor. OBJ_TYPE_ID is the starting node, so a class on parent 12
                // appears for child 30 as 30.
                AddTable(oDs, "CHAR_DETAILS",
                    "WITH RECURSIVE tree AS (SELECT geno_key AS node, geno_key, parent_geno_key, object, 0 AS depth FROM genealogy WHERE object IN (0, 2)"
                    + " UNION ALL SELECT T.node, G.geno_key, G.parent_geno_key, T.object, T.depth + 1 FROM tree T INNER JOIN genealogy G ON G.geno_key = T.parent_geno_key WHERE T.depth < 50)"
                    + " SELECT DISTINCT T.node AS OBJ_TYPE_ID, CM.CHAR_ID, CM.CHAR_NAME, CM.FIELD_NAME, CM.DATA_TYPE, CM.FIELD_SIZE, CM.DECIMAL_SIZE, COALESCE(CM.IS_MANDATORY, 0) AS IS_MANDATORY"
                    + ", COALESCE(CM.LOV_TYPE, 0) AS LOV_TYPE, CL.CLASS_ID FROM tree T INNER JOIN custom_obj_type_class_link CL ON CL.obj_type = T.object AND CL.obj_type_id = T.geno_key"
                    + " INNER JOIN custom_class_char_mstr CC ON CC.class_id = CL.class_id INNER JOIN custom_char_mstr CM ON CM.char_id = CC.char_id WHERE COALESCE(CM.is_obsolete, 0) = 0");
                AddTable(oDs, "LOV_DETAILS", "SELECT CHAR_ID, LOV_VALUE FROM custom_lov_mstr");
                roDs = oDs;
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetDataToValidateBulckImport", "CPartMaster", "WBizLogics");
                return CEnum.ReturnCodes.FAILURE;
            }
        }

        /// <summary>
        /// Imports the rows frmExcelPartEdit validated (EventValidImport): each part of "WRENCH_EXCEL_PART" without an error
        /// becomes a PART_MASTER row in Work In Progress at internal revision 0 (the resolved genealogy, type, UOM, revision
        /// series, source, shape and team; its custom characteristics), in the plant of its row (PLANT_OBJECTS; the session's
        /// plant when the row names none) with its first revision row; each document of "WRENCH_EXCEL_DOCS" a DOC_INFO row
        /// (its revision, sheet size and file) related to its part (PART_DOCUMENTS). All or nothing; riParts / riDocs count what was made.
        /// </summary>
        public CEnum.ReturnCodes ImportParts(ref DataSet roDsImport, ref int riParts, ref int riDocs, ref string rsErr)
        {
            Tools oDb = oTools;
            bool bOpen = false;
            // Both counts are zeroed here and again in the catch, so a failed import reports 0.
            riParts = riDocs = 0;
            try
            {
                // The table named "WRENCH_EXCEL_PART" is used, or else the first table. Documents
                // come from "WRENCH_EXCEL_DOCS", or else the second table.
                DataTable oParts = roDsImport == null ? null : roDsImport.Tables.Contains("WRENCH_EXCEL_PART") ? roDsImport.Tables["WRENCH_EXCEL_PART"] : roDsImport.Tables.Count > 0 ? roDsImport.Tables[0] : null;
                DataTable oDocs = roDsImport == null ? null : roDsImport.Tables.Contains("WRENCH_EXCEL_DOCS") ? roDsImport.Tables["WRENCH_EXCEL_DOCS"] : roDsImport.Tables.Count > 1 ? roDsImport.Tables[1] : null;
                if (oParts == null || oParts.Rows.Count == 0)
                {
                    rsErr = "There are no parts to import.";
                    return CEnum.ReturnCodes.FAILURE;
                }
                // Read before the transaction; used to convert the custom characteristic values to
                // each column's type.
                Dictionary<string, string> oCustomColumns = DbHelp.ColumnTypes(oDb, "custom_object_char_details");
                DbHelp.Begin(oDb);
                bOpen = true;
                var oPartIds = new Dictionary<string, int>();
                foreach (DataRow oRow in oParts.Rows)
                {
                    // A row with any text in IS_ERROR, or with no part number, is skipped without
                    // failing the import.
                    if (oRow.RowState == DataRowState.Deleted || ImportText(oRow, "IS_ERROR").Length > 0) continue;
                    string sNo = ImportText(oRow, "PART_NO");
                    if (sNo.Length == 0) continue;
                    // An existing number aborts and rolls back the whole import. Rows inserted
                    // earlier in this run are visible in the same transaction, so a number
                    // repeated in the sheet also aborts.
                    if (DbHelp.Scalar(oDb, "SELECT 1 FROM part_master WHERE upper(trim(part_no)) = upper($1) LIMIT 1", sNo) != null)
                        throw new Exception("The part number " + sNo + " exists already.");
                    string sCreatedBy = ImportText(oRow, "CREATED_BY");
                    // The order must match the column list, since the nth value is $n; for
                    // example, the seventh value, INT_REV_NO, fills both int_rev_no and
                    // int_rev_no_index. CREATED_BY falls back to the session login and CREATED_ON
                    // to now.
                    var aValues = new List<object>
                    {
                        sNo, ImportText(oRow, "PART_DESC"), ImportText(oRow, "PART_LONG_DESC"), ImportInt(oRow, "GENO_KEY"), ImportInt(oRow, "PART_TYPE_ID"),
                        ImportInt(oRow, "REV_SERIES_ID"), ImportInt(oRow, "INT_REV_NO") ?? 0, ImportText(oRow, "UOM_CODE", true), ImportText(oRow, "WEIGHT_UOM_CODE", true),
                        ImportInt(oRow, "SOURCE_ID"), ImportInt(oRow, "SHAPE_ID"), ImportInt(oRow, "WORK_FLOW_TEAM_ID"), ImportDecimal(oRow, "UNIT_WEIGHT"), ImportDecimal(oRow, "COST"),
                        ImportYesNo(oRow, "IS_DESIGN_DRIVEN"), ImportYesNo(oRow, "IS_CONFIGURABLE"), ImportYesNo(oRow, "IS_APPROVAL_REQD"), ImportYesNo(oRow, "IS_CIR_REF_REQD"),
                        ImportYesNo(oRow, "IS_ASSEMBLY"), ImportYesNo(oRow, "IS_WF_REQD"), ImportText(oRow, "OLD_PART_NO"), ImportText(oRow, "CLBTR_PART_NO"),
                        ImportText(oRow, "MANUFACTURER_PART_NO"), ImportDate(oRow, "VALID_FROM"), ImportDate(oRow, "END_OF_LIFE"),
                        sCreatedBy.Length > 0 ? sCreatedBy : oDb.LoginName, ImportDate(oRow, "CREATED_ON") ?? DateTime.Now, ImportInt(oRow, "ERP_STATUS") ?? 0
                    };
                    // The nine dimension values fill $29 to $37.
                    for (int i = 1; i <= 9; i++) aValues.Add(ImportDecimal(oRow, "DIM_VALUE_" + i));
                    // Nulls and empty strings become DBNull; a blank PART_LONG_DESC, for example,
                    // is stored as NULL.
                    for (int i = 0; i < aValues.Count; i++)
                        if (aValues[i] == null || "".Equals(aValues[i])) aValues[i] = DBNull.Value;
                    // Status, revision flag, document flag and assembly-driven flag are fixed at
                    // 0, so every imported part starts in Work In Progress.
                    int iPartId = DbHelp.ScalarInt(oDb, -1,
                        "INSERT INTO part_master (part_no, part_desc, part_long_desc, geno_key, part_type_id, rev_series_id, int_rev_no, int_rev_no_index, uom_code,"
                        + " weight_uom, source_id, shape_id, work_flow_team_id, unit_weight, cost, is_design_driven, is_configurable, is_approval_reqd, is_cir_ref_reqd,"
                        + " is_assembly, is_wf_reqd, old_part_no, clbtr_part_no, manufacturer_part_no, valid_from, end_of_life, created_by, created_on, erp_status,"
                        + " dim_value_1, dim_value_2, dim_value_3, dim_value_4, dim_value_5, dim_value_6, dim_value_7, dim_value_8, dim_value_9,"
                        + " part_status, is_under_rev, has_documents, is_assembly_driven, last_edited_on)"
                        + " VALUES ($1, $2, $3, $4, $5, $6, $7, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19, $20, $21, $22, $23, $24, $25, $26, $27, $28,"
                        + " $29, $30, $31, $32, $33, $34, $35, $36, $37, 0, 0, 0, 0, LOCALTIMESTAMP) RETURNING part_id", aValues.ToArray());

                    string sPlant = ImportText(oRow, "CREATED_PLANT");
                    // A named plant is looked up by code. With no code the session plant is used,
                    // and if that is 0 or less no plant row is written.
                    int iPlantId = sPlant.Length == 0 ? oDb.miPlantID : DbHelp.ScalarInt(oDb, -1, "SELECT plant_id FROM plant_master WHERE upper(trim(plant_code)) = upper($1)", sPlant);
                    // An unknown plant code aborts the whole import.
                    if (iPlantId <= 0 && sPlant.Length > 0) throw new Exception("The plant " + sPlant + " of part " + sNo + " does not exist.");
                    if (iPlantId > 0)
                        DbHelp.Exec(oDb, "INSERT INTO plant_objects (object_id, object_type, plant_id, operation_type) VALUES ($1, $2, $3, $4)",
                            iPartId, OBJECT_PART, iPlantId, (int)Enumerators.ObjectSharingStatus.Creation);
                    // The first revision row is built as in Create, but is marked 'Imported'.
                    DbHelp.Exec(oDb,
                        "INSERT INTO part_master_rev (part_id, int_rev_no, revision_no, revised_by, revised_on, changes)"
                        + " SELECT PM.part_id, PM.int_rev_no, RSD.external_rev_no, $2, LOCALTIMESTAMP, 'Imported' FROM part_master PM"
                        + " LEFT JOIN rev_series_dtl_mstr RSD ON RSD.rev_series_id = PM.rev_series_id AND RSD.internal_rev_no = PM.int_rev_no WHERE PM.part_id = $1",
                        iPartId, oDb.LoginName ?? string.Empty);

                    // Custom characteristics come as columns "FIELD_NAME#CHAR_NAME\C" (frmBulkImport).
                    var oCustom = new List<string>();
                    // $1 and $2 are the part and its object code, so the custom values start at
                    // $3.
                    var oArgs = new List<object> { iPartId, OBJECT_PART };
                    foreach (DataColumn oColumn in oParts.Columns)
                    {
                        // Takes only columns ending in "\C" that have a "#" after the first
                        // character. The field is the lower-case text before "#", so "F1#Length\C"
                        // gives f1.
                        if (!oColumn.ColumnName.EndsWith("\\C") || oColumn.ColumnName.IndexOf('#') <= 0) continue;
                        string sField = oColumn.ColumnName.Substring(0, oColumn.ColumnName.IndexOf('#')).Trim().ToLowerInvariant();
                        string sValue = DbHelp.Text(DbHelp.Unescape(oRow[oColumn]));
                        // Empty values, fields absent from the table, and a field repeated in
                        // another column are skipped, so the first non-empty value wins.
                        if (sValue.Length == 0 || !oCustomColumns.ContainsKey(sField) || oCustom.Contains(DbHelp.Ident(sField))) continue;
                        oCustom.Add(DbHelp.Ident(sField));
                        oArgs.Add(DbHelp.ToDb(sValue, oCustomColumns[sField], oColumn.ColumnName));
                    }
                    if (oCustom.Count > 0)
                        DbHelp.Exec(oDb, "INSERT INTO custom_object_char_details (object_id, object_type, object_rev_no, " + string.Join(", ", oCustom) + ")"
                            + " SELECT $1, $2, int_rev_no" + string.Concat(oCustom.Select((c, i) => ", $" + (i + 3))) + " FROM part_master WHERE part_id = $1", oArgs.ToArray());

                    // Parts are remembered by their SL_NO text so documents can find them through
                    // PARENT_PART_SLNO. A repeated SL_NO points to the later part.
                    oPartIds[DbHelp.Text(oRow["SL_NO"])] = iPartId;
                    riParts++;
                }

                // Without PARENT_PART_SLNO no document is imported. Documents whose parent was
                // skipped or not made in this run are skipped too.
                if (oDocs != null && oDocs.Columns.Contains("PARENT_PART_SLNO"))
                    foreach (DataRow oDoc in oDocs.Rows)
                    {
                        int iParent;
                        if (oDoc.RowState == DataRowState.Deleted || ImportText(oDoc, "IS_ERROR").Length > 0) continue;
                        string sDocNo = ImportText(oDoc, "DOCUMENT_NO");
                        if (sDocNo.Length == 0 || !oPartIds.TryGetValue(DbHelp.Text(oDoc["PARENT_PART_SLNO"]), out iParent)) continue;
                        string sSheet = ImportText(oDoc, "DOC_SHEET_NO");
                        // A document with the same number and sheet, ignoring case and spaces with
                        // a NULL sheet as "", is reused and only linked. riDocs counts only new
                        // documents.
                        int iDocId = DbHelp.ScalarInt(oDb, -1, "SELECT idoc_id FROM doc_info WHERE upper(trim(doc_no)) = upper($1) AND COALESCE(trim(sheet_no), '') = $2 LIMIT 1", sDocNo, sSheet);
                        if (iDocId <= 0)
                        {
                            // The file is kept as a new document's file is (FileManager.Store: FILE_STORE, the document folder).
                            int iFileId = 0;
                            string sFile = ImportText(oDoc, "DOC_FILE_PATH"), sFileErr = string.Empty;
                            // A file is stored only when a path is given; a failed store aborts
                            // the whole import.
                            if (sFile.Length > 0 && new FileManager.FileManager(ref oDb).Store(ref iFileId, sFile, ref sFileErr) != 1) throw new Exception(sFileErr);
                            // A sheet size missing from DOC_SIZE_MSTR gives NULL. FILE_ICONS is
                            // the upper-case extension without its dot, for example "b.dwg" gives
                            // "DWG", or NULL without a file. FILE_ID 0 becomes NULL.
                            iDocId = DbHelp.ScalarInt(oDb, -1,
                                "INSERT INTO doc_info (doc_no, sheet_no, geno_key, doc_description, int_rev_no, no_of_sheets, doc_status, sht_size, file_icons, file_id, created_by, created_on)"
                                + " VALUES ($1, $2, $3, $4, $5, $6, 0, (SELECT sht_size FROM doc_size_mstr WHERE sht_size = $7), NULLIF($8, ''), NULLIF($9, 0), $10, LOCALTIMESTAMP) RETURNING idoc_id",
                                sDocNo, sSheet.Length > 0 ? (object)sSheet : DBNull.Value, ImportInt(oDoc, "DOC_GENO_KEY") ?? (object)DBNull.Value,
                                ImportText(oDoc, "DOC_DESC").Length > 0 ? (object)ImportText(oDoc, "DOC_DESC") : DBNull.Value, ImportInt(oDoc, "DOC_REV_NO") ?? 0,
                                ImportInt(oDoc, "NO_OF_SHEETS") ?? (object)DBNull.Value, ImportText(oDoc, "SHT_SIZE", true),
                                System.IO.Path.GetExtension(sFile).TrimStart('.').ToUpper(), iFileId, oDb.LoginName ?? string.Empty);
                            riDocs++;
                        }
                        // A LINK_TYPE equal to REFER gives 1 (referred) and anything else 0
                        // (linked), matching the 0 = LINK reading of the details query.
                        int iLinkType = (ImportInt(oDoc, "LINK_TYPE") ?? 0) == (int)Enumerators.Part_Obj_Relation.REFER ? 1 : 0;
                        // DOC_REVNO is the document's current revision. An existing link is left
                        // as it is.
                        DbHelp.Exec(oDb, "INSERT INTO part_documents (part_id, idoc_id, link_type, linked_refered_desc, doc_revno) SELECT $1, $2, $3, $4, int_rev_no FROM doc_info WHERE idoc_id = $2 ON CONFLICT DO NOTHING",
                            iParent, iDocId, iLinkType, "Imported");
                    }
                DbHelp.Commit(oDb);
                bOpen = false;
                rsErr = riParts + " part(s) and " + riDocs + " document(s) are imported.";
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                if (bOpen) DbHelp.Rollback(oDb);
                riParts = riDocs = 0;
                rsErr = ex.Message;
                oDb.ErrorLog(ex.ToString(), ex.Message, "ImportParts", "CPartMaster", "WBizLogics");
                return CEnum.ReturnCodes.FAILURE;
            }
        }

        /// <summary>A value of an import row: the resolved column (e.g. GENO_KEY) first when rbResolvedFirst, else the sheet's column (GENO_KEY\W) first; the
        /// quote doubling the validation adds (CompileSQL) undone; "" when both are empty.</summary>
        private static string ImportText(DataRow roRow, string rsField, bool rbResolvedFirst = false)
        {
            // With GENO_KEY\W "Mech/Pumps" and GENO_KEY "12", the default order returns
            // "Mech/Pumps" and resolved-first returns "12". A column that is present but empty
            // falls through to the other one.
            foreach (string sName in rbResolvedFirst ? new[] { rsField, rsField + "\\W" } : new[] { rsField + "\\W", rsField })
                if (roRow.Table.Columns.Contains(sName) && DbHelp.Text(roRow[sName]).Length > 0) return DbHelp.Text(DbHelp.Unescape(roRow[sName]));
            return string.Empty;
        }

        private static int? ImportInt(DataRow roRow, string rsField)
        {
            decimal dValue;
            // Always takes the resolved column first. The value is parsed as a decimal and
            // truncated toward zero, so "12.9" gives 12. A value beyond the int range throws and
            // aborts the import.
            return decimal.TryParse(ImportText(roRow, rsField, true), out dValue) ? (int?)(int)dValue : null;
        }

        private static decimal? ImportDecimal(DataRow roRow, string rsField)
        {
            decimal dValue;
            // Takes the sheet column first. An unparsable or empty value gives null, which is
            // stored as NULL.
            return decimal.TryParse(ImportText(roRow, rsField), out dValue) ? (decimal?)dValue : null;
        }

        private static DateTime? ImportDate(DataRow roRow, string rsField)
        {
            DateTime dtValue;
            // Parsed with the current culture's date rules; failure gives null.
            return DateTime.TryParse(ImportText(roRow, rsField), out dtValue) ? (DateTime?)dtValue : null;
        }

        /// <summary>1 for Yes / Y / 1, else 0.</summary>
        private static int ImportYesNo(DataRow roRow, string rsField)
        {
            string sValue = ImportText(roRow, rsField);
            // Anything starting with Y in any case, or exactly "1", gives 1. "N", "", "true" and
            // "2" give 0.
            return sValue.StartsWith("Y", StringComparison.OrdinalIgnoreCase) || sValue == "1" ? 1 : 0;
        }

        /// <summary>The master tables a plant attribute import is checked against: PART_MASTER, PLANT_MASTER, ATTRIBUTE_MASTER and the value lists (dates as yyyy/MMM/dd HH:mm).</summary>
        public CEnum.ReturnCodes GetDataToValidateBulkAttributeImport(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataSet oDs = new DataSet();
                AddTable(oDs, "PART_MASTER", "SELECT PART_NO, PART_ID FROM part_master");
                AddTable(oDs, "PLANT_MASTER", "SELECT PLANT_CODE, PLANT_ID FROM plant_master");
                AddTable(oDs, "ATTRIBUTE_MASTER",
                    "SELECT ATTRIBUTE_NAME, ATTRIBUTE_ID, COALESCE(MANDATORY, 0) AS MANDATORY, COALESCE(LOV_TYPE, 0) AS LOV_TYPE, DATA_TYPE, COALESCE(FIELD_SIZE, 0) AS FIELD_SIZE"
                    + ", COALESCE(DECIMAL_SIZE, 0) AS DECIMAL_SIZE, ATTRIBUTE_LABEL FROM attribute_master");
                AddTable(oDs, "NUM_LOV_MASTER", "SELECT LOV_VALUE, ATTRIBUTE_ID FROM num_lov_master");
                AddTable(oDs, "TEXT_LOV_MASTER", "SELECT LOV_VALUE, ATTRIBUTE_ID FROM text_lov_master");
                // Dates come as text in this fixed form, so imported date values are compared with
                // the list as text.
                AddTable(oDs, "DATE_LOV_MASTER", "SELECT to_char(LOV_VALUE, 'YYYY/Mon/DD HH24:MI') AS LOV_VALUE, ATTRIBUTE_ID FROM date_lov_master");
                roDs = oDs;
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetDataToValidateBulkAttributeImport", "CPartMaster", "WBizLogics");
                return CEnum.ReturnCodes.FAILURE;
            }
        }

        /// <summary>
        /// Writes table "PART_ATTRIBUTE" (OBJECT_ID = part number, PLANT_ID = plant code, one column per ATTRIBUTE_NAME) into
        /// OBJECT_ATTRIBUTE_VALUES at each part's current revision, extending the part to plants it is not in yet; all or nothing.
        /// </summary>
        public CEnum.ReturnCodes BulkImportAttributes(ref DataSet roDs, ref string rsErr)
        {
            Tools oDb = oTools;
            bool bOpen = false;
            try
            {
                if (roDs == null || !roDs.Tables.Contains("PART_ATTRIBUTE"))
                {
                    rsErr = "There are no attribute values to import.";
                    return CEnum.ReturnCodes.FAILURE;
                }
                DataTable oRows = roDs.Tables["PART_ATTRIBUTE"];
                var oAttributes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                // A column is written only when its trimmed name is an attribute name, in any
                // case. OBJECT_ID, PLANT_ID and other columns are ignored.
                foreach (DataRow oRow in DbHelp.Table(oDb, "SELECT attribute_name FROM attribute_master").Rows) oAttributes.Add(DbHelp.Text(oRow[0]));
                var oColumns = oRows.Columns.Cast<DataColumn>().Where(c => oAttributes.Contains(c.ColumnName.Trim())).ToList();
                DbHelp.Begin(oDb);
                bOpen = true;
                int iCount = 0;
                foreach (DataRow oRow in oRows.Rows)
                {
                    if (oRow.RowState == DataRowState.Deleted) continue;
                    string sPartNo = DbHelp.Text(oRow["OBJECT_ID"]), sPlant = DbHelp.Text(oRow["PLANT_ID"]);
                    // The part is found by number, ignoring case and stored spaces. A missing part
                    // or plant aborts and rolls back every row.
                    DataTable oPart = DbHelp.Table(oDb, "SELECT part_id, COALESCE(int_rev_no, 0) AS int_rev_no FROM part_master WHERE upper(trim(part_no)) = upper($1)", sPartNo);
                    if (oPart.Rows.Count == 0) throw new Exception("The part " + sPartNo + " does not exist.");
                    object oPlantId = DbHelp.Scalar(oDb, "SELECT plant_id FROM plant_master WHERE upper(trim(plant_code)) = upper($1)", sPlant);
                    if (oPlantId == null) throw new Exception("The plant " + sPlant + " does not exist.");
                    int iPartId = Convert.ToInt32(oPart.Rows[0]["PART_ID"]), iPlantId = Convert.ToInt32(oPlantId);
                    var oValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    // Values pass as they are, DBNull included, under trimmed names. They are
                    // written at the part's current internal revision.
                    foreach (DataColumn oColumn in oColumns) oValues[oColumn.ColumnName.Trim()] = oRow[oColumn];
                    Utilities.cPlant.WriteAttributeValues(oDb, iPartId, OBJECT_PART, Convert.ToInt32(oPart.Rows[0]["INT_REV_NO"]), iPlantId, oValues);
                    // The plant link is added as Extended only when it is missing, so an existing
                    // Creation row for that plant is kept.
                    DbHelp.Exec(oDb,
                        "INSERT INTO plant_objects (object_id, object_type, plant_id, operation_type) SELECT $1, $2, $3, $4"
                        + " WHERE NOT EXISTS (SELECT 1 FROM plant_objects WHERE object_id = $1 AND object_type = $2 AND plant_id = $3)",
                        iPartId, OBJECT_PART, iPlantId, (int)Enumerators.ObjectSharingStatus.Extended);
                    iCount++;
                }
                DbHelp.Commit(oDb);
                bOpen = false;
                rsErr = iCount + " attribute row(s) imported.";
                // OK has the same value as SUCCESS.
                return CEnum.ReturnCodes.OK;
            }
            catch (Exception ex)
            {
                if (bOpen) DbHelp.Rollback(oDb);
                rsErr = ex.Message;
                oDb.ErrorLog(ex.ToString(), ex.Message, "BulkImportAttributes", "CPartMaster", "WBizLogics");
                return CEnum.ReturnCodes.FAILURE;
            }
        }

        #endregion
    }
}
