/*
 * A dialog that replaces a part's number with a typed or generated one, then carries the change
 * into the part's documents and the number-generation records. The constructor takes the tools
 * object, the part id, the current number, the auto-generate flag, the genealogy key, the length
 * limit and the caller's part-details DataSet. The generate button fills the text box and stores
 * oDsUpdateFlag and iSelectedTempl_id, which the OK handler reads later. After OK, the caller
 * reads sNewPartNo, DocNo and the DOC_DETAILS rows edited in its own oDsPartDetails.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Shared;
using static Shared.NucleusEnumerators;
using Nucleus_GateWay;

namespace PartMaster
{
    public partial class frmPartReplace : Form
    {
        /// <summary>
        /// Shared tools object, used for error logging, the application name in message boxes, and
        /// to build the document and number-generator helpers.
        /// </summary>
        Tools oTools;
        DataSet oDsSearchResults;
        int iPartId;
        string sPartNo;
        /// <summary>
        /// Receives error text from the settings lookup and from Generate; it is shown when
        /// generation returns less than 1.
        /// </summary>
        string sErr = null;
        /// <summary>
        /// Integer result of the document-existence check and the number-generator calls, where 1
        /// is treated as success.
        /// </summary>
        int iRet = -1;
        string sComment;
        /// <summary>
        /// Filled by Generate in the generate click and passed to Update_Status on OK; if generate
        /// was never clicked, OK passes this empty initial DataSet.
        /// </summary>
        DataSet oDsUpdateFlag = new DataSet();
        /// <summary>
        /// When true, the text box is read-only, so the new number can only come from the generate
        /// button.
        /// </summary>
        bool IsAutoGen;
        /// <summary>
        /// Genealogy key passed to GetDefaultPropAndSettings when choosing how to generate a
        /// number.
        /// </summary>
        int iGenoId = -1;
        /// <summary>
        /// Maximum length applied to the text box on load; the constructor always overwrites the
        /// default of 50.
        /// </summary>
        int iPartLength = 50;
        /// <summary>
        /// Holds the caller's DataSet object, so the OK handler's edits to its DOC_DETAILS table
        /// are visible to the caller.
        /// </summary>
        public DataSet oDsPartDetails;
        /// <summary>
        /// Set to the text box value only when Replace does not return ERROR; otherwise it stays
        /// empty.
        /// </summary>
        public string sNewPartNo = string.Empty;
        /// <summary>
        /// Reads and writes the same storage as the public sDocNo field.
        /// </summary>
        public string DocNo
        {
            get { return sDocNo; }
            set { sDocNo = value; }
        }
        /// <summary>
        /// Set to null when document renaming starts, then to the last computed document number if
        /// the part has document rows.
        /// </summary>
        public string sDocNo = string.Empty;
        /// <summary>
        /// Written by Generate; a value above 0 sends OK down the Update_ObjectInfo path, which
        /// then resets it to 0.
        /// </summary>
        int iSelectedTempl_id = 0;
        #region COnstructors

        /// <summary>
        /// Only copies the arguments into fields; nothing is written back through the ref
        /// parameters, so results reach the caller through the public fields.
        /// </summary>
        public frmPartReplace(ref Tools roTools, ref int riPartId, ref string rsPartNo, bool rIsAutoGen, int iGenoKey, int riPartLength,ref DataSet roDsPartDetails)
        {
            InitializeComponent();
            iPartId = riPartId;
            sPartNo = rsPartNo;
            oTools = roTools;
            IsAutoGen = rIsAutoGen;
            iGenoId = iGenoKey;
            iPartLength = riPartLength;
            oDsPartDetails = roDsPartDetails;
        }

        #endregion

        /// <summary>
        /// Renames the part, renames its documents according to the CONFIG_PART flags, updates the
        /// number-generation records, and marks the old number as deleted. Any exception stops the
        /// remaining steps and is logged and shown.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            WBizLogics.CEnum.ReturnCodes oRet = WBizLogics.CEnum.ReturnCodes.ERROR;
            WBizLogics.CPartMaster oCPartMaster = new WBizLogics.CPartMaster();
            string sNewDocNo = string.Empty;
            DataSet oDsDocumentslist = new DataSet();
            DataSet oDsLevel = new DataSet();
            string[] sbQry = new string[1];
            string sMessage = string.Empty;
            int iDocNoEqPartWithGeno = 0;
            // Keeps the old number, because sPartNo is overwritten below but the old value is
            // still needed for MarkDeletedNumbers.
            string sOldPartNo = sPartNo;
            
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            int iCnt = 0;
            DataRow[] foundRow = null;
            try
            {
                // An ERROR result throws, so the catch block shows the message and none of the
                // steps below run.
                oRet = oCPartMaster.Replace(iPartId, sPartNo, txtPartNo.Text.ToString(), sComment, ref sMessage);
                if (oRet == WBizLogics.CEnum.ReturnCodes.ERROR)
                {
                    throw new Exception(sMessage);
                }
                if (oRet == WBizLogics.CEnum.ReturnCodes.ERROR)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.Close();
                }
                else
                {
                    // Close is called here, but the handler carries on with every step below once
                    // the call returns.
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    sNewPartNo = txtPartNo.Text.ToString();
                    this.Close();
                }
                // Reads three flags from the first CONFIG_PART row. They are tested in order (part
                // type, plain, genealogy) and the first one equal to "1" wins; if none is, sPartNo
                // keeps the old number.
                sbQry[0] = " *, SELECT DOC_NO_EQLTO_PART_NO,DOC_NO_EQLTO_PART_NO_PART_TYPE,DOC_NO_EQLTO_PART_NO_GENO_CODE FROM CONFIG_PART";
                oRet= WBizLogics.CAccessGateway.GetData(sbQry, ref oDsDocumentslist, ref sMessage);
                if (oDsDocumentslist != null && oDsDocumentslist.Tables.Count > 0
                        && oDsDocumentslist.Tables[0].Rows.Count > 0)
                {
                    if (oDsDocumentslist.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO_PART_TYPE"].ToString() == "1")
                    {
                        sPartNo = txtPartNo.Text.ToString().Trim();
                        string strPartTypCode = string.Empty;
                        string strQry = "Select Part_Type_code from part_type_master,part_master where part_type_master.part_type_id=part_master.part_type_id "
                                        + " and part_master.part_id = " + iPartId;
                        // Appends the part type code with no separator; for example, new number
                        // "P-100" with code "MEC" gives "P-100MEC".
                        oRet = WBizLogics.CAccessGateway.GetFieldValue(strQry, ref strPartTypCode, ref sMessage);
                        sPartNo += strPartTypCode;
                    }
                    else if (oDsDocumentslist.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO"].ToString() == "1")
                    {
                        sPartNo = txtPartNo.Text.ToString().Trim();
                    }
                    else if (oDsDocumentslist.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO_GENO_CODE"].ToString() == "1")
                    {                        
                        sPartNo = txtPartNo.Text.ToString().Trim();
                        iDocNoEqPartWithGeno = 1;
                    }
                }
                
                // Cleared so that a row check further on cannot see data left over from the
                // configuration query.
                oDsDocumentslist = null;
                sDocNo = null;
                if (sPartNo != string.Empty)
                {
                    // Each PART_DOCUMENTS row gives an IDOC_ID, which is looked up in DOC_INFO
                    // joined to GENEALOGY to get its sheet and level code.
                    sbQry[0] = " *, SELECT * FROM PART_DOCUMENTS WHERE PART_ID=" + iPartId;
                    oRet = WBizLogics.CAccessGateway.GetData(sbQry, ref oDsLevel, ref sMessage);
                    if (oDsLevel != null && oDsLevel.Tables.Count > 0 && oDsLevel.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow oDrow in oDsLevel.Tables[0].Rows)
                        {
                            oDsDocumentslist = null;
                            sbQry[0] = " *, SELECT IDOC_ID,DOC_NO,SHEET_NO,LEVEL_CODE FROM DOC_INFO DI,GENEALOGY G WHERE DI.GENO_KEY=G.GENO_KEY AND IDOC_ID="
                                           + oDrow["IDOC_ID"].ToString();
                            oRet = WBizLogics.CAccessGateway.GetData(sbQry, ref oDsDocumentslist, ref sMessage);
                            if (oDsDocumentslist != null && oDsDocumentslist.Tables.Count > 0 && oDsDocumentslist.Tables[0].Rows.Count > 0)
                            {
                                if (iDocNoEqPartWithGeno == 1)
                                {
                                    // Genealogy mode adds the document's level code; "P-100" with
                                    // level "A" becomes "P-100A". Otherwise every document takes
                                    // the bare number.
                                    sNewDocNo = sPartNo.ToString() + oDsDocumentslist.Tables[0].Rows[0]["LEVEL_CODE"].ToString();                                    
                                }
                                else
                                {
                                    sNewDocNo = sPartNo.ToString();   
                                }

                                // The rename goes ahead only when this call returns 1 and reports
                                // a count of 0 for the new number and the existing sheet.
                                iRet = oDocTools.IsDocumentExists(sNewDocNo, Convert.ToString(oDsDocumentslist.Tables[0].Rows[0]["SHEET_NO"].ToString()),
                                                                      ref iCnt,ref sMessage);
                                if (iRet == 1)
                                {
                                    if (iCnt == 0)
                                    {
                                        oRet = oCPartMaster.ReplaceDocNo(Convert.ToInt32(oDsDocumentslist.Tables[0].Rows[0]["IDOC_ID"].ToString()), sNewDocNo, 
                                            Convert.ToString(oDsDocumentslist.Tables[0].Rows[0]["SHEET_NO"].ToString()), sComment, ref sMessage, ref oTools);
                                        if (oRet == WBizLogics.CEnum.ReturnCodes.SUCCESS)
                                        {
                                            if (sNewDocNo != string.Empty)
                                            {
                                                // After a successful rename, the caller's
                                                // DOC_DETAILS row with the same IDOC_ID gets the new
                                                // number. AcceptChanges is called so the edit is not
                                                // left pending as a modification.
                                                if (oDsPartDetails.Tables["DOC_DETAILS"].Rows.Count > 0)
                                                {
                                                    foundRow = oDsPartDetails.Tables["DOC_DETAILS"].Select("IDOC_ID =" + oDrow["IDOC_ID"].ToString());
                                                    if (foundRow.Length > 0)
                                                    {
                                                        foundRow[0]["DOC_NO"] = WBizLogics.CAccessGateway.CompileSQL(sNewDocNo.ToString().Trim());
                                                        oDsPartDetails.Tables["DOC_DETAILS"].AcceptChanges();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Holds the number computed for the last document found in DOC_INFO, even
                        // if that document's rename was skipped.
                        this.sDocNo = sNewDocNo;
                    }
                }
                NumberGenerator.NumberGen oGen =
                    new NumberGenerator.NumberGen(ref oTools);
                // Uses the flag DataSet from the last generate click.
                iRet = oGen.Update_Status(oDsUpdateFlag);
                // A template chosen during generation is tied to this part through
                // Update_ObjectInfo. Otherwise the generated number is updated through both the
                // NumberGen and gateway calls. In both paths a failure is only logged.
                if (iSelectedTempl_id > 0)
                {
                    if (oGen.Update_ObjectInfo(iSelectedTempl_id, txtPartNo.Text.ToString(), iPartId,
                            Nucleus_Objects.PartMaster) != 1)
                    {
                        try
                        {
                            oTools.ErrorLog("Failed to Update Number Generation Table .", "Failed to Update Number Generation Table.",
                                "btnOK_Click", this.Name, "PartMaster");
                        }
                        catch { }
                    }
                    iSelectedTempl_id = 0;
                }
                else
                {
                    if (oGen.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.PartMaster,
                             txtPartNo.Text.ToString(), 0, iPartId, ref sMessage) != 1)
                    {
                        try
                        {
                            oTools.ErrorLog(sMessage, sMessage, "Save", this.Name, "PartMaster");
                        }
                        catch { }
                    }
                    Nucleus_GateWay.cNumberGenerator pNumGenObj = new Nucleus_GateWay.cNumberGenerator(ref oTools);
                    if (pNumGenObj.UpdateNumberGenerationStatus(txtPartNo.Text, (int)Nucleus_Objects.PartMaster, iPartId, ref sMessage) !=
                            ReturnCode_Nucleus.Success)
                    {
                        try
                        {
                            oTools.ErrorLog(sMessage, sMessage, "Save", this.Name, "PartMaster");
                        }
                        catch { }
                    }
                }

                // Uses the number captured at the start, because sPartNo may have had a part type
                // code appended above.
                Nucleus_GateWay.cNumberGenerator pNumGenMarkAsDeletedObj =
                    new Nucleus_GateWay.cNumberGenerator(ref oTools);
                // Marks the part number that was replaced as a deleted number.
                if (pNumGenMarkAsDeletedObj.MarkDeletedNumbers(sOldPartNo, (int)Nucleus_Objects.PartMaster,
                         ref sMessage) != ReturnCode_Nucleus.Success)
                {
                    try
                    {
                        oTools.ErrorLog(sMessage, sMessage, "Save", this.Name, "PartMaster");
                    }
                    catch { }
                }
            }
            catch (Exception Ex)
            {
                // The inner try keeps a failing logger from stopping the message box below.
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oCPartMaster = null;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The length limit and read-only state are set before Localise, so the UI customisation
        /// runs on the form as finally configured.
        /// </summary>
        private void frmPartReplace_Load(object sender, EventArgs e)
        {
            txtPartNo.MaxLength = iPartLength;
            if (IsAutoGen)
            {
                txtPartNo.ReadOnly = true;
            }
            Localise();
        }
        #region Localisation
        /// <summary>
        /// Passes the executing assembly's name to CustomiseUI. Every exception is swallowed, so
        /// the form still opens with its resource texts if customisation fails.
        /// </summary>
        void Localise()
        {
            string sProc = string.Empty;
            CGuiApi oGui = new CGuiApi();
            Form myFrom = null;
            string message = string.Empty;
            try
            {
                myFrom = this;
                if (oGui.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                        ref myFrom, ref message) != 1)
                {
                    return;
                }
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Fetches the part's numbering settings and picks a generation mode. For example, template
        /// "12" with change flag "0" uses TEMPLATE, and a change flag that is "1" or empty uses
        /// CAN_CHANGE_TEMPLATE. An empty or zero template falls back to MODULE with the PartMaster
        /// object id.
        /// </summary>
        private void btnPartNumber_Click(object sender, EventArgs e)
        {
            string sPartNumber = string.Empty;   
            DataSet oDsPartNoParams = new DataSet();
            DataSet oDsInfo = new DataSet();           
            WBizLogics.CEnum.ReturnCodes oRet = WBizLogics.CEnum.ReturnCodes.ERROR;
            WBizLogics.CPartMaster oCPartMaster = new WBizLogics.CPartMaster();
            int iPartNumberTempID = -1;
            int iCanChangePartNumberLogic = -1;
            NumberGenerator.NumberGen oGen = new NumberGenerator.NumberGen(ref oTools);

            try
            {
                // A fresh DataSet is used each time, so OK never sees flags from an earlier
                // generation.
                oDsUpdateFlag = new DataSet();         
                oRet = oCPartMaster.GetDefaultPropAndSettings(iPartId, iGenoId, ref oDsInfo, ref sErr);
                // Only the first row of the first table is read, and an empty value leaves the -1
                // default.
                if (oDsInfo.Tables[0].Rows[0]["PART_NUM_TMPL_ID"].ToString() != string.Empty)
                {
                    iPartNumberTempID = Convert.ToInt32(oDsInfo.Tables[0].Rows[0]["PART_NUM_TMPL_ID"].ToString());
                }
                if (oDsInfo.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString() != string.Empty)
                {
                    iCanChangePartNumberLogic = Convert.ToInt32(oDsInfo.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString());
                }
                if (iPartNumberTempID > 0)
                {
                    if (iCanChangePartNumberLogic == 0)
                    {
                        iRet = oGen.Generate(iPartNumberTempID, "TEMPLATE",
                                    Type.Missing, ref sPartNumber, ref sErr, oDsPartNoParams, ref oDsUpdateFlag,
                                    ref iSelectedTempl_id);
                    }
                    else
                    {
                        iRet = oGen.Generate(iPartNumberTempID, "CAN_CHANGE_TEMPLATE",
                                    Type.Missing, ref sPartNumber, ref sErr, oDsPartNoParams, ref oDsUpdateFlag,
                                    ref iSelectedTempl_id);
                    }
                }

                else
                {                  
                        iRet = oGen.Generate(Convert.ToInt32(Nucleus_Objects.PartMaster), "MODULE",
                                    Type.Missing, ref sPartNumber, ref sErr, oDsPartNoParams, ref oDsUpdateFlag,
                                    ref iSelectedTempl_id);                    
                }
                // A result below 1 shows sErr. A result of 1 or more fills the box only when the
                // number is non-empty; setting Text from code also works when the box is
                // read-only.
                if (iRet < 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                if (iRet >= 1)
                {
                    if (sPartNumber != "")
                    {
                        txtPartNo.Text = sPartNumber.ToString().Trim();
                    }
                }  
            }
            catch (Exception Ex)
            {
                // Failures here are only logged; the user sees no message and the text box keeps
                // its previous value.
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "PartMaster");
                }
                catch { }
            }
        }
    }
}
