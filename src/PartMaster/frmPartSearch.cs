/*
 * Builds the part search form's controls (toolbar, criteria grids, results grid and tree lists)
 * and wires their events to the form's handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace PartMaster
{
    public partial class frmPartSearch : Form
    {

        #region FormInitializer
        /// <summary>
        /// Creates every control first and suspends layout before setting properties, then leaves
        /// the rest of the setup to the three later parts.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPartSearch));
            this.riicPartImage = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imlPartImge = new System.Windows.Forms.ImageList(this.components);
            this.riicAttachment = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imlIcons = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelSelectASerach = new System.Windows.Forms.ToolStripLabel();
            this.cboSearches = new System.Windows.Forms.ToolStripComboBox();
            this.tsbtnSearch = new System.Windows.Forms.ToolStripButton();
            this.btnSelect = new System.Windows.Forms.ToolStripButton();
            this.tsbtnSaveSearch = new System.Windows.Forms.ToolStripButton();
            this.tsView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsNormalSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.tsAdvancedSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbtnClear = new System.Windows.Forms.ToolStripButton();
            this.btnClose = new System.Windows.Forms.ToolStripButton();
            this.tsbtnStopSearch = new System.Windows.Forms.ToolStripButton();
            this.tsbClosePart = new System.Windows.Forms.ToolStripButton();
            this.tsnRestore = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel15 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer6 = new System.Windows.Forms.SplitContainer();
            this.panel16 = new System.Windows.Forms.Panel();
            this.txtSrcAutofill = new System.Windows.Forms.TextBox();
            this.txtPartNoAutofill = new System.Windows.Forms.TextBox();
            this.grdWrenchProperty = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcField = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riTxtEditPartNo = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.riTxtEditPartDesc = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.riTxtEditPartLongDesc = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.riBtnEditGenoKey = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riTxtEditRevNo = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.riBtnEditUOM = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riBtnEditSource = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riBtnEditPartType = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riCboEditStatus = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.riCboPlantCode = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.riCboExtendedStatus = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.richkEditUnderRev = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.richkEditDesignDriven = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.richkEditConfigurable = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.richkEditAppReq = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.richkEditCirRefReq = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.richkEditAssembly = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.richkEditWFReq = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.riBtnEditWFTeam = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riTxtEditOldPartNo = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.riDtEditEndOfLife = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riBtnEditCreatedBy = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riDtEditCreatedStart = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riDtEditCreatedEnd = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riBtnEditEditedBy = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riDtEditEditStart = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riDtEditEditEnd = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riBtnEditApprovedBy = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riDtEditApproveStart = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riDtEditApproveEnd = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riBtnEditRejectBy = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riDtEditRejectStart = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riDtEditRejectEnd = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riBtnEditReleasedBy = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riDtEditReleaseStart = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riDtEditReleaseEnd = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riBtnEditRevisedBy = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riDtEditRevisedStart = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riDtEditRevisedEnd = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riBtnEditObsolateBy = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riDtEditObsolateStart = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riDtEditObsolateEnd = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riBtnEditRevokedBy = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riDtEditRevokedStart = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riDtEditRevokedEnd = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riTxtEditCollbPartNo = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.riSpnEditCost = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.riBtnEditShape = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ribLinkDocNo = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.rbiRefDocNo = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riTxtEditManufacturerPartNo = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.riBtnEditVendor = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riTxtEditVendorRemarks = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.richkAssemblyDriven = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.RITEComboPersonalFolder = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.RITEBtnEditPersonalFolder = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.panel17 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel18 = new System.Windows.Forms.Panel();
            this.grdCustProperty = new DevExpress.XtraGrid.GridControl();
            this.CPgridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCPName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCPValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riTextValueGC = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gcCPDataType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCPDataWidth = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDataTypeExternal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcClassID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcClassDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCharID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riNumberEditGC = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.riTextEditGC = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.riDateEditGC = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.ribtnLov = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.panel19 = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.panel23 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.chkIncludePlantAttrib = new System.Windows.Forms.CheckBox();
            this.chkShowCustomView = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.nudMaxRecords = new System.Windows.Forms.NumericUpDown();
            this.panel21 = new System.Windows.Forms.Panel();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel22 = new System.Windows.Forms.Panel();
            this.pbWorkInProgress = new System.Windows.Forms.PictureBox();
            this.grdSR = new DevExpress.XtraGrid.GridControl();
            this.cmnuExp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmExport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUnformattedExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmRevise = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFasttrack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmViewBOM = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPartProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmBOMProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmCreateFrom = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCreateSpecial = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUpdateGenealogy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmViewProcessStructure = new System.Windows.Forms.ToolStripMenuItem();
            this.gridViewSR = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcPartID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartLongDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcProcessExists = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPlantDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcStatusInternal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartGenealogy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUOM = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSource = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcShape = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWorkFlow = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcManufacturerPartNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcClbtrPartNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCost = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOldPartNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEndOfLife = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIsUnderRev = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIsDesignDriven = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAssemblyDriven = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIsAssembly = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIsConfigurable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIsAppReqd = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIsCirRefReqd = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIsWFReqd = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReleasedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReleasedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcApprovedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcApprovedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLastEditedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLastEditedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRejectedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRejectedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevisedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevisedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcObsolatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcObsolatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevokedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevokedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcpartImage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLinkRefer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gdVendorName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcVendorRemarks = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcERPStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUnitWeight = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcERPStatusCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWeightUOM = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPlantCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.xtlSR = new DevExpress.XtraTreeList.TreeList();
            this.tlcPartID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRevNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartLongDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn40 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcProcessExists = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcUserRevNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcStatusInternal = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPlantDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartGenealogy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcUOM = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSource = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcShape = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWorkFlow = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcManufacturerPartNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcClbtrPartNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCost = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcOldPartNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcEndOfLife = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcIsUnderRev = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcIsDesignDriven = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcAssemblyDriven = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcIsAssembly = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcIsConfigurable = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcIsAppReqd = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcIsCirRefReqd = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcIsWFReqd = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCreatedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCreatedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcReleasedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcReleasedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcApprovedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcApprovedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLastEditedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLastEditedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRejectedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRejectedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRevisedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRevisedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcObsolatedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcObsolatedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRevokedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRevokedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartImage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.riictreeListPartImage = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.tlcLinkRefer = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.riictreeListLinkRefer = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.tlcHasLinkedDocs = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcHasReferedDocs = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcVendorName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcVendorRemarks = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcERPStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcUnitWeight = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcERPStatusCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWeightUOM = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPlantCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.treeList2 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn10 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn11 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn12 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn13 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn14 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn15 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn16 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn17 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn18 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn19 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn20 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn21 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn22 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn23 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn24 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn25 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn26 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn27 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemProgressBar2 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.treeListColumn28 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn29 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemImageComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.treeListColumn30 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn31 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn32 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn33 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn34 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn35 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn36 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn37 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn38 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn39 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.richkEditShowAllPlantsData = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.panel4 = new System.Windows.Forms.Panel();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.panel10 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.panel12 = new System.Windows.Forms.Panel();
            this.pnlSearchResult = new System.Windows.Forms.Panel();
            this.splitContainer5 = new System.Windows.Forms.SplitContainer();
            this.lnklblMoreDtls = new System.Windows.Forms.LinkLabel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.tlcDocumentID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn7 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLCCRevNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcOrderNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocumentGenealogy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocumentType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcFileName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcFileType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCheckoutBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCheckoutOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCheckoutPC = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCheckoutPath = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPercentage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.tlcSheetNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcIN_OUT = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.tlcDocumentBrand = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcAppReqCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcAssoicationStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn8 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn9 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWFCompletedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWfCompletedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panel14 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.ribPercentage = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.riicboStatus = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.riicPartImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicAttachment)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer6)).BeginInit();
            this.splitContainer6.Panel1.SuspendLayout();
            this.splitContainer6.Panel2.SuspendLayout();
            this.splitContainer6.SuspendLayout();
            this.panel16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdWrenchProperty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTxtEditPartNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTxtEditPartDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTxtEditPartLongDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnEditGenoKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTxtEditRevNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnEditUOM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnEditSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnEditPartType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCboEditStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCboPlantCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCboExtendedStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkEditUnderRev)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkEditDesignDriven)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkEditConfigurable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkEditAppReq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkEditCirRefReq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkEditAssembly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkEditWFReq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnEditWFTeam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTxtEditOldPartNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditEndOfLife)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditEndOfLife.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnEditCreatedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditCreatedStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditCreatedStart.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditCreatedEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditCreatedEnd.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnEditEditedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditEditStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditEditStart.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditEditEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditEditEnd.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnEditApprovedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditApproveStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditApproveStart.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditApproveEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditApproveEnd.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnEditRejectBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditRejectStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditRejectStart.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditRejectEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditRejectEnd.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnEditReleasedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditReleaseStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditReleaseStart.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditReleaseEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditReleaseEnd.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnEditRevisedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditRevisedStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditRevisedStart.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditRevisedEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditRevisedEnd.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnEditObsolateBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditObsolateStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditObsolateStart.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditObsolateEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditObsolateEnd.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnEditRevokedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditRevokedStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditRevokedStart.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditRevokedEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDtEditRevokedEnd.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTxtEditCollbPartNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSpnEditCost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnEditShape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribLinkDocNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbiRefDocNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTxtEditManufacturerPartNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnEditVendor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTxtEditVendorRemarks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkAssemblyDriven)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEComboPersonalFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEBtnEditPersonalFolder)).BeginInit();
            this.panel17.SuspendLayout();
            this.panel18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCustProperty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CPgridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTextValueGC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riNumberEditGC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTextEditGC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDateEditGC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDateEditGC.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribtnLov)).BeginInit();
            this.panel19.SuspendLayout();
            this.panel23.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxRecords)).BeginInit();
            this.panel21.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel22.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWorkInProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSR)).BeginInit();
            this.cmnuExp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlSR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riictreeListPartImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riictreeListLinkRefer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkEditShowAllPlantsData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel11.SuspendLayout();
            this.pnlSearchResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer5)).BeginInit();
            this.splitContainer5.Panel2.SuspendLayout();
            this.splitContainer5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribPercentage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicboStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // riicPartImage
            // 
            resources.ApplyResources(this.riicPartImage, "riicPartImage");
            this.riicPartImage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicPartImage.Buttons"))))});
            this.riicPartImage.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(((object)(resources.GetString("riicPartImage.Items"))), resources.GetObject("riicPartImage.Items1"), ((int)(resources.GetObject("riicPartImage.Items2"))))});
            this.riicPartImage.Name = "riicPartImage";
            this.riicPartImage.SmallImages = this.imlPartImge;
            // 
            // imlPartImge
            // 
            this.imlPartImge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlPartImge.ImageStream")));
            this.imlPartImge.TransparentColor = System.Drawing.Color.Transparent;
            this.imlPartImge.Images.SetKeyName(0, "part-16x16.png");
            // 
            // riicAttachment
            // 
            resources.ApplyResources(this.riicAttachment, "riicAttachment");
            this.riicAttachment.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicAttachment.Buttons"))))});
            this.riicAttachment.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(((object)(resources.GetString("riicAttachment.Items"))), resources.GetObject("riicAttachment.Items1"), ((int)(resources.GetObject("riicAttachment.Items2"))))});
            this.riicAttachment.Name = "riicAttachment";
            this.riicAttachment.SmallImages = this.imlIcons;
            // 
            // imlIcons
            // 
            this.imlIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIcons.ImageStream")));
            this.imlIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlIcons.Images.SetKeyName(0, "attachment-16x16.png");
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelSelectASerach,
            this.cboSearches,
            this.tsbtnSearch,
            this.btnSelect,
            this.tsbtnSaveSearch,
            this.tsView,
            this.tsbtnClear,
            this.btnClose,
            this.tsbtnStopSearch,
            this.tsbClosePart,
            this.tsnRestore,
            this.toolStripButton3,
            this.tsbHelp});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabStop = true;
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // toolStripLabelSelectASerach
            // 
            this.toolStripLabelSelectASerach.Name = "toolStripLabelSelectASerach";
            resources.ApplyResources(this.toolStripLabelSelectASerach, "toolStripLabelSelectASerach");
            // 
            // cboSearches
            // 
            this.cboSearches.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSearches.Name = "cboSearches";
            resources.ApplyResources(this.cboSearches, "cboSearches");
            this.cboSearches.SelectedIndexChanged += new System.EventHandler(this.cboSearches_SelectedIndexChanged);
            this.cboSearches.Click += new System.EventHandler(this.cboSearches_Click);
            // 
            // tsbtnSearch
            // 
            this.tsbtnSearch.Image = global::PartMasterUI.Properties.Resources.Search11;
            resources.ApplyResources(this.tsbtnSearch, "tsbtnSearch");
            this.tsbtnSearch.Name = "tsbtnSearch";
            this.tsbtnSearch.Click += new System.EventHandler(this.tsbtnSearch_Click);
            // 
            // btnSelect
            // 
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // tsbtnSaveSearch
            // 
            this.tsbtnSaveSearch.Image = global::PartMasterUI.Properties.Resources.DISK04;
            resources.ApplyResources(this.tsbtnSaveSearch, "tsbtnSaveSearch");
            this.tsbtnSaveSearch.Name = "tsbtnSaveSearch";
            this.tsbtnSaveSearch.Click += new System.EventHandler(this.tsbtnSaveSearch_Click);
            // 
            // tsView
            // 
            this.tsView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsNormalSearch,
            this.tsAdvancedSearch});
            resources.ApplyResources(this.tsView, "tsView");
            this.tsView.Name = "tsView";
            // 
            // tsNormalSearch
            // 
            resources.ApplyResources(this.tsNormalSearch, "tsNormalSearch");
            this.tsNormalSearch.Name = "tsNormalSearch";
            this.tsNormalSearch.Click += new System.EventHandler(this.tsNormalSearch_Click);
            // 
            // tsAdvancedSearch
            // 
            this.tsAdvancedSearch.Name = "tsAdvancedSearch";
            resources.ApplyResources(this.tsAdvancedSearch, "tsAdvancedSearch");
            this.tsAdvancedSearch.Click += new System.EventHandler(this.tsAdvancedSearch_Click);
            // 
            // tsbtnClear
            // 
            resources.ApplyResources(this.tsbtnClear, "tsbtnClear");
            this.tsbtnClear.Name = "tsbtnClear";
            this.tsbtnClear.Click += new System.EventHandler(this.tsbtnClear_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tsbtnStopSearch
            // 
            resources.ApplyResources(this.tsbtnStopSearch, "tsbtnStopSearch");
            this.tsbtnStopSearch.Name = "tsbtnStopSearch";
            this.tsbtnStopSearch.Click += new System.EventHandler(this.tsbtnStopSearch_Click);
            // 
            // tsbClosePart
            // 
            this.tsbClosePart.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbClosePart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbClosePart, "tsbClosePart");
            this.tsbClosePart.Name = "tsbClosePart";
            this.tsbClosePart.Click += new System.EventHandler(this.tsbClosePart_Click);
            // 
            // tsnRestore
            // 
            this.tsnRestore.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsnRestore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsnRestore, "tsnRestore");
            this.tsnRestore.Name = "tsnRestore";
            this.tsnRestore.Click += new System.EventHandler(this.tsnRestore_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel15);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel15
            // 
            this.panel15.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.panel15, "panel15");
            this.panel15.Name = "panel15";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer6);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel23);
            this.splitContainer1.Panel2.Controls.Add(this.panel21);
            // 
            // splitContainer6
            // 
            resources.ApplyResources(this.splitContainer6, "splitContainer6");
            this.splitContainer6.Name = "splitContainer6";
            // 
            // splitContainer6.Panel1
            // 
            this.splitContainer6.Panel1.Controls.Add(this.panel16);
            this.splitContainer6.Panel1.Controls.Add(this.panel17);
            // 
            // splitContainer6.Panel2
            // 
            this.splitContainer6.Panel2.Controls.Add(this.panel18);
            this.splitContainer6.Panel2.Controls.Add(this.panel19);
            // 
            // panel16
            // 
            this.panel16.Controls.Add(this.txtSrcAutofill);
            this.panel16.Controls.Add(this.txtPartNoAutofill);
            this.panel16.Controls.Add(this.grdWrenchProperty);
            resources.ApplyResources(this.panel16, "panel16");
            this.panel16.Name = "panel16";
            // 
            // txtSrcAutofill
            // 
            resources.ApplyResources(this.txtSrcAutofill, "txtSrcAutofill");
            this.txtSrcAutofill.Name = "txtSrcAutofill";
            this.txtSrcAutofill.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSrcAutofill_KeyDown);
            this.txtSrcAutofill.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSrcAutofill_KeyUp);
            this.txtSrcAutofill.MouseLeave += new System.EventHandler(this.txtSrcAutofill_MouseLeave);
            // 
            // txtPartNoAutofill
            // 
            resources.ApplyResources(this.txtPartNoAutofill, "txtPartNoAutofill");
            this.txtPartNoAutofill.Name = "txtPartNoAutofill";
            this.txtPartNoAutofill.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txtPartNoAutofill_MouseClick);
            this.txtPartNoAutofill.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPartNoAutofill_KeyDown);
            this.txtPartNoAutofill.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtPartNoAutofill_KeyUp);
            this.txtPartNoAutofill.MouseLeave += new System.EventHandler(this.txtPartNoAutofill_MouseLeave);
            // 
            // grdWrenchProperty
            // 
            resources.ApplyResources(this.grdWrenchProperty, "grdWrenchProperty");
            this.grdWrenchProperty.MainView = this.gridView1;
            this.grdWrenchProperty.Name = "grdWrenchProperty";
            this.grdWrenchProperty.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riTxtEditPartNo,
            this.riTxtEditPartDesc,
            this.riTxtEditPartLongDesc,
            this.riBtnEditGenoKey,
            this.riTxtEditRevNo,
            this.riBtnEditUOM,
            this.riBtnEditSource,
            this.riBtnEditPartType,
            this.riCboEditStatus,
            this.riCboPlantCode,
            this.riCboExtendedStatus,
            this.richkEditUnderRev,
            this.richkEditDesignDriven,
            this.richkEditConfigurable,
            this.richkEditAppReq,
            this.richkEditCirRefReq,
            this.richkEditAssembly,
            this.richkEditWFReq,
            this.riBtnEditWFTeam,
            this.riTxtEditOldPartNo,
            this.riDtEditEndOfLife,
            this.riBtnEditCreatedBy,
            this.riDtEditCreatedStart,
            this.riDtEditCreatedEnd,
            this.riBtnEditEditedBy,
            this.riDtEditEditStart,
            this.riDtEditEditEnd,
            this.riBtnEditApprovedBy,
            this.riDtEditApproveStart,
            this.riDtEditApproveEnd,
            this.riBtnEditRejectBy,
            this.riDtEditRejectStart,
            this.riDtEditRejectEnd,
            this.riBtnEditReleasedBy,
            this.riDtEditReleaseStart,
            this.riDtEditReleaseEnd,
            this.riBtnEditRevisedBy,
            this.riDtEditRevisedStart,
            this.riDtEditRevisedEnd,
            this.riBtnEditObsolateBy,
            this.riDtEditObsolateStart,
            this.riDtEditObsolateEnd,
            this.riBtnEditRevokedBy,
            this.riDtEditRevokedStart,
            this.riDtEditRevokedEnd,
            this.riTxtEditCollbPartNo,
            this.riSpnEditCost,
            this.riBtnEditShape,
            this.ribLinkDocNo,
            this.rbiRefDocNo,
            this.riTxtEditManufacturerPartNo,
            this.riBtnEditVendor,
            this.riTxtEditVendorRemarks,
            this.richkAssemblyDriven,
            this.RITEComboPersonalFolder,
            this.RITEBtnEditPersonalFolder});
            this.grdWrenchProperty.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcName,
            this.gcField,
            this.gcValue});
            this.gridView1.GridControl = this.grdWrenchProperty;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanged);
            // 
            // gcName
            // 
            resources.ApplyResources(this.gcName, "gcName");
            this.gcName.FieldName = "NAME";
            this.gcName.Name = "gcName";
            this.gcName.OptionsColumn.AllowEdit = false;
            this.gcName.OptionsColumn.AllowFocus = false;
            this.gcName.OptionsColumn.AllowIncrementalSearch = false;
            this.gcName.OptionsColumn.AllowMove = false;
            this.gcName.OptionsColumn.ShowInCustomizationForm = false;
            this.gcName.OptionsFilter.AllowAutoFilter = false;
            this.gcName.OptionsFilter.AllowFilter = false;
            // 
            // gcField
            // 
            resources.ApplyResources(this.gcField, "gcField");
            this.gcField.FieldName = "FIELD";
            this.gcField.Name = "gcField";
            this.gcField.OptionsColumn.AllowEdit = false;
            this.gcField.OptionsColumn.AllowFocus = false;
            this.gcField.OptionsColumn.AllowIncrementalSearch = false;
            this.gcField.OptionsColumn.AllowMove = false;
            this.gcField.OptionsColumn.ShowInCustomizationForm = false;
            this.gcField.OptionsFilter.AllowAutoFilter = false;
            this.gcField.OptionsFilter.AllowFilter = false;
            // 
            // gcValue
            // 
            resources.ApplyResources(this.gcValue, "gcValue");
            this.gcValue.FieldName = "VALUE";
            this.gcValue.Name = "gcValue";
            this.gcValue.OptionsColumn.AllowIncrementalSearch = false;
            this.gcValue.OptionsColumn.AllowMove = false;
            this.gcValue.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcValue.OptionsColumn.ShowInCustomizationForm = false;
            this.gcValue.OptionsFilter.AllowAutoFilter = false;
            this.gcValue.OptionsFilter.AllowFilter = false;
            // 
            // riTxtEditPartNo
            // 
            resources.ApplyResources(this.riTxtEditPartNo, "riTxtEditPartNo");
            this.riTxtEditPartNo.MaxLength = 50;
            this.riTxtEditPartNo.Name = "riTxtEditPartNo";
            this.riTxtEditPartNo.Enter += new System.EventHandler(this.riTxtEditPartNo_Enter);
            this.riTxtEditPartNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riTxtEditPartNo_KeyDown);
            // 
            // riTxtEditPartDesc
            // 
            resources.ApplyResources(this.riTxtEditPartDesc, "riTxtEditPartDesc");
            this.riTxtEditPartDesc.MaxLength = 240;
            this.riTxtEditPartDesc.Name = "riTxtEditPartDesc";
            this.riTxtEditPartDesc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riTxtEditPartDesc_KeyDown);
            // 
            // riTxtEditPartLongDesc
            // 
            this.riTxtEditPartLongDesc.AllowFocused = false;
            resources.ApplyResources(this.riTxtEditPartLongDesc, "riTxtEditPartLongDesc");
            this.riTxtEditPartLongDesc.MaxLength = 200;
            this.riTxtEditPartLongDesc.Name = "riTxtEditPartLongDesc";
            this.riTxtEditPartLongDesc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riTxtEditPartLongDesc_KeyDown);
            // 
            // riBtnEditGenoKey
            // 
            resources.ApplyResources(this.riBtnEditGenoKey, "riBtnEditGenoKey");
            this.riBtnEditGenoKey.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riBtnEditGenoKey.Name = "riBtnEditGenoKey";
            this.riBtnEditGenoKey.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riBtnEditGenoKey_ButtonClick);
            this.riBtnEditGenoKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riBtnEditGenoKey_KeyDown);
            // 
            // riTxtEditRevNo
            // 
            resources.ApplyResources(this.riTxtEditRevNo, "riTxtEditRevNo");
            this.riTxtEditRevNo.Name = "riTxtEditRevNo";
            this.riTxtEditRevNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riTxtEditRevNo_KeyDown);
            // 
            // riBtnEditUOM
            // 
            resources.ApplyResources(this.riBtnEditUOM, "riBtnEditUOM");
            this.riBtnEditUOM.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riBtnEditUOM.Name = "riBtnEditUOM";
            this.riBtnEditUOM.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riBtnEditUOM_ButtonClick);
            this.riBtnEditUOM.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riBtnEditUOM_KeyDown);
            // 
            // riBtnEditSource
            // 
            resources.ApplyResources(this.riBtnEditSource, "riBtnEditSource");
            this.riBtnEditSource.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riBtnEditSource.Name = "riBtnEditSource";
            this.riBtnEditSource.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riBtnEditSource_ButtonClick);
            this.riBtnEditSource.Enter += new System.EventHandler(this.riBtnEditSource_Enter);
            this.riBtnEditSource.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riBtnEditSource_KeyDown);
            // 
            // riBtnEditPartType
            // 
            resources.ApplyResources(this.riBtnEditPartType, "riBtnEditPartType");
            this.riBtnEditPartType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riBtnEditPartType.Name = "riBtnEditPartType";
            this.riBtnEditPartType.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riBtnEditPartType_ButtonClick);
            this.riBtnEditPartType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riBtnEditPartType_KeyDown);
            // 
            // riCboEditStatus
            // 
            resources.ApplyResources(this.riCboEditStatus, "riCboEditStatus");
            this.riCboEditStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riCboEditStatus.Buttons"))))});
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
        }
        #endregion
    }
}
