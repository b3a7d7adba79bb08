using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Shared;
using Workflow;

namespace Document
{
    /// <summary>Documents (DOC_INFO) and their links to parts.</summary>
    public class DocumentTools
    {
        private Tools oTools;

        public DocumentTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        // REV_NO_VALUE, FILE_ICONS, COUT_BY: columns of db/modules/Document.sql; a document without a kept revision text shows its series' revision
        private const string DOCUMENT_DETAILS = "SELECT DI.IDOC_ID, DI.DOC_NO, DI.DOC_DESCRIPTION, COALESCE(DI.INT_REV_NO, 0) AS INT_REV_NO, DI.SHEET_NO, DI.SHT_SIZE, DS.SHT_DESC,"
            + " DI.NO_OF_SHEETS, COALESCE(DI.REV_NO_VALUE, RSD.EXTERNAL_REV_NO, COALESCE(DI.INT_REV_NO, 0)::varchar) AS REV_NO_VALUE, COALESCE(DI.DOC_STATUS, 0) AS DOC_STATUS,"
            + " DI.FILE_ICONS, DI.COUT_BY, DI.GENO_KEY FROM DOC_INFO DI"
            + " LEFT OUTER JOIN DOC_SIZE_MSTR DS ON DS.SHT_SIZE = DI.SHT_SIZE"
            + " LEFT OUTER JOIN REV_SERIES_DTL_MSTR RSD ON RSD.REV_SERIES_ID = DI.REV_SERIES_ID AND RSD.INTERNAL_REV_NO = DI.INT_REV_NO WHERE DI.IDOC_ID IN ";

        /// <summary>The details of the documents whose IDOC_ID the first table lists.</summary>
        public int Get_DocumentDetails(DataSet roDsSelected, ref DataSet roDsDetails, ref string rsErr)
        {
            var oIds = new System.Text.StringBuilder("-1");
            foreach (DataRow oRow in roDsSelected.Tables[0].Rows)
                oIds.Append(",").Append(System.Convert.ToInt32(oRow["IDOC_ID"]));
            return oTools.GetData(oTools.Native, new[] { DOCUMENT_DETAILS + "(" + oIds + ")" }, ref roDsDetails, ref rsErr);
        }

        private const int DOC_WIP = 0, DOC_OBSOLETE = 3;

        /// <summary>1: Get_Documents lets the user pick the documents in the document search window; 0: it returns all it finds.</summary>
        public int Window_Doc_SearchCall { get; set; }

        /// <summary>roDs (replaced): the details of one document (the columns of the other overload). 1, or -1 with rsErr.</summary>
        public int Get_DocumentDetails(int riDocId, ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            return oTools.GetData(oTools.Native, new[] { DOCUMENT_DETAILS + "(" + riDocId + ")" }, ref roDs, ref rsErr);
        }

        /// <summary>
        /// Creates a document for a part: the user confirms its genealogy (riDocGenoKey, else the part node's default),
        /// number (rsDocNo; with riDocNoEqualsPartNoGenoCode 1 followed by the genealogy's level code), sheet, description,
        /// size and file (kept in the document folder, FileManager.Store). riDocId: the new IDOC_ID, 0 when the user cancelled; rsFileType: the file's
        /// type (extension). The link to the part is the caller's. 1, or -1 with rsErr.
        /// </summary>
        public int Add_InPART(DataSet roDsPartInfo, int riPartId, string rsDocNo, string rsDocDesc, int riDocNoEqualsPartNoGenoCode, int riDocGenoKey,
            ref int riDocId, ref string rsFileType, ref string rsErr)
        {
            try
            {
                riDocId = 0;
                string sDesc = WFDb.Unescape(rsDocDesc);
                if (sDesc.Trim().Length == 0 && roDsPartInfo != null && roDsPartInfo.Tables.Count > 0 && roDsPartInfo.Tables[0].Rows.Count > 0
                    && roDsPartInfo.Tables[0].Columns.Contains("PART_DESC"))
                    sDesc = WFDb.Text(roDsPartInfo.Tables[0].Rows[0]["PART_DESC"]);
                int iGenoKey = riDocGenoKey > 0 ? riDocGenoKey : WFDb.Int(oTools, 0,
                    "SELECT D.default_doc_geno_key FROM part_master P JOIN dp_level_part D ON D.geno_key = P.geno_key WHERE P.part_id = $1", riPartId);
                using (var oForm = new frmNewDocument(oTools, WFDb.Unescape(rsDocNo).Trim(), sDesc, iGenoKey, riDocNoEqualsPartNoGenoCode == 1))
                {
                    while (true)
                    {
                        if (oForm.ShowDialog() != DialogResult.OK) return 1;
                        string sWhy = string.Empty;
                        if (!WFDb.HasRight(oTools, oForm.GenoKey, oTools.LoginName, "CAN_CREATE"))
                            sWhy = "You do not have the right to create documents in this genealogy.";
                        else if (WFDb.Scalar(oTools, "SELECT 1 FROM doc_info WHERE upper(trim(doc_no)) = upper($1) AND COALESCE(trim(sheet_no), '') = $2 LIMIT 1", oForm.DocNo, oForm.SheetNo) != null)
                            sWhy = "The document " + oForm.DocNo + " sheet " + oForm.SheetNo + " already exists.";
                        if (sWhy.Length == 0) break;
                        MessageBox.Show(sWhy, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    string sFileType = oForm.FilePath.Length > 0 ? Path.GetExtension(oForm.FilePath).TrimStart('.').ToUpper() : string.Empty;
                    int iDocId = 0;
                    WFDb.InTransaction(oTools, delegate
                    {
                        int iFileId = 0;
                        string sFileErr = string.Empty;
                        if (oForm.FilePath.Length > 0 && new FileManager.FileManager(ref oTools).Store(ref iFileId, oForm.FilePath, ref sFileErr) != 1)
                            throw new Exception(sFileErr);
                        int iSeries = WFDb.Int(oTools, 0, "SELECT rev_series_id FROM config_part WHERE rev_series_id IS NOT NULL LIMIT 1");
                        iDocId = WFDb.Int(oTools, 0, "INSERT INTO doc_info (doc_no, sheet_no, geno_key, doc_description, int_rev_no, sht_size, no_of_sheets, doc_status,"
                            + " rev_series_id, rev_no_value, file_icons, cout_by, file_id, created_by, created_on)"
                            + " VALUES ($1, $2, $3, $4, 0, $5, $6, $7, NULLIF($8, 0), COALESCE((SELECT external_rev_no FROM rev_series_dtl_mstr WHERE rev_series_id = $8 AND internal_rev_no = 0), '0'),"
                            + " NULLIF($9, ''), NULL, NULLIF($10, 0), $11, LOCALTIMESTAMP) RETURNING idoc_id",
                            oForm.DocNo, oForm.SheetNo, oForm.GenoKey, oForm.Description, oForm.SheetSize, oForm.Sheets, DOC_WIP, iSeries, sFileType, iFileId, oTools.LoginName ?? string.Empty);
                    });
                    riDocId = iDocId;
                    rsFileType = sFileType;
                    return 1;
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Add_InPART", "DocumentTools", "Document");
                return -1;
            }
        }

        /// <summary>
        /// Finds documents to relate (obsolete ones are left out for a link, riLinkType 0); with Window_Doc_SearchCall 1 the user
        /// picks them (rbMultiSelect: several). roDs (replaced): DOC_NO, DOC_DESCRIPTION, GENO_KEY, IDOC_ID, INT_REV_NO, DOC_STATUS,
        /// SHEET_NO, SHEET_SIZE, SHT_DESC, NO_OF_SHEETS, USER_REV_NO_VALUE, FILE_ICONS (no rows when cancelled). 1, or -1 with rsErr.
        /// </summary>
        public int Get_Documents(Enumerators.Document.CorrespondenceDisplayMode reMode, DataSet roDsPartInfo, string rsPartNo, string rsSheetNo, int riDocGenoKey,
            string rsDocGenealogy, int riLinkType, ref DataSet roDs, bool rbMultiSelect, ref string rsErr)
        {
            try
            {
                DataTable oDocs = WFDb.Table(oTools, "SELECT DI.DOC_NO, DI.DOC_DESCRIPTION, DI.GENO_KEY, DI.IDOC_ID, COALESCE(DI.INT_REV_NO, 0) AS INT_REV_NO,"
                    + " COALESCE(DI.DOC_STATUS, 0) AS DOC_STATUS, DI.SHEET_NO, DI.SHT_SIZE AS SHEET_SIZE, DS.SHT_DESC, DI.NO_OF_SHEETS,"
                    + " COALESCE(DI.REV_NO_VALUE, RSD.EXTERNAL_REV_NO, COALESCE(DI.INT_REV_NO, 0)::varchar) AS USER_REV_NO_VALUE, DI.FILE_ICONS, G.GENEALOGY_STRING,"
                    + " CASE COALESCE(DI.DOC_STATUS, 0) WHEN 1 THEN 'Approved' WHEN 2 THEN 'Released' WHEN 3 THEN 'Obsolete' ELSE 'Work In Progress' END AS DOC_STATUS_DESC, DI.COUT_BY"
                    + " FROM doc_info DI LEFT JOIN doc_size_mstr DS ON DS.sht_size = DI.sht_size LEFT JOIN genealogy G ON G.geno_key = DI.geno_key"
                    + " LEFT JOIN rev_series_dtl_mstr RSD ON RSD.rev_series_id = DI.rev_series_id AND RSD.internal_rev_no = DI.int_rev_no"
                    + " WHERE ($1 <> 0 OR COALESCE(DI.doc_status, 0) <> $2) ORDER BY DI.doc_no, DI.sheet_no", riLinkType, DOC_OBSOLETE);
                oDocs.TableName = "DOCUMENTS";
                if (Window_Doc_SearchCall == 1)
                {
                    DataTable oPicked = frmPickList.Pick(null, "Document Search", "Select the document" + (rbMultiSelect ? "s" : string.Empty) + ":", oDocs,
                        new[] { "DOC_NO|Document no", "SHEET_NO|Sheet", "DOC_DESCRIPTION|Description", "USER_REV_NO_VALUE|Revision", "DOC_STATUS_DESC|Status", "GENEALOGY_STRING|Genealogy" },
                        rbMultiSelect);
                    oDocs = oPicked ?? oDocs.Clone();
                }
                roDs = new DataSet();
                roDs.Tables.Add(oDocs);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Get_Documents", "DocumentTools", "Document");
                return -1;
            }
        }

        /// <summary>riCount: the documents with that number (rsDocNo, no case) and sheet. 1, or -1 with rsErr.</summary>
        public int IsDocumentExists(string rsDocNo, string rsSheetNo, ref int riCount, ref string rsErr)
        {
            try
            {
                riCount = WFDb.Int(oTools, 0, "SELECT count(*) FROM doc_info WHERE upper(trim(doc_no)) = upper(trim($1)) AND COALESCE(trim(sheet_no), '') = trim($2)",
                    WFDb.Unescape(rsDocNo), WFDb.Unescape(rsSheetNo));
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "IsDocumentExists", "DocumentTools", "Document");
                return -1;
            }
        }

        /// <summary>
        /// Deletes a document in work (not checked out, not in a running workflow, the login may delete in its genealogy) with
        /// its part links and custom values; rbRemoveFile also deletes its file (rdSize: the bytes freed). rbConfirm asks first.
        /// 1 removed, 0 the user said no, -1 refused or failed with rsMessage (rsAction names the operation in it).
        /// </summary>
        public int Remove(int riDocId, bool rbConfirm, bool rbRemoveFile, ref decimal rdSize, ref string rsMessage, string rsAction)
        {
            string sAction = string.IsNullOrEmpty(rsAction) ? "remove" : rsAction;
            try
            {
                DataTable oDoc = WFDb.Table(oTools, "SELECT doc_no, sheet_no, geno_key, COALESCE(doc_status, 0) AS doc_status, cout_by, file_id,"
                    + " (SELECT count(*) FROM part_documents PD WHERE PD.idoc_id = DI.idoc_id) AS parts FROM doc_info DI WHERE idoc_id = $1", riDocId);
                if (oDoc.Rows.Count == 0) throw new Exception("The document does not exist any more.");
                DataRow oRow = oDoc.Rows[0];
                string sDoc = WFDb.Text(oRow["DOC_NO"]) + (WFDb.Text(oRow["SHEET_NO"]).Length > 0 ? " / " + WFDb.Text(oRow["SHEET_NO"]) : string.Empty);
                string sWhy = WFDb.Text(oRow["COUT_BY"]).Length > 0 ? "it is checked out by " + WFDb.Text(oRow["COUT_BY"])
                    : WFDb.Int(oRow["DOC_STATUS"], 0) != DOC_WIP ? "only a document in work can be removed"
                    : WFDb.Scalar(oTools, "SELECT 1 FROM wf_run R JOIN wf_run_routing_history H ON H.run_id = R.run_id WHERE upper(R.object_type) = 'DOC' AND R.object_id = $1"
                        + " AND H.status = 0 AND H.route_sub_type = $2 LIMIT 1", riDocId, WFEngine.SUB_ROUTED) != null ? "it is in a running workflow"
                    : !WFDb.HasRight(oTools, WFDb.Int(oRow["GENO_KEY"], -1), oTools.LoginName, "CAN_DELETE") ? "you do not have the right to delete documents in its genealogy"
                    : string.Empty;
                if (sWhy.Length > 0) throw new Exception("Cannot " + sAction + " the document " + sDoc + ": " + sWhy + ".");
                int iParts = WFDb.Int(oRow["PARTS"], 0);
                if (rbConfirm && MessageBox.Show("Do you want to " + sAction + " the document " + sDoc + "?" + (iParts > 1 ? "\nIt is related to " + iParts + " parts." : string.Empty),
                        oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return 0;
                int iFileId = WFDb.Int(oRow["FILE_ID"], 0);
                decimal dSize = 0;
                WFDb.InTransaction(oTools, delegate
                {
                    string sFileErr = string.Empty;
                    if (rbRemoveFile && iFileId > 0 && new FileManager.FileManager(ref oTools).Remove(iFileId, ref dSize, ref sFileErr) != 1)
                        throw new Exception(sFileErr);
                    WFDb.Exec(oTools, "DELETE FROM part_documents WHERE idoc_id = $1", riDocId);
                    WFDb.Exec(oTools, "DELETE FROM custom_object_char_details WHERE object_id = $1 AND object_type = 0", riDocId);
                    WFDb.Exec(oTools, "DELETE FROM wbs_objects WHERE object_id = $1 AND object_type = 0", riDocId);
                    WFDb.Exec(oTools, "DELETE FROM doc_info WHERE idoc_id = $1", riDocId);
                });
                rdSize = dSize;
                return 1;
            }
            catch (Exception ex)
            {
                rsMessage = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Remove", "DocumentTools", "Document");
                return -1;
            }
        }

        /// <summary>
        /// Lets the user choose the workflow of an object (part genealogy node riGenoKey; riObjectId 0 = not saved yet):
        /// a team (riWFTeamId in: the one proposed; out with rsWFTeamName, rbGuided true, roDsPreUsers the users chosen per
        /// stage: WF_TEAM_ID, STAGE_ID, LOGIN_NAME) or a manual list (rbGuided false, roDsMFUsers: MANUAL_USERS SEQUENCE,
        /// LOGIN_NAME, USER_NAME and PENDING_USERS the later turns; rsApproveType "1" one user of a turn completes it, "2"
        /// all); riMailRequired 1 with roDsMail (SUBJECT, CONTENT, MAIL_TO); rbBypassOnStartWorkFlow: not to start it now.
        /// rbCheckSecurity: the login needs the edit right on the node. 1 chosen, 0 cancelled, -1 with rsMessage.
        /// </summary>
        public int AssignWorkflowToObjects(int riOrderId, int riGenoKey, ref int riWFTeamId, ref string rsWFTeamName, ref bool rbGuided, bool rbCheckSecurity,
            int riObjectId, ref int riMailRequired, ref string rsApproveType, ref DataSet roDsPreUsers, ref DataSet roDsMFUsers, ref DataSet roDsMail,
            ref bool rbBypassOnStartWorkFlow, ref string rsMessage)
        {
            try
            {
                if (rbCheckSecurity && riGenoKey > 0 && !WFDb.HasRight(oTools, riGenoKey, oTools.LoginName, "CAN_EDIT"))
                {
                    rsMessage = "You do not have the edit right on this genealogy.";
                    return -1;
                }
                string sTitle = "Assign Workflow" + (riObjectId > 0 ? " - " + WFEngine.ObjectLabel(oTools, "PRT", riObjectId) : string.Empty);
                using (var oForm = new frmAssignWorkflow(oTools, sTitle, riOrderId, riWFTeamId))
                {
                    if (oForm.ShowDialog() != DialogResult.OK) return 0;
                    riWFTeamId = oForm.TeamId;
                    rsWFTeamName = oForm.TeamName;
                    rbGuided = oForm.Guided;
                    riMailRequired = oForm.MailRequired;
                    rsApproveType = oForm.Guided ? string.Empty : oForm.ApproveType;
                    roDsPreUsers = oForm.PreUsers;
                    roDsMFUsers = oForm.ManualUsers;
                    roDsMail = oForm.Mail;
                    rbBypassOnStartWorkFlow = !oForm.StartNow;
                    return 1;
                }
            }
            catch (Exception ex)
            {
                rsMessage = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "AssignWorkflowToObjects", "DocumentTools", "Document");
                return -1;
            }
        }
    }
}
