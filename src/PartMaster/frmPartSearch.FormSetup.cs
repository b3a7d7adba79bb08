/*
 * Sets up a part search form. The constructors store the shared tools object and flags that say
 * how the form was opened. The Load handler then runs a fixed sequence inside a single catch that
 * logs errors: plant list, search criteria, the result grid's default layout, saved searches,
 * localisation, personal folders and add-in registration. A per-row edit handler on the criteria
 * grid chooses an editor from each row's FIELD text and tags button editors with the row handle.
 * The user-criterion button handlers read that tag back to find the row, open a user picker and
 * write the chosen login name into the row's VALUE column. Several properties are read during Load
 * or editor selection, so callers must set them before the form is shown.
 */
using System;
using DevExpress.XtraGrid.Views.Card.ViewInfo;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using System.Reflection;
using Shared;
using DevExpress.XtraTreeList.Nodes;
using WBizLogics;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Columns;
using Search;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;



namespace PartMaster
{
    public partial class frmPartSearch : Form
    {
        #region Properties
        /// <summary>
        /// When this is non-empty, WrenchCustomRowCellEdit makes the genealogy criterion editor
        /// read-only.
        /// </summary>
        public string GenealogyString
        {
            get
            {
                return sGenealogyString;
            }
            set
            {
                sGenealogyString = value;
            }
        }
        public string PartDesc
        {
            get { return sPartDesc; }
            set { sPartDesc = value; }
        }

        public string PartLongDesc
        {
            get { return sPartLongDesc; }
            set { sPartLongDesc = value; }
        }

        /// <summary>
        /// Exposes the IsTaskRefer field under another name; both refer to the same value.
        /// </summary>
        public bool is_task_refer
        {
            get { return IsTaskRefer; }
            set { IsTaskRefer = value; }
        }

        /// <summary>
        /// Read during Load. Values above zero make Load show the custom property list for that
        /// key, and the default of -1 skips it.
        /// </summary>
        public int iPart_Geno_Key
        {
            get { return iPart_geno_key; }
            set { iPart_geno_key = value; }
        }

        /// <summary>
        /// Returns the DataSet reference the form holds, so a caller sees later changes the form
        /// makes to that same instance.
        /// </summary>
        public DataSet PropDsSearchResults
        {
            get { return oDsSearchResults; }
            set { oDsSearchResults = value; }

        }
        public int AllowChange
        {
            get { return iAllowChange; }
            set { iAllowChange = value; }
        }

        public Shared.Enumerators.ObjectSharingStatus ObjSharingStatus
        {
            get { return eObjSharingStatus; }
            set { eObjSharingStatus = value; }
        }

        /// <summary>
        /// Checked during Load, where only the No value makes the plant code editor read-only, so
        /// it must be set before the form loads.
        /// </summary>
        public Shared.Enumerators.CanChangePlant CanChangePlant
        {
            get { return eCanChangePlant; }
            set { eCanChangePlant = value; }
        }

        /// <summary>
        /// Wraps the public bIsFromPersonalFolder field, so writing either the field or the
        /// property changes the same value.
        /// </summary>
        public bool IsFromPersonalFolder
        {
            get { return bIsFromPersonalFolder; }
            set { bIsFromPersonalFolder = value; }
        }
        /// <summary>
        /// Returns or sets the Personal folder name.
        /// </summary>
        public string PersonalFolderName
        {
            // A non-empty name makes the personal folder criterion editor read-only once
            // WrenchCustomRowCellEdit picks it for a row.
            get { return sPersonalFolderName; }
            set { sPersonalFolderName = value; }
        }

        /// <summary>
        /// Returns or sets the Default Genealogy string.
        /// </summary>
        public string DefaultGenealogyString
        {
            get { return sDefaultGenealogyString; }
            set { sDefaultGenealogyString = value; }
        }

        #endregion

        #region Declarations
        public int iSearchFlag = 0;
        private bool bShift = false;
        /// <summary>
        /// Starts as an empty DataSet, so PropDsSearchResults returns a non-null value unless a
        /// caller assigns null.
        /// </summary>
        private DataSet oDsSearchResults = new DataSet();
        private DataSet oDsLocal = new DataSet();
        private DataSet oDsCustomProperties = new DataSet();
        private DataSet oDsCustomLov = new DataSet();
        /// <summary>
        /// FillPlantCombo fills this with PLANT_ID and PLANT_CODE rows ordered by code; only the
        /// codes go into the combo, so the IDs remain only here.
        /// </summary>
        private DataSet oDsPlants = new DataSet();
        private DataSet oDsPersonalFolder = new DataSet();
        /// <summary>
        /// Lives beside the executable. Load writes the result grid layout here only when the file
        /// is missing, so later runs keep the first layout saved.
        /// </summary>
        private string sDefaultSearchGridViewXMLPath = Application.StartupPath + "\\DefaultPartSearchGridView.XML";
        /// <summary>
        /// Starts as an empty string rather than null, so the string.Empty check in
        /// WrenchCustomRowCellEdit leaves the genealogy editor editable unless a caller sets a
        /// value.
        /// </summary>
        private string sGenealogyString = "";
        private string sPartDesc = "";
        private string sPartLongDesc = "";
        private string sPlantCode = string.Empty;
        private string sDocPersonalFolder = string.Empty; 
        private int iPart_geno_key = -1;

        /// <summary>
        /// Load aborts newThrd if it is still alive and clears mt, so no worker from an earlier run
        /// is carried into a new setup.
        /// </summary>
        private frmPartSearch.MyThread mt = null;
        private Thread newThrd = null;
        private Thread oThread = null;

        public int iGeno = -1;
        /// <summary>
        /// Set only by the constructor that takes a caller name. The values "CR" and "CN" switch
        /// both result views to single selection in Load.
        /// </summary>
        private string sFrom = string.Empty;
        private string sControl = string.Empty;
        private bool IsTaskRefer = false;
        private DataSet oDSPartNos = null;
        private DataSet oDsSource = null;
        private WBizLogics.CEnum.BOMCategory eBOMCategory = WBizLogics.CEnum.BOMCategory.BOM;
                
        private int iAllowChange = -1;
        private int iCanChangePlant = 1;
        private FieldName eFieldName = FieldName.PartNo;
        private DevExpress.XtraGrid.Columns.GridColumn GrdChare = null;
        private Shared.Enumerators.ObjectSharingStatus eObjSharingStatus = Shared.Enumerators.ObjectSharingStatus.Public;
        private Shared.Enumerators.CanChangePlant eCanChangePlant = Shared.Enumerators.CanChangePlant.Yes;
        List<DevExpress.XtraGrid.Columns.GridColumn> grdlstcl = new List<DevExpress.XtraGrid.Columns.GridColumn>();
        private List<TreeListColumn> XtraTreLstCol = new List<TreeListColumn>();
        private bool bAdvancedView = false;
        private DataSet oDsResult = new DataSet();
        /// <summary>
        /// Load stores the designer images of the normal and advanced search items here before any
        /// other setup runs.
        /// </summary>
        private System.Drawing.Image oBullet = null;
        private System.Drawing.Image oBlank = null;
        public int iSelectedPartID = -1;
        public int iPersonalFolderId = -1; // For ID 700
        public bool bIsFromPersonalFolder = false;

        public string sPersonalFolderName = string.Empty; // For ID 700
        public string sDefaultGenealogyString = string.Empty; // For ID 700
        private int iMDI_ChildMode = 0;
        /// <summary>
        /// With value 1 Load shows the Select button. With any nonzero value Load skips filling
        /// saved search data.
        /// </summary>
        public int iCalledForSerachAndSelectDataOnly = 0; // For ID 713
        private string sFilterList = string.Empty;
        private int iParialSearchWidth = 0;

        WBizLogics.CPartMaster objExtendPlants = new CPartMaster();
        #endregion

        #region Constructor
        /// <summary>
        /// Builds only the designer controls. The other constructors also store the shared tools
        /// object that Load uses for messages, queries and error logs.
        /// </summary>
        public frmPartSearch()
        {
            InitializeComponent();
        } // frmPartSearch

        public frmPartSearch(ref Shared.Tools roTools)
        {
            InitializeComponent();
            // The form keeps the reference it receives, so a caller later pointing its own
            // variable at another tools object does not affect this form.
            oTools = roTools;
        } // frmPartSearch

        // Constructor for ID 713
        public frmPartSearch(ref Shared.Tools roTools, int IsCalledForSerachAndSelectDataOnly)
        {
            // Value 1 shows the Select button during Load, and any nonzero value stops Load from
            // filling saved search data.
            InitializeComponent();
            oTools = roTools;
            iCalledForSerachAndSelectDataOnly = IsCalledForSerachAndSelectDataOnly;
        }
        // End of Constructor for ID 713

        // Constructor for ID 713
        public frmPartSearch(ref Shared.Tools roTools, int IsCalledForSerachAndSelectDataOnly, string rsSearchCriteria)
        {
            InitializeComponent();
            oTools = roTools;
            iCalledForSerachAndSelectDataOnly = IsCalledForSerachAndSelectDataOnly;
            // Load only tests this for null, so any non-null criteria, even an empty string, stops
            // it from filling saved search data.
            sSearchCriteria = rsSearchCriteria;
        }
        // End of Constructor for ID 713

        public frmPartSearch(ref Shared.Tools roTools, string sCalledFrom, int IsCalledForSerachAndSelectDataOnly) // Added for BugId 26595
        {
            InitializeComponent();
            oTools = roTools;
            iCalledForSerachAndSelectDataOnly = IsCalledForSerachAndSelectDataOnly;
            // Only this constructor sets sFrom, which Load compares with "CR" and "CN" to choose
            // single selection.
            sFrom = sCalledFrom; // Added for BugId 26595.
        }
        #endregion

        #region Events
        private void frmPartSearch_Load(object sender, EventArgs e)
        {
            // Reports progress through the shared tools object and shows the wait cursor while the
            // setup below runs.
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            WidowsXP.XPVisualize(this);

            try
            {
                // Both locals are used only at the end, when the form registers with the add-in
                // manager.
                CWEIManager oExICE = default(CWEIManager);
                object oInterfaces = null;

                // Keeps the images the two search mode items had from the designer, before
                // anything else in Load runs.
                oBullet = tsNormalSearch.Image;
                oBlank = tsAdvancedSearch.Image;

                PositionWindow();

                // Each Load starts oDs and oDsCustomProperties from fresh, empty DataSets.
                oDs = new DataSet();
                
                // Reset the dataset
                oDsCustomProperties = new DataSet();
              
              
              

                // The plant combo is filled before the criteria, so its list is ready when the
                // PLANT_CODE row is given riCboPlantCode as its editor.
                FillPlantCombo();

                FillWrenchSerachCriteria(); // Fills Search criteria, search sub items and properties


                //30-03-2016   bug ID- 15933
                if (newThrd != null)
                {
                    // A thread from an earlier run that is still alive is aborted and dropped
                    // before setup continues.
                    if (newThrd.IsAlive)
                    {
                        newThrd.Abort();
                        newThrd = null;
                    }
                }
                if (mt != null)
                    mt = null;
                
                
                


                // The results can appear in either the tree list or the grid, so single selection
                // is set on both.
                if (sFrom == "CR" || sFrom == "CN") // Bug Id 9604
                {
                    xtlSR.OptionsSelection.MultiSelect = false;
                    gridView1.OptionsSelection.MultiSelect = false;
                }

                // Only the No value locks the plant editor; the default Yes leaves it editable.
                if (CanChangePlant == Shared.Enumerators.CanChangePlant.No)
                {
                    riCboPlantCode.ReadOnly = true;
                }

                string[] sCon = new string[1];
                int iRet = -1;
                string sMsg = string.Empty;
                DataSet dsIsPartREQ = new DataSet();
                // Reads IS_CR_REQ_PART from CONFIG_CR. The query text is passed to GetData as it
                // stands, and GetData signals success by returning 1.
                sCon[0] = "*, Select IS_CR_REQ_PART from CONFIG_CR";
                iRet = oTools.GetData(oTools.Native, sCon, ref dsIsPartREQ, ref sMsg);

                if (iRet == 1)
                {
                    if (dsIsPartREQ != null && dsIsPartREQ.Tables.Count > 0 && dsIsPartREQ.Tables[0].Rows.Count > 0)
                    {
                        int iIsCrRequiredPart = 0;
                        // Only the first row is read. A null or non-numeric value leaves 0 after
                        // TryParse, so Revise and Fasttrack become visible only when the flag
                        // parses to exactly 1.
                        int.TryParse(dsIsPartREQ.Tables[0].Rows[0]["IS_CR_REQ_PART"].ToString(), out iIsCrRequiredPart);
                        if (iIsCrRequiredPart == 1)
                        {
                            tsmRevise.Visible = true;
                            tsmFasttrack.Visible = true;
                        }
                    }
                }

                // Once attached, every cell of gridView1 gets its editor from
                // WrenchCustomRowCellEdit, which acts only on the value column.
                gridView1.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(WrenchCustomRowCellEdit);

                

                // The custom property grid takes the wrench property grid's height and is brought
                // in front of overlapping controls.
                grdCustProperty.Height = grdWrenchProperty.Height;
                grdCustProperty.BringToFront();

                //For Task 1286:Filter And Search By BOM
                if (iPart_Geno_Key > 0)
                {
                    // Runs only when a caller set a positive genealogy key before the form loaded.
                    ShowCustomPropertyList(iPart_Geno_Key);
                }


                // The tree list copies the grid's bounds, and both are then docked to fill, so
                // either control shows results in the same area.
                xtlSR.Top = grdSR.Top;
                xtlSR.Left = grdSR.Left;
                xtlSR.Width = grdSR.Width;
                xtlSR.Height = grdSR.Height;

                grdSR.Dock = DockStyle.Fill;                
                xtlSR.Dock = DockStyle.Fill;
                // The layout is saved only when the file is missing. It therefore records the grid
                // before saved searches are applied below and is never overwritten on later runs.
                if (!File.Exists(sDefaultSearchGridViewXMLPath))
                    gridViewSR.SaveLayoutToXml(sDefaultSearchGridViewXMLPath);

                // FillSavedSearchDetails runs on every load, unlike FillSavedSearchData below.
                FillSavedSearchDetails();

                // Example: a form built with flag 1 and no criteria has sSearchCriteria null but a
                // flag of 1, so saved data is skipped and the Select button is shown.
                if (sSearchCriteria == null && iCalledForSerachAndSelectDataOnly == 0)
                {
                    FillSavedSearchData();
                }
             
                        

                    // Only the value 1 shows Select. Other nonzero values hide it but still skip
                    // the saved search data above.
                    if (iCalledForSerachAndSelectDataOnly == 1)
                        btnSelect.Visible = true;
                    else
                        btnSelect.Visible = false;

                //PatMstr92 Changes Starts

                Localise();
                // PatMstr92 Changes Ends

                chkShowCustomView.Checked = true;

                // The value 1 shows the process-exists column in both the grid and the tree list;
                // any other value hides both.
                if (oTools.IntegrateProcessStructure == 1)
                {
                    gcProcessExists.Visible = true;
                    tlcProcessExists.Visible = true;
                }
                else
                {
                    gcProcessExists.Visible = false;
                    tlcProcessExists.Visible = false;
                }

                // Personal Entry

                FillPersonalFolders();

                // End of Personal Entry

              

                // Start code for third party Add ins
                oExICE = new CWEIManager(ref oTools);

                // The form passes itself by reference, as an object, to the add-in manager
                // together with the executing module's name and its own form name.
                oInterfaces = this as object; 

                if (oExICE.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oInterfaces, ref sMsg) != 1)
                {
                }
                // End code for third party Add ins
            }
            catch (Exception ex)
            {
                // Any exception ends the remaining setup steps. It is logged under the form name
                // without a message box, and the inner catch discards logging failures so Load
                // itself does not throw.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name,"PartMaster");

                }
                catch
                {

                }
            }
        } // frmPartSearch_Load

        /// <summary>
        /// Loads plant codes from PLANT_MASTER, ordered by code, into the plant combo. A GetData
        /// result other than 1 shows its message as a warning and returns, and exceptions are shown
        /// the same way without being logged.
        /// </summary>
        private void FillPlantCombo()
        {
            
            int iRet = -1;
            string sMsg = "";
            string[] sQry = new string[1];
            // Clearing happens before the query, so repeated calls do not duplicate codes and the
            // list stays empty if the query fails.
            riCboPlantCode.Items.Clear();


            try
            {
                sQry[0] = "*, SELECT PLANT_ID, PLANT_CODE FROM PLANT_MASTER ORDER BY PLANT_CODE";
                iRet = oTools.GetData(oTools.Native, sQry, ref oDsPlants, ref sMsg);
                if (iRet != 1)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (oDsPlants != null && oDsPlants.Tables.Count > 0 && oDsPlants.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in oDsPlants.Tables[0].Rows)
                    {
                        // Adds the raw column value rather than a string, and the matching
                        // PLANT_ID stays only in oDsPlants.
                        riCboPlantCode.Items.Add(dr["PLANT_CODE"]);
                    }
                }

            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        } // FillPlantCombo

        /// <summary>
        /// Hands the form to CGuiApi.CustomiseUI along with the executing assembly's name. Every
        /// exception is swallowed, so a localisation failure never stops the rest of Load.
        /// </summary>
        private void Localise()
        {
            string sMessage = string.Empty;
            Shared.CGuiApi _oGui = new Shared.CGuiApi();
            Form oLocForm = null;
            
            string Message=string.Empty;
            try
            {
                   
                // C# cannot pass this by ref, so the form is copied to a local variable that
                // CustomiseUI can take by reference.
                oLocForm = this;
                if (_oGui.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref oLocForm, ref Message) != 1)
                {                   
                    return;
                }

               

            }
            catch
            {

            }

        } // Localise

        #region Grid Events
      
        /// <summary>
        /// Acts only on the value column. The trimmed FIELD text of the cell's row selects a shared
        /// repository editor, and fields that match no case keep the column's default editor.
        /// </summary>
        private void WrenchCustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            if (e.Column != gcValue)
                return;
            // The row is taken from grdWrenchProperty's main view, and its FIELD text decides
            // which editor the value cell gets.
            DataRow dRow = (grdWrenchProperty.MainView as GridView).GetDataRow(e.RowHandle);
           
            switch (dRow["FIELD"].ToString().Trim())
            {
                case "PART_NO":
                    e.RepositoryItem = riTxtEditPartNo;
                    break;

                case "PART_DESC":
                    e.RepositoryItem = riTxtEditPartDesc;
                    break;
                case "PART_LONG_DESC":
                    e.RepositoryItem = riTxtEditPartLongDesc;
                    break;
                case "GENO_KEY":
                    {
                        // The tag records the row handle of the latest request, which the
                        // genealogy button handler can read to find its row.
                        e.RepositoryItem = riBtnEditGenoKey;
                        riBtnEditGenoKey.Buttons[0].Tag = e.RowHandle;
                        // When a genealogy string was supplied, the shared genealogy editor
                        // becomes read-only for every row that uses it.
                        if (sGenealogyString != string.Empty)
                            riBtnEditGenoKey.ReadOnly = true;
                        break;
                    }
                case "USER_REV_NO":
                    e.RepositoryItem = riTxtEditRevNo;
                    break;
                case "UOM":
                    // Each button editor gets the row handle in its first button's Tag, and the
                    // ButtonClick handlers below parse that Tag back into a handle.
                    e.RepositoryItem = riBtnEditUOM;
                    riBtnEditUOM.Buttons[0].Tag = e.RowHandle;
                    break;
                case "SOURCE_NAME":
                    e.RepositoryItem = riBtnEditSource;
                    riBtnEditSource.Buttons[0].Tag = e.RowHandle;
                    break;
                case "VENDOR_NAME":
                    e.RepositoryItem = riBtnEditVendor;
                    riBtnEditVendor.Buttons[0].Tag = e.RowHandle;
                    break;
                
                case "VENDOR_REMARKS":
                    e.RepositoryItem = riTxtEditVendorRemarks;
                    break;
                case "PART_TYPE_CODE":
                    e.RepositoryItem = riBtnEditPartType;
                    riBtnEditPartType.Buttons[0].Tag = e.RowHandle;
                    break;
                case "PART_STATUS":
                    e.RepositoryItem = riCboEditStatus;
                    break;
                case "EXTENDED_STATUS":
                    e.RepositoryItem = riCboExtendedStatus;
                    break;
                case "PLANT_CODE":
                    // This editor's items come from FillPlantCombo and are read-only when
                    // CanChangePlant is No.
                    e.RepositoryItem = riCboPlantCode;
                    break;
                case "IS_UNDER_REV":
                    e.RepositoryItem = richkEditUnderRev;
                    break;
                case "IS_DESIGN_DRIVEN":
                    e.RepositoryItem = richkEditDesignDriven;
                    break;
                case "IS_ASSEMBLY_DRIVEN":
                    e.RepositoryItem = richkAssemblyDriven;
                    break;
                case "IS_CONFIGURABLE":
                    e.RepositoryItem = richkEditConfigurable;
                    break;
                case "IS_APPROVAL_REQD":
                    e.RepositoryItem = richkEditAppReq;
                    break;
                case "IS_CIR_REF_REQD":
                    e.RepositoryItem = richkEditCirRefReq;
                    break;
                case "IS_ASSEMBLY":
                    e.RepositoryItem = richkEditAssembly;
                    break;
                case "SHOW_ALL_PLANTS_DATA":
                    e.RepositoryItem = richkEditShowAllPlantsData;
                    break;
                case "IS_WF_REQD":
                    e.RepositoryItem = richkEditWFReq;
                    break;
                case "WF_NAME":
                    e.RepositoryItem = riBtnEditWFTeam;
                    riBtnEditWFTeam.Buttons[0].Tag = e.RowHandle;
                    break;
                case "OLD_PART_NO":
                    e.RepositoryItem = riTxtEditOldPartNo;
                    break;
                case "END_OF_LIFE":
                    e.RepositoryItem = riDtEditEndOfLife;
                    break;
                case "CREATED_BY":
                    e.RepositoryItem = riBtnEditCreatedBy;
                    riBtnEditCreatedBy.Buttons[0].Tag = e.RowHandle;
                    break;
                case "CREATED_START":
                    // Date criteria use separate start and end editors, so a range is made of two
                    // criterion rows with their own values.
                    e.RepositoryItem = riDtEditCreatedStart;
                    break;
                case "CREATED_END":
                    e.RepositoryItem = riDtEditCreatedEnd;
                    break;
                case "LAST_EDITED_BY":
                    e.RepositoryItem = riBtnEditEditedBy;
                    riBtnEditEditedBy.Buttons[0].Tag = e.RowHandle;
                    break;
                case "LAST_EDITED_START":
                    e.RepositoryItem = riDtEditEditStart;
                    break;
                case "LAST_EDITED_END":
                    e.RepositoryItem = riDtEditEditEnd;
                    break;
                case "RELEASED_BY":
                    e.RepositoryItem = riBtnEditReleasedBy;
                    riBtnEditReleasedBy.Buttons[0].Tag = e.RowHandle;
                    break;
                case "RELEASED_START":
                    e.RepositoryItem = riDtEditReleaseStart;
                    break;
                case "RELEASED_END":
                    e.RepositoryItem = riDtEditReleaseEnd;
                    break;
                case "APPROVED_BY":
                    e.RepositoryItem = riBtnEditApprovedBy;
                    riBtnEditApprovedBy.Buttons[0].Tag = e.RowHandle;
                    break;
                case "APPROVED_START":
                    e.RepositoryItem = riDtEditApproveStart;
                    break;
                case "APPROVED_END":
                    e.RepositoryItem = riDtEditApproveEnd;
                    break;
                case "REJECTED_BY":
                    e.RepositoryItem = riBtnEditRejectBy;
                    riBtnEditRejectBy.Buttons[0].Tag = e.RowHandle;
                    break;
                case "REJECTED_START":
                    e.RepositoryItem = riDtEditRejectStart;
                    break;
                case "REJECTED_END":
                    e.RepositoryItem = riDtEditRejectEnd;
                    break;
                case "REVISED_BY":
                    e.RepositoryItem = riBtnEditRevisedBy;
                    riBtnEditRevisedBy.Buttons[0].Tag = e.RowHandle;
                    break;
                case "REVISED_START":
                    e.RepositoryItem = riDtEditRevisedStart;
                    break;
                case "REVISED_END":
                    e.RepositoryItem = riDtEditRevisedEnd;
                    break;
                case "OBSOLETED_BY":
                    e.RepositoryItem = riBtnEditObsolateBy;
                    riBtnEditObsolateBy.Buttons[0].Tag = e.RowHandle;
                    break;
                case "OBSOLETED_START":
                    e.RepositoryItem = riDtEditObsolateStart;
                    break;
                case "OBSOLETED_END":
                    e.RepositoryItem = riDtEditObsolateEnd;
                    break;
                case "REVOKED_BY":
                    e.RepositoryItem = riBtnEditRevokedBy;
                    riBtnEditRevokedBy.Buttons[0].Tag = e.RowHandle;
                    break;
                case "REVOKED_START":
                    e.RepositoryItem = riDtEditRevokedStart;
                    break;
                case "REVOKED_END":
                    e.RepositoryItem = riDtEditRevokedEnd;
                    break;
                case "MANUFACTURER_PART_NO":
                    e.RepositoryItem = riTxtEditCollbPartNo;
                    break;
                case "CLBTR_PART_NO":
                    e.RepositoryItem = riTxtEditManufacturerPartNo;
                    break;
                
                case "COST":
                    e.RepositoryItem = riSpnEditCost;
                    break;
                case "SHAPE_CODE":
                    e.RepositoryItem = riBtnEditShape;
                    riBtnEditShape.Buttons[0].Tag = e.RowHandle;
                    break;
                case "LINK_DOC_NO":
                    e.RepositoryItem = ribLinkDocNo;
                    ribLinkDocNo.Buttons[0].Tag = e.RowHandle;
                    break;
                case "REF_DOC_NO":
                    e.RepositoryItem = rbiRefDocNo;
                    rbiRefDocNo.Buttons[0].Tag = e.RowHandle;
                    break;
                case "PERSONAL_FOLDERS":
                    // The personal folder editor follows the same tag pattern, and it becomes
                    // read-only when a personal folder name was supplied.
                    e.RepositoryItem = RITEBtnEditPersonalFolder;
                    RITEBtnEditPersonalFolder.Buttons[0].Tag = e.RowHandle;
                    if (sPersonalFolderName != string.Empty)
                        RITEBtnEditPersonalFolder.ReadOnly = true;
                    break;
                

            }          
        }
        #endregion

        #region Middle Click grid events

        /// <summary>
        /// Only the first button acts. The Tag holds a row handle, and the FIELD check stops the
        /// handler if the row is not CREATED_BY. If Tag is null, the parse fails and the catch logs
        /// and shows the error.
        /// </summary>
        private void riBtnEditCreatedBy_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int iRet = -1;
            string sMsg = "";


            try
            {
                if (e.Button.Index == 0)
                {
                    DataRow dRow = (grdWrenchProperty.MainView as GridView).GetDataRow(int.Parse(e.Button.Tag.ToString()));
                    if (!dRow["FIELD"].ToString().Equals("CREATED_BY"))
                    {
                        return;
                    }
                    CommomSearch FRSS = new CommomSearch(ref oTools);

                    // A new DataSet is used for each click so that rows from an earlier pick are
                    // never read.
                    oDsSearch = new DataSet();
                    // Only a result of 1 with at least one row counts. Otherwise the method
                    // returns silently and the criterion keeps its old value.
                    iRet = FRSS.Get_GroupUsers(ref oDsSearch, ref sMsg);

                    if (iRet != 1 || oDsSearch == null || oDsSearch.Tables.Count == 0 || oDsSearch.Tables[0].Rows.Count == 0)
                    {
                        return;
                    }
                    // Only the first returned row's LOGIN_NAME is used, trimmed, and the view
                    // refresh then shows it in the grid.
                    dRow["VALUE"] = oDsSearch.Tables[0].Rows[0]["LOGIN_NAME"].ToString().Trim();
                    grdWrenchProperty.MainView.RefreshData();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");

                }
                catch
                {

                }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Same pattern as the created-by handler, but only for the LAST_EDITED_BY row.
        /// </summary>
        private void riBtnEditEditedBy_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int iRet = -1;
            string sMsg = "";

            try
            {
                if (e.Button.Index == 0)
                {
                    DataRow dRow = (grdWrenchProperty.MainView as GridView).GetDataRow(int.Parse(e.Button.Tag.ToString()));
                    if (!dRow["FIELD"].ToString().Equals("LAST_EDITED_BY"))
                    {
                        return;
                    }
                    CommomSearch FRSS = new CommomSearch(ref oTools);

                    oDsSearch = new DataSet();
                    iRet = FRSS.Get_GroupUsers(ref oDsSearch, ref sMsg);

                    if (iRet != 1 || oDsSearch == null || oDsSearch.Tables.Count == 0 || oDsSearch.Tables[0].Rows.Count == 0)
                    {
                        return;
                    }
                    // The login name goes into the row's VALUE and also into the active editor's
                    // text, so the open edit box shows it at once. If no TextEdit is active, the
                    // null cast throws and the catch reports it.
                    dRow["VALUE"] = oDsSearch.Tables[0].Rows[0]["LOGIN_NAME"].ToString().Trim();
                    (grdWrenchProperty.MainView.ActiveEditor as TextEdit).Text = oDsSearch.Tables[0].Rows[0]["LOGIN_NAME"].ToString().Trim();
                    grdWrenchProperty.MainView.RefreshData();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name,"PartMaster");

                }
                catch
                {

                }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Same pattern for the APPROVED_BY row, including the write into the active editor.
        /// </summary>
        private void riBtnEditApprovedBy_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int iRet = -1;
            string sMsg = "";

            try
            {
                if (e.Button.Index == 0)
                {
                    DataRow dRow = (grdWrenchProperty.MainView as GridView).GetDataRow(int.Parse(e.Button.Tag.ToString()));
                    if (!dRow["FIELD"].ToString().Equals("APPROVED_BY"))
                    {
                        return;
                    }
                    CommomSearch FRSS = new CommomSearch(ref oTools);

                    oDsSearch = new DataSet();
                    iRet = FRSS.Get_GroupUsers(ref oDsSearch, ref sMsg);

                    if (iRet != 1 || oDsSearch == null || oDsSearch.Tables.Count == 0 || oDsSearch.Tables[0].Rows.Count == 0)
                    {
                        return;
                    }
                    // The first row's trimmed LOGIN_NAME is written to both the row and the open
                    // editor before the refresh.
                    dRow["VALUE"] = oDsSearch.Tables[0].Rows[0]["LOGIN_NAME"].ToString().Trim();
                    (grdWrenchProperty.MainView.ActiveEditor as TextEdit).Text = oDsSearch.Tables[0].Rows[0]["LOGIN_NAME"].ToString().Trim();
                    grdWrenchProperty.MainView.RefreshData();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name,"PartMaster");

                }
                catch
                {

                }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Same pattern for the REJECTED_BY row. A failed or empty user query leaves the criterion
        /// unchanged.
        /// </summary>
        private void riBtnEditRejectBy_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int iRet = -1;
            string sMsg = "";

            try
            {
                if (e.Button.Index == 0)
                {
                    DataRow dRow = (grdWrenchProperty.MainView as GridView).GetDataRow(int.Parse(e.Button.Tag.ToString()));
                    if (!dRow["FIELD"].ToString().Equals("REJECTED_BY"))
                    {
                        return;
                    }
                    CommomSearch FRSS = new CommomSearch(ref oTools);

                    oDsSearch = new DataSet();
                    iRet = FRSS.Get_GroupUsers(ref oDsSearch, ref sMsg);

                    if (iRet != 1 || oDsSearch == null || oDsSearch.Tables.Count == 0 || oDsSearch.Tables[0].Rows.Count == 0)
                    {
                        return;
                    }
                    // The first row's trimmed LOGIN_NAME is written to both the row and the open
                    // editor before the refresh.
                    dRow["VALUE"] = oDsSearch.Tables[0].Rows[0]["LOGIN_NAME"].ToString().Trim();
                    (grdWrenchProperty.MainView.ActiveEditor as TextEdit).Text = oDsSearch.Tables[0].Rows[0]["LOGIN_NAME"].ToString().Trim();
                    grdWrenchProperty.MainView.RefreshData();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name,"PartMaster");

                }
                catch
                {

                }
                // Errors are logged first and then shown as an information message, so the user
                // sees the failure and the grid keeps its earlier value.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion
        #endregion
    }
}
