using System;
using System.Data;
using System.Text;
using System.Timers;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Nodes;

namespace PartMaster
{
	public partial class frmPartDetails : System.Windows.Forms.Form
	{
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPartDetails));
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
			this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.imlIcons = new System.Windows.Forms.ImageList(this.components);
			this.gvRefer = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcDocuments = new DevExpress.XtraGrid.GridControl();
			this.cmnuAD = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmAddAD = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmReserveGeno = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmRemoveAD = new System.Windows.Forms.ToolStripMenuItem();
			this.cmnuidelete = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmCopyAD = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmViewAd = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmOpenWith = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmcheckIn = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmcheckOut = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmUndoCheckOut = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmPrintRequest = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmScanRequest = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmReviseDoc = new System.Windows.Forms.ToolStripMenuItem();
			this.cmnuireviseForMinorChanges = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmFastTrackRev = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.cmnuiAttachments = new System.Windows.Forms.ToolStripMenuItem();
			this.cmnuimarkups = new System.Windows.Forms.ToolStripMenuItem();
			this.cmnuicommentFiles = new System.Windows.Forms.ToolStripMenuItem();
			this.cmnuiclientComments = new System.Windows.Forms.ToolStripMenuItem();
			this.cmnuisquadCheckComment = new System.Windows.Forms.ToolStripMenuItem();
			this.cmnuispecterFiles = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.cmnuiassignWorkflow = new System.Windows.Forms.ToolStripMenuItem();
			this.cmnuishowWorkflow = new System.Windows.Forms.ToolStripMenuItem();
			this.cmnuiflushWorkflow = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmupdateDocumentDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.gvLink = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcStatus = new DevExpress.XtraGrid.Columns.GridColumn();
			this.ricboIcon = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn13 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn14 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn15 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn16 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcLevelDescription = new DevExpress.XtraGrid.Columns.GridColumn();
			this.ricboGeno = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.imlGeno = new System.Windows.Forms.ImageList(this.components);
			this.gridColumn24 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.tcPartDetails = new System.Windows.Forms.TabControl();
			this.tpPD = new System.Windows.Forms.TabPage();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.xnbPartDetails = new DevExpress.XtraNavBar.NavBarControl();
			this.navBarGroup2 = new DevExpress.XtraNavBar.NavBarGroup();
			this.nbiApprove = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiReject = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiRelease = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiRevise = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiFTRevise = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiObsolate = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiRevoke = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem20 = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiDelete = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiReplace = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiSourceVendor = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiExtendPart = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiPersonalizeView = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiSendToPFolder = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarGroupControlContainer1 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
			this.xnbgWorkFlowDetails = new DevExpress.XtraNavBar.NavBarGroup();
			this.navBarItem41 = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiStartAssignWF = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiShowWF = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItemTaskWorkflow = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiFlushWF = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiReassignResource = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItemRoute = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiForward = new DevExpress.XtraNavBar.NavBarItem();
			this.xnbgAdvanceOperations = new DevExpress.XtraNavBar.NavBarGroup();
			this.navBarItem25 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem24 = new DevExpress.XtraNavBar.NavBarItem();
			this.xnbgOthers = new DevExpress.XtraNavBar.NavBarGroup();
			this.nbiBulkImport = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiTemplateGen = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiPartAttributeImport = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiGenattributeTemplate = new DevExpress.XtraNavBar.NavBarItem();
			this.xnbgImportExport = new DevExpress.XtraNavBar.NavBarGroup();
			this.navBarItem6 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem7 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem21 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem22 = new DevExpress.XtraNavBar.NavBarItem();
			this.nbgViewOptions = new DevExpress.XtraNavBar.NavBarGroup();
			this.nbgInformation = new DevExpress.XtraNavBar.NavBarGroup();
			this.nbiHelp = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem9 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem10 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem11 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem13 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem14 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem15 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem18 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem2 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem26 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem27 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem29 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem30 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem33 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem34 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem35 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem36 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem12 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem40 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem8 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem19 = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiGenarateAttributeTemplate = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem43 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem44 = new DevExpress.XtraNavBar.NavBarItem();
			this.navBarItem3 = new DevExpress.XtraNavBar.NavBarItem();
			this.grdPartProperties = new DevExpress.XtraGrid.GridControl();
			this.grdviewPart = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn11 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn12 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.rpiButton = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.rpiCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.rpiNumeric = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.rpiCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.rpiDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
			this.rpiText = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.rpiCmbYesNo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.rpicboPublish = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.xtlPP = new DevExpress.XtraTreeList.TreeList();
			this.tlcPPName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcPPValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.pbLargeIcon = new System.Windows.Forms.PictureBox();
			this.tpDoc = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.splitContainer4 = new System.Windows.Forms.SplitContainer();
			this.label7 = new System.Windows.Forms.Label();
			this.panel4 = new System.Windows.Forms.Panel();
			this.label8 = new System.Windows.Forms.Label();
			this.cboTF = new System.Windows.Forms.ComboBox();
			this.xtlDocs = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn7 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn8 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn10 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn9 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn14 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn16 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn15 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn17 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn18 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcLinkedReferedDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn20 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tpAssoParts = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.xtlAP = new DevExpress.XtraTreeList.TreeList();
			this.tlcAt = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcAID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcAtI = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcPartNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcPartDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.cmnuAAP = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmAddAP = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmRemoveAP = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.splitContainer3 = new System.Windows.Forms.SplitContainer();
			this.label4 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label5 = new System.Windows.Forms.Label();
			this.cboATF = new System.Windows.Forms.ComboBox();
			this.tpShape = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.label11 = new System.Windows.Forms.Label();
			this.grdConvFactor = new DevExpress.XtraGrid.GridControl();
			this.gridView4 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcInputUOM = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcCONID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcCON_TYPE = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcCON_UOM = new DevExpress.XtraGrid.Columns.GridColumn();
			this.Formula = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcConversionFactor = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemSpinEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.gridView5 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn17 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn18 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn19 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn20 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn21 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn22 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn23 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.label10 = new System.Windows.Forms.Label();
			this.grdDimension = new DevExpress.XtraGrid.GridControl();
			this.grvVariableItems = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcAttribute = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcValue = new DevExpress.XtraGrid.Columns.GridColumn();
			this.riSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.gcFieldName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcMandatory = new DevExpress.XtraGrid.Columns.GridColumn();
			this.tpRH = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
			this.xtlObjects = new DevExpress.XtraTreeList.TreeList();
			this.tlcIDOCID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcLinkType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcDocumentNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcDocumentDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcRevisionNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcSheetNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcSheetSize = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.cmnuOldRev = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmViewOldRev = new System.Windows.Forms.ToolStripMenuItem();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.splitContainer5 = new System.Windows.Forms.SplitContainer();
			this.panel5 = new System.Windows.Forms.Panel();
			this.btnShow = new System.Windows.Forms.Button();
			this.dtFrom = new System.Windows.Forms.DateTimePicker();
			this.label9 = new System.Windows.Forms.Label();
			this.btnExport = new System.Windows.Forms.Button();
			this.dtTo = new System.Windows.Forms.DateTimePicker();
			this.label6 = new System.Windows.Forms.Label();
			this.xtlPartMasterRev = new DevExpress.XtraTreeList.TreeList();
			this.tlcIntRevisionNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcRevisionNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcRevisedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcRevisedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcEffectiveDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcCRNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcChanges = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcCNNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.mnuOldPart = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmViewCR = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmViewCN = new System.Windows.Forms.ToolStripMenuItem();
			this.tpPartUsedList = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
			this.splitContainer6 = new System.Windows.Forms.SplitContainer();
			this.label2 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.cboPUL = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.xtlPartUsedList = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn13 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn12 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn11 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn19 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcQty = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcUOM = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcSINO = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcSITYPE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcPartGenealogy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcPartType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.cmnuBOMs = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmShowDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.rpiAttributeButton = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.imlINOUT = new System.Windows.Forms.ImageList(this.components);
			this.ttDoc = new System.Windows.Forms.ToolTip(this.components);
			this.btnOK = new System.Windows.Forms.Button();
			this.btnOKClose = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
			this.btnExportToExcel = new System.Windows.Forms.Button();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tsbClose = new System.Windows.Forms.ToolStripButton();
			this.tsbRestore = new System.Windows.Forms.ToolStripButton();
			this.tsbMinimize = new System.Windows.Forms.ToolStripButton();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvRefer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gcDocuments)).BeginInit();
			this.cmnuAD.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gvLink)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ricboIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ricboGeno)).BeginInit();
			this.tcPartDetails.SuspendLayout();
			this.tpPD.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xnbPartDetails)).BeginInit();
			this.xnbPartDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdPartProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdviewPart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiNumeric)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiCheck)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiDate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiDate.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiCmbYesNo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpicboPublish)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtlPP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbLargeIcon)).BeginInit();
			this.tpDoc.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
			this.splitContainer4.Panel1.SuspendLayout();
			this.splitContainer4.Panel2.SuspendLayout();
			this.splitContainer4.SuspendLayout();
			this.panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlDocs)).BeginInit();
			this.tpAssoParts.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlAP)).BeginInit();
			this.cmnuAAP.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
			this.splitContainer3.Panel1.SuspendLayout();
			this.splitContainer3.Panel2.SuspendLayout();
			this.splitContainer3.SuspendLayout();
			this.panel3.SuspendLayout();
			this.tpShape.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdConvFactor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdDimension)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grvVariableItems)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riSpinEdit1)).BeginInit();
			this.tpRH.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlObjects)).BeginInit();
			this.cmnuOldRev.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer5)).BeginInit();
			this.splitContainer5.Panel1.SuspendLayout();
			this.splitContainer5.SuspendLayout();
			this.panel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlPartMasterRev)).BeginInit();
			this.mnuOldPart.SuspendLayout();
			this.tpPartUsedList.SuspendLayout();
			this.tableLayoutPanel6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer6)).BeginInit();
			this.splitContainer6.Panel1.SuspendLayout();
			this.splitContainer6.Panel2.SuspendLayout();
			this.splitContainer6.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlPartUsedList)).BeginInit();
			this.cmnuBOMs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rpiAttributeButton)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			resources.ApplyResources(this.repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
			this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox1.Buttons"))))});
			this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items"), resources.GetString("repositoryItemImageComboBox1.Items1"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items3"), resources.GetString("repositoryItemImageComboBox1.Items4"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items5"))))});
			this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
			this.repositoryItemImageComboBox1.SmallImages = this.imlIcons;
			// 
			// imlIcons
			// 
			this.imlIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			resources.ApplyResources(this.imlIcons, "imlIcons");
			this.imlIcons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// gvRefer
			// 
			this.gvRefer.GridControl = this.gcDocuments;
			this.gvRefer.Name = "gvRefer";
			// 
			// gcDocuments
			// 
			this.gcDocuments.ContextMenuStrip = this.cmnuAD;
			resources.ApplyResources(this.gcDocuments, "gcDocuments");
			this.gcDocuments.MainView = this.gvLink;
			this.gcDocuments.Name = "gcDocuments";
			this.gcDocuments.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ricboIcon,
            this.ricboGeno});
			this.gcDocuments.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvLink,
            this.gvRefer});
			this.gcDocuments.Click += new System.EventHandler(this.gcDocuments_Click);
			this.gcDocuments.DoubleClick += new System.EventHandler(this.gcDocuments_DoubleClick);
			// 
			// cmnuAD
			// 
			this.cmnuAD.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmDetails,
            this.toolStripSeparator3,
            this.tsmAddAD,
            this.tsmReserveGeno,
            this.tsmRemoveAD,
            this.cmnuidelete,
            this.tsmCopyAD,
            this.tsmViewAd,
            this.tsmOpenWith,
            this.tsmcheckIn,
            this.tsmcheckOut,
            this.tsmUndoCheckOut,
            this.tsmPrintRequest,
            this.tsmScanRequest,
            this.toolStripSeparator6,
            this.tsmReviseDoc,
            this.cmnuireviseForMinorChanges,
            this.tsmFastTrackRev,
            this.toolStripSeparator7,
            this.cmnuiAttachments,
            this.cmnuimarkups,
            this.cmnuicommentFiles,
            this.cmnuiclientComments,
            this.cmnuisquadCheckComment,
            this.cmnuispecterFiles,
            this.toolStripSeparator9,
            this.cmnuiassignWorkflow,
            this.cmnuishowWorkflow,
            this.cmnuiflushWorkflow,
            this.toolStripSeparator8,
            this.tsmupdateDocumentDetails});
			this.cmnuAD.Name = "cmnuRD";
			resources.ApplyResources(this.cmnuAD, "cmnuAD");
			this.cmnuAD.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuAD_Opening);
			// 
			// tsmDetails
			// 
			resources.ApplyResources(this.tsmDetails, "tsmDetails");
			this.tsmDetails.Name = "tsmDetails";
			this.tsmDetails.Click += new System.EventHandler(this.tsmDetails_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// tsmAddAD
			// 
			resources.ApplyResources(this.tsmAddAD, "tsmAddAD");
			this.tsmAddAD.Name = "tsmAddAD";
			this.tsmAddAD.Click += new System.EventHandler(this.tsmAddAD_Click);
			// 
			// tsmReserveGeno
			// 
			this.tsmReserveGeno.Name = "tsmReserveGeno";
			resources.ApplyResources(this.tsmReserveGeno, "tsmReserveGeno");
			this.tsmReserveGeno.Click += new System.EventHandler(this.tsmReserveGeno_Click);
			// 
			// tsmRemoveAD
			// 
			this.tsmRemoveAD.Image = global::PartMasterUI.Properties.Resources.cmnuRemove_Image;
			this.tsmRemoveAD.Name = "tsmRemoveAD";
			resources.ApplyResources(this.tsmRemoveAD, "tsmRemoveAD");
			this.tsmRemoveAD.Click += new System.EventHandler(this.tsmRemoveAD_Click);
			// 
			// cmnuidelete
			// 
			this.cmnuidelete.Image = global::PartMasterUI.Properties.Resources.nbiFlushWF_SmallImage;
			this.cmnuidelete.Name = "cmnuidelete";
			resources.ApplyResources(this.cmnuidelete, "cmnuidelete");
			this.cmnuidelete.Click += new System.EventHandler(this.cmnuidelete_Click);
			// 
			// tsmCopyAD
			// 
			resources.ApplyResources(this.tsmCopyAD, "tsmCopyAD");
			this.tsmCopyAD.Name = "tsmCopyAD";
			this.tsmCopyAD.Click += new System.EventHandler(this.tsmCopyAD_Click);
			// 
			// tsmViewAd
			// 
			resources.ApplyResources(this.tsmViewAd, "tsmViewAd");
			this.tsmViewAd.Name = "tsmViewAd";
			this.tsmViewAd.Click += new System.EventHandler(this.tsmViewAd_Click);
			// 
			// tsmOpenWith
			// 
			resources.ApplyResources(this.tsmOpenWith, "tsmOpenWith");
			this.tsmOpenWith.Name = "tsmOpenWith";
			this.tsmOpenWith.Click += new System.EventHandler(this.tsmOpenWith_Click);
			// 
			// tsmcheckIn
			// 
			resources.ApplyResources(this.tsmcheckIn, "tsmcheckIn");
			this.tsmcheckIn.Name = "tsmcheckIn";
			this.tsmcheckIn.Click += new System.EventHandler(this.tsmcheckIn_Click);
			// 
			// tsmcheckOut
			// 
			resources.ApplyResources(this.tsmcheckOut, "tsmcheckOut");
			this.tsmcheckOut.Name = "tsmcheckOut";
			this.tsmcheckOut.Click += new System.EventHandler(this.tsmcheckOut_Click);
			// 
			// tsmUndoCheckOut
			// 
			resources.ApplyResources(this.tsmUndoCheckOut, "tsmUndoCheckOut");
			this.tsmUndoCheckOut.Name = "tsmUndoCheckOut";
			this.tsmUndoCheckOut.Click += new System.EventHandler(this.tsmUndoCheckOut_Click);
			// 
			// tsmPrintRequest
			// 
			resources.ApplyResources(this.tsmPrintRequest, "tsmPrintRequest");
			this.tsmPrintRequest.Name = "tsmPrintRequest";
			this.tsmPrintRequest.Click += new System.EventHandler(this.tsmPrintRequest_Click);
			// 
			// tsmScanRequest
			// 
			resources.ApplyResources(this.tsmScanRequest, "tsmScanRequest");
			this.tsmScanRequest.Name = "tsmScanRequest";
			this.tsmScanRequest.Click += new System.EventHandler(this.tsmScanRequest_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
			// 
			// tsmReviseDoc
			// 
			resources.ApplyResources(this.tsmReviseDoc, "tsmReviseDoc");
			this.tsmReviseDoc.Name = "tsmReviseDoc";
			this.tsmReviseDoc.Click += new System.EventHandler(this.tsmReviseDoc_Click);
			// 
			// cmnuireviseForMinorChanges
			// 
			this.cmnuireviseForMinorChanges.Name = "cmnuireviseForMinorChanges";
			resources.ApplyResources(this.cmnuireviseForMinorChanges, "cmnuireviseForMinorChanges");
			this.cmnuireviseForMinorChanges.Click += new System.EventHandler(this.cmnuireviseForMinorChanges_Click);
			// 
			// tsmFastTrackRev
			// 
			resources.ApplyResources(this.tsmFastTrackRev, "tsmFastTrackRev");
			this.tsmFastTrackRev.Name = "tsmFastTrackRev";
			this.tsmFastTrackRev.Click += new System.EventHandler(this.tsmFastTrackRev_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
			// 
			// cmnuiAttachments
			// 
			this.cmnuiAttachments.Image = global::PartMasterUI.Properties.Resources.cmnuAttachments_Image;
			this.cmnuiAttachments.Name = "cmnuiAttachments";
			resources.ApplyResources(this.cmnuiAttachments, "cmnuiAttachments");
			this.cmnuiAttachments.Click += new System.EventHandler(this.cmnuiAttachments_Click);
			// 
			// cmnuimarkups
			// 
			this.cmnuimarkups.Image = global::PartMasterUI.Properties.Resources.cmnuMarkups_Image;
			this.cmnuimarkups.Name = "cmnuimarkups";
			resources.ApplyResources(this.cmnuimarkups, "cmnuimarkups");
			this.cmnuimarkups.Click += new System.EventHandler(this.cmnuimarkups_Click);
			// 
			// cmnuicommentFiles
			// 
			this.cmnuicommentFiles.Image = global::PartMasterUI.Properties.Resources.cmnuComments_Image;
			this.cmnuicommentFiles.Name = "cmnuicommentFiles";
			resources.ApplyResources(this.cmnuicommentFiles, "cmnuicommentFiles");
			this.cmnuicommentFiles.Click += new System.EventHandler(this.cmnuicommentFiles_Click);
			// 
			// cmnuiclientComments
			// 
			this.cmnuiclientComments.Image = global::PartMasterUI.Properties.Resources.cmnuClientComments_Image;
			this.cmnuiclientComments.Name = "cmnuiclientComments";
			resources.ApplyResources(this.cmnuiclientComments, "cmnuiclientComments");
			this.cmnuiclientComments.Click += new System.EventHandler(this.cmnuiclientComments_Click);
			// 
			// cmnuisquadCheckComment
			// 
			resources.ApplyResources(this.cmnuisquadCheckComment, "cmnuisquadCheckComment");
			this.cmnuisquadCheckComment.Name = "cmnuisquadCheckComment";
			this.cmnuisquadCheckComment.Click += new System.EventHandler(this.cmnuisquadCheckComment_Click);
			// 
			// cmnuispecterFiles
			// 
			resources.ApplyResources(this.cmnuispecterFiles, "cmnuispecterFiles");
			this.cmnuispecterFiles.Name = "cmnuispecterFiles";
			this.cmnuispecterFiles.Click += new System.EventHandler(this.cmnuispecterFiles_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
			// 
			// cmnuiassignWorkflow
			// 
			this.cmnuiassignWorkflow.Image = global::PartMasterUI.Properties.Resources.cmnuAssignWorkflow_Image;
			this.cmnuiassignWorkflow.Name = "cmnuiassignWorkflow";
			resources.ApplyResources(this.cmnuiassignWorkflow, "cmnuiassignWorkflow");
			this.cmnuiassignWorkflow.Click += new System.EventHandler(this.cmnuiassignWorkflow_Click);
			// 
			// cmnuishowWorkflow
			// 
			this.cmnuishowWorkflow.Image = global::PartMasterUI.Properties.Resources.cmnuShowWorkflow_Image;
			this.cmnuishowWorkflow.Name = "cmnuishowWorkflow";
			resources.ApplyResources(this.cmnuishowWorkflow, "cmnuishowWorkflow");
			this.cmnuishowWorkflow.Click += new System.EventHandler(this.cmnuishowWorkflow_Click);
			// 
			// cmnuiflushWorkflow
			// 
			this.cmnuiflushWorkflow.Image = global::PartMasterUI.Properties.Resources.cmnuFlushWorkflow_Image;
			this.cmnuiflushWorkflow.Name = "cmnuiflushWorkflow";
			resources.ApplyResources(this.cmnuiflushWorkflow, "cmnuiflushWorkflow");
			this.cmnuiflushWorkflow.Click += new System.EventHandler(this.cmnuiflushWorkflow_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
			// 
			// tsmupdateDocumentDetails
			// 
			resources.ApplyResources(this.tsmupdateDocumentDetails, "tsmupdateDocumentDetails");
			this.tsmupdateDocumentDetails.Name = "tsmupdateDocumentDetails";
			this.tsmupdateDocumentDetails.Click += new System.EventHandler(this.tsmupdateDocumentDetails_Click);
			// 
			// gvLink
			// 
			this.gvLink.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gcStatus,
            this.gridColumn4,
            this.gridColumn5,
            this.gridColumn6,
            this.gridColumn7,
            this.gridColumn13,
            this.gridColumn14,
            this.gridColumn15,
            this.gridColumn16,
            this.gcLevelDescription,
            this.gridColumn24});
			this.gvLink.GridControl = this.gcDocuments;
			this.gvLink.Name = "gvLink";
			this.gvLink.OptionsView.ColumnAutoWidth = false;
			this.gvLink.OptionsView.ShowGroupPanel = false;
			this.gvLink.GroupRowExpanded += new DevExpress.XtraGrid.Views.Base.RowEventHandler(this.gvLink_GroupRowExpanded);
			this.gvLink.GroupRowExpanding += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.gvLink_GroupRowExpanding);
			this.gvLink.BeforeLeaveRow += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.gvLink_BeforeLeaveRow);
			this.gvLink.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gvLink_MouseDown);
			// 
			// gridColumn1
			// 
			resources.ApplyResources(this.gridColumn1, "gridColumn1");
			this.gridColumn1.FieldName = "LR";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.OptionsColumn.AllowEdit = false;
			this.gridColumn1.OptionsColumn.AllowShowHide = false;
			this.gridColumn1.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn1.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			// 
			// gridColumn2
			// 
			resources.ApplyResources(this.gridColumn2, "gridColumn2");
			this.gridColumn2.FieldName = "Assoicated ID";
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.OptionsColumn.AllowEdit = false;
			this.gridColumn2.OptionsColumn.AllowShowHide = false;
			this.gridColumn2.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn2.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			// 
			// gridColumn3
			// 
			resources.ApplyResources(this.gridColumn3, "gridColumn3");
			this.gridColumn3.FieldName = "Assoiation Type (Internal)";
			this.gridColumn3.Name = "gridColumn3";
			this.gridColumn3.OptionsColumn.AllowEdit = false;
			this.gridColumn3.OptionsColumn.AllowShowHide = false;
			this.gridColumn3.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn3.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			// 
			// gcStatus
			// 
			resources.ApplyResources(this.gcStatus, "gcStatus");
			this.gcStatus.ColumnEdit = this.ricboIcon;
			this.gcStatus.FieldName = "COUT_ICON";
			this.gcStatus.Name = "gcStatus";
			this.gcStatus.OptionsColumn.AllowEdit = false;
			this.gcStatus.OptionsColumn.AllowShowHide = false;
			this.gcStatus.OptionsColumn.ShowInCustomizationForm = false;
			this.gcStatus.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			// 
			// ricboIcon
			// 
			resources.ApplyResources(this.ricboIcon, "ricboIcon");
			this.ricboIcon.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricboIcon.Buttons"))))});
			this.ricboIcon.Name = "ricboIcon";
			this.ricboIcon.SmallImages = this.imlIcons;
			// 
			// gridColumn4
			// 
			resources.ApplyResources(this.gridColumn4, "gridColumn4");
			this.gridColumn4.FieldName = "DOC_NO";
			this.gridColumn4.MinWidth = 50;
			this.gridColumn4.Name = "gridColumn4";
			this.gridColumn4.OptionsColumn.AllowEdit = false;
			this.gridColumn4.OptionsColumn.AllowShowHide = false;
			this.gridColumn4.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn4.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			// 
			// gridColumn5
			// 
			resources.ApplyResources(this.gridColumn5, "gridColumn5");
			this.gridColumn5.FieldName = "DOC_DESCRIPTION";
			this.gridColumn5.MinWidth = 50;
			this.gridColumn5.Name = "gridColumn5";
			this.gridColumn5.OptionsColumn.AllowEdit = false;
			this.gridColumn5.OptionsColumn.AllowShowHide = false;
			this.gridColumn5.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn5.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			// 
			// gridColumn6
			// 
			resources.ApplyResources(this.gridColumn6, "gridColumn6");
			this.gridColumn6.FieldName = "SHEET_NO";
			this.gridColumn6.Name = "gridColumn6";
			this.gridColumn6.OptionsColumn.AllowEdit = false;
			this.gridColumn6.OptionsColumn.AllowShowHide = false;
			this.gridColumn6.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn6.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			// 
			// gridColumn7
			// 
			resources.ApplyResources(this.gridColumn7, "gridColumn7");
			this.gridColumn7.FieldName = "NO_OF_SHEETS";
			this.gridColumn7.Name = "gridColumn7";
			this.gridColumn7.OptionsColumn.AllowEdit = false;
			this.gridColumn7.OptionsColumn.AllowShowHide = false;
			this.gridColumn7.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn7.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			// 
			// gridColumn13
			// 
			resources.ApplyResources(this.gridColumn13, "gridColumn13");
			this.gridColumn13.FieldName = "SHT_DESC";
			this.gridColumn13.Name = "gridColumn13";
			this.gridColumn13.OptionsColumn.AllowEdit = false;
			this.gridColumn13.OptionsColumn.AllowShowHide = false;
			this.gridColumn13.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn13.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			// 
			// gridColumn14
			// 
			resources.ApplyResources(this.gridColumn14, "gridColumn14");
			this.gridColumn14.FieldName = "DOC_STATUS_DESC";
			this.gridColumn14.Name = "gridColumn14";
			this.gridColumn14.OptionsColumn.AllowEdit = false;
			this.gridColumn14.OptionsColumn.AllowShowHide = false;
			this.gridColumn14.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn14.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			// 
			// gridColumn15
			// 
			resources.ApplyResources(this.gridColumn15, "gridColumn15");
			this.gridColumn15.FieldName = "USER_REV_NO";
			this.gridColumn15.Name = "gridColumn15";
			this.gridColumn15.OptionsColumn.AllowEdit = false;
			this.gridColumn15.OptionsColumn.AllowShowHide = false;
			this.gridColumn15.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn15.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			// 
			// gridColumn16
			// 
			resources.ApplyResources(this.gridColumn16, "gridColumn16");
			this.gridColumn16.FieldName = "LINKED_REFERED_DESC";
			this.gridColumn16.Name = "gridColumn16";
			this.gridColumn16.OptionsColumn.AllowEdit = false;
			this.gridColumn16.OptionsColumn.AllowShowHide = false;
			this.gridColumn16.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn16.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			// 
			// gcLevelDescription
			// 
			resources.ApplyResources(this.gcLevelDescription, "gcLevelDescription");
			this.gcLevelDescription.ColumnEdit = this.ricboGeno;
			this.gcLevelDescription.FieldName = "GENEALOGY_STRING_DESC";
			this.gcLevelDescription.MinWidth = 100;
			this.gcLevelDescription.Name = "gcLevelDescription";
			this.gcLevelDescription.OptionsColumn.AllowEdit = false;
			this.gcLevelDescription.OptionsColumn.AllowShowHide = false;
			this.gcLevelDescription.OptionsColumn.ShowInCustomizationForm = false;
			this.gcLevelDescription.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			// 
			// ricboGeno
			// 
			resources.ApplyResources(this.ricboGeno, "ricboGeno");
			this.ricboGeno.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricboGeno.Buttons"))))});
			this.ricboGeno.Name = "ricboGeno";
			this.ricboGeno.SmallImages = this.imlGeno;
			// 
			// imlGeno
			// 
			this.imlGeno.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlGeno.ImageStream")));
			this.imlGeno.TransparentColor = System.Drawing.Color.Transparent;
			this.imlGeno.Images.SetKeyName(0, "Reserverd Docuemnts-icon16X16.png");
			// 
			// gridColumn24
			// 
			resources.ApplyResources(this.gridColumn24, "gridColumn24");
			this.gridColumn24.FieldName = "GENO_KEY ";
			this.gridColumn24.Name = "gridColumn24";
			this.gridColumn24.OptionsColumn.AllowEdit = false;
			this.gridColumn24.OptionsColumn.AllowShowHide = false;
			this.gridColumn24.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn24.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			// 
			// tcPartDetails
			// 
			this.tcPartDetails.Controls.Add(this.tpPD);
			this.tcPartDetails.Controls.Add(this.tpDoc);
			this.tcPartDetails.Controls.Add(this.tpAssoParts);
			this.tcPartDetails.Controls.Add(this.tpShape);
			this.tcPartDetails.Controls.Add(this.tpRH);
			this.tcPartDetails.Controls.Add(this.tpPartUsedList);
			resources.ApplyResources(this.tcPartDetails, "tcPartDetails");
			this.tcPartDetails.Name = "tcPartDetails";
			this.tcPartDetails.SelectedIndex = 0;
			this.tcPartDetails.SelectedIndexChanged += new System.EventHandler(this.tcPartDetails_SelectedIndexChanged);
			this.tcPartDetails.Click += new System.EventHandler(this.tcPartDetails_Click);
			// 
			// tpPD
			// 
			this.tpPD.Controls.Add(this.splitContainer2);
			this.tpPD.Controls.Add(this.pbLargeIcon);
			resources.ApplyResources(this.tpPD, "tpPD");
			this.tpPD.Name = "tpPD";
			this.tpPD.UseVisualStyleBackColor = true;
			// 
			// splitContainer2
			// 
			resources.ApplyResources(this.splitContainer2, "splitContainer2");
			this.splitContainer2.Name = "splitContainer2";
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.xnbPartDetails);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.grdPartProperties);
			this.splitContainer2.Panel2.Controls.Add(this.xtlPP);
			// 
			// xnbPartDetails
			// 
			this.xnbPartDetails.ActiveGroup = this.navBarGroup2;
			this.xnbPartDetails.ContentButtonHint = null;
			this.xnbPartDetails.Controls.Add(this.navBarGroupControlContainer1);
			resources.ApplyResources(this.xnbPartDetails, "xnbPartDetails");
			this.xnbPartDetails.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup2,
            this.xnbgWorkFlowDetails,
            this.xnbgAdvanceOperations,
            this.xnbgOthers,
            this.xnbgImportExport,
            this.nbgViewOptions,
            this.nbgInformation});
			this.xnbPartDetails.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.nbiApprove,
            this.nbiReject,
            this.nbiRevise,
            this.nbiRelease,
            this.navBarItem6,
            this.navBarItem7,
            this.navBarItem9,
            this.navBarItem10,
            this.navBarItem11,
            this.navBarItem13,
            this.navBarItem14,
            this.navBarItem15,
            this.nbiObsolate,
            this.navBarItem21,
            this.navBarItem22,
            this.nbiReplace,
            this.navBarItem18,
            this.navBarItem2,
            this.navBarItem24,
            this.navBarItem25,
            this.navBarItem26,
            this.navBarItem27,
            this.navBarItem29,
            this.navBarItem30,
            this.navBarItem33,
            this.navBarItem34,
            this.navBarItem35,
            this.navBarItem36,
            this.nbiRevoke,
            this.navBarItem12,
            this.navBarItem40,
            this.navBarItem41,
            this.navBarItem20,
            this.navBarItem8,
            this.navBarItem19,
            this.nbiStartAssignWF,
            this.nbiShowWF,
            this.nbiFlushWF,
            this.nbiDelete,
            this.nbiBulkImport,
            this.nbiTemplateGen,
            this.nbiGenarateAttributeTemplate,
            this.navBarItem43,
            this.navBarItem44,
            this.nbiFTRevise,
            this.navBarItemRoute,
            this.nbiSourceVendor,
            this.nbiReassignResource,
            this.navBarItemTaskWorkflow,
            this.nbiHelp,
            this.nbiForward,
            this.nbiExtendPart,
            this.nbiPersonalizeView,
            this.navBarItem3,
            this.nbiPartAttributeImport,
            this.nbiGenattributeTemplate,
            this.nbiSendToPFolder});
			this.xnbPartDetails.Name = "xnbPartDetails";
			this.xnbPartDetails.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
			this.xnbPartDetails.View = new DevExpress.XtraNavBar.ViewInfo.XPExplorerBarViewInfoRegistrator();
			// 
			// navBarGroup2
			// 
			resources.ApplyResources(this.navBarGroup2, "navBarGroup2");
			this.navBarGroup2.Expanded = true;
			this.navBarGroup2.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
			this.navBarGroup2.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiApprove),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiReject),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiRelease),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiRevise),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiFTRevise),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiObsolate),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiRevoke),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItem20),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiDelete),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiReplace),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSourceVendor),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiExtendPart),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiPersonalizeView),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSendToPFolder)});
			this.navBarGroup2.Name = "navBarGroup2";
			// 
			// nbiApprove
			// 
			resources.ApplyResources(this.nbiApprove, "nbiApprove");
			this.nbiApprove.Name = "nbiApprove";
			this.nbiApprove.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiApprove_LinkClicked);
			// 
			// nbiReject
			// 
			resources.ApplyResources(this.nbiReject, "nbiReject");
			this.nbiReject.Name = "nbiReject";
			this.nbiReject.SmallImage = global::PartMasterUI.Properties.Resources.delete_16x;
			this.nbiReject.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiReject_LinkClicked);
			// 
			// nbiRelease
			// 
			resources.ApplyResources(this.nbiRelease, "nbiRelease");
			this.nbiRelease.Name = "nbiRelease";
			this.nbiRelease.SmallImage = global::PartMasterUI.Properties.Resources.CheckGrammarHS;
			this.nbiRelease.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiRelease_LinkClicked);
			// 
			// nbiRevise
			// 
			resources.ApplyResources(this.nbiRevise, "nbiRevise");
			this.nbiRevise.Name = "nbiRevise";
			this.nbiRevise.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiRevise_LinkClicked);
			// 
			// nbiFTRevise
			// 
			resources.ApplyResources(this.nbiFTRevise, "nbiFTRevise");
			this.nbiFTRevise.Name = "nbiFTRevise";
			this.nbiFTRevise.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiFTRevise_LinkClicked);
			// 
			// nbiObsolate
			// 
			resources.ApplyResources(this.nbiObsolate, "nbiObsolate");
			this.nbiObsolate.Name = "nbiObsolate";
			this.nbiObsolate.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiObsolate_LinkClicked);
			// 
			// nbiRevoke
			// 
			resources.ApplyResources(this.nbiRevoke, "nbiRevoke");
			this.nbiRevoke.Name = "nbiRevoke";
			this.nbiRevoke.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiRevoke_LinkClicked);
			// 
			// navBarItem20
			// 
			resources.ApplyResources(this.navBarItem20, "navBarItem20");
			this.navBarItem20.Name = "navBarItem20";
			this.navBarItem20.Visible = false;
			// 
			// nbiDelete
			// 
			resources.ApplyResources(this.nbiDelete, "nbiDelete");
			this.nbiDelete.Name = "nbiDelete";
			this.nbiDelete.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiDelete_LinkClicked);
			// 
			// nbiReplace
			// 
			resources.ApplyResources(this.nbiReplace, "nbiReplace");
			this.nbiReplace.Name = "nbiReplace";
			this.nbiReplace.SmallImage = global::PartMasterUI.Properties.Resources.SychronizeListHS;
			this.nbiReplace.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiReplace_LinkClicked);
			// 
			// nbiSourceVendor
			// 
			resources.ApplyResources(this.nbiSourceVendor, "nbiSourceVendor");
			this.nbiSourceVendor.Name = "nbiSourceVendor";
			this.nbiSourceVendor.SmallImage = global::PartMasterUI.Properties.Resources.Group2;
			this.nbiSourceVendor.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSourceVendor_LinkClicked);
			// 
			// nbiExtendPart
			// 
			resources.ApplyResources(this.nbiExtendPart, "nbiExtendPart");
			this.nbiExtendPart.Name = "nbiExtendPart";
			this.nbiExtendPart.SmallImage = global::PartMasterUI.Properties.Resources.Extend1;
			this.nbiExtendPart.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiExtendPart_LinkClicked);
			// 
			// nbiPersonalizeView
			// 
			resources.ApplyResources(this.nbiPersonalizeView, "nbiPersonalizeView");
			this.nbiPersonalizeView.Name = "nbiPersonalizeView";
			this.nbiPersonalizeView.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiPersonalizeView_LinkClicked);
			// 
			// nbiSendToPFolder
			// 
			resources.ApplyResources(this.nbiSendToPFolder, "nbiSendToPFolder");
			this.nbiSendToPFolder.Name = "nbiSendToPFolder";
			this.nbiSendToPFolder.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSendToPFolder_LinkClicked);
			// 
			// navBarGroupControlContainer1
			// 
			this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
			resources.ApplyResources(this.navBarGroupControlContainer1, "navBarGroupControlContainer1");
			// 
			// xnbgWorkFlowDetails
			// 
			resources.ApplyResources(this.xnbgWorkFlowDetails, "xnbgWorkFlowDetails");
			this.xnbgWorkFlowDetails.Expanded = true;
			this.xnbgWorkFlowDetails.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
			this.xnbgWorkFlowDetails.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItem41),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiStartAssignWF),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiShowWF),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemTaskWorkflow),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiFlushWF),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiReassignResource),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemRoute),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiForward)});
			this.xnbgWorkFlowDetails.Name = "xnbgWorkFlowDetails";
			this.xnbgWorkFlowDetails.ItemChanged += new System.EventHandler(this.xnbgWorkFlowDetails_ItemChanged);
			// 
			// navBarItem41
			// 
			resources.ApplyResources(this.navBarItem41, "navBarItem41");
			this.navBarItem41.Name = "navBarItem41";
			this.navBarItem41.Visible = false;
			// 
			// nbiStartAssignWF
			// 
			resources.ApplyResources(this.nbiStartAssignWF, "nbiStartAssignWF");
			this.nbiStartAssignWF.Name = "nbiStartAssignWF";
			this.nbiStartAssignWF.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiStartAssignWF_LinkClicked);
			// 
			// nbiShowWF
			// 
			resources.ApplyResources(this.nbiShowWF, "nbiShowWF");
			this.nbiShowWF.Name = "nbiShowWF";
			this.nbiShowWF.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiShowWF_LinkClicked);
			// 
			// navBarItemTaskWorkflow
			// 
			resources.ApplyResources(this.navBarItemTaskWorkflow, "navBarItemTaskWorkflow");
			this.navBarItemTaskWorkflow.Name = "navBarItemTaskWorkflow";
			this.navBarItemTaskWorkflow.SmallImage = global::PartMasterUI.Properties.Resources.nbiAssignWFx_SmallImage;
			this.navBarItemTaskWorkflow.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemTaskWorkflow_LinkClicked);
			// 
			// nbiFlushWF
			// 
			resources.ApplyResources(this.nbiFlushWF, "nbiFlushWF");
			this.nbiFlushWF.Name = "nbiFlushWF";
			this.nbiFlushWF.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiFlushWF_LinkClicked);
			// 
			// nbiReassignResource
			// 
			resources.ApplyResources(this.nbiReassignResource, "nbiReassignResource");
			this.nbiReassignResource.Name = "nbiReassignResource";
			this.nbiReassignResource.SmallImage = global::PartMasterUI.Properties.Resources.nbiReassignUser3;
			this.nbiReassignResource.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiReassignResource_LinkClicked);
			// 
			// navBarItemRoute
			// 
			resources.ApplyResources(this.navBarItemRoute, "navBarItemRoute");
			this.navBarItemRoute.Name = "navBarItemRoute";
			this.navBarItemRoute.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemRoute_LinkClicked);
			// 
			// nbiForward
			// 
			resources.ApplyResources(this.nbiForward, "nbiForward");
			this.nbiForward.Name = "nbiForward";
			this.nbiForward.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiForward_LinkClicked);
			// 
			// xnbgAdvanceOperations
			// 
			resources.ApplyResources(this.xnbgAdvanceOperations, "xnbgAdvanceOperations");
			this.xnbgAdvanceOperations.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
			this.xnbgAdvanceOperations.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItem25),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItem24)});
			this.xnbgAdvanceOperations.Name = "xnbgAdvanceOperations";
			this.xnbgAdvanceOperations.Visible = false;
			// 
			// navBarItem25
			// 
			resources.ApplyResources(this.navBarItem25, "navBarItem25");
			this.navBarItem25.Name = "navBarItem25";
			this.navBarItem25.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItem25_LinkClicked);
			// 
			// navBarItem24
			// 
			resources.ApplyResources(this.navBarItem24, "navBarItem24");
			this.navBarItem24.Name = "navBarItem24";
			this.navBarItem24.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItem24_LinkClicked);
			// 
			// xnbgOthers
			// 
			resources.ApplyResources(this.xnbgOthers, "xnbgOthers");
			this.xnbgOthers.Expanded = true;
			this.xnbgOthers.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
			this.xnbgOthers.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiBulkImport),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiTemplateGen),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiPartAttributeImport),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiGenattributeTemplate)});
			this.xnbgOthers.Name = "xnbgOthers";
			this.xnbgOthers.ItemChanged += new System.EventHandler(this.xnbgOthers_ItemChanged);
			// 
			// nbiBulkImport
			// 
			resources.ApplyResources(this.nbiBulkImport, "nbiBulkImport");
			this.nbiBulkImport.Name = "nbiBulkImport";
			this.nbiBulkImport.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiBulkImport_LinkClicked);
			// 
			// nbiTemplateGen
			// 
			resources.ApplyResources(this.nbiTemplateGen, "nbiTemplateGen");
			this.nbiTemplateGen.Name = "nbiTemplateGen";
			this.nbiTemplateGen.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiTemplateGen_LinkClicked);
			// 
			// nbiPartAttributeImport
			// 
			resources.ApplyResources(this.nbiPartAttributeImport, "nbiPartAttributeImport");
			this.nbiPartAttributeImport.Name = "nbiPartAttributeImport";
			this.nbiPartAttributeImport.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiPartAttributeImport_LinkClicked);
			// 
			// nbiGenattributeTemplate
			// 
			resources.ApplyResources(this.nbiGenattributeTemplate, "nbiGenattributeTemplate");
			this.nbiGenattributeTemplate.Name = "nbiGenattributeTemplate";
			this.nbiGenattributeTemplate.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiGenattributeTemplate_LinkClicked);
			// 
			// xnbgImportExport
			// 
			resources.ApplyResources(this.xnbgImportExport, "xnbgImportExport");
			this.xnbgImportExport.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
			this.xnbgImportExport.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItem6),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItem7),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItem21),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItem22)});
			this.xnbgImportExport.Name = "xnbgImportExport";
			this.xnbgImportExport.Visible = false;
			// 
			// navBarItem6
			// 
			resources.ApplyResources(this.navBarItem6, "navBarItem6");
			this.navBarItem6.Name = "navBarItem6";
			// 
			// navBarItem7
			// 
			resources.ApplyResources(this.navBarItem7, "navBarItem7");
			this.navBarItem7.Name = "navBarItem7";
			// 
			// navBarItem21
			// 
			resources.ApplyResources(this.navBarItem21, "navBarItem21");
			this.navBarItem21.Name = "navBarItem21";
			// 
			// navBarItem22
			// 
			resources.ApplyResources(this.navBarItem22, "navBarItem22");
			this.navBarItem22.Name = "navBarItem22";
			// 
			// nbgViewOptions
			// 
			resources.ApplyResources(this.nbgViewOptions, "nbgViewOptions");
			this.nbgViewOptions.ControlContainer = this.navBarGroupControlContainer1;
			this.nbgViewOptions.Expanded = true;
			this.nbgViewOptions.GroupClientHeight = 80;
			this.nbgViewOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
			this.nbgViewOptions.Name = "nbgViewOptions";
			// 
			// nbgInformation
			// 
			resources.ApplyResources(this.nbgInformation, "nbgInformation");
			this.nbgInformation.Expanded = true;
			this.nbgInformation.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
			this.nbgInformation.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiHelp)});
			this.nbgInformation.Name = "nbgInformation";
			// 
			// nbiHelp
			// 
			resources.ApplyResources(this.nbiHelp, "nbiHelp");
			this.nbiHelp.Name = "nbiHelp";
			this.nbiHelp.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiHelp_LinkClicked);
			// 
			// navBarItem9
			// 
			resources.ApplyResources(this.navBarItem9, "navBarItem9");
			this.navBarItem9.Name = "navBarItem9";
			// 
			// navBarItem10
			// 
			resources.ApplyResources(this.navBarItem10, "navBarItem10");
			this.navBarItem10.Name = "navBarItem10";
			// 
			// navBarItem11
			// 
			resources.ApplyResources(this.navBarItem11, "navBarItem11");
			this.navBarItem11.Name = "navBarItem11";
			// 
			// navBarItem13
			// 
			resources.ApplyResources(this.navBarItem13, "navBarItem13");
			this.navBarItem13.Name = "navBarItem13";
			// 
			// navBarItem14
			// 
			resources.ApplyResources(this.navBarItem14, "navBarItem14");
			this.navBarItem14.Name = "navBarItem14";
			this.navBarItem14.SmallImage = global::PartMasterUI.Properties.Resources.Copy_out;
			// 
			// navBarItem15
			// 
			resources.ApplyResources(this.navBarItem15, "navBarItem15");
			this.navBarItem15.Name = "navBarItem15";
			// 
			// navBarItem18
			// 
			resources.ApplyResources(this.navBarItem18, "navBarItem18");
			this.navBarItem18.Name = "navBarItem18";
			// 
			// navBarItem2
			// 
			resources.ApplyResources(this.navBarItem2, "navBarItem2");
			this.navBarItem2.Name = "navBarItem2";
			// 
			// navBarItem26
			// 
			resources.ApplyResources(this.navBarItem26, "navBarItem26");
			this.navBarItem26.Name = "navBarItem26";
			this.navBarItem26.SmallImage = global::PartMasterUI.Properties.Resources.Delayed;
			// 
			// navBarItem27
			// 
			resources.ApplyResources(this.navBarItem27, "navBarItem27");
			this.navBarItem27.Name = "navBarItem27";
			this.navBarItem27.SmallImage = global::PartMasterUI.Properties.Resources.Document;
			// 
			// navBarItem29
			// 
			resources.ApplyResources(this.navBarItem29, "navBarItem29");
			this.navBarItem29.Name = "navBarItem29";
			this.navBarItem29.SmallImage = global::PartMasterUI.Properties.Resources.Toolbar;
			// 
			// navBarItem30
			// 
			resources.ApplyResources(this.navBarItem30, "navBarItem30");
			this.navBarItem30.Name = "navBarItem30";
			// 
			// navBarItem33
			// 
			resources.ApplyResources(this.navBarItem33, "navBarItem33");
			this.navBarItem33.Name = "navBarItem33";
			this.navBarItem33.SmallImage = global::PartMasterUI.Properties.Resources.Change_process;
			// 
			// navBarItem34
			// 
			resources.ApplyResources(this.navBarItem34, "navBarItem34");
			this.navBarItem34.Name = "navBarItem34";
			this.navBarItem34.Visible = false;
			// 
			// navBarItem35
			// 
			resources.ApplyResources(this.navBarItem35, "navBarItem35");
			this.navBarItem35.Name = "navBarItem35";
			this.navBarItem35.SmallImage = global::PartMasterUI.Properties.Resources.Print_request;
			// 
			// navBarItem36
			// 
			resources.ApplyResources(this.navBarItem36, "navBarItem36");
			this.navBarItem36.Name = "navBarItem36";
			this.navBarItem36.SmallImage = global::PartMasterUI.Properties.Resources.Scan_request;
			// 
			// navBarItem12
			// 
			resources.ApplyResources(this.navBarItem12, "navBarItem12");
			this.navBarItem12.Name = "navBarItem12";
			this.navBarItem12.Visible = false;
			// 
			// navBarItem40
			// 
			resources.ApplyResources(this.navBarItem40, "navBarItem40");
			this.navBarItem40.Name = "navBarItem40";
			// 
			// navBarItem8
			// 
			resources.ApplyResources(this.navBarItem8, "navBarItem8");
			this.navBarItem8.Name = "navBarItem8";
			// 
			// navBarItem19
			// 
			resources.ApplyResources(this.navBarItem19, "navBarItem19");
			this.navBarItem19.Name = "navBarItem19";
			// 
			// nbiGenarateAttributeTemplate
			// 
			resources.ApplyResources(this.nbiGenarateAttributeTemplate, "nbiGenarateAttributeTemplate");
			this.nbiGenarateAttributeTemplate.Name = "nbiGenarateAttributeTemplate";
			// 
			// navBarItem43
			// 
			resources.ApplyResources(this.navBarItem43, "navBarItem43");
			this.navBarItem43.Name = "navBarItem43";
			// 
			// navBarItem44
			// 
			resources.ApplyResources(this.navBarItem44, "navBarItem44");
			this.navBarItem44.LargeImage = global::PartMasterUI.Properties.Resources.CheckGrammarHS;
			this.navBarItem44.Name = "navBarItem44";
			// 
			// navBarItem3
			// 
			resources.ApplyResources(this.navBarItem3, "navBarItem3");
			this.navBarItem3.Name = "navBarItem3";
			// 
			// grdPartProperties
			// 
			resources.ApplyResources(this.grdPartProperties, "grdPartProperties");
			this.grdPartProperties.MainView = this.grdviewPart;
			this.grdPartProperties.Name = "grdPartProperties";
			this.grdPartProperties.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiButton,
            this.rpiCombo,
            this.rpiNumeric,
            this.rpiCheck,
            this.rpiDate,
            this.rpiText,
            this.rpiCmbYesNo,
            this.rpicboPublish});
			this.grdPartProperties.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdviewPart});
			// 
			// grdviewPart
			// 
			this.grdviewPart.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn8,
            this.gridColumn9,
            this.gridColumn10,
            this.gridColumn11,
            this.gridColumn12});
			this.grdviewPart.GridControl = this.grdPartProperties;
			this.grdviewPart.GroupCount = 1;
			resources.ApplyResources(this.grdviewPart, "grdviewPart");
			this.grdviewPart.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("grdviewPart.GroupSummary"))), resources.GetString("grdviewPart.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("grdviewPart.GroupSummary2"))), resources.GetString("grdviewPart.GroupSummary3"))});
			this.grdviewPart.Name = "grdviewPart";
			this.grdviewPart.OptionsView.ShowGroupPanel = false;
			this.grdviewPart.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn8, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.grdviewPart.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.grdviewPart_FocusedRowChanged);
			this.grdviewPart.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.grdviewPart_CellValueChanged);
			// 
			// gridColumn8
			// 
			resources.ApplyResources(this.gridColumn8, "gridColumn8");
			this.gridColumn8.FieldName = "GROUP_NAME";
			this.gridColumn8.Name = "gridColumn8";
			this.gridColumn8.OptionsColumn.AllowEdit = false;
			this.gridColumn8.OptionsColumn.AllowMove = false;
			this.gridColumn8.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gridColumn9
			// 
			resources.ApplyResources(this.gridColumn9, "gridColumn9");
			this.gridColumn9.FieldName = "FIELD_DESC";
			this.gridColumn9.Name = "gridColumn9";
			this.gridColumn9.OptionsColumn.AllowEdit = false;
			this.gridColumn9.OptionsColumn.AllowMove = false;
			this.gridColumn9.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn9.OptionsFilter.AllowAutoFilter = false;
			this.gridColumn9.OptionsFilter.AllowFilter = false;
			this.gridColumn9.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Like;
			// 
			// gridColumn10
			// 
			this.gridColumn10.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn10.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.gridColumn10, "gridColumn10");
			this.gridColumn10.FieldName = "VALUE";
			this.gridColumn10.Name = "gridColumn10";
			this.gridColumn10.OptionsColumn.AllowEdit = false;
			this.gridColumn10.OptionsColumn.AllowMove = false;
			this.gridColumn10.OptionsColumn.ShowInCustomizationForm = false;
			this.gridColumn10.OptionsFilter.AllowAutoFilter = false;
			this.gridColumn10.OptionsFilter.AllowFilter = false;
			// 
			// gridColumn11
			// 
			resources.ApplyResources(this.gridColumn11, "gridColumn11");
			this.gridColumn11.FieldName = "FIELD_NAME";
			this.gridColumn11.Name = "gridColumn11";
			this.gridColumn11.OptionsColumn.AllowEdit = false;
			this.gridColumn11.OptionsColumn.AllowMove = false;
			this.gridColumn11.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gridColumn12
			// 
			resources.ApplyResources(this.gridColumn12, "gridColumn12");
			this.gridColumn12.FieldName = "KEY_FIELD";
			this.gridColumn12.Name = "gridColumn12";
			this.gridColumn12.OptionsColumn.AllowMove = false;
			// 
			// rpiButton
			// 
			resources.ApplyResources(this.rpiButton, "rpiButton");
			this.rpiButton.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiButton.Buttons"))), resources.GetString("rpiButton.Buttons1"), ((int)(resources.GetObject("rpiButton.Buttons2"))), ((bool)(resources.GetObject("rpiButton.Buttons3"))), ((bool)(resources.GetObject("rpiButton.Buttons4"))), ((bool)(resources.GetObject("rpiButton.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiButton.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("rpiButton.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("rpiButton.Buttons8"), resources.GetObject("rpiButton.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiButton.Buttons10"))), ((bool)(resources.GetObject("rpiButton.Buttons11")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiButton.Buttons12"))), resources.GetString("rpiButton.Buttons13"), ((int)(resources.GetObject("rpiButton.Buttons14"))), ((bool)(resources.GetObject("rpiButton.Buttons15"))), ((bool)(resources.GetObject("rpiButton.Buttons16"))), ((bool)(resources.GetObject("rpiButton.Buttons17"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiButton.Buttons18"))), ((System.Drawing.Image)(resources.GetObject("rpiButton.Buttons19"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, resources.GetString("rpiButton.Buttons20"), resources.GetObject("rpiButton.Buttons21"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiButton.Buttons22"))), ((bool)(resources.GetObject("rpiButton.Buttons23"))))});
			this.rpiButton.Name = "rpiButton";
			this.rpiButton.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiButton_ButtonClick);
			// 
			// rpiCombo
			// 
			resources.ApplyResources(this.rpiCombo, "rpiCombo");
			this.rpiCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCombo.Buttons"))))});
			this.rpiCombo.DropDownRows = 50;
			this.rpiCombo.Name = "rpiCombo";
			this.rpiCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// rpiNumeric
			// 
			resources.ApplyResources(this.rpiNumeric, "rpiNumeric");
			this.rpiNumeric.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.rpiNumeric.IsFloatValue = false;
			this.rpiNumeric.Mask.EditMask = resources.GetString("rpiNumeric.Mask.EditMask");
			this.rpiNumeric.Name = "rpiNumeric";
			// 
			// rpiCheck
			// 
			this.rpiCheck.Name = "rpiCheck";
			// 
			// rpiDate
			// 
			resources.ApplyResources(this.rpiDate, "rpiDate");
			this.rpiDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiDate.Buttons"))))});
			this.rpiDate.Name = "rpiDate";
			this.rpiDate.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			// 
			// rpiText
			// 
			resources.ApplyResources(this.rpiText, "rpiText");
			this.rpiText.Name = "rpiText";
			// 
			// rpiCmbYesNo
			// 
			resources.ApplyResources(this.rpiCmbYesNo, "rpiCmbYesNo");
			this.rpiCmbYesNo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCmbYesNo.Buttons"))))});
			this.rpiCmbYesNo.Items.AddRange(new object[] {
            resources.GetString("rpiCmbYesNo.Items"),
            resources.GetString("rpiCmbYesNo.Items1")});
			this.rpiCmbYesNo.Name = "rpiCmbYesNo";
			this.rpiCmbYesNo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.rpiCmbYesNo.SelectedValueChanged += new System.EventHandler(this.rpiCmbYesNo_SelectedValueChanged);
			this.rpiCmbYesNo.Modified += new System.EventHandler(this.rpiCmbYesNo_Modified);
			this.rpiCmbYesNo.Validating += new System.ComponentModel.CancelEventHandler(this.rpiCmbYesNo_Validating);
			// 
			// rpicboPublish
			// 
			resources.ApplyResources(this.rpicboPublish, "rpicboPublish");
			this.rpicboPublish.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpicboPublish.Buttons"))))});
			this.rpicboPublish.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicboPublish.Items"), resources.GetObject("rpicboPublish.Items1"), ((int)(resources.GetObject("rpicboPublish.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicboPublish.Items3"), resources.GetObject("rpicboPublish.Items4"), ((int)(resources.GetObject("rpicboPublish.Items5"))))});
			this.rpicboPublish.Name = "rpicboPublish";
			// 
			// xtlPP
			// 
			this.xtlPP.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcPPName,
            this.tlcPPValue});
			resources.ApplyResources(this.xtlPP, "xtlPP");
			this.xtlPP.Name = "xtlPP";
			this.xtlPP.OptionsMenu.EnableColumnMenu = false;
			this.xtlPP.OptionsMenu.EnableFooterMenu = false;
			this.xtlPP.OptionsView.ShowFocusedFrame = false;
			this.xtlPP.OptionsView.ShowRoot = false;
			// 
			// tlcPPName
			// 
			resources.ApplyResources(this.tlcPPName, "tlcPPName");
			this.tlcPPName.FieldName = "Name";
			this.tlcPPName.Name = "tlcPPName";
			this.tlcPPName.OptionsColumn.AllowEdit = false;
			this.tlcPPName.OptionsColumn.AllowFocus = false;
			this.tlcPPName.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcPPName.OptionsColumn.ReadOnly = true;
			this.tlcPPName.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcPPValue
			// 
			resources.ApplyResources(this.tlcPPValue, "tlcPPValue");
			this.tlcPPValue.FieldName = "Value";
			this.tlcPPValue.Name = "tlcPPValue";
			this.tlcPPValue.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcPPValue.OptionsColumn.ReadOnly = true;
			this.tlcPPValue.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// pbLargeIcon
			// 
			this.pbLargeIcon.BackColor = System.Drawing.Color.CornflowerBlue;
			resources.ApplyResources(this.pbLargeIcon, "pbLargeIcon");
			this.pbLargeIcon.Name = "pbLargeIcon";
			this.pbLargeIcon.TabStop = false;
			// 
			// tpDoc
			// 
			this.tpDoc.Controls.Add(this.tableLayoutPanel3);
			this.tpDoc.Controls.Add(this.xtlDocs);
			resources.ApplyResources(this.tpDoc, "tpDoc");
			this.tpDoc.Name = "tpDoc";
			this.tpDoc.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel3
			// 
			resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
			this.tableLayoutPanel3.Controls.Add(this.splitContainer4, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.gcDocuments, 0, 1);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			// 
			// splitContainer4
			// 
			resources.ApplyResources(this.splitContainer4, "splitContainer4");
			this.splitContainer4.Name = "splitContainer4";
			// 
			// splitContainer4.Panel1
			// 
			this.splitContainer4.Panel1.Controls.Add(this.label7);
			// 
			// splitContainer4.Panel2
			// 
			this.splitContainer4.Panel2.Controls.Add(this.panel4);
			// 
			// label7
			// 
			this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			this.label7.Click += new System.EventHandler(this.label7_Click);
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.label8);
			this.panel4.Controls.Add(this.cboTF);
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.Name = "panel4";
			// 
			// label8
			// 
			this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// cboTF
			// 
			this.cboTF.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTF.FormattingEnabled = true;
			this.cboTF.Items.AddRange(new object[] {
            resources.GetString("cboTF.Items"),
            resources.GetString("cboTF.Items1"),
            resources.GetString("cboTF.Items2")});
			resources.ApplyResources(this.cboTF, "cboTF");
			this.cboTF.Name = "cboTF";
			this.cboTF.SelectedIndexChanged += new System.EventHandler(this.cboTF_SelectedIndexChanged);
			// 
			// xtlDocs
			// 
			this.xtlDocs.AllowDrop = true;
			this.xtlDocs.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.xtlDocs.Appearance.EvenRow.ForeColor = System.Drawing.Color.White;
			this.xtlDocs.Appearance.EvenRow.Options.UseBackColor = true;
			this.xtlDocs.Appearance.EvenRow.Options.UseForeColor = true;
			this.xtlDocs.Appearance.OddRow.BackColor = System.Drawing.Color.White;
			this.xtlDocs.Appearance.OddRow.Options.UseBackColor = true;
			this.xtlDocs.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn6,
            this.treeListColumn7,
            this.treeListColumn8,
            this.tlcStatus,
            this.treeListColumn10,
            this.treeListColumn9,
            this.treeListColumn14,
            this.treeListColumn16,
            this.treeListColumn15,
            this.treeListColumn17,
            this.treeListColumn18,
            this.tlcLinkedReferedDesc,
            this.treeListColumn20});
			this.xtlDocs.ContextMenuStrip = this.cmnuAD;
			resources.ApplyResources(this.xtlDocs, "xtlDocs");
			this.xtlDocs.Name = "xtlDocs";
			this.xtlDocs.OptionsMenu.EnableColumnMenu = false;
			this.xtlDocs.OptionsMenu.EnableFooterMenu = false;
			this.xtlDocs.OptionsSelection.MultiSelect = true;
			this.xtlDocs.OptionsView.AutoWidth = false;
			this.xtlDocs.OptionsView.ShowFocusedFrame = false;
			this.ttDoc.SetToolTip(this.xtlDocs, resources.GetString("xtlDocs.ToolTip"));
			this.xtlDocs.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.xtlDocs_MouseDoubleClick);
			// 
			// treeListColumn6
			// 
			resources.ApplyResources(this.treeListColumn6, "treeListColumn6");
			this.treeListColumn6.FieldName = "Type";
			this.treeListColumn6.Name = "treeListColumn6";
			this.treeListColumn6.OptionsColumn.AllowEdit = false;
			this.treeListColumn6.OptionsColumn.AllowFocus = false;
			this.treeListColumn6.OptionsColumn.AllowMove = false;
			this.treeListColumn6.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn6.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn7
			// 
			resources.ApplyResources(this.treeListColumn7, "treeListColumn7");
			this.treeListColumn7.FieldName = "Assoicated ID";
			this.treeListColumn7.Name = "treeListColumn7";
			this.treeListColumn7.OptionsColumn.AllowEdit = false;
			this.treeListColumn7.OptionsColumn.AllowFocus = false;
			this.treeListColumn7.OptionsColumn.AllowMove = false;
			this.treeListColumn7.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn7.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn8
			// 
			resources.ApplyResources(this.treeListColumn8, "treeListColumn8");
			this.treeListColumn8.FieldName = "Assoiation Type (Internal)";
			this.treeListColumn8.Name = "treeListColumn8";
			this.treeListColumn8.OptionsColumn.AllowEdit = false;
			this.treeListColumn8.OptionsColumn.AllowFocus = false;
			this.treeListColumn8.OptionsColumn.AllowMove = false;
			this.treeListColumn8.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn8.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcStatus
			// 
			resources.ApplyResources(this.tlcStatus, "tlcStatus");
			this.tlcStatus.ColumnEdit = this.repositoryItemImageComboBox1;
			this.tlcStatus.FieldName = "FILE_ICONS";
			this.tlcStatus.Name = "tlcStatus";
			this.tlcStatus.OptionsColumn.AllowEdit = false;
			this.tlcStatus.OptionsColumn.AllowFocus = false;
			this.tlcStatus.OptionsColumn.AllowMove = false;
			this.tlcStatus.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcStatus.OptionsColumn.ReadOnly = true;
			this.tlcStatus.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn10
			// 
			resources.ApplyResources(this.treeListColumn10, "treeListColumn10");
			this.treeListColumn10.FieldName = "Assoicated No";
			this.treeListColumn10.Name = "treeListColumn10";
			this.treeListColumn10.OptionsColumn.AllowEdit = false;
			this.treeListColumn10.OptionsColumn.AllowFocus = false;
			this.treeListColumn10.OptionsColumn.AllowMove = false;
			this.treeListColumn10.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn10.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn9
			// 
			resources.ApplyResources(this.treeListColumn9, "treeListColumn9");
			this.treeListColumn9.FieldName = "Description";
			this.treeListColumn9.Name = "treeListColumn9";
			this.treeListColumn9.OptionsColumn.AllowEdit = false;
			this.treeListColumn9.OptionsColumn.AllowFocus = false;
			this.treeListColumn9.OptionsColumn.AllowMove = false;
			this.treeListColumn9.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn9.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn14
			// 
			resources.ApplyResources(this.treeListColumn14, "treeListColumn14");
			this.treeListColumn14.FieldName = "SHEET_NO";
			this.treeListColumn14.Name = "treeListColumn14";
			this.treeListColumn14.OptionsColumn.AllowEdit = false;
			this.treeListColumn14.OptionsColumn.AllowMove = false;
			this.treeListColumn14.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn14.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn16
			// 
			resources.ApplyResources(this.treeListColumn16, "treeListColumn16");
			this.treeListColumn16.FieldName = "NO_OF_SHEETS";
			this.treeListColumn16.Name = "treeListColumn16";
			this.treeListColumn16.OptionsColumn.AllowMove = false;
			this.treeListColumn16.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn16.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn15
			// 
			resources.ApplyResources(this.treeListColumn15, "treeListColumn15");
			this.treeListColumn15.FieldName = "SHEET_SIZE";
			this.treeListColumn15.Name = "treeListColumn15";
			this.treeListColumn15.OptionsColumn.AllowEdit = false;
			this.treeListColumn15.OptionsColumn.AllowMove = false;
			this.treeListColumn15.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn15.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn17
			// 
			resources.ApplyResources(this.treeListColumn17, "treeListColumn17");
			this.treeListColumn17.FieldName = "Doc_Status";
			this.treeListColumn17.Name = "treeListColumn17";
			this.treeListColumn17.OptionsColumn.AllowEdit = false;
			this.treeListColumn17.OptionsColumn.AllowFocus = false;
			this.treeListColumn17.OptionsColumn.AllowMove = false;
			this.treeListColumn17.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn17.OptionsColumn.ReadOnly = true;
			this.treeListColumn17.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn18
			// 
			resources.ApplyResources(this.treeListColumn18, "treeListColumn18");
			this.treeListColumn18.FieldName = "User_rev_no";
			this.treeListColumn18.Name = "treeListColumn18";
			this.treeListColumn18.OptionsColumn.AllowEdit = false;
			this.treeListColumn18.OptionsColumn.AllowFocus = false;
			this.treeListColumn18.OptionsColumn.AllowMove = false;
			this.treeListColumn18.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn18.OptionsColumn.ReadOnly = true;
			this.treeListColumn18.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcLinkedReferedDesc
			// 
			resources.ApplyResources(this.tlcLinkedReferedDesc, "tlcLinkedReferedDesc");
			this.tlcLinkedReferedDesc.FieldName = "LINKED_REFERED_DESC";
			this.tlcLinkedReferedDesc.Name = "tlcLinkedReferedDesc";
			this.tlcLinkedReferedDesc.OptionsColumn.AllowEdit = false;
			this.tlcLinkedReferedDesc.OptionsColumn.AllowFocus = false;
			this.tlcLinkedReferedDesc.OptionsColumn.AllowMove = false;
			this.tlcLinkedReferedDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcLinkedReferedDesc.OptionsColumn.ReadOnly = true;
			this.tlcLinkedReferedDesc.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn20
			// 
			resources.ApplyResources(this.treeListColumn20, "treeListColumn20");
			this.treeListColumn20.FieldName = "treeListColumn20";
			this.treeListColumn20.Name = "treeListColumn20";
			// 
			// tpAssoParts
			// 
			this.tpAssoParts.Controls.Add(this.tableLayoutPanel2);
			resources.ApplyResources(this.tpAssoParts, "tpAssoParts");
			this.tpAssoParts.Name = "tpAssoParts";
			this.tpAssoParts.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.xtlAP, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.splitContainer3, 0, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// xtlAP
			// 
			this.xtlAP.AllowDrop = true;
			this.xtlAP.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.xtlAP.Appearance.EvenRow.ForeColor = System.Drawing.Color.White;
			this.xtlAP.Appearance.EvenRow.Options.UseBackColor = true;
			this.xtlAP.Appearance.EvenRow.Options.UseForeColor = true;
			this.xtlAP.Appearance.OddRow.BackColor = System.Drawing.Color.White;
			this.xtlAP.Appearance.OddRow.Options.UseBackColor = true;
			this.xtlAP.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcAt,
            this.tlcAID,
            this.tlcAtI,
            this.tlcPartNo,
            this.tlcPartDesc});
			this.xtlAP.ContextMenuStrip = this.cmnuAAP;
			resources.ApplyResources(this.xtlAP, "xtlAP");
			this.xtlAP.Name = "xtlAP";
			this.xtlAP.OptionsMenu.EnableColumnMenu = false;
			this.xtlAP.OptionsMenu.EnableFooterMenu = false;
			this.xtlAP.OptionsSelection.MultiSelect = true;
			this.xtlAP.OptionsView.ShowFocusedFrame = false;
			this.ttDoc.SetToolTip(this.xtlAP, resources.GetString("xtlAP.ToolTip"));
			// 
			// tlcAt
			// 
			resources.ApplyResources(this.tlcAt, "tlcAt");
			this.tlcAt.FieldName = "Type";
			this.tlcAt.Name = "tlcAt";
			this.tlcAt.OptionsColumn.AllowEdit = false;
			this.tlcAt.OptionsColumn.AllowFocus = false;
			this.tlcAt.OptionsColumn.AllowMove = false;
			this.tlcAt.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcAt.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcAID
			// 
			resources.ApplyResources(this.tlcAID, "tlcAID");
			this.tlcAID.FieldName = "Assoicated ID";
			this.tlcAID.Name = "tlcAID";
			this.tlcAID.OptionsColumn.AllowEdit = false;
			this.tlcAID.OptionsColumn.AllowFocus = false;
			this.tlcAID.OptionsColumn.AllowMove = false;
			this.tlcAID.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcAID.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcAtI
			// 
			resources.ApplyResources(this.tlcAtI, "tlcAtI");
			this.tlcAtI.FieldName = "Assoiation Type (Internal)";
			this.tlcAtI.Name = "tlcAtI";
			this.tlcAtI.OptionsColumn.AllowEdit = false;
			this.tlcAtI.OptionsColumn.AllowFocus = false;
			this.tlcAtI.OptionsColumn.AllowMove = false;
			this.tlcAtI.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcAtI.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcPartNo
			// 
			resources.ApplyResources(this.tlcPartNo, "tlcPartNo");
			this.tlcPartNo.FieldName = "Assoicated No";
			this.tlcPartNo.Name = "tlcPartNo";
			this.tlcPartNo.OptionsColumn.AllowEdit = false;
			this.tlcPartNo.OptionsColumn.AllowFocus = false;
			this.tlcPartNo.OptionsColumn.AllowMove = false;
			this.tlcPartNo.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcPartNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcPartDesc
			// 
			resources.ApplyResources(this.tlcPartDesc, "tlcPartDesc");
			this.tlcPartDesc.FieldName = "Description";
			this.tlcPartDesc.Name = "tlcPartDesc";
			this.tlcPartDesc.OptionsColumn.AllowEdit = false;
			this.tlcPartDesc.OptionsColumn.AllowFocus = false;
			this.tlcPartDesc.OptionsColumn.AllowMove = false;
			this.tlcPartDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcPartDesc.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// cmnuAAP
			// 
			this.cmnuAAP.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator2,
            this.tsmAddAP,
            this.tsmRemoveAP,
            this.toolStripSeparator1});
			this.cmnuAAP.Name = "cmnuRD";
			resources.ApplyResources(this.cmnuAAP, "cmnuAAP");
			this.cmnuAAP.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuAAP_Opening);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// tsmAddAP
			// 
			resources.ApplyResources(this.tsmAddAP, "tsmAddAP");
			this.tsmAddAP.Name = "tsmAddAP";
			this.tsmAddAP.Click += new System.EventHandler(this.tsmAddAP_Click);
			// 
			// tsmRemoveAP
			// 
			resources.ApplyResources(this.tsmRemoveAP, "tsmRemoveAP");
			this.tsmRemoveAP.Name = "tsmRemoveAP";
			this.tsmRemoveAP.Click += new System.EventHandler(this.tsmRemoveAP_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// splitContainer3
			// 
			resources.ApplyResources(this.splitContainer3, "splitContainer3");
			this.splitContainer3.Name = "splitContainer3";
			// 
			// splitContainer3.Panel1
			// 
			this.splitContainer3.Panel1.Controls.Add(this.label4);
			// 
			// splitContainer3.Panel2
			// 
			this.splitContainer3.Panel2.Controls.Add(this.panel3);
			// 
			// label4
			// 
			this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			this.label4.Click += new System.EventHandler(this.label4_Click);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.label5);
			this.panel3.Controls.Add(this.cboATF);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			// 
			// label5
			// 
			this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// cboATF
			// 
			this.cboATF.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboATF.FormattingEnabled = true;
			this.cboATF.Items.AddRange(new object[] {
            resources.GetString("cboATF.Items"),
            resources.GetString("cboATF.Items1"),
            resources.GetString("cboATF.Items2"),
            resources.GetString("cboATF.Items3")});
			resources.ApplyResources(this.cboATF, "cboATF");
			this.cboATF.Name = "cboATF";
			this.cboATF.SelectedIndexChanged += new System.EventHandler(this.cboATF_SelectedIndexChanged);
			// 
			// tpShape
			// 
			this.tpShape.Controls.Add(this.tableLayoutPanel4);
			resources.ApplyResources(this.tpShape, "tpShape");
			this.tpShape.Name = "tpShape";
			this.tpShape.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel4
			// 
			resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
			this.tableLayoutPanel4.Controls.Add(this.label11, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.grdConvFactor, 0, 3);
			this.tableLayoutPanel4.Controls.Add(this.label10, 0, 2);
			this.tableLayoutPanel4.Controls.Add(this.grdDimension, 0, 1);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// grdConvFactor
			// 
			resources.ApplyResources(this.grdConvFactor, "grdConvFactor");
			this.grdConvFactor.MainView = this.gridView4;
			this.grdConvFactor.Name = "grdConvFactor";
			this.grdConvFactor.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEdit2});
			this.grdConvFactor.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView4,
            this.gridView5});
			// 
			// gridView4
			// 
			this.gridView4.Appearance.GroupPanel.BackColor = System.Drawing.SystemColors.Control;
			this.gridView4.Appearance.GroupPanel.Options.UseBackColor = true;
			this.gridView4.Appearance.GroupRow.BackColor = System.Drawing.SystemColors.Window;
			this.gridView4.Appearance.GroupRow.Options.UseBackColor = true;
			this.gridView4.Appearance.HeaderPanel.BackColor = System.Drawing.SystemColors.Control;
			this.gridView4.Appearance.HeaderPanel.Options.UseBackColor = true;
			this.gridView4.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcInputUOM,
            this.gcCONID,
            this.gcCON_TYPE,
            this.gcCON_UOM,
            this.Formula,
            this.gcConversionFactor});
			this.gridView4.GridControl = this.grdConvFactor;
			resources.ApplyResources(this.gridView4, "gridView4");
			this.gridView4.Name = "gridView4";
			this.gridView4.OptionsBehavior.AllowIncrementalSearch = true;
			this.gridView4.OptionsCustomization.AllowGroup = false;
			this.gridView4.OptionsMenu.EnableColumnMenu = false;
			this.gridView4.OptionsMenu.EnableFooterMenu = false;
			this.gridView4.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView4.OptionsPrint.ExpandAllGroups = false;
			this.gridView4.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridView4.OptionsView.ShowGroupPanel = false;
			// 
			// gcInputUOM
			// 
			resources.ApplyResources(this.gcInputUOM, "gcInputUOM");
			this.gcInputUOM.FieldName = "INPUT_UOM";
			this.gcInputUOM.Name = "gcInputUOM";
			this.gcInputUOM.OptionsColumn.AllowEdit = false;
			this.gcInputUOM.OptionsColumn.AllowMove = false;
			// 
			// gcCONID
			// 
			resources.ApplyResources(this.gcCONID, "gcCONID");
			this.gcCONID.FieldName = "CON_ID";
			this.gcCONID.Name = "gcCONID";
			this.gcCONID.OptionsColumn.AllowEdit = false;
			this.gcCONID.OptionsColumn.AllowMove = false;
			// 
			// gcCON_TYPE
			// 
			resources.ApplyResources(this.gcCON_TYPE, "gcCON_TYPE");
			this.gcCON_TYPE.FieldName = "CON_TYPE";
			this.gcCON_TYPE.Name = "gcCON_TYPE";
			this.gcCON_TYPE.OptionsColumn.AllowEdit = false;
			this.gcCON_TYPE.OptionsColumn.AllowMove = false;
			// 
			// gcCON_UOM
			// 
			resources.ApplyResources(this.gcCON_UOM, "gcCON_UOM");
			this.gcCON_UOM.FieldName = "CON_UOM";
			this.gcCON_UOM.Name = "gcCON_UOM";
			this.gcCON_UOM.OptionsColumn.AllowEdit = false;
			this.gcCON_UOM.OptionsColumn.AllowMove = false;
			// 
			// Formula
			// 
			resources.ApplyResources(this.Formula, "Formula");
			this.Formula.FieldName = "CON_FORMULA";
			this.Formula.Name = "Formula";
			this.Formula.OptionsColumn.AllowEdit = false;
			this.Formula.OptionsColumn.AllowMove = false;
			// 
			// gcConversionFactor
			// 
			resources.ApplyResources(this.gcConversionFactor, "gcConversionFactor");
			this.gcConversionFactor.ColumnEdit = this.repositoryItemSpinEdit2;
			this.gcConversionFactor.FieldName = "CON_FACT";
			this.gcConversionFactor.Name = "gcConversionFactor";
			this.gcConversionFactor.OptionsColumn.AllowMove = false;
			// 
			// repositoryItemSpinEdit2
			// 
			resources.ApplyResources(this.repositoryItemSpinEdit2, "repositoryItemSpinEdit2");
			this.repositoryItemSpinEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";
			// 
			// gridView5
			// 
			this.gridView5.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn17,
            this.gridColumn18,
            this.gridColumn19,
            this.gridColumn20,
            this.gridColumn21,
            this.gridColumn22,
            this.gridColumn23});
			this.gridView5.GridControl = this.grdConvFactor;
			this.gridView5.Name = "gridView5";
			this.gridView5.OptionsFilter.AllowColumnMRUFilterList = false;
			this.gridView5.OptionsFilter.AllowMRUFilterList = false;
			this.gridView5.OptionsView.ShowGroupPanel = false;
			// 
			// gridColumn17
			// 
			resources.ApplyResources(this.gridColumn17, "gridColumn17");
			this.gridColumn17.FieldName = "FLD_IN";
			this.gridColumn17.Name = "gridColumn17";
			// 
			// gridColumn18
			// 
			resources.ApplyResources(this.gridColumn18, "gridColumn18");
			this.gridColumn18.FieldName = "FLD_PN";
			this.gridColumn18.Name = "gridColumn18";
			// 
			// gridColumn19
			// 
			resources.ApplyResources(this.gridColumn19, "gridColumn19");
			this.gridColumn19.FieldName = "FLD_GS";
			this.gridColumn19.Name = "gridColumn19";
			// 
			// gridColumn20
			// 
			resources.ApplyResources(this.gridColumn20, "gridColumn20");
			this.gridColumn20.FieldName = "FLD_PD";
			this.gridColumn20.Name = "gridColumn20";
			// 
			// gridColumn21
			// 
			resources.ApplyResources(this.gridColumn21, "gridColumn21");
			this.gridColumn21.FieldName = "FLD_GD";
			this.gridColumn21.Name = "gridColumn21";
			// 
			// gridColumn22
			// 
			resources.ApplyResources(this.gridColumn22, "gridColumn22");
			this.gridColumn22.FieldName = "FLD_QTY";
			this.gridColumn22.Name = "gridColumn22";
			// 
			// gridColumn23
			// 
			resources.ApplyResources(this.gridColumn23, "gridColumn23");
			this.gridColumn23.FieldName = "FLD_UOM";
			this.gridColumn23.Name = "gridColumn23";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// grdDimension
			// 
			resources.ApplyResources(this.grdDimension, "grdDimension");
			this.grdDimension.MainView = this.grvVariableItems;
			this.grdDimension.Name = "grdDimension";
			this.grdDimension.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riSpinEdit1});
			this.grdDimension.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvVariableItems});
			// 
			// grvVariableItems
			// 
			this.grvVariableItems.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcAttribute,
            this.gcValue,
            this.gcFieldName,
            this.gcMandatory});
			this.grvVariableItems.GridControl = this.grdDimension;
			this.grvVariableItems.Name = "grvVariableItems";
			this.grvVariableItems.OptionsCustomization.AllowColumnMoving = false;
			this.grvVariableItems.OptionsCustomization.AllowColumnResizing = false;
			this.grvVariableItems.OptionsCustomization.AllowFilter = false;
			this.grvVariableItems.OptionsCustomization.AllowGroup = false;
			this.grvVariableItems.OptionsCustomization.AllowSort = false;
			this.grvVariableItems.OptionsMenu.EnableColumnMenu = false;
			this.grvVariableItems.OptionsMenu.EnableFooterMenu = false;
			this.grvVariableItems.OptionsMenu.EnableGroupPanelMenu = false;
			this.grvVariableItems.OptionsView.ShowGroupPanel = false;
			// 
			// gcAttribute
			// 
			resources.ApplyResources(this.gcAttribute, "gcAttribute");
			this.gcAttribute.FieldName = "PROPERTY_NAME";
			this.gcAttribute.Name = "gcAttribute";
			this.gcAttribute.OptionsColumn.AllowEdit = false;
			this.gcAttribute.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gcAttribute.OptionsColumn.AllowMove = false;
			this.gcAttribute.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcValue
			// 
			resources.ApplyResources(this.gcValue, "gcValue");
			this.gcValue.ColumnEdit = this.riSpinEdit1;
			this.gcValue.FieldName = "COLUMN_VALUE";
			this.gcValue.Name = "gcValue";
			this.gcValue.OptionsColumn.AllowMove = false;
			this.gcValue.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// riSpinEdit1
			// 
			resources.ApplyResources(this.riSpinEdit1, "riSpinEdit1");
			this.riSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.riSpinEdit1.Name = "riSpinEdit1";
			this.riSpinEdit1.Leave += new System.EventHandler(this.riSpinEdit1_Leave);
			// 
			// gcFieldName
			// 
			resources.ApplyResources(this.gcFieldName, "gcFieldName");
			this.gcFieldName.FieldName = "FIELD_NAME";
			this.gcFieldName.Name = "gcFieldName";
			this.gcFieldName.OptionsColumn.AllowEdit = false;
			this.gcFieldName.OptionsColumn.AllowMove = false;
			this.gcFieldName.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcMandatory
			// 
			resources.ApplyResources(this.gcMandatory, "gcMandatory");
			this.gcMandatory.FieldName = "IS_MANDATORY";
			this.gcMandatory.Name = "gcMandatory";
			this.gcMandatory.OptionsColumn.AllowEdit = false;
			this.gcMandatory.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gcMandatory.OptionsColumn.AllowMove = false;
			this.gcMandatory.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.gcMandatory.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tpRH
			// 
			this.tpRH.Controls.Add(this.tableLayoutPanel5);
			resources.ApplyResources(this.tpRH, "tpRH");
			this.tpRH.Name = "tpRH";
			this.tpRH.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel5
			// 
			resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
			this.tableLayoutPanel5.Controls.Add(this.xtlObjects, 0, 3);
			this.tableLayoutPanel5.Controls.Add(this.label3, 0, 2);
			this.tableLayoutPanel5.Controls.Add(this.groupBox2, 0, 0);
			this.tableLayoutPanel5.Controls.Add(this.xtlPartMasterRev, 0, 1);
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			// 
			// xtlObjects
			// 
			this.xtlObjects.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcIDOCID,
            this.tlcLinkType,
            this.tlcDocumentNo,
            this.tlcDocumentDesc,
            this.tlcRevisionNumber,
            this.tlcSheetNo,
            this.tlcSheetSize});
			this.xtlObjects.ContextMenuStrip = this.cmnuOldRev;
			resources.ApplyResources(this.xtlObjects, "xtlObjects");
			this.xtlObjects.Name = "xtlObjects";
			this.xtlObjects.OptionsBehavior.Editable = false;
			this.xtlObjects.OptionsMenu.EnableColumnMenu = false;
			this.xtlObjects.OptionsMenu.EnableFooterMenu = false;
			this.xtlObjects.OptionsView.ShowFocusedFrame = false;
			this.xtlObjects.OptionsView.ShowRoot = false;
			// 
			// tlcIDOCID
			// 
			resources.ApplyResources(this.tlcIDOCID, "tlcIDOCID");
			this.tlcIDOCID.FieldName = "IDOC_ID";
			this.tlcIDOCID.Name = "tlcIDOCID";
			this.tlcIDOCID.OptionsColumn.AllowEdit = false;
			this.tlcIDOCID.OptionsColumn.AllowMove = false;
			this.tlcIDOCID.OptionsColumn.ReadOnly = true;
			// 
			// tlcLinkType
			// 
			resources.ApplyResources(this.tlcLinkType, "tlcLinkType");
			this.tlcLinkType.FieldName = "LINK_TYPE";
			this.tlcLinkType.Name = "tlcLinkType";
			this.tlcLinkType.OptionsColumn.AllowMove = false;
			// 
			// tlcDocumentNo
			// 
			resources.ApplyResources(this.tlcDocumentNo, "tlcDocumentNo");
			this.tlcDocumentNo.FieldName = "DOC_NO";
			this.tlcDocumentNo.Name = "tlcDocumentNo";
			this.tlcDocumentNo.OptionsColumn.AllowMove = false;
			// 
			// tlcDocumentDesc
			// 
			resources.ApplyResources(this.tlcDocumentDesc, "tlcDocumentDesc");
			this.tlcDocumentDesc.FieldName = "DOC_DESCRIPTION";
			this.tlcDocumentDesc.Name = "tlcDocumentDesc";
			this.tlcDocumentDesc.OptionsColumn.AllowMove = false;
			// 
			// tlcRevisionNumber
			// 
			resources.ApplyResources(this.tlcRevisionNumber, "tlcRevisionNumber");
			this.tlcRevisionNumber.FieldName = "REVISION_NO";
			this.tlcRevisionNumber.Name = "tlcRevisionNumber";
			this.tlcRevisionNumber.OptionsColumn.AllowMove = false;
			// 
			// tlcSheetNo
			// 
			resources.ApplyResources(this.tlcSheetNo, "tlcSheetNo");
			this.tlcSheetNo.FieldName = "SHEET_NO";
			this.tlcSheetNo.Name = "tlcSheetNo";
			this.tlcSheetNo.OptionsColumn.AllowMove = false;
			// 
			// tlcSheetSize
			// 
			resources.ApplyResources(this.tlcSheetSize, "tlcSheetSize");
			this.tlcSheetSize.FieldName = "SHEET_SIZE";
			this.tlcSheetSize.Name = "tlcSheetSize";
			this.tlcSheetSize.OptionsColumn.AllowMove = false;
			// 
			// cmnuOldRev
			// 
			this.cmnuOldRev.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmViewOldRev});
			this.cmnuOldRev.Name = "cmnuRD";
			resources.ApplyResources(this.cmnuOldRev, "cmnuOldRev");
			this.cmnuOldRev.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuOldRev_Opening);
			// 
			// tsmViewOldRev
			// 
			resources.ApplyResources(this.tsmViewOldRev, "tsmViewOldRev");
			this.tsmViewOldRev.Name = "tsmViewOldRev";
			this.tsmViewOldRev.Click += new System.EventHandler(this.tsmViewOldRev_Click);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.splitContainer5);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// splitContainer5
			// 
			resources.ApplyResources(this.splitContainer5, "splitContainer5");
			this.splitContainer5.Name = "splitContainer5";
			// 
			// splitContainer5.Panel1
			// 
			this.splitContainer5.Panel1.Controls.Add(this.panel5);
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.btnShow);
			this.panel5.Controls.Add(this.dtFrom);
			this.panel5.Controls.Add(this.label9);
			this.panel5.Controls.Add(this.btnExport);
			this.panel5.Controls.Add(this.dtTo);
			this.panel5.Controls.Add(this.label6);
			resources.ApplyResources(this.panel5, "panel5");
			this.panel5.Name = "panel5";
			// 
			// btnShow
			// 
			resources.ApplyResources(this.btnShow, "btnShow");
			this.btnShow.Name = "btnShow";
			this.btnShow.UseVisualStyleBackColor = true;
			this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
			// 
			// dtFrom
			// 
			this.dtFrom.Checked = false;
			this.dtFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			resources.ApplyResources(this.dtFrom, "dtFrom");
			this.dtFrom.Name = "dtFrom";
			this.dtFrom.ShowCheckBox = true;
			this.dtFrom.ValueChanged += new System.EventHandler(this.dtFrom_ValueChanged);
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// btnExport
			// 
			resources.ApplyResources(this.btnExport, "btnExport");
			this.btnExport.Name = "btnExport";
			this.btnExport.UseVisualStyleBackColor = true;
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// dtTo
			// 
			this.dtTo.Checked = false;
			this.dtTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			resources.ApplyResources(this.dtTo, "dtTo");
			this.dtTo.Name = "dtTo";
			this.dtTo.ShowCheckBox = true;
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// xtlPartMasterRev
			// 
			this.xtlPartMasterRev.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcIntRevisionNo,
            this.tlcRevisionNo,
            this.tlcRevisedBy,
            this.tlcRevisedOn,
            this.tlcEffectiveDate,
            this.tlcCRNumber,
            this.tlcChanges,
            this.tlcCNNumber});
			this.xtlPartMasterRev.ContextMenuStrip = this.mnuOldPart;
			resources.ApplyResources(this.xtlPartMasterRev, "xtlPartMasterRev");
			this.xtlPartMasterRev.Name = "xtlPartMasterRev";
			this.xtlPartMasterRev.OptionsBehavior.AutoMoveRowFocus = true;
			this.xtlPartMasterRev.OptionsBehavior.Editable = false;
			this.xtlPartMasterRev.OptionsMenu.EnableColumnMenu = false;
			this.xtlPartMasterRev.OptionsMenu.EnableFooterMenu = false;
			this.xtlPartMasterRev.OptionsView.ShowFocusedFrame = false;
			this.xtlPartMasterRev.OptionsView.ShowRoot = false;
			this.xtlPartMasterRev.Click += new System.EventHandler(this.xtlPartMasterRev_Click);
			// 
			// tlcIntRevisionNo
			// 
			resources.ApplyResources(this.tlcIntRevisionNo, "tlcIntRevisionNo");
			this.tlcIntRevisionNo.FieldName = "INT_REV_NO";
			this.tlcIntRevisionNo.Name = "tlcIntRevisionNo";
			this.tlcIntRevisionNo.OptionsColumn.AllowMove = false;
			// 
			// tlcRevisionNo
			// 
			resources.ApplyResources(this.tlcRevisionNo, "tlcRevisionNo");
			this.tlcRevisionNo.FieldName = "REVISION_NO";
			this.tlcRevisionNo.Name = "tlcRevisionNo";
			this.tlcRevisionNo.OptionsColumn.AllowMove = false;
			// 
			// tlcRevisedBy
			// 
			resources.ApplyResources(this.tlcRevisedBy, "tlcRevisedBy");
			this.tlcRevisedBy.FieldName = "REVISED_BY";
			this.tlcRevisedBy.Name = "tlcRevisedBy";
			this.tlcRevisedBy.OptionsColumn.AllowMove = false;
			// 
			// tlcRevisedOn
			// 
			resources.ApplyResources(this.tlcRevisedOn, "tlcRevisedOn");
			this.tlcRevisedOn.FieldName = "REVISED_ON";
			this.tlcRevisedOn.Name = "tlcRevisedOn";
			this.tlcRevisedOn.OptionsColumn.AllowMove = false;
			// 
			// tlcEffectiveDate
			// 
			resources.ApplyResources(this.tlcEffectiveDate, "tlcEffectiveDate");
			this.tlcEffectiveDate.FieldName = "EFFECTIVE_DATE";
			this.tlcEffectiveDate.Name = "tlcEffectiveDate";
			// 
			// tlcCRNumber
			// 
			resources.ApplyResources(this.tlcCRNumber, "tlcCRNumber");
			this.tlcCRNumber.FieldName = "CR_REF_NO";
			this.tlcCRNumber.Name = "tlcCRNumber";
			// 
			// tlcChanges
			// 
			resources.ApplyResources(this.tlcChanges, "tlcChanges");
			this.tlcChanges.FieldName = "CHANGES";
			this.tlcChanges.Name = "tlcChanges";
			// 
			// tlcCNNumber
			// 
			resources.ApplyResources(this.tlcCNNumber, "tlcCNNumber");
			this.tlcCNNumber.FieldName = "DCN_REF_NO";
			this.tlcCNNumber.Name = "tlcCNNumber";
			// 
			// mnuOldPart
			// 
			this.mnuOldPart.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmViewCR,
            this.tsmViewCN});
			this.mnuOldPart.Name = "cmnuRD";
			resources.ApplyResources(this.mnuOldPart, "mnuOldPart");
			this.mnuOldPart.Opening += new System.ComponentModel.CancelEventHandler(this.mnuOldPart_Opening);
			// 
			// tsmViewCR
			// 
			this.tsmViewCR.Name = "tsmViewCR";
			resources.ApplyResources(this.tsmViewCR, "tsmViewCR");
			this.tsmViewCR.Click += new System.EventHandler(this.tsmViewCR_Click);
			// 
			// tsmViewCN
			// 
			this.tsmViewCN.Name = "tsmViewCN";
			resources.ApplyResources(this.tsmViewCN, "tsmViewCN");
			this.tsmViewCN.Click += new System.EventHandler(this.tsmViewCN_Click);
			// 
			// tpPartUsedList
			// 
			this.tpPartUsedList.Controls.Add(this.tableLayoutPanel6);
			resources.ApplyResources(this.tpPartUsedList, "tpPartUsedList");
			this.tpPartUsedList.Name = "tpPartUsedList";
			this.tpPartUsedList.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel6
			// 
			resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
			this.tableLayoutPanel6.Controls.Add(this.splitContainer6, 0, 0);
			this.tableLayoutPanel6.Controls.Add(this.xtlPartUsedList, 0, 1);
			this.tableLayoutPanel6.Name = "tableLayoutPanel6";
			// 
			// splitContainer6
			// 
			resources.ApplyResources(this.splitContainer6, "splitContainer6");
			this.splitContainer6.Name = "splitContainer6";
			// 
			// splitContainer6.Panel1
			// 
			this.splitContainer6.Panel1.Controls.Add(this.label2);
			// 
			// splitContainer6.Panel2
			// 
			this.splitContainer6.Panel2.Controls.Add(this.panel2);
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.cboPUL);
			this.panel2.Controls.Add(this.label1);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// cboPUL
			// 
			this.cboPUL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPUL.FormattingEnabled = true;
			this.cboPUL.Items.AddRange(new object[] {
            resources.GetString("cboPUL.Items"),
            resources.GetString("cboPUL.Items1"),
            resources.GetString("cboPUL.Items2"),
            resources.GetString("cboPUL.Items3"),
            resources.GetString("cboPUL.Items4"),
            resources.GetString("cboPUL.Items5"),
            resources.GetString("cboPUL.Items6"),
            resources.GetString("cboPUL.Items7")});
			resources.ApplyResources(this.cboPUL, "cboPUL");
			this.cboPUL.Name = "cboPUL";
			this.cboPUL.SelectedIndexChanged += new System.EventHandler(this.cboPUL_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// xtlPartUsedList
			// 
			this.xtlPartUsedList.AllowDrop = true;
			this.xtlPartUsedList.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.xtlPartUsedList.Appearance.EvenRow.ForeColor = System.Drawing.Color.White;
			this.xtlPartUsedList.Appearance.EvenRow.Options.UseBackColor = true;
			this.xtlPartUsedList.Appearance.EvenRow.Options.UseForeColor = true;
			this.xtlPartUsedList.Appearance.OddRow.BackColor = System.Drawing.Color.White;
			this.xtlPartUsedList.Appearance.OddRow.Options.UseBackColor = true;
			this.xtlPartUsedList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn2,
            this.treeListColumn3,
            this.treeListColumn4,
            this.treeListColumn5,
            this.treeListColumn13,
            this.treeListColumn12,
            this.treeListColumn11,
            this.treeListColumn19,
            this.tlcQty,
            this.tlcUOM,
            this.tlcSINO,
            this.tlcSITYPE,
            this.tlcPartGenealogy,
            this.tlcPartType});
			this.xtlPartUsedList.ContextMenuStrip = this.cmnuBOMs;
			resources.ApplyResources(this.xtlPartUsedList, "xtlPartUsedList");
			this.xtlPartUsedList.Name = "xtlPartUsedList";
			this.xtlPartUsedList.OptionsBehavior.Editable = false;
			this.xtlPartUsedList.OptionsMenu.EnableColumnMenu = false;
			this.xtlPartUsedList.OptionsMenu.EnableFooterMenu = false;
			this.xtlPartUsedList.OptionsSelection.MultiSelect = true;
			this.xtlPartUsedList.OptionsView.ShowFocusedFrame = false;
			this.xtlPartUsedList.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.xtlPartUsedList_AfterExpand);
			this.xtlPartUsedList.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.xtlPartUsedList_AfterCollapse);
			this.xtlPartUsedList.SelectionChanged += new System.EventHandler(this.xtlPartUsedList_SelectionChanged);
			this.xtlPartUsedList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.xtlPartUsedList_MouseDoubleClick);
			// 
			// treeListColumn1
			// 
			this.treeListColumn1.FieldName = "Type";
			this.treeListColumn1.Name = "treeListColumn1";
			this.treeListColumn1.OptionsColumn.AllowEdit = false;
			this.treeListColumn1.OptionsColumn.AllowFocus = false;
			this.treeListColumn1.OptionsColumn.AllowMove = false;
			this.treeListColumn1.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn1.OptionsColumn.ShowInCustomizationForm = false;
			resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
			// 
			// treeListColumn2
			// 
			resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
			this.treeListColumn2.FieldName = "Assoicated ID";
			this.treeListColumn2.Name = "treeListColumn2";
			this.treeListColumn2.OptionsColumn.AllowEdit = false;
			this.treeListColumn2.OptionsColumn.AllowFocus = false;
			this.treeListColumn2.OptionsColumn.AllowMove = false;
			this.treeListColumn2.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn2.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn3
			// 
			resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
			this.treeListColumn3.FieldName = "Assoiation Type (Internal)";
			this.treeListColumn3.Name = "treeListColumn3";
			this.treeListColumn3.OptionsColumn.AllowEdit = false;
			this.treeListColumn3.OptionsColumn.AllowFocus = false;
			this.treeListColumn3.OptionsColumn.AllowMove = false;
			this.treeListColumn3.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn3.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn4
			// 
			resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
			this.treeListColumn4.FieldName = "Assoicated No";
			this.treeListColumn4.Name = "treeListColumn4";
			this.treeListColumn4.OptionsColumn.AllowEdit = false;
			this.treeListColumn4.OptionsColumn.AllowFocus = false;
			this.treeListColumn4.OptionsColumn.AllowMove = false;
			this.treeListColumn4.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn4.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn5
			// 
			resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
			this.treeListColumn5.FieldName = "Description";
			this.treeListColumn5.Name = "treeListColumn5";
			this.treeListColumn5.OptionsColumn.AllowEdit = false;
			this.treeListColumn5.OptionsColumn.AllowFocus = false;
			this.treeListColumn5.OptionsColumn.AllowMove = false;
			this.treeListColumn5.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn5.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn13
			// 
			resources.ApplyResources(this.treeListColumn13, "treeListColumn13");
			this.treeListColumn13.FieldName = "treeListColumn13";
			this.treeListColumn13.Name = "treeListColumn13";
			// 
			// treeListColumn12
			// 
			resources.ApplyResources(this.treeListColumn12, "treeListColumn12");
			this.treeListColumn12.FieldName = "treeListColumn12";
			this.treeListColumn12.Name = "treeListColumn12";
			// 
			// treeListColumn11
			// 
			resources.ApplyResources(this.treeListColumn11, "treeListColumn11");
			this.treeListColumn11.FieldName = "treeListColumn11";
			this.treeListColumn11.Name = "treeListColumn11";
			// 
			// treeListColumn19
			// 
			resources.ApplyResources(this.treeListColumn19, "treeListColumn19");
			this.treeListColumn19.FieldName = "treeListColumn19";
			this.treeListColumn19.Name = "treeListColumn19";
			// 
			// tlcQty
			// 
			resources.ApplyResources(this.tlcQty, "tlcQty");
			this.tlcQty.FieldName = "QTY";
			this.tlcQty.Name = "tlcQty";
			this.tlcQty.OptionsColumn.AllowEdit = false;
			this.tlcQty.OptionsColumn.ReadOnly = true;
			this.tlcQty.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcUOM
			// 
			resources.ApplyResources(this.tlcUOM, "tlcUOM");
			this.tlcUOM.FieldName = "UOM";
			this.tlcUOM.Name = "tlcUOM";
			this.tlcUOM.OptionsColumn.AllowEdit = false;
			this.tlcUOM.OptionsColumn.ReadOnly = true;
			this.tlcUOM.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcSINO
			// 
			resources.ApplyResources(this.tlcSINO, "tlcSINO");
			this.tlcSINO.FieldName = "SUB_ITEM_NO";
			this.tlcSINO.Name = "tlcSINO";
			this.tlcSINO.OptionsColumn.ReadOnly = true;
			this.tlcSINO.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcSITYPE
			// 
			resources.ApplyResources(this.tlcSITYPE, "tlcSITYPE");
			this.tlcSITYPE.FieldName = "SUB_ITEM_TYPE";
			this.tlcSITYPE.Name = "tlcSITYPE";
			// 
			// tlcPartGenealogy
			// 
			resources.ApplyResources(this.tlcPartGenealogy, "tlcPartGenealogy");
			this.tlcPartGenealogy.FieldName = "GENEALOGY_STRING";
			this.tlcPartGenealogy.Name = "tlcPartGenealogy";
			// 
			// tlcPartType
			// 
			resources.ApplyResources(this.tlcPartType, "tlcPartType");
			this.tlcPartType.FieldName = "PART_TYPE_DESC";
			this.tlcPartType.Name = "tlcPartType";
			// 
			// cmnuBOMs
			// 
			this.cmnuBOMs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator4,
            this.tsmShowDetails,
            this.toolStripSeparator5});
			this.cmnuBOMs.Name = "cmnuRD";
			resources.ApplyResources(this.cmnuBOMs, "cmnuBOMs");
			this.cmnuBOMs.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuBOMs_Opening);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			// 
			// tsmShowDetails
			// 
			resources.ApplyResources(this.tsmShowDetails, "tsmShowDetails");
			this.tsmShowDetails.Name = "tsmShowDetails";
			this.tsmShowDetails.Click += new System.EventHandler(this.tsmShowDetails_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			// 
			// rpiAttributeButton
			// 
			resources.ApplyResources(this.rpiAttributeButton, "rpiAttributeButton");
			this.rpiAttributeButton.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiAttributeButton.Buttons"))), resources.GetString("rpiAttributeButton.Buttons1"), ((int)(resources.GetObject("rpiAttributeButton.Buttons2"))), ((bool)(resources.GetObject("rpiAttributeButton.Buttons3"))), ((bool)(resources.GetObject("rpiAttributeButton.Buttons4"))), ((bool)(resources.GetObject("rpiAttributeButton.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiAttributeButton.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("rpiAttributeButton.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, resources.GetString("rpiAttributeButton.Buttons8"), resources.GetObject("rpiAttributeButton.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiAttributeButton.Buttons10"))), ((bool)(resources.GetObject("rpiAttributeButton.Buttons11")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiAttributeButton.Buttons12"))), resources.GetString("rpiAttributeButton.Buttons13"), ((int)(resources.GetObject("rpiAttributeButton.Buttons14"))), ((bool)(resources.GetObject("rpiAttributeButton.Buttons15"))), ((bool)(resources.GetObject("rpiAttributeButton.Buttons16"))), ((bool)(resources.GetObject("rpiAttributeButton.Buttons17"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiAttributeButton.Buttons18"))), ((System.Drawing.Image)(resources.GetObject("rpiAttributeButton.Buttons19"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject4, resources.GetString("rpiAttributeButton.Buttons20"), resources.GetObject("rpiAttributeButton.Buttons21"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiAttributeButton.Buttons22"))), ((bool)(resources.GetObject("rpiAttributeButton.Buttons23"))))});
			this.rpiAttributeButton.Name = "rpiAttributeButton";
			// 
			// imlINOUT
			// 
			this.imlINOUT.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			resources.ApplyResources(this.imlINOUT, "imlINOUT");
			this.imlINOUT.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnOKClose
			// 
			resources.ApplyResources(this.btnOKClose, "btnOKClose");
			this.btnOKClose.Name = "btnOKClose";
			this.btnOKClose.Click += new System.EventHandler(this.btnOKClose_Click);
			// 
			// btnExit
			// 
			this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnExit, "btnExit");
			this.btnExit.Name = "btnExit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// navBarGroup1
			// 
			this.navBarGroup1.Appearance.Options.UseImage = true;
			resources.ApplyResources(this.navBarGroup1, "navBarGroup1");
			this.navBarGroup1.Expanded = true;
			this.navBarGroup1.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItem44)});
			this.navBarGroup1.Name = "navBarGroup1";
			// 
			// btnExportToExcel
			// 
			resources.ApplyResources(this.btnExportToExcel, "btnExportToExcel");
			this.btnExportToExcel.Name = "btnExportToExcel";
			this.btnExportToExcel.Click += new System.EventHandler(this.btnExportToExcel_Click);
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.tcPartDetails, 0, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.splitContainer1);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.panel1);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnExit);
			this.panel1.Controls.Add(this.btnExportToExcel);
			this.panel1.Controls.Add(this.btnOKClose);
			this.panel1.Controls.Add(this.btnOK);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// tsbClose
			// 
			this.tsbClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tsbClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.tsbClose, "tsbClose");
			this.tsbClose.Name = "tsbClose";
			this.tsbClose.Click += new System.EventHandler(this.tsbClose_Click);
			// 
			// tsbRestore
			// 
			this.tsbRestore.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tsbRestore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.tsbRestore, "tsbRestore");
			this.tsbRestore.Name = "tsbRestore";
			this.tsbRestore.Click += new System.EventHandler(this.tsbRestore_Click);
			// 
			// tsbMinimize
			// 
			this.tsbMinimize.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tsbMinimize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.tsbMinimize, "tsbMinimize");
			this.tsbMinimize.Name = "tsbMinimize";
			this.tsbMinimize.Click += new System.EventHandler(this.tsbMinimize_Click);
			// 
			// toolStrip1
			// 
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbClose,
            this.tsbRestore,
            this.tsbMinimize});
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Name = "toolStrip1";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.tableLayoutPanel1);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "frmPartDetails";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPartDetails_FormClosing);
			this.Load += new System.EventHandler(this.frmPartDetails_Load);
			this.Resize += new System.EventHandler(this.frmPartDetails_Resize);
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvRefer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gcDocuments)).EndInit();
			this.cmnuAD.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gvLink)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ricboIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ricboGeno)).EndInit();
			this.tcPartDetails.ResumeLayout(false);
			this.tpPD.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
			this.splitContainer2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xnbPartDetails)).EndInit();
			this.xnbPartDetails.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdPartProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdviewPart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiNumeric)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiCheck)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiDate.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiDate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiCmbYesNo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpicboPublish)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtlPP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbLargeIcon)).EndInit();
			this.tpDoc.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			this.splitContainer4.Panel1.ResumeLayout(false);
			this.splitContainer4.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
			this.splitContainer4.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtlDocs)).EndInit();
			this.tpAssoParts.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtlAP)).EndInit();
			this.cmnuAAP.ResumeLayout(false);
			this.splitContainer3.Panel1.ResumeLayout(false);
			this.splitContainer3.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
			this.splitContainer3.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.tpShape.ResumeLayout(false);
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdConvFactor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdDimension)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grvVariableItems)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riSpinEdit1)).EndInit();
			this.tpRH.ResumeLayout(false);
			this.tableLayoutPanel5.ResumeLayout(false);
			this.tableLayoutPanel5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlObjects)).EndInit();
			this.cmnuOldRev.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.splitContainer5.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer5)).EndInit();
			this.splitContainer5.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.panel5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlPartMasterRev)).EndInit();
			this.mnuOldPart.ResumeLayout(false);
			this.tpPartUsedList.ResumeLayout(false);
			this.tableLayoutPanel6.ResumeLayout(false);
			this.splitContainer6.Panel1.ResumeLayout(false);
			this.splitContainer6.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer6)).EndInit();
			this.splitContainer6.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtlPartUsedList)).EndInit();
			this.cmnuBOMs.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rpiAttributeButton)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
