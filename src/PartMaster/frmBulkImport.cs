/*
 * Maps the columns of an Excel sheet to the application's part and document fields, then passes
 * that mapping to frmExcelPartEdit for the import. The first time the form is shown,
 * LoadWrenchTable builds oDsExcelClone with WRENCH_PART_TABLE and WRENCH_DOC_TABLE, which hold
 * fixed field lists plus custom characteristics read from the database. Choosing a file loads its
 * first sheet into EXCEL_SHEET, with the first row used as column captions. Choosing a document
 * start column in cboExcelColumns splits the sheet into part columns (before it) and document
 * columns (from it on), each numbered by its 1-based position. Each field's LINK holds one of
 * those numbers, set by hand, by caption matching, or from a link saved in
 * PART_IMPORT_LINK_HDR/DTL, and the mandatory links are checked before the shared dataset is
 * handed on.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using ExcelOleDb;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Shared;
using Search;
using Utilities;
using WMsg;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;





namespace PartMaster
{
//=====================================================================================
// Description                  : This class is user interface for doing bulk import from excel to wrench, through developing
//                              : movements between excel and wrench.
// ===================================================================================== 
	public partial class frmBulkImport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtExcelFilePath;
		public System.Windows.Forms.Button btnExit;
		public System.Windows.Forms.Button btnClose;
        public System.Windows.Forms.Button btnImportToWrench; 
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnSelectXLSfile;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Shows the fixed part fields (TYPE 'W'); its LINK column is edited through
		/// rpoWrenchLinkTaskCombo, whose items are the part-side sheet column numbers.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlCustProperty;
		private DevExpress.XtraTreeList.Columns.TreeListColumn xtlcWrnchSlno;
		private DevExpress.XtraTreeList.Columns.TreeListColumn xtlcWrnchProperties;
		private DevExpress.XtraTreeList.Columns.TreeListColumn xtlcWrnchLink;
		/// <summary>
		/// Lists the part-side Excel columns (EXCEL_PART_COLUMNS) so the user can see which number
		/// belongs to which heading.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlExcelClone;
		private DevExpress.XtraTreeList.Columns.TreeListColumn xtlcSerialNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn xtlcExcelColumns;
		private System.Windows.Forms.OpenFileDialog ofdExcel;
		private DevExpress.XtraTreeList.Columns.TreeListColumn xtlcWrchField; 
		private Search.CommomSearch oSearch; 
		private System.Windows.Forms.TabControl tabImport;
		private System.Windows.Forms.TabPage tpTasks; 
		private System.Windows.Forms.TabPage tpDocs;
		private DevExpress.XtraTreeList.TreeList xtlDocumentPropeties;
		private Utilities.DocumentTools oDocTools;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSlNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWrenchDocProperties;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocLink;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocField;
		/// <summary>
		/// Lists the document-side Excel columns (EXCEL_DOC_COLUMNS), i.e. those at or after the
		/// chosen document start column.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlDocExcelClone;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn11;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn12;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn6;
		private System.Windows.Forms.Button btnSaveLink;
		private System.Windows.Forms.TextBox txtLinkName;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Holds the captions of the kept sheet columns; its selected index is the first document
		/// column, and every column before it belongs to the part side.
		/// </summary>
		private System.Windows.Forms.ComboBox cboExcelColumns;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		/// <summary>
		/// Shows the custom part characteristics (TYPE 'C') from the same WRENCH_PART_TABLE as
		/// xtlCustProperty, so both trees edit rows of one table.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlTaskCustProperty;
		private DevExpress.XtraTreeList.Columns.TreeListColumn xtlcWrnchCustomSlno;
		private DevExpress.XtraTreeList.Columns.TreeListColumn xtlcWrnchCustomCaption;
		private DevExpress.XtraTreeList.Columns.TreeListColumn xtlcWrnchCustomLink;
		private DevExpress.XtraTreeList.Columns.TreeListColumn xtlcWrnchCustomField;
		private System.Windows.Forms.Label label9;
		/// <summary>
		/// Shows the custom document characteristics (TYPE 'C') from WRENCH_DOC_TABLE.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlDocumentCustomPropeties;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWrenchDocCustomSlno;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWrenchDocCustomCaption;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWrenchDocCustomLink;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWrenchDocCustomField;
		/// <summary>
		/// The four repository combos are refilled by InitializeFieldMapping; the two task combos
		/// get the part-side column numbers and the two doc combos get the document-side numbers.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpoWrenchLinkTaskCombo;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpoWrenchCustomLinkTaskCombo;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpoWrenchLinkDocCombo;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpoWrenchCustomLinkDocCombo;

		/// <summary>
		/// The same Tools instance is passed by ref to the search and document helpers, so all
		/// three share one connection context and login.
		/// </summary>
		public frmBulkImport(ref Tools roTools)
		{
			InitializeComponent();
			oTools=roTools;
			oSearch = new CommomSearch(ref oTools); 
			oDocTools = new DocumentTools(ref oTools);
		}

		private Tools oTools=null;
		private OleDbConnection oOledbExcelConnection=null;
		private OleDbDataAdapter oOledbExcelAdapter=null;
		/// <summary>
		/// Central dataset shared by every step: the two field tables, the loaded sheet and the two
		/// column tables. It is passed by ref to frmExcelPartEdit, and it stays null until
		/// LoadWrenchTable succeeds.
		/// </summary>
		private DataSet oDsExcelClone=null;
		/// <summary>
		/// Saved link headers bound to cboLinksSaved; null until FillLinksCombo has loaded them.
		/// </summary>
		private DataSet oDsLinks=null;
		private DataSet oDsExcelAttributeClone=null; 
		private frmExcelPartEdit oExcelEdit=null;
		/// <summary>
		/// Chooses the source in btnSelectXLSfile_Click: 1 fetches a template from the server
		/// through GetTemplate, 0 opens a file dialog, and any other value makes the button do
		/// nothing.
		/// </summary>
		public Int32 iIsTemplate = (Int32)0;
		private string sEmptyString = string.Empty; 
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox cboLinksSaved;
		private System.Windows.Forms.Button btnLinkDelete;
		private System.Windows.Forms.Button btnAutoLink;
		private System.Windows.Forms.ToolTip tlpAutoLink;
		private System.Windows.Forms.Button btnLinkLoad;
		
		/// <summary>
		/// Raised, through EventHandler_EventValidImport, when the editing form reports a valid
		/// import.
		/// </summary>
		public event EventHandlerForExcelImport EventValidImport;
		//==================================
		#region  Form Methods
		private void frmBulkImport_Load(object sender, System.EventArgs e)
		{
			// Saved links are loaded before localisation, so the combo already holds its items
			// when the UI is customised.
			FillLinksCombo();
			Localise();
		}

		//------------------------------------------------------------------------------------------------------
		//  v6-v7 schema changes for globalisation
		//------------------------------------------------------------------------------------------------------
		private void Localise()
		{
			string lsErr = string.Empty; 
           CGuiApi objGuiApi = new CGuiApi();
           System.Windows.Forms.Form ctrlCurrentForm = null ;
           string lsErrorDescription = string.Empty;  
            try
           {
               ctrlCurrentForm = this;
               // CustomiseUI receives this form by ref along with the executing assembly's name. A
               // result other than 1 only leaves the method, and exceptions are swallowed so
               // localisation problems never stop the form from opening.
               if(objGuiApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name ,ref ctrlCurrentForm ,ref lsErrorDescription) != 1) return;  				
           }
           catch
           {
           }    
		}



		private void frmBulkImport_VisibleChanged(object sender, System.EventArgs e)
		{
			// Runs on every show. LoadWrenchTable returns at once after its first success, so the
			// field tables and their links survive hiding and showing again.
			if(this.Visible)
			{
				oTools.Msg("Loading...");  
				Cursor.Current=Cursors.WaitCursor;
				bool bIsTablesLoaded = LoadWrenchTable();
                // The action buttons start disabled; InitializeFieldMapping,
                // txtLinkName_TextChanged and EnbleDisableButton enable them once a file, a start
                // column, a link name or a saved link is present.
                btnAutoLink.Enabled = false; 
                btnImportToWrench.Enabled = false;
                btnLinkLoad.Enabled = false;
                btnSaveLink.Enabled = false;
                btnLinkDelete.Enabled = false;
                oTools.Msg(); 
                Cursor.Current = Cursors.Default;
                // Without the field tables nothing on the form can work, so a failed load closes
                // it after the error message has been shown.
                if(!bIsTablesLoaded) this.Close();
			}			
		}

		//------------------------------------------------------------------------------------------------------
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) 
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBulkImport));
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnAutoLink = new System.Windows.Forms.Button();
			this.btnLinkDelete = new System.Windows.Forms.Button();
			this.btnLinkLoad = new System.Windows.Forms.Button();
			this.label10 = new System.Windows.Forms.Label();
			this.cboLinksSaved = new System.Windows.Forms.ComboBox();
			this.cboExcelColumns = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtLinkName = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.btnSelectXLSfile = new System.Windows.Forms.Button();
			this.txtExcelFilePath = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnImportToWrench = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.ofdExcel = new System.Windows.Forms.OpenFileDialog();
			this.xtlCustProperty = new DevExpress.XtraTreeList.TreeList();
			this.xtlcWrnchSlno = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.xtlcWrnchProperties = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.xtlcWrnchLink = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.rpoWrenchLinkTaskCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.xtlcWrchField = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.xtlExcelClone = new DevExpress.XtraTreeList.TreeList();
			this.xtlcSerialNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.xtlcExcelColumns = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tabImport = new System.Windows.Forms.TabControl();
			this.tpTasks = new System.Windows.Forms.TabPage();
			this.xtlTaskCustProperty = new DevExpress.XtraTreeList.TreeList();
			this.xtlcWrnchCustomSlno = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.xtlcWrnchCustomCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.xtlcWrnchCustomLink = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.rpoWrenchCustomLinkTaskCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.xtlcWrnchCustomField = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.label8 = new System.Windows.Forms.Label();
			this.tpDocs = new System.Windows.Forms.TabPage();
			this.xtlDocumentCustomPropeties = new DevExpress.XtraTreeList.TreeList();
			this.tlcWrenchDocCustomSlno = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcWrenchDocCustomCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcWrenchDocCustomLink = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.rpoWrenchCustomLinkDocCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.tlcWrenchDocCustomField = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.label9 = new System.Windows.Forms.Label();
			this.xtlDocumentPropeties = new DevExpress.XtraTreeList.TreeList();
			this.tlcSlNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcWrenchDocProperties = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcDocLink = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.rpoWrenchLinkDocCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.tlcDocField = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.xtlDocExcelClone = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumn11 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn12 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.btnSaveLink = new System.Windows.Forms.Button();
			this.tlpAutoLink = new System.Windows.Forms.ToolTip();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlCustProperty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpoWrenchLinkTaskCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtlExcelClone)).BeginInit();
			this.tabImport.SuspendLayout();
			this.tpTasks.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlTaskCustProperty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpoWrenchCustomLinkTaskCombo)).BeginInit();
			this.tpDocs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlDocumentCustomPropeties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpoWrenchCustomLinkDocCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtlDocumentPropeties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpoWrenchLinkDocCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtlDocExcelClone)).BeginInit();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnAutoLink);
			this.groupBox1.Controls.Add(this.btnLinkDelete);
			this.groupBox1.Controls.Add(this.btnLinkLoad);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.cboLinksSaved);
			this.groupBox1.Controls.Add(this.cboExcelColumns);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.txtLinkName);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.btnSelectXLSfile);
			this.groupBox1.Controls.Add(this.txtExcelFilePath);
			this.groupBox1.Controls.Add(this.label1);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// btnAutoLink
			// 
			resources.ApplyResources(this.btnAutoLink, "btnAutoLink");
			this.btnAutoLink.Name = "btnAutoLink";
			this.tlpAutoLink.SetToolTip(this.btnAutoLink, resources.GetString("btnAutoLink.ToolTip"));
			this.btnAutoLink.Click += new System.EventHandler(this.btnAutoLink_Click);
			// 
			// btnLinkDelete
			// 
			resources.ApplyResources(this.btnLinkDelete, "btnLinkDelete");
			this.btnLinkDelete.Name = "btnLinkDelete";
			this.btnLinkDelete.Click += new System.EventHandler(this.btnLinkDelete_Click);
			// 
			// btnLinkLoad
			// 
			resources.ApplyResources(this.btnLinkLoad, "btnLinkLoad");
			this.btnLinkLoad.Name = "btnLinkLoad";
			this.btnLinkLoad.Click += new System.EventHandler(this.btnLinkLoad_Click);
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// cboLinksSaved
			// 
			this.cboLinksSaved.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLinksSaved.FormattingEnabled = true;
			resources.ApplyResources(this.cboLinksSaved, "cboLinksSaved");
			this.cboLinksSaved.Name = "cboLinksSaved";
			this.cboLinksSaved.SelectedIndexChanged += new System.EventHandler(this.cboLinksSaved_SelectedIndexChanged);
			// 
			// cboExcelColumns
			// 
			this.cboExcelColumns.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboExcelColumns.FormattingEnabled = true;
			resources.ApplyResources(this.cboExcelColumns, "cboExcelColumns");
			this.cboExcelColumns.Name = "cboExcelColumns";
			this.cboExcelColumns.SelectedIndexChanged += new System.EventHandler(this.cboExcelColumns_SelectedIndexChanged);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// txtLinkName
			// 
			resources.ApplyResources(this.txtLinkName, "txtLinkName");
			this.txtLinkName.Name = "txtLinkName";
			this.txtLinkName.TextChanged += new System.EventHandler(this.txtLinkName_TextChanged);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// btnSelectXLSfile
			// 
			resources.ApplyResources(this.btnSelectXLSfile, "btnSelectXLSfile");
			this.btnSelectXLSfile.Name = "btnSelectXLSfile";
			this.btnSelectXLSfile.Click += new System.EventHandler(this.btnSelectXLSfile_Click);
			// 
			// txtExcelFilePath
			// 
			resources.ApplyResources(this.txtExcelFilePath, "txtExcelFilePath");
			this.txtExcelFilePath.Name = "txtExcelFilePath";
			this.txtExcelFilePath.ReadOnly = true;
			this.txtExcelFilePath.TextChanged += new System.EventHandler(this.txtExcelFilePath_TextChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// btnImportToWrench
			// 
			this.btnImportToWrench.BackColor = System.Drawing.SystemColors.Control;
			this.btnImportToWrench.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.btnImportToWrench, "btnImportToWrench");
			this.btnImportToWrench.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnImportToWrench.Name = "btnImportToWrench";
			this.btnImportToWrench.UseVisualStyleBackColor = false;
			this.btnImportToWrench.Click += new System.EventHandler(this.btnImportToWrench_Click);
			// 
			// btnExit
			// 
			this.btnExit.BackColor = System.Drawing.SystemColors.Control;
			this.btnExit.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.btnExit, "btnExit");
			this.btnExit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnExit.Name = "btnExit";
			this.btnExit.UseVisualStyleBackColor = false;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnClose
			// 
			this.btnClose.BackColor = System.Drawing.SystemColors.Control;
			this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnClose.Name = "btnClose";
			this.btnClose.UseVisualStyleBackColor = false;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// xtlCustProperty
			// 
			this.xtlCustProperty.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.xtlcWrnchSlno,
            this.xtlcWrnchProperties,
            this.xtlcWrnchLink,
            this.xtlcWrchField});
			resources.ApplyResources(this.xtlCustProperty, "xtlCustProperty");
			this.xtlCustProperty.Name = "xtlCustProperty";
			this.xtlCustProperty.OptionsBehavior.AutoMoveRowFocus = true;
			this.xtlCustProperty.OptionsMenu.EnableColumnMenu = false;
			this.xtlCustProperty.OptionsMenu.EnableFooterMenu = false;
			this.xtlCustProperty.OptionsSelection.MultiSelect = true;
			this.xtlCustProperty.OptionsView.ShowRoot = false;
			this.xtlCustProperty.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpoWrenchLinkTaskCombo});
			this.xtlCustProperty.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlCustProperty_CellValueChanged);
			this.xtlCustProperty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Linkable_TreeList_KeyDown);
			// 
			// xtlcWrnchSlno
			// 
			this.xtlcWrnchSlno.FieldName = "SL_NO";
			resources.ApplyResources(this.xtlcWrnchSlno, "xtlcWrnchSlno");
			this.xtlcWrnchSlno.Name = "xtlcWrnchSlno";
			this.xtlcWrnchSlno.OptionsColumn.AllowEdit = false;
			this.xtlcWrnchSlno.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// xtlcWrnchProperties
			// 
			this.xtlcWrnchProperties.FieldName = "CAPTION";
			resources.ApplyResources(this.xtlcWrnchProperties, "xtlcWrnchProperties");
			this.xtlcWrnchProperties.Name = "xtlcWrnchProperties";
			this.xtlcWrnchProperties.OptionsColumn.AllowEdit = false;
			this.xtlcWrnchProperties.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// xtlcWrnchLink
			// 
			this.xtlcWrnchLink.ColumnEdit = this.rpoWrenchLinkTaskCombo;
			this.xtlcWrnchLink.FieldName = "LINK";
			resources.ApplyResources(this.xtlcWrnchLink, "xtlcWrnchLink");
			this.xtlcWrnchLink.Name = "xtlcWrnchLink";
			this.xtlcWrnchLink.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// rpoWrenchLinkTaskCombo
			// 
			resources.ApplyResources(this.rpoWrenchLinkTaskCombo, "rpoWrenchLinkTaskCombo");
			this.rpoWrenchLinkTaskCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpoWrenchLinkTaskCombo.Buttons"))))});
			this.rpoWrenchLinkTaskCombo.HideSelection = false;
			this.rpoWrenchLinkTaskCombo.ImmediatePopup = true;
			this.rpoWrenchLinkTaskCombo.Name = "rpoWrenchLinkTaskCombo";
			this.rpoWrenchLinkTaskCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.rpoWrenchLinkTaskCombo.Enter += new System.EventHandler(this.RepositaryCombo_Focused);
			// 
			// xtlcWrchField
			// 
			this.xtlcWrchField.FieldName = "FIELD_NAME";
			resources.ApplyResources(this.xtlcWrchField, "xtlcWrchField");
			this.xtlcWrchField.Name = "xtlcWrchField";
			this.xtlcWrchField.OptionsColumn.AllowEdit = false;
			this.xtlcWrchField.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// xtlExcelClone
			// 
			this.xtlExcelClone.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.xtlcSerialNo,
            this.xtlcExcelColumns});
			resources.ApplyResources(this.xtlExcelClone, "xtlExcelClone");
			this.xtlExcelClone.Name = "xtlExcelClone";
			this.xtlExcelClone.OptionsBehavior.AutoFocusNewNode = true;
			this.xtlExcelClone.OptionsBehavior.AutoMoveRowFocus = true;
			this.xtlExcelClone.OptionsMenu.EnableColumnMenu = false;
			this.xtlExcelClone.OptionsMenu.EnableFooterMenu = false;
			this.xtlExcelClone.OptionsView.ShowRoot = false;
			// 
			// xtlcSerialNo
			// 
			this.xtlcSerialNo.FieldName = "SL_NO";
			resources.ApplyResources(this.xtlcSerialNo, "xtlcSerialNo");
			this.xtlcSerialNo.Name = "xtlcSerialNo";
			this.xtlcSerialNo.OptionsColumn.AllowEdit = false;
			this.xtlcSerialNo.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// xtlcExcelColumns
			// 
			this.xtlcExcelColumns.FieldName = "EXCEL_COLUMN_CAPTION";
			resources.ApplyResources(this.xtlcExcelColumns, "xtlcExcelColumns");
			this.xtlcExcelColumns.Name = "xtlcExcelColumns";
			this.xtlcExcelColumns.OptionsColumn.AllowEdit = false;
			this.xtlcExcelColumns.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// tabImport
			// 
			this.tabImport.Controls.Add(this.tpTasks);
			this.tabImport.Controls.Add(this.tpDocs);
			resources.ApplyResources(this.tabImport, "tabImport");
			this.tabImport.Name = "tabImport";
			this.tabImport.SelectedIndex = 0;
			this.tabImport.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			// 
			// tpTasks
			// 
			this.tpTasks.Controls.Add(this.xtlTaskCustProperty);
			this.tpTasks.Controls.Add(this.label8);
			this.tpTasks.Controls.Add(this.xtlCustProperty);
			this.tpTasks.Controls.Add(this.xtlExcelClone);
			this.tpTasks.Controls.Add(this.label3);
			this.tpTasks.Controls.Add(this.label2);
			resources.ApplyResources(this.tpTasks, "tpTasks");
			this.tpTasks.Name = "tpTasks";
			this.tpTasks.UseVisualStyleBackColor = true;
			// 
			// xtlTaskCustProperty
			// 
			this.xtlTaskCustProperty.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.xtlcWrnchCustomSlno,
            this.xtlcWrnchCustomCaption,
            this.xtlcWrnchCustomLink,
            this.xtlcWrnchCustomField});
			resources.ApplyResources(this.xtlTaskCustProperty, "xtlTaskCustProperty");
			this.xtlTaskCustProperty.Name = "xtlTaskCustProperty";
			this.xtlTaskCustProperty.OptionsMenu.EnableColumnMenu = false;
			this.xtlTaskCustProperty.OptionsMenu.EnableFooterMenu = false;
			this.xtlTaskCustProperty.OptionsSelection.MultiSelect = true;
			this.xtlTaskCustProperty.OptionsView.ShowRoot = false;
			this.xtlTaskCustProperty.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpoWrenchCustomLinkTaskCombo});
			this.xtlTaskCustProperty.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlCustProperty_CellValueChanged);
			this.xtlTaskCustProperty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Linkable_TreeList_KeyDown);
			// 
			// xtlcWrnchCustomSlno
			// 
			this.xtlcWrnchCustomSlno.FieldName = "SL_NO";
			resources.ApplyResources(this.xtlcWrnchCustomSlno, "xtlcWrnchCustomSlno");
			this.xtlcWrnchCustomSlno.Name = "xtlcWrnchCustomSlno";
			this.xtlcWrnchCustomSlno.OptionsColumn.AllowEdit = false;
			this.xtlcWrnchCustomSlno.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// xtlcWrnchCustomCaption
			// 
			this.xtlcWrnchCustomCaption.FieldName = "CAPTION";
			resources.ApplyResources(this.xtlcWrnchCustomCaption, "xtlcWrnchCustomCaption");
			this.xtlcWrnchCustomCaption.Name = "xtlcWrnchCustomCaption";
			this.xtlcWrnchCustomCaption.OptionsColumn.AllowEdit = false;
			this.xtlcWrnchCustomCaption.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// xtlcWrnchCustomLink
			// 
			this.xtlcWrnchCustomLink.ColumnEdit = this.rpoWrenchCustomLinkTaskCombo;
			this.xtlcWrnchCustomLink.FieldName = "LINK";
			resources.ApplyResources(this.xtlcWrnchCustomLink, "xtlcWrnchCustomLink");
			this.xtlcWrnchCustomLink.Name = "xtlcWrnchCustomLink";
			this.xtlcWrnchCustomLink.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// rpoWrenchCustomLinkTaskCombo
			// 
			resources.ApplyResources(this.rpoWrenchCustomLinkTaskCombo, "rpoWrenchCustomLinkTaskCombo");
			this.rpoWrenchCustomLinkTaskCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpoWrenchCustomLinkTaskCombo.Buttons"))))});
			this.rpoWrenchCustomLinkTaskCombo.Name = "rpoWrenchCustomLinkTaskCombo";
			this.rpoWrenchCustomLinkTaskCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.rpoWrenchCustomLinkTaskCombo.Enter += new System.EventHandler(this.RepositaryCombo_Focused);
			// 
			// xtlcWrnchCustomField
			// 
			this.xtlcWrnchCustomField.FieldName = "FIELD_NAME";
			resources.ApplyResources(this.xtlcWrnchCustomField, "xtlcWrnchCustomField");
			this.xtlcWrnchCustomField.Name = "xtlcWrnchCustomField";
			this.xtlcWrnchCustomField.OptionsColumn.AllowEdit = false;
			this.xtlcWrnchCustomField.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// label8
			// 
			this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// tpDocs
			// 
			this.tpDocs.Controls.Add(this.xtlDocumentCustomPropeties);
			this.tpDocs.Controls.Add(this.label9);
			this.tpDocs.Controls.Add(this.xtlDocumentPropeties);
			this.tpDocs.Controls.Add(this.xtlDocExcelClone);
			this.tpDocs.Controls.Add(this.label4);
			this.tpDocs.Controls.Add(this.label5);
			resources.ApplyResources(this.tpDocs, "tpDocs");
			this.tpDocs.Name = "tpDocs";
			this.tpDocs.UseVisualStyleBackColor = true;
			// 
			// xtlDocumentCustomPropeties
			// 
			this.xtlDocumentCustomPropeties.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcWrenchDocCustomSlno,
            this.tlcWrenchDocCustomCaption,
            this.tlcWrenchDocCustomLink,
            this.tlcWrenchDocCustomField});
			resources.ApplyResources(this.xtlDocumentCustomPropeties, "xtlDocumentCustomPropeties");
			this.xtlDocumentCustomPropeties.Name = "xtlDocumentCustomPropeties";
			this.xtlDocumentCustomPropeties.OptionsMenu.EnableColumnMenu = false;
			this.xtlDocumentCustomPropeties.OptionsMenu.EnableFooterMenu = false;
			this.xtlDocumentCustomPropeties.OptionsSelection.MultiSelect = true;
			this.xtlDocumentCustomPropeties.OptionsView.ShowRoot = false;
			this.xtlDocumentCustomPropeties.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpoWrenchCustomLinkDocCombo});
			this.xtlDocumentCustomPropeties.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlDocumentPropeties_CellValueChanged);
			this.xtlDocumentCustomPropeties.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Linkable_TreeList_KeyDown);
			// 
			// tlcWrenchDocCustomSlno
			// 
			this.tlcWrenchDocCustomSlno.FieldName = "SL_NO";
			resources.ApplyResources(this.tlcWrenchDocCustomSlno, "tlcWrenchDocCustomSlno");
			this.tlcWrenchDocCustomSlno.Name = "tlcWrenchDocCustomSlno";
			this.tlcWrenchDocCustomSlno.OptionsColumn.AllowEdit = false;
			this.tlcWrenchDocCustomSlno.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// tlcWrenchDocCustomCaption
			// 
			this.tlcWrenchDocCustomCaption.FieldName = "CAPTION";
			resources.ApplyResources(this.tlcWrenchDocCustomCaption, "tlcWrenchDocCustomCaption");
			this.tlcWrenchDocCustomCaption.Name = "tlcWrenchDocCustomCaption";
			this.tlcWrenchDocCustomCaption.OptionsColumn.AllowEdit = false;
			this.tlcWrenchDocCustomCaption.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// tlcWrenchDocCustomLink
			// 
			this.tlcWrenchDocCustomLink.ColumnEdit = this.rpoWrenchCustomLinkDocCombo;
			this.tlcWrenchDocCustomLink.FieldName = "LINK";
			resources.ApplyResources(this.tlcWrenchDocCustomLink, "tlcWrenchDocCustomLink");
			this.tlcWrenchDocCustomLink.Name = "tlcWrenchDocCustomLink";
			this.tlcWrenchDocCustomLink.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// rpoWrenchCustomLinkDocCombo
			// 
			resources.ApplyResources(this.rpoWrenchCustomLinkDocCombo, "rpoWrenchCustomLinkDocCombo");
			this.rpoWrenchCustomLinkDocCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpoWrenchCustomLinkDocCombo.Buttons"))))});
			this.rpoWrenchCustomLinkDocCombo.Name = "rpoWrenchCustomLinkDocCombo";
			this.rpoWrenchCustomLinkDocCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.rpoWrenchCustomLinkDocCombo.Enter += new System.EventHandler(this.RepositaryCombo_Focused);
			// 
			// tlcWrenchDocCustomField
			// 
			this.tlcWrenchDocCustomField.FieldName = "FIELD_NAME";
			resources.ApplyResources(this.tlcWrenchDocCustomField, "tlcWrenchDocCustomField");
			this.tlcWrenchDocCustomField.Name = "tlcWrenchDocCustomField";
			this.tlcWrenchDocCustomField.OptionsColumn.AllowEdit = false;
			this.tlcWrenchDocCustomField.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// label9
			// 
			this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// xtlDocumentPropeties
			// 
			this.xtlDocumentPropeties.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcSlNo,
            this.tlcWrenchDocProperties,
            this.tlcDocLink,
            this.tlcDocField});
			resources.ApplyResources(this.xtlDocumentPropeties, "xtlDocumentPropeties");
			this.xtlDocumentPropeties.Name = "xtlDocumentPropeties";
			this.xtlDocumentPropeties.OptionsMenu.EnableColumnMenu = false;
			this.xtlDocumentPropeties.OptionsMenu.EnableFooterMenu = false;
			this.xtlDocumentPropeties.OptionsSelection.MultiSelect = true;
			this.xtlDocumentPropeties.OptionsView.ShowRoot = false;
			this.xtlDocumentPropeties.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpoWrenchLinkDocCombo});
			this.xtlDocumentPropeties.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlDocumentPropeties_CellValueChanged);
			this.xtlDocumentPropeties.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Linkable_TreeList_KeyDown);
			// 
			// tlcSlNo
			// 
			this.tlcSlNo.FieldName = "SL_NO";
			resources.ApplyResources(this.tlcSlNo, "tlcSlNo");
			this.tlcSlNo.Name = "tlcSlNo";
			this.tlcSlNo.OptionsColumn.AllowEdit = false;
			this.tlcSlNo.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// tlcWrenchDocProperties
			// 
			this.tlcWrenchDocProperties.FieldName = "CAPTION";
			resources.ApplyResources(this.tlcWrenchDocProperties, "tlcWrenchDocProperties");
			this.tlcWrenchDocProperties.Name = "tlcWrenchDocProperties";
			this.tlcWrenchDocProperties.OptionsColumn.AllowEdit = false;
			this.tlcWrenchDocProperties.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// tlcDocLink
			// 
			this.tlcDocLink.ColumnEdit = this.rpoWrenchLinkDocCombo;
			this.tlcDocLink.FieldName = "LINK";
			resources.ApplyResources(this.tlcDocLink, "tlcDocLink");
			this.tlcDocLink.Name = "tlcDocLink";
			this.tlcDocLink.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// rpoWrenchLinkDocCombo
			// 
			resources.ApplyResources(this.rpoWrenchLinkDocCombo, "rpoWrenchLinkDocCombo");
			this.rpoWrenchLinkDocCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpoWrenchLinkDocCombo.Buttons"))))});
			this.rpoWrenchLinkDocCombo.Name = "rpoWrenchLinkDocCombo";
			this.rpoWrenchLinkDocCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.rpoWrenchLinkDocCombo.Enter += new System.EventHandler(this.RepositaryCombo_Focused);
			// 
			// tlcDocField
			// 
			this.tlcDocField.FieldName = "FIELD_NAME";
			resources.ApplyResources(this.tlcDocField, "tlcDocField");
			this.tlcDocField.Name = "tlcDocField";
			this.tlcDocField.OptionsColumn.AllowEdit = false;
			this.tlcDocField.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// xtlDocExcelClone
			// 
			this.xtlDocExcelClone.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn11,
            this.treeListColumn12});
			resources.ApplyResources(this.xtlDocExcelClone, "xtlDocExcelClone");
			this.xtlDocExcelClone.Name = "xtlDocExcelClone";
			this.xtlDocExcelClone.OptionsBehavior.AutoFocusNewNode = true;
			this.xtlDocExcelClone.OptionsBehavior.AutoMoveRowFocus = true;
			this.xtlDocExcelClone.OptionsMenu.EnableColumnMenu = false;
			this.xtlDocExcelClone.OptionsMenu.EnableFooterMenu = false;
			this.xtlDocExcelClone.OptionsView.ShowRoot = false;
			// 
			// treeListColumn11
			// 
			this.treeListColumn11.FieldName = "SL_NO";
			resources.ApplyResources(this.treeListColumn11, "treeListColumn11");
			this.treeListColumn11.Name = "treeListColumn11";
			this.treeListColumn11.OptionsColumn.AllowEdit = false;
			this.treeListColumn11.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// treeListColumn12
			// 
			this.treeListColumn12.FieldName = "EXCEL_COLUMN_CAPTION";
			resources.ApplyResources(this.treeListColumn12, "treeListColumn12");
			this.treeListColumn12.Name = "treeListColumn12";
			this.treeListColumn12.OptionsColumn.AllowEdit = false;
			this.treeListColumn12.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// label4
			// 
			this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label5
			// 
			this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// treeListColumn1
			// 
			this.treeListColumn1.FieldName = "SL_NO";
			resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
			this.treeListColumn1.Name = "treeListColumn1";
			this.treeListColumn1.OptionsColumn.AllowEdit = false;
			this.treeListColumn1.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// treeListColumn2
			// 
			this.treeListColumn2.FieldName = "CAPTION";
			resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
			this.treeListColumn2.Name = "treeListColumn2";
			this.treeListColumn2.OptionsColumn.AllowEdit = false;
			this.treeListColumn2.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// treeListColumn3
			// 
			this.treeListColumn3.FieldName = "LINK";
			resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
			this.treeListColumn3.Name = "treeListColumn3";
			this.treeListColumn3.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// treeListColumn4
			// 
			this.treeListColumn4.FieldName = "FIELD_NAME";
			resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
			this.treeListColumn4.Name = "treeListColumn4";
			this.treeListColumn4.OptionsColumn.AllowEdit = false;
			this.treeListColumn4.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// treeListColumn5
			// 
			this.treeListColumn5.FieldName = "SL_NO";
			resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
			this.treeListColumn5.Name = "treeListColumn5";
			this.treeListColumn5.OptionsColumn.AllowEdit = false;
			this.treeListColumn5.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// treeListColumn6
			// 
			this.treeListColumn6.FieldName = "EXCEL_COLUMN_NAME";
			resources.ApplyResources(this.treeListColumn6, "treeListColumn6");
			this.treeListColumn6.Name = "treeListColumn6";
			this.treeListColumn6.OptionsColumn.AllowEdit = false;
			this.treeListColumn6.OptionsColumn.AllowMoveToCustomizationForm = false;
			// 
			// btnSaveLink
			// 
			this.btnSaveLink.BackColor = System.Drawing.SystemColors.Control;
			this.btnSaveLink.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.btnSaveLink, "btnSaveLink");
			this.btnSaveLink.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnSaveLink.Name = "btnSaveLink";
			this.btnSaveLink.UseVisualStyleBackColor = false;
			this.btnSaveLink.Click += new System.EventHandler(this.btnSaveLink_Click);
			// 
			// frmBulkImport
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.btnSaveLink);
			this.Controls.Add(this.tabImport);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnImportToWrench);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBulkImport";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmBulkImport_Load);
			this.VisibleChanged += new System.EventHandler(this.frmBulkImport_VisibleChanged);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlCustProperty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpoWrenchLinkTaskCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtlExcelClone)).EndInit();
			this.tabImport.ResumeLayout(false);
			this.tpTasks.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtlTaskCustProperty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpoWrenchCustomLinkTaskCombo)).EndInit();
			this.tpDocs.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtlDocumentCustomPropeties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpoWrenchCustomLinkDocCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtlDocumentPropeties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpoWrenchLinkDocCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtlDocExcelClone)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Button Click Events
		//==================================
		// This is an event for doing automatic mapping based on a predefined logic
		//==================================
		private void btnAutoLink_Click(object sender, System.EventArgs e)
		{
			// EXCEL_PART_COLUMNS and EXCEL_DOC_COLUMNS are only filled after a document start
			// column is chosen, so auto-linking stops here without one.
			if(cboExcelColumns.SelectedIndex<0)
			{
				MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_7766"),2100000,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			oTools.Msg("Mapping links..."); 
			Cursor.Current = Cursors.WaitCursor;			
			try
			{
				// Pass 1 works on the part tables and pass 2 on the document tables; the table
				// names are built from the pass number.
				for(int i=1;i<=2;i++)
				{
					DataRow[] oDrCloneSearch;
					// Works on a copy, so blanking a matched caption does not change the visible
					// list. This lets each Excel column be claimed only once: if two fields are
					// both captioned "Cost", the first gets the column and the second finds an
					// empty caption and stays unlinked.
					DataTable oDtCloneExcelColumns = oDsExcelClone.Tables["EXCEL_" + (i==1?"PART":"DOC") + "_COLUMNS"].Copy();
					// Makes the caption match ignore case, so a heading "part status" links to the
					// field "Part Status".
					oDtCloneExcelColumns.CaseSensitive=false;
					foreach(DataRow oAttrRow in oDsExcelClone.Tables["WRENCH_" + (i==1?"PART":"DOC") + "_TABLE"].Rows)
					{
						try
						{
							// Clears any earlier link first, so fields without a matching heading
							// end up unlinked rather than keeping an old number.
							oAttrRow["LINK"] = System.DBNull.Value;
							// Compares trimmed captions exactly and doubles single quotes for the
							// filter syntax. Mandatory captions carry a ":*" suffix, so "Part
							// Number:*" only links to a heading written with that suffix.
							oDrCloneSearch = oDtCloneExcelColumns.Select("TRIM(EXCEL_COLUMN_CAPTION) = '" + oAttrRow["CAPTION"].ToString().Trim().Replace("'","''") + "'");
							if(oDrCloneSearch.Length>0)
							{
								// LINK takes the 1-based sheet column number (SL_NO), the same
								// value the link combos offer.
								oAttrRow["LINK"]=oDrCloneSearch[0]["SL_NO"];
								oDrCloneSearch[0]["EXCEL_COLUMN_CAPTION"]="";
							}
							else if(oDrCloneSearch.Length>0)
							{
								oAttrRow["LINK"]=oDrCloneSearch[0]["SL_NO"];
							}
						}
						catch{}
					}
				}
				// Commits the new links in every table of the dataset, so the bound tree lists
				// show them as current values.
				oDsExcelClone.AcceptChanges();
			}
			catch
			{
				//To handle any crashes due to invalid data in collection
			}
			oTools.Msg();
			Cursor.Current = Cursors.Default;			
		}
		//----------------------------------------------------------------------------------
		//
		//==================================
		//This method fires when the SAVE LINK button is clicked
		//==================================
		private void btnSaveLink_Click(object sender, System.EventArgs e)
		{
			Int32 iReturn = -1;
			int i = -1;
			String sTS=string.Empty,sTSOra=string.Empty;
			String sErr=string.Empty;
			
			// A link is only meaningful against a loaded sheet, so a file must be selected first.
			if(txtExcelFilePath.Text.Trim()==string.Empty)
			{
				MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3231"),2100001,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information); 
				return;
			}
			else if(oDsLinks==null && !FillLinksCombo())
			{
				MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1730"),2100002,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}

			// The start column is stored as DOC_START_COL, so it must be chosen before saving.
			if(cboExcelColumns.SelectedIndex<=-1)
			{
				MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3630"),2100003,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				cboExcelColumns.Focus(); 
				return;
			}

			// The name is rewritten through oTools.CompileSQL, and the rewritten text is what is
			// checked, compared and stored.
			txtLinkName.Text = oTools.CompileSQL(txtLinkName.Text.Trim());
			
			if(oTools.CompileSQL(txtLinkName.Text).Trim()==string.Empty)
			{
				MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3623"),2100004,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				txtLinkName.Focus(); 
				return;
			}

			// Rejects a name already in the saved list, comparing trimmed LINK_NAME values with
			// the current name.
			foreach(DataRowView oDrv in cboLinksSaved.Items)
			{
				if(oDrv["LINK_NAME"].ToString().Trim()==txtLinkName.Text)
				{
					MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_7825"),2100005,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
					txtLinkName.Focus();
					return;
				}
			}
			
			try
			{
				oTools.Msg("Collecting data...");
				Cursor.Current=Cursors.WaitCursor; 
				
				//----------------------------------------
				//Getting the current date from database
				//----------------------------------------
				 i = oTools.GetDate(ref sTSOra, ref sTS);
				// sTSOra, filled by GetDate, becomes CREATED_ON in the header row.
				if(i==-1) throw new Exception(oTools.GetMessage("Fetching current date failed at server...",2100006,true));
				//----------------------------------------
				
				//----------------------------------------
				// Retriving maximum link_id and adding 1.'
				//---------------------------------------- 
				Int32 iMaxCode=GetMaxID();
				// GetMaxID returns 0 on failure, and an id of 0 or less aborts the save before
				// anything is written.
				if(iMaxCode<=0)
					throw new Exception(oTools.GetMessage("Creating identification for this link failed at server...",2100007,true)); 
				//----------------------------------------
				
				//--------------------------------
				//Persisting...
				//--------------------------------     
				
				ArrayList oUpdateColl=new ArrayList();
				
                // The header row stores the combo's 0-based index as DOC_START_COL, which
                // btnLinkLoad_Click later sets back as the selected index.
                oUpdateColl.Add("INSERT INTO PART_IMPORT_LINK_HDR(LINK_ID,LINK_NAME,CREATED_ON,CREATED_BY,DOC_START_COL) VALUES(" + iMaxCode+",'"+oTools.CompileSQL(txtLinkName.Text)+"','"+sTSOra+"','"+oTools.CompileSQL(oTools.LoginName)+"',"+cboExcelColumns.SelectedIndex+")");

				// Only linked fields get a detail row. TYPE 0 marks part fields and 1 marks
				// document fields, and WRENCH_FIELD keeps the suffixed key. For example, a part
				// number linked to column 3 gives (id,'PART_NO\W',3,0).
				foreach(DataRow oDr in oDsExcelClone.Tables["WRENCH_PART_TABLE"].Rows)
				{
					if(oDr["LINK"]!=System.DBNull.Value && int.Parse(oDr["LINK"].ToString()) > 0)
					{
						oUpdateColl.Add("INSERT INTO PART_IMPORT_LINK_DTL(LINK_ID,WRENCH_FIELD,EXCEL_COLUMN,TYPE) VALUES(" + iMaxCode +",'" + oTools.CompileSQL(oDr["FIELD_NAME"].ToString()) + "'," + oDr["LINK"] + ",0)");
					}
				}
				foreach(DataRow oDr in oDsExcelClone.Tables["WRENCH_DOC_TABLE"].Rows)
				{
					if(oDr["LINK"]!=System.DBNull.Value && int.Parse(oDr["LINK"].ToString()) > 0)
					{
						oUpdateColl.Add("INSERT INTO PART_IMPORT_LINK_DTL(LINK_ID,WRENCH_FIELD,EXCEL_COLUMN,TYPE) VALUES(" + iMaxCode +",'" + oTools.CompileSQL(oDr["FIELD_NAME"].ToString()) + "'," + oDr["LINK"] + ",1)");
					}
				}
				
				// ExecuteSQL takes a string array, so the collected statements are copied into
				// one, header first and then the details.
				string[] sUpdateString = new string[oUpdateColl.Count];
				for(int ii=0; ii<oUpdateColl.Count; ii++)
					sUpdateString[ii]=oUpdateColl[ii].ToString().Trim();
				
				String[] pErr=null;
				iReturn=oTools.ExecuteSQL(oTools.Native,sUpdateString,ref pErr,ref sErr);
				
				// Only -1 is treated as a failure here; the header and detail statements go to
				// ExecuteSQL in one call.
				if(iReturn == -1) //If execution falied due to local problems
					throw new Exception(oTools.GetMessage("Saving the link information failed..." + "\n\n" + sErr ,2100008,true));
				
				
				//--------------------------------
				//Reflecting changes in the Combo
				//-------------------------------- 
				if(oDsLinks != null)
				{
					// The new link is added to the bound table locally instead of reloading from
					// the database, so the combo shows it at once.
					DataRow oTemp=oDsLinks.Tables[0].NewRow();
					oTemp["LINK_NAME"]=txtLinkName.Text;
					oTemp["LINK_ID"]=iMaxCode;
					oTemp["DOC_START_COL"]=cboExcelColumns.SelectedIndex; 
					oDsLinks.Tables[0].Rows.Add(oTemp);
					oDsLinks.Tables[0].AcceptChanges(); 
				}
				if(oDsLinks!=null && oDsLinks.Tables.Count>0 && oDsLinks.Tables[0].Rows.Count>=1)
					EnbleDisableButton(); 
				// Clearing the name raises txtLinkName_TextChanged, which disables the save button
				// until a new name is typed.
				txtLinkName.Text="";
				
			}
			catch(Exception err)
			{
				try
				{
					oTools.ErrorLog(err.ToString(),err.Message,"",this.Name,"PartMaster");
				}	
				catch{} 
				
				oTools.Msg();
				Cursor.Current=Cursors.Default;
				MessageBox.Show(err.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);	
				return;
			}
			oTools.Msg();
			Cursor.Current=Cursors.Default;
			
			MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1935"),2100009,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information); 
		}
		//----------------------------------------------------------------------------------

		//----------------------------------------------------------------------------------
		private void RepositaryCombo_Focused(object sender, System.EventArgs e)
		{
			// Opens the dropdown as soon as a link cell editor gets focus, so one click picks a
			// column number. The sender is cast with 'as' to the DevExpress combo edit.
			DevExpress.XtraEditors.ComboBoxEdit oCbo=sender as DevExpress.XtraEditors.ComboBoxEdit;
			oCbo.ShowPopup(); 
		}
		//----------------------------------------------------------------------------------

		//==================================
		// This event fires when the LINK_LOAD is clicked
		//==================================
		private void btnLinkLoad_Click(object sender, System.EventArgs e)
		{
			int iDocStartCol;
			bool blRetVal=false;
			string sErr=string.Empty;
			string[] asTableNames={"PART_IMPORT_LINK_DTL"};
			String[][] asColumnNames = {new String[] {"WRENCH_FIELD","EXCEL_COLUMN","TYPE"}};
			DataSet oDsLink=null;

			if(cboLinksSaved.SelectedIndex<=-1)
			{
				MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3235"),2100010,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information); 
				return;
			}
			// Detail rows are filtered by the LINK_ID of the selected saved link.
			string[] asQualifiers={"LINK_ID=" + ((DataRowView)cboLinksSaved.SelectedItem)["LINK_ID"]};
			if(SelectGeneric(asColumnNames,asTableNames,asQualifiers,ref oDsLink,ref sErr) && oDsLink.Tables[0] != null)
			{
				try
				{ 
					// A saved link records where documents began; the current sheet must have at
					// least that many columns plus one. For example, DOC_START_COL 5 needs 6 items
					// in cboExcelColumns.
					iDocStartCol = int.Parse(((DataRowView)cboLinksSaved.SelectedItem)["DOC_START_COL"].ToString());
					if(cboExcelColumns.Items.Count<iDocStartCol + 1)
					{
						MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1863"),2100011,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
						return;
					}
					oTools.Msg("Mapping links..."); 
					Cursor.Current = Cursors.WaitCursor;
					
					// Links are cleared before the start column is set. Changing the index raises
					// SelectedIndexChanged, which rebuilds the column tables and clears links
					// again, so saved values are only applied after that rebuild.
					ClearLinks();
					cboExcelColumns.SelectedIndex = iDocStartCol;

					// Part links are applied only when they fall within the part-side columns.
					// With a start index of 4, the part columns are 1 to 4 and the document
					// columns begin at 5.
					oDsLink.Tables[0].DefaultView.RowFilter = "TYPE = 0"; //For Tasks
					foreach(DataRow oDr in oDsLink.Tables[0].DefaultView.ToTable().Rows)
					{
						if(oDr["EXCEL_COLUMN"]!=System.DBNull.Value && int.Parse(oDr["EXCEL_COLUMN"].ToString()) <= xtlExcelClone.Nodes.Count )
						{
							// Rows are found by their FIELD_NAME key. A saved field missing from
							// the table makes Find return null, and the exception ends the mapping
							// at that row, with the catch below keeping the links already set.
							oDsExcelClone.Tables["WRENCH_PART_TABLE"].Rows.Find(oDr["WRENCH_FIELD"])["LINK"] = oDr["EXCEL_COLUMN"];
						}
					}
					
					oDsLink.Tables[0].DefaultView.RowFilter = "TYPE = 1"; //For Docs
					foreach(DataRow oDr in oDsLink.Tables[0].DefaultView.ToTable().Rows)
					{
						// Document links must be above the part column count and no higher than
						// the part and document counts together, which is the range of SL_NO
						// values in EXCEL_DOC_COLUMNS.
						if(oDr["EXCEL_COLUMN"]!=System.DBNull.Value && int.Parse(oDr["EXCEL_COLUMN"].ToString()) > xtlExcelClone.Nodes.Count && int.Parse(oDr["EXCEL_COLUMN"].ToString()) <= xtlExcelClone.Nodes.Count + xtlDocExcelClone.Nodes.Count)
						{
							oDsExcelClone.Tables["WRENCH_DOC_TABLE"].Rows.Find(oDr["WRENCH_FIELD"])["LINK"] = oDr["EXCEL_COLUMN"]; 
						}
					}
					oDsExcelClone.AcceptChanges();
				}
				catch
				{
					//To handle any crashes due to invalid data in collection
				}
 
				oTools.Msg();
				Cursor.Current = Cursors.Default;
			}
		}
		//----------------------------------------------------------------------------------

		//==================================
		// This method Exits from the Bulk Import by univesal event handler "btnClose_Click"
		//==================================
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		//----------------------------------------------------------------------------------

		private void btnSearchOrderType_Click(object sender, System.EventArgs e)
		{
			frmSelectOrderType oO=new frmSelectOrderType();
			oO.ShowDialog();
		}

		//==================================
		// This method Lets the user selct a Excel file to import 
		//==================================
		private void btnSelectXLSfile_Click(object sender, System.EventArgs e)
		{
			string sExcelTemplate = sEmptyString ;
			try
			{
				// Choosing a new file drops any saved-link selection and typed link name, since
				// they were chosen against the previous sheet.
				this.cboLinksSaved.SelectedIndex = -1;
				this.txtLinkName.Text = string.Empty ;
				
				if(this.iIsTemplate == 1)
				{
					// GetTemplate returns an empty string on failure, and the path is shown only
					// when the template also loads.
					sExcelTemplate = GetTemplate();
					oTools.Msg("Loading Data...");
					Cursor.Current=Cursors.WaitCursor;
											 
					if((!(sExcelTemplate.Trim().Equals(string.Empty))) && InitializeExcelClone(sExcelTemplate))
					{
						txtExcelFilePath.Text = sExcelTemplate;
					}
				}					
				else if(this.iIsTemplate == 0)
				{ 
					// Only .xls files are offered, matching the Excel 8.0 extended property used
					// in InitializeExcelClone.
					ofdExcel.Filter="Excel Files|*.xls";
					if(ofdExcel.ShowDialog(this) != DialogResult.Cancel)
					{
						oTools.Msg("Loading Data...");
						Cursor.Current=Cursors.WaitCursor;
						if(!ofdExcel.FileName.Trim().Equals(string.Empty))
						{
							string sIsWritable="";
							// The file is checked for write access before loading; when it is open
							// elsewhere or read-only, the thrown message is shown by the catch
							// below.
							if(!oTools.CanWrite(ofdExcel.FileName.Trim(),ref sIsWritable))
								throw new Exception("Bulk Import operation aborted!" + "\n" + "The selected file is opened outsite wrench or READ-ONLY. Close the file and try again."); 
						}
						if(InitializeExcelClone(ofdExcel.FileName.Trim()))
						{ 
							// The path text is set only after a successful load, and
							// EnbleDisableButton relies on it to enable loading a saved link.
							txtExcelFilePath.Text = ofdExcel.FileName.Trim();
						}
					}
				}
			}
			catch(Exception oEx)
			{
				try
				{
					oTools.ErrorLog(oEx.ToString(),oEx.Message,"",this.Name,"PartMaster");
				}	
				catch{}      
				MessageBox.Show(oEx.Message ,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			finally
			{
				// Runs on success, failure and cancel alike, so the status text and wait cursor
				// are always reset.
				oTools.Msg();
				Cursor.Current = Cursors.Default; 	
			}
		}
		//----------------------------------------------------------------------------------

		//==================================
		// Things to be done when the Import button is clicked 
		//==================================
		private void btnImportToWrench_Click(object sender, System.EventArgs e)
		{
			// Part links are checked before document links, and each check shows its own message
			// and stops the import.
			if(!ValidateTaskFields()) return; //For Tasks
			if(!ValidateDocFields()) return; //For Documents

			// The editing form works on this form's dataset by reference. Its valid-import event
			// is forwarded through EventHandler_EventValidImport, which hides and closes this
			// form.
			oExcelEdit = new frmExcelPartEdit(ref oTools , ref oDsExcelClone);
			oExcelEdit.EventValidImport += new EventHandlerForExcelImport(this.EventHandler_EventValidImport);
			oExcelEdit.ShowDialog();
		}
		//----------------------------------------------------------------------------------

		private void btnLinkDelete_Click(object sender, System.EventArgs e)
		{
			int iReturn = -1;												
			String sErr=sEmptyString;
			String[] psTempTables;
			String[] pErr=null;

			if(cboLinksSaved.SelectedIndex<=-1)
			{
				MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3234"),2100012,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}	

			// Asks for confirmation with No as the default button, and shows the link name being
			// removed.
			if(MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_180"),2100013,false) + "\n\n Link Name : " + ((DataRowView)cboLinksSaved.SelectedItem)["LINK_NAME"].ToString().Trim() ,oTools.ApplicationName,MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) == DialogResult.No) 
			{
				return;
			}
			// Detail rows are deleted before their header, both for the selected LINK_ID.
			psTempTables = new String[] {"DELETE FROM PART_IMPORT_LINK_DTL WHERE LINK_ID = " + ((DataRowView)cboLinksSaved.SelectedItem)["LINK_ID"],"DELETE FROM PART_IMPORT_LINK_HDR WHERE LINK_ID = " + ((DataRowView)cboLinksSaved.SelectedItem)["LINK_ID"]};
			iReturn=oTools.ExecuteSQL(oTools.Native,psTempTables,ref pErr,ref sErr);
			// Any result below 1 counts as a failure here, and the error text is appended to the
			// message.
			if(iReturn < 1)
			{
				MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_698"),2100014,true) + "\n\n" + sErr,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
			}			
			else
			{
				((DataRowView)cboLinksSaved.SelectedItem).Row.Delete(); 
				// Deleting the bound row and accepting the change removes the link from
				// cboLinksSaved.
				oDsLinks.AcceptChanges();
				txtLinkName.Text = ""; 
			}
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion

		//----------------------------------------------------------------------------------
		private void xtlCustProperty_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
		{
			// Handles both part trees, which share WRENCH_PART_TABLE, and keeps each Excel column
			// linked to at most one field.
			if(e.Node==null) return;
			if(e.Column.FieldName=="LINK")
			{
				DataRow oDrChild=null;
				DataTable oDtAttr=null;
				// Looks up the Excel-side node whose SL_NO equals the chosen column number, so it
				// can be highlighted afterwards.
				DevExpress.XtraTreeList.Nodes.TreeListNode oTlnToMark = xtlExcelClone.FindNodeByFieldValue("SL_NO",e.Value);
				oDtAttr = oDsExcelClone.Tables["WRENCH_PART_TABLE"];
				oDrChild = oDtAttr.Rows.Find(e.Node["FIELD_NAME"]);
				// Clears any other row holding the same LINK as the edited row. For example, if
				// Part Number holds 3 and the user sets Cost to 3, Part Number becomes unlinked.
				foreach(DataRow oDr in oDtAttr.Rows)
				{
					if(oDr==oDrChild || oDr["LINK"]==System.DBNull.Value)
						continue;
					
					if(oDr["LINK"].Equals(oDrChild["LINK"]))
						oDr["LINK"]=System.DBNull.Value;
				}
				oDsExcelClone.AcceptChanges();
				
				// Selects and focuses the linked Excel column in the left list, showing which
				// heading was picked.
				if(oTlnToMark != null) 
				{
					oTlnToMark.Selected=true;
					xtlExcelClone.FocusedNode=oTlnToMark; 
					xtlExcelClone.SetFocusedNode(oTlnToMark); 
				}
			}
		}
		//----------------------------------------------------------------------------------
		private void xtlDocumentPropeties_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
		{
			// Same rule as the part handler, applied to WRENCH_DOC_TABLE and the document column
			// list.
			if(e.Node==null) return;
			if(e.Column.FieldName=="LINK")
			{
				DataRow oDrChild=null;
				DataTable oDtAttr=null;
				DevExpress.XtraTreeList.Nodes.TreeListNode oTlnToMark = xtlDocExcelClone.FindNodeByFieldValue("SL_NO",e.Value);
				oDtAttr = oDsExcelClone.Tables["WRENCH_DOC_TABLE"];
				oDrChild = oDtAttr.Rows.Find(e.Node["FIELD_NAME"]);
				foreach(DataRow oDr in oDtAttr.Rows)
				{
					if(oDr==oDrChild || oDr["LINK"]==System.DBNull.Value)
						continue;
					
					if(oDr["LINK"].Equals(oDrChild["LINK"]))
						oDr["LINK"]=System.DBNull.Value;
				}
				oDsExcelClone.AcceptChanges();
				
				if(oTlnToMark != null) 
				{
					oTlnToMark.Selected=true;
					xtlDocExcelClone.FocusedNode=oTlnToMark; 
					xtlDocExcelClone.SetFocusedNode(oTlnToMark); 
				}
			}
		}
		//----------------------------------------------------------------------------------
		private void Linkable_TreeList_KeyDown(object sender, KeyEventArgs e)
		{
			// Shared by all four linkable trees: the Delete key unlinks the first selected node.
			// Each tree's DataSource is a DataView, so the row is reached through the view's
			// table.
			if(e.KeyCode == Keys.Delete)
			{
				DataRowView oDr=null;
				DevExpress.XtraTreeList.TreeList oTl=sender as DevExpress.XtraTreeList.TreeList;
				try
				{					
					if(oTl==null || oTl.Selection.Count<=0)
						return;
					oDr=oTl.GetDataRecordByNode(oTl.Selection[0]) as DataRowView;
					if(oDr==null)
						return;
					// Only LINK is cleared; the field row itself stays in the table.
					oDr.Row["LINK"]=System.DBNull.Value;
					(oTl.DataSource as DataView).Table.AcceptChanges();
					oTl.Refresh();
				}
				catch{}
			}
		}
		//----------------------------------------------------------------------------------
		#region Methods

		private void cboExcelColumns_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the document start column rebuilds both column tables and clears all
			// existing links.
			InitializeFieldMapping();
			return;
		}
		//------------------------------------------------------------------------------------------------------
		/// <summary>
		/// Template is to be selected from list of templates
		/// </summary>
		/// <returns></returns>
		private string GetTemplate()
		{
			bool iResult; int iReturn = -1;int iTemplateID=-1;
			string sErrorDescription=sEmptyString;
			string sTemplateFileName,sTemplateFilePath=sEmptyString;
			DataSet oDataSet = null;
			
			try
			{
				// Only the first template row returned is used; a -1 result gives an empty path.
				iReturn = oSearch.Get_NonMappedTemplates(ref oDataSet,ref sErrorDescription); 
				if(iReturn == -1) return sEmptyString ;
				iResult=int.TryParse(oDataSet.Tables[0].Rows[0]["FILE_ID"].ToString(),out iTemplateID);
				if(!iResult) return sEmptyString ;
							
				sTemplateFileName = oDataSet.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString().Trim();
				// The template is copied into the temp folder under its original file name, and
				// that local path is returned.
				sTemplateFilePath = Path.GetTempPath() + "\\" + sTemplateFileName ; 
						
				iReturn = oDocTools.Copy_File(iTemplateID,ref sTemplateFilePath,ref sErrorDescription);
				if(iReturn == -1)
				{
					MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_616"),2100015,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
					return  sEmptyString ;				
				}
			}
			catch
			{
			}
			return sTemplateFilePath ;
		}
		//------------------------------------------------------------------------------------------------------
		/// <summary>
		/// Thi function initialises the Excel Clone and Prepares Wrench For Excel Attributes.
		/// </summary>
		/// <param name="vsExcelFileName"></param>
		/// <returns></returns>
		private bool InitializeExcelClone(String vsExcelFileName)
		{
			// Requires oDsExcelClone to exist; LoadWrenchTable runs on first show, before a file
			// can be chosen.
			cboExcelColumns.Items.Clear(); 
			try
			{
				// The previous sheet table is removed so that Fill creates a fresh EXCEL_SHEET
				// with this file's columns.
				if(oDsExcelClone.Tables["EXCEL_SHEET"] != null) oDsExcelClone.Tables.Remove(oDsExcelClone.Tables["EXCEL_SHEET"]); 
				//------------------------------------------------
				//Making Connections to Excel File
				//------------------------------------------------
				oOledbExcelConnection = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0;Data Source=" 
					+ vsExcelFileName + ";Extended Properties=\"Excel 8.0;HDR=NO;IMEX=1;\"");
				try 
				{
					Microsoft.Win32.RegistryKey officeKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Microsoft.ACE.OLEDB.12.0");
					if( officeKey != null)
					{
						oOledbExcelConnection = new OleDbConnection("provider=Microsoft.ACE.OLEDB.12.0;Data Source=" 
							+ vsExcelFileName + ";Extended Properties=\"Excel 8.0;HDR=NO;IMEX=1;\"");
					}
					else
					{
						officeKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\JET\\4.0\\Engines\\Excel");
						if( officeKey != null)
						{
							oOledbExcelConnection = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0;Data Source=" 
								+ vsExcelFileName + ";Extended Properties=\"Excel 8.0;HDR=NO;IMEX=1;\"");
						}
					}
				} 
				catch(Exception)
				{
					oOledbExcelConnection = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0;Data Source=" 
						+ vsExcelFileName + ";Extended Properties=\"Excel 8.0;HDR=NO;IMEX=1;\"");
				}
				oOledbExcelConnection.Open();
				try 
				{
					CExcelConnectionDetails oExcelConnectionDetails = new CExcelConnectionDetails(ref oOledbExcelConnection);
					// Reads the first sheet named by the schema. If that fails (for example, an
					// empty name from CExcelConnectionDetails), it retries with [Sheet1$].
					oOledbExcelAdapter = new OleDbDataAdapter("SELECT * FROM " + oExcelConnectionDetails.FirstSheetName , oOledbExcelConnection);
					oOledbExcelAdapter.Fill(oDsExcelClone,"EXCEL_SHEET");
				}
				catch
				{
					oOledbExcelAdapter = new OleDbDataAdapter("SELECT * FROM [Sheet1$]" , oOledbExcelConnection);
					oOledbExcelAdapter.Fill(oDsExcelClone,"EXCEL_SHEET");
				}
				//Logic to Assign the Header from Excel and removing Blank Columns
				for(Int32 iCtr=0; iCtr< oDsExcelClone.Tables["EXCEL_SHEET"].Columns.Count; iCtr ++)
				{
					if(oDsExcelClone.Tables["EXCEL_SHEET"].Rows[0][iCtr].ToString().Trim()!="")//This checks Header ColumnName should not be Blank
					{//Set Header Column Names from Excel File First row Fields
						oDsExcelClone.Tables["EXCEL_SHEET"].Columns[iCtr].Caption=oDsExcelClone.Tables["EXCEL_SHEET"].Rows[0][iCtr].ToString().Trim() ; 
					} 
					else
					{//If Header is  Blank the remove that column.	
						oDsExcelClone.Tables["EXCEL_SHEET"].Columns.Remove(oDsExcelClone.Tables["EXCEL_SHEET"].Columns[iCtr]);
						// Because removed columns shift the others, ordinals and the SL_NO numbers
						// built from them count only the kept columns.
						iCtr -- ; //Reseting the Collection Counter
					}
				}
				oDsExcelClone.Tables["EXCEL_SHEET"].AcceptChanges();
				// The heading row is removed once its values have become captions, leaving only
				// data rows.
				oDsExcelClone.Tables["EXCEL_SHEET"].Rows.RemoveAt(0); 
				foreach(DataColumn oDc in oDsExcelClone.Tables["EXCEL_SHEET"].Columns)
				{
					cboExcelColumns.Items.Add(oDc.Caption);
				} 
				//------------------------------------------------
				//Initializing Mapping Columns cLONES (EXCEL COLUMNS/WRENCH PROPERTIES)
				//------------------------------------------------ 
				
				//---Part Tasks---
				DataTable oDtWrenchSheetExcelColumns = oDsExcelClone.Tables["EXCEL_PART_COLUMNS"]; //cloning the data strcutrue of the Excel file to mpa
				// The part column table is created once with SL_NO as its key and emptied on later
				// loads; InitializeFieldMapping fills it.
				if(oDtWrenchSheetExcelColumns==null)
				{
					oDtWrenchSheetExcelColumns = oDsExcelClone.Tables.Add();
					oDtWrenchSheetExcelColumns.TableName = "EXCEL_PART_COLUMNS";
					oDtWrenchSheetExcelColumns.Columns.Add(new DataColumn("SL_NO",typeof(int)));
					oDtWrenchSheetExcelColumns.Columns.Add(new DataColumn("EXCEL_COLUMN_NAME",typeof(string)));
					oDtWrenchSheetExcelColumns.Columns.Add(new DataColumn("EXCEL_COLUMN_CAPTION",typeof(string)));
					oDtWrenchSheetExcelColumns.PrimaryKey= new DataColumn[]{oDtWrenchSheetExcelColumns.Columns["SL_NO"]};
				}
				else
				{
					oDtWrenchSheetExcelColumns.Rows.Clear();
				}
				//---Docs---
				DataTable oDtWrenchSheetDocColumns = oDsExcelClone.Tables["EXCEL_DOC_COLUMNS"]; //cloning the data strcutrue of the Excel file to mpa
				// The document column table follows the same create-once, clear-later rule.
				if(oDtWrenchSheetDocColumns==null)
				{
					oDtWrenchSheetDocColumns = oDsExcelClone.Tables.Add();
					oDtWrenchSheetDocColumns.TableName = "EXCEL_DOC_COLUMNS";
					oDtWrenchSheetDocColumns.Columns.Add(new DataColumn("SL_NO",typeof(int)));
					oDtWrenchSheetDocColumns.Columns.Add(new DataColumn("EXCEL_COLUMN_NAME",typeof(string)));
					oDtWrenchSheetDocColumns.Columns.Add(new DataColumn("EXCEL_COLUMN_CAPTION",typeof(string)));
					oDtWrenchSheetDocColumns.PrimaryKey= new DataColumn[]{oDtWrenchSheetDocColumns.Columns["SL_NO"]};
				}
				else
				{
					oDtWrenchSheetDocColumns.Rows.Clear();
				}
				 
				// The sheet data now lives in the dataset, so the connection is no longer needed.
				oOledbExcelConnection.Close();

				ClearLinks();
				// Links and the start column are reset because they referred to the previous
				// sheet's columns.
				cboExcelColumns.SelectedIndex = -1; 
			}
			catch(Exception oEx)
			{  
				try
				{
					// Closes a connection left open by a failure partway through loading.
					if (!(oOledbExcelConnection.State == ConnectionState.Closed)) 
					oOledbExcelConnection.Close();
				}
				catch{}
				MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1091"),2100018,true) + "\n\n"+ oEx.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}
			return true;
		}
		//------------------------------------------------------------------------------------------------------
		private void ClearLinks()
		{
			// Does nothing before LoadWrenchTable has built the dataset; afterwards it unlinks
			// every field in both field tables.
			if(oDsExcelClone==null || oDsExcelClone.Tables.Count<=0) return;
			for(int iDocPart = 1;iDocPart <=2;iDocPart++)
			{
				DataTable oDtWrenchAttributes = oDsExcelClone.Tables["WRENCH_" + (iDocPart==1?"PART":"DOC") + "_TABLE"] ; 
				if(oDtWrenchAttributes!=null) 
				{
					foreach(DataRow oDr in oDtWrenchAttributes.Rows)
					{//Set each attribute's LINK property to NULL
						oDr["LINK"]= System.DBNull.Value;
					}
				}
			}
			oDsExcelClone.AcceptChanges();
		}
		//------------------------------------------------------------------------------------------------------
		/// <summary>
		/// Populates the WrenchSheetExceColumns with a combination of Excel Column and Empty Value
		/// </summary> 
		/// <returns></returns>
		private bool InitializeFieldMapping()
		{
			try
			{
				Cursor.Current=Cursors.WaitCursor;
				oTools.Msg("Processing Columns...");
				// All four combos and both column tables are emptied first, so nothing from an
				// earlier start column remains.
				rpoWrenchLinkTaskCombo.Items.Clear();
                rpoWrenchCustomLinkTaskCombo.Items.Clear(); 
				rpoWrenchLinkDocCombo.Items.Clear(); 
				rpoWrenchCustomLinkDocCombo.Items.Clear(); 
				DataRow oDrExcelColumnRow;
				DataTable oDtExcelPartColumn = oDsExcelClone.Tables["EXCEL_PART_COLUMNS"];
				DataTable oDtExcelDocColumn = oDsExcelClone.Tables["EXCEL_DOC_COLUMNS"];
				oDtExcelPartColumn.Rows.Clear(); 
				oDtExcelDocColumn.Rows.Clear(); 
				ClearLinks();
				
				// With no start column chosen the column lists stay empty and auto-link is
				// disabled; this still counts as success.
				if(cboExcelColumns.SelectedIndex < 0)
				{
					btnAutoLink.Enabled = false ;
					return true;
				}
				else
				{
					btnAutoLink.Enabled = true ; 
				}
				btnImportToWrench.Enabled = true ;
				// Save is enabled only when a link name is already typed; otherwise
				// txtLinkName_TextChanged enables it later.
				if(!txtLinkName.Text.ToString().Trim().Equals("")) btnSaveLink.Enabled = true ;
				foreach(DataColumn oDc in oDsExcelClone.Tables["EXCEL_SHEET"].Columns)
				{
					// Columns before the selected index go to the part side. With sheet ordinals 0
					// to 5 and index 4, parts get SL_NO 1 to 4.
					if(oDc.Ordinal >= cboExcelColumns.SelectedIndex) break;
					oDrExcelColumnRow = oDtExcelPartColumn.NewRow();
					oDrExcelColumnRow["SL_NO"] = oDc.Ordinal + 1;
                    rpoWrenchLinkTaskCombo.Items.Add(int.Parse(oDrExcelColumnRow["SL_NO"].ToString()));
                    rpoWrenchCustomLinkTaskCombo.Items.Add(int.Parse(oDrExcelColumnRow["SL_NO"].ToString()));
					oDrExcelColumnRow["EXCEL_COLUMN_NAME"] = oDc.ColumnName ;
					oDrExcelColumnRow["EXCEL_COLUMN_CAPTION"] = oDc.Caption;
					oDtExcelPartColumn.Rows.Add(oDrExcelColumnRow);
				}
				foreach(DataColumn oDc in oDsExcelClone.Tables["EXCEL_SHEET"].Columns)
				{
					// Columns from the selected index on go to the document side; in the same
					// example documents get SL_NO 5 and 6.
					if(oDc.Ordinal < cboExcelColumns.SelectedIndex) continue;
					oDrExcelColumnRow = oDtExcelDocColumn.NewRow();
					oDrExcelColumnRow["SL_NO"] = oDc.Ordinal + 1;
					rpoWrenchLinkDocCombo.Items.Add(int.Parse(oDrExcelColumnRow["SL_NO"].ToString()));
					rpoWrenchCustomLinkDocCombo.Items.Add(int.Parse(oDrExcelColumnRow["SL_NO"].ToString()));
					oDrExcelColumnRow["EXCEL_COLUMN_NAME"] = oDc.ColumnName ;
					oDrExcelColumnRow["EXCEL_COLUMN_CAPTION"] = oDc.Caption;
					oDtExcelDocColumn.Rows.Add(oDrExcelColumnRow);
				}
				oDsExcelClone.AcceptChanges();
				// Binding the views shows both column lists, and the first node of each is
				// preselected.
				xtlExcelClone.DataSource=oDsExcelClone.Tables["EXCEL_PART_COLUMNS"].DefaultView;
				xtlExcelClone.KeyFieldName="SL_No"; 
				if(xtlExcelClone.Nodes.Count>0) xtlExcelClone.Nodes.FirstNode.Selected=true;
				xtlDocExcelClone.DataSource=oDsExcelClone.Tables["EXCEL_DOC_COLUMNS"].DefaultView;
				xtlDocExcelClone.KeyFieldName="SL_No"; 
				if(xtlDocExcelClone.Nodes.Count>0) xtlDocExcelClone.Nodes.FirstNode.Selected=true;
				return true;
			}
			catch(Exception oEx)
			{
				try
				{
					oTools.ErrorLog(oEx.ToString(),oEx.Message,"",this.Name,"PartMaster");
				}	
				catch{}
				
				MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1735") + oEx.Message,2100019,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}	
			finally
			{
				Cursor.Current=Cursors.Default;
				oTools.Msg();
			}		
		}
		//------------------------------------------------------------------------------------------------------
		private int GetCustomProperty(ref DataSet oDsCustomChar,ref string rsErr)
		{
			int iRetVal = -1;
			string sTS = string.Empty;
			string [] sSQL = new string[2];
			try
			{
				oDsCustomChar = new DataSet();
				// Result table 0 (OBJ_TYPE=2) is appended to the part fields and table 1
				// (OBJ_TYPE=0) to the document fields in LoadWrenchTable. Only characteristics
				// with a FIELD_NAME are returned, ordered by name.
				sSQL[0] = "*,"
					+ "SELECT DISTINCT CHAR_NAME ,CM.CHAR_ID,CM.FIELD_NAME,CM.TABLE_ID,CM.IS_MANDATORY "
					+ " FROM CUSTOM_OBJ_TYPE_CLASS_LINK CL"
					+ " LEFT JOIN CUSTOM_CLASS_CHAR_MSTR CLC " 
					+ " ON CL.CLASS_ID=CLC.CLASS_ID"
					+ " LEFT JOIN CUSTOM_CHAR_MSTR CM"
					+ " ON CLC.CHAR_ID=CM.CHAR_ID"
					+ " WHERE CL.OBJ_TYPE=2 AND CM.FIELD_NAME IS NOT NULL"
					+ " ORDER BY CHAR_NAME";
				sSQL[1] = "*,"
					+ "SELECT DISTINCT CHAR_NAME ,CM.CHAR_ID,CM.FIELD_NAME,CM.TABLE_ID,CM.IS_MANDATORY  "
					+ " FROM CUSTOM_OBJ_TYPE_CLASS_LINK CL"
					+ " LEFT JOIN CUSTOM_CLASS_CHAR_MSTR CLC " 
					+ " ON CL.CLASS_ID=CLC.CLASS_ID"
					+ " LEFT JOIN CUSTOM_CHAR_MSTR CM"
					+ " ON CLC.CHAR_ID=CM.CHAR_ID"
					+ " WHERE CL.OBJ_TYPE=0 AND CM.FIELD_NAME IS NOT NULL"
					+ " ORDER BY  CHAR_NAME";
				// Any GetData result other than 1 raises its error text; the catch logs it and
				// returns -1 with rsErr set.
				iRetVal = oTools.GetData(oTools.Native,sSQL,ref oDsCustomChar,ref rsErr);
				if(iRetVal != 1) throw new Exception(rsErr);
				return 1;
			}
			catch(Exception oEx)
			{
				try
				{
					oTools.ErrorLog(oEx.ToString(),oEx.Message,"",this.Name,"PartMaster");
				}	
				catch{}				
				rsErr = oEx.Message;
				return -1;
			}
		}
		//------------------------------------------------------------------------------------------------------
		/// <summary>
  		/// To load a dataset with required data structure 
		/// </summary>
		/// <returns></returns>
		private bool LoadWrenchTable()
		{
			string sRetVal= string.Empty ;
			// The tables are built only once; later calls report success without rebuilding, so
			// existing links are kept.
			if(oDsExcelClone!=null) return true; //Assumes tables are populated and already called once.
			try
			{
				DataRow oDr1;
				DataTable oDtWrenchAttributes, oDtWrenchDoc;
				DataSet oDs=null;
				CustomPropertyTools oCloneTools=null;
				//----------------------Logic to Read Properties.----------------- 
				//Retreive the list of fields from Wrench
				if(LoadWrenchFields(ref oDs)!=1 || oDs==null || oDs.Tables.Count<=0 || oDs.Tables[0].Rows.Count<=0)
				{
					throw new Exception(oTools.GetMessage("Data retrieval failed at server...",2100020,true));
				}
				//now create two table structures, one for part props, one for doc props
				oDtWrenchAttributes = oDs.Tables[0].Clone();
				oDtWrenchDoc = oDs.Tables[1].Clone();
				foreach(DataRow oDr in oDs.Tables[0].Rows)
				{
					if(oDr["FIELD_NAME"].ToString()!="INT_REV_NO")
						oDtWrenchAttributes.ImportRow(oDr);
				}
				foreach(DataRow oDr in oDs.Tables[1].Rows)
				{
					oDtWrenchDoc.ImportRow(oDr);
				}
				
				/// Custom Clone Tools 
				oCloneTools = new CustomPropertyTools(ref oTools);
				oDs = null;
				// Custom characteristics are appended with TYPE 'C'. Mandatory ones get ":*" on
				// the caption, and FIELD_NAME becomes field#name, such as "CUST_01#Colour".
				int iReturn = GetCustomProperty(ref oDs,ref sRetVal);
				foreach(DataRow oDr in oDs.Tables[0].Rows)
				{
					oDr1 =  oDtWrenchAttributes.NewRow() ;
					if(System.Convert.ToInt64(oDr["IS_MANDATORY"]) == 1) oDr1["CAPTION"] = oDr["CHAR_NAME"] + ":*"  ;
					else oDr1["CAPTION"] = oDr["CHAR_NAME"] ;
					oDr1["FIELD_NAME"] = oDr["FIELD_NAME"] + "#" +oDr["CHAR_NAME"]; 
					oDr1["TYPE"] = "C" ; //Custom
					oDtWrenchAttributes.Rows.Add(oDr1);
				}
				foreach(DataRow oDr in oDs.Tables[1].Rows)
				{
					oDr1 =  oDtWrenchDoc.NewRow();
					if(System.Convert.ToInt64(oDr["IS_MANDATORY"]) == 1) oDr1["CAPTION"] = oDr["CHAR_NAME"] + ":*"  ;
					else oDr1["CAPTION"] = oDr["CHAR_NAME"] ; 
					oDr1["FIELD_NAME"] = oDr["FIELD_NAME"] + "#" +oDr["CHAR_NAME"]; 
					oDr1["TYPE"] = "C" ;
					oDtWrenchDoc.Rows.Add(oDr1);
				}
				//Add Columns..
				oDtWrenchAttributes.Columns.Add("LINK",typeof(int));
				oDtWrenchAttributes.Columns.Add("SL_NO",typeof(int)); 
				oDtWrenchDoc.Columns.Add("LINK",typeof(int));
				oDtWrenchDoc.Columns.Add("SL_NO",typeof(int)); 

				//set the link values for each of these tables
				foreach(DataRow oDr in oDtWrenchAttributes.Rows)
				{
					// SL_NO is the 1-based row position, which is the order the tree views sort
					// by.
					oDr["SL_NO"]= oDr.Table.Rows.IndexOf(oDr) + 1;
					oDr["LINK"]=System.DBNull.Value;
					// Adds a type suffix so standard and custom entries stay distinct keys.
					// "PART_NO" becomes "PART_NO\W" and "CUST_01#Colour" becomes
					// "CUST_01#Colour\C"; validation and saved links use these suffixed names.
					oDr["FIELD_NAME"]= oDr["FIELD_NAME"].ToString().Trim() + "\\" + oDr["TYPE"].ToString().Trim();
				}
				foreach(DataRow oDr in oDtWrenchDoc.Rows)
				{
					oDr["SL_NO"]= oDr.Table.Rows.IndexOf(oDr) + 1;
					oDr["LINK"]=System.DBNull.Value;
					oDr["FIELD_NAME"]= oDr["FIELD_NAME"].ToString().Trim() + "\\" + oDr["TYPE"].ToString().Trim();
				}
				oDtWrenchAttributes.TableName = "WRENCH_PART_TABLE";
				// FIELD_NAME is the primary key that Rows.Find uses throughout. A duplicate name
				// would throw here, be reported by the catch, and close the form.
				oDtWrenchAttributes.PrimaryKey = new DataColumn[] {oDtWrenchAttributes.Columns["FIELD_NAME"]}; 
				oDtWrenchDoc.TableName = "WRENCH_DOC_TABLE";
				oDtWrenchDoc.PrimaryKey = new DataColumn[] {oDtWrenchDoc.Columns["FIELD_NAME"]}; 
				// The dataset is assigned only after both tables are complete, so a failed build
				// leaves it null and the next show tries again.
				oDsExcelClone = new DataSet();
				oDsExcelClone.Tables.Add(oDtWrenchAttributes);
				oDsExcelClone.Tables.Add(oDtWrenchDoc); 
				oDsExcelClone.AcceptChanges();
				
				
				
				SetTreeListView();
			}
			catch(Exception oEx)
			{
				try
				{
					oTools.ErrorLog(oEx.ToString(),oEx.Message,"",this.Name,"PartMaster");
				}	
				catch{}
				
				MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_6381"),2100023,true) + "\n\n"+ oEx.Message ,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);				
				return false;
			}
			return true;
		}
		//------------------------------------------------------------------------------------------------------
		private bool SetTreeListView()
		{
			// Four views over the two field tables split standard (W) from custom (C) fields,
			// sorted by SL_NO. Edits made in the trees therefore go straight into the shared
			// dataset rows.
			DataView oDvPartTasks=new DataView(oDsExcelClone.Tables["WRENCH_PART_TABLE"],"TYPE='W' AND FIELD_NAME <> 'IS_LATEST\\W'","SL_NO",DataViewRowState.CurrentRows);
			DataView oDvPartTasksCustom=new DataView(oDsExcelClone.Tables["WRENCH_PART_TABLE"],"TYPE='C'","SL_NO",DataViewRowState.CurrentRows);
			DataView oDvDocs=new DataView(oDsExcelClone.Tables["WRENCH_DOC_TABLE"],"TYPE='W'","SL_NO",DataViewRowState.CurrentRows);
			DataView oDvDocsCustom=new DataView(oDsExcelClone.Tables["WRENCH_DOC_TABLE"],"TYPE='C'","SL_NO",DataViewRowState.CurrentRows);
			xtlCustProperty.DataSource=oDvPartTasks;
			xtlCustProperty.KeyFieldName="SL_No"; 
			xtlTaskCustProperty.DataSource=oDvPartTasksCustom;
			xtlTaskCustProperty.KeyFieldName="SL_No"; 
			xtlDocumentPropeties.DataSource=oDvDocs;
			xtlDocumentPropeties.KeyFieldName="SL_No"; 
			xtlDocumentCustomPropeties.DataSource=oDvDocsCustom;
			xtlDocumentCustomPropeties.KeyFieldName="SL_No"; 
			return true;
		}
		//----------------------------------------------------------------------------------
		private bool ValidateTaskFields() //For parts...
		{
			//To Validate whether Essential/Mandatory fields are linked or not.
			DataRow[] drRows;
			DataTable dt = oDsExcelClone.Tables["WRENCH_PART_TABLE"];
			// Only these six part fields are enforced. Other captions marked ":*", such as Part
			// Description and Plant, are not checked here.
			drRows = new DataRow[6] 
			{
				dt.Rows.Find("PART_SL_NO\\W"), 
				dt.Rows.Find("PART_NO\\W"), 
				dt.Rows.Find("GENO_KEY\\W"),
				dt.Rows.Find("REV_SERIES_ID\\W"),
				dt.Rows.Find("UOM_CODE\\W"), 				
				dt.Rows.Find("PART_TYPE_CODE\\W")				
			};
			try
			{
				foreach(DataRow dr in drRows)
				{
					try
					{
						// A field counts as linked only with a positive column number. If Find
						// returned null, the access throws and the same inner catch shows that
						// exception's message instead.
						if(dr["LINK"]==System.DBNull.Value || int.Parse(dr["LINK"].ToString())<=0)
						{
							throw new Exception("Part link validation failed." + "\n" + "Some mandatory properties of  Part are not linked.");
						}
					}
					catch(Exception oEx)
					{
						try
						{
							oTools.ErrorLog(oEx.ToString(),oEx.Message,"",this.Name,"PartMaster");
						}	
						catch{}						
						MessageBox.Show(oEx.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
						return false;
					}
				}
			}
			catch(Exception oEx)
			{
				try
				{
					oTools.ErrorLog(oEx.ToString(),oEx.Message,"",this.Name,"PartMaster");
				}	
				catch{}
				MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_35"),2100026,true) + "\n\n"+ oEx.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}
			return true;
		}
		private bool ValidateDocFields() //for documents
		{
			//To Validate whether Essential/Mandatory fields are linked or not.
			DataRow[] drRows;
			DataTable dt = oDsExcelClone.Tables["WRENCH_DOC_TABLE"];
			// Only these four document fields are enforced before import.
			drRows = new DataRow[4] 
			{
				dt.Rows.Find("DOCUMENT_NO\\W"), 
				dt.Rows.Find("DOC_REV_NO\\W"), 
				dt.Rows.Find("DOCUMENT_GENEALOGY\\W"),
				dt.Rows.Find("DOC_FILE_PATH\\W") 	
			};
			try
			{
				foreach(DataRow dr in drRows)
				{
					try
					{
						if( dr["LINK"]==System.DBNull.Value ||  int.Parse(dr["LINK"].ToString())<=0 )
						{
							throw new Exception("Document link validation failed." + "\n" + "Some mandatory properties of  Part Document are not linked.");
						}
					}
					catch(Exception oEx)
					{
						try
						{
							oTools.ErrorLog(oEx.ToString(),oEx.Message,"",this.Name,"PartMaster");
						}	
						catch{}
						MessageBox.Show(oEx.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
						return false;
					}
				}
			}
			catch(Exception oEx) 
			{
				try
				{
					oTools.ErrorLog(oEx.ToString(),oEx.Message,"",this.Name,"PartMaster");
				}	
				catch{}
				MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_843"),2100029,true) + "\n\n"+ oEx.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}
			return true;
		}
		//------------------------------------------------------------------------------------------------------
		private int GetMaxID()
		{
			string sTableName = "PART_IMPORT_LINK_HDR";
			string sColumnName = "LINK_ID";
			
			string[] sSQL ={"*,SELECT MAX(" + sColumnName + ") as MaxValue FROM " + sTableName + string.Empty } ;

			string sErr = string.Empty  ;
			DataSet oDS=null ;

			try
			{
				// Returns MAX(LINK_ID)+1, so a maximum of 7 gives 8. A query result of -1 or any
				// exception gives 0, which the caller treats as failure.
				int iRetVal=oTools.GetData(oTools.Native,sSQL,ref oDS,ref sErr) ;
				if (iRetVal == -1) return 0;
				//Cheack for the result returned back by query.
				//Whenever it returns System.DBNull, Max value returned is 0;				
				try
				{
					// An empty table makes MAX return NULL, which converts to an empty string, so
					// the first link id is 1.
					if(oDS.Tables[0].Rows[0]["MaxValue"].ToString().Equals(string.Empty)) 
						return 1;
					else
						return 1+Convert.ToInt32(oDS.Tables[0].Rows[0][0].ToString());
				}
				catch(Exception)
				{
					return 0;
				}
			}
			catch
			{
				return 0;
			}
		}
		//----------------------------------------------------------------------------------
		private void EventHandler_EventValidImport(object sender, EventArgumentForExcelImport e)
		{
			// The form hides before the event is raised, so handlers run with it out of view, and
			// it closes afterwards.
			this.Hide();
			if(EventValidImport != null) EventValidImport(sender ,e);
			this.Close();
		}
		
		//----------------------------------------------------------------------------------
		private bool FillLinksCombo()
		{
			bool blResult=false;
			string sErr=string.Empty;
			
			// Both the items and the binding are reset, and any previous link table is emptied and
			// released before reloading.
			cboLinksSaved.Items.Clear();
			cboLinksSaved.DataSource=null;
			if(oDsLinks!=null)
			{
				oDsLinks.Clear() ;
				oDsLinks = null;
			}
			string[] asTableNames={"PART_IMPORT_LINK_HDR"};
			String[][] asColumnNames = {new String[] {"LINK_ID","LINK_NAME","DOC_START_COL" }};
			// Loads every saved header, with no qualifier; on failure the combo stays unbound and
			// the method returns false.
			blResult=SelectGeneric(asColumnNames,asTableNames,null,ref oDsLinks,ref sErr);
			if(blResult)
			{ 
				cboLinksSaved.DataSource = oDsLinks.Tables[0].DefaultView;
				cboLinksSaved.DisplayMember = "LINK_NAME";
				cboLinksSaved.ValueMember = "LINK_ID" ;
			}
			// Leaves no link selected, which keeps load and delete disabled through
			// EnbleDisableButton.
			cboLinksSaved.SelectedIndex=-1;
			return blResult;


		}
 
		//------------------------------------------------------------------------------------------------------
		/// <summary>
		/// This function fills the roDs dataset with structure as per wrench table stucture
		/// </summary>
		/// <param name="oDs"></param>
		/// <returns></returns> 
		private int LoadWrenchFields(ref DataSet roDs)
		{
			int iLoop;
			int iDocPart = 1;
			// Each entry pairs a display caption with a field name. A ":*" caption suffix marks a
			// mandatory field, and auto-linking compares against the full caption including it.
			string[,] sFieldNamesPart =
				{
					{ "Part Sl No:*","PART_SL_NO" },
					{ "Part Genealogy:*","GENO_KEY" },
					{ "Part Number:*","PART_NO" },
					{ "Part Description:*","PART_DESC" },
					{ "Plant:*","CREATED_PLANT" },
					{ "Long Description","PART_LONG_DESC" },
					{ "Part Status","PART_STATUS" },
					{ "Revision Series:*","REV_SERIES_ID" },
					{ "UOM:*","UOM_CODE" }, 				
					{ "Part Type:*","PART_TYPE_CODE" },
					{ "Project ID","PROJECT_ID" },
					{ "Weight UOM","WEIGHT_UOM" },
					{ "ERP Status","ERP_STATUS" },
					{ "Source","SOURCE_ID" },
					{ "Vendor Name","VENDOR_CODE" } ,
					{ "Workflow Team ","WORK_FLOW_TEAM_ID" },
					{ "Is Drawing Part","IS_DESIGN_DRIVEN" },
					{ "Is Configurable","IS_CONFIGURABLE" },
					{ "Is Approval Required","IS_APPROVAL_REQD" },
					{ "Is Circuit Reference Required","IS_CIR_REF_REQD" },
					{ "Is Assembly","IS_ASSEMBLY" },
					{ "Is Workflow Required for Approval","IS_WF_REQD" },
					{ "Unit Weight","UNIT_WEIGHT" },
					{ "Revision Number:*","INT_REV_NO" },
					{ "Old Part No","OLD_PART_NO" },
					{ "Valid From","VALID_FROM" },
					{ "End Of Life","END_OF_LIFE" },
					{ "Created By","CREATED_BY" },
					{ "Created On","CREATED_ON" },
					{ "Colloborator Part Number","CLBTR_PART_NO" },
					{ "Manufacturer Part Number","MANUFACTURER_PART_NO" },
					{ "Cost","COST" },
					{ "Shape","SHAPE_ID" },
					{ "Shape Dimension Value 1","DIM_VALUE_1" },
					{ "Shape Dimension Value 2","DIM_VALUE_2" },
					{ "Shape Dimension Value 3","DIM_VALUE_3" },
					{ "Shape Dimension Value 4","DIM_VALUE_4" },
					{ "Shape Dimension Value 5","DIM_VALUE_5" },
					{ "Shape Dimension Value 6","DIM_VALUE_6" },
					{ "Shape Dimension Value 7","DIM_VALUE_7" },
					{ "Shape Dimension Value 8","DIM_VALUE_8" },
					{ "Shape Dimension Value 9","DIM_VALUE_9" },
				};
			// Document fields; table 1 of the result, which becomes WRENCH_DOC_TABLE.
			string[,] sFieldNamesDoc =
				{
					{"Document Genealogy:*","DOCUMENT_GENEALOGY"},
					{"Document Number:*","DOCUMENT_NO"},	
					{"Document Description","DOC_DESC"},
					{"Document Revision Number:*","DOC_REV_NO"},
					{"Client Document Number","CLIENT_DOC_NO"},
					{"Vendor Document Number","VENDOR_DOC_NO"},
					{"Sheet Number","DOC_SHEET_NO"},
					{"Sheet Size","DOC_SHEET_SIZE_DESC"},
					{"Number of sheets","NO_OF_SHEETS"},
					{"File Path:*","DOC_FILE_PATH"},
					{"Spector File Path","SPEC_FILE_PATH"},
					{"Link Type","LINK_TYPE"},
				};			
			DataRow oDr;
			DataTable oDt;
			string[,] sFieldNames;
			roDs = new DataSet();
			do
			{
				oDt = roDs.Tables.Add();
				oDt.Columns.AddRange(new DataColumn[] {new DataColumn("CAPTION",typeof(string)),new DataColumn("FIELD_NAME",typeof(string)),new DataColumn("TYPE",typeof(string))});	
				// Every fixed field defaults to TYPE 'W', which separates it from the custom 'C'
				// rows added later.
				oDt.Columns["TYPE"].DefaultValue = "W";
				sFieldNames = (iDocPart==1? sFieldNamesPart : sFieldNamesDoc);
				// Each array has two columns, so Length/2 is the row count; the 12 document
				// entries give Length 24 and 12 rows.
				for(iLoop = 0;iLoop<sFieldNames.Length/2;iLoop++)
				{
					oDr = oDt.NewRow();
					oDr["CAPTION"]=sFieldNames[iLoop,0];
					oDr["FIELD_NAME"]=sFieldNames[iLoop,1];
					oDt.Rows.Add(oDr);
				}	
			}while(++iDocPart<=2);
			roDs.AcceptChanges();
			return 1;
			
		}
		
		private void txtExcelFilePath_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void txtLinkName_TextChanged(object sender, System.EventArgs e)
		{			
			// Saving needs both a chosen start column and a non-blank name.
			if(!cboExcelColumns.Text.ToString().Trim().Equals("") && !txtLinkName.Text.ToString().Trim().Equals(""))
			{	
				btnSaveLink.Enabled = true ;
			}
			else
			{
				btnSaveLink.Enabled = false ;
			}
		}

		private void cboLinksSaved_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			EnbleDisableButton();	
		}
		
		//---------------------------------------
		private void EnbleDisableButton()
		{
			try
			{	//To make buttons disable or enable when there is no link savaed in the combobox
				// Load and delete need a selected saved link; load also needs a loaded file, since
				// links are applied to the current sheet.
				if(cboLinksSaved.Text.ToString().Trim().Equals("") || cboLinksSaved.SelectedIndex < 0)
				{
					btnLinkLoad.Enabled = false ;
					btnLinkDelete.Enabled = false ;
				}
				else
				{
					btnLinkDelete.Enabled = true ;
					if(!txtExcelFilePath.Text.ToString().Trim().Equals("")) btnLinkLoad.Enabled = true ;
				}	
			}
			catch
			{}

		}
		#endregion
		//------------------------------------------------------------------------------------------------------
		private class CExcelConnectionDetails 
		{
			/// <summary>
			/// Holds the caller's open Excel connection and reads sheet names from its schema.
			/// </summary>
			OleDbConnection oOledbConnectionToExcel;
			public CExcelConnectionDetails(ref OleDbConnection roOledbConnectionToExcel)
			{
				oOledbConnectionToExcel = roOledbConnectionToExcel;
			}
			/// <summary>
			/// INDEXER : Gets Table Schema Details in the form of ARRAY Based on Index 
			/// </summary>
			public string this[int viTableIndex] 
			{
				get 
				{
					try
					{
						// Opens the connection when it is not open, so the name can be read before
						// any query.
						if(oOledbConnectionToExcel.State!=System.Data.ConnectionState.Open)
						{
							oOledbConnectionToExcel.Open();
						}
						object[] restrictions; //4 standard restrictions  
						DataTable sheets;
						restrictions = new object[4]; 
						// The fourth restriction filters the schema on table type "TABLE", which
						// limits the rows to worksheets and named ranges.
						restrictions[3]="TABLE";
						sheets = oOledbConnectionToExcel.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,restrictions);
						//Return the table name of the requested row
						return "[" + sheets.Rows[viTableIndex]["TABLE_NAME"].ToString().Trim() + "]";
					}
					catch
					{
						// Any failure, including an index past the last sheet, returns an empty
						// string, which makes the caller's query fail and fall back to [Sheet1$].
						return string.Empty;
					}
				}
			}
			/// <summary>
			/// Returns First WorkBook in the specified Excel File
			/// </summary>
			public string FirstSheetName
			{
				get
				{
					// Index 0 is the first row the provider returns in the schema table.
					return this[0];
				}
			}

		}
		//-----------------------------------------------------------------
	}
}
