using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using System.Globalization;
using ExcelOleDb;
using System.Collections;
using System.Threading;
using System.Collections.Generic;

using Shared;
using Utilities;

using WBizLogics;
using WSecurity;
using WMsg;

using Document;

using LevelManager;
using RevisionManagement;
using FileManager;

namespace PartMaster
{
	/// <summary>
	/// Summary description for frmExcelPartEdit.
	/// </summary>
    public partial class frmExcelPartEdit : System.Windows.Forms.Form
    {
        #region Variables that are globally accessible

        /// <summary>
        /// Kinds of import source. The public oImportFileType field holds the chosen kind and
        /// starts as MsExcel.
        /// </summary>
        public enum ImportFileTypes { MsExcel, MsProject };

        /// <summary>
        /// Mode switch read throughout the form. When it equals
        /// CEnum.ImportOperationMode.ATTRIBUTE_IMPORT, the form works on the single PART_ATTRIBUTE
        /// table and validates inline. Any other value, including the default -1, selects the
        /// part-and-document flow with the validation thread. FormClosing puts it back to -1.
        /// </summary>
        private int iPartAttributeImport = -1;

        private int iErrorCount = 0;

        /// <summary>
        /// Set on the worker by ValidateThread to whether PopulateErrors counted zero failed rows.
        /// btnImportToWbs_Click clears it before each run, so it never carries a result from an
        /// earlier run into a new one.
        /// </summary>
        private bool bErrorFreeValidation = false;

        /// <summary>
        /// Whether the order start and end dates read in frmExcelPartEdit_Load could be parsed.
        /// Both stay false when iOrderId is not positive or the date lookup fails.
        /// </summary>
        private bool bOrderStartValid = false;
        private bool bOrderEndValid = false;

        /// <summary>
        /// Work breakdown structure and order the import belongs to, both -1 until set. They are
        /// placed directly as numbers into the SQL text of FillMasterClones, GetWFStageFromProject
        /// and the import-script header statements.
        /// </summary>
        private int iWbsID = -1;
        private int iOrderId = -1;

        /// <summary>
        /// Header ID and stored file ID of the open import script, both filled through ref by
        /// CPartMaster.GetOpenImportScript. Add_File later overwrites iImportFileID when a script
        /// is saved, and that new value is what the header records.
        /// </summary>
        private int iImportID = -1;
        private int iImportFileID = -1;

        public ImportFileTypes oImportFileType = ImportFileTypes.MsExcel;

        /// <summary>
        /// Working dataset that is bound to the grids and validated. Null means nothing is loaded
        /// yet. In part mode it holds WRENCH_EXCEL_PART and WRENCH_EXCEL_DOCS, linked by the
        /// PART_DOCUMENTS relation; in attribute mode it holds a single PART_ATTRIBUTE table. This
        /// is the object EventValidImport hands to the caller.
        /// </summary>
        private DataSet oDsWrenchVsExcel = null;
        /// <summary>
        /// Source dataset passed in by the constructors. FillPartList reads the sheet rows from its
        /// EXCEL_SHEET table. It reads the field-to-column mapping from WRENCH_PART_TABLE,
        /// WRENCH_DOC_TABLE, EXCEL_PART_COLUMNS, EXCEL_DOC_COLUMNS and EXCEL_PART_ATTRIBUTES.
        /// </summary>
        private DataSet oDsExcel = null;
        /// <summary>
        /// Master lookup tables filled by CPartMaster before validation starts. Every lookup in the
        /// Validate methods filters one of these tables through its DefaultView.RowFilter. Each
        /// filter replaces the previous one, so a view's rows are valid only until the next lookup
        /// on the same table.
        /// </summary>
        private DataSet oDsMastersClone = null;
        private DataSet oDsSecurity = null;

        /// <summary>
        /// Opened by SaveScriptToExcel and shared with AddRowToExcelFromTable, which only sets
        /// CommandText and executes it. Rows can therefore be written only while SaveScriptToExcel
        /// has the connection open.
        /// </summary>
        private OleDbConnection oOledbExcelConnection = null;
        private OleDbCommand oOledbExcelCommand = null;

        /// <summary>
        /// Column names that a part with children may still carry. ValidateAllowdedTaskProperties
        /// flags any other non-custom column that holds a value, so this dictionary must be filled
        /// before that method runs.
        /// </summary>
        Dictionary<string, string> moParentPropList = null;
        private Shared.Tools oTools = null;
        private WSecurity.CSecurity oSecurity = null;

        private String[] sStageName = null;
        private String[] sStageFieldName = null;
        private String[] sStageFieldsInTable = null;

        private DateTime dtmOrderStartDate;
        private DateTime dtmOrderEndDate;
        /// <summary>
        /// Main validation worker, started by btnImportToWbs_Click. ValidateThread sets it back to
        /// null just before handing its results to the UI thread, so a live, non-null reference
        /// means a validation is in progress. StopAllThreads aborts the two custom-property threads
        /// together with it.
        /// </summary>
        private Thread oValidateThread = null;
        private Thread oValidateTaskCustomThread = null;
        private Thread oValidateDocumentCustomThread = null;

        /// <summary>
        /// Set by ValidateTasksCustomThread and ValidateDocsCustomThread when their custom-property
        /// pass ends, including after an exception, so any thread waiting on them is released.
        /// </summary>
        private AutoResetEvent oAutoEventTaskCustom;
        private AutoResetEvent oAutoEventDocumentCustom;

        /// <summary>
        /// Shared error text for the methods that do not declare their own sErr, such as
        /// btnCancelScript_Click and ValidatePartUsingMasters. Its content is overwritten by each
        /// of those calls.
        /// </summary>
        private string sErr = string.Empty;
        /// <summary>
        /// Set by ValidateDocumentsUsingMasters when any document row received an IS_WARNING entry.
        /// ResurrectGrid shows the warning column only while this is true.
        /// </summary>
        private bool bIsWarning = false;
        /// <summary>
        /// Created afresh on each import click. ParseDateObject calls its ForceFormat and Format
        /// methods, so it must exist before that helper is used.
        /// </summary>
        private CDateTimeFormatter oFormatter = null;

        /// <summary>
        /// Drives the progress panel from the validation thread. Initialize_External_Modules builds
        /// it with a back reference to this form, which it uses for Invoke and control access.
        /// </summary>
        private CProgressBarManager oProgressManager = null;
        private Document.DocumentTools oDocumentTools = null;
        private OrderTools oOrderTools = null;
        private LevelSecurity oLevelSecurity = null;

        #endregion

        #region Controls

        public System.Windows.Forms.Button btnClose;
        public System.Windows.Forms.Button btnSaveScript;
        public System.Windows.Forms.Button btnImportToWbs;
        private System.Windows.Forms.Label lblErrors;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnCancelScript;
        private System.Windows.Forms.Button btnWriteToExcel;
        private System.Windows.Forms.SaveFileDialog sfdExcel;
        /// <summary>
        /// Progress panel shown during validation. Its check boxes are the stage lines that
        /// CProgressBarManager relabels, boldens and ticks as each level starts and ends.
        /// </summary>
        private System.Windows.Forms.Panel pnlProgress;
        private System.Windows.Forms.ProgressBar pbrProgressBar;
        /// <summary>
        /// Stage lines of the progress panel. Their Click handlers invert Checked, so the ticks
        /// shown are the ones the progress manager set.
        /// </summary>
        private System.Windows.Forms.CheckBox chkTasks;
        private System.Windows.Forms.CheckBox chkInitial;
        private System.Windows.Forms.CheckBox chkDocumentsCustom;
        private System.Windows.Forms.CheckBox chkTaskCustom;
        private System.Windows.Forms.CheckBox chkDocuments;
        private System.Windows.Forms.Label lblStaticText;
        private System.Windows.Forms.Label lblTotalProgress;
        private System.Windows.Forms.CheckBox chkConclude;
        /// <summary>
        /// xtlTasks lists the part rows. xtlDocs lists the documents whose PARENT_PART_SLNO matches
        /// the part selected in xtlTasks, through the filter set in xtlTasks_SelectionChanged.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList xtlTasks;
        private DevExpress.XtraTreeList.TreeList xtlDocs;
        private System.Windows.Forms.CheckBox chkLevel;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Custom event that is invoked to send import result to parent

        /// <summary>
        /// Raised by ProcessImportResult only after an error-free validation that the user
        /// confirms. It carries oDsWrenchVsExcel to the subscriber, and the form closes right
        /// after.
        /// </summary>
        public event EventHandlerForExcelImport EventValidImport = null;

        /// <summary>
        /// Selects the import mode; compare it with CEnum.ImportOperationMode.ATTRIBUTE_IMPORT. Set
        /// it before the form is shown, because FillPartList branches on it when VisibleChanged
        /// first fires and builds different tables for each mode.
        /// </summary>
        public int IPartAttributeImport
        {
            get { return iPartAttributeImport; }
            set { iPartAttributeImport = value; }
        }

        #endregion

        #region Constructors / Desctructor

        /// <summary>
        /// Takes the caller's Tools instance by reference and builds the security, document and
        /// order helpers around it, so every helper works through the same Tools object. It also
        /// creates the progress manager bound to this form. Every constructor calls it after
        /// InitializeComponent.
        /// </summary>
        private void Initialize_External_Modules(ref Shared.Tools roTools)
        {
            oTools = roTools;
            oSecurity = new CSecurity(ref oTools);
            oDocumentTools = new Document.DocumentTools(ref oTools);
            oOrderTools = new OrderTools(ref oTools);
            oProgressManager = new CProgressBarManager(this);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        internal frmExcelPartEdit(ref Shared.Tools roTools)
        {
            // With no source dataset, frmExcelPartEdit_VisibleChanged finds oDsExcel null and
            // never calls FillPartList, so the form opens empty.
            InitializeComponent();
            Initialize_External_Modules(ref roTools);

            oDsExcel = null;
        }

        /// <summary>
        /// Builds the form for a sheet already read into roDsExcel. The rows are copied into
        /// oDsWrenchVsExcel only when the form first becomes visible.
        /// </summary>
        internal frmExcelPartEdit(ref Shared.Tools roTools, ref DataSet roDsExcel)
        {
            InitializeComponent();
            Initialize_External_Modules(ref roTools);

            oDsExcel = roDsExcel;
        }

        /// <summary>
        /// Same setup as the two-argument dataset constructor, except that oTools and oDsExcel are
        /// assigned before the controls are built. The import mode itself is set through
        /// IPartAttributeImport.
        /// </summary>
        public frmExcelPartEdit(ref Shared.Tools roTools, ref DataSet roDsExcel, ref int iAttImport)
        {
            oTools = roTools;
            oDsExcel = roDsExcel;
            InitializeComponent();
            Initialize_External_Modules(ref roTools);
        }

        /// <summary>
        /// Finalizer that aborts any validation threads without asking the user, through
        /// StopAllThreads(false).
        /// </summary>
        ~frmExcelPartEdit()
        {
            StopAllThreads(false);
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the designer container's components only when called from Dispose(), not from a
        /// finalizer. The base class then releases the form and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer code. Sizes, positions and texts come from the form's resource file through
        /// ApplyResources. The handlers for the buttons, the stage check boxes, the parts tree list
        /// and the form's Load, VisibleChanged and FormClosing events are attached here. Both tree
        /// lists allow multiple selection and have their column and footer menus switched off.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExcelPartEdit));
            btnClose = new System.Windows.Forms.Button();
            btnSaveScript = new System.Windows.Forms.Button();
            btnImportToWbs = new System.Windows.Forms.Button();
            lblErrors = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            btnCancelScript = new System.Windows.Forms.Button();
            btnWriteToExcel = new System.Windows.Forms.Button();
            sfdExcel = new System.Windows.Forms.SaveFileDialog();
            pnlProgress = new System.Windows.Forms.Panel();
            chkLevel = new System.Windows.Forms.CheckBox();
            chkConclude = new System.Windows.Forms.CheckBox();
            lblStaticText = new System.Windows.Forms.Label();
            lblTotalProgress = new System.Windows.Forms.Label();
            chkDocumentsCustom = new System.Windows.Forms.CheckBox();
            chkTaskCustom = new System.Windows.Forms.CheckBox();
            chkDocuments = new System.Windows.Forms.CheckBox();
            chkInitial = new System.Windows.Forms.CheckBox();
            chkTasks = new System.Windows.Forms.CheckBox();
            pbrProgressBar = new System.Windows.Forms.ProgressBar();
            xtlTasks = new DevExpress.XtraTreeList.TreeList();
            xtlDocs = new DevExpress.XtraTreeList.TreeList();
            pnlProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(xtlTasks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xtlDocs)).BeginInit();
            SuspendLayout();
            // 
            // btnClose
            // 
            btnClose.BackColor = System.Drawing.SystemColors.Control;
            btnClose.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(btnClose, "btnClose");
            btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            btnClose.Name = "btnClose";
            btnClose.UseVisualStyleBackColor = false;
            btnClose.Click += new System.EventHandler(btnClose_Click);
            // 
            // btnSaveScript
            // 
            btnSaveScript.BackColor = System.Drawing.SystemColors.Control;
            btnSaveScript.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(btnSaveScript, "btnSaveScript");
            btnSaveScript.ForeColor = System.Drawing.SystemColors.ControlText;
            btnSaveScript.Name = "btnSaveScript";
            btnSaveScript.UseVisualStyleBackColor = false;
            btnSaveScript.Click += new System.EventHandler(btnSaveScript_Click);
            // 
            // btnImportToWbs
            // 
            btnImportToWbs.BackColor = System.Drawing.SystemColors.Control;
            btnImportToWbs.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(btnImportToWbs, "btnImportToWbs");
            btnImportToWbs.ForeColor = System.Drawing.SystemColors.ControlText;
            btnImportToWbs.Name = "btnImportToWbs";
            btnImportToWbs.UseVisualStyleBackColor = false;
            btnImportToWbs.Click += new System.EventHandler(btnImportToWbs_Click);
            // 
            // lblErrors
            // 
            resources.ApplyResources(lblErrors, "lblErrors");
            lblErrors.Name = "lblErrors";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // btnCancelScript
            // 
            btnCancelScript.BackColor = System.Drawing.SystemColors.Control;
            btnCancelScript.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(btnCancelScript, "btnCancelScript");
            btnCancelScript.ForeColor = System.Drawing.SystemColors.ControlText;
            btnCancelScript.Name = "btnCancelScript";
            btnCancelScript.UseVisualStyleBackColor = false;
            btnCancelScript.Click += new System.EventHandler(btnCancelScript_Click);
            // 
            // btnWriteToExcel
            // 
            btnWriteToExcel.BackColor = System.Drawing.SystemColors.Control;
            btnWriteToExcel.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(btnWriteToExcel, "btnWriteToExcel");
            btnWriteToExcel.ForeColor = System.Drawing.SystemColors.ControlText;
            btnWriteToExcel.Name = "btnWriteToExcel";
            btnWriteToExcel.UseVisualStyleBackColor = false;
            btnWriteToExcel.Click += new System.EventHandler(btnWriteToExcel_Click);
            // 
            // pnlProgress
            // 
            pnlProgress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pnlProgress.Controls.Add(chkLevel);
            pnlProgress.Controls.Add(chkConclude);
            pnlProgress.Controls.Add(lblStaticText);
            pnlProgress.Controls.Add(lblTotalProgress);
            pnlProgress.Controls.Add(chkDocumentsCustom);
            pnlProgress.Controls.Add(chkTaskCustom);
            pnlProgress.Controls.Add(chkDocuments);
            pnlProgress.Controls.Add(chkInitial);
            pnlProgress.Controls.Add(chkTasks);
            pnlProgress.Controls.Add(pbrProgressBar);
            resources.ApplyResources(pnlProgress, "pnlProgress");
            pnlProgress.Name = "pnlProgress";
            pnlProgress.UseWaitCursor = true;
            // 
            // chkLevel
            // 
            resources.ApplyResources(chkLevel, "chkLevel");
            chkLevel.Name = "chkLevel";
            chkLevel.UseWaitCursor = true;
            chkLevel.Click += new System.EventHandler(chkLevel_Click);
            // 
            // chkConclude
            // 
            resources.ApplyResources(chkConclude, "chkConclude");
            chkConclude.Name = "chkConclude";
            chkConclude.UseWaitCursor = true;
            chkConclude.Click += new System.EventHandler(chkConclude_Click);
            // 
            // lblStaticText
            // 
            resources.ApplyResources(lblStaticText, "lblStaticText");
            lblStaticText.Name = "lblStaticText";
            lblStaticText.UseWaitCursor = true;
            // 
            // lblTotalProgress
            // 
            resources.ApplyResources(lblTotalProgress, "lblTotalProgress");
            lblTotalProgress.Name = "lblTotalProgress";
            lblTotalProgress.UseWaitCursor = true;
            // 
            // chkDocumentsCustom
            // 
            resources.ApplyResources(chkDocumentsCustom, "chkDocumentsCustom");
            chkDocumentsCustom.Name = "chkDocumentsCustom";
            chkDocumentsCustom.UseWaitCursor = true;
            chkDocumentsCustom.Click += new System.EventHandler(chkDocumentsCustom_Click);
            // 
            // chkTaskCustom
            // 
            resources.ApplyResources(chkTaskCustom, "chkTaskCustom");
            chkTaskCustom.Name = "chkTaskCustom";
            chkTaskCustom.UseWaitCursor = true;
            chkTaskCustom.Click += new System.EventHandler(chkTaskCustom_Click);
            // 
            // chkDocuments
            // 
            resources.ApplyResources(chkDocuments, "chkDocuments");
            chkDocuments.Name = "chkDocuments";
            chkDocuments.UseWaitCursor = true;
            chkDocuments.Click += new System.EventHandler(chkDocuments_Click);
            // 
            // chkInitial
            // 
            resources.ApplyResources(chkInitial, "chkInitial");
            chkInitial.Name = "chkInitial";
            chkInitial.UseWaitCursor = true;
            chkInitial.Click += new System.EventHandler(chkInitial_Click);
            // 
            // chkTasks
            // 
            resources.ApplyResources(chkTasks, "chkTasks");
            chkTasks.Name = "chkTasks";
            chkTasks.UseWaitCursor = true;
            chkTasks.Click += new System.EventHandler(chkTasks_Click);
            // 
            // pbrProgressBar
            // 
            resources.ApplyResources(pbrProgressBar, "pbrProgressBar");
            pbrProgressBar.Name = "pbrProgressBar";
            pbrProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            pbrProgressBar.UseWaitCursor = true;
            // 
            // xtlTasks
            // 
            resources.ApplyResources(xtlTasks, "xtlTasks");
            xtlTasks.Name = "xtlTasks";
            xtlTasks.OptionsMenu.EnableColumnMenu = false;
            xtlTasks.OptionsMenu.EnableFooterMenu = false;
            xtlTasks.OptionsSelection.EnableAppearanceFocusedCell = false;
            xtlTasks.OptionsSelection.MultiSelect = true;
            xtlTasks.OptionsView.AutoWidth = false;
            xtlTasks.OptionsView.ShowIndicator = false;
            xtlTasks.OptionsView.ShowRoot = false;
            xtlTasks.SelectionChanged += new System.EventHandler(xtlTasks_SelectionChanged);
            xtlTasks.MouseClick += new System.Windows.Forms.MouseEventHandler(xtlTasks_MouseClick);
            // 
            // xtlDocs
            // 
            resources.ApplyResources(xtlDocs, "xtlDocs");
            xtlDocs.Name = "xtlDocs";
            xtlDocs.OptionsMenu.EnableColumnMenu = false;
            xtlDocs.OptionsMenu.EnableFooterMenu = false;
            xtlDocs.OptionsSelection.EnableAppearanceFocusedCell = false;
            xtlDocs.OptionsSelection.MultiSelect = true;
            xtlDocs.OptionsView.AutoWidth = false;
            xtlDocs.OptionsView.ShowIndicator = false;
            xtlDocs.OptionsView.ShowRoot = false;
            // 
            // frmExcelPartEdit
            // 
            resources.ApplyResources(this, "$this");
            Controls.Add(xtlDocs);
            Controls.Add(pnlProgress);
            Controls.Add(btnWriteToExcel);
            Controls.Add(btnCancelScript);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(lblErrors);
            Controls.Add(btnImportToWbs);
            Controls.Add(btnSaveScript);
            Controls.Add(btnClose);
            Controls.Add(xtlTasks);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmExcelPartEdit";
            ShowInTaskbar = false;
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(frmExcelPartEdit_FormClosing);
            Load += new System.EventHandler(frmExcelPartEdit_Load);
            VisibleChanged += new System.EventHandler(frmExcelPartEdit_VisibleChanged);
            pnlProgress.ResumeLayout(false);
            pnlProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(xtlTasks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xtlDocs)).EndInit();
            ResumeLayout(false);
        }
        #endregion

        #region Control mgt function

        /// <summary>
        /// Stores the current working dataset on the server as an import script for iWbsID.
        /// GetOpenImportScript returns -1 on failure and 0 when no script is open, in which case a
        /// header row is inserted; any other value means a script exists, so its old file is
        /// deleted and the header updated. The dataset goes to a temporary XML file with its schema
        /// and is uploaded with Add_File, and AddOrUpdateImportScript records the resulting file
        /// ID.
        /// </summary>
        private void btnSaveScript_Click(object sender, System.EventArgs e)
        {
            bool bCreateMode = false;

            int iResult = -1;
            
            string sFilePath = string.Empty;
            // This local sErr hides the form field, so errors from this click are shown below and
            // are not kept for other methods.
            string sErr = string.Empty;

            CPartMaster oPartMaster = new CPartMaster();
            
            // There is nothing to save until FillPartList or ReloadScript has built the dataset.
            if (oDsWrenchVsExcel == null || oDsWrenchVsExcel.Tables.Count <= 0)
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2061"), 2100030, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            oTools.Msg("Analyzing Information...");
            Cursor.Current = Cursors.WaitCursor;

            sErr = "";
            if ((iResult = oPartMaster.GetOpenImportScript(iWbsID, ref iImportID, ref iImportFileID, ref sErr)) != -1)
            {
                // A zero result means no open script exists for this WBS, so the header will be
                // inserted rather than updated.
                bCreateMode = (iResult == 0);

                // Delete current script if exists
                if (!bCreateMode)
                    DeleteCurrentScript(iImportFileID);

                //Create the file name to be stored in temp and path of the same.
                sFilePath = Path.GetTempPath() + "\\" + "TempScript.xml";

                // Commits pending edits, and drops rows marked deleted, before the dataset is
                // written.
                oDsWrenchVsExcel.AcceptChanges();
                // WriteSchema stores column types, the key and the relation with the data, so
                // ReloadScript can read the file back with ReadSchema into the same table layout.
                oDsWrenchVsExcel.WriteXml(sFilePath, XmlWriteMode.WriteSchema);

                Utilities.DocumentTools oDocumentTools;
                oDocumentTools = new Utilities.DocumentTools(ref oTools);
                // Add_File receives iImportFileID by reference. The header row is written only
                // when the upload does not return -1.
                if (oDocumentTools.Add_File(ref iImportFileID, sFilePath, ref sErr, Shared.NucleusEnumerators.Document.DocumentType.ExcelImportOnline) != -1)
                {
                    AddOrUpdateImportScript(iWbsID, oTools.LoginName, iImportFileID, bCreateMode, iImportID);
                }
            }

            // Shows any error text from the script lookup or the upload. AddOrUpdateImportScript
            // reports its own success or failure separately.
            if (sErr != string.Empty)
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3197"), 2100031, true) + "\n\n" + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Closing raises FormClosing, which may stop a running validation or be cancelled by the
        /// user.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Aborts the open import script of iWbsID. After a confirmation whose default answer is
        /// No, the stored file is removed and the header's STATUS is set to
        /// EWBS_IMPORT_STATUS.ABORTED. This click fills the form-level sErr, not a local one.
        /// </summary>
        private void btnCancelScript_Click(object sender, System.EventArgs e)
        {
            int iResult = -1;

            DialogResult drYesOrNo;

            CPartMaster oPartMaster = new CPartMaster();

            iResult = oPartMaster.GetOpenImportScript(iWbsID, ref iImportID, ref iImportFileID, ref sErr);

            if (iResult == -1)
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4272"), 2100032, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // A successful lookup that returns no header ID leaves nothing to cancel.
            if (iImportID <= 0)	// Not exists, Should never happen
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4209"), 2100033, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The default button is No, so pressing Enter keeps the script.
            drYesOrNo = MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_282"), 2100034, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (drYesOrNo == DialogResult.No)
                return;

            // The header status is updated to aborted even when the file ID is not positive or the
            // delete reports an error.
            if (iImportFileID > 0)  // Should always be > 0
                DeleteCurrentScript(iImportFileID);

            UpdateScriptStatus(EWBS_IMPORT_STATUS.ABORTED, iImportID);
        }

        /// <summary>
        /// Runs on every show and hide, but only a show does any work. The first show with a source
        /// dataset loads the rows through FillPartList. A later show drops the loaded dataset and
        /// empties both lists, so reopening the form starts with nothing loaded.
        /// </summary>
        private void frmExcelPartEdit_VisibleChanged(object sender, System.EventArgs e)
        {
            int iResult = -1;

            string sImportFileFullPath = string.Empty;
            string sLocalFileFullPath = string.Empty;
            CPartMaster oPartMaster = new CPartMaster();

            if (this.Visible)
            {
                // Re-applies the localized texts each time the form is shown.
                oTools.Localize(this, Shared.Enumerators.FormID.ExcelPartEdit);

                if (oDsWrenchVsExcel == null)   // Coming in for the first time
                {
                    if (oDsExcel != null)   // Excel file selected, Fill the grid
                    {
                        // A failed load leaves oDsWrenchVsExcel null, so the next show runs
                        // FillPartList again.
                        if (!FillPartList()) Close();
                    }
                }

                else
                {
                    // Already filled once, Clear up
                    oDsWrenchVsExcel = null;

                    // Columns are cleared as well as nodes so that ResurrectGrid can later
                    // recreate them from whatever tables are then loaded.
                    xtlDocs.Nodes.Clear();
                    xtlDocs.Columns.Clear();

                    xtlTasks.Nodes.Clear();
                    xtlTasks.Columns.Clear();
                }
            }
        }

        /// <summary>
        /// Shows in xtlDocs only the documents of the first selected part. It does this by
        /// filtering the docs table's DefaultView on PARENT_PART_SLNO equal to that part's SL_NO.
        /// Exceptions, for example when the docs table is not there, are swallowed so a selection
        /// change never breaks the form.
        /// </summary>
        private void xtlTasks_SelectionChanged(object sender, System.EventArgs e)
        {
            if (xtlTasks.DataSource == null)
                return;
            
            // Cleared before the empty-selection check, so no documents stay visible when nothing
            // is selected.
            xtlDocs.Nodes.Clear();

            if (xtlTasks.Selection.Count <= 0)
                return;
            
            try
            {
                // Unbinding first makes the tree list read the newly filtered view when it is
                // bound again.
                xtlDocs.DataSource = null;
                oDsWrenchVsExcel.Tables["WRENCH_EXCEL_DOCS"].DefaultView.RowFilter = "PARENT_PART_SLNO ='" + xtlTasks.Selection[0]["SL_NO"].ToString().Trim() + "'"; 
                
                xtlDocs.KeyFieldName = "SL_No";
                xtlDocs.DataSource = oDsWrenchVsExcel.Tables["WRENCH_EXCEL_DOCS"].DefaultView;

                xtlDocs.RefreshDataSource();
            }
            
            catch
            {
            }
        }

        /// <summary>
        /// In part mode, a running validation must be stopped before the form closes; declining the
        /// confirmation in StopAllThreads cancels the close. In attribute mode no thread is
        /// involved and the close always proceeds. The mode is reset to -1 after the check.
        /// </summary>
        private void frmExcelPartEdit_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (IPartAttributeImport != (int)CEnum.ImportOperationMode.ATTRIBUTE_IMPORT)
            e.Cancel = !StopAllThreads(true);

            IPartAttributeImport = -1;

        }

        /// <summary>
        /// One button with two roles. In part mode, when no validation thread is running, it checks
        /// the preconditions, loads the masters into oDsMastersClone and starts ValidateThread;
        /// while a thread runs, the same button stops it. In attribute mode it validates
        /// PART_ATTRIBUTE inline and, when no row has an error and the user agrees, imports the
        /// attributes in bulk.
        /// </summary>
        private void btnImportToWbs_Click(object sender, System.EventArgs e)
        {
            string sErr = string.Empty;
            string sCurrentDate = string.Empty;
            DateTime dtmOrderStart = DateTime.Now;
            int Count = 0;
            CPartMaster oPartMaster = new CPartMaster();
            CEnum.ReturnCodes ePartMasterReturnValue = CEnum.ReturnCodes.UnknownError;

            bErrorFreeValidation = false;

            lblErrors.Text = string.Empty;

            if (iPartAttributeImport != (int)CEnum.ImportOperationMode.ATTRIBUTE_IMPORT)
            {
                if (oValidateThread == null || !oValidateThread.IsAlive)
                {
                    // Validate all the rows and change the colors to reflect the errors
                    if (oDsWrenchVsExcel == null || oDsWrenchVsExcel.Tables.Count <= 0)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1849"), 2100035, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    if (!(oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"].Rows.Count > 0))
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2096"), 2100036, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // The server's current date must be readable and parseable. It becomes the
                    // argument of ValidateThread; if it cannot be read, the import stops before
                    // any thread starts.
                    if (oTools.GetDate(ref sCurrentDate, ref sErr) == -1 || !DateTime.TryParse(sCurrentDate, out dtmOrderStart))
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1794"), 2100037, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // A fresh formatter for this run, used by ParseDateObject.
                    oFormatter = new CDateTimeFormatter();

                    // Master tables are fetched once per run. A failure leaves the buttons and
                    // grids as they were.
                    ePartMasterReturnValue = oPartMaster.GetDataToValidateBulckImport(ref oDsMastersClone, ref sErr);
                    if (ePartMasterReturnValue != CEnum.ReturnCodes.OK)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1946"), 2100052, true) + "\n\n" + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Every button is disabled for the run except Close and this one, which now
                    // stops the validation.
                    ChangeButtonModes(false);
                    btnImportToWbs.Enabled = true;

                    // Unbinding keeps the tree lists from reacting to the worker's column and row
                    // changes, which happen off the UI thread. ResurrectGrid binds them again when
                    // the run ends.
                    xtlTasks.DataSource = null;
                    xtlDocs.DataSource = null;

                    xtlTasks.Enabled = xtlDocs.Enabled = false;

                    // ValidateThread receives the date as its object argument and unboxes it.
                    oValidateThread = new Thread(new ParameterizedThreadStart(ValidateThread));
                    oValidateThread.Start(dtmOrderStart);

                    // From now on this button stops the run; the else branch below handles that
                    // click.
                    btnImportToWbs.Text = "Stop Validation";
                }
                else
                {
                    // Stop path. If the user declines, the run continues untouched. Otherwise the
                    // threads are aborted and the grid is rebuilt from whatever the tables hold at
                    // that point.
                    if (!StopAllThreads(true))
                        return;

                    xtlTasks.Enabled = xtlDocs.Enabled = true;
                    ResurrectGrid();

                    ChangeButtonModes(true);
                    btnImportToWbs.Text = "Import To  Part";
                }
            }
            
            else if (iPartAttributeImport == (int)CEnum.ImportOperationMode.ATTRIBUTE_IMPORT)
            {

                try
                {
                    // Attribute path. The PART_ATTRIBUTE table exists only when FillPartList ran
                    // in attribute mode.
                    if (!(oDsWrenchVsExcel.Tables["PART_ATTRIBUTE"].Rows.Count > 0))
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2096"), 2100036, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    oFormatter = new CDateTimeFormatter();

                    // Loads the attribute, LOV, part and plant masters that ValidateAttributes
                    // reads.
                    ePartMasterReturnValue = oPartMaster.GetDataToValidateBulkAttributeImport(ref oDsMastersClone, ref sErr);

                    // Runs synchronously on the UI thread, so the form does not respond until
                    // every row is checked.
                    ValidateAttributes(ref oDsWrenchVsExcel, ref oDsMastersClone);

                    // Any non-null IS_ERROR fails the whole import. Count only records that at
                    // least one row failed.
                    for (int i = 0; i < oDsWrenchVsExcel.Tables["PART_ATTRIBUTE"].Rows.Count; i++)
                    {
                        if (oDsWrenchVsExcel.Tables["PART_ATTRIBUTE"].Rows[i]["IS_ERROR"] != System.DBNull.Value)
                        {
                            Count = 1;
                        }

                    }

                    // A failed row blocks the whole import; the rows must be corrected and the
                    // button clicked again.
                    if (Count == 1)
                    {
                        MessageBox.Show("Attribute Import validation failed, Please correct the errors and try again", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2);
                    }
                    else if (Count == 0)
                    {

                        // Asks before importing; the default answer is No, which leaves the table
                        // as it is.
                        if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_401"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            frmProcessing frmProc;
                            // IS_ERROR is removed before the dataset goes to BulkImportAttributes,
                            // so only attribute columns are sent. It is added back at ordinal 0
                            // whichever way the import ends.
                            oDsWrenchVsExcel.Tables["PART_ATTRIBUTE"].Columns.Remove("IS_ERROR");
                            oDsWrenchVsExcel.Tables["PART_ATTRIBUTE"].AcceptChanges();

                            // A processing window is shown around the blocking bulk import. It is
                            // closed on both the success path and the exception path.
                            frmProc = new frmProcessing();

                            try
                            {
                                frmProc.Show();
                                frmProc.BringToFront();
                                frmProc.Refresh();

                                ePartMasterReturnValue = oPartMaster.BulkImportAttributes(ref oDsWrenchVsExcel, ref sErr);

                                frmProc.Close();
                            }
                            catch
                            {
                                // An exception thrown by the import counts as a failed result.
                                ePartMasterReturnValue = CEnum.ReturnCodes.UnknownError;
                                frmProc.Close();
                            }

                            if (ePartMasterReturnValue == CEnum.ReturnCodes.OK)
                            {
                                // Puts the error column back as the first column, captioned Error,
                                // so the table keeps the layout it had before the import.
                                if (!oDsWrenchVsExcel.Tables["PART_ATTRIBUTE"].Columns.Contains("IS_ERROR"))
                                {
                                    DataColumn IsErrorColum = oDsWrenchVsExcel.Tables["PART_ATTRIBUTE"].Columns.Add("IS_ERROR", typeof(System.String));
                                    IsErrorColum.SetOrdinal(0);
                                    IsErrorColum.Caption = "Error";
                                    oDsWrenchVsExcel.AcceptChanges();
                                }
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2337"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2);
                                // A successful import closes the form.
                                Close();
                            }
                            else
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2336"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2);

                                DataColumn IsErrorColum = oDsWrenchVsExcel.Tables["PART_ATTRIBUTE"].Columns.Add("IS_ERROR", typeof(System.String));
                                IsErrorColum.SetOrdinal(0);
                                IsErrorColum.Caption = "Error";
                            }
                        }
                        
                    }
                    // Rebinds the attribute table so the error text from this run is visible. It
                    // clears any row filter on the default view and makes the error column
                    // read-only.
                    xtlTasks.DataSource = null;
                    xtlTasks.Nodes.Clear();
                    xtlTasks.Columns.Clear();
                    xtlTasks.RootValue = null;
                    oDsWrenchVsExcel.Tables["PART_ATTRIBUTE"].DefaultView.RowFilter = null;
                    xtlTasks.DataSource = oDsWrenchVsExcel.Tables["PART_ATTRIBUTE"];
                    xtlTasks.Columns["IS_ERROR"].OptionsColumn.AllowEdit = false;
                }
                catch (Exception)
                {
                }
                finally
                {
                    Count = 0;
                }
            }
        }

        /// <summary>
        /// Checks each PART_ATTRIBUTE row and writes every problem found to its IS_ERROR. A row
        /// needs a part number that exists in PART_MASTER and a plant found in PLANT_MASTER, and
        /// each part-plant pair may appear only once. Columns from ordinal 3 on are matched by name
        /// to ATTRIBUTE_MASTER: an empty value fails only when MANDATORY is 1, list attributes must
        /// match a stored list value, and free values are checked by DATA_TYPE. Always returns
        /// true; the results are in the rows.
        /// </summary>
        bool ValidateAttributes(ref DataSet oDsWrenchVsExcel, ref DataSet oDsMastersClone)
        {
            int fData;

            DataRow[] dRows = null;

            string sColumn = null;
            string sCaption = null;
            DataTable TempPartTable,
                      EachTable;

            DataView TableFilteredView = null,
         TableViewTemp = null,
         TableViewTemp1 = null;
            DateTime dtm1;
            Double dtm = 0;
            Int32 iRowsAffected;

            TempPartTable = oDsWrenchVsExcel.Tables["PART_ATTRIBUTE"];

            int iTemp = oDsWrenchVsExcel.Tables["PART_ATTRIBUTE"].Rows.Count;

            foreach (DataRow drPart in TempPartTable.Rows)
            {
                try
                {
                    // Resets the row so that repeated validations do not pile up old messages.
                    // Every check below appends with +=, and DBNull plus a string yields just that
                    // string.
                    drPart["IS_ERROR"] = DBNull.Value;

                    if (drPart["OBJECT_ID"].ToString() == String.Empty || drPart["OBJECT_ID"].ToString() == "" || drPart["OBJECT_ID"] == null)
                    {
                        //Part number is mandatory
                        drPart["IS_ERROR"] += "Value Mandatory for Part Number Field;";

                    }
                    else
                    {
                        if (drPart["PLANT_ID"].ToString() != String.Empty || drPart["PLANT_ID"].ToString() != "" || (object)drPart["PLANT_ID"].ToString() != null)
                        {
                            // Duplicate check within the sheet. The view is filtered on the same
                            // part and plant, and when more than one row matches, every match
                            // except the first returned by Select gets the duplicate message.
                            // Example: three rows share a pair; the loop marks indexes 2 and 1 and
                            // leaves 0 clean. The Contains test prevents a second mark when the
                            // other duplicates reach this check.
                            TableViewTemp = TempPartTable.DefaultView;
                            TableViewTemp.RowFilter = "TRIM(OBJECT_ID) = '" + oTools.CompileSQL(drPart["OBJECT_ID"].ToString().Trim())
                                + "' and TRIM(PLANT_ID) = '" + oTools.CompileSQL(drPart["PLANT_ID"].ToString().Trim()) + "'";

                            TableFilteredView = (DataView)TempPartTable.DefaultView;
                            if (TableFilteredView.Count > 1)
                            {

                                dRows = TempPartTable.Select("TRIM(OBJECT_ID) = '" + oTools.CompileSQL((drPart["OBJECT_ID"].ToString().Trim()))
                                    + "'  and TRIM(PLANT_ID) = '" + oTools.CompileSQL(drPart["PLANT_ID"].ToString().Trim()) + "'");

                                for (int iCount = 1; iCount < dRows.Length; iCount++)
                                {
                                    if (!dRows[dRows.Length - iCount]["IS_ERROR"].ToString().Contains("Part Number,Plant Number combination Duplicates;"))
                                    {
                                        dRows[dRows.Length - iCount]["IS_ERROR"] += "Part Number,Plant Number combination Duplicates;";
                                        TempPartTable.AcceptChanges();
                                    }
                                }
                            }
                        }
                    }
                    //Checking to see if the Part number exist in the database.
                    EachTable = (DataTable)oDsMastersClone.Tables["PART_MASTER"];
                    // Only existing parts can take attributes, so a part number missing from
                    // PART_MASTER is an error.
                    EachTable.DefaultView.RowFilter = "TRIM(PART_NO) = '" + oTools.CompileSQL(drPart["OBJECT_ID"].ToString().Trim()) + "'";
                    TableFilteredView = (DataView)EachTable.DefaultView;
                    if (TableFilteredView.Count == 0)
                    {
                        drPart["IS_ERROR"] += "Part details does not exist or Part not created;";
                    }
                    //Checking to see if the Plant exist in the database.
                    if (drPart["PLANT_ID"].ToString() == String.Empty || drPart["PLANT_ID"].ToString() == "" || (object)drPart["PLANT_ID"].ToString() == null)
                    {
                        //Plant is mandatory
                        drPart["IS_ERROR"] += "Value Mandatory for Plant Field;";
                    }
                    else
                    {
                        EachTable = (DataTable)oDsMastersClone.Tables["PLANT_MASTER"];
                        EachTable.DefaultView.RowFilter = "TRIM(PLANT_CODE) = '" + oTools.CompileSQL(drPart["PLANT_ID"].ToString().Trim()) + "'";
                        TableFilteredView = (DataView)EachTable.DefaultView;
                        if (TableFilteredView.Count > 0)
                        {
                            // The plant value is replaced by the code as stored in PLANT_MASTER.
                            // The filter trims both sides, so padded input is accepted.
                            drPart["PLANT_ID"] = TableFilteredView[0]["PLANT_CODE"];

                        }
                        else
                        {
                            drPart["IS_ERROR"] += "Invalid plant;";
                        }
                    }

                    // Columns before ordinal 3 are not treated as attributes. Each later column
                    // name is looked up in ATTRIBUTE_MASTER, and a column with no matching
                    // attribute row is not checked at all.
                    for (int j = 3; j < oDsWrenchVsExcel.Tables["PART_ATTRIBUTE"].Columns.Count; j++)
                    {
                        int l = 0;
                        int iSignIndex = 0;
                        sColumn = oDsWrenchVsExcel.Tables["PART_ATTRIBUTE"].Columns[j].ColumnName.ToString().Trim();
                        sCaption = oDsWrenchVsExcel.Tables["PART_ATTRIBUTE"].Columns[j].Caption.ToString().Trim();
                        // A continue inside this loop only moves on to the next master row with
                        // the same name. Each failed check therefore records its message once and
                        // skips the remaining checks for that value.
                        foreach (DataRow drPart1 in oDsMastersClone.Tables["ATTRIBUTE_MASTER"].Select("ATTRIBUTE_NAME ='" + sColumn + "'"))
                        {
                            if (drPart[sColumn].ToString() == String.Empty)
                            {
                                if (drPart1["MANDATORY"].ToString() == "1")
                                {

                                    drPart["IS_ERROR"] += "Value mandatory for " + sCaption + ";";
                                    continue;
                                }
                                else
                                {
                                    continue;
                                }
                            }

                            else
                            {
                                // LOV_TYPE 1 means the value must come from a list. DATA_TYPE 0 or
                                // 2 looks in NUM_LOV_MASTER, 1 in TEXT_LOV_MASTER and 3 in
                                // DATE_LOV_MASTER, always for the attribute's own ATTRIBUTE_ID. A
                                // match replaces the cell with the stored list value.
                                if (drPart1["LOV_TYPE"].ToString() == "1")
                                {
                                    if (drPart1["DATA_TYPE"].ToString() == "0" || drPart1["DATA_TYPE"].ToString() == "2")
                                    {
                                        // The ID is parsed only so that a plain number goes into
                                        // the filter; a parse failure leaves 0, which matches no
                                        // list entry.
                                        Int32.TryParse(oTools.CompileSQL(drPart1["ATTRIBUTE_ID"].ToString().Trim()), out l);
                                        EachTable = (DataTable)oDsMastersClone.Tables["NUM_LOV_MASTER"];

                                        // Numeric list values are compared as untrimmed text with
                                        // the stored LOV_VALUE.
                                        EachTable.DefaultView.RowFilter = "LOV_VALUE = '" + drPart[sColumn] + "' and (ATTRIBUTE_ID) = '" + l + "'";
                                        TableFilteredView = (DataView)EachTable.DefaultView;
                                        if (TableFilteredView.Count <= 0)
                                        {
                                            drPart["IS_ERROR"] += "Value invalid for " + sCaption + ";";
                                            continue;
                                        }
                                        else
                                        {
                                            drPart[sColumn] = TableFilteredView[0]["LOV_VALUE"];
                                        }

                                    }
                                    else if (drPart1["DATA_TYPE"].ToString() == "1")
                                    {
                                        Int32.TryParse(oTools.CompileSQL(drPart1["ATTRIBUTE_ID"].ToString().Trim()), out l);

                                        EachTable = (DataTable)oDsMastersClone.Tables["TEXT_LOV_MASTER"];
                                        EachTable.DefaultView.RowFilter = "TRIM(LOV_VALUE) = '" + oTools.CompileSQL(drPart[sColumn].ToString().Trim()) + "' and ATTRIBUTE_ID = '" + l + "'";
                                        TableFilteredView = (DataView)EachTable.DefaultView;

                                        if (TableFilteredView.Count <= 0)
                                        {
                                            drPart["IS_ERROR"] += "Value invalid for " + sCaption + ";";
                                            continue;
                                        }
                                        else
                                        {
                                            drPart[sColumn] = TableFilteredView[0]["LOV_VALUE"];
                                        }

                                    }
                                    else if (drPart1["DATA_TYPE"].ToString() == "3")
                                    {
                                        Int32.TryParse(oTools.CompileSQL(drPart1["ATTRIBUTE_ID"].ToString().Trim()), out l);

                                        EachTable = (DataTable)oDsMastersClone.Tables["DATE_LOV_MASTER"];
                                        // Date list entries are compared as text in the fixed
                                        // en-US pattern yyyy/MMM/dd HH:mm, so the cell is
                                        // converted to that pattern first. A cell that is not a
                                        // date makes Convert throw, and the row's catch reports
                                        // it.
                                        EachTable.DefaultView.RowFilter = "LOV_VALUE = '" + Convert.ToDateTime(drPart[sColumn]).ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "' and ATTRIBUTE_ID = " + l;

                                        TableFilteredView = (DataView)EachTable.DefaultView;

                                        if (TableFilteredView.Count <= 0)
                                        {
                                            drPart["IS_ERROR"] += "Value invalid for " + sCaption + ";";
                                            continue;
                                        }
                                        else
                                        {
                                            drPart[sColumn] = TableFilteredView[0]["LOV_VALUE"];
                                        }
                                    }

                                }

                                else
                                {

                                    // Free values: DATA_TYPE 0 and 2 must be numeric. Type 0 must
                                    // also fit within FIELD_SIZE characters and contain no decimal
                                    // point. Type 2 is limited to DECIMAL_SIZE digits after the
                                    // point and to FIELD_SIZE for the rest of its length.
                                    if (drPart1["DATA_TYPE"].ToString() == "0" || drPart1["DATA_TYPE"].ToString() == "2")//Numeric field
                                    {
                                        if (!(Shared.Tools.IsNumeric(drPart[sColumn])))
                                        {
                                            drPart["IS_ERROR"] += sCaption + ": Must be a numeric value;";
                                            continue;
                                        }

                                        else if (drPart1["DATA_TYPE"].ToString() == "0")
                                        {
                                            Int32 index;
                                            fData = Int32.Parse(drPart1["FIELD_SIZE"].ToString());
                                            if (drPart[sColumn].ToString().Length > fData)
                                            {

                                                drPart["IS_ERROR"] += sCaption + ":Numeric Value length is greater than the defined length [" + fData + "];";
                                                continue;
                                            }

                                            else
                                            {
                                                // A point anywhere after the first character marks a
                                                // non-integer value. Example: with FIELD_SIZE 5, the
                                                // value 12.5 passes the length check at 4
                                                // characters, but the point at index 2 adds the
                                                // integer error.
                                                index = drPart[sColumn].ToString().IndexOf(".");
                                                if (index > 0)
                                                {

                                                    drPart["IS_ERROR"] += sCaption + ":must be an integer value;";
                                                    continue;
                                                }
                                            }

                                        }

                                        else if (drPart1["DATA_TYPE"].ToString() == "2")
                                        {
                                            Int32 index;
                                            fData = Int32.Parse(drPart1["FIELD_SIZE"].ToString());
                                            // The decimal check uses the text of the parsed
                                            // double, not the cell. Example: with DECIMAL_SIZE 2,
                                            // the value 12.345 has its point at index 2 followed
                                            // by three digits, so the decimal error is added.
                                            Double.TryParse(drPart[sColumn].ToString(), out dtm);
                                            index = dtm.ToString().IndexOf(".");

                                            #region Decimal_Size
                                            Int32 iDecimal;
                                            iDecimal = Int32.Parse(drPart1["DECIMAL_SIZE"].ToString());

                                            if (index > 0)
                                            {
                                                if ((dtm.ToString().Substring(index + 1, dtm.ToString().Length - index - 1).Length) > iDecimal)
                                                {

                                                    drPart["IS_ERROR"] += sCaption + ":Number of digits after the decimal point is greater than the defined length [" + iDecimal + "];";
                                                    continue;
                                                }
                                            }
                                            #endregion

                                            if (index > 0)
                                            {
                                                for (int i = 0; i <= index; i++)
                                                {
                                                    if (dtm.ToString().Substring(i, i + 1) != "0")
                                                    {
                                                        iSignIndex = i;
                                                        break;
                                                    }
                                                }

                                                // When the first character is not 0, the length
                                                // without the point is compared with FIELD_SIZE.
                                                // Example: 12.34 with FIELD_SIZE 4 gives 5 - 1 = 4
                                                // and passes; 123.45 gives 5 and fails.
                                                if (iSignIndex == 0)
                                                {
                                                    if ((drPart[sColumn].ToString().Length - 1) > fData)
                                                    {

                                                        drPart["IS_ERROR"] += sCaption + ":Numeric Value length is greater than the defined length[" + fData + "];";
                                                    }

                                                }


                                                else
                                                {
                                                    if ((drPart[sColumn].ToString().Length - (iSignIndex + 1)) > fData)
                                                    {

                                                        drPart["IS_ERROR"] += sCaption + ":Numeric Value length is greater than the defined length[" + fData + "];";
                                                    }

                                                }

                                            }
                                            //for without decimal point

                                            else
                                            {

                                                // Without a point, the whole text counts against
                                                // FIELD_SIZE.
                                                if (drPart[sColumn].ToString().Length > fData)
                                                {

                                                    drPart["IS_ERROR"] += sCaption + ":Numeric Value length is greater than the defined length[" + fData + "];";
                                                }

                                            }
                                        }

                                    }
                                    // Text attributes are limited to FIELD_SIZE characters after
                                    // trimming.
                                    if (drPart1["DATA_TYPE"].ToString() == "1")//Text field
                                    {
                                        fData = Int32.Parse(drPart1["FIELD_SIZE"].ToString());

                                        if (drPart[sColumn].ToString().Trim().Length > fData)
                                        {
                                            drPart["IS_ERROR"] += sCaption + ":Text length is greater than the defined length [" + fData + "];";
                                            continue;
                                        }


                                    }
                                    // Date attributes only need to parse with DateTime.TryParse
                                    // under the current culture.
                                    if (drPart1["DATA_TYPE"].ToString() == "3")//Date field
                                    {

                                        if (!(DateTime.TryParse(drPart[sColumn].ToString(), out dtm1)))
                                        {
                                            drPart["IS_ERROR"] += sCaption + ":Must be a valid date;";
                                            continue;
                                        }
                                    }

                                }

                            }

                        }



                    }

                }
                catch (Exception ex)
                {
                    // Any exception in the row, such as a missing column or a non-numeric
                    // FIELD_SIZE, is added to that row's error text with the caption of the column
                    // being checked. One bad row therefore does not stop the others.
                    drPart["IS_ERROR"] += sCaption + ":" + ex.Message + " ;";
                }

                iTemp = 0;
                fData = 0;
            }

            // Clears the filter left by the duplicate check, so a bound grid sees all rows again.
            oDsWrenchVsExcel.Tables["PART_ATTRIBUTE"].DefaultView.RowFilter = null;

            return true;

        }

        /// <summary>
        /// Asks for a target .xls file, has AppLink.Excel_Interface create it, then fills it
        /// through SaveScriptToExcel. A non-OK result from CreateExcelFile becomes an exception,
        /// which is logged and shown. The sheet is written only if the file exists after creation.
        /// </summary>
        private void btnWriteToExcel_Click(object sender, System.EventArgs e)
        {
            int iResult = -1;
            string sErr = "";

            try
            {
                sfdExcel.CreatePrompt = true;
                sfdExcel.Filter = "Excel Files|*.xls";

                // Cancelling the dialog leaves everything unchanged.
                if (sfdExcel.ShowDialog(this) == DialogResult.Cancel)
                    return;

                if (sfdExcel.FileName != string.Empty)
                {
                    AppLink.Excel_Interface Excel = new AppLink.Excel_Interface();
                    iResult = Excel.CreateExcelFile(sfdExcel.FileName, ref sErr);

                    // A creation failure is turned into an exception so the catch can log and
                    // report it.
                    if (iResult != (int)CEnum.ReturnCodes.OK)
                        throw new Exception(sErr);

                    if (File.Exists(sfdExcel.FileName))
                        SaveScriptToExcel(sfdExcel.FileName);
                }
            }

            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster"); }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion

        #region Helper functions

        /// <summary>
        /// Rebuilds both tree lists from the current tables. One column is created per data column;
        /// internal key and ID columns are hidden, the error column is read-only at visible index
        /// 1, and the warning column appears only when bIsWarning is set. It then binds xtlTasks to
        /// the unfiltered parts view, selects the first part and shows the row total. Expects an
        /// IS_WARNING column on the docs table, which ValidateDocumentsUsingMasters adds. Any
        /// exception is logged and ends the rebuild.
        /// </summary>
        private void ResurrectGrid()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Commits the validation's edits so the tables are bound with clean row states.
                oDsWrenchVsExcel.AcceptChanges();

                xtlTasks.DataSource = null;
                xtlTasks.Nodes.Clear();
                xtlTasks.Columns.Clear();

                xtlDocs.DataSource = null;
                xtlDocs.Nodes.Clear();
                xtlDocs.Columns.Clear();

                int iVisibleCounter = -1;
                DevExpress.XtraTreeList.Columns.TreeListColumn wfColumn;

                // Hidden columns get VisibleIndex -1 and skip the counter, so the visible ones are
                // numbered 0, 1, 2 without gaps. Every column other than IS_ERROR stays editable.
                foreach (DataColumn oColumn in oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"].Columns)
                {
                    wfColumn = xtlTasks.Columns.AddField(oColumn.ColumnName);
                    wfColumn.Caption = oColumn.Caption;

                    switch (oColumn.ColumnName)
                    {
                        case "SL_NO":
                        case "GENO_KEY":
                        case "WORK_FLOW_TEAM_ID":
                        case "UOM_CODE":
                        case "PART_TYPE_ID":
                        case "REV_SERIES_ID":
                        case "DOC_GENO_KEY":
                        case "SOURCE_ID":
                        case "VENDOR_CODE":
                        case "SHAPE_ID":
                        case "INT_REV_NO":
                        case "PARENT_PART_SLNO":
                        // Mapped field columns have names ending in a literal backslash followed
                        // by W; this one is hidden with the internal IDs.
                        case "PART_SL_NO\\W":
                            wfColumn.VisibleIndex = -1;
                            continue;

                        case "IS_ERROR":
                            wfColumn.OptionsColumn.AllowEdit = false;
                            break;
                        default:
                            wfColumn.OptionsColumn.AllowEdit = true;
                            break;
                    }

                    // Visible columns keep the order of the table's columns.
                    wfColumn.VisibleIndex = ++iVisibleCounter;

                    // Columns are sized to their content and cannot be moved to the customisation
                    // form.
                    wfColumn.BestFit();
                    wfColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
                }

                iVisibleCounter = -1;
                foreach (DataColumn oColumn in oDsWrenchVsExcel.Tables["WRENCH_EXCEL_DOCS"].Columns)
                {
                    wfColumn = xtlDocs.Columns.AddField(oColumn.ColumnName);
                    wfColumn.Caption = oColumn.Caption;

                   // Internal document columns are hidden: internal status, parent link, serial,
                   // sheet size ID, genealogy key, link type and object type.
                   if (oColumn.ColumnName == "DOCUMENT_STATUS_INTERNAL" || oColumn.ColumnName == "PARENT_PART_SLNO" || oColumn.ColumnName == "SL_NO" || oColumn.ColumnName == "SHT_SIZE" || oColumn.ColumnName == "SL_NO"|| oColumn.ColumnName == "DOC_GENO_KEY"|| oColumn.ColumnName == "LINK_TYPE" || oColumn.ColumnName == "OBJECT_TYPE")
                   {
                       wfColumn.VisibleIndex = -1;
                   }
                   else
                   {
                   
                     if (oColumn.ColumnName == "SL_NO" || oColumn.ColumnName == "IS_ERROR")
                     {
                       wfColumn.OptionsColumn.AllowEdit = false;
                     }
                     else
                     {
                         wfColumn.OptionsColumn.AllowEdit = true;
                       
                     }
                     wfColumn.VisibleIndex = ++iVisibleCounter;
                     wfColumn.BestFit();
                     wfColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
                   }
                }

                // Both error columns go to visible index 1, right after the first visible column.
                wfColumn = (DevExpress.XtraTreeList.Columns.TreeListColumn)xtlTasks.Columns["IS_ERROR"];
                xtlDocs.Columns["IS_ERROR"].VisibleIndex = 1;
                wfColumn.VisibleIndex = 1;

                // The warning column stays hidden unless the last document validation produced a
                // warning.
                if (bIsWarning == false)
                {
                    wfColumn = (DevExpress.XtraTreeList.Columns.TreeListColumn)xtlDocs.Columns["IS_WARNING"];
                    xtlDocs.Columns["IS_WARNING"].VisibleIndex = -1;
                    wfColumn.VisibleIndex = -1;
                }
                else if (bIsWarning == true)
                {
                    wfColumn = (DevExpress.XtraTreeList.Columns.TreeListColumn)xtlDocs.Columns["IS_WARNING"];
                    xtlDocs.Columns["IS_WARNING"].VisibleIndex = 1;
                    wfColumn.VisibleIndex = 1;
                }
                oTools.Msg("Building list, Please wait...");

                oDsWrenchVsExcel.AcceptChanges();

                // An empty filter undoes any filter that PopulateErrors or an earlier lookup left
                // on the parts view.
                oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"].DefaultView.RowFilter = string.Empty;
                xtlTasks.DataSource = oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"].DefaultView;

                // Selecting node 0 throws when the list is empty; the catch keeps the rebuild
                // going in that case.
                try
                {
                    xtlTasks.Enabled = xtlDocs.Enabled = true;
                    xtlTasks.Nodes[0].Selected = true;
                    oDsWrenchVsExcel.WriteXml("C:\\Part.xml", XmlWriteMode.WriteSchema);
                }
                catch { }

                xtlTasks.KeyFieldName = "SL_No";

                oTools.Msg();

                xtlTasks.BringToFront();
                xtlDocs.BringToFront();

                // The label counts all rows of both tables, not only the failed ones.
                lblErrors.Text = "Number of records (Parts+Documents) : " + 
                    (oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"].Rows.Count + oDsWrenchVsExcel.Tables["WRENCH_EXCEL_DOCS"].Rows.Count).ToString().Trim();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "RessurrectGrid", this.Name, "Part"); }
                catch { }

            }
        }

        /// <summary>
        /// Builds oDsWrenchVsExcel from oDsExcel once; if the dataset already exists, nothing is
        /// rebuilt. In part mode it creates the parts and documents tables with fixed internal
        /// columns plus one column per mapped field, then walks the sheet. A row with a value in
        /// the part serial column starts a new part, and any row with a mapped document field
        /// filled adds a document to the latest part. In attribute mode it builds PART_ATTRIBUTE
        /// and adjusts the form. Every path returns true; a part-mode failure is logged, shown and
        /// leaves the dataset null.
        /// </summary>
        private bool FillPartList()
        {
            Type oDataType;

            object oColumNo;

            bool bIsDocumentTask;

            bool bWarnUser = false;

            if (IPartAttributeImport != (int)CEnum.ImportOperationMode.ATTRIBUTE_IMPORT)
            {
                if (oDsWrenchVsExcel != null)
                {
                    return true;
                }

                oTools.Msg("Loading Data...");
                Cursor.Current = Cursors.WaitCursor;

                oDsWrenchVsExcel = new DataSet();
                DataTable oDtWrenchVsExcel_Task = oDsWrenchVsExcel.Tables.Add();
                DataTable oDtWrenchVsExcel_Document = oDsWrenchVsExcel.Tables.Add();

                #region Tasks table structure

                // Fixed internal columns of the parts table. Validation fills the ID columns from
                // master lookups, and ResurrectGrid hides most of them.
                oDtWrenchVsExcel_Task.Columns.Add("SL_NO", typeof(int)).Caption = "Sl.No";
                oDtWrenchVsExcel_Task.Columns.Add("IS_ERROR", typeof(string)).Caption = "Error";
                oDtWrenchVsExcel_Task.Columns.Add("GENO_KEY", typeof(int)).Caption = "Genealogy Id";
                oDtWrenchVsExcel_Task.Columns.Add("WORK_FLOW_TEAM_ID", typeof(int)).Caption = "Workflow Team Id";
                oDtWrenchVsExcel_Task.Columns.Add("UOM_CODE", typeof(string)).Caption = "UOM";
                oDtWrenchVsExcel_Task.Columns.Add("WEIGHT_UOM_CODE", typeof(string)).Caption = "Weight UOM";
                oDtWrenchVsExcel_Task.Columns.Add("REV_SERIES_ID", typeof(int)).Caption = "Rev Series Id";
                oDtWrenchVsExcel_Task.Columns.Add("SOURCE_ID", typeof(int)).Caption = "Source Id";
                oDtWrenchVsExcel_Task.Columns.Add("VENDOR_CODE", typeof(int)).Caption = "Vendor Code";
                oDtWrenchVsExcel_Task.Columns.Add("SHAPE_ID", typeof(int)).Caption = "Shape Id";
                oDtWrenchVsExcel_Task.Columns.Add("PART_TYPE_ID", typeof(int)).Caption = "Part TypeId";
                oDtWrenchVsExcel_Task.Columns.Add("DOC_GENO_KEY", typeof(int)).Caption = "DOC_Genealogy Id";
               
                #endregion
                #region Documents table structure

                // Fixed internal columns of the documents table. PARENT_PART_SLNO links a document
                // to its part's SL_NO.
                oDtWrenchVsExcel_Document.Columns.Add("SL_NO", typeof(int)).Caption = "Sl.No";
                oDtWrenchVsExcel_Document.Columns.Add("IS_ERROR", typeof(string)).Caption = "Error";
                oDtWrenchVsExcel_Document.Columns.Add("DOC_GENO_KEY", typeof(string)).Caption = "DOCUMENT GENEOLOGY ID";
                oDtWrenchVsExcel_Document.Columns.Add("PARENT_PART_SLNO", typeof(int)).Caption = "Parent Part";
                oDtWrenchVsExcel_Document.Columns.Add("SHT_SIZE", typeof(int)).Caption = "Sheet Size";
                oDtWrenchVsExcel_Document.Columns.Add("LINK_TYPE", typeof(int));
                oDtWrenchVsExcel_Document.Columns.Add("OBJECT_TYPE", typeof(int));           
                #endregion

                try
                {
                    
                    // Fill in the columns from the master only
                    foreach (DataRow oExcelRow in oDsExcel.Tables["WRENCH_PART_TABLE"].Rows)
                    {
                        // The part revision field is typed int; every other mapped part field is a
                        // string.
                        switch (oExcelRow["FIELD_NAME"].ToString().Trim())
                        {
                            case "PART_REVNO\\W":
                                oDataType = typeof(int);
                                break;

                            default:
                                oDataType = typeof(string);
                                break;

                        }

                        // Column names come from the mapping table's FIELD_NAME, and captions from
                        // its CAPTION.
                        oDtWrenchVsExcel_Task.Columns.Add(oExcelRow["FIELD_NAME"].ToString().Trim(), oDataType).Caption = oExcelRow["CAPTION"].ToString().Trim();
                    }

                    foreach (DataRow oExcelRow in oDsExcel.Tables["WRENCH_DOC_TABLE"].Rows)
                    {
                        switch (oExcelRow["FIELD_NAME"].ToString().Trim())
                        {
                            // Both branches choose string, so every mapped document field is text.
                            case "DOC_REV_NO\\W":
                                oDataType = typeof(string);
                                break;

                            default:
                                oDataType = typeof(string);
                                break;

                        }

                        oDtWrenchVsExcel_Document.Columns.Add(oExcelRow["FIELD_NAME"].ToString().Trim(), oDataType).Caption = oExcelRow["CAPTION"].ToString().Trim();
                    }

                    // Appended after the mapped fields, so the mapped columns keep their place in
                    // the sheet mapping order.
                    oDtWrenchVsExcel_Task.Columns.Add("PARENT_PART_SLNO", typeof(int)).Caption = "Parent Part";
                    oDtWrenchVsExcel_Task.Columns.Add("INT_REV_NO", typeof(int)).Caption = "Rev Number";
                    oDtWrenchVsExcel_Task.AcceptChanges();

                    // Resolves the sheet column that holds the part serial. The LINK of the
                    // PART_SL_NO\W mapping row is the key of the EXCEL_PART_COLUMNS row that names
                    // the sheet column. Rows.Find needs primary keys on both tables, and an
                    // unmapped serial throws, which the catch below reports as a load failure.
                    string sExcelColumn = oDsExcel.Tables["EXCEL_PART_COLUMNS"].Rows.Find(
                                        oDsExcel.Tables["WRENCH_PART_TABLE"].Rows.Find("PART_SL_NO\\W")["LINK"])["EXCEL_COLUMN_NAME"].ToString().Trim();

                    DataTable oExcelSheetTable = oDsExcel.Tables["EXCEL_SHEET"];
                    oExcelSheetTable.AcceptChanges();

                    // iSrNo numbers parts across the whole sheet; iSubNo numbers documents within
                    // the current part.
                    int iSrNo, iSubNo;
                    iSrNo = iSubNo = 0;

                    DataRow oNewTask = null;
                    // Example: sheet rows A (serial 1, document fields set), B (serial empty,
                    // document fields set) and C (serial 2, no document fields) give part 1 with
                    // documents 1 and 2, and part 2 with none. Document numbers restart at 1 for
                    // each part.
                    foreach (DataRow oExcelRow in oDsExcel.Tables["EXCEL_SHEET"].Rows)	// Assuming the ID field is not empty
                    {
                        DataRow oNewDocument = null;

                        // A non-blank serial makes this sheet row a part; the same sheet row may
                        // also carry a document.
                        if (oExcelRow[sExcelColumn] != DBNull.Value && !oExcelRow[sExcelColumn].ToString().Trim().Equals(string.Empty))
                        {
                            bIsDocumentTask = false;

                            #region Filling in standard fields for Tasks

                            oNewDocument = oDtWrenchVsExcel_Task.NewRow();
                            try
                            {
                                // Part SL_NO is a running count over the sheet and does not depend
                                // on the serial text.
                                oNewDocument["SL_NO"] = ++iSrNo;

                                foreach (DataRow oMasterRow in oDsExcel.Tables["WRENCH_PART_TABLE"].Rows)
                                {
                                    oColumNo = oMasterRow["LINK"];

                                    // A mapping row with no LINK has no sheet column, so that
                                    // field stays null.
                                    if (oColumNo == DBNull.Value)    // Unassigned fields
                                        continue;

                                    // A sheet column that cannot be found leaves the field null
                                    // instead of failing the row.
                                    try { oNewDocument[oMasterRow["FIELD_NAME"].ToString().Trim()] = oExcelRow[oDsExcel.Tables["EXCEL_PART_COLUMNS"].Rows.Find(oColumNo)["EXCEL_COLUMN_NAME"].ToString().Trim()]; }
                                    catch
                                    {
                                        oNewDocument[oMasterRow["FIELD_NAME"].ToString().Trim()] = DBNull.Value;
                                    }
                                }

                            }
                            catch
                            {
                            }

                            // The part row is added even if copying one of its fields failed,
                            // since such a failure only empties that field.
                            oDtWrenchVsExcel_Task.Rows.Add(oNewDocument);


                            // Remembers the part that documents on this and the following sheet
                            // rows belong to.
                            oNewTask = oNewDocument;
                            iSubNo = 0;
                            #endregion
                        }

                        #region Filling in standard fields for Documents

                        // Every sheet row, whether or not it is a part, is also tried as a
                        // document row.
                        oNewDocument = oDtWrenchVsExcel_Document.NewRow();

                        bIsDocumentTask = false;
                        try
                        {
                            foreach (DataRow oMasterRow in oDsExcel.Tables["WRENCH_DOC_TABLE"].Rows)
                            {
                                oColumNo = oMasterRow["LINK"];

                                if (oColumNo == DBNull.Value)    // Unassigned fields
                                    continue;

                                try { oNewDocument[oMasterRow["FIELD_NAME"].ToString().Trim()] = oExcelRow[oDsExcel.Tables["EXCEL_DOC_COLUMNS"].Rows.Find(oColumNo)["EXCEL_COLUMN_NAME"].ToString().Trim()]; }
                                catch
                                {
                                    oNewDocument[oMasterRow["FIELD_NAME"].ToString().Trim()] = DBNull.Value;
                                }


                                // A single non-blank mapped document field is enough to make the
                                // row a document.
                                if (oNewDocument[oMasterRow["FIELD_NAME"].ToString().Trim()].ToString().Trim() != String.Empty)
                                    bIsDocumentTask = true;

                            }

                        }
                        catch
                        {
                        }

                        if (bIsDocumentTask)
                        {
                            // Documents that appear before the first part have no parent. They are
                            // discarded, and the user is warned once after loading.
                            if (oNewTask != null)   // Subtask for some task
                            {
                                oNewDocument["PARENT_PART_SLNO"] = oNewTask["SL_NO"];
                                // iSubNo was reset when the part was created, so a document's
                                // SL_NO is unique only within its part.
                                oNewDocument["SL_NO"] = ++iSubNo;
                                oDtWrenchVsExcel_Document.Rows.Add(oNewDocument);
                            }
                            else
                            {
                                bWarnUser = true;
                                oNewDocument.Delete();
                            }
                        }
                        else
                        {
                            oNewDocument.Delete();
                        }


                        #endregion
                    }

                    // The tables get their final names only here; the code above uses direct
                    // references to them.
                    oDtWrenchVsExcel_Task.TableName = "WRENCH_EXCEL_PART";
                    oDtWrenchVsExcel_Document.TableName = "WRENCH_EXCEL_DOCS";

                    // SL_NO becomes the parts key, which Rows.Find relies on during document
                    // validation. The PART_DOCUMENTS relation ties documents to that key, and
                    // adding it also creates a foreign-key constraint between the two columns.
                    oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"].PrimaryKey = new DataColumn[] { oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"].Columns["SL_NO"] };
                    oDsWrenchVsExcel.Relations.Add("PART_DOCUMENTS", 
                        oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"].Columns["SL_NO"], 
                        oDsWrenchVsExcel.Tables["WRENCH_EXCEL_DOCS"].Columns["PARENT_PART_SLNO"]);

                    oDsWrenchVsExcel.AcceptChanges();
                }
                catch (Exception oEx)
                {
                    // Null marks a failed load, so a later call to FillPartList will try again.
                    oDsWrenchVsExcel = null;
                    try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "PartMaster"); }
                    catch { }

                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_160"), 2100038, true) + "\n\n" + oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                oTools.Msg();
                Cursor.Current = Cursors.Default;


                if (bWarnUser)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3517"), 2100039, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            else if (iPartAttributeImport == (int)CEnum.ImportOperationMode.ATTRIBUTE_IMPORT)
            {
                if (oDsWrenchVsExcel != null)
                {
                    return true;
                }

                oTools.Msg("Loading Data...");
                Cursor.Current = Cursors.WaitCursor;

                oDsWrenchVsExcel = new DataSet();
                DataTable PartAttribTable = oDsWrenchVsExcel.Tables.Add();

                #region Tasks table structure

                // IS_ERROR is created first so it sits at ordinal 0, ahead of the attribute
                // columns.
                PartAttribTable.Columns.Add("IS_ERROR", typeof(string)).Caption = "Error";
                #endregion


                try
                {

                    // Fill in the columns from the master only
                    for (int iLoop = 0; iLoop < oDsExcel.Tables["EXCEL_PART_ATTRIBUTES"].Rows.Count; iLoop++)
                    {


                        // One string column per attribute mapping row, named by FIELD_NAME and
                        // captioned by CAPTION.
                        PartAttribTable.Columns.Add(oDsExcel.Tables["EXCEL_PART_ATTRIBUTES"].Rows[iLoop]["FIELD_NAME"].ToString().Trim(), typeof(string)).Caption = oDsExcel.Tables["EXCEL_PART_ATTRIBUTES"].Rows[iLoop]["CAPTION"].ToString().Trim();
                    }
                    PartAttribTable.AcceptChanges();

                    DataRow NewPartAttribRow = null;
                    // Each sheet row becomes one attribute row. A mapping row with an empty
                    // EXCEL_FIELD leaves its column null, and copied values are stored as trimmed
                    // text.
                    for (int iLoop = 0; iLoop < oDsExcel.Tables["EXCEL_SHEET"].Rows.Count; iLoop++)	// Assuming the ID field is not empty
                    {

                        NewPartAttribRow = PartAttribTable.NewRow();

                        foreach (DataRow oMasterRow in oDsExcel.Tables["EXCEL_PART_ATTRIBUTES"].Rows)
                        {
                            DataRow oExcelRow = oMasterRow;
                            if (oExcelRow["EXCEL_FIELD"].ToString() != "")
                                NewPartAttribRow[oExcelRow["FIELD_NAME"].ToString().Trim()] = oDsExcel.Tables["EXCEL_SHEET"].Rows[iLoop][oExcelRow["EXCEL_FIELD"].ToString().Trim()].ToString().Trim();

                        }
                        PartAttribTable.Rows.Add(NewPartAttribRow);
                    }

                    PartAttribTable.AcceptChanges();

                    PartAttribTable.TableName = "PART_ATTRIBUTE";


                    // Switches the form to the attribute layout: relabels the import button, hides
                    // the documents list and its label, and makes the parts list taller.
                    btnImportToWbs.Text = "Import Attributes";

                    xtlDocs.Visible = false;

                    xtlTasks.RootValue = null;
                    label3.Visible = false;
                    label2.Text = "Part Attribute details:";
                    xtlTasks.Height = 485;


                }
                catch (Exception oEx)
                {
                    try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "PartMaster"); }
                    catch { }

                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_160"), 2100038, true) + "\n\n" + oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            return true;
        }

        /// <summary>
        /// Runs SetLevelAndParent on every part row, using the TASK_SL_NO\W, IS_LATEST\W and
        /// TASK_REVNO\W fields, and ticks the progress bar once per row. An exception in a row is
        /// logged and written to that row's IS_ERROR; only a failure outside the row loop returns
        /// false.
        /// </summary>
        private bool ValidateLevel()
        {

            DataRow newRow;
            DataTable tasksTable = oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"];

            try
            {
                // Commits pending changes before the per-row edits start.
                tasksTable.AcceptChanges();

                foreach (DataRow sourceRow in tasksTable.Rows)
                {

                    oProgressManager.Increment(false);
                    newRow = sourceRow;
                    // Passes the row and table by reference so the helper writes its messages
                    // straight into the row.
                    try { SetLevelAndParent(ref newRow, ref tasksTable, "TASK_SL_NO\\W", "IS_LATEST\\W", "TASK_REVNO\\W"); }
                    catch (Exception ex)
                    {
                        try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster"); }
                        catch { }

                        newRow["IS_ERROR"] += "Error:" + ex.Message;
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks one row's dotted serial, such as 2.3, against the table's other rows and records
        /// each problem in IS_ERROR. The serial must be positive integers joined by dots, the
        /// latest flag must be filled, a serial may be latest on one row only, and a non-latest row
        /// needs exactly one latest row with its serial. Nested serials need their parent and
        /// previous sibling once among latest rows. The revision (empty means 0) must be a
        /// non-negative integer, unique per serial, and highest on the latest row.
        /// </summary>
        private bool SetLevelAndParent(ref DataRow roNewRow, ref DataTable roTable, string vsLevelMappedField, string vsIsLatestMappedField, string vsTaskRevNoMappedField)
        {
            bool bResult = true;
            bool bIsIntermediateLevel = true;

            int i;
            int iTemp = -1;

            int[] aLevel;
            string sThisKey = roNewRow[vsLevelMappedField].ToString().Trim();
            string sParentKey, sIntermediatePart;
            string[] asLevels;
            DataView oTableFilteredView;
            DataRow newRow;

            // A serial that starts or ends with a dot is rejected before splitting. An empty
            // serial makes Substring throw to the caller.
            if (sThisKey.Substring(0, 1).Equals(".") || sThisKey.Substring(sThisKey.Length - 1, 1).Equals("."))
            {
                newRow = roNewRow;
                newRow["IS_ERROR"] += "Invalid Part Sl.No specified;";
                return false;
            }

            asLevels = sThisKey.Split('.');

            if (!(asLevels.Length > 0))
            {
                newRow = roNewRow;
                newRow["IS_ERROR"] += "Part Sl.No not specified;";
                return false;
            }

            aLevel = new int[asLevels.Length];

            for (i = 0; i < asLevels.Length; i++)
            {
                // Each segment must parse as an integer greater than 0, so 1.0.2 and 1.a both
                // fail.
                if (!(Int32.TryParse(asLevels[i], out aLevel[i]) && aLevel[i] > 0))
                {
                    newRow = roNewRow;
                    newRow["IS_ERROR"] += "Invalid Part Sl.No;";
                    return false;
                }
            }

            // The latest flag must be filled. Only its first letter, upper-cased, is later
            // compared with Y.
            if (roNewRow[vsIsLatestMappedField].ToString().Trim() == string.Empty)
            {
                newRow = roNewRow;
                newRow["IS_ERROR"] += "Type of Part unspecified;";
                return false;
            }

            // A view of the rows with this serial whose latest flag starts with Y; both branches
            // below use it.
            roTable.DefaultView.RowFilter = "TRIM([" + vsLevelMappedField + "])='" + sThisKey + "' AND SUBSTRING(TRIM([" + vsIsLatestMappedField + "]),1,1) = 'Y'";
            oTableFilteredView = (DataView)roTable.DefaultView;

            // For a latest row the view includes the row itself, so more than one match means the
            // serial is latest twice. A non-latest row needs exactly one latest row with its
            // serial.
            if (roNewRow[vsIsLatestMappedField].ToString().Trim().Substring(0, 1).ToUpper().Equals("Y"))
            {
                if (oTableFilteredView.Count > 1)
                {
                    newRow = roNewRow;
                    newRow["IS_ERROR"] += "Part Sl.No already used;";
                    return false;
                }
            }

            else
            {
                if (!(oTableFilteredView.Count == 1))
                {
                    newRow = roNewRow;
                    newRow["IS_ERROR"] += "Latest version not specified;";
                }
            }

            // A single segment is top level and gets no parent value.
            if (aLevel.Length == 1) 
            {
                roNewRow["SL_NO"] = System.DBNull.Value;
            }

            else
            {
                // Example: for 1.2.3 the loop builds sParentKey 1.2 and sIntermediatePart 1.2.
                // (with a trailing dot). The parent check looks for one latest row 1.2. Since the
                // last segment, 3, is above 1, the sibling check then looks for one latest row
                // 1.2.2.
                sParentKey = sIntermediatePart = string.Empty;
                for (i = 0; i < aLevel.Length - 1; i++)
                {
                    sParentKey += aLevel[i].ToString().Trim() + (i < aLevel.Length - 2 ? "." : string.Empty);
                    sIntermediatePart += aLevel[i].ToString().Trim() + ".";
                }

                roTable.DefaultView.RowFilter = "TRIM([" + vsLevelMappedField + "])='" + sParentKey + "' AND SUBSTRING(TRIM([" + vsIsLatestMappedField + "]),1,1) = 'Y'";
                oTableFilteredView = (DataView)roTable.DefaultView;

                // No latest row with the parent serial, or more than one, is reported. The method
                // then returns before the sibling and revision checks.
                if (!(oTableFilteredView.Count > 0))
                {
                    newRow = roNewRow;
                    newRow["IS_ERROR"] += "No Parent specified;";
                    bResult = false;
                }

                else if (oTableFilteredView.Count > 1)
                {
                    newRow = roNewRow;
                    newRow["IS_ERROR"] += "Multiple parents specified;";
                    bResult = false;
                }

                if (bResult == false) // this allows to indicate all the errors not just the first
                    return bResult;

                // Else fill it in
                roNewRow["SL_NO"] = oTableFilteredView[0]["SL_NO"];

                // Intermediate level must exist
                if (aLevel[aLevel.Length - 1] > 1)
                {
                    roTable.DefaultView.RowFilter = "TRIM([" + vsLevelMappedField + "])='" + sIntermediatePart + (aLevel[aLevel.Length - 1] - 1).ToString().Trim() + "' AND SUBSTRING(TRIM([" + vsIsLatestMappedField + "]),1,1) = 'Y'";
                    oTableFilteredView = (DataView)roTable.DefaultView;

                    if (!(oTableFilteredView.Count > 0))
                    {
                        newRow = roNewRow;
                        newRow["IS_ERROR"] += "Immediate previous Part Sl.No missing;";
                        bResult = false;
                    }

                    else if (oTableFilteredView.Count > 1)
                    {
                        newRow = roNewRow;
                        newRow["IS_ERROR"] += "Immediate previous Part Sl.No used multiple times;";
                        bResult = false;
                    }
                }
            }

            // An empty revision counts as revision 0 and is written back to the row.
            if (roNewRow[vsTaskRevNoMappedField] == DBNull.Value || roNewRow[vsTaskRevNoMappedField].ToString().Equals(""))
            {
                roNewRow[vsTaskRevNoMappedField] = 0;
            }
            
            // A revision that is not a non-negative integer is reported, and the duplicate checks
            // are skipped.
            if (!(Int32.TryParse(roNewRow[vsTaskRevNoMappedField].ToString(), out iTemp) && iTemp >= 0))
            {
                newRow = roNewRow;
                newRow["IS_ERROR"] += "Invalid Part Rev.No;";
                return bResult;
            }
            // Revision checks: two rows with the same serial and revision is an error, and for the
            // latest row, any other row with this serial and an equal or higher revision is an
            // error. Example: serial 2 with revisions 0 (latest) and 1 gives two rows at >= 0 and
            // fails; revisions 1 (latest) and 0 match only the latest row and pass. Filter errors
            // are swallowed and leave bResult unchanged.
            try
            {
                // For duplicates
                roTable.DefaultView.RowFilter = "TRIM([" + vsLevelMappedField + "])='" + sThisKey + "' AND [" + vsTaskRevNoMappedField + "]=" + iTemp + string.Empty;
                oTableFilteredView = (DataView)roTable.DefaultView;
                if (oTableFilteredView.Count > 1)
                {
                    newRow = roNewRow;
                    newRow["IS_ERROR"] += "Part Rev.No already used;";
                    return false;
                }

                // MAX(Rev.No) must be one of them
                if (roNewRow[vsIsLatestMappedField].ToString().Trim().Substring(0, 1).ToUpper().Equals("Y"))
                {
                    roTable.DefaultView.RowFilter = "TRIM([" + vsLevelMappedField + "])='" + sThisKey + "' AND [" + vsTaskRevNoMappedField + "]>=" + iTemp + string.Empty;
                    oTableFilteredView = (DataView)roTable.DefaultView;
                    if (oTableFilteredView.Count > 1)
                    {
                        newRow = roNewRow;
                        newRow["IS_ERROR"] += "Part Rev.No of latest Part must be the maximum;";
                        return false;
                    }
                }
            }
            catch { }

            return bResult;
        }

        /// <summary>
        /// Sets the STATUS of one WBS_IMPORT_HDR row through oTools.ExecuteSQL, with both numbers
        /// written into the statement text. Shows a message either way and returns the OK return
        /// code or -1.
        /// </summary>
        private int UpdateScriptStatus(EWBS_IMPORT_STATUS veWbsScriptStat, int viImportID)
        {
            int iResult = -1;
            string sErr = string.Empty;

            string[] asSqlStmt = new string[1];
            asSqlStmt[0] = "UPDATE WBS_IMPORT_HDR SET STATUS = " + (int)veWbsScriptStat + " WHERE IMPORT_ID = " + viImportID;

            string[] asTables = null;

            try
            {
                iResult = oTools.ExecuteSQL(oTools.Native, asSqlStmt, ref asTables, ref sErr);
                if (iResult == -1)
                    throw new Exception(oTools.GetMessage("Saving the data failed at server...", 2100040, true) + "\n\n" + sErr);

                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1836"), 2100041, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return (int)CEnum.ReturnCodes.OK;
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster"); }
                catch { }

                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1835"), 2100042, true) + "\n\n" + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return -1;
            }
        }

        /// <summary>
        /// Computes the next free IMPORT_ID. It returns 1 when the table is empty, because MAX then
        /// yields null and reads as empty text; otherwise it returns the maximum plus one, so a
        /// maximum of 41 gives 42. It returns 0 when the query or the conversion fails, which
        /// AddOrUpdateImportScript treats as an error.
        /// </summary>
        private int GetMaxID()
        {
            string sTableName = "WBS_IMPORT_HDR";
            string sIDColumnName = "IMPORT_ID";

            string[] asTables;
            string sErr;

            DataSet oDsMaxID;

            string[] asSqlStmts = new string[1];
            // The statement text starts with *, like the other oTools.GetData statements in this
            // form.
            asSqlStmts[0] = "*,SELECT MAX(" + sIDColumnName + ") as MaxValue FROM " + sTableName + string.Empty;

            asTables = asSqlStmts;

            sErr = string.Empty;
            oDsMaxID = null;

            try
            {
                if (oTools.GetData(oTools.Native, asTables, ref oDsMaxID, ref sErr) == -1)
                    return 0;

                try
                {
                    if (oDsMaxID.Tables[0].Rows[0]["MaxValue"].ToString().Equals(string.Empty))
                        return 1;

                    else
                        return (1 + System.Convert.ToInt32(oDsMaxID.Tables[0].Rows[0][0].ToString()));
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Writes the import-script header. When vbIsAdd, it inserts a row with a fresh ID from
        /// GetMaxID, status CREATED and the server's current date; otherwise it updates the date,
        /// user and file of row viImportID. Text values pass through oTools.CompileSQL before being
        /// quoted. Shows the outcome and returns the OK return code or -1.
        /// </summary>
        private int AddOrUpdateImportScript(int viWBSid, string vsUserName, int viFileID, bool vbIsAdd, int viImportID)
        {
            int iResult = -1;
            int iMaxID = -1;

            string sErr = string.Empty;
            string sCurrentDate = string.Empty;

            string[] asSqlStmt;
            string[] asTables = null;

            try
            {
                iResult = oTools.GetDate(ref sCurrentDate, ref sErr);
                if (iResult == -1)
                    throw new Exception(oTools.GetMessage("Getting current date failed at server...", 2100043, true) + "\n\n" + sErr);

                if (vbIsAdd)
                {
                    // An ID of 0 or less means GetMaxID failed, so nothing is inserted.
                    if ((iMaxID = GetMaxID()) <= 0)
                        throw new Exception(oTools.GetMessage("Generating Identification failed at server...", 2100044, true));
                }

                asSqlStmt = new string[1];
                // IMPORT_ID, WBS_ID, status and file ID are written as numbers; the date and the
                // user name are quoted text.
                asSqlStmt[0] = vbIsAdd ? "INSERT INTO WBS_IMPORT_HDR(IMPORT_ID,WBS_ID,CREATED_ON,CREATED_BY,STATUS,FILE_ID) VALUES(" + iMaxID + "," + viWBSid + ",'" + oTools.CompileSQL(sCurrentDate) + "','" + oTools.CompileSQL(vsUserName) + "'," + (int)EWBS_IMPORT_STATUS.CREATED + "," + viFileID + ")" :
                                    "UPDATE WBS_IMPORT_HDR SET CREATED_ON = '" + oTools.CompileSQL(sCurrentDate) + "',CREATED_BY ='" + oTools.CompileSQL(vsUserName) + "',FILE_ID=" + viFileID + " WHERE IMPORT_ID = " + viImportID;

                iResult = oTools.ExecuteSQL(oTools.Native, asSqlStmt, ref asTables, ref sErr);

                if (iResult == -1)
                    throw new Exception(oTools.GetMessage("Saving the data failed at server...", 2100045, true) + "\n\n" + sErr);
                else
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1832"), 2100046, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return (int)CEnum.ReturnCodes.OK;
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster"); }
                catch { }

                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1831"), 2100047, true) + "\n\n" + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return -1;
            }
        }

        /// <summary>
        /// Removes the stored script file through Utilities.DocumentTools. Returns 1 on success;
        /// otherwise it logs and shows the error and returns -1. Callers continue either way.
        /// </summary>
        private int DeleteCurrentScript(int iImportFileID)
        {
            int iResult = -1;
            string sErr = string.Empty;

            try
            {
                Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                iResult = oDocTool.Remove_File(iImportFileID, ref sErr);

                if (iResult == -1)
                    throw new Exception(sErr);

                return 1;
            }
            catch (Exception Excep)
            {
                try { oTools.ErrorLog(Excep.ToString(), Excep.Message, "", this.Name, "PartMaster"); }
                catch { }

                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3132"), 2100048, true) + "\n\n" + Excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return -1;
            }
        }
        
        /// <summary>
        /// Reverse of btnSaveScript_Click. It copies the stored script file to the temporary
        /// TempScript.xml and reads it, with its schema, into a new oDsWrenchVsExcel that replaces
        /// the current one. It then rebuilds the grids. Any failure is logged and shown, and the
        /// method returns false.
        /// </summary>
        private bool ReloadScript(int viImportFileID)
        {
            int iResult = -1;
            string sFilePath;
            string sErr = string.Empty;

            try
            {
                // Create the file name to be stored in temp and path of the same.
                sFilePath = Path.GetTempPath() + "\\" + "TempScript.xml";

                Utilities.DocumentTools oDocumentTools;
                oDocumentTools = new Utilities.DocumentTools(ref oTools);                
                // sFilePath is passed by reference, and the file read below is the one at the path
                // it holds after the call.
                iResult = oDocumentTools.Copy_File(viImportFileID, ref sFilePath, ref sErr);

                if (iResult == -1)
                    throw new Exception(sErr);

                // Wipe off what ever is there and start afresh
                oDsWrenchVsExcel = new DataSet();
                oDsWrenchVsExcel.ReadXml(sFilePath, XmlReadMode.ReadSchema);
                oDsWrenchVsExcel.AcceptChanges();

                ResurrectGrid();
                return true;
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster"); }
                catch { }

                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1950"), 2100049, true) + "\n\n" + ex.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        /// <summary>
        /// Loads the lookup tables into oDsMastersClone unless they are already loaded. asSqlStmt
        /// holds the select list of each query and asTableNames the matching FROM part, index for
        /// index, and both go to SelectGeneric. On success the result tables are named: the indexes
        /// listed in the switch get fixed names, and the rest take their FROM text as the name. On
        /// failure the dataset stays null and the error is shown.
        /// </summary>
        private bool FillMasterClones()
        {
            bool bResult;

            int iLoop;
            string sErr = string.Empty;

            string[] asTableNames = null;

            if (oDsMastersClone != null)
                return true;

            // Entry i here pairs with entry i of asTableNames, so both arrays must keep the same
            // order and length when a query is added.
            string[][] asSqlStmt = new string[23][]
        {		/*0*/		new string[] { "GENO_KEY", "GEN_STR_DISP_STYLE_CODE  AS TASK_GENEALOGY" },
					/*1*/		new string[] { "TASK_CHAR_GROUP_ID", "TASK_CHAR_GROUP" },
					/*2*/		new string[] { "GENO_KEY ", "GEN_STR_DISP_STYLE_CODE  AS DOCUMENT_GENEALOGY" },
					/*3*/		new string[] { "GENO_KEY", "GENEALOGY_STRING" },
					/*4*/		new string[] { "APR_REQ_CODE" },
					/*5*/		new string[] { "VENDOR_CODE" },
					/*6*/		new string[] { "CUSTOMER_CODE" },
					/*7*/		new string[] { "OTHER_UNIT_CODE" },
					/*8*/		new string[] { "DISPLN_CODE" },
					/*9*/		new string[] { "WF_TEAM_MST.WF_TEAM_ID", "WF_TEAM_NAME", "REL" },
					/*10*/		new string[] { "PART_NO", "STRUCTURE_ID", "GROUP_CODE" },
					/*11*/		new string[] { "SHT_SIZE", "SHT_DESC" },
					/*12*/		new string[] { "LOGIN_NAME" },
					/*13*/		new string[] { "PLANT_CODE " },
					/*14*/		new string[] { "APP_STAT_CODE" },
					/*15*/		new string[] { "TASK_CODE" },
					/*16*/		new string[] { "AREA_CODE,AREACODE_ID" },
					/*17*/		new string[] { "SL_NO,STAGE_NAME,DESCRIPTION" },
					/*18*/		new string[] { "DISTINCT -1 PLAN_ID, -1 TASK_ID, SL_NO, WT.STAGE_NAME, DESCRIPTION, 'A' ROW_STATUS,WT.WF_TEAM_ID " },
					/*19*/		new string[] { "TASK_ID, TASK_NAME, DOC_NO, WBS_NAME" },
					/*20*/		new string[] { "DOC_NO,SHEET_NO" },
					/*21*/		new string[] { " DISTINCT FIELD_NAME,CM.CHAR_NAME, CM.CHAR_ID, CM.DATA_TYPE, CM.FIELD_SIZE, CM.DECIMAL_SIZE, CM.IS_MANDATORY, CM.LOV_TYPE, CM.DEFAULT_VALUE, CL.OBJ_TYPE, CL.OBJ_TYPE_ID,CM.TABLE_ID " },
					/*22*/		new string[] { " CHAR_ID,LOV_VALUE " },
        };

            asTableNames = new string[] { "GENEALOGY WHERE GENO_KEY NOT IN (SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=1) AND OBJECT=1",
																		  "WBS_TASK_CHAR_GROUP",
																			"GENEALOGY WHERE GENO_KEY NOT IN (SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=0) AND OBJECT=0",
																			"GENEALOGY WHERE LEVEL_NUMBER= ( SELECT MAX(LEVEL_NUMBER) FROM LEVEL_MASTER WHERE OBJECT = 0) and GENEALOGY.OBJECT = 0",
																			"DOC_APR_REQ_CODES_MSTR",
																			"VENDOR_HDR_MST",
																			"CUSTOMER_MSTR",
																			"OTHUNIT_HDR_MSTR",
																			"DISCIPLINE_MSTR",																			
																			"WF_TEAM_MST,((SELECT DISTINCT (WF_TEAM_ID) WF_TEAM_ID,'REL' AS REL FROM WF_TEAM_STAGE_DET WHERE (STAGE_TYPE = 2 OR STAGE_TYPE =3)) UNION (SELECT DISTINCT (WF_TEAM_ID) WF_TEAM_ID,'NREL' AS REL FROM WF_TEAM_STAGE_DET WHERE WF_TEAM_ID NOT IN (SELECT DISTINCT (WF_TEAM_ID) FROM WF_TEAM_STAGE_DET WHERE (STAGE_TYPE = 2 OR STAGE_TYPE =3))))A WHERE A.WF_TEAM_ID = WF_TEAM_MST.WF_TEAM_ID AND STATUS = 1 ORDER BY REL",
                                                                            "ORDER_SYSTEM WHERE ORDER_ID = "+iOrderId,
                                                                            "DOC_SIZE_MSTR",
																			"USER_MSTR",
																			" PLANT_MASTER ",
																			"ORDER_APP_STATUS_CODES WHERE ORDER_ID = "+iOrderId,
																		    "WBS_DETAILS WHERE WBS_ID = "+iWbsID,
																		    "ORDER_AREA WHERE ORDER_ID="+iOrderId, 
																		    "ORDER_WFPLAN_TEMPLATE WHERE PROJECT_ID="+iOrderId+"ORDER BY SL_NO",                                                                             
                                                                            "ORDER_WFPLAN_TEMPLATE OT "+
	                                                                        " INNER JOIN WBS_HEADER WH ON WH.ORDER_ID = OT.PROJECT_ID " +
	                                                                        " INNER JOIN WF_TEAM_STAGE_DET WT ON WT.STAGE_NAME = OT.STAGE_NAME "+
	                                                                        " WHERE WH.WBS_ID = "+iWbsID+" ORDER BY SL_NO",
		                                                                  	"  WBS_DETAILS WD " +
	                                                                    	"INNER JOIN WBS_HEADER WH " +
	                                                                    	" ON WH.WBS_ID = WD.WBS_ID WHERE DOC_NO <>'' AND IS_DELETED = 0",
	                                                                        " DOC_INFO ORDER BY DOC_NO",

                                                                             " CUSTOM_OBJ_TYPE_CLASS_LINK CL "+
                                                                             "LEFT OUTER JOIN  CUSTOM_CLASS_CHAR_MSTR CLC "+
                                                                             "ON  CL.CLASS_ID = CLC.CLASS_ID "+
                                                                             "LEFT OUTER JOIN CUSTOM_CHAR_MSTR CM "+
                                                                             "ON  CLC.CHAR_ID = CM.CHAR_ID "+
                                                                             "WHERE (CL.OBJ_TYPE = 1 OR CL.OBJ_TYPE = 0 ) AND (CM.FIELD_NAME IS NOT NULL)",
                                                                              " CUSTOM_LOV_MSTR WHERE CHAR_ID IN "+
                                                                              "(SELECT DISTINCT CM.CHAR_ID  FROM CUSTOM_OBJ_TYPE_CLASS_LINK CL LEFT JOIN CUSTOM_CLASS_CHAR_MSTR CLC  "+
                                                                              "ON CL.CLASS_ID=CLC.CLASS_ID LEFT JOIN CUSTOM_CHAR_MSTR CM  ON CLC.CHAR_ID=CM.CHAR_ID WHERE (CL.OBJ_TYPE=0 OR CL.OBJ_TYPE=1 )  "+
                                                                              "AND CM.FIELD_NAME IS NOT NULL )"};

            // The loaded tables are renamed only if SelectGeneric succeeds; otherwise the clone is
            // discarded so the next call tries again.
            if (!(bResult = SelectGeneric(asSqlStmt, asTableNames, null, ref oDsMastersClone, ref sErr)))
            {
                oDsMastersClone = null;
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1946"), 2100052, true) + "\n\n" + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                for (iLoop = 0; iLoop < asTableNames.Length; iLoop++)
                {
                    switch (iLoop)
                    {
                        case 0:
                            oDsMastersClone.Tables[iLoop].TableName = "WBS_TASK_TYPE_MSTR";
                            break;
                        case 2:
                            oDsMastersClone.Tables[iLoop].TableName = "DOC_GENEALOGY";
                            break;

                        case 9:
                            oDsMastersClone.Tables[iLoop].TableName = "WF_TEAM_MST";
                            break;
                        case 10:
                            oDsMastersClone.Tables[iLoop].TableName = "ORDER_SYSTEM";
                            break;
                        case 13:
                            oDsMastersClone.Tables[iLoop].TableName = "ORDER_APP_STATUS_CODES";
                            break;
                        case 14:
                            oDsMastersClone.Tables[iLoop].TableName = "WBS_DETAILS";
                            break;
                        case 15:
                            oDsMastersClone.Tables[iLoop].TableName = "ORDER_AREA";
                            break;
                        case 16:
                            oDsMastersClone.Tables[iLoop].TableName = "ORDER_WFPLAN_TEMPLATE";
                            break;
                        case 17:
                            oDsMastersClone.Tables[iLoop].TableName = "ORDER_WFPLAN_STAGES";
                            break;
                        case 18:
                            oDsMastersClone.Tables[iLoop].TableName = "TASK_DOC_DETAILS";
                            break;
                        case 19:
                            oDsMastersClone.Tables[iLoop].TableName = "DOC_NO_DETAILS";
                            break;
                        case 20:
                            oDsMastersClone.Tables[iLoop].TableName = "CHAR_DETAILS";
                            break;
                        case 21:
                            oDsMastersClone.Tables[iLoop].TableName = "LOV_DETAILS";
                            break;
                        default:
                            oDsMastersClone.Tables[iLoop].TableName = asTableNames[iLoop];
                            break;

                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// Reads a date cell through oFormatter. Returns false when the cell is empty and true
        /// otherwise. A value ForceFormat cannot read adds vsErrorMsg to IS_ERROR and leaves
        /// rbIsDateValid false. A readable value is moved to the end of its day, written back in
        /// the local date pattern, and returned in rdtmDateParsed.
        /// </summary>
        private bool ParseDateObject(ref DataRow roRow, string vsDateField, ref bool rbIsDateValid, ref DateTime rdtmDateParsed, string vsErrorMsg)
        {
            string sData;
            string sErr = string.Empty;
            rbIsDateValid = false;

            sData = roRow[vsDateField].ToString().Trim();
            if (sData != string.Empty)
            {
                if (!(rbIsDateValid = oFormatter.ForceFormat(sData, ref rdtmDateParsed, ref sErr)))
                    roRow["IS_ERROR"] += vsErrorMsg + ";";
                else
                {
                    rdtmDateParsed = oFormatter.MakeEndOfTheDay(rdtmDateParsed);
                    oFormatter.Format(rdtmDateParsed, oFormatter.LocalDatePatternString, ref sData, ref sErr);

                    roRow[vsDateField] = sData;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fetches the order-template workflow stages of team iWFTeamID within the current WBS. It
        /// then renumbers SL_NO as 1, 2, 3 in result order, which the query sorts by the template's
        /// SL_NO. Returns the OK return code when rows exist, 0 when there are none, and -1 with
        /// sErr set on failure.
        /// </summary>
        private int GetWFStageFromProject(int iWFTeamID, ref DataSet oDsWFStages, ref string sErr)
        {
            string[] asSqlStmt = new string[1];
            int iResult = -1;
            int iTempCounter = 1;

            try
            {
                asSqlStmt[0] = "*, SELECT DISTINCT -1 PLAN_ID, -1 TASK_ID, SL_NO, WT.STAGE_NAME, DESCRIPTION, 'A' ROW_STATUS " +
                                " FROM ORDER_WFPLAN_TEMPLATE OT " +
                                " INNER JOIN WBS_HEADER WH ON WH.ORDER_ID = OT.PROJECT_ID " +
                                " INNER JOIN WF_TEAM_STAGE_DET WT ON WT.STAGE_NAME = OT.STAGE_NAME " +
                                " WHERE WH.WBS_ID = " + iWbsID + " AND WT.WF_TEAM_ID = " + iWFTeamID + " ORDER BY SL_NO ";

                iResult = oTools.GetData(oTools.Native, asSqlStmt, ref oDsWFStages, ref sErr);

                if (iResult != (int)CEnum.ReturnCodes.OK)
                    throw new Exception(sErr);

                if (oDsWFStages != null && oDsWFStages.Tables.Count > 0 && oDsWFStages.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dRow in oDsWFStages.Tables[0].Rows)
                    {
                        dRow["SL_NO"] = iTempCounter; iTempCounter++;
                    }
                    oDsWFStages.AcceptChanges();
                }
                else
                {
                    return 0;
                }

                return (int)CEnum.ReturnCodes.OK;
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster"); }
                catch { }

                sErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// True when the field is DBNull or blank after trimming, and also when reading it throws,
        /// for example because the column does not exist. Callers can therefore probe optional
        /// columns safely.
        /// </summary>
        private bool FieldValueNull(DataRow roRow, string vsFieldName)
        {
            try
            {
                return roRow[vsFieldName].Equals(DBNull.Value) || roRow[vsFieldName].ToString().Trim().Equals(string.Empty);
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// For a part whose status is sTaskStatus, an approval status code and a received-back date
        /// must both be absent. Each one present adds its own message.
        /// </summary>
        private void ValidateCustomerWorkspace(DataRow roRow, string sTaskStatus)
        {
            DataRow newRow;

            if (!(FieldValueNull(roRow, "APR_STAT_CODE\\W")))
            {
                newRow = roRow;
                newRow["IS_ERROR"] += "Approval Status Code cannot be specified for a Part with status '" + sTaskStatus + "';";
            }
            if (!(FieldValueNull(roRow, "RECV_BACK_DATE\\W")))
            {
                newRow = roRow;
                newRow["IS_ERROR"] += "Received Back Date cannot be specified for a Part with status '" + sTaskStatus + "';";
            }
        }

        /// <summary>
        /// Checks a non-empty APR_REQ_CODE\W against DOC_APR_REQ_CODES_MSTR. An empty code, or a
        /// missing master table, passes without any message.
        /// </summary>
        private void ValidateApprReqCode(DataRow roRow)
        {
            DataTable oTempTable = null;
            DataView oTableFilteredView;
            DataRow newRow;

            if (!(FieldValueNull(roRow, "APR_REQ_CODE\\W")))
            {
                oTempTable = (DataTable)oDsMastersClone.Tables["DOC_APR_REQ_CODES_MSTR"];
                if (oTempTable == null) return;

                oTempTable.DefaultView.RowFilter = "TRIM(APR_REQ_CODE) = '" + roRow["APR_REQ_CODE\\W"].ToString().Trim() + "'";
                oTableFilteredView = (DataView)oTempTable.DefaultView;
                if (!(oTableFilteredView.Count > 0))
                {
                    newRow = roRow;
                    newRow["IS_ERROR"] += "Invalid Approval Req Code;";
                }
            }
        }


        private void ValidateDocOriginCode_Name(DataTable oTable, DataView oFilterView, bool vbIsDocumentTask, DataRow roRow)
        {
            oTable = null;
            DataRow newRow;

            if (!(FieldValueNull(roRow, "DOC_ORGIN_NAME\\W")))
            {
                switch (roRow["DOC_ORGIN_NAME\\W"].ToString().Trim().Substring(0, 1).ToUpper())
                {
                    case "I":
                        oTable = (DataTable)oDsMastersClone.Tables["DISCIPLINE_MSTR"];
                        oTable.DefaultView.RowFilter = "TRIM(DISPLN_CODE) = '" + roRow["DOC_ORGIN_CODE\\W"].ToString().Trim() + "'";
                        break;
                    case "O":
                        oTable = (DataTable)oDsMastersClone.Tables["OTHUNIT_HDR_MSTR"];
                        oTable.DefaultView.RowFilter = "TRIM(OTHER_UNIT_CODE) = '" + roRow["DOC_ORGIN_CODE\\W"].ToString().Trim() + "'";
                        break;
                    case "C":
                        oTable = (DataTable)oDsMastersClone.Tables["CUSTOMER_MSTR"];
                        oTable.DefaultView.RowFilter = "TRIM(CUSTOMER_CODE) = '" + roRow["DOC_ORGIN_CODE\\W"].ToString().Trim() + "'";
                        break;
                    case "V":
                        oTable = (DataTable)oDsMastersClone.Tables["VENDOR_HDR_MST"];
                        oTable.DefaultView.RowFilter = "TRIM(VENDOR_CODE) = '" + roRow["DOC_ORGIN_CODE\\W"].ToString().Trim() + "'";
                        break;
                }
            }

            else if (!(FieldValueNull(roRow, "DOC_ORGIN_CODE\\W")))
            {
                newRow = roRow;
                newRow["IS_ERROR"] += "Cannot add Document Origin Name without Document Origin Code; ";
            }

            if (!(FieldValueNull(roRow, "DOC_ORGIN_NAME\\W")))
            {
                if (oTable != null)
                {
                    oFilterView = (DataView)oTable.DefaultView;
                    if (!(oFilterView.Count > 0) && roRow["DOC_ORGIN_CODE\\W"] != System.DBNull.Value && roRow["DOC_ORGIN_CODE\\W"].ToString().Trim() != String.Empty)
                    {
                        newRow = roRow;
                        newRow["IS_ERROR"] += "Invalid Document Origin Name;";
                    }
                }
                else
                {
                    newRow = roRow;
                    newRow["IS_ERROR"] += "Invalid Document Origin Name;";
                }
            }
        }


        /// <summary>
        /// Adds the error text to the row when the order has no revision series attached or the
        /// check itself fails. A result below 1 from RevisionManagement counts as a failure, with
        /// its sErr as the message.
        /// </summary>
        private void CheckOrderIsAttahedWithRevisionSeries(DataRow roRow)
        {
            bool bRevisionSeriesPresent = false;
            string sErr = string.Empty;

            RevisionManagement.RevisionManagement oRevisionTools = null;

            try
            {
                oRevisionTools = new RevisionManagement.RevisionManagement(ref oTools);
                if (oRevisionTools.IsRevisionSeriesAttachedWithOrder(iOrderId, ref bRevisionSeriesPresent, ref sErr) < 1)
                    throw new Exception(sErr);

                if (!bRevisionSeriesPresent)
                    throw new Exception("Revision series not specified in project");
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster"); }
                catch { }

                DataRow newRow;
                newRow = roRow;
                newRow["IS_ERROR"] += ex.Message + ";";
            }
        }

        /// <summary>
        /// Case-insensitive prefix test: true when the trimmed field starts with the trimmed
        /// vsValue. A field shorter than the value makes Substring throw, which returns false, as
        /// does a missing column. Example: IS_LATEST yes against Y compares Y with Y and returns
        /// true.
        /// </summary>
        private bool PartiallyMatches(DataRow roRow, string vsFieldName, string vsValue)
        {
            try
            {
                vsValue = vsValue.Trim().ToUpper();

                return roRow[vsFieldName].ToString().Trim().Substring(0, vsValue.Length).ToUpper().Equals(vsValue);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Checks a row as a document (vbIsDocumentTask) or as a part. A document row is flagged
        /// when a part row has its SL_NO; its approval-requirement code and origin fields are
        /// checked. A part row that document rows share an SL_NO with must be latest and must not
        /// match a part row. For both, a team name must exist in WF_TEAM_MST (non-document rows
        /// only teams with REL not equal to REL), and its ID goes into WF_TEAM_ID.
        /// </summary>
        private void ValidateTaskUsingTaskType(ref DataRow roRow, bool vbIsDocumentTask)
        {
            DataTable oTemptable;
            DataView oFilterView;
            bool bApprReqPresent = false;

            string sWFTeamType;
            DataRow newRow;

            if (roRow == null) return;
            if (vbIsDocumentTask)
            {
                oTemptable = (DataTable)oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"];
                // Looks for a part row that carries this row's SL_NO.
                oTemptable.DefaultView.RowFilter = "SL_NO = " + roRow["SL_NO"];
                oFilterView = (DataView)oTemptable.DefaultView;
                if (oFilterView.Count > 0)
                {
                    newRow = roRow;
                    newRow["IS_ERROR"] += "Document Part cannot have subtasks;";
                }

                if (!(FieldValueNull(roRow, "APR_REQ_CODE\\W")))
                {
                    ValidateApprReqCode(roRow);
                    bApprReqPresent = true;
                }

                ValidateDocOriginCode_Name(oTemptable, oFilterView, vbIsDocumentTask, roRow);

            }

            else
            {

                oTemptable = (DataTable)oDsWrenchVsExcel.Tables["WRENCH_EXCEL_DOCS"];
                oTemptable.DefaultView.RowFilter = "SL_NO = " + roRow["SL_NO"];
                oFilterView = (DataView)oTemptable.DefaultView;
                if (oFilterView.Count > 0)
                {
                    if (FieldValueNull(roRow, "IS_LATEST\\W") || !PartiallyMatches(roRow, "IS_LATEST\\W", "Y"))
                    {
                        newRow = roRow;
                        newRow["IS_ERROR"] += "Only latest Part can have documents;";
                    }

                    oTemptable = (DataTable)oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"];
                    oTemptable.DefaultView.RowFilter = "SL_NO = " + roRow["SL_NO"];
                    oFilterView = (DataView)oTemptable.DefaultView;
                    if (oFilterView.Count > 0)
                    {
                        newRow = roRow;
                        newRow["IS_ERROR"] += "Cannot have subtask(s), since Part(Non Document) have an attachment;";
                    }
                }

                ValidateApprReqCode(roRow);
                ValidateDocOriginCode_Name(oTemptable, oFilterView, vbIsDocumentTask, roRow);
            }

            if (!(FieldValueNull(roRow, "WF_TEAM_NAME\\W")))
            {
                oTemptable = (DataTable)oDsMastersClone.Tables["WF_TEAM_MST"];

                sWFTeamType = "WF_TEAM_NAME = '" + roRow["WF_TEAM_NAME\\W"].ToString().Trim() + "'";
                if (!vbIsDocumentTask)
                {
                    sWFTeamType += " AND REL <> 'REL'";
                }
                oTemptable.DefaultView.RowFilter = sWFTeamType;
                oFilterView = (DataView)oTemptable.DefaultView;
                if (!(oFilterView.Count > 0))
                {
                    newRow = roRow;
                    newRow["IS_ERROR"] += "Invalid work flow team name or workflows with release stage is assigned to non documet Part;";
                }

                else
                {
                    roRow["WF_TEAM_ID"] = oFilterView[0]["WF_TEAM_ID"];
                }
            }

            // A given approval status code must exist in ORDER_APP_STATUS_CODES. On a document, it
            // also needs an approval-requirement code.
            if (!(FieldValueNull(roRow, "APR_STAT_CODE\\W")))
            {
                oTemptable = (DataTable)oDsMastersClone.Tables["ORDER_APP_STATUS_CODES"];
                sWFTeamType = "APP_STAT_CODE = '" + roRow["APR_STAT_CODE\\W"].ToString().Trim() + "'";
                oTemptable.DefaultView.RowFilter = sWFTeamType;

                oFilterView = (DataView)oTemptable.DefaultView;
                if (!(oFilterView.Count > 0))
                {
                    newRow = roRow;
                    newRow["IS_ERROR"] += "Invalid Approval Status Code;";
                }

                if (vbIsDocumentTask && !(bApprReqPresent))
                {
                    newRow = roRow;
                    newRow["IS_ERROR"] += "Approval requirement code is mandatory if Approval status code is entered for a document Part ;";
                }
            }
        }

        /// <summary>
        /// Validates each part row against the sheet and the masters, appending messages to
        /// IS_ERROR and writing resolved IDs into internal columns: GENO_KEY, PART_TYPE_ID,
        /// REV_SERIES_ID, UOM_CODE, WEIGHT_UOM_CODE, SOURCE_ID, WORK_FLOW_TEAM_ID and SHAPE_ID.
        /// Empty optional fields get defaults: the creator becomes the login, the created date the
        /// server date, IS_ASSEMBLY the part type's value, and ERP status 0. Each row ticks the
        /// progress bar. Always returns true.
        /// </summary>
        private bool ValidatePartUsingMasters()
        {
            Double dtm = 0;
            int iModPart = -1;

            int iLoop;
            int iTemp = -1;
            int iResult = -1;
            DataRow[] dRows = null;
            string[] SArr = new string[1];
            int iSignIndex = -1;


            int iChk = 0;
            string sTemp = null;
            DataRow newRow;
            DataTable oTemptable, EachTable, TempPartTable;
            DataView oTableFilteredView, TableFilteredView = null, TableViewTemp2, TableViewTemp = null;
            DateTime dtm1;


            DataSet oDsValidationResults = new DataSet();

            TempPartTable = oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"];

            for (iLoop = 0; iLoop < TempPartTable.Rows.Count; iLoop++)
            {
                newRow = TempPartTable.Rows[iLoop];
                iChk = 0;
                try
                {
                    // Parsed before the genealogy lookup below fills GENO_KEY; TryParse gives 0
                    // while the column is still empty.
                    Int32.TryParse(newRow["GENO_KEY"].ToString().Trim(), out iModPart);
                    oProgressManager.Increment(false);

                    // Duplicates in the sheet: when the part number occurs more than once, only
                    // the last matching row that Select returns is marked. So however many
                    // duplicates reach this check, exactly one of them carries the message.
                    TableViewTemp = TempPartTable.DefaultView;
                    TableViewTemp.RowFilter = "[PART_NO\\W] = '" + oTools.CompileSQL(newRow["PART_NO\\W"].ToString().Trim()) + "'";

                    TableFilteredView = (DataView)TempPartTable.DefaultView;
                    if (TableFilteredView.Count > 1)
                    {
                        dRows = TempPartTable.Select("[PART_NO\\W] = '" + oTools.CompileSQL(newRow["PART_NO\\W"].ToString().Trim()) + "'");


                        if (!dRows[dRows.Length - 1]["IS_ERROR"].ToString().Contains("Part Number Duplicates;"))
                        {
                            dRows[dRows.Length - 1]["IS_ERROR"] += "Part Number Duplicates;";
                            TempPartTable.AcceptChanges();
                        }
                    }

                    //Checking for the NULL empty values in the Part number
                    if ((newRow["PART_NO\\W"].ToString().Trim()).Equals(string.Empty) || newRow["PART_NO\\W"] == null || oTools.CompileSQL((newRow["PART_NO\\W"].ToString().Trim())) == "")
                    {
                        // An empty part number is reported with the duplicates message. The select
                        // matches blank and null numbers, and this row is always one of them.
                        dRows = TempPartTable.Select("ISNULL([PART_NO\\W], '') = '" + oTools.CompileSQL(newRow["PART_NO\\W"].ToString().Trim()) + "'");

                        if (dRows != null)
                            if (dRows.Length > 0)
                            {
                                if (!newRow["IS_ERROR"].ToString().Contains("Part Number Duplicates;"))
                                {
                                    newRow["IS_ERROR"] += "Part Number Duplicates;";
                                }
                            }
                    }

                    //Checking if the given Part already exist in the database and if So show that as an error
                    EachTable = (DataTable)oDsMastersClone.Tables["PART_MASTER"];
                    // A part number already in PART_MASTER is reported with the same duplicates
                    // message, again on the last sheet row with that number.
                    EachTable.DefaultView.RowFilter = "TRIM(PART_NO) = '" + oTools.CompileSQL(newRow["PART_NO\\W"].ToString().Trim()) + "'";
                    TableFilteredView = (DataView)EachTable.DefaultView;
                    if (TableFilteredView.Count > 0)
                    {
                        dRows = TempPartTable.Select("[PART_NO\\W] = '" + oTools.CompileSQL(newRow["PART_NO\\W"].ToString().Trim()) + "'");

                        if (dRows != null)
                            if (dRows.Length > 0)
                            {
                                if (!dRows[dRows.Length - 1]["IS_ERROR"].ToString().Contains("Part Number Duplicates;"))
                                {
                                    dRows[dRows.Length - 1]["IS_ERROR"] += "Part Number Duplicates;";
                                }
                            }
                    }

                    //Checking the part genealogy

                    EachTable = (DataTable)oDsMastersClone.Tables["PART_GENEALOGY"];
                    // The genealogy text in GENO_KEY\W must match a GENEALOGY_STRING. Its GENO_KEY
                    // is stored and then checked for create permission.
                    EachTable.DefaultView.RowFilter = "TRIM(GENEALOGY_STRING) = '" + oTools.CompileSQL(newRow["GENO_KEY\\W"].ToString().Trim()) + "'";
                    TableFilteredView = (DataView)EachTable.DefaultView;

                    if (!(TableFilteredView.Count > 0))
                    {
                        newRow["IS_ERROR"] += "Invalid part Genealogy;";
                    }

                    else
                    {
                        newRow["GENO_KEY"] = TableFilteredView[0]["GENO_KEY"];

                        try
                        {
                            if (newRow["GENO_KEY"].ToString().Equals(String.Empty))
                            {
                                newRow["IS_ERROR"] += "Invalid part Genealogy;";
                            }

                            else
                            {
                                Int32.TryParse(newRow["GENO_KEY"].ToString().Trim(), out iModPart);

                                sErr = "";
                                iResult = 0;
                                // Asks for create permission on the part's genealogy level for the
                                // current login. An exception during the check is reported as a
                                // failure to collect the permission.
                                if (oSecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.Part,
                                    iModPart, oTools.LoginName, CSecurity.SecurityAccess.Create, ref sErr) == false)
                                {
                                    newRow["IS_ERROR"] += "You do not have permission to add a part to this geneology level; ";
                                }
                            }

                        }
                        catch
                        {
                            newRow["IS_ERROR"] += "Failed to collect the security permission; ";
                        }
                    }

                    // When the genealogy level has a PART_LENGTH in DP_LEVEL_PART, the part number
                    // must have exactly that many characters, spaces included. Example:
                    // PART_LENGTH 8 with part number AB12345, which has 7 characters, adds the
                    // length error.
                    EachTable = (DataTable)oDsMastersClone.Tables["DP_LEVEL_PART"];
                    EachTable.DefaultView.RowFilter = "GENO_KEY = " + iModPart;
                    TableFilteredView = (DataView)EachTable.DefaultView;

                    if (TableFilteredView.Count > 0)
                    {
                        DataTable tempTable = (DataTable)oDsMastersClone.Tables["DP_LEVEL_PART"];
                        tempTable.DefaultView.RowFilter = "GENO_KEY = " + iModPart;
                        DataView tempView = (DataView)tempTable.DefaultView;

                        if (!(tempView.ToTable().Rows[0]["PART_LENGTH"].ToString().Length == 0))
                        {

                            if ((tempView.ToTable().Rows[0]["PART_LENGTH"].ToString() != string.Empty) && newRow["PART_NO\\W"].ToString().Length != Convert.ToInt32(tempView.ToTable().Rows[0]["PART_LENGTH"].ToString()))
                            {
                                newRow["IS_ERROR"] += "Invalid Part Number Length;";
                            }
                        }
                    }

                    //Checking to see if the Description provided is valid or not.
                    if ((newRow["PART_DESC\\W"].ToString().Trim()).Equals(String.Empty) || newRow["PART_DESC\\W"] == null || oTools.CompileSQL((newRow["PART_DESC\\W"].ToString().Trim())) == "")
                    {

                        newRow["IS_ERROR"] += "Part Description cannot be empty;";
                    }
                    else
                    {

                        newRow["PART_DESC\\W"] = oTools.CompileSQL(newRow["PART_DESC\\W"].ToString().Replace("''", "'"));	// To support apostrophe, escaped once however often the rows are validated
                    }

                    //Code for validating Part Type.
                    if ((newRow["PART_TYPE_CODE\\W"].ToString().Trim()).Equals(String.Empty) || newRow["PART_TYPE_CODE\\W"] == null
                        || oTools.CompileSQL((newRow["PART_TYPE_CODE\\W"].ToString().Trim())) == "")
                    {

                        newRow["IS_ERROR"] += "Invalid Part Type;";
                    }
                    else
                    {
                        // The part type must exist. An empty IS_ASSEMBLY\W is filled from the
                        // type's IS_ASSEMBLY flag, where 1 gives Yes, and a filled one must agree
                        // with it. iModPart is reused here as that Yes/No flag. PART_TYPE_ID is
                        // stored only when they agree.
                        EachTable = (DataTable)oDsMastersClone.Tables["PART_TYPE_MASTER"];
                        EachTable.DefaultView.RowFilter = "TRIM(PART_TYPE_CODE) = '" + oTools.CompileSQL(newRow["PART_TYPE_CODE\\W"].ToString().Trim()) + "'";
                        TableFilteredView = (DataView)EachTable.DefaultView;

                        if (!(TableFilteredView.Count > 0))
                        {
                            newRow["IS_ERROR"] += "Invalid Part Type;";
                        }
                        else
                        {
                            if (newRow["IS_ASSEMBLY\\W"].ToString() == "")
                            {
                                newRow["IS_ASSEMBLY\\W"] = System.Convert.ToInt16(TableFilteredView[0]["IS_ASSEMBLY"]) == 1 ? "Yes" : "No";
                            }

                            if (newRow["IS_ASSEMBLY\\W"].ToString() == "Yes")
                                iModPart = 1;
                            else
                                iModPart = 0;

                            if (newRow["IS_ASSEMBLY\\W"].ToString() != "" && iModPart != Convert.ToInt16(TableFilteredView[0]["IS_ASSEMBLY"]))
                            {
                                newRow["IS_ERROR"] += "Is assembly condition in excel template & Part Type master is not matching;";
                            }
                            else
                            {
                                newRow["PART_TYPE_ID"] = TableFilteredView[0]["PART_TYPE_ID"];
                            }
                        }
                    }

                    //Checking to see Design driven property - if yes, must have docs
                    if (newRow["IS_DESIGN_DRIVEN\\W"].ToString() == "Yes")
                    {
                        // A design-driven part needs at least one document row whose
                        // PARENT_PART_SLNO equals its SL_NO.
                        oTemptable = (DataTable)oDsWrenchVsExcel.Tables["WRENCH_EXCEL_DOCS"];
                        if (oTemptable == null || oTemptable.Rows.Count == 0)
                        {
                            newRow["IS_ERROR"] += "This part is design driven,Please link document(s).";
                        }
                        else
                        {
                            if (oTemptable.Select("PARENT_PART_SLNO=" + newRow["SL_NO"]).Length <= 0)
                            {
                                newRow["IS_ERROR"] += "This part is design driven,Please link document(s).";
                            }
                        }
                    }

                    //Code for validating Revision series Id.
                    EachTable = (DataTable)oDsMastersClone.Tables["REV_SERIES_HDR_MST"];
                    // The revision series name must exist; its REV_SERIES_ID is stored.
                    EachTable.DefaultView.RowFilter = "TRIM(REV_SERIES) = '" + oTools.CompileSQL(newRow["REV_SERIES_ID\\W"].ToString().Trim()) + "'";
                    TableFilteredView = (DataView)EachTable.DefaultView;

                    if (!(TableFilteredView.Count > 0))
                    {
                        newRow["IS_ERROR"] += "Invalid Revision Series;";
                    }
                    else
                    {
                        newRow["REV_SERIES_ID"] = TableFilteredView[0]["REV_SERIES_ID"];
                    }

                    //Code for validating UOM
                    EachTable = (DataTable)oDsMastersClone.Tables["UOM_MSTR"];
                    // The sheet gives the UOM text, and the matching UOM_CODE is stored. This
                    // check runs even when the field is empty.
                    EachTable.DefaultView.RowFilter = "TRIM(UOM) = '" + oTools.CompileSQL(newRow["UOM_CODE\\W"].ToString().Trim()) + "'";
                    TableFilteredView = (DataView)EachTable.DefaultView;
                    if (!(TableFilteredView.Count > 0))
                    {
                        newRow["IS_ERROR"] += "Invalid UOM;";
                    }
                    else
                    {
                        newRow["UOM_CODE"] = TableFilteredView[0]["UOM_CODE"].ToString().Trim();
                    }
                    //code for validating weight UOM
                    if (newRow["WEIGHT_UOM\\W"].ToString() != string.Empty)
                    {
                        EachTable = (DataTable)oDsMastersClone.Tables["UOM_MSTR"];
                        EachTable.DefaultView.RowFilter = "TRIM(UOM) = '" + oTools.CompileSQL(newRow["WEIGHT_UOM\\W"].ToString().Trim()) + "'";
                        TableFilteredView = (DataView)EachTable.DefaultView;
                        if (!(TableFilteredView.Count > 0))
                        {
                            iChk = 0;
                            newRow["IS_ERROR"] += "Invalid Weight UOM;";
                        }
                        else
                        {
                            iChk = 1;
                            newRow["WEIGHT_UOM_CODE"] = TableFilteredView[0]["UOM_CODE"].ToString().Trim();
                        }
                    }

                    //Code for validating Source Name.
                    if (newRow["SOURCE_ID\\W"].ToString() != String.Empty)
                    {
                        EachTable = (DataTable)oDsMastersClone.Tables["SOURCE_MASTER"];
                        // A given source name must exist; its SOURCE_ID is stored.
                        EachTable.DefaultView.RowFilter = "TRIM(SOURCE_NAME) = '" + oTools.CompileSQL(newRow["SOURCE_ID\\W"].ToString().Trim()) + "'";
                        TableFilteredView = (DataView)EachTable.DefaultView;

                        if (!(TableFilteredView.Count > 0))
                        {
                            newRow["IS_ERROR"] += "Invalid Source;";
                        }
                        else
                        {
                            newRow["SOURCE_ID"] = TableFilteredView[0]["SOURCE_ID"];
                        }
                    }

                    //Code for validating vendor Name.

                    if (newRow["VENDOR_CODE\\W"].ToString() != String.Empty)
                    {
                        EachTable = (DataTable)oDsMastersClone.Tables["VENDOR_HDR_MST"];
                        // Vendor names are matched in upper case after trimming, and the name
                        // found replaces the sheet value.
                        EachTable.DefaultView.RowFilter = "TRIM(VENDOR_NAME) = '" + oTools.CompileSQL(newRow["VENDOR_CODE\\W"].ToString().Trim().ToUpper()) + "'";
                        TableFilteredView = (DataView)EachTable.DefaultView;

                        if (!(TableFilteredView.Count > 0))
                        {
                            newRow["IS_ERROR"] += "Invalid Source;";
                        }
                        else
                        {
                            newRow["VENDOR_CODE\\W"] = oTools.CompileSQL(TableFilteredView[0]["VENDOR_NAME"].ToString());
                        }
                    }

                    //Code for validating wf team name.

                    if (newRow["WORK_FLOW_TEAM_ID\\W"].ToString() != String.Empty)
                    {
                        EachTable = (DataTable)oDsMastersClone.Tables["WF_TEAM_MST"];
                        // A given workflow team name must exist; its WF_TEAM_ID goes into
                        // WORK_FLOW_TEAM_ID.
                        EachTable.DefaultView.RowFilter = "TRIM(WF_TEAM_NAME) = '" + oTools.CompileSQL(newRow["WORK_FLOW_TEAM_ID\\W"].ToString().Trim()) + "'";
                        TableFilteredView = (DataView)EachTable.DefaultView;

                        if (!(TableFilteredView.Count > 0))
                        {
                            newRow["IS_ERROR"] += "Invalid Workflow team;";
                        }
                        else
                        {
                            newRow["WORK_FLOW_TEAM_ID"] = TableFilteredView[0]["WF_TEAM_ID"];
                        }
                    }

                    //Code for validating Shape Name.

                    if (newRow["SHAPE_ID\\W"].ToString() != String.Empty)
                    {
                        EachTable = (DataTable)oDsMastersClone.Tables["SHAPE_MASTER"];
                        // A given shape code must exist; its SHAPE_ID is stored.
                        EachTable.DefaultView.RowFilter = "TRIM(SHAPE_CODE) = '" + oTools.CompileSQL(newRow["SHAPE_ID\\W"].ToString().Trim()) + "'";
                        TableFilteredView = (DataView)EachTable.DefaultView;

                        if (!(TableFilteredView.Count > 0))
                        {
                            newRow["IS_ERROR"] += "Invalid Shape;";
                        }
                        else
                        {
                            newRow["SHAPE_ID"] = TableFilteredView[0]["SHAPE_ID"];
                        }
                    }

                    //Code for Validating Creator 

                    if (newRow["CREATED_BY\\W"].ToString() != String.Empty)
                    {
                        // A given creator must be a known login and is replaced by the stored
                        // spelling; an empty creator becomes the current login. This runs before
                        // the plant check, which filters on the creator.
                        EachTable = (DataTable)oDsMastersClone.Tables["USER_MSTR"];
                        EachTable.DefaultView.RowFilter = "TRIM(LOGIN_NAME) = '" + oTools.CompileSQL(newRow["CREATED_BY\\W"].ToString().Trim()) + "'";
                        TableFilteredView = (DataView)EachTable.DefaultView;

                        if (!(TableFilteredView.Count > 0))
                        {
                            newRow["IS_ERROR"] += "Invalid Creator;";
                        }
                        else
                        {
                            newRow["CREATED_BY\\W"] = TableFilteredView[0]["LOGIN_NAME"];
                        }
                    }

                    else
                    {
                        newRow["CREATED_BY\\W"] = oTools.LoginName;
                    }

                    // Code for validating Created Date.

                    if (newRow["CREATED_ON\\W"].ToString() != String.Empty)
                    {
                        if (newRow["CREATED_ON\\W"].ToString() != String.Empty)
                        {
                            // A given creation date only needs to parse under the current culture.
                            if (!(DateTime.TryParse(newRow["CREATED_ON\\W"].ToString(), out dtm1)))
                            {
                                newRow["IS_ERROR"] += "Invalid Created Date;";
                            }
                        }
                        else
                        {
                            newRow["IS_ERROR"] += "Invalid Created Date;";
                        }
                    }
                    else
                    {
                        string sMyNow = string.Empty;
                        // An empty created date takes the server's current date in short date
                        // form.
                        iResult = oTools.GetDate(ref sMyNow, ref sErr);
                        newRow["CREATED_ON\\W"] = Convert.ToDateTime(sMyNow.ToString()).ToShortDateString();
                    }

                    //Checking to see if the plant number exist in the database.
                    if ((newRow["CREATED_PLANT\\W"].ToString()) == string.Empty)
                    {
                        //Plant is mandatory
                        newRow["IS_ERROR"] += "Value Mandatory for Plant Field;";
                    }
                    else
                    {
                        // The plant must be one the creator belongs to in PLANT_USER_MASTER. The
                        // stored plant code replaces the sheet value.
                        EachTable = (DataTable)oDsMastersClone.Tables["PLANT_USER_MASTER"];
                        TableFilteredView = (DataView)EachTable.DefaultView;
                        EachTable.DefaultView.RowFilter = "TRIM(PLANT_CODE) = '" + oTools.CompileSQL(newRow["CREATED_PLANT\\W"].ToString().Trim())
                            + "' and TRIM(LOGIN_NAME) = '" + oTools.CompileSQL(newRow["CREATED_BY\\W"].ToString().Trim()) + "'";
                        TableFilteredView = (DataView)EachTable.DefaultView;

                        if (TableFilteredView.Count > 0)
                        {
                            newRow["CREATED_PLANT\\W"] = TableFilteredView[0]["PLANT_CODE"];

                        }
                        else
                        {
                            newRow["IS_ERROR"] += "Invalid plant or user not a member of the plant;";
                        }
                    }

                    // Code for validating End Of Life.
                    if (newRow["END_OF_LIFE\\W"].ToString() != String.Empty)
                    {
                        if (!(DateTime.TryParse(newRow["END_OF_LIFE\\W"].ToString(), out dtm1)))
                        {
                            newRow["IS_ERROR"] += "Invalid End Of Life;";
                        }
                        else
                        {
                            // End of life is normalised to a short date and compared with the
                            // server's current date. A date earlier than today requires
                            // PART_STATUS\W to read exactly Obsolated, and Valid From may not be
                            // later than end of life.
                            newRow["END_OF_LIFE\\W"] = Convert.ToDateTime(newRow["END_OF_LIFE\\W"].ToString()).ToShortDateString();

                            sTemp = string.Empty;
                            iResult = oTools.GetDate(ref sTemp, ref sErr);


                            if (Convert.ToDateTime(newRow["END_OF_LIFE\\W"].ToString()) < Convert.ToDateTime(sTemp.ToString()) && newRow["PART_STATUS\\W"].ToString() != "Obsolated")
                            {
                                newRow["IS_ERROR"] += "Part Status should be obsolete for end of life less than current date;";
                            }
                            if (Convert.ToDateTime(newRow["VALID_FROM\\W"].ToString()) > Convert.ToDateTime(newRow["END_OF_LIFE\\W"].ToString()))
                            {
                                newRow["IS_ERROR"] += "The End of Life cannot be less than Valid From;";
                            }
                        }
                    }

                    if (newRow["VALID_FROM\\W"].ToString() != String.Empty)
                    {
                        // Valid From is normalised to a short date when it parses.
                        if (!(DateTime.TryParse(newRow["VALID_FROM\\W"].ToString(), out dtm1)))
                        {
                            newRow["IS_ERROR"] += "Invalid valid from;";
                        }
                        else
                        {
                            newRow["VALID_FROM\\W"] = Convert.ToDateTime(newRow["VALID_FROM\\W"].ToString()).ToShortDateString();
                        }
                    }

                    // Code for validating Cost.
                    if (newRow["COST\\W"].ToString() != String.Empty)
                    {
                        // Cost, unit weight and ERP status, when given, only need to parse as
                        // doubles in the current culture.
                        if (!(Double.TryParse(newRow["COST\\W"].ToString(), out dtm)))
                        {
                            newRow["IS_ERROR"] += "Invalid Cost;";
                        }
                    }

                    // Code for validating Unit weight.
                    if (newRow["UNIT_WEIGHT\\W"].ToString() != String.Empty)
                    {
                        if (!(Double.TryParse(newRow["UNIT_WEIGHT\\W"].ToString(), out dtm)))
                        {
                            newRow["IS_ERROR"] += "Invalid Unit Weight;";
                        }
                        else if (iChk == 0)
                        {
                            // A valid unit weight still fails when no valid weight UOM was given
                            // on this row.
                            newRow["IS_ERROR"] += "Weight UOM not specified.;";
                        }
                    }

                    //COde for validating ERP STATUS

                    if (newRow["ERP_STATUS\\W"].ToString() != String.Empty)
                    {
                        if (!(Double.TryParse(newRow["ERP_STATUS\\W"].ToString(), out dtm)))
                        {
                            newRow["IS_ERROR"] += "Invalid ERP Status;";
                        }
                    }

                    if (newRow["ERP_STATUS\\W"].ToString() == String.Empty)
                    {
                        // An empty ERP status is stored as 0.
                        newRow["ERP_STATUS\\W"] = 0;
                    }

                    // Every imported part starts at internal revision 0.
                    newRow["INT_REV_NO"] = 0;

                    #region Shape Dimention Value

                    // Each of the nine dimension values must parse as a double when given.
                    if (newRow["DIM_VALUE_1\\W"].ToString() != String.Empty)
                    {
                        if (!(Double.TryParse(newRow["DIM_VALUE_1\\W"].ToString(), out dtm)))
                        {
                            newRow["IS_ERROR"] += "Invalid  Shape Dimension Value;";
                        }
                    }
                    if (newRow["DIM_VALUE_2\\W"].ToString() != String.Empty)
                    {
                        if (!(Double.TryParse(newRow["DIM_VALUE_2\\W"].ToString(), out dtm)))
                        {
                            newRow["IS_ERROR"] += "Invalid  Shape Dimension Value;";
                        }
                    }
                    if (newRow["DIM_VALUE_3\\W"].ToString() != String.Empty)
                    {
                        if (!(Double.TryParse(newRow["DIM_VALUE_3\\W"].ToString(), out dtm)))
                        {
                            newRow["IS_ERROR"] += "Invalid  Shape Dimension Value;";
                        }
                    }
                    if (newRow["DIM_VALUE_4\\W"].ToString() != String.Empty)
                    {
                        if (!(Double.TryParse(newRow["DIM_VALUE_4\\W"].ToString(), out dtm)))
                        {
                            newRow["IS_ERROR"] += "Invalid  Shape Dimension Value;";
                        }
                    }
                    if (newRow["DIM_VALUE_5\\W"].ToString() != String.Empty)
                    {
                        if (!(Double.TryParse(newRow["DIM_VALUE_5\\W"].ToString(), out dtm)))
                        {
                            newRow["IS_ERROR"] += "Invalid  Shape Dimension Value;";
                        }
                    }
                    if (newRow["DIM_VALUE_6\\W"].ToString() != String.Empty)
                    {
                        if (!(Double.TryParse(newRow["DIM_VALUE_6\\W"].ToString(), out dtm)))
                        {
                            newRow["IS_ERROR"] += "Invalid  Shape Dimension Value;";
                        }
                    }
                    if (newRow["DIM_VALUE_7\\W"].ToString() != String.Empty)
                    {
                        if (!(Double.TryParse(newRow["DIM_VALUE_7\\W"].ToString(), out dtm)))
                        {
                            newRow["IS_ERROR"] += "Invalid  Shape Dimension Value;";
                        }
                    }
                    if (newRow["DIM_VALUE_8\\W"].ToString() != String.Empty)
                    {
                        if (!(Double.TryParse(newRow["DIM_VALUE_8\\W"].ToString(), out dtm)))
                        {
                            newRow["IS_ERROR"] += "Invalid  Shape Dimension Value;";
                        }
                    }
                    if (newRow["DIM_VALUE_9\\W"].ToString() != String.Empty)
                    {
                        if (!(Double.TryParse(newRow["DIM_VALUE_9\\W"].ToString(), out dtm)))
                        {
                            newRow["IS_ERROR"] += "Invalid  Shape Dimension Value;";
                        }
                    }
                    #endregion
                }

                catch (Exception ex)
                {
                    // An exception in a row is logged and reported on that row only; the loop
                    // moves on to the next part.
                    try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster"); }
                    catch { }

                    newRow["IS_ERROR"] += "Error:" + ex.Message + ";";
                }
            }

            return true;
        }

        /// <summary>
        /// Validates each document row: genealogy and create permission, link type, document and
        /// sheet numbers, revision, file paths and sheet size. Errors are appended to IS_ERROR and
        /// file concerns to IS_WARNING. Resolved values go into DOC_GENO_KEY, LINK_TYPE and
        /// SHT_SIZE. Sets bIsWarning when any row has a warning, and always returns true.
        /// </summary>
        private bool ValidateDocumentsUsingMasters()
        {
            int iLoop;
            int iTemp = 0;

            int iLinkType = 1;

            string sErr = string.Empty;

            bool bIsDocSheetNameUnique, bIsValidSize;

            DataRow newRow, ParentRow;
            DataRow[] oDRows;

            DataTable tTemptable, oEachTable, oDocTaskTable, oTableColUnique;
            DataView oTableFilteredView = null;

            LevelSecurity oLevelSecurity = new LevelSecurity(ref oTools);
            double dTemp = 0;

            tTemptable = (DataTable)oDsMastersClone.Tables["DOC_GENEALOGY"];
            DataTable oTempTable;
            oTempTable = new DataTable();
            oTempTable = oDsWrenchVsExcel.Tables["WRENCH_EXCEL_DOCS"];
            try
            {
                // The warning column is dropped and added back empty, so warnings from an earlier
                // run do not carry over.
                if (oTempTable.Columns.Contains("IS_WARNING"))
                    oTempTable.Columns.Remove("IS_WARNING");
                if (!oTempTable.Columns.Contains("IS_WARNING"))
                    oTempTable.Columns.Add("IS_WARNING", typeof(System.String)).Caption = "Warnings";
            }
            catch { }

            oDocTaskTable = oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"];
            // The parts table must be keyed on SL_NO for the Rows.Find lookups of a document's
            // parent.
            oDocTaskTable.PrimaryKey = new DataColumn[] { oDocTaskTable.Columns["SL_NO"] };
            oTempTable.AcceptChanges();
            oDocTaskTable.AcceptChanges();
            int creat;
            foreach (DataRow drDocument in oTempTable.Rows)
            {
                try
                {
                    oProgressManager.Increment(false);
                    ParentRow = oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"].Rows.Find(drDocument["PARENT_PART_SLNO"]);

                    tTemptable.DefaultView.RowFilter = "TRIM(DOCUMENT_GENEALOGY) = '" + oTools.CompileSQL(drDocument["DOCUMENT_GENEALOGY\\W"].ToString().Trim()) + "'";
                    oTableFilteredView = (DataView)tTemptable.DefaultView;
                    if (!(oTableFilteredView.Count > 0))
                    {
                        newRow = drDocument;
                        newRow["IS_ERROR"] += "Invalid Document Genealogy;";
                        bIsValidSize = false;
                    }

                    else
                    {
                        drDocument["DOC_GENO_KEY"] = oTableFilteredView[0]["GENO_KEY"];
                        bIsValidSize = true;

                        try
                        {
                            sErr = "";
                            // A result of 0 is reported as missing permission; -1 is reported with
                            // its sErr text.
                            creat = oLevelSecurity.GetDocCreateAccess(oTools.LoginName, Convert.ToInt32(drDocument["DOC_GENO_KEY"].ToString().Trim()), ref sErr);
                            if (creat == 0)
                            {
                                newRow = drDocument;
                                newRow["IS_ERROR"] += "You do not have permission to add a document to this level; ";
                            }
                            else if (creat == -1)
                            {
                                newRow = drDocument;
                                newRow["IS_ERROR"] += sErr + "; ";
                            }

                        }
                        catch
                        {
                            newRow = drDocument;
                            newRow["IS_ERROR"] += "Failed to collect the security permission; ";
                        }
                    }


                    // An empty link type defaults to Refer. Refer is stored as 1 and Link as 0;
                    // anything else is an error.
                    if ((drDocument["LINK_TYPE\\W"] == DBNull.Value || drDocument["LINK_TYPE\\W"].ToString().Trim().Equals(string.Empty)))
                    {
                        drDocument["LINK_TYPE\\W"] = "Refer";
                    }

                    if (drDocument["LINK_TYPE\\W"].ToString().Trim().Equals("Refer"))
                    {
                        drDocument["LINK_TYPE"] = 1;
                        iLinkType = 1;
                    }

                    else if (drDocument["LINK_TYPE\\W"].ToString().Equals("Link"))
                    {
                        drDocument["LINK_TYPE"] = 0;
                        iLinkType = 0;
                    }

                    else
                    {
                        newRow = drDocument;
                        newRow["IS_ERROR"] += "Link type not valid;";
                    }

                    // A document number is required. The sheet and uniqueness checks run only when
                    // one is given.
                    if ((drDocument["DOCUMENT_NO\\W"] == DBNull.Value || drDocument["DOCUMENT_NO\\W"].ToString().Trim().Equals(string.Empty)))
                    {
                        newRow = drDocument;
                        newRow["IS_ERROR"] += "Document Number cannot be empty;";
                    }

                    else
                    {
                        int iNoOfSheet = 0, iSheetNo = 0;
                        // Sheet count and sheet number default to 1 when empty and must be whole
                        // numbers from 1 to 100. Example: 3 sheets with sheet number 4 fails the
                        // check that the number is not above the count.
                        if ((drDocument["NO_OF_SHEETS\\W"] == DBNull.Value || drDocument["NO_OF_SHEETS\\W"].ToString().Trim().Equals(string.Empty)))
                        {
                            drDocument["NO_OF_SHEETS\\W"] = 1;
                            iNoOfSheet = 1;
                        }
                        else if (!(Int32.TryParse(drDocument["NO_OF_SHEETS\\W"].ToString(), out iNoOfSheet) && iNoOfSheet >= 1 && iNoOfSheet <= 100)) //AND Value check
                        {
                            newRow = drDocument;
                            newRow["IS_ERROR"] += "Number of sheets must be a number between 1-100; ";
                        }

                        if ((drDocument["DOC_SHEET_NO\\W"] == DBNull.Value || drDocument["DOC_SHEET_NO\\W"].ToString().Trim().Equals(string.Empty)))
                        {
                            drDocument["DOC_SHEET_NO\\W"] = 1;
                            iSheetNo = 1;
                        }
                        else if (!(Int32.TryParse(drDocument["DOC_SHEET_NO\\W"].ToString(), out iSheetNo) && iSheetNo >= 1 && iSheetNo <= 100)) //AND Value check
                        {
                            newRow = drDocument;
                            newRow["IS_ERROR"] += "Sheet Number must be a number between 1-100; ";
                        }

                        if (iNoOfSheet < iSheetNo)
                        {
                            newRow = drDocument;
                            newRow["IS_ERROR"] += "Sheet Number must be <= Number of sheets; ";
                        }

                        //Now for Document NO + Sheet No must be unique 
                    
                        oDRows = oTempTable.Select("TRIM([DOCUMENT_NO\\W]) = '" + 
                            oTools.CompileSQL(drDocument["DOCUMENT_NO\\W"].ToString().Trim()) + "' AND TRIM([DOC_SHEET_NO\\W])='" + 
                            drDocument["DOC_SHEET_NO\\W"].ToString().Trim() + "'");
                        // The select includes the row itself, so exactly one match means the
                        // document-sheet pair is unique in the sheet. Only then is the server
                        // asked about it, and an iTemp of 1 is reported as a duplicate there.
                        if (oDRows.Length != 1)
                        {
                            newRow = drDocument;
                            newRow["IS_ERROR"] += "Document+Sheet No must be unique;";
                        }
                        else
                        {
                            creat = oDocumentTools.IsDocumentExists(oTools.CompileSQL(drDocument["DOCUMENT_NO\\W"].ToString().Trim()), drDocument["DOC_SHEET_NO\\W"].ToString().Trim(), ref iTemp, ref sErr);
                            if (creat == -1)
                            {
                                newRow = drDocument;
                                newRow["IS_ERROR"] += "Unable to find document details;";
                            }
                            else if (iTemp == 1)
                            {
                                newRow = drDocument;
                                newRow["IS_ERROR"] += "Document+Sheet No must be unique;";
                            }
                        }
                    }

                    if ((drDocument["DOC_REV_NO\\W"] == DBNull.Value || drDocument["DOC_REV_NO\\W"].ToString().Trim().Equals(string.Empty)))
                    {
                        newRow = drDocument;
                        newRow["IS_ERROR"] += "Sheet revision No. Not provided;";
                    }

                    else
                    {
                        // The revision number must parse as an integer of 0 or more.
                        if (!(Int32.TryParse(drDocument["DOC_REV_NO\\W"].ToString(), out creat) && creat >= 0))
                        {
                            newRow = drDocument;
                            newRow["IS_ERROR"] += "Sheet revision No. must be numeric and >=0;";
                        }
                    }

                    // A main file path is required and must exist. A spector file is allowed only
                    // with a main file and must exist too. Files that CanWrite rejects, or whose
                    // GetFileSize result reaches the fixed threshold, only add warnings, not
                    // errors.
                    if ((drDocument["DOC_FILE_PATH\\W"] == DBNull.Value || drDocument["DOC_FILE_PATH\\W"].ToString().Trim().Equals(string.Empty)))
                    {
                        newRow = drDocument;
                        newRow["IS_ERROR"] += "File name Not provided;";

                        if (drDocument["SPEC_FILE_PATH\\W"] != DBNull.Value && !(drDocument["SPEC_FILE_PATH\\W"].ToString().Trim().Equals(string.Empty)))
                        {
                            newRow = drDocument;
                            newRow["IS_ERROR"] += "Spector File cannot be attached without a main document;";
                        }

                    }

                    else
                    {
                        if (!(File.Exists(drDocument["DOC_FILE_PATH\\W"].ToString())))
                        {
                            newRow = drDocument;
                            newRow["IS_ERROR"] += "File not exists;";
                        }
                        else
                        {
                            if (!oTools.CanWrite(drDocument["DOC_FILE_PATH\\W"].ToString(), ref sErr))
                            {
                                newRow = drDocument;
                                newRow["IS_WARNING"] += "The file you are selected is already opened for editing or is 'Read only'. So the last saved version will add.' ";
                            }

                            // A size at or above the threshold adds the M_6246 text as a warning.
                            if (oTools.GetFileSize(drDocument["DOC_FILE_PATH\\W"].ToString(), ref dTemp, ref sErr) == 1)
                                if (dTemp >= (double)1073741824)
                                {
                                    newRow = drDocument;
                                    newRow["IS_WARNING"] += WMsg.MsgManager.GetMessage("M_6246");
                                }
                        }

                        if ((drDocument["SPEC_FILE_PATH\\W"] != DBNull.Value && !(drDocument["SPEC_FILE_PATH\\W"].ToString().Trim().Equals(string.Empty))))
                        {
                            if (!(File.Exists(drDocument["SPEC_FILE_PATH\\W"].ToString())))
                            {
                                newRow = drDocument;
                                newRow["IS_ERROR"] += "Spector File not exists;";
                            }
                            else
                            {
                                if (!oTools.CanWrite(drDocument["DOC_FILE_PATH\\W"].ToString(), ref sErr))
                                {
                                    newRow = drDocument;
                                    newRow["IS_WARNING"] += "The file you are selected is already opened for editing or is 'Read only'. So the last saved version will add.' ";
                                }

                                if (oTools.GetFileSize(drDocument["SPEC_FILE_PATH\\W"].ToString(), ref dTemp, ref sErr) == 1)
                                    if (dTemp >= (double)1073741824)
                                    {
                                        newRow = drDocument;
                                        newRow["IS_WARNING"] += WMsg.MsgManager.GetMessage("M_6246");
                                    }
                            }
                        }
                    }

                    // A sheet size description must match SHT_DESC in DOC_SIZE_MSTR, and its
                    // SHT_SIZE is stored. Without one the column gets the text NULL, which fits
                    // because ClearErrors recreated SHT_SIZE as a string column.
                    if (drDocument["DOC_SHEET_SIZE_DESC\\W"] != DBNull.Value && !(drDocument["DOC_SHEET_SIZE_DESC\\W"].ToString().Trim().Equals(string.Empty)))
                    {
                        oEachTable = (DataTable)oDsMastersClone.Tables["DOC_SIZE_MSTR"];
                        oDRows = oEachTable.Select("TRIM(SHT_DESC) = '" + drDocument["DOC_SHEET_SIZE_DESC\\W"].ToString().Trim() + "'");

                        if (oDRows == null || oDRows.Length <= 0)	// => invalid
                        {
                            newRow = drDocument;
                            newRow["IS_ERROR"] += "Invalid sheet size;";
                        }
                        else
                        {
                            drDocument["SHT_SIZE"] = oDRows[0]["SHT_SIZE"];
                        }
                    }
                    else
                    {
                        drDocument["SHT_SIZE"] = "NULL";
                    }

                    ParentRow = oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"].Rows.Find(drDocument["PARENT_PART_SLNO"]);
                }
                catch (Exception ex)
                {
                    try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster"); }
                    catch { }

                    newRow = drDocument;
                    newRow["IS_ERROR"] += "Error:" + ex.Message + ";";
                }
            }
            oLevelSecurity = null;

            // Rows whose IS_WARNING is null read as NOWARINGS, so any other value counts as a
            // warning.
            if (oTempTable.Select("ISNULL(IS_WARNING,'NOWARINGS')<>'NOWARINGS'").Length > 0)
                bIsWarning = true;

            return true;
        }

        /// <summary>
        /// Compares the trimmed text forms of two values. DBNull compares as the empty string, and
        /// a null argument throws.
        /// </summary>
        private bool FieldValueEqual(object voFirst, object voSecond)
        {
            return voFirst.ToString().Trim().Equals(voSecond.ToString().Trim());
        }

        /// <summary>
        /// Parses an integer from an object. Null, DBNull and blank text give 0 and true, so an
        /// empty cell counts as valid. Example: a value of 12 with spaces around it gives 12 and
        /// true; x gives 0 and false.
        /// </summary>
        private bool GetInteger(object voObject, ref int riValue)
        {
            riValue = 0;
            if (voObject == null || voObject == DBNull.Value || voObject.ToString().Trim() == string.Empty)
                return true;

            else return Int32.TryParse(voObject.ToString().Trim(), out riValue);
        }

        private bool ValidDocumentCategoryType(DataRow voDocRow, string vsDocCatField, string vsDocTypeField, bool bIsDocTask)
        {
            return true;
        }

        /// <summary>
        /// Returns true only when both category and type are filled and the pair exists in
        /// DOC_CATE_TYPE_MSTR. A pair that is missing adds an error. Blank fields add an error only
        /// for a document task; otherwise the method returns false without a message.
        /// </summary>
        private bool ValidDocumentCategoryType_CanAddSpector(DataRow voDocRow, string vsDocCatField, string vsDocTypeField, bool bIsDocTask)
        {
            DataRow[] oDRows;
            DataTable oMasterTable;
            DataRow newRow;

            try
            {
                if (voDocRow[vsDocCatField].ToString().Trim() != "" && voDocRow[vsDocTypeField].ToString().Trim() != "")
                {
                    oMasterTable = (DataTable)oDsMastersClone.Tables["DOC_CATE_TYPE_MSTR"];
                    oDRows = oMasterTable.Select("TRIM(CATE_CODE) = '" + voDocRow[vsDocCatField].ToString().Trim() +
                        "' AND TRIM(DOC_TYPE_CODE) = '" + voDocRow[vsDocTypeField].ToString().Trim() + "'");

                    if (oDRows == null || oDRows.Length <= 0)
                    {
                        newRow = voDocRow;
                        newRow["IS_ERROR"] += "Invalid Document Category/Type combination;";
                    }

                    else
                    {
                        return true;
                    }
                }

                else
                {
                    if (bIsDocTask)
                    {
                        newRow = voDocRow;
                        newRow["IS_ERROR"] += "Document Category/Type not specified;";
                    }
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster"); }
                catch { }

                newRow = voDocRow;
                newRow["IS_ERROR"] += "Error:" + ex.Message + ";";
            }

            return false;
        }

        /// <summary>
        /// True when the field names a login in USER_MSTR, compared trimmed and without regard to
        /// case. An empty field is true only when vbOmitIfEmpty. Error messages use the field's
        /// caption from voSrcTable, so vsFieldName must be a column there.
        /// </summary>
        private bool IsNameInUserList(DataRow voRow, string vsFieldName, DataTable voSrcTable, bool vbOmitIfEmpty)
        {
            if (voRow == null || voSrcTable == null || vsFieldName == string.Empty)
                return false;

            DataRow[] oDRows;
            DataRow newRow;

            try
            {
                if (FieldValueNull(voRow, vsFieldName))
                {
                    if (vbOmitIfEmpty)
                        return true;

                    newRow = voRow;
                    newRow["IS_ERROR"] += voSrcTable.Columns[vsFieldName].Caption + " not specified;";
                    return false;
                }

                // Setting CaseSensitive on the table makes its Select comparisons ignore case.
                oDsMastersClone.Tables["USER_MSTR"].CaseSensitive = false;
                oDRows = oDsMastersClone.Tables["USER_MSTR"].Select("TRIM(LOGIN_NAME) = '" + voRow[vsFieldName].ToString().Trim() + "'");
                if (oDRows != null && oDRows.Length > 0)
                    return true;

                newRow = voRow;
                newRow["IS_ERROR"] += voSrcTable.Columns[vsFieldName].Caption + " is not in the User List;";
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster"); }
                catch { }

                newRow = voRow;
                newRow["IS_ERROR"] += "Error:" + ex.Message + ";";
            }

            return false;
        }

        /// <summary>
        /// Returns the rows of voTaskTable whose SL_NO equals this row's SL_NO, including the row
        /// itself when it belongs to that table. An empty SL_NO leaves the filter incomplete, and
        /// Select throws.
        /// </summary>
        private DataRow[] GetTaskChild(DataRow voTaskRow, DataTable voTaskTable)
        {
            return voTaskTable.Select("SL_NO = " + voTaskRow["SL_NO"]);
        }

        /// <summary>
        /// Returns the first row of voTaskTable with the same SL_NO, or null when the row's SL_NO
        /// is empty or nothing matches.
        /// </summary>
        private DataRow GetTaskParent(DataRow voTaskRow, DataTable voTaskTable)
        {
            if (voTaskRow["SL_NO"] != System.DBNull.Value && voTaskRow["SL_NO"].ToString().Trim() != string.Empty)
            {
                DataRow[] oDRows = voTaskTable.Select("SL_NO = " + voTaskRow["SL_NO"]);
                if (oDRows != null && oDRows.Length > 0)
                    return oDRows[0];
            }

            return null;
        }

        /// <summary>
        /// A custom-property column name ends in a backslash followed by C. Names shorter than two
        /// characters make Substring throw.
        /// </summary>
        private bool IsCustomProperty(DataColumn voCol)
        {
            return voCol.ColumnName.Substring(voCol.ColumnName.Length - 2, 2) == "\\C";
        }

        /// <summary>
        /// For a row for which GetTaskChild finds matches, every ordinary column must be empty
        /// unless moParentPropList lists it; IS_ERROR, the skipped key columns and custom
        /// properties are exempt. CanSkipTaskField receives a null row here, so it only decides and
        /// clears nothing.
        /// </summary>
        private void ValidateAllowdedTaskProperties(DataRow voTaskRow, DataTable voTaskTable)
        {
            DataRow newRow = null;
            DataRow[] oDRows = GetTaskChild(voTaskRow, voTaskTable);
            if (oDRows == null || oDRows.Length <= 0)
                return;

            foreach (DataColumn oCol in voTaskTable.Columns)
            {
                if (oCol.ColumnName != "IS_ERROR")
                {
                    if (!CanSkipTaskField(oCol, ref newRow))
                    {
                        if (!IsCustomProperty(oCol))
                        {
                            if (!moParentPropList.ContainsKey(oCol.ColumnName))
                            {
                                if (!FieldValueNull(voTaskRow, oCol.ColumnName))
                                {
                                    newRow = voTaskRow;
                                    newRow["IS_ERROR"] += "Value must be empty for column '" + oCol.Caption + "' for non-leaf Part;";
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates the custom-property columns of the parts table (vbIsPart) or of the documents
        /// table. Columns whose names end in backslash C are collected first. For each row,
        /// property definitions are taken from CHAR_DETAILS by the row's genealogy key, and each
        /// custom column is matched to a definition by CHAR_NAME. The value is then checked for
        /// being mandatory, for LOV membership, and by DATA_TYPE. Always returns true.
        /// </summary>
        private bool ValidateCustomProperties(bool vbIsPart)
        {
            bool bResult;
            bool bHasAtleastOneProperty = false;

            int iIndex = -1;

            int iTemp;
            int iMaxLength;
            int iPrecesionLength;

            string sTemp = string.Empty;
            string sPropName;

            DateTime dtm;

            DataRow[] oCDRows = null,
            oDRows = null;

            DataTable oDataTable;

            ArrayList alCustomPropColumns = new ArrayList(0);
            string[] stTempCusArray = null;

            oDataTable = oDsWrenchVsExcel.Tables[vbIsPart ? "WRENCH_EXCEL_PART" : "WRENCH_EXCEL_DOCS"];
            #region Extract custom property fields and validations

            // First extract the custom property fields
            if (oDataTable.Rows.Count <= 0)
                return true;

            foreach (DataColumn oCol in oDataTable.Columns)
            {
                // Only columns whose names end in backslash C are custom properties.
                if (oCol.ColumnName.Substring(oCol.ColumnName.Length - 2, 2) != "\\C")
                    continue;

                bHasAtleastOneProperty = true;
                try
                {
                    alCustomPropColumns.Capacity++;
                    alCustomPropColumns.Add(oCol.ColumnName.ToString());
                }
                catch (Exception ex)
                {
                    try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster"); }
                    catch { }
                }
            }

            if (!bHasAtleastOneProperty)
                return true;

            stTempCusArray = new string[alCustomPropColumns.Count];
            for (int cusarray = 0; cusarray < alCustomPropColumns.Count; cusarray++)
            {
                stTempCusArray[cusarray] = alCustomPropColumns[cusarray].ToString();

            }

            #endregion

            foreach (DataRow dRow in oDataTable.Rows)
            {
                oProgressManager.Increment(false);

                #region Find the corresponding property in the master

                if (vbIsPart)
                {
                    // A row with a positive genealogy key that has no property definitions is
                    // skipped entirely.
                    if ((dRow["GENO_KEY"]).ToString().Trim() != string.Empty && dRow["GENO_KEY"] != DBNull.Value && Convert.ToInt32(dRow["GENO_KEY"].ToString()) > 0)
                    {
                        oCDRows = oDsMastersClone.Tables["CHAR_DETAILS"].Select("OBJ_TYPE_ID=" + dRow["GENO_KEY"]);
                        if (oCDRows == null || oCDRows.Length <= 0)
                            continue;
                    }
                }
                else
                {
                    if ((dRow["DOC_GENO_KEY"]).ToString().Trim() != string.Empty && dRow["DOC_GENO_KEY"] != DBNull.Value && Convert.ToInt32(dRow["DOC_GENO_KEY"].ToString()) > 0)
                    {
                        oCDRows = oDsMastersClone.Tables["CHAR_DETAILS"].Select("OBJ_TYPE_ID=" + dRow["DOC_GENO_KEY"]);
                        if (oCDRows == null || oCDRows.Length <= 0)
                            continue;
                    }
                }

                #endregion

                // Start validating the custom fields
                foreach (string strCusPpty in stTempCusArray)
                {
                    //remove the '\\C#' from the column name
                    iIndex = strCusPpty.IndexOf("#");
                    // Strips everything up to the # and the two-character suffix. Example:
                    // X#COLOR\C has nine characters with # at index 1, giving Substring(2, 5),
                    // which is COLOR. A name without # loses only the suffix.
                    sPropName = strCusPpty.Substring(iIndex + 1, strCusPpty.Length - iIndex - 3);

                    if (oCDRows != null && oCDRows.Length > 0)
                    {
                        foreach (DataRow odRow in oCDRows)
                        {
                            if (sPropName != (odRow["CHAR_NAME"].ToString().Trim()))
                                continue;

                            try
                            {
                                sTemp = dRow[strCusPpty].ToString().Trim();
                            }
                            catch (Exception ex)
                            {
                                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster"); }
                                catch { }
                            }

                            // An empty value fails only for a mandatory property, and it skips the
                            // remaining checks either way.
                            if (sTemp.Equals(string.Empty))
                            {
                                if (int.Parse(odRow["IS_MANDATORY"].ToString()) == 1)
                                {
                                    dRow["IS_ERROR"] += "Value is mandatory for " + sPropName + ";";
                                }

                                continue;
                            }
                            
                            if (int.Parse(odRow["LOV_TYPE"].ToString()) == 1)
                            {
                                // An LOV-typed property must equal one of the trimmed LOV_VALUE
                                // entries for its CHAR_ID, case included. With no LOV entries at
                                // all, any non-empty value is rejected.
                                oDRows = oDsMastersClone.Tables["LOV_DETAILS"].Select("CHAR_ID=" + odRow["CHAR_ID"]);
                                bResult = false;

                                if (oDRows.Length > 0)
                                {
                                    foreach (DataRow oRow in oDRows)
                                    {
                                        if (oRow["LOV_VALUE"].ToString().Trim().Equals(sTemp))
                                        {
                                            bResult = true;
                                            break;
                                        }
                                    }
                                    if (!bResult)
                                    {
                                        dRow["IS_ERROR"] += sPropName + ":Char Value is LOV and has invalid  value;";
                                        continue;
                                    }
                                }
                                else if (!bResult)
                                {
                                    dRow["IS_ERROR"] += sPropName + ":Char Value is LOV and has invalid  value;";
                                    continue;
                                }
                            }

                            // DATA_TYPE is compared with the CEnum.CustomType values; a type not
                            // listed here passes unchecked.
                            switch (int.Parse(odRow["DATA_TYPE"].ToString()))
                            {
                                case (int)CEnum.CustomType.TEXT:

                                    iMaxLength = int.Parse(odRow["FIELD_SIZE"].ToString());
                                    if (sTemp.Length > iMaxLength)
                                    {
                                        dRow["IS_ERROR"] += sPropName + ":Text length is greater than the defined length [" + iMaxLength + "];";
                                    }

                                    break;

                                case (int)CEnum.CustomType.NUMBER:
                                case (int)CEnum.CustomType.FLOAT:

                                    if (!Tools.IsNumeric(sTemp))
                                    {
                                        dRow["IS_ERROR"] += sPropName + ": Must be numeric;";
                                        break;
                                    }

                                    // The length limit covers the whole text, point and sign
                                    // included. Example: FIELD_SIZE 6 with 123.456, which has 7
                                    // characters, fails. 12.345 with DECIMAL_SIZE 2 passes the
                                    // length check but fails the precision check with three
                                    // digits.
                                    iMaxLength = int.Parse(odRow["FIELD_SIZE"].ToString());
                                    if (sTemp.Length > iMaxLength)
                                    {
                                        dRow["IS_ERROR"] += sPropName + ":Numeric Value length is greater than the defined length [" + iMaxLength + "];";
                                        break;
                                    }

                                    // Precision counts the characters after the first point.
                                    iTemp = sTemp.IndexOf('.');
                                    if (iTemp >= 0)
                                    {
                                        iPrecesionLength = int.Parse(odRow["DECIMAL_SIZE"].ToString());
                                        if (sTemp.Substring(iTemp + 1, sTemp.Length - iTemp - 1).Length > iPrecesionLength)
                                        {
                                            dRow["IS_ERROR"] += sPropName + ":Number of digits after the decimal point is greater than the defined length [" + iPrecesionLength + "];";
                                        }
                                    }

                                    break;

                                case (int)CEnum.CustomType.DATE:

                                    // Dates only need to parse under the current culture.
                                    if (!(DateTime.TryParse(sTemp, out dtm)))
                                    {
                                        dRow["IS_ERROR"] += sPropName + ":Must be a valid date;";
                                    }
                                    break;
                            }
                        }
                    }
                }

            }

            return true;
        }

        /// <summary>
        /// In part mode, aborts a running validation. With vbAskConfirmation the user is asked
        /// first, and answering No returns false with nothing changed. While aborting, the close
        /// box and the import and close buttons are disabled, and the custom-property threads are
        /// aborted before the main one. All three references are then cleared and the panel reset.
        /// Returns true in every other case, including attribute mode, where no thread is touched.
        /// </summary>
        private bool StopAllThreads(bool vbAskConfirmation)
        {
            if (IPartAttributeImport != (int)CEnum.ImportOperationMode.ATTRIBUTE_IMPORT)
            {
                if (oValidateThread != null && oValidateThread.IsAlive)
                {
                    if (vbAskConfirmation)
                        if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4411"), 2100053, false), oTools.ApplicationName,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            return false;

                    try
                    {
                        if (oValidateThread != null && oValidateThread.IsAlive)
                        {
                            // The controls are locked so no second stop or close starts while the
                            // aborts run.
                            ControlBox = false;
                            btnImportToWbs.Enabled = btnClose.Enabled = false;
                            Cursor.Current = Cursors.WaitCursor;
                            oTools.Msg("Ending validation process.(This may take several minutes), Please wait...");

                            if (oValidateTaskCustomThread != null && oValidateTaskCustomThread.IsAlive) oValidateTaskCustomThread.Abort();
                            if (oValidateDocumentCustomThread != null && oValidateDocumentCustomThread.IsAlive) oValidateDocumentCustomThread.Abort();
                            if (oValidateThread != null && oValidateThread.IsAlive) oValidateThread.Abort();

                            btnImportToWbs.Enabled = btnClose.Enabled = true;
                            ControlBox = true;
                            oTools.Msg();
                            Cursor.Current = Cursors.Default;
                        }
                    }
                    catch { }

                    // The references are cleared even if Abort threw, so a later click starts a
                    // new run.
                    oValidateThread = oValidateTaskCustomThread = oValidateDocumentCustomThread = null;
                }

                // In part mode the progress panel is reset whether or not a thread was running.
                oProgressManager.ClearAll();
            }

            return true;
        }

        /// <summary>
        /// Enables or disables every button placed directly on the form; Close always stays
        /// enabled.
        /// </summary>
        private void ChangeButtonModes(bool vbIsEnable)
        {
            foreach (Control oControl in Controls)
                if (oControl is System.Windows.Forms.Button)
                    oControl.Enabled = vbIsEnable;
            btnClose.Enabled = true;
        }

        #endregion

        #region Thread function to handle validations of tasks and documents

        /// <summary>
        /// Runs on the UI thread, called through Invoke at the end of ValidateThread. It rebinds
        /// the grids, re-enables the buttons and reports the outcome. With errors it shows the
        /// failed-row count on the label. With none it asks whether to import, using a different
        /// question when documents have warnings. Declining keeps the form open with a success
        /// label; accepting clears the progress state, hides the form, raises EventValidImport with
        /// the dataset, and closes.
        /// </summary>
        private void ProcessImportResult(bool vbErrorFreeValidation, long vlErrorCount, int iWarnCount)
        {
            int iResult = -1;
            CPartMaster oPartMaster = new CPartMaster();

            btnImportToWbs.Text = "Import To Part";
            
            Cursor.Current = Cursors.WaitCursor;

            // Rebinding shows the validation messages in the grids.
            ResurrectGrid();

            ChangeButtonModes(true);
            Cursor.Current = Cursors.Default;

            // An error count of 0 without a clean result leaves only the generic message.
            if (!vbErrorFreeValidation)
            {
                if (vlErrorCount > 0)
                {
                    lblErrors.Text = "Please correct the rows having errors with them [" + vlErrorCount.ToString().Trim() + " rows].";
                }
                else lblErrors.Text = "Cannot import to Part";
            }

            else
            {
                if (iWarnCount > 0)
                {
                    if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4414"), 2100054, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        // The warning column is shown so the user can read the warnings before
                        // deciding again.
                        xtlDocs.Columns["IS_WARNING"].VisibleIndex = 1;
                        lblErrors.Text = "Validation Success with warnings, 0 Errors";
                        return;
                    }
                }
                else
                {
                    if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4418"), 2100054, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        lblErrors.Text = "Validation Success, 0 Errors";
                        return;
                    }
                }

                // Clears the progress state and thread references before the form hides and
                // closes, so FormClosing finds no running validation.
                oProgressManager.ClearAll();
                oValidateThread = oValidateTaskCustomThread = oValidateDocumentCustomThread = null;

                Hide();
                // The caller receives the validated dataset, with the IDs resolved during
                // validation.
                if (EventValidImport != null)
                    EventValidImport(null, new EventArgumentForExcelImport(ref oDsWrenchVsExcel));

                Close();
                return;
            }

            // Reached only after a failed validation, since every clean path returns above.
            xtlTasks.Enabled = xtlDocs.Enabled = true;
        }

        /// <summary>
        /// Signature ValidateThread uses to marshal ProcessImportResult onto the UI thread.
        /// </summary>
        delegate void DelegateProcessImportResult(bool vbErrorFreeValidation, long vlErrorCount,int iWarncount);

        /// <summary>
        /// Worker body. Each stage announces a progress level with the number of steps it will
        /// report, runs, and then completes that level. Level 0 clears old results, 1 validates
        /// parts, 2 validates documents, 3 and 4 check the custom properties of parts and
        /// documents, and 5 totals the errors. The result goes to ProcessImportResult on the UI
        /// thread through Invoke, which waits for that method to return.
        /// </summary>
        private void ValidateThread(object oCurrentDate)
        {
            long lErrors;
            DateTime dtmOrderStart = (DateTime)oCurrentDate;
            int iWarningCount = 0;

            // Level 0 has 2 steps because ClearErrors ticks once per table.
            oProgressManager.SetLevel(0, 2);
            ClearErrors();
            oProgressManager.Increment(true);

            oProgressManager.SetLevel(1, oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"].Rows.Count);
            ValidatePartUsingMasters();
            oProgressManager.Increment(true);
    
            oProgressManager.SetLevel(2,  oDsWrenchVsExcel.Tables["WRENCH_EXCEL_DOCS"].Rows.Count);
            ValidateDocumentsUsingMasters();
            oProgressManager.Increment(true);

            oProgressManager.SetLevel(3, oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"].Rows.Count);
            ValidateCustomProperties(true);
            oProgressManager.Increment(true);

            oProgressManager.SetLevel(4,  oDsWrenchVsExcel.Tables["WRENCH_EXCEL_DOCS"].Rows.Count);
            ValidateCustomProperties(false);
            oProgressManager.Increment(true);

            // Level 5 has one step per part plus two, matching PopulateErrors: one tick per part
            // and one per table counted. Example: 10 parts give a maximum of 12.
            oProgressManager.SetLevel(5, 2 + oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"].Rows.Count);
            lErrors = PopulateErrors(ref iWarningCount);
            bErrorFreeValidation = (lErrors == 0);
            oProgressManager.Increment(true);

            // Cleared before the hand-over, so the UI thread no longer sees a running validation
            // and StopAllThreads will not prompt.
            oValidateThread = null;
            this.Invoke(new DelegateProcessImportResult(ProcessImportResult), new object[] { bErrorFreeValidation, lErrors, iWarningCount });
        }

        /// <summary>
        /// First marks every part that has a document with an error. It then counts rows with a
        /// non-null IS_ERROR in both tables, and documents with a non-null IS_WARNING. Example:
        /// part A is clean but has one failing document, and part B fails with no documents; A gets
        /// the document message, so the count is 2 parts plus 1 document, 3. The counting filters
        /// stay on the tables' default views afterwards.
        /// </summary>
        private long PopulateErrors(ref int iWarningCount)
        {
            int iTable = 1;
            long lErrorCount = 0;

            DataRow[] oDRows;

            foreach (DataRow sDr in oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"].Rows)
            {
                // The filter needs a non-null SL_NO on the part; every part loaded by FillPartList
                // has one.
                oDRows = oDsWrenchVsExcel.Tables["WRENCH_EXCEL_DOCS"].Select("PARENT_PART_SLNO = " + sDr["SL_NO"] + " AND ISNULL(IS_ERROR,'N') <> 'N'");
                if (oDRows.Length > 0)
                {
                    ((DataRow)sDr)["IS_ERROR"] += "Error in Document details;";
                }
                oProgressManager.Increment(false);
            }

            oDsWrenchVsExcel.AcceptChanges();
            // iTable++ inside the second index makes each pass set the filter and count on the
            // same table before moving on: the first pass covers the parts table, the second the
            // documents.
            do
            {
                oDsWrenchVsExcel.Tables[iTable == 1 ? "WRENCH_EXCEL_PART" : "WRENCH_EXCEL_DOCS"].DefaultView.RowFilter = "ISNULL(IS_ERROR,'N') <> 'N'";
                lErrorCount += oDsWrenchVsExcel.Tables[iTable++ == 1 ? "WRENCH_EXCEL_PART" : "WRENCH_EXCEL_DOCS"].DefaultView.Count;
                oProgressManager.Increment(false);
            } while (iTable <= 2);

            // Warnings are counted only when documents exist, since IS_WARNING belongs to the
            // documents table.
            if (oDsWrenchVsExcel.Tables["WRENCH_EXCEL_DOCS"].Rows.Count > 0)
            { 
                oDsWrenchVsExcel.Tables["WRENCH_EXCEL_DOCS"].DefaultView.RowFilter = "ISNULL(IS_WARNING,'N') <> 'N'";
                iWarningCount = iWarningCount + oDsWrenchVsExcel.Tables["WRENCH_EXCEL_DOCS"].DefaultView.Count;
            }
            return lErrorCount;
        }

        /// <summary>
        /// Thread body that validates part custom properties, ignores any exception, and always
        /// signals oAutoEventTaskCustom so that a waiting thread is released.
        /// </summary>
        private void ValidateTasksCustomThread()
        {
            try { ValidateCustomProperties(true); }
            catch { }
           
            oAutoEventTaskCustom.Set();
        }

        /// <summary>
        /// Document counterpart of ValidateTasksCustomThread; it signals oAutoEventDocumentCustom.
        /// </summary>
        private void ValidateDocsCustomThread()
        {
            try { ValidateCustomProperties(false); }
            catch { }

            oAutoEventDocumentCustom.Set();
        }

        /// <summary>
        /// Wipes the previous results by dropping IS_ERROR, and SHT_SIZE on the documents table,
        /// and adding each back at its old ordinal. Columns.Add with only a name creates a string
        /// column, so SHT_SIZE is text from here on. Example: IS_ERROR at ordinal 1 is removed,
        /// re-added as the last column and moved back to 1. Captions are reset to Errors and Sheet
        /// Size, and each table ticks the progress bar once.
        /// </summary>
        private bool ClearErrors()
        {
            int iLoop = 1;

            string[] asColumnNames = new string[] { "IS_ERROR" }; 
            string[] asColumnNames1 = new string[] { "IS_ERROR", "SHT_SIZE" };

            DataTable oEachTable;
            string sEachColumn;

            int iPos;

            do
            {
                oEachTable = (DataTable)oDsWrenchVsExcel.Tables[iLoop == 1 ? "WRENCH_EXCEL_PART" : "WRENCH_EXCEL_DOCS"];

                foreach (string amIm in (iLoop == 1 ? asColumnNames : asColumnNames1))
                {
                    sEachColumn = amIm;

                    iPos = oEachTable.Columns[sEachColumn].Ordinal;
                    oEachTable.Columns.Remove(sEachColumn);
                    oEachTable.Columns.Add(sEachColumn).DefaultValue = System.DBNull.Value;
                    oEachTable.Columns[sEachColumn].SetOrdinal(iPos);
                }

                oEachTable.Columns["IS_ERROR"].Caption = "Errors";

                if (iLoop > 1)
                {
                    oEachTable.Columns["SHT_SIZE"].Caption = "Sheet Size";
                }

                oProgressManager.Increment(false);
            } while (++iLoop <= 2);

            return true;
        }

        #endregion

        #region Functions that deal with excel
        
        /// <summary>
        /// Writes both tables into Sheet1 of an existing .xls file through the Jet OLE DB provider.
        /// A probe table reveals whether Sheet1 exists, and if so the user must agree to overwrite
        /// it. Sheet1 is then dropped and recreated with one MEMO column per exported column of
        /// both tables. Rows are inserted with parentless documents first, then each part followed
        /// by its documents. Any failed row makes the call report failure, and the connection is
        /// always closed.
        /// </summary>
        private bool SaveScriptToExcel(string vsExcelFileName)
        {
            bool bResult = true;
            int iLoop;

            string sSql;

            DataRow newRow = null;


            try
            {
                // Needs both tables; a dataset with a single table, as in attribute mode, is
                // refused.
                if (oDsWrenchVsExcel == null || oDsWrenchVsExcel.Tables.Count < 2)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2150"), 2100056, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                // Jet 4.0 with the Excel 8.0 extended properties reads and writes .xls files,
                // treating each sheet as a table.
                oOledbExcelConnection = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + vsExcelFileName + ";Extended Properties=Excel 8.0");

                oOledbExcelConnection.Open();
                oOledbExcelCommand = new OleDbCommand(string.Empty, oOledbExcelConnection);

                try
                {
                    // Creating Sheet1 fails when it already exists. After a successful probe, the
                    // throwaway table is dropped below before the real one is created.
                    oOledbExcelCommand.CommandText = "CREATE TABLE Sheet1 (TEST_FIELD TEXT(1))";
                    oOledbExcelCommand.ExecuteNonQuery();
                }
                catch
                {
                    if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4216"), 2100057, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        throw new Exception(oTools.GetMessage("Saving to excel aborted by user...!", 2100058, true));
                }

                oTools.Msg("Saving to Excel file...");
                Cursor.Current = Cursors.WaitCursor;
                
                // Whatever Sheet1 held is removed before the new layout is created.
                oOledbExcelCommand.CommandText = "DROP TABLE Sheet1";
                oOledbExcelCommand.ExecuteNonQuery();
                sSql = "CREATE TABLE Sheet1 (";

                DataTable oDtEachTable;
                DelegateCanSkipColumn oSkipChecker;
                for (iLoop = 1; iLoop <= 2; iLoop++)
                {
                    try
                    {
                        oDtEachTable = iLoop == 1 ? oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"] : oDsWrenchVsExcel.Tables["WRENCH_EXCEL_DOCS"];
                        // Parts and documents use different skip rules. newRow is still null, so
                        // the checkers only decide and clear nothing.
                        oSkipChecker = iLoop == 1 ? new DelegateCanSkipColumn(CanSkipTaskField) : new DelegateCanSkipColumn(CanSkipDocumentField);
                        foreach (DataColumn oCol in oDtEachTable.Columns)
                        {
                            if (oSkipChecker(oCol, ref newRow))
                                continue;

                            // The documents' IS_ERROR is left out of the header because both
                            // tables give that column the same caption, as FillPartList and
                            // ClearErrors set them. Document rows still write their errors into
                            // that shared column by caption.
                            if (oCol.ColumnName == "IS_ERROR" && iLoop == 2)
                                continue;

                            if (oCol.ColumnName == "DOC_GENO_KEY"|| oCol.ColumnName == "LINK_TYPE" || oCol.ColumnName == "OBJECT_TYPE")
                                continue;

                            if (oCol.ColumnName == "DOCUMENT_GENEALOGY\\W" || oCol.ColumnName == "DOCUMENT_NO\\W" || oCol.ColumnName == "CLIENT_DOC_NO\\W"|| oCol.ColumnName == "VENDOR_DOC_NO\\W")
                            {
                                // These four fields also get their column name and a TSK or DOC
                                // tag in the header, so the part and document versions stay
                                // distinct. Example: the caption Document No on DOCUMENT_NO\W of
                                // the documents table becomes [Document No\DOCUMENT_NO\W\DOC].
                                sSql = sSql + "[" + oCol.Caption + (oCol.ColumnName == "IS_ERROR" ? string.Empty : "\\" + oCol.ColumnName + (iLoop == 1 ? "\\TSK" : "\\DOC")) + "] MEMO,";
                            }
                            else
                                sSql = sSql + "[" + oCol.Caption + "] MEMO,";    // Format issues with older excels
                        }
                    }
                    catch {}
                }

                // Drops the trailing comma before closing the column list.
                sSql = sSql.Substring(0, sSql.Length - 1) + ")";

                oOledbExcelCommand.CommandText = sSql;
                oOledbExcelCommand.ExecuteNonQuery();

                #region Pumping data

                // Documents with a null PARENT_PART_SLNO go first, written with the parts table's
                // columns.
                foreach (DataRow drDoc in oDsWrenchVsExcel.Tables["WRENCH_EXCEL_DOCS"].Rows)   // Dump the parentless documents first
                {
                    newRow = drDoc;
                    if (newRow["PARENT_PART_SLNO"] == DBNull.Value)
                        if (!AddRowToExcelFromTable(newRow, oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"], true))
                            bResult = false;
                }

                foreach (DataRow drPart in oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"].Rows)
                {
                    newRow = drPart;
                    if (!AddRowToExcelFromTable(newRow, oDsWrenchVsExcel.Tables["WRENCH_EXCEL_PART"], true))
                        bResult = false;

                    // Each part's documents are copied out of a filtered view so they follow their
                    // part in the sheet.
                    oDsWrenchVsExcel.Tables["WRENCH_EXCEL_DOCS"].DefaultView.RowFilter = "PARENT_PART_SLNO = " + newRow["SL_NO"];
                    oDtEachTable = oDsWrenchVsExcel.Tables["WRENCH_EXCEL_DOCS"].DefaultView.ToTable();

                    foreach (DataRow drDoc in oDtEachTable.Rows)
                        if (!AddRowToExcelFromTable(drDoc, oDtEachTable, false))
                            bResult = false;
                }

                // Rows are all attempted first; a single failure then turns the whole save into an
                // error message.
                if (!bResult)
                    throw new Exception(oTools.GetMessage("Failed to write some record(s) to the Excel file...", 2100059, true));

                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4511"), 2100060, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                #endregion
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster"); }
                catch { }

                bResult = false;
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4510"), 2100061, false) + "\n\n" + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            try
            {
                oOledbExcelConnection.Close();
            }
            catch {}

            oTools.Msg();
            Cursor.Current = Cursors.Default;
            return bResult;
        }

        /// <summary>
        /// Looks up the default part genealogy and returns its display string in sTaskGenealogy.
        /// Returns 1 on success. When no default is set it returns -1 with a message in sErr.
        /// Exceptions are logged and shown, and the last result code is returned.
        /// </summary>
        private int GetGenealogy(ref string sTaskGenealogy, ref string sErr)
        {
            int iDefGenoKey = 0;
            int iResult = 0;
            string[] sqlStmt = new string[1];

            try
            {
                LevelTools locObjLevelTools = new LevelTools(ref oTools);
				// GetDefaultTaskGenealogy must return 1; any other value ends in the catch with
				// its sErr.
				iResult = locObjLevelTools.GetDefaultTaskGenealogy( ref iDefGenoKey, ref sErr);
				if (iResult != 1) throw new Exception(sErr);

				if(iDefGenoKey >0)
				{
					DataTable dtGene = new DataTable();
					if(locObjLevelTools.GetSelectedGenealogy(Shared.Enumerators.Objects.Part,iDefGenoKey,ref dtGene,ref sErr)==1)
					{
						iResult = Get_Genealogy_String(Shared.Enumerators.Objects.Part,iDefGenoKey,ref sTaskGenealogy,ref sErr);
						if (iResult != 1) throw new Exception(sErr);
						return iResult;
					}
					else
					{
						throw new Exception(sErr);
					}
				}
				else
				{
					sErr = WMsg.MsgManager.GetMessage("M_5873");
					return -1;
				}
		   }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster"); }
                catch { }

                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return iResult;
            }
        }
        /// <summary>
        /// Reads GEN_STR_DISP_STYLE_CODE for one genealogy key and object type. Returns 1 even when
        /// no row matches, in which case GenalogyString keeps its previous value. A failed query
        /// returns -1 with the message.
        /// </summary>
        private int Get_Genealogy_String(Shared.Enumerators.Objects eObject, int GenealogyID, ref string GenalogyString, ref string ErrorOnFailure)
        {
            DataSet oDataSet;
            string[] asTables;
            try
            {
                asTables = new string[1] { "*,SELECT GEN_STR_DISP_STYLE_CODE FROM GENEALOGY WHERE GENO_KEY=" + GenealogyID + " AND OBJECT=" + (int)eObject };
                oDataSet = new DataSet();
                if (oTools.GetData(oTools.Native, asTables, ref oDataSet, ref ErrorOnFailure) < 1) throw new Exception(ErrorOnFailure);

                if (oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count > 0)
                {
                    GenalogyString = oDataSet.Tables[0].Rows[0]["GEN_STR_DISP_STYLE_CODE"].ToString();
                }

                return 1;
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster"); }
                catch { }
                ErrorOnFailure = ex.Message;

                return -1;
            }
        }
        /// <summary>
        /// Inserts one row into Sheet1, naming the columns by caption, with the TSK or DOC tag on
        /// the four tagged fields, exactly as the header was built. Every value is quoted after
        /// passing through oTools.CompileSQL. The skip rules match SaveScriptToExcel's header,
        /// except that a document's IS_ERROR is written. Returns false on any failure and relies on
        /// the command that SaveScriptToExcel opened.
        /// </summary>
        private bool AddRowToExcelFromTable(DataRow voRow, DataTable voTable, bool vbIsPart)
        {
            string sSql, sValues;
            DataRow newRow = null;

            try
            {
                sSql = "INSERT INTO [Sheet1](";
                sValues = "(";

                foreach (DataColumn oCol in voTable.Columns)
                {
                    if (vbIsPart)
                    {
                        if (CanSkipTaskField(oCol, ref newRow))
                            continue;

                    }

                    else
                    {
                        if (CanSkipDocumentField(oCol, ref newRow))
                            continue;

                        // Document-only internal columns, which the header also leaves out.
                        if (oCol.ColumnName == "DOC_GENO_KEY" || oCol.ColumnName == "LINK_TYPE" || oCol.ColumnName == "OBJECT_TYPE")
                            continue;
                    }

                    if (oCol.ColumnName == "DOCUMENT_GENEALOGY\\W" || oCol.ColumnName == "DOCUMENT_NO\\W" || oCol.ColumnName == "CLIENT_DOC_NO\\W" || oCol.ColumnName == "VENDOR_DOC_NO\\W")
                    {
                        sSql = sSql + " [" + oCol.Caption + (oCol.ColumnName == "IS_ERROR" ? string.Empty : "\\" + oCol.ColumnName + (vbIsPart ? "\\TSK" : "\\DOC")) + "] ,";
                    }
                    else
                        sSql = sSql + "[" + oCol.Caption + "] ,";    // Format issues with older excels

                    // Every value is sent as text, matching the MEMO columns.
                    sValues = sValues + "'" + oTools.CompileSQL(voRow[oCol].ToString()) + "',";
                }

                // Removes the trailing comma from each list before joining them into the
                // statement.
                sValues = sValues.Substring(0, sValues.Length - 1) + ")";
                sSql = sSql.Substring(0, sSql.Length - 1) + ") VALUES " + sValues;

                oOledbExcelCommand.CommandText = sSql;
                oOledbExcelCommand.ExecuteNonQuery();
            }
            catch { return false; }

            return true;
        }

        /// <summary>
        /// Document columns left out of the Excel export: SL_NO, DOCUMENT_STATUS_INTERNAL and
        /// SHT_SIZE. For SHT_SIZE, a supplied row also has its value cleared.
        /// </summary>
        private bool CanSkipDocumentField(DataColumn roCol, ref DataRow roRow)
        {
            switch (roCol.ColumnName)
            {
                case "SL_NO":
                case "DOCUMENT_STATUS_INTERNAL":
                    return true;
                case "SHT_SIZE":
                    if (roRow != null)
                        roRow[roCol] = DBNull.Value;
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Part columns left out of the export and of the non-leaf check: SL_NO, DOC_GENO_KEY and
        /// GENO_KEY. A supplied row has that value cleared.
        /// </summary>
        private bool CanSkipTaskField(DataColumn roCol, ref DataRow roRow)
        {
            switch (roCol.ColumnName)
            {
                case "SL_NO":
                case "DOC_GENO_KEY":
                case "GENO_KEY":
                    if (roRow != null)
                        roRow[roCol] = DBNull.Value;

                    return true;
            }

            return false;
        }

        /// <summary>
        /// Common signature of the two skip checkers, so SaveScriptToExcel can pick one per table.
        /// </summary>
        delegate bool DelegateCanSkipColumn(DataColumn voCol, ref DataRow roRow);

        #endregion

        private void chkLevel_CheckedChanged(object sender, System.EventArgs e)
        {

        }
        #region Handlers controlling the form creation

        /// <summary>
        /// Fixes the form at 900 by 600. When an order is set, it reads the order's start and end
        /// dates and records whether each parsed; the third argument of Get_Order_Dates is the one
        /// parsed as the start date. It then applies the UI customisation.
        /// </summary>
        private void frmExcelPartEdit_Load(object sender, System.EventArgs e)
        {
            int iRetVal = -1;
            string sErr = string.Empty;
            string sMessage = string.Empty;
            string sOrderEnd = string.Empty;

            lblTotalProgress.BackColor = System.Drawing.Color.Transparent;
           
            this.Width = 900;
            this.Height = 600;
            if (iOrderId > 0)
            {
                iRetVal = oOrderTools.Get_Order_Dates(iOrderId, ref sOrderEnd, ref sMessage, ref sErr);
                if (iRetVal == -1)
                {
                    bOrderStartValid = false;
                    bOrderEndValid = false;
                }
                else
                {
                    CDateTimeFormatter oFormatter = new CDateTimeFormatter();
                    bOrderStartValid = oFormatter.ForceFormat(sMessage, ref dtmOrderStartDate, ref sErr);
                    bOrderEndValid = oFormatter.ForceFormat(sOrderEnd, ref dtmOrderEndDate, ref sErr);
                }
            }

            Localise();

        }

        /// <summary>
        /// Hands the form to CGuiApi.CustomiseUI together with this assembly's name. Any failure or
        /// non-1 result leaves the form unchanged.
        /// </summary>
        private void Localise()
        {	
            string strErr = string.Empty;
            CGuiApi guiAPI = new CGuiApi();
            Form frm = null;

            string sFilterString = string.Empty;

            try
            {
                frm = this;
                if (guiAPI.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref frm, ref sFilterString) != 1) return;
                
            }
            catch {}
        }

        #endregion

        private void xtlTasks_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Inverts the box's Checked state on every click. If AutoCheck has already toggled it, the
        /// click is undone, and the box keeps the state CProgressBarManager set.
        /// </summary>
        private void chkInitial_Click(object sender, EventArgs e)
        {
            if (chkInitial.Checked == true)
                chkInitial.Checked = false;
            else
                chkInitial.Checked = true;
        }

        /// <summary>
        /// Same inversion as chkInitial_Click, for the levels line.
        /// </summary>
        private void chkLevel_Click(object sender, EventArgs e)
        {
            if (chkLevel.Checked == true)
                chkLevel.Checked = false;
            else
                chkLevel.Checked = true;
        }

        /// <summary>
        /// Same inversion as chkInitial_Click, for the parts line.
        /// </summary>
        private void chkTasks_Click(object sender, EventArgs e)
        {
            if (chkTasks.Checked == true)
                chkTasks.Checked = false;
            else
                chkTasks.Checked = true;
        }

        /// <summary>
        /// Same inversion as chkInitial_Click, for the documents line.
        /// </summary>
        private void chkDocuments_Click(object sender, EventArgs e)
        {
            if (chkDocuments.Checked == true)
                chkDocuments.Checked = false;
            else
                chkDocuments.Checked = true;
        }

        /// <summary>
        /// Same inversion as chkInitial_Click, for the part custom-property line.
        /// </summary>
        private void chkTaskCustom_Click(object sender, EventArgs e)
        {
            if (chkTaskCustom.Checked == true)
                chkTaskCustom.Checked = false;
            else
                chkTaskCustom.Checked = true;
        }

        /// <summary>
        /// Same inversion as chkInitial_Click, for the document custom-property line.
        /// </summary>
        private void chkDocumentsCustom_Click(object sender, EventArgs e)
        {
            if (chkDocumentsCustom.Checked == true)
                chkDocumentsCustom.Checked = false;
            else
                chkDocumentsCustom.Checked = true;
        }

        /// <summary>
        /// Same inversion as chkInitial_Click, for the error-population line.
        /// </summary>
        private void chkConclude_Click(object sender, EventArgs e)
        {
            if (chkConclude.Checked == true)
                chkConclude.Checked = false;
            else
                chkConclude.Checked = true;
        }

        /// <summary>
        /// Drives the progress panel from the validation thread. SetLevel starts a stage with its
        /// step count, Increment(bool) moves the bar one step or to the end, and ClearAll resets
        /// the panel. Every control change goes through UpdateControls with Invoke, so the caller
        /// waits for the UI thread. A background thread also turns queued Increment() calls into
        /// single steps.
        /// </summary>
        private class CProgressBarManager
        {
            #region Class-specific variables

            /// <summary>
            /// Loop flag of the InternalIncrement thread; it is volatile so a change made by
            /// another thread is seen.
            /// </summary>
            volatile bool bContinue;
            /// <summary>
            /// Count of queued Increment() calls. The same object is the lock held around every
            /// change to the count.
            /// </summary>
            CCallCounter oCallCounter;

            /// <summary>
            /// Current stage from 0 to 5, or -1 after ClearAll. Increment(bool) treats a negative
            /// value as a request to reset.
            /// </summary>
            int iLevel;
            Thread oThread;

            frmExcelPartEdit oPartEditDlg;

            #endregion

            #region UpdateControls - Delegate Function

            private delegate void DelegateUpdateControls(int viCode, int viLevel, int viValue);

            /// <summary>
            /// Applied on the UI thread. Code 0 resets every stage line to its idle text, unchecked
            /// and in regular font, and hides the panel. Code 1 shows the panel, sets the bar
            /// maximum (1 when viValue is not positive) and marks stage viLevel in bold. Code 2
            /// sets the bar value and percentage; when the bar reaches its maximum it ticks that
            /// stage, and the last stage also hides the panel and stops the counter thread.
            /// </summary>
            private void UpdateControls(int viCode, int viLevel, int viValue)
            {
                Font oFont;

                switch (viCode)
                {
                    case 0:
                        try
                        {
                            // Tahoma 8.25 regular is the idle style. If that font cannot be
                            // created, a copy of the form's font is used.
                            oFont = new Font("Tahoma", 8.25f, FontStyle.Regular);
                        }
                        catch { oFont = (Font)oPartEditDlg.Font.Clone(); }

                        oPartEditDlg.lblTotalProgress.Text = "Completed 0%";

                        #region line by line implies to a different operation

                        oPartEditDlg.chkInitial.Text = "Initialization";
                        oPartEditDlg.chkInitial.Checked = false;
                        oPartEditDlg.chkInitial.Font = oFont;

                        oPartEditDlg.chkLevel.Text = "Validation of levels";
                        oPartEditDlg.chkLevel.Checked = false;
                        oPartEditDlg.chkLevel.Font = oFont;

                        oPartEditDlg.chkTasks.Text = "Validation of Parts";
                        oPartEditDlg.chkTasks.Checked = false;
                        oPartEditDlg.chkTasks.Font = oFont;

                        oPartEditDlg.chkDocuments.Text = "Validation of documents";
                        oPartEditDlg.chkDocuments.Checked = false;
                        oPartEditDlg.chkDocuments.Font = oFont;

                        oPartEditDlg.chkTaskCustom.Text = "Validation of part custom properties";
                        oPartEditDlg.chkTaskCustom.Checked = false;
                        oPartEditDlg.chkTaskCustom.Font = oFont;

                        oPartEditDlg.chkDocumentsCustom.Text = "Validation of document custom properties";
                        oPartEditDlg.chkDocumentsCustom.Checked = false;
                        oPartEditDlg.chkDocumentsCustom.Font = oFont;

                        oPartEditDlg.chkConclude.Text = "Population of errors";
                        oPartEditDlg.chkConclude.Checked = false;
                        oPartEditDlg.chkConclude.Font = oFont;

                        #endregion

                        oPartEditDlg.pbrProgressBar.Value = oPartEditDlg.pbrProgressBar.Minimum;
                        oPartEditDlg.pnlProgress.Visible = false;

                        oPartEditDlg.pbrProgressBar.Minimum = 0;
                        break;

                    case 1:
                        try
                        {
                            oFont = new Font("Tahoma", 8.25f, FontStyle.Bold);
                        }
                        catch { oFont = (Font)oPartEditDlg.Font.Clone(); }

                        oPartEditDlg.pnlProgress.Visible = true;
                        oPartEditDlg.pnlProgress.BringToFront();

                        oPartEditDlg.lblTotalProgress.Text = "Completed 0%";

                        // A maximum of at least 1 keeps the percentage division in code 2 from
                        // dividing by zero.
                        oPartEditDlg.pbrProgressBar.Maximum = viValue > 0 ? viValue : 1;
                        oPartEditDlg.pbrProgressBar.Value = 0;

                        switch (viLevel)
                        {
                            case 0:
                                oPartEditDlg.chkInitial.Text = "Initializing...";
                                oPartEditDlg.chkInitial.Font = oFont;
                                break;

                            case 1:
                                oPartEditDlg.chkLevel.Text = "Validating Levels...";
                                oPartEditDlg.chkLevel.Font = oFont;
                                break;

                            case 2:
                                oPartEditDlg.chkTasks.Text = "Validating Parts...";
                                oPartEditDlg.chkTasks.Font = oFont;
                                break;

                            case 3:
                                oPartEditDlg.chkDocuments.Text = "Validating Documents...";
                                oPartEditDlg.chkDocuments.Font = oFont;
                                break;

                            // Level 4 covers both custom-property lines.
                            case 4:
                                oPartEditDlg.chkTaskCustom.Text = "Part's custom properties validating...";
                                oPartEditDlg.chkDocumentsCustom.Text = "Document's custom properties validating...";

                                oPartEditDlg.chkTaskCustom.Font = oFont;
                                oPartEditDlg.chkDocumentsCustom.Font = oFont;
                                break;

                            default:
                                oPartEditDlg.chkConclude.Text = "Populating errors...";
                                oPartEditDlg.chkConclude.Font = oFont;
                                break;
                        }

                       if(oPartEditDlg.pnlProgress.Visible)
                            oPartEditDlg.pnlProgress.Refresh();
                        break;

                    case 2:
                        try
                        {
                            oFont = new Font("Tahoma", 8.25f, FontStyle.Regular);
                        }
                        catch { oFont = (Font)oPartEditDlg.Font.Clone(); }

                        oPartEditDlg.pnlProgress.Visible = true;
                        oPartEditDlg.pnlProgress.BringToFront();

                        oPartEditDlg.pbrProgressBar.Value = viValue;
                        // Integer percentage: a value of 3 with a maximum of 12 shows 25%.
                        oPartEditDlg.lblTotalProgress.Text = "Completed " + ((oPartEditDlg.pbrProgressBar.Value * 100) / oPartEditDlg.pbrProgressBar.Maximum).ToString() + "%";

                        if (oPartEditDlg.pbrProgressBar.Value == oPartEditDlg.pbrProgressBar.Maximum)
                        {
                            switch (viLevel)
                            {
                                case 0:
                                    oPartEditDlg.chkInitial.Text = "Initialized";
                                    oPartEditDlg.chkInitial.Checked = true;
                                    oPartEditDlg.chkInitial.Font = oFont;
                                    break;
                                case 1:
                                    oPartEditDlg.chkLevel.Text = "Data Collected";
                                    oPartEditDlg.chkLevel.Checked = true;
                                    oPartEditDlg.chkLevel.Font = oFont;
                                    break;
                                case 2:
                                    oPartEditDlg.chkTasks.Text = "Parts validated";
                                    oPartEditDlg.chkTasks.Checked = true;
                                    oPartEditDlg.chkTasks.Font = oFont;
                                    break;
                                case 3:
                                    oPartEditDlg.chkDocuments.Text = "Documents validated";
                                    oPartEditDlg.chkDocuments.Checked = true;
                                    oPartEditDlg.chkDocuments.Font = oFont;
                                    break;
                                case 4:
                                    oPartEditDlg.chkTaskCustom.Text = "Part's custom properties validated";
                                    oPartEditDlg.chkTaskCustom.Checked = true;
                                    oPartEditDlg.chkTaskCustom.Font = oFont;

                                    oPartEditDlg.chkDocumentsCustom.Text = "Document's custom properties validated";
                                    oPartEditDlg.chkDocumentsCustom.Checked = true;
                                    oPartEditDlg.chkDocumentsCustom.Font = oFont;
                                    break;
                                // Levels above 4 complete the whole run: the panel hides, and
                                // clearing bContinue stops the counter thread.
                                default:
                                    oPartEditDlg.chkConclude.Text = "Errors populated";
                                    oPartEditDlg.chkConclude.Checked = true;
                                    oPartEditDlg.pnlProgress.Visible = false;
                                    oPartEditDlg.chkConclude.Font = oFont;
                                    bContinue = false;

                                    break;
                            }
                        }

                        if(oPartEditDlg.pnlProgress.Visible)
                            oPartEditDlg.pnlProgress.Refresh();
                        break;
                }
            }

            #endregion

            #region All interface methods

            /// <summary>
            /// Keeps the form for Invoke and control access; no thread runs until SetLevel is
            /// called.
            /// </summary>
            public CProgressBarManager(frmExcelPartEdit roPartEditDlg)
            {
                oCallCounter = new CCallCounter();
                oPartEditDlg = roPartEditDlg;
            }

            /// <summary>
            /// Stops the counter thread. It clears bContinue, empties the queued count under the
            /// lock so the inner loop ends, and waits for the thread to finish. Exceptions are
            /// ignored.
            /// </summary>
            private void KillThread()
            {
                bool lockTaken = false;
                object LateBindingObjectForLock = default(object);

                try
                {
                    bContinue = false;
                    if (oThread != null && oThread.IsAlive)
                    {
                        lockTaken = false;
                        try
                        {
                            // The reset happens under the same lock InternalIncrement uses, so the
                            // two never change the count at once.
                            System.Threading.Monitor.Enter(LateBindingObjectForLock = oCallCounter, ref lockTaken);
                            oCallCounter.Reset();
                        }
                        finally
                        {
                            if (lockTaken)
                                System.Threading.Monitor.Exit(LateBindingObjectForLock);
                        }

                        // Waits for the loop to notice that bContinue is false.
                        oThread.Join();
                        oThread = null;
                    }
                }
                catch {}
            }

            /// <summary>
            /// Finalizer that stops the counter thread.
            /// </summary>
            ~CProgressBarManager()
            {
                KillThread();
            }

            /// <summary>
            /// Stops the counter thread, resets the panel through code 0 and marks the manager idle
            /// with level -1. An Invoke failure, for example on a closed form, is ignored.
            /// </summary>
            public void ClearAll()
            {
                KillThread();

                try
                {
                    oPartEditDlg.Invoke(new DelegateUpdateControls(UpdateControls), new object[] { 0, 0, 0 });
                }
                catch {}
                iLevel = -1;
            }

            /// <summary>
            /// Starts stage viLevel, from 0 to 5; other values are ignored. It first completes the
            /// previous stage by setting iLevel to viLevel - 1 and calling Increment(true). For
            /// level 0 that value is -1, so the call resets the panel instead. The stage is then
            /// shown with viMaxValue steps, and a fresh counter thread is started.
            /// </summary>
            public void SetLevel(int viLevel, int viMaxValue)
            {
                if (viLevel < 0 || viLevel > 5)
                    return;

                KillThread();
                iLevel = viLevel - 1;

                Increment(true);
                iLevel = viLevel;

                // Invoke blocks this thread until the UI thread has applied the change.
                oPartEditDlg.Invoke(new DelegateUpdateControls(UpdateControls), new object[] { 1, iLevel, viMaxValue });

                oCallCounter.Reset();
                oThread = new Thread(new ThreadStart(InternalIncrement));

                bContinue = true;
                oThread.Start();
            }

            /// <summary>
            /// Queues one step for the counter thread; InternalIncrement applies it later.
            /// </summary>
            public void Increment()
            {
                bool lockTaken = false;
                object LateBindingObjectForLock = default(object);

                try
                {
                    System.Threading.Monitor.Enter(LateBindingObjectForLock = oCallCounter, ref lockTaken);
                    // Uses CCallCounter's ++ operator, which changes the counter in place.
                    oCallCounter++;
                }
                finally
                {
                    if (lockTaken)
                        System.Threading.Monitor.Exit(LateBindingObjectForLock);
                }
            }

            /// <summary>
            /// Counter thread body. While bContinue is set, each queued call becomes one
            /// Increment(false) and is removed from the count under the lock. Thread.Sleep(0)
            /// yields between passes.
            /// </summary>
            private void InternalIncrement()
            {
                bool lockTaken;
                object LateBindingObjectForLock = default(object);

                while (bContinue)
                {
                    // The count is read here without the lock; it is changed only while the lock
                    // is held.
                    while (oCallCounter > 0)
                    {
                        Increment(false);

                        lockTaken = false;
                        try
                        {
                            System.Threading.Monitor.Enter(LateBindingObjectForLock = oCallCounter, ref lockTaken);
                            oCallCounter--;
                        }
                        finally
                        {
                            if (lockTaken)
                                System.Threading.Monitor.Exit(LateBindingObjectForLock);
                        }

                        Thread.Sleep(0);
                    }
                    Thread.Sleep(0);
                }

                // The thread clears its own reference when its loop ends.
                oThread = null;
            }

            /// <summary>
            /// Moves the bar to its maximum when vbIsComplete, otherwise one step, never past the
            /// maximum. The new value is applied with code 2 on the UI thread. With no stage set,
            /// it resets the panel instead.
            /// </summary>
            public void Increment(bool vbIsComplete)
            {
                if (iLevel < 0)
                {
                    ClearAll();
                    return;
                }

                int iValue;

                if (vbIsComplete)
                {
                    iValue = oPartEditDlg.pbrProgressBar.Maximum;
                }
                else
                {
                    // Example: a value of 11 with a maximum of 12 moves to 12; a further step
                    // stays at 12.
                    iValue = oPartEditDlg.pbrProgressBar.Value + 1;
                    if (iValue > oPartEditDlg.pbrProgressBar.Maximum)
                        iValue = oPartEditDlg.pbrProgressBar.Maximum;
                }

                oPartEditDlg.Invoke(new DelegateUpdateControls(UpdateControls), new object[] { 2, iLevel, iValue });					
            }

            #endregion

            #region CallCounter - private helper class

            /// <summary>
            /// Mutable counter that serves as both the queue length and the lock object. Its ++ and
            /// -- change the instance and return it, so oCallCounter++ leaves the field on the same
            /// object that threads lock on.
            /// </summary>
            private class CCallCounter
            {
                int iCallCounter;

                public CCallCounter()
                {
                    Reset();
                }

                public void Reset()
                {
                    iCallCounter = 0;
                }

                /// <summary>
                /// Comparison with an int, as in oCallCounter &gt; 0. C# requires the matching &lt;
                /// operator to be declared with it.
                /// </summary>
                public static bool operator >(CCallCounter roCallCounter, int iValue)
                {
                    return (roCallCounter.iCallCounter > iValue);
                }

                public static bool operator <(CCallCounter roCallCounter, int iValue)
                {
                    return (roCallCounter.iCallCounter < iValue);
                }

                public static CCallCounter operator ++(CCallCounter roCallCounter)
                {
                    roCallCounter.iCallCounter++;
                    return roCallCounter;
                }

                public static CCallCounter operator --(CCallCounter roCallCounter)
                {
                    roCallCounter.iCallCounter--;
                    return roCallCounter;
                }
            }

            #endregion
        }

    }
}
