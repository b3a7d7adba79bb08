/*
 * Drives a part-master form that opens in one of several modes: new part, paste from an existing
 * part, creation under a known genealogy, clone, or a read-only view with the Save button hidden.
 * Each constructor stores the shared Tools object and records the mode in iCallFor along with any
 * supplied genealogy key, part id or prefilled values. The Load handler then builds base tables,
 * shows the genealogy and object properties, and applies mode-specific defaults. The view radio
 * buttons built in the nav bar all feed one CheckedChanged handler, which filters the shared
 * property table oDsPartpropCommon to the chosen view and rebinds the properties grid.
 * AssignWorkflow hands the saved part to the workflow component.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using CustomProperties;
using LevelManager;
using Shared;
using System.Collections.Generic;

namespace PartMaster
{
    public partial class frmPartMaster : System.Windows.Forms.Form
    {
        #region ClassLevelDeclarations

        //Variable Declaration
        public bool ApplyFalse
        {
            // Wraps bApplyFalse; when it is true, the Load handler hides btnSave, so the form can
            // be shown without saving.
            get { return bApplyFalse; }
            set { bApplyFalse = value; }
        } 
        private System.ComponentModel.IContainer components = null;
        public int iPartOperations = 0;
        private int iPart_ID_NumGen = 0;
        private int iViewType = 0;
        private int iPersonalizeViewID = -1;
        private int iAnyTimeCreate = 0;
        /// <summary>
        /// Genealogy key of the part; -1 means none is chosen, and Load expands the genealogy
        /// options group instead of the part options group while it is not positive.
        /// </summary>
        public int iPartGenKey = -1;
        /// <summary>
        /// Id of the part being opened or saved; AssignWorkflow passes it to the workflow
        /// component.
        /// </summary>
        public int iPartID = -1;
        private int iPartLength = -1;
        private int iBasicViewID = -1;
        private int iCustomVisited = 0;
        private int iWFReq = -1;
        //Variable Declarations
        public DataTable oDtGenalogy = new DataTable();
        private DataSet oDsPartpropCommon = new DataSet();
        private int iIsApprvlReqd = 0;
        private int iRevSeriesID = -1;
        private int iCurrentViewID = -1;
        public DataTable oDtPartGen = new DataTable();
        public DataTable oDtEditPartGen = new DataTable();
        private DataTable oDtGenealogyTree = new DataTable();
        private DataTable oDtPersonalize = new DataTable();
        private DataSet oDsCustom = new DataSet();
        private DataSet oDsViewCommon = new DataSet();
        private DataSet oDsAttribute = new DataSet();
        private int iIsCustom = -1;
        private DataSet oDsDefaultProperties = new DataSet();
        private DataSet oDsRevSeries = new DataSet();
        private DataSet oDsCustomLov = new DataSet();
        private DataSet oDsMFUsers = new DataSet();
        private int iShapeID = -1;
        private int iSourceID = -1;
        public DataSet oDsPartDetails = new DataSet();
        private DataSet oDsPreUsers = new DataSet();
        private DataSet oDsMail = new DataSet();
        DataSet ODsNewlyAddedPart = new DataSet();
        int iPartStatus = 1;
        int iViewselectAddPart = -1;
        /// <summary>
        /// Layout cursor for the view radio buttons: ShowNavBarOptions resets y to 3 and moves it
        /// down 22 pixels per view, and AddPersonalizedCombo places its button at the current y.
        /// </summary>
        int y = 3;
        int x = 3;
        private DataSet oDsShapeProperties = new DataSet();
        private DataSet oDsDocDetails = new DataSet();
        private DataSet oDsFilledVaules = new DataSet();
        private DataSet oDSCustomDoc = new DataSet();
        DataSet oDsUpdateFlag = new DataSet();
        DataSet oDsSearchResults = new DataSet();
        DataSet oDsShapeDetails = new DataSet();
        int iOrderIDforAssignWorkflow = -2;
        int iWFTEAMID = -1;
        int iMAILREQUIRED = 0;
        private string sShapeCode = string.Empty;
        private string sFieldName = string.Empty;
        DataSet oDsConvTypeDetails = new DataSet();
        private string sWFTEAMNAME = string.Empty;
        private string sAPPROVETYPE = string.Empty;
        int iIsAutoNum = 0;
        int iWFSaved = 0;
        string sSelectedWorkFlowType = "PreDefined";
        DataSet oDsVendor = new DataSet();
        string sGenoString = string.Empty;
        string sCustomPropsGroupCaption = string.Empty;
        string sPlantPropsGroupCaption = string.Empty;
        int iCusPropGrpID = -1;
        int iPlantPropGrpID = -1;
        int iCallforCreatespecial = -1;
        int iFolderID = -1;
        string sPartName = string.Empty;
        /// <summary>
        /// Open mode read by Load: 3 pastes from a source part, 4 applies collected values under a
        /// given genealogy, 5 clones into a linked genealogy, and 6 shows the form without Save;
        /// other values use the plain default path.
        /// </summary>
        int iCallFor = -1;//Added for dashboard call
        string sErr = string.Empty;
        int iRet = -1;
        int iSelectedTempl_id = 0;
        int iImageFileId = -1;
        /// <summary>
        /// A view id that, when not -1, overrides both the default view in ShowNavBarOptions and
        /// the clicked view in the CheckedChanged handler; the handler resets it to -1 after each
        /// run, so it is honoured once.
        /// </summary>
        int iCachedViewID = -1;
        string sSourceName = string.Empty;
        int iWorkflowStarted = 0;
        private bool bBypassOnStartWorkFlow = false;

        //Added for Partmaterclonecreate
        string sTypedPartNo = string.Empty;
        bool TaskLinked = false;
        bool bSelectedParentLevel = false;
        private bool bGUIEDORUNGUDIED = true;

        System.Data.DataRow oDrPartDetails = null;

        int iExtendPart = 0;
        int iAdditionaloperation = 0;
        string sProjectNo = string.Empty;
        string sProjectID = string.Empty;

        /// <summary>
        /// Paste-option flags, one per section (documents, basic, custom, shape, source,
        /// genealogy); they start at 1 and are only changed by the paste constructor.
        /// </summary>
        int iDocument = 1;
        int iBasicDetails = 1;
        int iCustomDetails = 1;
        int iShapeDetails = 1;
        int iSourceDetail = 1;
        int iGenealogy = 1;
        #endregion ClassLevelDeclarations


        #region CreateMethods

        public int FolderID
        {
            get { return iFolderID; }
            set { iFolderID = value; }
        }
        public int ExtendOperation
        {
            get { return iExtendPart; }
            set { iExtendPart = value; }
        }
        public int AdditionalOperation
        {
            get { return iAdditionaloperation; }
            set { iAdditionaloperation = value; }
        }

        public int PartGenKey
        {
            get { return iPartGenKey; }
            set { iPartGenKey = value; }
        }
        //Single parameterised constructor
        public frmPartMaster(ref Tools oRTools)
        {
            // The Tools object must be assigned before InitializeComponent and Load, because every
            // data, localisation and error-log call goes through it.
            oTools = oRTools;
            InitializeComponent();
        }
        public frmPartMaster(ref Tools oRTools,bool rbApplyFalse)
        {
            // Store the flag before the form loads, because the Load handler reads it to decide
            // whether btnSave stays visible.
            bApplyFalse = rbApplyFalse;
            oTools = oRTools;
            ODsNewlyAddedPart = new DataSet();
            InitializeComponent();
        }

        
        public frmPartMaster(ref Tools orTools, ref DataSet oDsSearchResults,int Part_Id, int Part_Geno_Key, int riCallFor)
        {
            // Search-result constructor: the caller's DataSet becomes oDsPartDetails as given, and
            // the part id, genealogy key and call mode are set before the controls are created.
            oTools = orTools;
            oDsPartDetails = oDsSearchResults;
            iPartID = Part_Id;
            iPartGenKey = Part_Geno_Key;
            iCallFor = riCallFor;
            InitializeComponent();
        }
        
        public frmPartMaster(ref Tools orTools, int Part_Id, int Part_Geno_Key, int riCallFor)
        {
            oTools = orTools;
            iPartID = Part_Id;
            iPartGenKey = Part_Geno_Key;
            iCallFor = riCallFor;
            InitializeComponent();
        }
        /// <summary>
        /// Paste constructor: each flag in the first row of oDsPasteOptions says whether a section
        /// is copied from the source part.
        /// </summary>
        public frmPartMaster(ref Tools orTools, int Part_Id, int Part_Geno_Key, int riCallFor, DataSet oDsPasteOptions)
        {
            oTools = orTools;
            iPartID = Part_Id;
            iPartGenKey = Part_Geno_Key;
            iCallFor = riCallFor;
            iCallforCreatespecial = 1;
            try
            {
                // A missing or empty options table turns every paste flag off; if a column holds
                // text that is not a number, TryParse sets that flag to 0.
                if (oDsPasteOptions != null && oDsPasteOptions.Tables.Count > 0 && oDsPasteOptions.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(oDsPasteOptions.Tables[0].Rows[0]["DOCUMENTS"].ToString(), out iDocument);
                    int.TryParse(oDsPasteOptions.Tables[0].Rows[0]["BASIC_DETAILS"].ToString(), out iBasicDetails);
                    int.TryParse(oDsPasteOptions.Tables[0].Rows[0]["SHAPE_DETAILS"].ToString(), out iShapeDetails);
                    int.TryParse(oDsPasteOptions.Tables[0].Rows[0]["SOURCE_DETAILS"].ToString(), out iSourceDetail);
                    int.TryParse(oDsPasteOptions.Tables[0].Rows[0]["CUSTOM_PROPERTIES"].ToString(), out iCustomDetails);
                    int.TryParse(oDsPasteOptions.Tables[0].Rows[0]["GENEALOGY"].ToString(), out iGenealogy);
                }
                else
                {
                    iDocument = 0;
                    iBasicDetails = 0;
                    iShapeDetails = 0;
                    iSourceDetail = 0;
                    iCustomDetails = 0;
                    iGenealogy = 0;
                }
                // Without genealogy pasted, the key is cleared to -1, so the new part starts with
                // no genealogy selected even though a source key was passed in.
                if (iGenealogy != 1)
                    iPartGenKey = -1;
            }
            catch (Exception ex)
            {
                // Errors while reading the options are logged and swallowed, so the form still
                // initialises with whatever flags were parsed before the failure.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch { }
            }
            InitializeComponent();
        }
        public frmPartMaster(ref Tools oRTools, int iGenealogyID, ref DataSet oDsCollectedValues, DataTable oDtPartGenealogy)
        {
            oTools = oRTools;
            oDsFilledVaules = oDsCollectedValues;
            oDtPartGen = oDtPartGenealogy;
            // Mode 4: oDsCollectedValues carries prefilled part fields in its first table and
            // needs rows in its second table before Load applies them.
            iCallFor = 4;
            iPartGenKey = iGenealogyID;
            InitializeComponent();
        }


        public frmPartMaster(ref Tools oRTools, int iGenealogyID, ref DataSet oDsCollectedValues, bool Linked, DataTable oDtPartGeno)
        {
            oTools = oRTools;
            oDsFilledVaules = oDsCollectedValues;
            // Mode 5 (clone): Load binds the supplied genealogy table and then runs
            // SelectPartGenealogy, which may replace iPartGenKey with the genealogy the user
            // picks.
            iCallFor = 5;
            iPartGenKey = iGenealogyID;
            TaskLinked = Linked;
            oDtPartGen = oDtPartGeno;
            InitializeComponent();
        }


        public frmPartMaster(ref Tools oRTools, int iGenealogyID, Enumerators.ObjectType Obj,DataTable oDtPartGenealogy, bool linked)
        {
            oTools = oRTools;
            // Mode 6 hides btnSave after InitializeComponent, since the button exists only once
            // the designer code has run.
            iCallFor = 6;
            iPartGenKey = iGenealogyID;
            oDtPartGen = oDtPartGenealogy;
            InitializeComponent();
            btnSave.Visible = false;
        }

        #endregion CreateMethods



        #region Form Load



        private void frmPartMaster_Load(object sender, EventArgs e)
        {
            DataRow drNew = null;
            CWEIManager cwei = null;
            object frmobj = null;
            try
            {
                oTools.Msg("Initialising");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                this.Activate();
                WidowsXP.XPVisualize(this);
                oTools.Localize(this, Enumerators.FormID.PartMaster);
                rpiDateEdit.EditMask = oTools.sLocalDateTimeFormat;
                // The order matters: the basic view id and base tables must exist before the
                // genealogy and object properties are shown, and the mode branches below then
                // rework the defaults built here.
                GetBasicViewID();
                CreateBaseTable();
                ShowGenealogyLevel();
                ShowObjectProperties(iPartGenKey, 0);
                #region Call For Paste Related
                // Paste mode: defaults are loaded first, then overwritten with the source part's
                // data; iCallFor is then reset to 0 so later code treats the form as a plain new
                // part.
                if (iCallFor == 3)
                {
                    DefaultPropAndSettings();
                    FillDataForPaste();
                    iCallFor = 0;
                }
                else if (iCallFor == 4)
                {
                    // Needs at least two tables with rows in the second; otherwise no genealogy is
                    // bound and no defaults are applied in this mode.
                    if (oDsFilledVaules != null && oDsFilledVaules.Tables.Count > 1 && oDsFilledVaules.Tables[1].Rows.Count > 0)
                    {
                        // The tree builds its hierarchy by matching each row's PARENT_GENO_KEY to
                        // another row's GENO_KEY; the Tag stores the current key for other
                        // handlers.
                        xtlGenealogy.KeyFieldName = "GENO_KEy";
                        xtlGenealogy.ParentFieldName = "PARENT_GENO_KEy";
                        xtlGenealogy.DataSource = oDtPartGen.DefaultView;
                        this.xtlGenealogy.Tag = iPartGenKey;
                        DefaultPropAndSettings();
                        // A non-empty PART_DESC in the collected values becomes the DEFAULT_VALUE
                        // of every PART_DESC row in the property table, for example a description
                        // typed on another screen appears prefilled here.
                        if (oDsFilledVaules.Tables[0].Columns.Contains("PART_DESC") == true && oDsFilledVaules.Tables[0].Rows[0]["PART_DESC"].ToString() != string.Empty)
                        {
                            if (oDsPartpropCommon != null && oDsPartpropCommon.Tables.Count > 0)
                            {
                                DataRow[] drow = oDsPartpropCommon.Tables[0].Select("FIELD_NAME = 'PART_DESC'");
                                for (int cnt = 0; cnt < drow.Length; cnt++)
                                {
                                    drNew = drow[cnt]; drNew["DEFAULT_VALUE"] = oDsFilledVaules.Tables[0].Rows[0]["PART_DESC"].ToString();
                                }
                            }
                        }
                        // Same copy for the long description, into every PART_LONG_DESC row.
                        if (oDsFilledVaules.Tables[0].Columns.Contains("PART_LONG_DESC") == true && oDsFilledVaules.Tables[0].Rows[0]["PART_LONG_DESC"].ToString() != string.Empty)
                        {
                            if (oDsPartpropCommon != null && oDsPartpropCommon.Tables.Count > 0)
                            {
                                DataRow[] drow = oDsPartpropCommon.Tables[0].Select("FIELD_NAME = 'PART_LONG_DESC'");
                                for (int cnt = 0; cnt < drow.Length; cnt++)
                                {
                                    drNew = drow[cnt]; drNew["DEFAULT_VALUE"] = oDsFilledVaules.Tables[0].Rows[0]["PART_LONG_DESC"].ToString();
                                }
                            }
                        }
                        // DefaultPropAndSettings runs a second time so the settings it applies
                        // reflect the descriptions just written into the property table.
                        DefaultPropAndSettings();
                    }
                }//added for Part clone
                else if (iCallFor == 5)
                {
                    // Clone mode needs at least one row of collected values before it binds the
                    // tree and asks for a genealogy.
                    if (oDsFilledVaules != null && oDsFilledVaules.Tables.Count > 0 && oDsFilledVaules.Tables[0].Rows.Count > 0)
                    {
                        xtlGenealogy.KeyFieldName = "GENO_KEy";
                        xtlGenealogy.ParentFieldName = "PARENT_GENO_KEy";
                        xtlGenealogy.DataSource = oDtPartGen.DefaultView;
                        this.xtlGenealogy.Tag = iPartGenKey;
                        if (this.xtlGenealogy.FocusedNode != null)
                            this.xtlGenealogy.FocusedNode.ExpandAll();
                        // Lets the user pick the target genealogy; if it differs from the one
                        // passed in, SelectPartGenealogy reloads the defaults itself before the
                        // call on the next line.
                        SelectPartGenealogy();
                        DefaultPropAndSettings();
                    }
                }
                else
                {
                    DefaultPropAndSettings();
                }
                #endregion
                // A known genealogy opens the part options group; without one the genealogy
                // options group is opened so the user picks one first.
                if (iPartGenKey > 0)
                    nbgOptions.Expanded = true;
                else
                    nbgGenealogyOptions.Expanded = true;
                if (bApplyFalse == true)
                    btnSave.Visible = false;

                cwei = new CWEIManager(ref oTools);
                frmobj = this;
                // Lets the CWEIManager component attach to this form instance by DLL and form
                // name; a failure reports through sErr and does not stop the load.
                if (cwei.Initialise("PartMasterUI.dll", "frmPartMaster", ref frmobj, ref sErr) == 1)
                {
                }
            }
            catch (Exception ex)
            {
                // Any load failure is shown to the user and then logged; a failure in logging is
                // ignored so the form still opens.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmPartMaster_Load", this.Name, "Partmaster");
                }
                catch
                { }
            }
            finally
            {
                // The finally block restores the cursor even when loading fails.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        #endregion Form Load

        #region PopulateGenealogy

        /// <summary>
        /// Asks the user to choose a part genealogy through the common search, checks read access
        /// to it, binds the returned tree, and makes it the form's current genealogy.
        /// </summary>
        private void SelectPartGenealogy()
        {
            string strErr = "";
            string[] sQuery = new string[1];
            DataSet oDsPart = null;
            int iPart_Geno_Key = -1;
            LevelTools oLTool = new LevelTools(ref oTools);
            Search.CommomSearch oComSearch = new Search.CommomSearch(ref oTools);
            WSecurity.CSecurity oSec = new WSecurity.CSecurity(ref oTools);
            try
            {
                int iGeno = 0;
                DataTable oDt = new DataTable();
                // Get_Genealogy returns 1 on success, filling iGeno with the chosen key and oDt
                // with the tree rows; any other result leaves the form unchanged.
                if (oComSearch.Get_Genealogy(Enumerators.Objects.Part, ref iGeno, ref oDt, ref strErr) == 1)
                {
                    if (iGeno > 0)
                    {
                        // The security check runs only for a positive key; when access is denied,
                        // the error text is thrown so the user sees it and nothing is bound.
                        if (!oSec.SM_CheckGenealogySecurity(NucleusEnumerators.Nucleus_Objects.PART, iGeno, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Read, ref strErr))
                        {
                            throw (new Exception(strErr));
                        }
                    }
                    xtlGenealogy.KeyFieldName = "GENO_KEy";
                    xtlGenealogy.ParentFieldName = "PARENT_GENO_KEy";
                    xtlGenealogy.DataSource = oDt.DefaultView;
                    if (this.xtlGenealogy.FocusedNode != null)
                        this.xtlGenealogy.FocusedNode.ExpandAll(); 
                    this.xtlGenealogy.Tag = iGeno;


                    // Property defaults are rebuilt and custom values cleared only when the choice
                    // differs from the current key, so reselecting the same genealogy keeps what
                    // was entered.
                    if (iPartGenKey != iGeno)
                    {
                        iPartGenKey = iGeno;
                        DefaultPropAndSettings();
                        oDsCustom.Clear();
                    }
                    // The first node's Tag receives the chosen row's GENEALOGY_STRING; if no row
                    // has that key, indexing [0] throws and the catch block reports it.
                    xtlGenealogy.Nodes[0].Tag = oDt.Select("GENO_KEY=" + iGeno)[0]["GENEALOGY_STRING"].ToString();
                    // The chosen tree replaces oDtPartGen, so the rest of the form uses the newly
                    // selected genealogy.
                    oDtPartGen = oDt;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oLTool = null;
                oComSearch = null;
                oSec = null;
            }
        }

        #endregion PopulateGenealogy

        #region PersonalizedPopulateCombobox

        /// <summary>
        /// Rebuilds the view radio buttons from oDsViewCommon, works out which view is selected by
        /// default, sizes the nav-bar group to fit, and adds the personalized-view button when one
        /// exists.
        /// </summary>
        private void ShowNavBarOptions()
        {
            int iDefViewid = -1;
            try
            {
                // Clears buttons from a previous build so the views are not listed twice after a
                // reload.
                if (nbgPartPropertyView.ControlContainer.Controls.Count > 0)
                {
                    nbgPartPropertyView.ControlContainer.Controls.Clear();
                    nbgPartPropertyView.GroupClientHeight = 80;
                }
                #region getting default view
                if (oDsPartpropCommon != null && oDsPartpropCommon.Tables.Count > 0 && oDsPartpropCommon.Tables[0].Rows.Count > 0)
                {
                    if (oDsPartpropCommon.Tables[0].Columns.Contains("IS_SELECTED_VIEW"))
                    {
                        DataRow[] dr = null;
                        // The default is the view flagged IS_SELECTED_VIEW of the current view
                        // type; for example, with iViewType 0 only a row marked selected with
                        // VIEW_TYPE 0 counts.
                        dr = oDsPartpropCommon.Tables[0].Select("IS_SELECTED_VIEW=1  AND VIEW_TYPE=" + iViewType);
                        if (dr != null && dr.Length > 0)
                        {
                            int.TryParse(dr[0]["VIEW_ID"].ToString(), out iDefViewid);
                        }
                        // When no view is flagged, or the flagged id is 0, the smallest VIEW_ID in
                        // the property table is used by sorting the view and taking its first row.
                        if (iDefViewid == 0 || iDefViewid == -1)
                        {
                            DataView dv = oDsPartpropCommon.Tables[0].DefaultView;
                            dv.Sort = "VIEW_ID";
                            DataTable dt = dv.ToTable();
                            int.TryParse(dt.Rows[0]["VIEW_ID"].ToString(),out iDefViewid);
                        }
                    }
                    else
                    {
                        // Without the IS_SELECTED_VIEW column, the first row's view becomes the
                        // default.
                        int.TryParse(oDsPartpropCommon.Tables[0].Rows[0]["VIEW_ID"].ToString(), out iDefViewid);
                    }
                }

                #endregion
                y = 3;
                // A cached view id wins over the computed default, and iCurrentViewID takes that
                // value here.
                if (iCachedViewID != -1)
                    iDefViewid = iCachedViewID;
                iCurrentViewID = iDefViewid;
                string sCaption = string.Empty;
                DataRow dRow = oDsViewCommon.Tables[0].NewRow();
                for (int iRowCnt = 0; iRowCnt < oDsViewCommon.Tables[0].Rows.Count; iRowCnt++)
                {
                    dRow = oDsViewCommon.Tables[0].Rows[iRowCnt];
                    CheckEdit chkView = new CheckEdit();
                    chkView.Location = new Point(x, y);
                    chkView.Properties.Appearance.BackColor = Color.Transparent;
                    chkView.Properties.Appearance.Options.UseBackColor = true;
                    // Long names are cut to 24 characters plus "..."; a 30-character name shows
                    // its first 24 characters followed by the dots.
                    if (dRow["VIEW_NAME"].ToString().Length > 24)
                        sCaption = dRow["VIEW_NAME"].ToString().Substring(0, 24) + "...";
                    else
                        sCaption = dRow["VIEW_NAME"].ToString();
                    chkView.Properties.Caption = sCaption;
                    // The control name holds the VIEW_ID, which the CheckedChanged handler parses
                    // back to learn which view was picked.
                    chkView.Properties.Name = dRow["VIEW_ID"].ToString();
                    chkView.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
                    // Putting every button in radio group 0 makes checking one uncheck the others.
                    chkView.Properties.RadioGroupIndex = 0;
                    chkView.Size = new System.Drawing.Size(164, 19);
                    chkView.CheckedChanged += new EventHandler(ViewOptions_CheckEdit_CheckedChanged);
                    this.navViewOptions.Controls.Add(chkView);
                    y = y + 22;
                    if (x > 3)
                        nbgPartPropertyView.GroupClientHeight = nbgPartPropertyView.GroupClientHeight + 18;
                    // Checking the default view raises CheckedChanged, which loads that view into
                    // the grid; this is done only while the standard view type 0 is active.
                    if (Convert.ToInt32(dRow["VIEW_ID"].ToString()) == iDefViewid && iViewType == 0)
                        chkView.Checked = true;
                    chkView = null;
                }
                int iHeight = 0;
                if (nbgPartPropertyView.ControlContainer.Controls.Count > 0)
                {
                    // The group height becomes the last control's Y plus 25; for example, three
                    // views at Y 3, 25 and 47 give 47, which is raised to 51 because it is under
                    // 50, with more than two controls and iPersonalizeViewID not 1, so the height
                    // is 76.
                    iHeight = nbgPartPropertyView.ControlContainer.Controls[nbgPartPropertyView.ControlContainer.Controls.Count - 1].Location.Y;
                    if (iHeight < 50 && nbgPartPropertyView.ControlContainer.Controls.Count > 2 && iPersonalizeViewID != 1)
                        iHeight = 51;
                }
                nbgPartPropertyView.GroupClientHeight = iHeight + 25;
                // A positive personalized view id adds its own radio button below the standard
                // views.
                if (iPersonalizeViewID > 0)
                {
                    AddPersonalizedCombo(iPersonalizeViewID);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Failures are logged only; the nav bar keeps whatever buttons were added
                    // before the error.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowNavBarOptions", this.Name, "Document");
                }
                catch { }
            }
            finally { }
        }
        /// <summary>
        /// Adds the "Personalized View" radio button at the current y and resizes the group so it
        /// shows.
        /// </summary>
        private void AddPersonalizedCombo(int iViewID)
        {
            CheckEdit chkView = new CheckEdit();
            try
            {
                chkView.Location = new Point(3, y);
                chkView.Properties.Appearance.BackColor = Color.Transparent;
                chkView.Properties.Appearance.Options.UseBackColor = true;
                chkView.Properties.Caption = "Personalized View";
                // The name encodes the view id plus a marker, for example id 12 gives
                // "12_[PERSONAL_VIEW]"; the handler recognises the marker and reads the id before
                // the first underscore.
                chkView.Properties.Name = iViewID + "_" + "[PERSONAL_VIEW]";
                chkView.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
                chkView.Properties.RadioGroupIndex = 0;
                chkView.Size = new System.Drawing.Size(164, 19);
                chkView.CheckedChanged += new EventHandler(ViewOptions_CheckEdit_CheckedChanged);
                this.navViewOptions.Controls.Add(chkView);
                if (x >= 3)
                    nbgPartPropertyView.GroupClientHeight = nbgPartPropertyView.GroupClientHeight + 30;
                // Checked only when the personalized view type is active for this same id, which
                // raises CheckedChanged and loads it.
                if (iViewType == 1 && iPersonalizeViewID == iViewID)
                {
                    chkView.Checked = true;
                }
                // The height is recomputed from the last control's Y plus 25, replacing the 30
                // pixels added just above.
                int iHeight = nbgPartPropertyView.ControlContainer.Controls[nbgPartPropertyView.ControlContainer.Controls.Count - 1].Location.Y;
                nbgPartPropertyView.GroupClientHeight = iHeight + 25;
                chkView = null;
            }

            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AddPersonalizedCombo", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                chkView = null;
            }
        }
        /// <summary>
        /// Single handler for every view radio button: it sets bold on the checked button, switches
        /// between personalized and standard views, and, when the view changes, refills and filters
        /// the property grid.
        /// </summary>
        private void ViewOptions_CheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            int iViewID = 0;
            int iRowIndex = -1;
            string sColumnName = string.Empty;
            try
            {
                // The cast assumes the sender is a CheckEdit; any other sender fails here and is
                // caught and logged.
                DevExpress.XtraEditors.CheckEdit chkSender = sender as DevExpress.XtraEditors.CheckEdit;
                // Unchecking also raises this handler, so the font toggles back to regular on the
                // button that loses the check.
                chkSender.Font = new Font(chkSender.Font, chkSender.Checked ? FontStyle.Bold : FontStyle.Regular);
                if (chkSender.Properties.Name.Contains("_[PERSONAL_VIEW]"))
                {
                    iViewType = 1;
                    // Takes the text before the first underscore as the view id; a value that does
                    // not parse leaves iViewID at 0.
                    string ssSubStr = chkSender.Properties.Name.Substring(0, chkSender.Properties.Name.IndexOf('_'));
                    int.TryParse(ssSubStr, out iViewID);
                    // Choosing the basic view's id resets iCurrentViewID, so the comparison below
                    // always triggers a reload.
                    if (iViewID == iBasicViewID)
                        iCurrentViewID = -1;
                    if (oDsPartpropCommon != null && oDsPartpropCommon.Tables.Count > 0)
                    {
                        // The personalized rows (VIEW_TYPE 1) are merged into the property table
                        // only if none are present, so switching to this view more than once does
                        // not duplicate them.
                        if (oDsPartpropCommon.Tables[0].Select("VIEW_TYPE= " + 1).Length <= 0)
                        {
                            if (oDtPersonalize != null && oDtPersonalize.Rows.Count > 0)
                            {
                                oDsPartpropCommon.Tables[0].Merge(oDtPersonalize);
                                iCurrentViewID = -1;
                            }
                        }
                    }
                    if (iCachedViewID != -1)
                        iViewID = iCachedViewID;
                }
                else
                {
                    if (oDsPartpropCommon != null && oDsPartpropCommon.Tables.Count > 0 && oDsPartpropCommon.Tables[0].Rows.Count > 0)
                    {
                        // Leaving personalized rows in the table forces a reload by resetting the
                        // current view id.
                        if (oDsPartpropCommon.Tables[0].Select("VIEW_TYPE=" + 1).Length > 0)
                            iCurrentViewID = -1;
                        iViewType = 0;
                        // A standard button's name is its numeric VIEW_ID; a name that is not a
                        // number throws and ends in the catch block.
                        iViewID = Convert.ToInt32((chkSender.Properties.Name.ToString()));
                        if (iCachedViewID != -1)
                            iViewID = iCachedViewID;
                        // Personalized rows are stripped whenever a view other than the basic view
                        // is chosen.
                        if (iViewID != iBasicViewID)
                        {
                            DataRow[] dr = null;
                            try
                            {
                                // The focus handler is detached during removal so deleting rows
                                // does not fire it for rows that are going away; the finally block
                                // reattaches it.
                                this.gvPartproperties.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvPartproperties_FocusedRowChanged);
                                DataRow[] drRemove = oDsPartpropCommon.Tables[0].Select("VIEW_TYPE=1");
                                foreach (DataRow drPersonal in drRemove)
                                {
                                    if (oDtPersonalize != null && oDtPersonalize.Rows.Count > 0)
                                    {
                                        // A value typed in a personalized row is copied back to
                                        // the matching row in oDtPersonalize by FIELD_NAME before
                                        // the row is removed, so it returns when the personalized
                                        // view is chosen again; blank values are not copied.
                                        dr = oDtPersonalize.Select(@"FIELD_NAME='" + drPersonal["FIELD_NAME"].ToString() + "' ");
                                        if (dr != null && dr.Length > 0)
                                        {
                                            if (drPersonal["DEFAULT_VALUE"].ToString().Length > 0)
                                            {
                                                dr[0]["DEFAULT_VALUE"] = drPersonal["DEFAULT_VALUE"];
                                            }
                                        }
                                    }
                                    oDsPartpropCommon.Tables[0].Rows.Remove(drPersonal);
                                }
                                // Committing the removals keeps deleted rows out of later Select
                                // calls and change tracking.
                                oDsPartpropCommon.Tables[0].AcceptChanges();
                            }
                            catch
                            {

                            }
                            finally
                            {
                                this.gvPartproperties.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvPartproperties_FocusedRowChanged);
                            }
                        }
                    }
                }
                // The grid is refilled only when the chosen view differs from the current one, so
                // clicking the active view again does nothing more.
                if (iCurrentViewID != iViewID)
                {
                    iCurrentViewID = iViewID;
                    // When the property table is still empty, field definitions are read from
                    // OBJECT_FIELD_MSTR joined to their group for the property object type.
                    if (oDsPartpropCommon == null || oDsPartpropCommon.Tables.Count <= 0 || oDsPartpropCommon.Tables[0].Rows.Count <= 0)
                    {
                        int iColumnindex = -1;
                        string[] sql = null;
                        System.Text.StringBuilder sb = null; sb = new System.Text.StringBuilder(); sql = new string[1];
                        sb.Append(" *,SELECT 0 as  IS_CUSTOM,0 as VIEW_ID,0 as  GENO_KEY,'' as  DEFAULT_VALUE_INTERNAL , 0 as DEFAULT_VALUE_INTERNAL_ID ,'' DEFAULT_VALUE ,FIELD_NAME,FIELD_DESCRIPTION,IS_MANDATORY,");
                        sb.Append(" IS_CORRESPONDENCE,DOC_BASIC,CORR_BASIC, 0  IS_GROUP_EDITED ,OGD.GROUP_ID,OGD.GROUP_DESCRIPTION, 0 AS VIEW_TYPE  ");
                        sb.Append(" FROM OBJECT_FIELD_MSTR OFM LEFT JOIN OBJECT_GENO_GROUP OGD ON OFM.GROUP_ID=OGD.GROUP_ID where CUSTOMIZE_OBJECT =" + (int)Enumerators.ObjectType.PROP + " ;"); sql[0] = sb.ToString();
                        oTools.GetData(oTools.Native, sql, ref oDsPartpropCommon, ref sColumnName);
                    }
                    // Custom values, attribute values and local date formatting are applied for
                    // the new view before the grid is bound, so the rows are complete when shown.
                    FillCustomProperties(iCurrentViewID);
                    FillAttributeProperties(iCurrentViewID);
                    ConvertDateTimetoLocalDateTime(iCurrentViewID);
                    // Mandatory fields get a trailing "*" once: "Weight" becomes "Weight*", a
                    // label already ending in "*" is left alone, and blank labels stay blank.
                    DataRow[] drMandRows = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("IS_MANDATORY=1");
                    if (drMandRows != null && drMandRows.Length > 0)
                    {
                        foreach (DataRow drMand in drMandRows)
                        {
                            if (!drMand["FIELD_DESCRIPTION"].ToString().EndsWith("*") && !drMand["FIELD_DESCRIPTION"].ToString().Trim().Equals(string.Empty))
                                drMand["FIELD_DESCRIPTION"] = drMand["FIELD_DESCRIPTION"] + "*";
                        }
                    }
                    // The grid shows only rows of the chosen view and type; for example, view 5 in
                    // the standard type filters to VIEW_ID =5 AND VIEW_TYPE=0.
                    oDsPartpropCommon.Tables[0].DefaultView.RowFilter = " VIEW_ID =" + iCurrentViewID + " AND VIEW_TYPE=" + iViewType;
                    gcPartProperties.DataSource = oDsPartpropCommon.Tables[0].DefaultView;
                    PropertiesShowBasedOnGroupCaption(iCurrentViewID);
                }
                // The cached view id is cleared after each run, so it overrides only one
                // selection.
                iCachedViewID = -1;
               // Expands the group row with handle -1 so the grouped properties appear open.
               gvPartproperties.SetRowExpanded(-1, true);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ViewOptions_CheckEdit_CheckedChanged", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
            }
        }
        #endregion PopulateCombobox

        #region Workflow

        /// <summary>
        /// Sends the part to the workflow component under object code "PRT" with the chosen team,
        /// the preset users in oDsPreUsers and the mail flag, and returns 1 on success or -1 on
        /// failure.
        /// </summary>
        private int AssignWorkflow()
        {
            oTools.Msg("Processing workflow requirements...");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            int iResult = 0;
            string sComments = string.Empty;
            Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
            int iAssignOption = 0;
            try
            {
                // The call result and any error text go into the shared iRet and sErr fields,
                // which stay set after this method returns.
                iRet = oWorkFlow.Assign(iPartID, "PRT", iWFTEAMID, -2, 0, 0, 0, 1, iAssignOption, oDsPreUsers, sComments, iMAILREQUIRED, ref sErr);
                // Only a workflow result of -1 counts as failure; any other value, including 0, is
                // reported as 1.
                if (iRet == -1)
                    iResult = -1;
                else
                    iResult = 1;
                return iResult;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch { }
                // An exception is logged and reported as -1, the same as a failed assignment, so
                // callers cannot tell the two apart.
                return -1;
            }
            finally
            {
                oWorkFlow = null;
            }
        }

        #endregion Workflow
    }
}
