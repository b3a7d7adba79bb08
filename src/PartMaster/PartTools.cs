/*
 * Runs part-related database work for the current login through one shared Tools instance, which
 * every method uses for queries, updates and error logging. GetPartWorkspaceData builds a single
 * query over pending part routings sent to the login and fills the caller's DataSet.
 * DetachDocuments checks edit rights and part status, lists checked-out documents in an error
 * DataSet and removes the part links of the rest in one batch. DocumentAdd marks each part row
 * that fails a permission, status or design-driven check, and for Link relations derives a
 * document number and description from part configuration. GetDocumentGenealogy reads a part's
 * default document genealogy. Failures come back as -1 with text in rsErr.
 */
using System;
using System.Data;
using STDM = System.Data;
using Shared;
namespace PartMaster
{
  /// <summary>
  /// This class contains the code for the part workspace, detaching documents from a part,
  /// checking parts before documents are added and getting the genealogy of the part's linked documents
  /// </summary>
  public class PartTools
  {

    /// <summary>
    /// Set once by the constructor; every method reads LoginName and Native from it and calls
    /// GetData, ExecuteSQL or ErrorLog through it, so it must not be null.
    /// </summary>
    private Shared.Tools oTools;

    /// <summary>
    /// Compared with PART_STATUS values read from part rows; they match the 2 and 3 branches of the
    /// status CASE in the workspace query.
    /// </summary>
    private const int PART_STATUS_RELEASED = 2;
    private const int PART_STATUS_OBSOLETE = 3;
    /// <summary>
    /// IS_DESIGN_DRIVEN value that allows Link relations in DocumentAdd; any other parsed value,
    /// including -1 after a failed parse, fails that check.
    /// </summary>
    private const int DESIGN_DRIVEN_YES = 1;

    //** The constructor which contains the reference of Tools.cs for the introduction of all the functions
    public PartTools(ref Shared.Tools roTools)
    {
      // The field copies the object reference, so reassigning the caller's variable later does not
      // change the instance used here.
      oTools = roTools;

    }


    #region "PART WORKSPACE"

    /// <summary>
    /// Returns GetData's code, or -1 on an exception such as a null sCustomFields. sSql is replaced
    /// with a new one-element array holding the full text, so the caller can see what ran.
    /// </summary>
    public int GetPartWorkspaceData(string sCustomFields, string sCustomJoinQuery, ref STDM::DataSet oDsPartWS, int WSFolderId, ref string rsErr, ref string[] sSql)
    {
      sSql = new string[1];
      int iRetVal = -1;
      try
      {

        // A leading comma is added so the list can follow ITEM_AVAILABLE_WITH in the select list;
        // for example "A.X,B.Y" becomes ",A.X,B.Y", and a list that already starts with a comma is
        // left as is.
        if (sCustomFields.Length > 0 && !sCustomFields.StartsWith(","))
        {
          sCustomFields = "," + sCustomFields;
        }
        // Custom fields are kept only when a custom join is given; with an empty join the select
        // list ends at ITEM_AVAILABLE_WITH.
        if (sCustomJoinQuery.Length == 0)
          sCustomFields = string.Empty;
        // Doubling single quotes keeps a login such as ab'c inside the SQL string literal as
        // ab''c; a null login becomes an empty string.
        string sLoginName = (oTools.LoginName ?? string.Empty).Replace("'", "''");
        // The inner WS subquery takes routing history rows sent to the login with STATUS 0,
        // ROUTE_STATUS 0 and object type PRT; the outer left joins add part, revision, order, team
        // and stage data. ORDER_MASTER matches on the negated part id, so part 15 joins ORDER_ID
        // -15. LINK_DOC and REFER_DOC flag documents with LINK_TYPE 0 and 1. T counts history rows
        // per routing with ROUTE_SUB_TYPE 2, and a count of 1 gives 'Me Only'.
        sSql[0] = "*," + "SELECT DISTINCT WS.*, WTSD.STAGE_NAME, " + " WTSD.APPROVAL_OF_PARALLEL_STAGES, WTSD.ACCEPTED, WTSD.REJECTED, " + " WTSD.MOREINFO, WTSD.TIME_ALLOT, WTSD.IS_COND, " + " PM.PART_ID,PM.PART_NO,PM.PART_DESC,PM.PART_LONG_DESC,PM.GENO_KEY,PM.INT_REV_NO,PM.UOM_CODE, NULL AS IS_TRANS, " + " (select case PM.PART_STATUS when 0 then 'Work In Progress' when 1 then 'Approved' when 2 then 'Released' when 3 then 'Obsolete' else 'Work In Progress' end) PART_STATUS, " + " PM.WORK_FLOW_TEAM_ID, WTM.WF_ID, CASE WHEN(SELECT TOP 1 PD.IDOC_ID)>0 THEN 0 ELSE 1 END AS LINK_REFER, CASE WHEN(SELECT TOP 1 PD_LINK.IDOC_ID FROM PART_DOCUMENTS PD_LINK WHERE PD_LINK.LINK_TYPE=0 AND PD_LINK.PART_ID =PD.PART_ID)>0 THEN 1 ELSE 0 END AS LINK_DOC, CASE WHEN (SELECT TOP 1 PD_REFER.IDOC_ID FROM PART_DOCUMENTS PD_REFER WHERE PD_REFER.LINK_TYPE=1 AND PD_REFER.PART_ID =PD.PART_ID)>0 THEN 1 ELSE 0 END AS REFER_DOC, RSDM.EXTERNAL_REV_NO as USER_REV_NO,-2 AS ORDER_ID, " + " ORDER_MASTER.*," + "(CASE WHEN T.Totalcount =1 THEN 'Me Only' ELSE 'Me and Others' END)ITEM_AVAILABLE_WITH "
        + sCustomFields + " FROM " + "(SELECT     WR.OBJECT_TYPE, WR.OBJECT_ID, WFRH.ROUTING_ID, WFRH.ROUTING_SUB_ID, WFRH.RUN_ID, WFRH.GUIDED_UNGUIDED, " + " WFRH.SENT_BY,UM.USER_NAME, WFRH.SENT_DATE, CONVERT(VARCHAR,WFRH.SENT_DATE) AS SENT_DATE_STR,WFRH.FROM_STAGE_ID, WRSS.IS_EXTERNAL, WFRH.SENT_TO_STAGE_ID, WFRH.SENT_TO, " + " UM.USER_NAME  +'\n'+ WFRH.REQUEST  AS MERGE_MESSAGE,  " + " WFRH.ROUTING_COMMENTS, WFRH.USR_ACCESS, WFRH.REQUEST, WFRH.PROGRESS_MODE,WRSS.APPROVAL_OF_STAGE,WRSS.STAGE_TYPE,WRSS.STAGE_ID, " + " WFRH.PROGRESS_AND_CLOSURE, WR.WF_TEAM_ID, WR.GUIDED_UNGUIDED AS OBJECT_GUID_UNGUIDED, WFRH.DUE_DATE, SEQUENCE, (SELECT MIN(SEQUENCE) FROM WF_RUN_ROUTING_HISTORY I " + " WHERE I.ROUTING_ID =WFRH.ROUTING_ID AND STATUS = 0) MIN_VALUE,WFRH.IS_READ,(CASE WHEN WFRH.IS_READ = 1 THEN 'Read' ELSE 'Unread' END) READ_UNREAD  " + ",WFRH.ROUTE_SUB_TYPE AS OPERATION_TYPE,WFRH.STATUS,WFRH.ROUTE_SUB_TYPE " + " FROM WF_RUN_ROUTING_HISTORY WFRH INNER JOIN WF_RUN_STAGE_STATUS WRSS ON WFRH.ROUTING_ID = WRSS.ROUTING_ID" + " INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME=WFRH.SENT_BY INNER JOIN WF_RUN WR ON WFRH.RUN_ID = WR.RUN_ID WHERE WFRH.SENT_TO = '" + sLoginName + "' AND WFRH.STATUS = 0 AND WR.OBJECT_TYPE = 'PRT' AND WFRH.ROUTE_STATUS = 0) WS" + " LEFT OUTER JOIN PART_MASTER PM ON WS.OBJECT_ID = PM.PART_ID  " + " LEFT OUTER JOIN REV_SERIES_DTL_MSTR RSDM  on  RSDM.REV_SERIES_ID=PM.REV_SERIES_ID and RSDM.INTERNAL_REV_NO=PM.INT_REV_NO  " + " LEFT OUTER JOIN ORDER_MASTER ON (PM.PART_ID * -1) = ORDER_MASTER.ORDER_ID LEFT OUTER JOIN WF_TEAM_MST WTM ON WTM.WF_TEAM_ID = WS.WF_TEAM_ID LEFT OUTER JOIN WF_TEAM_STAGE_DET WTSD ON WS.WF_TEAM_ID = WTSD.WF_TEAM_ID AND WS.STAGE_ID = WTSD.STAGE_ID LEFT OUTER JOIN PART_DOCUMENTS PD ON PM.PART_ID=PD.PART_ID " + " LEFT OUTER JOIN DOC_INFO DI ON DI.IDOC_ID=PD.IDOC_ID " + " LEFT OUTER JOIN ( select COUNT(ROUTING_ID) Totalcount,RUN_ID,ROUTE_SUB_TYPE Routing_Type, ROUTING_ID " + " from WF_RUN_ROUTING_HISTORY " + " GROUP BY ROUTING_ID ,RUN_ID,ROUTE_SUB_TYPE " + " HAVING  ROUTE_SUB_TYPE = 2)T " + " on T.RUN_ID=WS.RUN_ID and T.ROUTING_ID=WS.ROUTING_ID";
        if (sCustomJoinQuery.Length > 0)
        {
          // The join is appended straight after "WS.ROUTING_ID" with no separator, so it must
          // begin with its own whitespace and join keyword.
          sSql[0] = sSql[0] + sCustomJoinQuery;
        }

        // GetData fills oDsPartWS, and its return code is passed back unchanged.
        iRetVal = oTools.GetData(oTools.Native, sSql, ref oDsPartWS, ref rsErr);

      }
      catch (Exception ex)
      {
        rsErr = ex.Message;
        iRetVal = -1;
      }
      return iRetVal;
    }

    #endregion


    #region Detach_Documents

    public enum Part_Operations
    {
      create_from = 1,
    };

    /// <summary>
    /// Returns 0 when edit rights are denied, 1 when nothing was deletable, -1 on an obsolete part
    /// or any failure, and otherwise ExecuteSQL's code. oDsErro is set to null on the lookup,
    /// delete and permission failure paths.
    /// </summary>
    public int DetachDocuments(int iPartId, int iPartStatus, int iParent_BOMId, int iPart_genokey, DataSet oDsSelectedDocument, ref DataSet oDsErro, ref string rsErr)
    {
      int iRetval = -1;
      int iDocId = -1;
      string propertyName = string.Empty;
      string error = string.Empty;

      Document.DocumentTools oDocTool = new Document.DocumentTools(ref oTools);
      string sRetVal = string.Empty;
      string[] m_sSql = new string[1];
      string[] m_sFields = new string[1];
      DataSet oDsDoc_Details = new DataSet();
      WSecurity.CSecurity oWSecurity = new WSecurity.CSecurity(ref oTools);

      try
      {

        // The error table is rebuilt on every call; the captions give display headings for the
        // rows added below.
        oDsErro = new DataSet();
        oDsErro.Tables.Add("ERROR");
        oDsErro.Tables[0].Columns.Add("IDOC_ID", typeof(int));
        oDsErro.Tables[0].Columns.Add("DOC_NO", typeof(string));
        oDsErro.Tables[0].Columns["DOC_NO"].Caption = "Document number";
        oDsErro.Tables[0].Columns.Add("DOC_DESCRIPTION", typeof(string));
        oDsErro.Tables[0].Columns["DOC_DESCRIPTION"].Caption = "Document description";
        oDsErro.Tables[0].Columns.Add("MESSAGE", typeof(string));
        oDsErro.Tables[0].Columns["MESSAGE"].Caption = "Error";

        iRetval = -1;

        // Edit access is checked for this part id; propertyName is later reused as the error text
        // from ExecuteSQL.
        if (oWSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Part, iPartId,
          oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Edit, ref propertyName))
        {
          iRetval = -1;

          // Relies on the status passed in, not on a fresh read; here oDsErro is left as an empty
          // table.
          if (iPartStatus == PART_STATUS_OBSOLETE)
          {
            rsErr = WMsg.MsgManager.GetMessage("M_6624");
            iRetval = -1;
            return iRetval;
          }


          oDsDoc_Details = new DataSet();
          // Details are fetched for the selected documents; a -1 result or an empty table stops
          // the method before any delete.
          iRetval = oDocTool.Get_DocumentDetails(oDsSelectedDocument, ref oDsDoc_Details, ref error);

          if (iRetval == -1 || oDsDoc_Details == null || oDsDoc_Details.Tables.Count == 0 || oDsDoc_Details.Tables[0].Rows.Count == 0)
          {
            rsErr = WMsg.MsgManager.GetMessage("M_5940");
            oDsErro = null;
            iRetval = -1;
            return iRetval;
          }

          DataRow oNewRow;
          foreach (DataRow dr in oDsDoc_Details.Tables[0].Rows)
          {
            // Any non-empty COUT_BY counts as checked out; such a document is reported and kept
            // linked, while the others get a DELETE appended.
            if (!dr["COUT_BY"].ToString().Equals(""))
            {
              oNewRow = oDsErro.Tables[0].NewRow();
              oNewRow["IDOC_ID"] = dr["IDOC_ID"];
              oNewRow["DOC_NO"] = dr["DOC_NO"];
              oNewRow["DOC_DESCRIPTION"] = dr["DOC_DESCRIPTION"];
              oNewRow["MESSAGE"] = "You cannot Remove a file which is checked out.";
              oDsErro.Tables[0].Rows.Add(oNewRow);
            }
            else
            {
              // A value that does not parse leaves iDocId at 0 for the statement below.
              int.TryParse(dr["IDOC_ID"].ToString(), out iDocId);

              // m_sSql[0] starts as null, which concatenates as empty; documents 7 and 9 on part 5
              // give two DELETE statements, for IDOC_ID 7 and 9, run by one ExecuteSQL call.
              m_sSql[0] = m_sSql[0] + "DELETE FROM PART_DOCUMENTS WHERE PART_ID=" + iPartId + " AND IDOC_ID=" + iDocId + ";";
            }
          }
          // Marks the added error rows as unchanged, so the caller receives them without pending
          // row states.
          oDsErro.AcceptChanges();

          // If every selected document was checked out there is nothing to run; the method returns
          // 1 and oDsErro lists them all, so callers must read oDsErro even on success.
          if (m_sSql[0] != null && m_sSql[0] != string.Empty)
          {
            // ExecuteSQL writes its error text into propertyName, which is appended to the message
            // on -1.
            iRetval = oTools.ExecuteSQL(oTools.Native, m_sSql, ref m_sFields, ref propertyName);

            if (iRetval == -1)
            {
              oDsErro = null;
              rsErr = WMsg.MsgManager.GetMessage("M_5922") + "\n Error :" + propertyName;
              return iRetval;
            }
          }
          else
          {
            iRetval = 1;
            return iRetval;
          }

        }
        else
        {
          // A return of 0 lets callers tell a denied permission apart from a failure (-1).
          iRetval = 0;
          rsErr = "You do not have permission for the Part's Genealogy to add/edit item under this BOM.";
          oDsErro = null;
          return iRetval;
        }

        return iRetval;
      }
      catch (Exception ex)
      {
        iRetval = -1;
        rsErr = ex.Message;

        try
        {
          // A failure while logging is swallowed so the original exception message stays in rsErr.
          oTools.ErrorLog(ex.ToString(), ex.Message, "DetachDocuments", "PartTools", "PartMaster");
        }
        catch { }
        return iRetval;
      }
      finally
      {
        oDocTool = null;
        oWSecurity = null;
        oDsDoc_Details = null;
      }
    }

    #endregion

    #region Add Document

    /// <summary>
    /// Returns 1 when every check passed, or -1 when any check failed or an error occurred. The
    /// part rows are changed in place, with OBJECT_PERMISSION and SEC_MESSAGE set for each part
    /// that fails a check.
    /// </summary>
    public int DocumentAdd(DataSet oDsPartDetails, Shared.Enumerators.Part_Obj_Relation oPart_Obj_Relation, ref int iDocNumberEQLToPartNoGenoCode, ref string sPartNo, ref string sPartDesc, ref string rsErr)
    {
      int iRetval = -1;
      int retVal = 1;
      int iPartStatus = -1;
      int iIsDesignDriven = -1;
      int iPartType = -1;
      DataSet oDsConfig = new DataSet();
      DataSet dsPartTypeConfig = new DataSet();
      DataSet dsPartDetailsCopy = new DataSet();

      WBizLogics.CEnum.ReturnCodes sPartTypeStatus = WBizLogics.CEnum.ReturnCodes.ErrorCode;
      string[] m_sSql = new string[1];
      string sRetVal = string.Empty;
      sRetVal = string.Empty;
      WSecurity.CSecurity oWSecurity = new WSecurity.CSecurity(ref oTools);
      Workflow.cWorkFlow oWorkflow = new Workflow.cWorkFlow(ref oTools);

      try
      {
        bool blnRetVal;
        string sPartTypeCode = string.Empty;

        // A null or empty part table returns -1 before any security call.
        if (oDsPartDetails == null || oDsPartDetails.Tables.Count == 0 || oDsPartDetails.Tables[0].Rows.Count == 0)
        {
          rsErr = WMsg.MsgManager.GetMessage("M_5983");
          iRetval = -1;
          return iRetval;
        }

        // PART_ID is renamed to OBJECT_ID only for the set-based security call and renamed back
        // after it; the rows are then read for OBJECT_PERMISSION and SEC_MESSAGE, so those columns
        // must exist.
        oDsPartDetails.Tables[0].Columns["PART_ID"].ColumnName = "OBJECT_ID";
        blnRetVal = oWSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Part, ref oDsPartDetails,
            oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Edit);

        oDsPartDetails.Tables[0].Columns["OBJECT_ID"].ColumnName = "PART_ID";

        // On denial rsErr takes the first row's SEC_MESSAGE, but the method goes on so the status
        // checks still run.
        if (!blnRetVal)
        {
          if (oDsPartDetails != null && oDsPartDetails.Tables.Count > 0 && oDsPartDetails.Tables[0].Rows.Count > 0)
          {
            rsErr = oDsPartDetails.Tables[0].Rows[0]["SEC_MESSAGE"].ToString();
          }

          retVal = -1;
        }

        // Only rows with permission 1 are checked; rsErr keeps the last message set, so for an
        // obsolete part M_7525 is replaced by M_4625.
        DataRow[] drActive = oDsPartDetails.Tables[0].Select("OBJECT_PERMISSION =1 ");
        #region"to check obsolete status part"

        foreach (DataRow drRow in drActive)
        {
          int.TryParse(drRow["PART_STATUS"].ToString(), out iPartStatus);

          int.TryParse(drRow["IS_DESIGN_DRIVEN"].ToString(), out iIsDesignDriven);
          // Obsolete parts are refused for every relation, while released parts are refused only
          // for Link.
          if (iPartStatus == PART_STATUS_OBSOLETE)
          {
            rsErr = WMsg.MsgManager.GetMessage("M_7525");
            drRow["SEC_MESSAGE"] = "You cannot link documents to a obsoleted part.";
            drRow["OBJECT_PERMISSION"] = 0;
            rsErr = WMsg.MsgManager.GetMessage("M_4625");
            retVal = -1;

          }
          else if ((oPart_Obj_Relation.ToString()) == (Shared.Enumerators.Part_Obj_Relation.Link.ToString()) && iPartStatus == PART_STATUS_RELEASED)
          {
            rsErr = WMsg.MsgManager.GetMessage("M_7526");
            drRow["SEC_MESSAGE"] = "You cannot link documents to a released part.";
            drRow["OBJECT_PERMISSION"] = 0;
            retVal = -1;

          }

          // This check is separate from the status checks, so on a released part that is not
          // design driven this message replaces the released one.
          if (iIsDesignDriven != DESIGN_DRIVEN_YES && (oPart_Obj_Relation.ToString()) == (Shared.Enumerators.Part_Obj_Relation.Link.ToString()))
          {
            rsErr = WMsg.MsgManager.GetMessage("M_7081");
            drRow["SEC_MESSAGE"] = "The part is not a design driven part.";
            drRow["OBJECT_PERMISSION"] = 0;
            retVal = -1;
          }
        }

        #endregion
        try
        {
          // Relations are compared by enum name; the configuration lookup runs even when a check
          // above has failed, and it does not change retVal.
          if ((oPart_Obj_Relation.ToString()) == (Shared.Enumerators.Part_Obj_Relation.Link.ToString()))
          {
            m_sSql = new string[1];
            m_sSql[0] = " *, SELECT DOC_NO_EQLTO_PART_NO,DOC_NO_EQLTO_PART_NO_PART_TYPE,DOC_NO_EQLTO_PART_NO_GENO_CODE FROM CONFIG_PART";
            iRetval = oTools.GetData(oTools.Native, m_sSql, ref oDsConfig, ref rsErr);
            if (oDsConfig != null && oDsConfig.Tables.Count > 0 && oDsConfig.Tables[0].Rows.Count > 0)
            {
              // Only the first configuration row is read. The flags are tried in order (part type,
              // then plain part number, then genealogy code); for example PART_NO "P100" with
              // PART_TYPE_CODE "AS" gives "P100AS".
              if (oDsConfig.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO_PART_TYPE"].ToString() == "1")
              {
                sPartNo = oDsPartDetails.Tables[0].Rows[0]["PART_NO"].ToString();
                // A DBNull type code reads as an empty string, so it falls through to the database
                // lookup; the PART_TYPE_CODE column must exist in the table.
                if (oDsPartDetails.Tables[0].Rows[0]["PART_TYPE_CODE"] != null && oDsPartDetails.Tables[0].Rows[0]["PART_TYPE_CODE"].ToString() != string.Empty)
                {
                  sPartNo = sPartNo + oDsPartDetails.Tables[0].Rows[0]["PART_TYPE_CODE"].ToString();
                }
                else
                {
                  sPartTypeCode = string.Empty;
                  int iQueryPartId;
                  int.TryParse(oDsPartDetails.Tables[0].Rows[0]["PART_ID"].ToString(), out iQueryPartId);
                  string sQuery = "Select Part_Type_code from part_type_master,part_master " +
                                  " where part_type_master.part_type_id=part_master.part_type_id " +
                                  " and part_master.part_id = " + iQueryPartId;

                  // The code returned by the lookup is appended as is; sRetVal receives the
                  // lookup's message.
                  sPartTypeStatus = WBizLogics.CAccessGateway.GetFieldValue(sQuery, ref sPartTypeCode, ref sRetVal);

                  sPartNo = sPartNo + sPartTypeCode;
                }
              }
              else if (oDsConfig.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO"].ToString() == "1")
              {
                sPartNo = oDsPartDetails.Tables[0].Rows[0]["PART_NO"].ToString();
              }
              else if (oDsConfig.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO_GENO_CODE"].ToString() == "1")
              {
                sPartNo = oDsPartDetails.Tables[0].Rows[0]["PART_NO"].ToString();
                // Only this branch sets the flag to 1; otherwise the caller's value is left
                // unchanged.
                iDocNumberEQLToPartNoGenoCode = 1;
              }
              // The description is set whenever a configuration row exists in Link mode, even when
              // no flag is 1 and sPartNo is left untouched.
              sPartDesc = oDsPartDetails.Tables[0].Rows[0]["PART_DESC"].ToString();
            }
          }
        }
        catch (Exception ex)
        {
          // An error in the configuration step returns -1 even if every permission and status
          // check passed.
          iRetval = -1;
          rsErr = ex.Message;
          try
          {
            oTools.ErrorLog(ex.ToString(), ex.Message, "DocumentAdd", "PartTools", "PartMaster");
          }
          catch { }
          return iRetval;
        }
        return retVal;
      }
      catch (Exception ex)
      {
        iRetval = -1;
        rsErr = ex.Message;
        try
        {
          oTools.ErrorLog(ex.ToString(), ex.Message, "DocumentAdd", "PartTools", "PartMaster");
        }
        catch { }
        return iRetval;
      }
      finally
      {
        oDsConfig = null;
        m_sSql = null;
        oWSecurity = null;
        oWorkflow = null;
      }
    }

    #endregion


    #region Get PartLinked document Genealogy

    /// <summary>
    /// Follows the part's GENO_KEY to its DP_LEVEL_PART row and then to the GENEALOGY row named by
    /// DEFAULT_DOC_GENO_KEY. Returns GetData's code; the outputs are set only when that code is 1
    /// and a row exists, using the first row.
    /// </summary>
    public int GetDocumentGenealogy(int iPartId, ref int iDocGenoKey, ref string sDocGenealogyString, ref string rsErr)
    {
      int iRetval = -1;
      DataSet oDSData = null;
      string[] m_sSql = new string[1];
      try
      {
        // The part id is concatenated as an integer, so the WHERE clause stays numeric.
        m_sSql[0] = "*,SELECT G.GENO_KEY, GENEALOGY_STRING FROM GENEALOGY G " +
                             "INNER JOIN DP_LEVEL_PART DLP ON DLP.DEFAULT_DOC_GENO_KEY=G.GENO_KEY " +
                             "INNER JOIN PART_MASTER PM ON PM.GENO_KEY=DLP.GENO_KEY " +
                             "WHERE PART_ID= " + Convert.ToInt32(iPartId);
        iRetval = oTools.GetData(oTools.Native, m_sSql, ref oDSData, ref rsErr);

        if (iRetval == 1)
        {
          if (oDSData != null && oDSData.Tables.Count > 0 && oDSData.Tables[0].Rows.Count > 0)
          {
            sDocGenealogyString = oDSData.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString();
            // If GENO_KEY does not parse, iDocGenoKey becomes 0, while the genealogy string is
            // still set.
            int.TryParse(oDSData.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iDocGenoKey);
          }
        }

        return iRetval;
      }
      catch (Exception ex)
      {
        iRetval = -1;
        rsErr = ex.Message;
        try
        {
          oTools.ErrorLog(ex.ToString(), ex.Message, "DetachDocuments", "PartTools", "PartMaster");
        }
        catch { }
        return iRetval;
      }
      finally
      {
        oDSData = null;
        m_sSql = null;
      }
    }
    #endregion
  }
}
