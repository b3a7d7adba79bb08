/*
 * Holds the state of a Windows Forms window for one part. That state is a part id and a
 * Shared.Tools value passed in through the constructors, an optional calling-source string, and
 * many DataSets, tree list node references and DevExpress or WinForms controls that start empty or
 * null. Each of the three constructors calls InitializeComponent first. The two constructors that
 * take arguments then copy the part id and tools value into fields, and the longest one also
 * stores the calling-source string. The integer constants come in named groups, and every group
 * numbers its values from zero with no gaps. The properties at the end only write to private
 * fields or read them back, with no checks, so callers can set workflow data, part status, plant,
 * bulk-import and lock values after construction.
 */
#region Using Directives

using System.Data;
using System.Collections;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors.Repository;

#endregion

namespace PartMaster
{
	public partial class frmPartDetails : System.Windows.Forms.Form
	{
		#region Variable Declarations

        /// <summary>
        /// Starts null, and no constructor sets it, so it stays null until other code assigns it.
        /// </summary>
        private Utilities.WBSPublicTools oWBSTools = null;
		/// <summary>
		/// Public and starting at 15, so a caller can read or overwrite it directly; no property
		/// wraps it and no constructor changes it.
		/// </summary>
		public int iObjtype = 15;
		/// <summary>
		/// Public with a starting value of -1; like iObjtype it has no property and is left alone
		/// by every constructor.
		/// </summary>
		public int iObjID = -1;
		private int iRet = 0;
		/// <summary>
		/// Can only be written from outside, through the write-only PartStatus property; the class
		/// exposes no getter for it.
		/// </summary>
		private int iPartStatus = 0;
		/// <summary>
		/// Backing field for Status, which reads and writes it unchanged.
		/// </summary>
		private int iStatus = 0;
		/// <summary>
		/// Backing field for PlantID; it stays 0 until the property is set.
		/// </summary>
		private int iPlantID = 0;
		/// <summary>
		/// Starts at -1 rather than 0, so IsPartBulkImport returns -1 until a caller assigns
		/// another value.
		/// </summary>
		private int iIsPartBulkImport = -1;
		/// <summary>
		/// Has no initializer, so it starts null, and any read of its rows needs it assigned first.
		/// </summary>
		private System.Data.DataTable oDtPartDocDetails = null;
		/// <summary>
		/// Set only by the three-argument constructor; the other two leave it null, so code reading
		/// it must handle null.
		/// </summary>
		private string sFrom = null;
		/// <summary>
		/// Assigned from the ref argument of the two constructors that take parameters; the
		/// parameterless constructor leaves it null.
		/// </summary>
		private Shared.Tools oTools;
		/// <summary>
		/// Written through the set-only WorkFlowData property; nothing in this class reads it back
		/// through a property.
		/// </summary>
		private System.Data.DataSet oDsWorkFlowData;

		//XTreelist Constants
		private const int iXTL_TYPE = 0;
		/// <summary>
		/// Together with iXTL_TYPE above, this group numbers its values 0 to 14 with no gaps and no
		/// duplicates, one value per name.
		/// </summary>
		private const int iXTL_ID = 1;
		private const int iXTL_TYPE_INTERNAL = 2;
		private const int iXTL_NO = 3;
		private const int iXTL_DESC = 4;
		private const int iXTL_BOM_ID = 5;
		private const int iXTL_BOM_USAGE = 6;
		private const int iXTL_BOM_ALT = 7;
		private const int iXTL_CHILD_ID = 8;
		private const int iXTL_QTY = 9;
		private const int iXTL_UOM = 10;
		private const int iXTL_SI_NO = 11;
		private const int iXTL_SI_TYPE = 12;
		private const int iXTL_PART_GENEALOGY = 13;
		private const int iXTL_PART_TYPE = 14;

		//XTreelist Immediate BOM Constants
		private const int iXTLImmediate_TYPE = 0;
		/// <summary>
		/// With iXTLImmediate_TYPE above, this group repeats the iXTL numbering suffix for suffix,
		/// so TYPE is 0 and PART_TYPE is 14 in both groups and matching names hold equal values.
		/// </summary>
		private const int iXTLImmediate_ID = 1;
		private const int iXTLImmediate_TYPE_INTERNAL = 2;
		private const int iXTLImmediate_NO = 3;
		private const int iXTLImmediate_DESC = 4;
		private const int iXTLImmediate_BOM_ID = 5;
		private const int iXTLImmediate_BOM_USAGE = 6;
		private const int iXTLImmediate_BOM_ALT = 7;
		private const int iXTLImmediate_CHILD_ID = 8;
		private const int iXTLImmediate_QTY = 9;
		private const int iXTLImmediate_UOM = 10;
		private const int iXTLImmediate_SI_NO = 11;
		private const int iXTLImmediate_SI_TYPE = 12;
		private const int iXTLImmediate_PART_GENEALOGY = 13;
		private const int iXTLImmediate_PART_TYPE = 14;

		//Tree list document details constants
		private const int iXTLDOC_TYPE = 0;
		/// <summary>
		/// With iXTLDOC_TYPE above, the document group runs 0 to 10 here and carries on to 11
		/// below; from position 3 on, its names differ from the two groups above, for example
		/// FILE_ICONS at 3 where those groups have NO.
		/// </summary>
		private const int iXTLDOC_ID = 1;
		private const int iXTLDOC_TYPE_INTERNAL = 2;
		private const int iXTLDOC_FILE_ICONS = 3;
		private const int iXTLDOC_NO = 4;
		private const int iXTLDOC_DESC = 5;
		private const int iXTLDOC_SHT_NO = 6;
		private const int iXTLDOC_NO_OF_SHEETS = 7;
		private const int iXTLDOC_SHT_SIZE = 8;
		private const int iXTLDOC_STATUS = 9;
		private const int iXTLDOC_USER_REV_NO = 10;

		/// <summary>
		/// Continues the document group at 11, one past iXTLDOC_USER_REV_NO, even though a blank
		/// line separates it from the rest of the group.
		/// </summary>
		private const int iXTLDOC_LINKED_REFERED_DESC = 11;

		//Associate Document constants
		private const int iADC_ShowAll = 0;
		/// <summary>
		/// With iADC_ShowAll above, this group runs 0 to 3.
		/// </summary>
		private const int iADC_Show_Tools = 1;
		private const int iADC_Show_Substitutes = 2;
		private const int iADC_Show_Acessories = 3;
		/// <summary>
		/// A second group that starts again from 0 and runs to 2; its values overlap the iADC
		/// values, so a plain int alone can't tell which group it came from.
		/// </summary>
		private const int i_Doc_ShowAll = 0;
		private const int i_Doc_Show_Link = 1;
		private const int i_Doc_Show_Refered = 2;
		/// <summary>
		/// The i_PUL group runs 0 to 8; its first four names share both suffix and value with the
		/// iADC group (ShowAll 0, Tools 1, Substitutes 2, Acessories 3), and the remaining five
		/// carry on from 4 to 8.
		/// </summary>
		private const int i_PUL_ShowAll = 0;
		private const int i_PUL_Show_Tools = 1;
		private const int i_PUL_Show_Substitutes = 2;
		private const int i_PUL_Show_Acessories = 3;
		private const int i_PUL_Show_BOM = 4;
		private const int i_PUL_Show_Immediate_BOM = 5;
		private const int i_PUL_Show_Task = 6;
		private const int i_PUL_Show_Documents = 7;
		private const int i_PUL_Show_FO = 8;
		/// <summary>
		/// These four DataSets start null and no constructor fills them, so each must be assigned
		/// before its tables are read.
		/// </summary>
		private System.Data.DataSet oDsSearchResults = null;
		private System.Data.DataSet oDsPartDetails = null;
		private System.Data.DataSet oDsPartDisplay = null;
		private System.Data.DataSet oDsPartRevDetails = null;
		private string sErr = null;
		private DataSet oDs;
		/// <summary>
		/// Both arrays start null rather than empty, so any length check on them needs a null check
		/// first.
		/// </summary>
		private DataRow[] oSelectedDataRows = null;
		private int[] oSelectedRow = null;

		private bool bIsNumGen = false;
		private DataSet oDsShapeProperties = null;
		private DataSet oDsShapeDetails = null;
		private DataSet oDsConvTypeDetails = null;
		private DataSet oDsOldVendorDetails = null;
		/// <summary>
		/// This value and the next constant differ only by the space between the words, so
		/// comparing one with the other by string equality gives false.
		/// </summary>
		private const string IMMEDIATE_BOM = "ImmediateBOM";
		private const string sImmdiateBOMDisplayString = "Immediate BOM";
		/// <summary>
		/// Unlike the DataSet fields that start null, this one and oDsUpdateFlag, oDsAttributes,
		/// oDsData, oDsParts, oDsImportFromExcel and oDsVendors are created empty by their
		/// initializers, so each starts as a DataSet with no tables instead of null.
		/// </summary>
		private DataSet oDSCustomPart = new DataSet();
		private frmPartMaster ofrmPartMaster = null;
		private DevExpress.XtraTreeList.Nodes.TreeListNode oNode_Status;
		private int iTabVisited_PartDetails = 0;
        /// <summary>
        /// Public field that the CalledFrom property writes; because the field itself is public,
        /// callers can also set or read it directly without the property.
        /// </summary>
        public int CalledFromWorkspace = 0;
		private DataSet oDsViewsCommon = null;
		/// <summary>
		/// Public, and set by both constructors that take parameters, from their riPartId argument;
		/// the parameterless constructor leaves it at 0.
		/// </summary>
		public int iPartId = 0;
		/// <summary>
		/// Public with a starting value of -1; no constructor changes it.
		/// </summary>
		public int iPartGenKey = -1;
		private string sPropertyType = string.Empty;
		private string sPropertyFieldName = string.Empty;
		private int iAttributeID = -1;
		private int iDataType = -1;
		/// <summary>
		/// Starts at 50; nothing in the construction code changes it.
		/// </summary>
		private int iPartLength = 50;
		private DataSet oDsUpdateFlag = new DataSet();
		private DataSet oDsAttributes = new DataSet();
		private string sPartNo = string.Empty;
		private int iImageFileId = -1;
		private int iCR4Part = 0;
		private DataSet oDsData = new DataSet();
		private int iStageType = -1;
		/// <summary>
		/// Backing field for LockEdit; starts at 0.
		/// </summary>
		private int iLockEdit = 0;
		private int iDOC_GENO_KEY = -1;
		private string sDocGenoString = string.Empty;
		private int iIntRevNo = -1;
		private int iAttributeVisited = 0;
		private int iIsVisited = 0;
        //Associate Tab Refresh Variale declarations
		private DevExpress.XtraTreeList.Nodes.TreeListNode oNode_Acessories;
		private DevExpress.XtraTreeList.Nodes.TreeListNode oNode_Substitutes;
		private DevExpress.XtraTreeList.Nodes.TreeListNode oNode_Tools;
		/// <summary>
		/// This field and the named node fields around it all start null, so each one must be
		/// assigned or checked before any member of it is used.
		/// </summary>
		private DevExpress.XtraTreeList.Nodes.TreeListNode oNode ;
		private int igvLinkMouseClicked = 0;
		/// <summary>
		/// Fields declared without an access modifier, like this one and the node fields below, are
		/// private by C# default.
		/// </summary>
		DevExpress.XtraTreeList.Nodes.TreeListNode oNode_Link;
		DevExpress.XtraTreeList.Nodes.TreeListNode oNode_Refer;
		//Custom attribute tab refresh variable declaration
		private int iViewID = 0;
		private int iViewType = 0;
		//Bill of material Tab Refresh variables
		DevExpress.XtraTreeList.Nodes.TreeListNode oNode_BOM;
		DevExpress.XtraTreeList.Nodes.TreeListNode oNode_ImmediateBOM;
		//Task Tab Refresh variables
		DevExpress.XtraTreeList.Nodes.TreeListNode oNode_Task;
		//Documents Tab Refresh variables
		DevExpress.XtraTreeList.Nodes.TreeListNode oNode_Doc;
		//FO Tab Refresh variable.
		DevExpress.XtraTreeList.Nodes.TreeListNode oNode_FO;
		//Personalization.
		private int y = 3;
		private int iPersonalizedViewID = -1;
		private int iBasicVwID = -1;
		private bool bLoadViews = false;
		private CustomProperties.Custom oCM = null;
		private DataSet oDsBasicProperty = null;
		private DataSet oDsValueChanges = null;
		private DataSet oDsCustomLov = null;
		/// <summary>
		/// This table and oDtExcelPartDetails and oDtHelps below have no initializer, so each
		/// starts null.
		/// </summary>
		private DataTable oDtParts = null;
		private int iSelectedTempl_id = 0;
		private string sProjectNo = string.Empty;
		private string sProjectID = string.Empty;
		private DataSet oDsParts = new DataSet();
		private DataSet oDsImportFromExcel = new DataSet();
		private DataTable oDtExcelPartDetails = null;
		private System.Data.DataTable oDtHelps = null;
		/// <summary>
		/// A non-generic ArrayList, so items come back as object and need a cast when read; it
		/// starts empty, not null.
		/// </summary>
		ArrayList objAListIcon = new ArrayList();
		/// <summary>
		/// A three-dimensional object array that starts null; its bounds are fixed only when an
		/// array is assigned to it.
		/// </summary>
		object[,,] objIconArray = null;
		private int iChk_Edit = 0;
		private DataSet oDsCommon = null;
		private DataSet oDsCustom = null;
		private DataSet oDsAttribute = null;
		/// <summary>
		/// Distinct from iViewID above despite the near-identical name; both start at 0.
		/// </summary>
		private int iViewId = 0;
		/// <summary>
		/// Created by its field initializer, which runs before the constructor body and so before
		/// InitializeComponent, once for each form instance.
		/// </summary>
		private WBizLogics.CPartMaster objExtendPlants = new WBizLogics.CPartMaster();
		/// <summary>
		/// Public array of 27 column names; as a public field, any caller can replace the array or
		/// change its entries, and the initializer gives each form instance its own array.
		/// </summary>
		public string[] sExcludedColumns = new string[] { "CLIENT_REF", "REV_REQ", "APP_STATUS_CODE", "WORK_PERCENT", "RECIVE_BACK_ON", "PART_DESCR", "GROUP_DESC", "PART_NO", "SI_NO", "GROUP_CODE", "UOM", "QTY", "HAS_DOCUMENT", "DOC_PIN", "TASK_CAT_DESC", "TASK_TYPE_DESC", "WF_TEAM_NAME", "DOC_CATE_DESC", "DOC_TYPE_DESC", "APR_REQ_DESC", "DOC_ORG_DESC", "CHECK_LIST_DESC", "GENEALOGY_STRING", "DOC_GENEALOGY_STRING", "AREA_CODE", "AREA_DESCRIPTION", "ORIGIN_NAME" };
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TabControl tcPartDetails;
		private System.Windows.Forms.TabPage tpPD;
		private DevExpress.XtraTreeList.TreeList xtlPP;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPPName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPPValue;
		private System.Windows.Forms.TabPage tpDoc;
		private System.Windows.Forms.TabPage tpRH;
		private DataSet oDsVendors = new DataSet();
		/// <summary>
		/// iMeterialBOM, iIsExtended and iCanEditAttribute have no access modifier, so they are
		/// private, and each starts at -1.
		/// </summary>
		int iMeterialBOM = -1;
		int iIsExtended = -1;
		int iCanEditAttribute = -1;
		private DevExpress.XtraNavBar.NavBarControl xnbPartDetails;
		private DevExpress.XtraNavBar.NavBarGroup navBarGroup2;
		private DevExpress.XtraNavBar.NavBarItem nbiReplace;
		private DevExpress.XtraNavBar.NavBarItem nbiApprove;
		private DevExpress.XtraNavBar.NavBarItem nbiReject;
		private DevExpress.XtraNavBar.NavBarItem nbiRelease;
		private DevExpress.XtraNavBar.NavBarItem nbiRevise;
		private DevExpress.XtraNavBar.NavBarItem nbiObsolate;
		private DevExpress.XtraNavBar.NavBarItem nbiRevoke;
		private DevExpress.XtraNavBar.NavBarItem navBarItem20;
		private DevExpress.XtraNavBar.NavBarGroup xnbgWorkFlowDetails;
		private DevExpress.XtraNavBar.NavBarItem navBarItem41;
		private DevExpress.XtraNavBar.NavBarItem navBarItem2;
		private DevExpress.XtraNavBar.NavBarItem navBarItem12;
		private DevExpress.XtraNavBar.NavBarGroup xnbgAdvanceOperations;
		private DevExpress.XtraNavBar.NavBarGroup xnbgOthers;
		private DevExpress.XtraNavBar.NavBarGroup xnbgImportExport;
		private DevExpress.XtraNavBar.NavBarItem navBarItem6;
		private DevExpress.XtraNavBar.NavBarItem navBarItem7;
		private DevExpress.XtraNavBar.NavBarItem navBarItem21;
		private DevExpress.XtraNavBar.NavBarItem navBarItem22;
		private DevExpress.XtraNavBar.NavBarItem navBarItem9;
		private DevExpress.XtraNavBar.NavBarItem navBarItem10;
		private DevExpress.XtraNavBar.NavBarItem navBarItem11;
		private DevExpress.XtraNavBar.NavBarItem navBarItem13;
		private DevExpress.XtraNavBar.NavBarItem navBarItem14;
		private DevExpress.XtraNavBar.NavBarItem navBarItem15;
		private DevExpress.XtraNavBar.NavBarItem navBarItem18;
		private DevExpress.XtraNavBar.NavBarItem navBarItem24;
		private DevExpress.XtraNavBar.NavBarItem navBarItem25;
		private DevExpress.XtraNavBar.NavBarItem navBarItem26;
		private DevExpress.XtraNavBar.NavBarItem navBarItem27;
		private DevExpress.XtraNavBar.NavBarItem navBarItem29;
		private DevExpress.XtraNavBar.NavBarItem navBarItem30;
		private DevExpress.XtraNavBar.NavBarItem navBarItem33;
		private DevExpress.XtraNavBar.NavBarItem navBarItem34;
		private DevExpress.XtraNavBar.NavBarItem navBarItem35;
		private DevExpress.XtraNavBar.NavBarItem navBarItem36;
		private DevExpress.XtraNavBar.NavBarItem navBarItem40;
		private DevExpress.XtraNavBar.NavBarItem navBarItem8;
		private DevExpress.XtraNavBar.NavBarItem navBarItem19;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.DateTimePicker dtTo;
		private System.Windows.Forms.Button btnShow;
		private System.Windows.Forms.DateTimePicker dtFrom;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label9;
		private DevExpress.XtraTreeList.TreeList xtlPartMasterRev;
		private System.Windows.Forms.TabPage tpAssoParts;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox cboATF;
		private System.Windows.Forms.Label label7;
		private DevExpress.XtraTreeList.TreeList xtlDocs;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn6;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn7;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn8;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn9;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn10;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox cboTF;
		private System.Windows.Forms.ContextMenuStrip cmnuAAP;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem tsmAddAP;
		private System.Windows.Forms.ToolStripMenuItem tsmRemoveAP;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ContextMenuStrip cmnuAD;
		private System.Windows.Forms.ToolStripMenuItem tsmAddAD;
		private System.Windows.Forms.ToolStripMenuItem tsmRemoveAD;
		private System.Windows.Forms.ToolStripMenuItem tsmCopyAD;
		private System.Windows.Forms.ToolStripMenuItem tsmViewAd;
		private System.Windows.Forms.ToolStripMenuItem tsmcheckIn;
		private System.Windows.Forms.ToolStripMenuItem tsmcheckOut;
		private System.Windows.Forms.ToolStripMenuItem tsmUndoCheckOut;
		private System.Windows.Forms.ToolStripMenuItem tsmPrintRequest;
		private System.Windows.Forms.ToolStripMenuItem tsmScanRequest;
		private System.Windows.Forms.ToolTip ttDoc;
		private System.Windows.Forms.ToolStripMenuItem tsmDetails;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.TabPage tpPartUsedList;
		private DevExpress.XtraTreeList.TreeList xtlPartUsedList;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cboPUL;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraTreeList.TreeList xtlAP;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAt;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAtI;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartDesc;
		private DevExpress.XtraNavBar.NavBarItem nbiStartAssignWF;
		private DevExpress.XtraNavBar.NavBarItem nbiShowWF;
		private DevExpress.XtraNavBar.NavBarItem nbiFlushWF;
		private DevExpress.XtraNavBar.NavBarItem nbiDelete;
		private DevExpress.XtraNavBar.NavBarItem nbiBulkImport;
		private DevExpress.XtraNavBar.NavBarItem nbiTemplateGen;
		private System.Windows.Forms.ContextMenuStrip cmnuBOMs;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem tsmShowDetails;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcQty;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcUOM;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSINO;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraTreeList.TreeList xtlObjects;
		private System.Windows.Forms.ContextMenuStrip cmnuOldRev;
		private System.Windows.Forms.ToolStripMenuItem tsmViewOldRev;
		private DevExpress.XtraGrid.GridControl grdPartProperties;
		private DevExpress.XtraGrid.Views.Grid.GridView grdviewPart;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiButton;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiAttributeButton;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCombo;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiNumeric;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiCheck;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpiDate;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rpiText;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCmbYesNo;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpicboPublish;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnOKClose;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.TabPage tpShape;
		private DevExpress.XtraGrid.GridControl grdDimension;
		private DevExpress.XtraGrid.Views.Grid.GridView grvVariableItems;
		private DevExpress.XtraGrid.Columns.GridColumn gcAttribute;
		private DevExpress.XtraGrid.Columns.GridColumn gcValue;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riSpinEdit1;
		private DevExpress.XtraGrid.Columns.GridColumn gcFieldName;
		private DevExpress.XtraGrid.Columns.GridColumn gcMandatory;
		private DevExpress.XtraGrid.GridControl grdConvFactor;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
		private DevExpress.XtraGrid.Columns.GridColumn gcInputUOM;
		private DevExpress.XtraGrid.Columns.GridColumn gcCONID;
		private DevExpress.XtraGrid.Columns.GridColumn gcCON_TYPE;
		private DevExpress.XtraGrid.Columns.GridColumn gcCON_UOM;
		private DevExpress.XtraGrid.Columns.GridColumn Formula;
		private DevExpress.XtraGrid.Columns.GridColumn gcConversionFactor;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit2;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView5;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn17;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn18;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn19;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn20;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn21;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn22;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn23;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private DevExpress.XtraNavBar.NavBarItem navBarItem44;
		private DevExpress.XtraNavBar.NavBarItem navBarItem43;
		private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
		private System.Windows.Forms.PictureBox pbLargeIcon;
		private DevExpress.XtraNavBar.NavBarItem nbiFTRevise;
		private System.Windows.Forms.ContextMenuStrip mnuOldPart;
		private System.Windows.Forms.ToolStripMenuItem tsmViewCR;
		private System.Windows.Forms.ToolStripMenuItem tsmViewCN;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn14;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn15;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn16;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn17;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn18;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLinkedReferedDesc;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcStatus;
		private System.Windows.Forms.ImageList imlINOUT;
		private System.Windows.Forms.ImageList imlIcons;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSITYPE;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem tsmReviseDoc;
		private System.Windows.Forms.ToolStripMenuItem tsmFastTrackRev;
		private DevExpress.XtraNavBar.NavBarItem navBarItemRoute;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartGenealogy;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn13;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn12;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn11;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn19;
		private DevExpress.XtraNavBar.NavBarItem nbiSourceVendor;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocumentNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocumentDesc;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLinkType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRevisionNumber;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSheetNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSheetSize;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcIDOCID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcIntRevisionNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRevisionNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRevisedBy;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRevisedOn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcChanges;
		private DevExpress.XtraNavBar.NavBarItem nbiReassignResource;
        private System.Windows.Forms.ToolStripMenuItem tsmupdateDocumentDetails;
        private System.Windows.Forms.ToolStripMenuItem tsmOpenWith;
		private DevExpress.XtraNavBar.NavBarItem navBarItemTaskWorkflow;
		private System.Windows.Forms.ToolStripMenuItem cmnuishowWorkflow;
		private System.Windows.Forms.ToolStripMenuItem cmnuiassignWorkflow;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem cmnuidelete;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripMenuItem cmnuispecterFiles;
		private System.Windows.Forms.ToolStripMenuItem cmnuisquadCheckComment;
		private System.Windows.Forms.ToolStripMenuItem cmnuiclientComments;
		private System.Windows.Forms.ToolStripMenuItem cmnuicommentFiles;
		private System.Windows.Forms.ToolStripMenuItem cmnuimarkups;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripMenuItem cmnuiflushWorkflow;
		private System.Windows.Forms.ToolStripMenuItem cmnuireviseForMinorChanges;
		private System.Windows.Forms.ToolStripMenuItem cmnuiAttachments;
		private DevExpress.XtraNavBar.NavBarGroup nbgInformation;
		private DevExpress.XtraNavBar.NavBarItem nbiHelp;
		private DevExpress.XtraGrid.GridControl gcDocuments;
		private DevExpress.XtraGrid.Views.Grid.GridView gvLink;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
		private DevExpress.XtraGrid.Columns.GridColumn gcStatus;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
		private DevExpress.XtraGrid.Views.Grid.GridView gvRefer;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn14;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn20;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn16;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ricboIcon;
        private DevExpress.XtraGrid.Columns.GridColumn gcLevelDescription;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn24;
		private System.Windows.Forms.ImageList imlGeno;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ricboGeno;
		private System.Windows.Forms.ToolStripMenuItem tsmReserveGeno;
		private DevExpress.XtraNavBar.NavBarItem nbiForward;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcEffectiveDate;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCRNumber;
		private DevExpress.XtraNavBar.NavBarItem nbiExtendPart;
		private DevExpress.XtraNavBar.NavBarGroup nbgViewOptions;
		private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer1;

        //Personalised Views
		private DevExpress.XtraNavBar.NavBarItem nbiPersonalizeView;

        //Attirbute template
        private DevExpress.XtraNavBar.NavBarItem nbiGenarateAttributeTemplate;
		private DevExpress.XtraNavBar.NavBarItem navBarItem3;
        private DevExpress.XtraNavBar.NavBarItem nbiPartAttributeImport;
        private DevExpress.XtraNavBar.NavBarItem nbiGenattributeTemplate;

		private System.Windows.Forms.Button btnExportToExcel;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.SplitContainer splitContainer4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
		private System.Windows.Forms.SplitContainer splitContainer5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
		private System.Windows.Forms.SplitContainer splitContainer6;
		private System.Windows.Forms.ToolStripButton tsbClose;
		private System.Windows.Forms.ToolStripButton tsbRestore;
		private System.Windows.Forms.ToolStripButton tsbMinimize;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel5;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCNNumber;
        private DevExpress.XtraNavBar.NavBarItem nbiSendToPFolder;
		#endregion

		#region Construction
		/// <summary>
		/// constructor
		/// </summary>
		public frmPartDetails()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="riPartId"></param>
		/// <param name="roTools"></param>
		public frmPartDetails(int riPartId, ref Shared.Tools roTools)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs after InitializeComponent, so during that call oTools is still null and iPartId
			// still 0; the field takes the ref argument's value at this moment, and later
			// reassigning the caller's variable does not change it.
			oTools = roTools;
			iPartId = riPartId;
		}

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="riPartId"></param>
		/// <param name="roTools"></param>
		/// <param name="sCallingFrom"></param>
		public frmPartDetails(int riPartId, ref Shared.Tools roTools, string sCallingFrom)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Matches the two-argument constructor for tools and part id; the only addition is the
			// calling-source string.
			oTools = roTools;
			iPartId = riPartId;
			// Stored as given, so a null argument leaves sFrom null, just as the other
			// constructors leave it.
			sFrom = sCallingFrom;
		}

		#endregion

		#region Variable Properties
		/// <summary>
		/// Write-only, with no getter, so the DataSet handed in can only be reached inside the
		/// class through oDsWorkFlowData.
		/// </summary>
		public DataSet WorkFlowData
		{
			set
			{
				oDsWorkFlowData = value;
			}
		}

        /// <summary>
        /// Write-only alias for the public field CalledFromWorkspace; reading the value means
        /// reading that field.
        /// </summary>
        public int CalledFrom
        {
            set
            {
                CalledFromWorkspace = value;
            }
        }

		/// <summary>
		/// Write-only; the value is stored unchecked in iPartStatus.
		/// </summary>
		public int PartStatus
		{
			set
			{
				iPartStatus = value;
			}
		}

		/// <summary>
		/// Reads and writes iStatus unchanged; any int, negatives included, is accepted.
		/// </summary>
		public int Status
		{
			get
			{
				return iStatus;
			}
			set
			{
				iStatus = value;
			}
		}

		/// <summary>
		/// Plain pass-through to iPlantID, which starts at 0; there is no range check.
		/// </summary>
		public int PlantID
		{
			get
			{
				return iPlantID;
			}
			set
			{
				iPlantID = value;
			}
		}

		/// <summary>
		/// Returns -1 until set, because iIsPartBulkImport is initialised to -1; the setter accepts
		/// any int.
		/// </summary>
		public int IsPartBulkImport
		{
			get
			{
				return iIsPartBulkImport;
			}
			set
			{
				iIsPartBulkImport = value;
			}
		}

		/// <summary>
		/// Plain pass-through to iLockEdit, which starts at 0; any int is stored as given.
		/// </summary>
		public int LockEdit
		{
			get
			{
				return iLockEdit;
			}
			set
			{
				iLockEdit = value;
			}
		}
		#endregion
	}
}
