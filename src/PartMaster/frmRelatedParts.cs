/*
 * A small modal dialog that yields one part, either found through frmPartSearch or newly created
 * through frmPartMaster, as a DataSet read back through PropDsSearchResults. cboMode picks the
 * path: index 1 (search, the default) or index 0 (create). cmdSelect runs the chosen path and
 * closes the form at once. Cancel sets the result to null before closing, and any mode change
 * clears the selected text and the result. Both paths end with the form holding its own
 * DataSet.Copy of the data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;
using WBizLogics;
using WMsg;


namespace PartMaster
{
    /// <summary>
    /// Summary description for frmRelatedParts.
    /// </summary>
    public class frmRelatedParts : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button cmdSelect;
        private System.Windows.Forms.TextBox txtSelected;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cboMode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button cmdCancel;

        /// <summary>
        /// Tools instance from the parameterised constructor; used to open the search and
        /// part-master forms, read IntegratePart, and log errors.
        /// </summary>
        private Tools oTools;

        /// <summary>
        /// Together with sCriteria, passed unchanged to frmPartSearch when searching.
        /// </summary>
        private int iSearchAndSelectData;
        private string sCriteria;
        private int iRet;
        private string sErr = "";

        private System.ComponentModel.IContainer components = null;

        public string sDocNo;
        public int iDocGen;

        //Create dataset for Local and result
        private DataSet oDsLocal = new DataSet();
        /// <summary>
        /// Receives the search form's result before it is shown in txtSelected and copied into
        /// oDsSearchResults.
        /// </summary>
        private DataSet oDsResults = new DataSet();

        private int iPartId = -1;
        public int iRevisionNo = -1;
        public string  sUserRevisionNo = "";
        public int iMajorRevision = -1;
        public int iMinorRevision = -1;
        public string sDocGenealogyString = "";

        #region PublicProperties

        /// <summary>
        /// Result read after the dialog closes; it is null after Cancel or after a mode change with
        /// no later selection.
        /// </summary>
        public DataSet PropDsSearchResults
        {
            get { return oDsSearchResults; }
            set { oDsSearchResults = value; }
        }

        DataSet oDsSearchResults = new DataSet();


        #endregion

      
        /// <summary>
        /// Builds only the designer layout; oTools, the search values and the mode stay unset.
        /// </summary>
        public frmRelatedParts()
        {
            InitializeComponent();

        }
        public  frmRelatedParts(ref Tools roTools, int riSearchAndSelectData, string rsCriteria)
        {
            InitializeComponent();

            oTools = roTools;
            iSearchAndSelectData = riSearchAndSelectData;
            sCriteria = rsCriteria;
            // Search is the default mode. This assignment raises SelectedIndexChanged (the text of
            // a drop-down list follows its selection), whose handler cboMode_TextChanged sets the
            // results to null before any choice is made.
            this.cboMode.SelectedIndex = 1;
            
        }

       
        /// <summary>
        /// Load only customises the UI; any error is swallowed so the dialog still opens.
        /// </summary>
        private void frmRelatedParts_Load(object sender, System.EventArgs e)
        {
            try
            {
                Localise();
            }//End of Try
            catch
            {
            }//End of Catch
        }
        #region Private Functions
        /// <summary>
        /// Localise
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

                if (oGuiApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref oForm, ref asReturnMsg) == 1)
                    return;
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// Select button click event
        /// Opens search/ create dialog depending in the option selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdSelect_Click(object sender, System.EventArgs e)
        {
            // Index 1 searches and index 0 creates; with any other index nothing runs. The form
            // closes whichever path ran and whether or not it succeeded.
            if (cboMode.SelectedIndex == 1)
            {
                // select from db dialog
                SearchPart(sCriteria, iSearchAndSelectData, ref oDsResults);
            }
            else if (cboMode.SelectedIndex == 0)
            {
                //create new dialog
                CreatePart();
            }//End of Else IF
            this.Close();
        }
      
        /// <summary>
        /// Closes the form and keeps whatever result is already held.
        /// </summary>
        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            // Nulling the result before closing makes PropDsSearchResults read as null after
            // Cancel.
            this.oDsSearchResults = null;
            this.Close();
        }

        /// <summary>
        /// Event fires on changing the option of selecting a part entirely.
        /// Reset data field
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboMode_TextChanged(object sender, System.EventArgs e)
        {
            // Wired to SelectedIndexChanged despite its name. It clears the shown part, resets
            // iRevisionNo to -1 and drops any earlier result, so a selection made under one mode
            // is never kept under the other.
            this.txtSelected.Text = "";
            iRevisionNo = -1;
            this.oDsSearchResults = null;

        }

        /// <summary>
        /// Method to serach parts using the multifunctional search class
        /// </summary>
        /// <param name="rsCriteria"></param>
        /// <param name="riSearchAndSelectData"></param>
        /// <param name="roDsResult"></param>
        private void SearchPart(string rsCriteria, int riSearchAndSelectData, ref DataSet roDsResult)
        {
            try
            {
                // Uses the fields stored by the constructor rather than this method's parameters;
                // cmdSelect_Click passes those same fields.
                frmPartSearch oSearchForm=new  frmPartSearch(ref oTools,iSearchAndSelectData,sCriteria);
                oSearchForm.MaximizeBox =false;
                oSearchForm.MinimizeBox=false;
                oSearchForm.ShowDialog();
                oDsResults = oSearchForm.PropDsSearchResults;
			    
                // Only the first row is shown; a result with a table but no rows throws here, and
                // the catch reports it.
                if(oDsResults != null && oDsResults.Tables.Count>0)
				{	
					this.txtSelected.Text = oDsResults.Tables[0].Rows[0]["PART_NO"].ToString();
                    txtSelected.Tag = oDsResults.Tables[0].Rows[0]["PART_ID"].ToString();
                }
                
                // If the search form returned null, Copy throws; the catch shows message M_1263
                // and oDsSearchResults keeps its previous value.
                oDsSearchResults=oDsResults.Copy();
				oSearchForm.Dispose();

            }//End of Try
            catch(Exception oExp)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1263"),oTools.ApplicationName, MessageBoxButtons.OK,MessageBoxIcon.Asterisk);	
                try
                {
                    oTools.ErrorLog(oExp.ToString(),oExp.Message, "" ,this.Name,"Framework");
                }
                 catch
                 {
                 }//End of Catch

            }



        }

        /// <summary>
        /// Method to create part
        /// </summary>
        private void CreatePart()
        {
            try
            {
                Boolean blnNewDocCreate=true;

                // When IntegratePart is not 1, nothing is created and the result stays as it was
                // while the form closes.
                if(oTools.IntegratePart == 1)
                {
                    //call the part master form directly from dll and set modal ref as true
                    frmPartMaster myPartForm = new frmPartMaster(ref oTools,blnNewDocCreate);
                    myPartForm.Text = "New Part";
                    myPartForm.BringToFront();
                    myPartForm.ShowDialog();

                    // The part master form's iPartID, read after it closes, is used to fetch that
                    // part's details into oDsSearchResults by reference; the Copy then gives this
                    // form its own instance.
                    iPartId = myPartForm.iPartID;

                    CPartMaster oPMS = new CPartMaster();
                    
                        oPMS.GetPartDetails(iPartId,ref oDsSearchResults,ref  sErr);
                        oDsSearchResults=oDsSearchResults.Copy();
                }//end of Integrate doc if
            
            }//End of Try
            catch(Exception oExp)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1263"),oTools.ApplicationName, MessageBoxButtons.OK,MessageBoxIcon.Asterisk);	
                try
                {
                    oTools.ErrorLog(oExp.ToString(),oExp.Message, "" ,this.Name,"Framework");
                }
                 catch
                 {
                 }//End of Catch

            }
        }


        #region Code for the windows designer

        /// <summary>
        /// Designer components are disposed only on an explicit Dispose; Form then releases its
        /// controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRelatedParts));
            this.cmdOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmdSelect = new System.Windows.Forms.Button();
            this.txtSelected = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cboMode = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdOK
            // 
            resources.ApplyResources(this.cmdOK, "cmdOK");
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmdSelect);
            this.groupBox1.Controls.Add(this.txtSelected);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.cboMode);
            this.groupBox1.Controls.Add(this.label3);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cmdSelect
            // 
            resources.ApplyResources(this.cmdSelect, "cmdSelect");
            this.cmdSelect.Name = "cmdSelect";
            this.cmdSelect.UseVisualStyleBackColor = true;
            this.cmdSelect.Click += new System.EventHandler(this.cmdSelect_Click);
            // 
            // txtSelected
            // 
            this.txtSelected.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txtSelected, "txtSelected");
            this.txtSelected.Name = "txtSelected";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cboMode
            // 
            this.cboMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMode.FormattingEnabled = true;
            this.cboMode.Items.AddRange(new object[] {
            resources.GetString("cboMode.Items"),
            resources.GetString("cboMode.Items1")});
            resources.ApplyResources(this.cboMode, "cboMode");
            this.cboMode.Name = "cboMode";
            this.cboMode.SelectedIndexChanged += new System.EventHandler(this.cboMode_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cmdCancel
            // 
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // frmRelatedParts
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cmdCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRelatedParts";
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
