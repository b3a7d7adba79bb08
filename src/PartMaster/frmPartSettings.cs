/*
 * Edits the part-master configuration flags stored in CONFIG_PART. On load, ShowControlSettings
 * reads the table's first row, joined to REV_SERIES_HDR_MST for the series description, into one
 * read-only text box and seven checkboxes; Localise then customises the UI. The revision series
 * can be replaced through btnPartRevSeries, which keeps the description in the text box and the id
 * in its Tag. The three document-number checkboxes clear each other when checked.
 * GetQueryForExecution turns the current control state back into one INSERT or UPDATE statement
 * appended to a caller-supplied list; nothing in this form runs that write itself.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Shared;
using WBizLogics;
using WMsg;
using Search;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
namespace PartMaster
{
	public class frmPartSettings:Form
	{
		#region decleration
		/// <summary>
		/// Shared Tools instance received from the constructor; it supplies the native connection,
		/// status messages, the application name and error logging used throughout the form.
		/// </summary>
		Tools oTools=null;
        #endregion

        #region "Constructors"
        //******************************************
        // Constructors
        //******************************************
        public frmPartSettings(ref Tools roTools)
        {
            // Controls and their CheckedChanged handlers are created here, before oTools is set;
            // nothing wired in them uses oTools until Load fires.
            InitializeComponent();
            oTools = roTools;
        }
        #endregion
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkDocNoEqlToPartNoPartType;
        private System.Windows.Forms.CheckBox chkDocNoEqlToPartNo;
        private System.Windows.Forms.CheckBox chkRelOnDocRel;
        private System.Windows.Forms.CheckBox chkRevOnBOMRev;
        private System.Windows.Forms.CheckBox chkAutoGen;
        private System.Windows.Forms.Button btnPartRevSeries;
        /// <summary>
        /// Text holds the series DESCR and Tag holds REV_SERIES_ID, which GetQueryForExecution
        /// parses back into a number or writes as SQL NULL.
        /// </summary>
        private System.Windows.Forms.TextBox txtPartRevSeries;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.CheckBox chkDocNoEqlToPartNoGenealogyCode;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox chkIncreasePartRevNo;
        /// <summary>
        /// Asks RevisionManagement for a Part revision series; a positive return with at least one
        /// row copies that row's DESCR into the text box and its REV_SERIES_ID object into Tag. A
        /// zero or negative return, or an empty result, leaves both unchanged.
        /// </summary>
        private void btnPartRevSeries_Click(object sender, EventArgs e)
        {
            string sErr = "";
            DataSet oDs = new DataSet();
            RevisionManagement.RevisionManagement objRevMgmt = new RevisionManagement.RevisionManagement(ref oTools, CEnum.RevisionSeries.Part);
            if(objRevMgmt.Get_RevisionSeries(CEnum.RevisionSeries.Part, ref oDs, ref sErr) > 0)
            {
                if(oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    txtPartRevSeries.Text = oDs.Tables[0].Rows[0]["DESCR"].ToString();
                    txtPartRevSeries.Tag = oDs.Tables[0].Rows[0]["REV_SERIES_ID"];
                }

            }
        }


        /// <summary>
        /// The three document-number options are kept exclusive: checking one clears the other two.
        /// Unchecking does nothing, so all three may be off. Clearing a box re-enters that box's
        /// handler, which exits at once because Checked is now false.
        /// </summary>
        private void chkDocNoEqlToPartNo_CheckedChanged(object sender, EventArgs e)
        {
            if(chkDocNoEqlToPartNo.Checked==true)
            {
                chkDocNoEqlToPartNoPartType.Checked=false;
                chkDocNoEqlToPartNoGenealogyCode.Checked=false;
            }
        }

        /// <summary>
        /// Same exclusion rule, applied when the part-type option is checked.
        /// </summary>
        private void chkDocNoEqlToPartNoPartType_CheckedChanged(object sender, EventArgs e)
        {
            if(chkDocNoEqlToPartNoPartType.Checked==true)
            {
                chkDocNoEqlToPartNo.Checked=false;
                chkDocNoEqlToPartNoGenealogyCode.Checked=false;
            }        
        }

        /// <summary>
        /// Same exclusion rule, applied when the genealogy-code option is checked.
        /// </summary>
        private void chkDocNoEqlToPartNoGenealogyCode_CheckedChanged(object sender, EventArgs e)
        {
            if(chkDocNoEqlToPartNoGenealogyCode.Checked==true)
            {
                chkDocNoEqlToPartNo.Checked=false;
                chkDocNoEqlToPartNoPartType.Checked=false;
            }

        }


        #region <Functions>
        /// <summary>
        /// Loads CONFIG_PART's first row into the controls. Because the CheckedChanged handlers are
        /// already wired, two set document-number flags leave only the later one checked: with
        /// DOC_NO_EQLTO_PART_NO=1 and DOC_NO_EQLTO_PART_NO_PART_TYPE=1, checking the part-type box
        /// clears the first box. The wait cursor and status message are reset in finally on every
        /// path.
        /// </summary>
        private void ShowControlSettings()
        {

            int iCount=-1;

            string sErr="";
            
            string [] sOrgntnCode = new string[11];
            DataSet oDs = new DataSet();
            oTools.Msg("Initilising...");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Only slot 0 of the array is filled; it carries the query text that GetData runs
                // against oTools.Native.
                sOrgntnCode[0] = "*, Select C.*,R.DESCR From CONFIG_PART C left outer join REV_SERIES_HDR_MST R on c.REV_SERIES_ID=r.REV_SERIES_ID";
                iCount = oTools.GetData(oTools.Native, sOrgntnCode, ref oDs, ref sErr);
                
                // Any count other than 1 counts as failure; sErr is shown and the controls keep
                // their designer defaults.
                if(iCount != 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
                    return;
                }
                // A null data set, no table or no row ends the load quietly, with no message.
                if(oDs == null)
                {	
                    return;
                } 

                if(oDs.Tables.Count == 0)
                {
                    return;  
                }

                if(oDs.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                if(oDs.Tables[0].Rows.Count > 0)
                {
                    // A blank or zero REV_SERIES_ID means no series: Tag and Text are emptied, so
                    // a later save writes NULL.
                    if(oDs.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != string.Empty && Convert.ToInt32(oDs.Tables[0].Rows[0]["REV_SERIES_ID"].ToString())!=0)
                    {
                        txtPartRevSeries.Tag = oDs.Tables[0].Rows[0]["REV_SERIES_ID"].ToString();
                        txtPartRevSeries.Text =  oDs.Tables[0].Rows[0]["DESCR"].ToString();
                    }
                    else
                    {
                        txtPartRevSeries.Tag = "";
                        txtPartRevSeries.Text =  "";
                    }
                    // These four flags are converted with no blank check; a DBNull column gives an
                    // empty string, Convert.ToInt32 then throws FormatException, and the catch
                    // logs it, leaving the remaining checkboxes as they were.
                    if(Convert.ToInt32(oDs.Tables[0].Rows[0]["PART_NUM_AUTOGEN"].ToString()) == 0)
                    {
                        chkAutoGen.Checked = false;
                    }
                    else
                    {
                        chkAutoGen.Checked = true;
                    }

                    if(Convert.ToInt32(oDs.Tables[0].Rows[0]["REL_PART_ON_DOC_REL"].ToString()) == 0)
                    {
                        chkRelOnDocRel.Checked = false;
                    }
                    else
                    {
                        chkRelOnDocRel.Checked = true;
                    }

                    if(Convert.ToInt32(oDs.Tables[0].Rows[0]["REV_PART_ON_BOM_REV"].ToString()) == 0)
                    {
                        chkRevOnBOMRev.Checked = false;
                    }
                    else
                    {
                        chkRevOnBOMRev.Checked = true;
                    }

                    if(Convert.ToInt32(oDs.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO"].ToString()) == 0)
                    {
                        chkDocNoEqlToPartNo.Checked = false;
                    }
                    else
                    {
                        chkDocNoEqlToPartNo.Checked = true;
                    }

                    if(Convert.ToInt32(oDs.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO_PART_TYPE"].ToString()) == 0)
                    {
                        chkDocNoEqlToPartNoPartType.Checked = false;

                    }

                    else
                    {
                        chkDocNoEqlToPartNoPartType.Checked = true;
                    }


                    // The last two columns accept a blank value as well as 0 for unchecked.
                    if (oDs.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO_GENO_CODE"].ToString() == string.Empty || (Convert.ToInt32(oDs.Tables[0].Rows[0]["DOC_NO_EQLTO_PART_NO_GENO_CODE"].ToString()) == 0))
                    {
                        chkDocNoEqlToPartNoGenealogyCode.Checked = false;
                    }
                    else
                    {
                        chkDocNoEqlToPartNoGenealogyCode.Checked = true;
                    }

                    if(oDs.Tables[0].Rows[0]["INCREASE_PART_REV_NO_ON_BOM_REV"].ToString() == string.Empty || Convert.ToInt32(oDs.Tables[0].Rows[0]["INCREASE_PART_REV_NO_ON_BOM_REV"].ToString()) == 0)
                    {
                        chkIncreasePartRevNo.Checked = false;
                    }
                    else
                    {
                        chkIncreasePartRevNo.Checked = true;
                    }

                }
            }
            catch(Exception exc)
            {
                try
                {
                    // A failure while logging is swallowed, so no exception leaves the Load
                    // handler; the user sees no message box.
                    oTools.ErrorLog(exc.ToString(),exc.Message,"",this.Name,"PartMaster");
                }
                catch
                {
                }	
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        /// <summary>
        /// Data is loaded first, then the UI is customised; both methods catch their own
        /// exceptions, so the form still opens if either fails.
        /// </summary>
        private void frmPartSettings_Load(object sender, System.EventArgs e)
        {
            ShowControlSettings();
            Localise();
        }
        /// <summary>
        /// Passes the form and the executing assembly's name to CGuiApi.CustomiseUI; the method
        /// ends the same way whatever that returns, and any exception is swallowed.
        /// </summary>
        private void Localise()
        {
            string asErr = string.Empty;
            CGuiApi oGuiApi = new CGuiApi();
            Form oForm = null;
            string asReturnMsg = string.Empty;
            try
            {
                oForm = (Form)this;

                if (oGuiApi.CustomiseUI(Assembly.GetExecutingAssembly().GetName().Name, ref oForm, ref asReturnMsg) == 1)
                    return;
            }
            catch { }
        }

        #region <Save Data Setting>

        /// <summary>
        /// Builds the SQL that persists the current control state and appends it to roArLstSQL,
        /// followed by an empty string, so a successful call adds two entries after whatever the
        /// list already holds. It returns 1 on success. It returns -1 when GetCount fails, with
        /// rsErr as GetCount left it, or on an exception, with rsErr holding the exception message.
        /// </summary>
        public int GetQueryForExecution(ref ArrayList roArLstSQL, ref string rsErr)
        {
            int iRetVal=-1;
            int iRowCount=0;
            string sQuery=string.Empty;
            
            
            try
            {
                string sRevSreiesId=string.Empty;
                long lRevSeriesId;
                // A Tag that is null or that long.TryParse rejects, such as the empty string set
                // when no series exists, becomes the literal NULL. A Tag of "7" becomes 7.
                if(txtPartRevSeries.Tag !=null && long.TryParse(txtPartRevSeries.Tag.ToString(), out lRevSeriesId))
                    sRevSreiesId=lRevSeriesId.ToString();
                else 
                    sRevSreiesId="NULL";
                //Get no of recodr, in order to know wether ot update or insert
                if (CAccessGateway.GetCount("CONFIG_PART","",ref iRowCount, ref rsErr) == CEnum.ReturnCodes.Success)
                {
                    //Record does not exists for part master
                    if (iRowCount==0)
                    {
                        // Checkbox states go in as 1 or 0 in column order; for example, series 7
                        // with only chkAutoGen checked inserts the values 7,1,0,0,0,0,0,0.
                        sQuery = "insert into CONFIG_PART(REV_SERIES_ID," +
                            "PART_NUM_AUTOGEN,REL_PART_ON_DOC_REL," +
                            "REV_PART_ON_BOM_REV,DOC_NO_EQLTO_PART_NO,DOC_NO_EQLTO_PART_NO_PART_TYPE,DOC_NO_EQLTO_PART_NO_GENO_CODE,INCREASE_PART_REV_NO_ON_BOM_REV) " + 
                            "Values( " + sRevSreiesId + 
                            " ," + (chkAutoGen.Checked ? 1:0) + 
                            " , " + (chkRelOnDocRel.Checked ? 1:0) + 
                            " ," + (chkRevOnBOMRev.Checked ? 1:0) + 
                            "  ," + (chkDocNoEqlToPartNo.Checked ? 1:0)+
                            " ,"+ (chkDocNoEqlToPartNoPartType.Checked ? 1:0) +
                            ","+(chkDocNoEqlToPartNoGenealogyCode.Checked ? 1:0) +
                            "," + (chkIncreasePartRevNo.Checked ? 1 : 0) +" )"; 
                    }
                    else
                    {
                        // The UPDATE carries no WHERE clause, so every existing CONFIG_PART row
                        // receives the same values.
                        sQuery = "Update CONFIG_PART " +
                            " Set " +
                            " REV_SERIES_ID=" + sRevSreiesId +   
                            " ," +
                            " PART_NUM_AUTOGEN = " + (chkAutoGen.Checked ? 1:0) +
                            " ," +
                            " REL_PART_ON_DOC_REL = " + (chkRelOnDocRel.Checked ? 1:0) +
                            "  ," +
                            " REV_PART_ON_BOM_REV = " + (chkRevOnBOMRev.Checked ? 1:0) +
                            " , DOC_NO_EQLTO_PART_NO = " +(chkDocNoEqlToPartNo.Checked ? 1:0) +
                            " , DOC_NO_EQLTO_PART_NO_PART_TYPE = "+(chkDocNoEqlToPartNoPartType.Checked ? 1:0)+
                            ",DOC_NO_EQLTO_PART_NO_GENO_CODE= "+(chkDocNoEqlToPartNoGenealogyCode.Checked ? 1:0)+
                            ",INCREASE_PART_REV_NO_ON_BOM_REV= "+ (chkIncreasePartRevNo.Checked ? 1 : 0);
                    }
                    roArLstSQL.Add(sQuery);
                    sQuery=string.Empty;
                    roArLstSQL.Add(sQuery);
                    iRetVal=1;
                }
                else
                    iRetVal=-1;
            }
            catch(Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(),exc.Message,"",this.Name,"PartMaster");
                }
                catch
                {
                }	
                rsErr =  exc.Message;
                iRetVal=-1;
            }
            return iRetVal;
        }
        #endregion

		#region "Dispose"

      /// <summary>
      /// Designer components are disposed only on an explicit Dispose, not from the finalizer path;
      /// Form then releases its own controls.
      /// </summary>
      protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
		
        /// <summary>
        /// Designer-built layout: texts, sizes and positions come from the form's resources.
        /// txtPartRevSeries is read-only, so only the button or the loaded settings change it. The
        /// three document-number boxes, the button and Load get their handlers here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPartSettings));
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkIncreasePartRevNo = new System.Windows.Forms.CheckBox();
            this.chkDocNoEqlToPartNoGenealogyCode = new System.Windows.Forms.CheckBox();
            this.chkDocNoEqlToPartNoPartType = new System.Windows.Forms.CheckBox();
            this.chkDocNoEqlToPartNo = new System.Windows.Forms.CheckBox();
            this.chkRelOnDocRel = new System.Windows.Forms.CheckBox();
            this.chkRevOnBOMRev = new System.Windows.Forms.CheckBox();
            this.chkAutoGen = new System.Windows.Forms.CheckBox();
            this.btnPartRevSeries = new System.Windows.Forms.Button();
            this.txtPartRevSeries = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkIncreasePartRevNo);
            this.panel1.Controls.Add(this.chkDocNoEqlToPartNoGenealogyCode);
            this.panel1.Controls.Add(this.chkDocNoEqlToPartNoPartType);
            this.panel1.Controls.Add(this.chkDocNoEqlToPartNo);
            this.panel1.Controls.Add(this.chkRelOnDocRel);
            this.panel1.Controls.Add(this.chkRevOnBOMRev);
            this.panel1.Controls.Add(this.chkAutoGen);
            this.panel1.Controls.Add(this.btnPartRevSeries);
            this.panel1.Controls.Add(this.txtPartRevSeries);
            this.panel1.Controls.Add(this.label39);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // chkIncreasePartRevNo
            // 
            resources.ApplyResources(this.chkIncreasePartRevNo, "chkIncreasePartRevNo");
            this.chkIncreasePartRevNo.Name = "chkIncreasePartRevNo";
            // 
            // chkDocNoEqlToPartNoGenealogyCode
            // 
            resources.ApplyResources(this.chkDocNoEqlToPartNoGenealogyCode, "chkDocNoEqlToPartNoGenealogyCode");
            this.chkDocNoEqlToPartNoGenealogyCode.Name = "chkDocNoEqlToPartNoGenealogyCode";
            this.chkDocNoEqlToPartNoGenealogyCode.CheckedChanged += new System.EventHandler(this.chkDocNoEqlToPartNoGenealogyCode_CheckedChanged);
            // 
            // chkDocNoEqlToPartNoPartType
            // 
            resources.ApplyResources(this.chkDocNoEqlToPartNoPartType, "chkDocNoEqlToPartNoPartType");
            this.chkDocNoEqlToPartNoPartType.Name = "chkDocNoEqlToPartNoPartType";
            this.chkDocNoEqlToPartNoPartType.CheckedChanged += new System.EventHandler(this.chkDocNoEqlToPartNoPartType_CheckedChanged);
            // 
            // chkDocNoEqlToPartNo
            // 
            resources.ApplyResources(this.chkDocNoEqlToPartNo, "chkDocNoEqlToPartNo");
            this.chkDocNoEqlToPartNo.Name = "chkDocNoEqlToPartNo";
            this.chkDocNoEqlToPartNo.CheckedChanged += new System.EventHandler(this.chkDocNoEqlToPartNo_CheckedChanged);
            // 
            // chkRelOnDocRel
            // 
            resources.ApplyResources(this.chkRelOnDocRel, "chkRelOnDocRel");
            this.chkRelOnDocRel.Name = "chkRelOnDocRel";
            // 
            // chkRevOnBOMRev
            // 
            resources.ApplyResources(this.chkRevOnBOMRev, "chkRevOnBOMRev");
            this.chkRevOnBOMRev.Name = "chkRevOnBOMRev";
            // 
            // chkAutoGen
            // 
            resources.ApplyResources(this.chkAutoGen, "chkAutoGen");
            this.chkAutoGen.Name = "chkAutoGen";
            // 
            // btnPartRevSeries
            // 
            resources.ApplyResources(this.btnPartRevSeries, "btnPartRevSeries");
            this.btnPartRevSeries.Name = "btnPartRevSeries";
            this.btnPartRevSeries.UseVisualStyleBackColor = true;
            this.btnPartRevSeries.Click += new System.EventHandler(this.btnPartRevSeries_Click);
            // 
            // txtPartRevSeries
            // 
            this.txtPartRevSeries.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txtPartRevSeries, "txtPartRevSeries");
            this.txtPartRevSeries.Name = "txtPartRevSeries";
            this.txtPartRevSeries.ReadOnly = true;
            // 
            // label39
            // 
            resources.ApplyResources(this.label39, "label39");
            this.label39.Name = "label39";
            // 
            // frmPartSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "frmPartSettings";
            this.Load += new System.EventHandler(this.frmPartSettings_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion
    }
}
