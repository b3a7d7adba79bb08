/*
 * A dialog that attaches a document to one part, or to a batch of parts, either as a link or as a
 * reference, and leaves the chosen document's details in public fields for the caller. The
 * constructor stores the part context and relation type. The Select button runs Select_Object,
 * which in mode 0 creates a new document and in mode 1 browses existing ones, then copies the
 * document's number, revision, sheet and status data into the fields. OK runs Add_selected_object,
 * which checks each part with ValidateToadd (links only) and for duplicate rows, then inserts
 * PART_DOCUMENTS rows. Cancel, a mode change and several failure paths reset iObjID to 0.
 */
using System;
using System.Windows.Forms;
using System.Data;
using WBizLogics;

namespace PartMaster
{
	/// <summary>
	/// Summary description for ObjectRelate
	/// </summary>
	public partial class frmRelateObject : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox txtATS;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button cmdSelect;
		private System.Windows.Forms.TextBox txtSelected;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cboMode;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtDesc;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;

				
		/// <summary>
		/// Shared helper passed in by reference; it is used for status messages, error logging, SQL
		/// quoting, statement execution and transactions, so the parameterless constructor leaves
		/// the form unable to run these paths.
		/// </summary>
		Shared.Tools oTools;

		int iPartId;
		string sPartNo;
		string sPartDesc;
		/// <summary>
		/// Shared error text: the document and gateway calls and ValidateToadd write into it by
		/// reference, and later messages show whatever it last holds.
		/// </summary>
		string sErr="";
		string sMessage="";
		/// <summary>
		/// Holds the latest result of ValidateToadd, ExecuteSQL or DBTransaction; the finally block
		/// of Add_selected_object reports a failure when it is -1.
		/// </summary>
		int iRet;
		DataSet oDsDocCategory;
		DataSet oDsObjectsOriginal = new DataSet();
		/// <summary>
		/// Batch of target parts; each row needs PART_ID, SEC_MESSAGE and OBJECT_PERMISSION
		/// columns, because rejected rows are marked in place on the same DataSet object the caller
		/// passed.
		/// </summary>
		DataSet oDsMultiplePart = new DataSet();
		DataSet oDsWorkflow;
		/// <summary>
		/// Detail rows of the selected document from Get_DocumentDetails; Add_selected_object stops
		/// when it is null.
		/// </summary>
		DataSet oDsLocal = new DataSet();
		DataSet oDsResources = new DataSet();
		/// <summary>
		/// Id of the selected document, read by the caller after the dialog closes; 0 means nothing
		/// is selected or the add was abandoned.
		/// </summary>
		public int iObjID;
		public int iObjRevNO;
		public String sObjNo;
		public String sObjDesc;
		/// <summary>
		/// Relation type; only Link is tested by name, and every other value is handled as a
		/// reference. Its integer value is written to LINK_TYPE and passed to Get_Documents.
		/// </summary>
		Shared.Enumerators.Part_Obj_Relation eObject;
		private int iDocStatus = -1;
		private int iDocNumberEQLToPartNoGenoCode = -1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Filled by Add_InPART through its ref parameter.
		/// </summary>
		private string sFileType = null;
		/// <summary>
		/// Expected document number built by the Link checks in browse mode; it is compared with
		/// the selected DOC_NO.
		/// </summary>
		public string sDocNo;
		/// <summary>
		/// Set by the caller and passed unchanged to Add_InPART and Get_Documents.
		/// </summary>
		public int iDocGen;
		public string sSheetNo = string.Empty;
		public string sSheetSize = string.Empty;
		public string sSheetDesc = string.Empty;
		public string sNoOfSheets = string.Empty;
		public string sRevisionNo = string.Empty;
		public string sLinkedReferedDesc = string.Empty;
		public string sFileIcons = string.Empty;

		/// <summary>
		/// DOC_STATUS of the selected document; ValidateToadd reads it to decide whether the part
		/// status must be checked.
		/// </summary>
		public int iDocumentStatus = -1;
		/// <summary>
		/// Part data supplied by the caller; in REFER mode its first table's rows are cleared
		/// before a create or browse, and they stay cleared afterwards.
		/// </summary>
		public DataSet oDsPartInfo = null;
		/// <summary>
		/// Internal revision of the selected document, -1 when there is none; inserts write -1 as 0
		/// into DOC_REVNO.
		/// </summary>
		public int iRevisionNo = -1;
		public string sUserRevisionNo = "";
		public int iMajorRevision = -1;
		public int iMinorRevision = -1;
		public string sDocGenealogyString = "";
		


		#region UI Constructor

		/// <summary>
		/// Designer constructor; it sets no tools or part context.
		/// </summary>
		public frmRelateObject()
		{
			InitializeComponent();
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Single-part constructor: the part id, number and description identify the one target
		/// part.
		/// </summary>
		public frmRelateObject(ref Shared.Tools roTools, int riPart_Id, string rsPartNo, string rsPartDesc, 
								Shared.Enumerators.Part_Obj_Relation eRelationType, ref DataSet roDsObjects)
		{
			InitializeComponent();

			oTools = roTools;

			iPartId = riPart_Id;
			sPartNo = rsPartNo;
			sPartDesc = rsPartDesc;
			eObject = eRelationType;
			oDsObjectsOriginal = roDsObjects;

			// Makes creating a new document (index 0) the default mode; cboMode_TextChanged is
			// already wired by InitializeComponent and resets the selection fields.
			cboMode.SelectedIndex = 0;
		}

		/// <summary>
		/// Batch constructor: iPartId of -1 makes Add_selected_object take the multi-part path over
		/// voDsMultiplePart.
		/// </summary>
		public frmRelateObject(ref Shared.Tools roTools, ref DataSet voDsMultiplePart, 
								Shared.Enumerators.Part_Obj_Relation eRelationType, ref DataSet roDsObjects)
		{
			InitializeComponent();

			oTools = roTools;

			iPartId = -1;
			sPartNo = string.Empty;
			sPartDesc = string.Empty;
			eObject = eRelationType;
			oDsObjectsOriginal = roDsObjects;

			cboMode.SelectedIndex = 0;

			oDsMultiplePart = voDsMultiplePart;
		}

		#endregion

		#region iDocStatus

		/// <summary>
		/// bIDocStatus
		/// </summary>
		public int IDocStatus
		{
			set{iDocStatus = value;}
			get{return iDocStatus;}
		}

		#endregion

		#region IDocNumberEQLToPartNoGenoCode

		/// <summary>
		/// IDocNumberEQLToPartNoGenoCode
		/// </summary>
		public int IDocNumberEQLToPartNoGenoCode
		{
			set{iDocNumberEQLToPartNoGenoCode = value;}
			get{return iDocNumberEQLToPartNoGenoCode;}
		}

		#endregion

		#region Select_Object

		/// <summary>
		/// Fetches or creates a document according to cboMode and copies its details into the
		/// public fields; errors are logged and shown, not rethrown.
		/// </summary>
		private void Select_Object()
		{
			int ret=-1;
			Workflow.cWorkFlow oWorkFow;
			Document.DocumentTools oDocument;
			DataSet dsLocal = new DataSet();

			try
			{
				oTools.Msg("Add Document");
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

				oWorkFow = new Workflow.cWorkFlow(ref oTools);
				oDocument = new Document.DocumentTools(ref oTools);

				if (cboMode.SelectedIndex == 0)
				{
					//Editing Doc Number here and passing it to add method 
					if(txtSelected.Text.Trim() != string.Empty)
					{
						sPartNo = txtSelected.Text.Trim();
					}

				    // For a reference, Add_InPART gets part info with an empty first table.
				    if (txtATS.Text == "REFER")
					{
						if(oDsPartInfo != null)
						{
							oDsPartInfo.Tables[0].Rows.Clear();	
						}
					}
					
					ret = oDocument.Add_InPART(oDsPartInfo, iPartId, sPartNo, sPartDesc, IDocNumberEQLToPartNoGenoCode, iDocGen, ref iObjID, ref sFileType, ref sErr);
					
					// Any result other than 1 becomes an exception, which the catch below logs and
					// shows with sErr as the text.
					if (ret != 1) throw(new System.Exception(sErr));

					// An id of 0 after the add means no document was produced, so the method
					// returns without a message.
					if(iObjID == 0)
					{
						return;
					}
					ret = oDocument.Get_DocumentDetails(iObjID, ref oDsLocal, ref sErr);

					if(ret == 1)
					{
						// Only the first detail row is used; with no rows, the selection text and
						// revision are reset instead.
						if (oDsLocal != null && oDsLocal.Tables.Count > 0 && oDsLocal.Tables[0].Rows.Count > 0)
						{
							txtSelected.Text = oDsLocal.Tables[0].Rows[0]["DOC_NO"].ToString();
							sObjNo = oDsLocal.Tables[0].Rows[0]["DOC_NO"].ToString();
							sObjDesc = oDsLocal.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();
							iRevisionNo = Convert.ToInt32(oDsLocal.Tables[0].Rows[0]["INT_REV_NO"].ToString());
							sSheetNo = oDsLocal.Tables[0].Rows[0]["SHEET_NO"].ToString();
							sSheetSize = oDsLocal.Tables[0].Rows[0]["SHT_SIZE"].ToString();
							sSheetDesc = oDsLocal.Tables[0].Rows[0]["SHT_DESC"].ToString();
							sNoOfSheets = oDsLocal.Tables[0].Rows[0]["NO_OF_SHEETS"].ToString();
							sRevisionNo = oDsLocal.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();
							iDocumentStatus = Convert.ToInt32(oDsLocal.Tables[0].Rows[0]["DOC_STATUS"]);
							sLinkedReferedDesc = txtDesc.Text;
							sFileIcons = oDsLocal.Tables[0].Rows[0]["FILE_ICONS"].ToString().ToUpper();

							if (oDsLocal.Tables[0].Rows[0]["DOC_STATUS"].ToString() != string.Empty)
							{
								IDocStatus = Convert.ToInt32(oDsLocal.Tables[0].Rows[0]["DOC_STATUS"]);
							}
						}
						else
						{
							txtSelected.Text = "";
							iRevisionNo = -1;
						}
					}
					else
					{
						txtSelected.Text = "";
						iRevisionNo = -1;
					}
				}
				else if (cboMode.SelectedIndex == 1)
				{
					// Mode 1 browses all existing documents for the part, sheet and genealogy
					// filters.
					oDocument.Window_Doc_SearchCall = 1;

					if (txtATS.Text == "REFER")
					{
						if(oDsPartInfo != null)
						{
							oDsPartInfo.Tables[0].Rows.Clear();	
						}
					}

					ret = oDocument.Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode.BrowseAll, oDsPartInfo, sPartNo, sSheetNo, iDocGen, sDocGenealogyString, Convert.ToInt32(eObject), ref dsLocal, false, ref sErr);
					
					// Only the first returned row is taken as the selection.
					if (ret == 1 && dsLocal != null && dsLocal.Tables.Count != 0 && dsLocal.Tables[0].Rows.Count != 0)
					{
						if(sPartNo.ToString() != string.Empty)
						{
							// For links, the selected DOC_NO must match a number derived from the
							// part, according to the first CONFIG_PART row; the part-type flag
							// wins over the plain-equality flag, which wins over the genealogy
							// flag.
							if(eObject.ToString() == "Link")
							{
								string[] sSql = new string[1];
								CEnum.ReturnCodes retCode = CEnum.ReturnCodes.AFAIL;
								DataSet dsConfPart = new DataSet();

								string sLevelCode = string.Empty;
								string sSql1 = string.Empty;

								sSql[0] = " *, SELECT DOC_NO_EQLTO_PART_NO,DOC_NO_EQLTO_PART_NO_PART_TYPE,DOC_NO_EQLTO_PART_NO_GENO_CODE FROM CONFIG_PART";
								retCode = CAccessGateway.GetData(sSql,ref dsConfPart, ref sErr);

								if(dsConfPart != null && dsConfPart.Tables.Count > 0 && dsConfPart.Tables[0].Rows.Count > 0)
								{
									// Example: part "P100" whose part type code is "A" gives
									// sDocNo "P100A"; a selected document "P100" fails the check,
									// clears the selection and returns.
									if(dsConfPart.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO_PART_TYPE"].ToString() == "1")
									{
										sLevelCode = string.Empty;

										// CompileSQL is applied to the part number before it is
										// placed inside the quoted literal.
										sSql1 = "Select Part_Type_code from part_type_master,part_master where part_type_master.part_type_id=part_master.part_type_id and part_master.part_no = '" + oTools.CompileSQL(sPartNo) + "'";
										retCode = CAccessGateway.GetFieldValue(sSql1,ref sLevelCode, ref sErr);

										sDocNo = sPartNo.ToString().Trim() + sLevelCode.ToString().Trim() ;

										if(sDocNo.ToString().Trim() != dsLocal.Tables[0].Rows[0]["DOC_NO"].ToString())
										{
											MessageBox.Show(WMsg.MsgManager.GetMessage("M_850"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
											txtSelected.Text = "";
											return;
										}
									}
									else if(dsConfPart.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO"].ToString() == "1")
									{
										sDocNo = sPartNo.ToString().Trim(); 
										
										if(sDocNo.ToString().Trim() != dsLocal.Tables[0].Rows[0]["DOC_NO"].ToString())
										{
											MessageBox.Show(WMsg.MsgManager.GetMessage("M_848"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
											txtSelected.Text = "";
											return;
										}
									}
									else if(dsConfPart.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO_GENO_CODE"].ToString() == "1")
									{
										sDocNo = string.Empty;

										// The level code comes from the selected document's
										// genealogy key, so the expected number is the part number
										// plus that code.
										sSql1 = "SELECT LEVEL_CODE FROM GENEALOGY WHERE GENO_KEY=" + dsLocal.Tables[0].Rows[0]["GENO_KEY"].ToString();
										
										retCode = CAccessGateway.GetFieldValue(sSql1,ref sLevelCode, ref sErr);

										sDocNo = sPartNo.ToString().Trim() + sLevelCode.ToString().Trim() ;

										if(sDocNo.ToString().Trim() != dsLocal.Tables[0].Rows[0]["DOC_NO"].ToString())
										{
											MessageBox.Show(WMsg.MsgManager.GetMessage("M_849"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
											txtSelected.Text = "";
											return;
										}
									}
								}
							}
						}

						// Copies the selection into the public fields; this result set supplies
						// SHEET_SIZE and USER_REV_NO_VALUE, where the create branch reads SHT_SIZE
						// and REV_NO_VALUE.
						txtSelected.Text = dsLocal.Tables[0].Rows[0]["DOC_NO"].ToString();
						iObjID = Convert.ToInt32(dsLocal.Tables[0].Rows[0]["IDOC_ID"].ToString());
						sObjNo = dsLocal.Tables[0].Rows[0]["DOC_NO"].ToString();
						sObjDesc = dsLocal.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();
						iRevisionNo = Convert.ToInt32(dsLocal.Tables[0].Rows[0]["INT_REV_NO"].ToString());
						sRevisionNo = dsLocal.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString();
						iDocumentStatus = Convert.ToInt32(dsLocal.Tables[0].Rows[0]["DOC_STATUS"]);
						sLinkedReferedDesc = txtDesc.Text;
						sFileIcons = dsLocal.Tables[0].Rows[0]["FILE_ICONS"].ToString().ToUpper();
						sSheetNo = dsLocal.Tables[0].Rows[0]["SHEET_NO"].ToString();
						sSheetSize = dsLocal.Tables[0].Rows[0]["SHEET_SIZE"].ToString();
						sSheetDesc = dsLocal.Tables[0].Rows[0]["SHT_DESC"].ToString();
						sNoOfSheets = dsLocal.Tables[0].Rows[0]["NO_OF_SHEETS"].ToString();

						if (dsLocal.Tables[0].Rows[0]["DOC_STATUS"].ToString() != string.Empty)
						{
							IDocStatus = Convert.ToInt32(dsLocal.Tables[0].Rows[0]["DOC_STATUS"]);
						}

						// Refreshes oDsLocal for the chosen id, and its return value decides the
						// error check below.
						ret = oDocument.Get_DocumentDetails(iObjID, ref oDsLocal, ref sErr);
					}
				}

				sMessage = oTools.GetMessage("New document is successfuly saved in server.", Shared.ScreenMsgID.IDS_MSGID_SAVESUCCESSFUL, true);
				
				// A browse that returns 1 with no rows leaves ret at 1, so nothing is selected and
				// no message appears.
				if (ret != 1) throw(new System.Exception(oTools.GetMessage("Failed to attach the document.", Shared.ScreenMsgID.IDS_MSGID_FAILEDTOADD, true) + "\n\n" + sErr));

			}
			catch(System.Exception ex)
			{
				try
				{
                    // Logging runs inside its own try so that a logging failure cannot suppress
                    // the user message.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "",
                                  this.Name, "PartMaster");
				}
				catch {}

				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				oDsResources = null;
			}

		}

		#endregion

		#region Add_selected_object

        /// <summary>
        /// Writes the PART_DOCUMENTS rows for the selected document: in one statement batch for
        /// multiple parts, or inside a begun transaction for a single part, then closes the form on
        /// success.
        /// </summary>
        private void Add_selected_object()
		{
			string[] sSql = new string[2];
			string[] sParam = {""};
			string sProcess="";
			string sObject="";
			string sAction="";

			int trn=-1;
			int iTrnStatus = -1;
			int iCnt = 0;
            int iLPartID = -1;
			CEnum.ReturnCodes wbRet = CEnum.ReturnCodes.AFAIL;
			int iSCnt = 0;
			bool bTrn = false;

			try
			{
				
				try
				{
					if(txtSelected.Text.Trim() == "" || iObjID == 0 || oDsLocal == null) return;
					
					// The batch path needs iPartId below 1 and at least one part row; otherwise
					// the single-part path runs.
					if(iPartId<1 && oDsMultiplePart!=null && oDsMultiplePart.Tables.Count>0 && oDsMultiplePart.Tables[0].Rows.Count>0)
					{
						// One slot per part row; slots for rejected parts stay null, and iSCnt
						// counts only the filled ones.
						sSql = new string[oDsMultiplePart.Tables[0].Rows.Count];
						iSCnt = 0;
						foreach(DataRow oDrRow in oDsMultiplePart.Tables[0].Rows)
						{
							// A PART_ID that does not parse leaves iLPartID at 0.
							int.TryParse(oDrRow["PART_ID"].ToString(), out iLPartID);
							if(eObject.ToString() == Shared.Enumerators.Part_Obj_Relation.Link.ToString())
							{
								iRet = ValidateToadd(iLPartID, ref sErr);
								if(iRet != 1)
								{
									oDrRow["SEC_MESSAGE"] = sErr;
									oDrRow["OBJECT_PERMISSION"] = 0;
									continue;
								}
							}
							// An existing row for this document and part is a duplicate, so the
							// part is marked failed instead of inserted.
							wbRet = CAccessGateway.GetCount("PART_DOCUMENTS","IDOC_ID=" + iObjID + " AND PART_ID= " + iLPartID ,ref iCnt,ref sErr);
							if(iCnt>0)
							{
								oDrRow["SEC_MESSAGE"] = sErr;
								oDrRow["OBJECT_PERMISSION"] = 0;
							}
							else
							{
								if(iRevisionNo==-1) iRevisionNo=0;
								sSql[iSCnt] = "INSERT INTO PART_DOCUMENTS (IDOC_ID,PART_ID,LINK_TYPE," +
									"LINKED_REFERED_DESC,DOC_REVNO) VALUES(" +
									iObjID + "," + iLPartID + ","+ System.Convert.ToInt32(eObject) + ",'" + 
									oTools.CompileSQL(txtDesc.Text) + "'," + iRevisionNo + ")";
								iSCnt++;
							}
						}
						// If any part failed, a details dialog lists the failed rows; unless it
						// reports "OK", the whole batch is dropped with iObjID 0.
						if(oDsMultiplePart.Tables[0].Select("OBJECT_PERMISSION=0").Length>0)
						{
							DataSet oDsFailedParts = new DataSet();
							oDsFailedParts.Merge(oDsMultiplePart.Tables[0].Select("OBJECT_PERMISSION =0"));
							Utilities.frmMessageDetails frmMsgdet = new Utilities.frmMessageDetails(MessageBoxIcon.Question, ref oTools);
							frmMsgdet.sShowMessage = " Warning: Failed to add document to the selected parts. \n Click show details to see details?";
							frmMsgdet.sDetailedMsg = "";
							frmMsgdet.UIFrom = "PART_DOCUMENT_ADD";
							frmMsgdet.oDsDetails = oDsFailedParts;
							frmMsgdet.ShowDialog();
							if(frmMsgdet.DialogResult != "OK")
							{
								iObjID = 0;
								return;
							}
						}
					}
					else
					{
						if(txtSelected.Text.Trim() == "" || iObjID == 0 || oDsLocal == null) return;
					
						if(eObject.ToString() == Shared.Enumerators.Part_Obj_Relation.Link.ToString())
						{
							iRet = ValidateToadd(iPartId, ref sErr);
							if(iRet != 1)
							{
								MessageBox.Show(sErr,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
								iObjID = 0;
								return;
							}
						}

						// A duplicate for the single part shows a message and clears the selection
						// without opening a transaction.
						wbRet = CAccessGateway.GetCount("PART_DOCUMENTS","IDOC_ID=" + iObjID + " AND PART_ID= " + iPartId,ref iCnt,ref sErr);
						if(iCnt>0)
						{
							MessageBox.Show(WMsg.MsgManager.GetMessage("M_7960"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							txtSelected.Text = string.Empty;
							iObjID = 0;
							return;
						}

						oTools.Msg("Adding Selected Object");
						System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				
						if(eObject.ToString() == Shared.Enumerators.Part_Obj_Relation.Link.ToString())
						{
							sAction = "link";
						}
						else
						{
							sAction = "refer";
						}

						sObject = "document";
						sProcess = "Failed to " + sAction + " the " + sObject + " to the Part.";
				
						sErr = WMsg.MsgManager.GetMessage("M_6250");
                        
						// "B" begins a transaction; -1 aborts, and the checks below treat 1 as an
						// open transaction.
						trn = oTools.DBTransaction("B", ref sErr);
						if(trn==-1) throw(new System.Exception(oTools.GetMessage("Server transaction failed.",Shared.ScreenMsgID.IDS_MSGID_FAILTOSAVE,true) + "\n\n" + sErr));			

						if(iRevisionNo==-1) iRevisionNo=0;
						// bTrn becomes true only after the begin succeeds, so only the single-part
						// path commits or rolls back in finally.
						bTrn = true;

						sSql[0]	= "INSERT INTO PART_DOCUMENTS (IDOC_ID,PART_ID,LINK_TYPE," +
							"LINKED_REFERED_DESC,DOC_REVNO) VALUES(" +
							iObjID + "," + iPartId + ","+ System.Convert.ToInt32(eObject) + ",'" + 
							oTools.CompileSQL(txtDesc.Text) + "'," + iRevisionNo + ")";
					}

					// Runs every statement in sSql through the native connection; -1 is the only
					// result treated as failure.
					iRet = oTools.ExecuteSQL(oTools.Native, sSql, ref sParam, ref sErr);
					if (iRet == -1) 
					{
						throw(new System.Exception(sProcess + "\n\n" + sErr));
					}

					// Marks success so finally commits; Close runs before finally, so the commit
					// follows the close.
					iTrnStatus = 1;
					sLinkedReferedDesc = txtDesc.Text;
					Close();
				}
				catch(System.Exception ex)
				{
					try
					{
                        oTools.ErrorLog(ex.ToString(), ex.Message, "",
                                      this.Name, "PartMaster");
					}
					catch {}

					// Rolls back when a transaction is open and the insert did not succeed.
					if (trn==1 && (iTrnStatus == 0 || iTrnStatus == -1)) iRet = oTools.DBTransaction("R", ref sErr);
					MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				
				}
			}			
			finally
			{
				oTools.Msg();
				if(bTrn)
				{
					// "C" commits after a successful insert; any other outcome with an open
					// transaction rolls back and clears the selection.
					if (trn==1 && iTrnStatus == 1) 
					{
						iRet = oTools.DBTransaction("C", ref sErr);
					}
					else if (trn==1 && (iTrnStatus == 0 || iTrnStatus == -1)) 
					{
						txtSelected.Text = string.Empty;
						iObjID = 0;
						iRet = oTools.DBTransaction("R", ref sErr);
					}

					// A -1 left by the commit, rollback or earlier call is reported as a save
					// failure.
					if (iRet == -1) MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3490"), Shared.ScreenMsgID.IDS_MSGID_FAILTOSAVE, true) + "\n\n" + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			    }
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Returns 1 when iObjID may be linked to the given part, or -1 with sErr set to the
		/// reason; exceptions also return -1.
		/// </summary>
		private int ValidateToadd(int iPart_ID, ref string sErr)
		{
			int iRet = -1;
			int iWfStatus = -1;
			string sSql = string.Empty;

			string[] sTSql = new string[3];

			CEnum.ReturnCodes wbRet = CEnum.ReturnCodes.AFAIL;
			CEnum.ReturnCodes wbRet1 = CEnum.ReturnCodes.AFAIL;

			bool bIsPartWfExist = false;
			bool bIsPartTaskWfExist = false;
			bool bIsDocWfExist = false;
			bool bIsDocTaskWfExist = false;
			int iIsBomPartDoc =0;
			DataSet oDs = new DataSet();
			
			try
			{
				// For an as-built or latest-released document, a part whose PART_STATUS equals
				// NoProcess is rejected.
				if(iDocumentStatus == Convert.ToInt32(Shared.Enumerators.AssemblyDrawingStatus.AsBuilt) || iDocumentStatus == Convert.ToInt32(Shared.Enumerators.AssemblyDrawingStatus.LatestReleased))
				{
					string sWSQL = string.Empty;
					sSql = "Select PART_STATUS FROM PART_MASTER WHERE PART_ID=" + iPart_ID;

					wbRet1 = CAccessGateway.GetFieldValue(sSql,ref sWSQL, ref sErr);
					// An empty status string makes Convert throw, which the catch turns into -1.
					iWfStatus = Convert.ToInt32(sWSQL.ToString());

					if(iWfStatus == Convert.ToInt32(Shared.Enumerators.WorkFlowProcess.NoProcess))
					{
						sErr = WMsg.MsgManager.GetMessage("M_7511");
						iRet = -1;
						return iRet;
					}
				}

				// Three statements in one GetData call fill tables 0 to 2: the BOM_WF result for
				// the part, then the document's workflow and its task-workflow rows.
				sTSql[0] = "*, EXEC BOM_WF " + iPart_ID + "," + CAccessGateway.miPlantID;

				sTSql[1] = " *,SELECT WR.WF_TEAM_ID,CASE WHEN WR.WF_TEAM_ID IS NOT NULL THEN 1 ELSE 0 END AS HAS_WF FROM DOC_INFO DI "+
							" LEFT JOIN WF_RUN WR ON WR.OBJECT_ID = DI.IDOC_ID AND WR.OBJECT_TYPE = 'DOC' "+
							" WHERE DI.IDOC_ID =  " + iObjID;

				sTSql[2] = " *,SELECT WOD.WF_TEAM_ID,CASE WHEN WOD.WF_TEAM_ID IS NOT NULL THEN 1 ELSE 0 END AS TASK_HAS_WF,"+
							"WOD.IS_BOMPARTDOC FROM DOC_INFO  DI "+
							" LEFT JOIN (SELECT WD.WF_TEAM_ID,WO.* FROM WBS_DETAILS WD INNER JOIN WBS_OBJECTS WO ON WO.TASK_ID =  WD.TASK_ID "+
							" AND WD.WF_TEAM_ID IS NOT NULL AND WO.OBJECT_TYPE = 0) WOD ON WOD.OBJECT_ID = DI.IDOC_ID  AND WOD.LINK_TYPE = 0 "+
							" WHERE DI.IDOC_ID =  " + iObjID ;

				wbRet = CAccessGateway.GetData(sTSql,ref oDs, ref sErr);

				if(wbRet == CEnum.ReturnCodes.ASUCCESS)
				{

					// With fewer than three tables the workflow rules are skipped and the link is
					// allowed.
					if(oDs != null && oDs.Tables.Count > 2)
					{
						if(oDs.Tables[0].Rows.Count > 0)
						{
						if(Convert.ToInt32(oDs.Tables[0].Rows[0]["HAS_WF"].ToString()) > 0)
						{
							bIsPartWfExist = true;
						}
						}
						if(oDs.Tables[0].Rows.Count > 0)
						{
						if(Convert.ToInt32(oDs.Tables[0].Rows[0]["TASK_HAS_WF"].ToString()) > 0)
						{
							bIsPartTaskWfExist = true;
							// IS_BOMPARTDOC is read from the part result first; the document task
							// result supplies it only while it is still 0.
							int.TryParse(oDs.Tables[0].Rows[0]["IS_BOMPARTDOC"].ToString(), out iIsBomPartDoc);
						}
						}
						if(oDs.Tables[1].Rows.Count > 0)
						{
						if(Convert.ToInt32(oDs.Tables[1].Rows[0]["HAS_WF"].ToString()) > 0)
						{
							bIsDocWfExist = true;
						}
						}
						if(oDs.Tables[2].Rows.Count > 0)
						{
						if(Convert.ToInt32(oDs.Tables[2].Rows[0]["TASK_HAS_WF"].ToString()) > 0)
						{
							bIsDocTaskWfExist = true;
							if(iIsBomPartDoc == 0)
								int.TryParse(oDs.Tables[2].Rows[0]["IS_BOMPARTDOC"].ToString(), out iIsBomPartDoc);
						}
						}
						// Example: part TASK_HAS_WF 1, document TASK_HAS_WF 0 and IS_BOMPARTDOC 1
						// match the first case and return -1; the same case with IS_BOMPARTDOC 0
						// returns 1.
						if((bIsPartTaskWfExist && bIsDocTaskWfExist == false) || // BOM doc to non bom doc
							(bIsPartTaskWfExist && bIsDocWfExist == false) || // BOM doc to non wf non task doc
							(bIsPartWfExist && bIsDocTaskWfExist == false)) //	wf part to non bom doc				
						{
							if(iIsBomPartDoc == 1)
							{
								sErr = WMsg.MsgManager.GetMessage("M_7510");
								iRet = -1;
								return iRet;
							}
						}
					}
				}
				
				sTSql[0] = string.Empty;
				sTSql[1] = string.Empty;

				iRet = 1;

				return iRet;
			}
			catch(System.Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "",
						this.Name, "PartMaster");
				}
				catch {}
				
				// The exception text becomes the reason returned to the caller.
				sErr = ex.Message;
				iRet = -1;
				return iRet;
			}
		}

		#endregion

		#region GUI EVENTS
		#region cboMode_SelectedIndexChanged

		private void cboMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		#endregion


		#region frmRelateObject_Load

		/// <summary>
		/// The LINK or REFER text shown here is what Select_Object compares against "REFER".
		/// </summary>
		private void frmRelateObject_Load(object sender, System.EventArgs e)
		{
			try
			{
				if(eObject.ToString() == Shared.Enumerators.Part_Obj_Relation.Link.ToString())
				{
					txtATS.Text = "LINK";
				}
				else
				{
					txtATS.Text = "REFER";
				}
			}

			catch{}
		}

		#endregion

		#region cmdSelect_Click

		private void cmdSelect_Click(object sender, System.EventArgs e)
		{
			Select_Object();
		}

		#endregion		

		#region cmdOK_Click

		/// <summary>
		/// DialogResult is set to OK after the add attempt, whatever its outcome.
		/// </summary>
		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			Add_selected_object();
			DialogResult = DialogResult.OK;
		}


		#endregion
		#region cmdCancel_Click

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			// Clearing the id tells the caller that nothing was attached.
			iObjID = 0;
			Close();
		}
		#endregion
		#region cboMode_TextChanged

		/// <summary>
		/// Any mode change discards the current selection, so OK cannot attach a document chosen
		/// under the other mode.
		/// </summary>
		private void cboMode_TextChanged(object sender, System.EventArgs e)
		{
			txtSelected.Text="";
			iObjID=0;
			sObjNo="";
			sObjDesc="";
			iRevisionNo=-1;
		}

		#endregion
		#endregion		
	}
}
