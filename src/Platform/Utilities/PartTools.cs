/*
 * Changes a part's lifecycle status and raises change-notice requests for its current revision.
 * ChangeStatusPart asks CPartMaster whether the action is allowed and reads the part's lifecycle
 * row before it writes anything. It then runs every write for the action in one transaction, and
 * CopyAttributeValues joins that transaction when a revision is made. AutoCreateCNRequest looks up
 * or inserts a PART_CN_REQUEST row without a transaction. Both public methods catch their errors,
 * log them and return a failure code with rsErr set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Shared;
using WBizLogics;

namespace Utilities
{
    /// <summary>Part lifecycle changes (PART_MASTER status, revisions, PART_MASTER_REV) and change-notice requests.</summary>
    public class PartTools
    {
        /// <summary>
        /// Values stored in part_status; OBJECT_PART is the object_type of parts in
        /// object_attribute_values and custom_object_char_details.
        /// </summary>
        private const int STATUS_WIP = 0, STATUS_APPROVED = 1, STATUS_RELEASED = 2, STATUS_OBSOLETE = 3, OBJECT_PART = 2;
        private Tools oTools;

        public PartTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Changes the part's status for an action, if its rules allow it (see CPartMaster.Validate): ApprovalWorkFlow
        /// approves (Work In Progress -> Approved when an approval step is required) or releases (-> Released, ending a
        /// revision); Reject -> Work In Progress; REVISE -> next internal revision of the series in Work In Progress with a
        /// PART_MASTER_REV row and the attribute values copied; OBSOLETE -> Obsolete; REVOKE undoes an obsolescence
        /// (-> Released), an approval (-> Work In Progress) or a revision in work (back to the previous released revision).
        /// rsComment becomes COMMENT_ON_CURRENT_STATUS; riStatus receives the new status.
        /// </summary>
        public CEnum.ReturnCodes ChangeStatusPart(int riPartId, ref int riStatus, Enumerators.Part_Actions reAction, ref string rsComment, ref string rsErr)
        {
            // Set only between Begin and Commit, so the catch rolls back only an open transaction;
            // a failure in CheckAction or LifecycleRow has nothing to undo.
            bool bOpen = false;
            try
            {
                DataTable oBlocking = null;
                // A non-null result is the refusal reason; the method then returns FAILURE before
                // any write and leaves riStatus as it was.
                string sReason = CPartMaster.CheckAction(oTools, riPartId, reAction, ref oBlocking);
                if (sReason != null)
                {
                    rsErr = sReason;
                    return CEnum.ReturnCodes.FAILURE;
                }
                DataRow oPart = CPartMaster.LifecycleRow(oTools, riPartId);
                int iStatus = Convert.ToInt32(oPart["PART_STATUS"]);
                // The revision that is current before the change: REVISE copies attribute values
                // from it, and revoking a revision in work deletes its rows.
                int iRev = Convert.ToInt32(oPart["INT_REV_NO"]);
                string sLogin = oTools.LoginName ?? string.Empty;
                // Undoes the doubled quotes, then trims and maps null to empty text, e.g. " it''s
                // ok " becomes "it's ok".
                string sComment = DbHelp.Text(DbHelp.Unescape(rsComment));
                int iNew;

                DbHelp.Begin(oTools);
                bOpen = true;
                switch (reAction)
                {
                    case Enumerators.Part_Actions.ApprovalWorkFlow:
                        // CPartMaster decides between approving and releasing; an approval writes
                        // only the approval columns and leaves the revision rows untouched.
                        iNew = CPartMaster.ApprovalTarget(oPart);
                        if (iNew == STATUS_APPROVED)
                            DbHelp.Exec(oTools, "UPDATE part_master SET part_status = $2, approved_by = $3, approved_on = LOCALTIMESTAMP, comment_on_current_status = $4 WHERE part_id = $1",
                                riPartId, iNew, sLogin, sComment);
                        else
                        {
                            // PostgreSQL evaluates the CASE against the row as it was before the
                            // update. A part released straight from Work In Progress (status not
                            // 1) therefore also gets the releaser as approver, while one already
                            // approved keeps its approver and approval time.
                            DbHelp.Exec(oTools,
                                "UPDATE part_master SET part_status = $2, released_by = $3, released_on = LOCALTIMESTAMP, is_under_rev = 0, comment_on_current_status = $4"
                                + ", approved_by = CASE WHEN part_status = $5 THEN approved_by ELSE $3 END, approved_on = CASE WHEN part_status = $5 THEN approved_on ELSE LOCALTIMESTAMP END"
                                + " WHERE part_id = $1", riPartId, iNew, sLogin, sComment, STATUS_APPROVED);
                            // Marks when the released revision took effect, on the revision that
                            // was current before the release.
                            DbHelp.Exec(oTools, "UPDATE part_master_rev SET effective_date = LOCALTIMESTAMP WHERE part_id = $1 AND int_rev_no = $2", riPartId, iRev);
                        }
                        break;
                    case Enumerators.Part_Actions.Reject:
                        iNew = STATUS_WIP;
                        DbHelp.Exec(oTools, "UPDATE part_master SET part_status = $2, rejected_by = $3, rejected_on = LOCALTIMESTAMP, comment_on_current_status = $4 WHERE part_id = $1",
                            riPartId, iNew, sLogin, sComment);
                        break;
                    case Enumerators.Part_Actions.REVISE:
                        iNew = STATUS_WIP;
                        // NEXT_REV_NO comes from the lifecycle row and becomes both int_rev_no and
                        // int_rev_no_index.
                        int iNext = Convert.ToInt32(oPart["NEXT_REV_NO"]);
                        DbHelp.Exec(oTools,
                            "UPDATE part_master SET part_status = $2, int_rev_no = $3, int_rev_no_index = $3, is_under_rev = 1, revised_by = $4, revised_on = LOCALTIMESTAMP,"
                            + " comment_on_current_status = $5 WHERE part_id = $1", riPartId, iNew, iNext, sLogin, sComment);
                        // The LEFT JOIN leaves revision_no NULL when the series has no external
                        // number for that internal revision. ON CONFLICT overwrites an existing
                        // row for the same revision instead of failing.
                        DbHelp.Exec(oTools,
                            "INSERT INTO part_master_rev (part_id, int_rev_no, revision_no, revised_by, revised_on, changes)"
                            + " SELECT $1, $2, RSD.external_rev_no, $3, LOCALTIMESTAMP, $4 FROM part_master PM LEFT JOIN rev_series_dtl_mstr RSD"
                            + " ON RSD.rev_series_id = PM.rev_series_id AND RSD.internal_rev_no = $2 WHERE PM.part_id = $1"
                            + " ON CONFLICT (part_id, int_rev_no) DO UPDATE SET revision_no = EXCLUDED.revision_no, revised_by = EXCLUDED.revised_by, revised_on = EXCLUDED.revised_on, changes = EXCLUDED.changes",
                            riPartId, iNext, sLogin, sComment);
                        // Runs inside the same transaction, so a failed copy also undoes the
                        // status change and the revision row.
                        CopyAttributeValues(riPartId, iRev, iNext);
                        break;
                    case Enumerators.Part_Actions.OBSOLETE:
                        iNew = STATUS_OBSOLETE;
                        // COALESCE keeps an end of life that was already set; only an empty one
                        // gets the obsolescence time.
                        DbHelp.Exec(oTools,
                            "UPDATE part_master SET part_status = $2, obsoleted_by = $3, obsoleted_on = LOCALTIMESTAMP, end_of_life = COALESCE(end_of_life, LOCALTIMESTAMP),"
                            + " comment_on_current_status = $4 WHERE part_id = $1", riPartId, iNew, sLogin, sComment);
                        break;
                    case Enumerators.Part_Actions.REVOKE:
                        // REVOKE is resolved by the current status: Obsolete, then Approved,
                        // otherwise a revision in work.
                        if (iStatus == STATUS_OBSOLETE)
                        {
                            iNew = STATUS_RELEASED;
                            // end_of_life is cleared only when it equals obsoleted_on, i.e. when
                            // the OBSOLETE action filled it; an earlier end of life survives the
                            // revoke.
                            DbHelp.Exec(oTools,
                                "UPDATE part_master SET part_status = $2, revoked_by = $3, revoked_on = LOCALTIMESTAMP, comment_on_current_status = $4,"
                                + " end_of_life = CASE WHEN end_of_life = obsoleted_on THEN NULL ELSE end_of_life END WHERE part_id = $1", riPartId, iNew, sLogin, sComment);
                        }
                        else if (iStatus == STATUS_APPROVED)
                        {
                            iNew = STATUS_WIP;
                            DbHelp.Exec(oTools, "UPDATE part_master SET part_status = $2, revoked_by = $3, revoked_on = LOCALTIMESTAMP, comment_on_current_status = $4 WHERE part_id = $1",
                                riPartId, iNew, sLogin, sComment);
                        }
                        else
                        {
                            // Returns to PREV_REV_NO and deletes the revision row, the attribute
                            // values and the custom values of the abandoned revision iRev.
                            iNew = STATUS_RELEASED;
                            int iPrevious = Convert.ToInt32(oPart["PREV_REV_NO"]);
                            DbHelp.Exec(oTools,
                                "UPDATE part_master SET part_status = $2, int_rev_no = $3, int_rev_no_index = $3, is_under_rev = 0, revoked_by = $4, revoked_on = LOCALTIMESTAMP,"
                                + " comment_on_current_status = $5 WHERE part_id = $1", riPartId, iNew, iPrevious, sLogin, sComment);
                            DbHelp.Exec(oTools, "DELETE FROM part_master_rev WHERE part_id = $1 AND int_rev_no = $2", riPartId, iRev);
                            DbHelp.Exec(oTools, "DELETE FROM object_attribute_values WHERE object_id = $1 AND object_type = $2 AND object_rev_no = $3", riPartId, OBJECT_PART, iRev);
                            DbHelp.Exec(oTools, "DELETE FROM custom_object_char_details WHERE object_id = $1 AND object_type = $2 AND object_rev_no = $3", riPartId, OBJECT_PART, iRev);
                        }
                        break;
                    default:
                        // Thrown after Begin, so the catch rolls back the empty transaction.
                        throw new Exception("The action " + reAction + " is not a part status change.");
                }
                // riStatus is written only after a successful commit; on any failure the caller's
                // value is unchanged.
                DbHelp.Commit(oTools);
                bOpen = false;
                riStatus = iNew;
                rsErr = string.Empty;
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                if (bOpen) DbHelp.Rollback(oTools);
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "ChangeStatusPart", "PartTools", "Utilities");
                return CEnum.ReturnCodes.FAILURE;
            }
        }

        /// <summary>Copies the part's plant attribute values of one revision to another (all plants).</summary>
        private void CopyAttributeValues(int riPartId, int riFromRev, int riToRev)
        {
            // ColumnTypes does not cache this table, so columns added at run time are included in
            // the copy.
            Dictionary<string, string> oTypes = DbHelp.ColumnTypes(oTools, "object_attribute_values");
            // The four key columns are written explicitly, so they are left out here; every other
            // column is quoted and prefixed with a comma, e.g. ", \"weight\"".
            string sColumns = string.Concat(oTypes.Keys.Where(c => c != "object_id" && c != "object_type" && c != "object_rev_no" && c != "plant_id").Select(c => ", " + DbHelp.Ident(c)));
            // DO NOTHING keeps any row the target revision already has for a plant instead of
            // overwriting it.
            DbHelp.Exec(oTools,
                "INSERT INTO object_attribute_values (object_id, object_type, object_rev_no, plant_id" + sColumns + ")"
                + " SELECT object_id, object_type, $3, plant_id" + sColumns + " FROM object_attribute_values WHERE object_id = $1 AND object_type = $4 AND object_rev_no = $2"
                + " ON CONFLICT (object_id, object_type, object_rev_no, plant_id) DO NOTHING", riPartId, riFromRev, riToRev, OBJECT_PART);
        }

        /// <summary>
        /// Raises the change-notice request of the part's revision in work (PART_CN_REQUEST), or returns the open one it
        /// already has: roDs table CN_REQUEST (CN_REQ_ID, REQUEST_NO, PART_ID, INT_REV_NO, DESCRIPTION, STATUS).
        /// </summary>
        public CEnum.ReturnCodes AutoCreateCNRequest(int riPartId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // A part without a revision is treated as revision 0; the LEFT JOIN leaves
                // EXTERNAL_REV_NO NULL when the series has no match.
                DataTable oPart = DbHelp.Table(oTools,
                    "SELECT PM.PART_NO, COALESCE(PM.INT_REV_NO, 0) AS INT_REV_NO, RSD.EXTERNAL_REV_NO FROM part_master PM LEFT JOIN rev_series_dtl_mstr RSD"
                    + " ON RSD.rev_series_id = PM.rev_series_id AND RSD.internal_rev_no = PM.int_rev_no WHERE PM.part_id = $1", riPartId);
                if (oPart.Rows.Count == 0)
                {
                    rsErr = "The part " + riPartId + " does not exist.";
                    return CEnum.ReturnCodes.ERR_FAILURE;
                }
                int iRev = Convert.ToInt32(oPart.Rows[0]["INT_REV_NO"]);
                const string sSelect = "SELECT CN_REQ_ID, REQUEST_NO, PART_ID, INT_REV_NO, DESCRIPTION, STATUS, CREATED_BY, CREATED_ON FROM part_cn_request";
                // Status 0 marks an open request; with several open ones the lowest cn_req_id is
                // returned.
                DataTable oRequest = DbHelp.Table(oTools, sSelect + " WHERE part_id = $1 AND int_rev_no = $2 AND status = 0 ORDER BY cn_req_id LIMIT 1", riPartId, iRev);
                if (oRequest.Rows.Count == 0)
                {
                    // RETURNING yields the new id; -1 is used only if no row comes back.
                    int iId = DbHelp.ScalarInt(oTools, -1,
                        "INSERT INTO part_cn_request (part_id, int_rev_no, description, status, created_by, created_on) VALUES ($1, $2, $3, 0, $4, LOCALTIMESTAMP) RETURNING cn_req_id",
                        riPartId, iRev, "Change notice for part " + oPart.Rows[0]["PART_NO"] + " revision " + DbHelp.Text(oPart.Rows[0]["EXTERNAL_REV_NO"]), oTools.LoginName ?? string.Empty);
                    // The number is derived from the id after the insert, e.g. id 42 gives
                    // CN-000042. This update and the insert are separate statements with no
                    // transaction around them.
                    DbHelp.Exec(oTools, "UPDATE part_cn_request SET request_no = 'CN-' || lpad(cn_req_id::text, 6, '0') WHERE cn_req_id = $1", iId);
                    oRequest = DbHelp.Table(oTools, sSelect + " WHERE cn_req_id = $1", iId);
                }
                // Copied so the table can be added to a fresh DataSet, since a DataTable can
                // belong to only one DataSet and the query result may already have one.
                oRequest = oRequest.Copy();
                oRequest.TableName = "CN_REQUEST";
                roDs = new DataSet();
                roDs.Tables.Add(oRequest);
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "AutoCreateCNRequest", "PartTools", "Utilities");
                return CEnum.ReturnCodes.ERR_FAILURE;
            }
        }
    }
}
