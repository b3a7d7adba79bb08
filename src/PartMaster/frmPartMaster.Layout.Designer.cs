namespace PartMaster
{
    partial class frmPartMaster
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPartMaster));
            DevExpress.XtraGrid.StyleFormatCondition gvPartproperties_FormatConditionRuleValue1 = new DevExpress.XtraGrid.StyleFormatCondition();
            this.gcDefaultValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cmnuAD = new System.Windows.Forms.ContextMenuStrip();
            this.tsmDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmAddAD = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRemoveAD = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCopyAD = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmViewAd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmcheckIn = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmcheckOut = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUndoCheckOut = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPrintRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmScanRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.cmnuAAP = new System.Windows.Forms.ContextMenuStrip();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmAddAP = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRemoveAP = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.ttDoc = new System.Windows.Forms.ToolTip();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label21 = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.nbcGeneology = new DevExpress.XtraNavBar.NavBarControl();
            this.nbgOptions = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupControlContainer1 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.nbcOptions = new DevExpress.XtraNavBar.NavBarControl();
            this.nbgAdvncdOptions = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiPersonilizeView = new DevExpress.XtraNavBar.NavBarItem();
            this.navViewOptions = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.nbgPartOptions = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiSource = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiShape = new DevExpress.XtraNavBar.NavBarItem();
            this.nbgPartPropertyView = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupControlContainer4 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.cmbFilterGenealogy = new System.Windows.Forms.ComboBox();
            this.xtlGenealogy = new DevExpress.XtraTreeList.TreeList();
            this.tlcGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcParentgenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlclevelNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlclevelcode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcleveldesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcIshidden = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSelectItem = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.nbgGenealogyOptions = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbcPartProperties = new DevExpress.XtraNavBar.NavBarControl();
            this.nbgPartProperties = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupControlContainer2 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.grpbxPartprop = new System.Windows.Forms.GroupBox();
            this.gcPartProperties = new DevExpress.XtraGrid.GridControl();
            this.gvPartproperties = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcPartProperty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcGrpDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartFieldName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcKeyField = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMandatory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.rpiDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.rpiComboEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.rpiSpinEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.rpiButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.lblLevel = new System.Windows.Forms.Label();
            this.navBarGroupControlContainer3 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.pnlWorkflowOPtions = new System.Windows.Forms.Panel();
            this.chkStartWorkFlow = new System.Windows.Forms.CheckBox();
            this.lblGuidedAssign = new System.Windows.Forms.LinkLabel();
            this.nbgWorkflowOptions = new DevExpress.XtraNavBar.NavBarGroup();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOkSave = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.imageList16 = new System.Windows.Forms.ImageList();
            this.cmnuAD.SuspendLayout();
            this.cmnuAAP.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbcGeneology)).BeginInit();
            this.nbcGeneology.SuspendLayout();
            this.navBarGroupControlContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbcOptions)).BeginInit();
            this.nbcOptions.SuspendLayout();
            this.navBarGroupControlContainer4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlGenealogy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbcPartProperties)).BeginInit();
            this.nbcPartProperties.SuspendLayout();
            this.navBarGroupControlContainer2.SuspendLayout();
            this.grpbxPartprop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcPartProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPartproperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateEdit.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSpinEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiButtonEdit)).BeginInit();
            this.navBarGroupControlContainer3.SuspendLayout();
            this.pnlWorkflowOPtions.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // gcDefaultValue
            // 
            this.gcDefaultValue.AppearanceCell.Options.UseTextOptions = true;
            this.gcDefaultValue.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gcDefaultValue, "gcDefaultValue");
            this.gcDefaultValue.FieldName = "DEFAULT_VALUE";
            this.gcDefaultValue.Name = "gcDefaultValue";
            // 
            // cmnuAD
            // 
            this.cmnuAD.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmDetails,
            this.toolStripSeparator3,
            this.tsmAddAD,
            this.tsmRemoveAD,
            this.tsmCopyAD,
            this.tsmViewAd,
            this.tsmcheckIn,
            this.tsmcheckOut,
            this.tsmUndoCheckOut,
            this.tsmPrintRequest,
            this.tsmScanRequest});
            this.cmnuAD.Name = "cmnuRD";
            resources.ApplyResources(this.cmnuAD, "cmnuAD");
            // 
            // tsmDetails
            // 
            resources.ApplyResources(this.tsmDetails, "tsmDetails");
            this.tsmDetails.Name = "tsmDetails";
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
            // 
            // tsmRemoveAD
            // 
            resources.ApplyResources(this.tsmRemoveAD, "tsmRemoveAD");
            this.tsmRemoveAD.Name = "tsmRemoveAD";
            // 
            // tsmCopyAD
            // 
            resources.ApplyResources(this.tsmCopyAD, "tsmCopyAD");
            this.tsmCopyAD.Name = "tsmCopyAD";
            // 
            // tsmViewAd
            // 
            resources.ApplyResources(this.tsmViewAd, "tsmViewAd");
            this.tsmViewAd.Name = "tsmViewAd";
            // 
            // tsmcheckIn
            // 
            resources.ApplyResources(this.tsmcheckIn, "tsmcheckIn");
            this.tsmcheckIn.Name = "tsmcheckIn";
            // 
            // tsmcheckOut
            // 
            resources.ApplyResources(this.tsmcheckOut, "tsmcheckOut");
            this.tsmcheckOut.Name = "tsmcheckOut";
            // 
            // tsmUndoCheckOut
            // 
            resources.ApplyResources(this.tsmUndoCheckOut, "tsmUndoCheckOut");
            this.tsmUndoCheckOut.Name = "tsmUndoCheckOut";
            // 
            // tsmPrintRequest
            // 
            resources.ApplyResources(this.tsmPrintRequest, "tsmPrintRequest");
            this.tsmPrintRequest.Name = "tsmPrintRequest";
            // 
            // tsmScanRequest
            // 
            resources.ApplyResources(this.tsmScanRequest, "tsmScanRequest");
            this.tsmScanRequest.Name = "tsmScanRequest";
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
            // 
            // tsmRemoveAP
            // 
            resources.ApplyResources(this.tsmRemoveAP, "tsmRemoveAP");
            this.tsmRemoveAP.Name = "tsmRemoveAP";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tableLayoutPanel7
            // 
            resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
            this.tableLayoutPanel7.Controls.Add(this.pictureBox4, 0, 0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            // 
            // pictureBox4
            // 
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            // 
            // panel6
            // 
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label21, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // nbcGeneology
            // 
            this.nbcGeneology.ActiveGroup = this.nbgOptions;
            this.nbcGeneology.ContentButtonHint = null;
            this.nbcGeneology.Controls.Add(this.navBarGroupControlContainer1);
            this.nbcGeneology.Controls.Add(this.navBarGroupControlContainer4);
            this.nbcGeneology.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.nbgGenealogyOptions,
            this.nbgOptions});
            resources.ApplyResources(this.nbcGeneology, "nbcGeneology");
            this.nbcGeneology.Name = "nbcGeneology";
            this.nbcGeneology.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth1")));
            this.nbcGeneology.OptionsNavPane.ShowOverflowPanel = false;
            this.nbcGeneology.View = new DevExpress.XtraNavBar.ViewInfo.NavigationPaneViewInfoRegistrator();
            // 
            // nbgOptions
            // 
            resources.ApplyResources(this.nbgOptions, "nbgOptions");
            this.nbgOptions.ControlContainer = this.navBarGroupControlContainer1;
            this.nbgOptions.Expanded = true;
            this.nbgOptions.GroupClientHeight = 80;
            this.nbgOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbgOptions.Name = "nbgOptions";
            // 
            // navBarGroupControlContainer1
            // 
            this.navBarGroupControlContainer1.Controls.Add(this.nbcOptions);
            this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
            resources.ApplyResources(this.navBarGroupControlContainer1, "navBarGroupControlContainer1");
            // 
            // nbcOptions
            // 
            this.nbcOptions.ActiveGroup = this.nbgAdvncdOptions;
            this.nbcOptions.ContentButtonHint = null;
            this.nbcOptions.Controls.Add(this.navViewOptions);
            resources.ApplyResources(this.nbcOptions, "nbcOptions");
            this.nbcOptions.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.nbgPartOptions,
            this.nbgPartPropertyView,
            this.nbgAdvncdOptions});
            this.nbcOptions.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.nbiSource,
            this.nbiShape,
            this.nbiPersonilizeView});
            this.nbcOptions.Name = "nbcOptions";
            this.nbcOptions.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            this.nbcOptions.View = new DevExpress.XtraNavBar.ViewInfo.AdvExplorerBarViewInfoRegistrator();
            // 
            // nbgAdvncdOptions
            // 
            resources.ApplyResources(this.nbgAdvncdOptions, "nbgAdvncdOptions");
            this.nbgAdvncdOptions.Expanded = true;
            this.nbgAdvncdOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.nbgAdvncdOptions.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiPersonilizeView)});
            this.nbgAdvncdOptions.Name = "nbgAdvncdOptions";
            // 
            // nbiPersonilizeView
            // 
            resources.ApplyResources(this.nbiPersonilizeView, "nbiPersonilizeView");
            this.nbiPersonilizeView.Name = "nbiPersonilizeView";
            this.nbiPersonilizeView.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiPersonilizeView_LinkClicked);
            // 
            // navViewOptions
            // 
            this.navViewOptions.Name = "navViewOptions";
            resources.ApplyResources(this.navViewOptions, "navViewOptions");
            // 
            // nbgPartOptions
            // 
            resources.ApplyResources(this.nbgPartOptions, "nbgPartOptions");
            this.nbgPartOptions.Expanded = true;
            this.nbgPartOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.nbgPartOptions.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSource),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiShape)});
            this.nbgPartOptions.Name = "nbgPartOptions";
            // 
            // nbiSource
            // 
            resources.ApplyResources(this.nbiSource, "nbiSource");
            this.nbiSource.Name = "nbiSource";
            this.nbiSource.SmallImage = global::PartMasterUI.Properties.Resources.Group2;
            this.nbiSource.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSource_LinkClicked);
            // 
            // nbiShape
            // 
            resources.ApplyResources(this.nbiShape, "nbiShape");
            this.nbiShape.Name = "nbiShape";
            this.nbiShape.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiShape_LinkClicked);
            // 
            // nbgPartPropertyView
            // 
            resources.ApplyResources(this.nbgPartPropertyView, "nbgPartPropertyView");
            this.nbgPartPropertyView.ControlContainer = this.navViewOptions;
            this.nbgPartPropertyView.Expanded = true;
            this.nbgPartPropertyView.GroupClientHeight = 80;
            this.nbgPartPropertyView.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbgPartPropertyView.Name = "nbgPartPropertyView";
            // 
            // navBarGroupControlContainer4
            // 
            this.navBarGroupControlContainer4.Controls.Add(this.splitContainer1);
            this.navBarGroupControlContainer4.Name = "navBarGroupControlContainer4";
            resources.ApplyResources(this.navBarGroupControlContainer4, "navBarGroupControlContainer4");
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.cmbFilterGenealogy);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.xtlGenealogy);
            // 
            // cmbFilterGenealogy
            // 
            this.cmbFilterGenealogy.FormattingEnabled = true;
            resources.ApplyResources(this.cmbFilterGenealogy, "cmbFilterGenealogy");
            this.cmbFilterGenealogy.Name = "cmbFilterGenealogy";
            this.cmbFilterGenealogy.TextUpdate += new System.EventHandler(this.cmbFilterGenealogy_TextUpdate);
            // 
            // xtlGenealogy
            // 
            this.xtlGenealogy.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcGenoKey,
            this.tlcParentgenoKey,
            this.tlcObject,
            this.tlclevelNumber,
            this.tlclevelcode,
            this.tlcleveldesc,
            this.tlcIshidden,
            this.tlcSelectItem});
            resources.ApplyResources(this.xtlGenealogy, "xtlGenealogy");
            this.xtlGenealogy.Name = "xtlGenealogy";
            this.xtlGenealogy.OptionsView.ShowColumns = false;
            this.xtlGenealogy.OptionsView.ShowHorzLines = false;
            this.xtlGenealogy.OptionsView.ShowIndicator = false;
            this.xtlGenealogy.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlGenealogy_FocusedNodeChanged);
            // 
            // tlcGenoKey
            // 
            resources.ApplyResources(this.tlcGenoKey, "tlcGenoKey");
            this.tlcGenoKey.FieldName = "GENO_KEY";
            this.tlcGenoKey.Name = "tlcGenoKey";
            this.tlcGenoKey.OptionsColumn.AllowEdit = false;
            this.tlcGenoKey.OptionsColumn.AllowFocus = false;
            this.tlcGenoKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGenoKey.OptionsColumn.AllowSort = false;
            this.tlcGenoKey.OptionsColumn.FixedWidth = true;
            this.tlcGenoKey.OptionsColumn.ReadOnly = true;
            this.tlcGenoKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcParentgenoKey
            // 
            resources.ApplyResources(this.tlcParentgenoKey, "tlcParentgenoKey");
            this.tlcParentgenoKey.FieldName = "PARENT_GENO_KEY";
            this.tlcParentgenoKey.Name = "tlcParentgenoKey";
            this.tlcParentgenoKey.OptionsColumn.AllowEdit = false;
            // 
            // tlcObject
            // 
            resources.ApplyResources(this.tlcObject, "tlcObject");
            this.tlcObject.FieldName = "OBJECT";
            this.tlcObject.Name = "tlcObject";
            this.tlcObject.OptionsColumn.AllowEdit = false;
            // 
            // tlclevelNumber
            // 
            resources.ApplyResources(this.tlclevelNumber, "tlclevelNumber");
            this.tlclevelNumber.FieldName = "LEVEL_NUMBER";
            this.tlclevelNumber.Name = "tlclevelNumber";
            this.tlclevelNumber.OptionsColumn.AllowEdit = false;
            // 
            // tlclevelcode
            // 
            resources.ApplyResources(this.tlclevelcode, "tlclevelcode");
            this.tlclevelcode.FieldName = "LEVEL_CODE";
            this.tlclevelcode.Name = "tlclevelcode";
            this.tlclevelcode.OptionsColumn.AllowEdit = false;
            // 
            // tlcleveldesc
            // 
            resources.ApplyResources(this.tlcleveldesc, "tlcleveldesc");
            this.tlcleveldesc.FieldName = "LEVEL_DESCRIPTION";
            this.tlcleveldesc.Name = "tlcleveldesc";
            this.tlcleveldesc.OptionsColumn.AllowEdit = false;
            this.tlcleveldesc.OptionsColumn.AllowFocus = false;
            this.tlcleveldesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcleveldesc.OptionsColumn.ReadOnly = true;
            this.tlcleveldesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcIshidden
            // 
            resources.ApplyResources(this.tlcIshidden, "tlcIshidden");
            this.tlcIshidden.FieldName = "IS_HIDDEN_IN_TREE";
            this.tlcIshidden.Name = "tlcIshidden";
            this.tlcIshidden.OptionsColumn.AllowEdit = false;
            // 
            // tlcSelectItem
            // 
            resources.ApplyResources(this.tlcSelectItem, "tlcSelectItem");
            this.tlcSelectItem.FieldName = "GENEALOGY_COMBINATION";
            this.tlcSelectItem.Name = "tlcSelectItem";
            this.tlcSelectItem.OptionsColumn.AllowEdit = false;
            this.tlcSelectItem.OptionsColumn.AllowFocus = false;
            this.tlcSelectItem.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSelectItem.OptionsColumn.ReadOnly = true;
            this.tlcSelectItem.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // nbgGenealogyOptions
            // 
            resources.ApplyResources(this.nbgGenealogyOptions, "nbgGenealogyOptions");
            this.nbgGenealogyOptions.ControlContainer = this.navBarGroupControlContainer4;
            this.nbgGenealogyOptions.GroupClientHeight = 80;
            this.nbgGenealogyOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbgGenealogyOptions.Name = "nbgGenealogyOptions";
            // 
            // nbcPartProperties
            // 
            this.nbcPartProperties.ActiveGroup = this.nbgPartProperties;
            this.nbcPartProperties.ContentButtonHint = null;
            this.nbcPartProperties.Controls.Add(this.navBarGroupControlContainer2);
            this.nbcPartProperties.Controls.Add(this.navBarGroupControlContainer3);
            this.nbcPartProperties.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.nbgPartProperties,
            this.nbgWorkflowOptions});
            resources.ApplyResources(this.nbcPartProperties, "nbcPartProperties");
            this.nbcPartProperties.Name = "nbcPartProperties";
            this.nbcPartProperties.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth2")));
            this.nbcPartProperties.View = new DevExpress.XtraNavBar.ViewInfo.AdvExplorerBarViewInfoRegistrator();
            // 
            // nbgPartProperties
            // 
            resources.ApplyResources(this.nbgPartProperties, "nbgPartProperties");
            this.nbgPartProperties.ControlContainer = this.navBarGroupControlContainer2;
            this.nbgPartProperties.Expanded = true;
            this.nbgPartProperties.GroupClientHeight = 383;
            this.nbgPartProperties.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbgPartProperties.Name = "nbgPartProperties";
            // 
            // navBarGroupControlContainer2
            // 
            this.navBarGroupControlContainer2.Controls.Add(this.grpbxPartprop);
            this.navBarGroupControlContainer2.Name = "navBarGroupControlContainer2";
            resources.ApplyResources(this.navBarGroupControlContainer2, "navBarGroupControlContainer2");
            // 
            // grpbxPartprop
            // 
            this.grpbxPartprop.Controls.Add(this.gcPartProperties);
            this.grpbxPartprop.Controls.Add(this.lblLevel);
            resources.ApplyResources(this.grpbxPartprop, "grpbxPartprop");
            this.grpbxPartprop.Name = "grpbxPartprop";
            this.grpbxPartprop.TabStop = false;
            // 
            // gcPartProperties
            // 
            resources.ApplyResources(this.gcPartProperties, "gcPartProperties");
            this.gcPartProperties.MainView = this.gvPartproperties;
            this.gcPartProperties.Name = "gcPartProperties";
            this.gcPartProperties.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiTextEdit,
            this.rpiDateEdit,
            this.rpiComboEdit,
            this.rpiSpinEdit,
            this.rpiButtonEdit});
            this.gcPartProperties.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvPartproperties});
            // 
            // gvPartproperties
            // 
            this.gvPartproperties.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcPartProperty,
            this.gcDefaultValue,
            this.gcGrpDescription,
            this.gcPartFieldName,
            this.gcKeyField,
            this.gcMandatory});
            gvPartproperties_FormatConditionRuleValue1.Appearance.BackColor = System.Drawing.Color.Silver;
            gvPartproperties_FormatConditionRuleValue1.Appearance.Options.UseBackColor = true;
            gvPartproperties_FormatConditionRuleValue1.ApplyToRow = true;
            gvPartproperties_FormatConditionRuleValue1.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            gvPartproperties_FormatConditionRuleValue1.Expression = "[IS_MANDATORY]==1 And( [DEFAULT_VALUE]==\'\')";
            this.gvPartproperties.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            gvPartproperties_FormatConditionRuleValue1});
            this.gvPartproperties.GridControl = this.gcPartProperties;
            this.gvPartproperties.GroupCount = 1;
            resources.ApplyResources(this.gvPartproperties, "gvPartproperties");
            this.gvPartproperties.Name = "gvPartproperties";
            this.gvPartproperties.OptionsDetail.EnableDetailToolTip = true;
            this.gvPartproperties.OptionsMenu.EnableColumnMenu = false;
            this.gvPartproperties.OptionsMenu.EnableFooterMenu = false;
            this.gvPartproperties.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvPartproperties.OptionsView.ShowColumnHeaders = false;
            this.gvPartproperties.OptionsView.ShowGroupPanel = false;
            this.gvPartproperties.OptionsView.ShowIndicator = false;
            this.gvPartproperties.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcGrpDescription, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gvPartproperties.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvPartproperties_FocusedRowChanged);
            this.gvPartproperties.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvPartproperties_CellValueChanged);
            // 
            // gcPartProperty
            // 
            resources.ApplyResources(this.gcPartProperty, "gcPartProperty");
            this.gcPartProperty.FieldName = "FIELD_DESCRIPTION";
            this.gcPartProperty.Name = "gcPartProperty";
            this.gcPartProperty.OptionsColumn.AllowEdit = false;
            // 
            // gcGrpDescription
            // 
            resources.ApplyResources(this.gcGrpDescription, "gcGrpDescription");
            this.gcGrpDescription.FieldName = "GROUP_DESCRIPTION";
            this.gcGrpDescription.Name = "gcGrpDescription";
            this.gcGrpDescription.OptionsColumn.AllowEdit = false;
            // 
            // gcPartFieldName
            // 
            resources.ApplyResources(this.gcPartFieldName, "gcPartFieldName");
            this.gcPartFieldName.FieldName = "FIELD_NAME";
            this.gcPartFieldName.Name = "gcPartFieldName";
            // 
            // gcKeyField
            // 
            resources.ApplyResources(this.gcKeyField, "gcKeyField");
            this.gcKeyField.FieldName = "KEY_FIELD";
            this.gcKeyField.Name = "gcKeyField";
            // 
            // gcMandatory
            // 
            resources.ApplyResources(this.gcMandatory, "gcMandatory");
            this.gcMandatory.FieldName = "IS_MANDATORY";
            this.gcMandatory.Name = "gcMandatory";
            // 
            // rpiTextEdit
            // 
            resources.ApplyResources(this.rpiTextEdit, "rpiTextEdit");
            this.rpiTextEdit.Name = "rpiTextEdit";
            // 
            // rpiDateEdit
            // 
            resources.ApplyResources(this.rpiDateEdit, "rpiDateEdit");
            this.rpiDateEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiDateEdit.Buttons"))))});
            this.rpiDateEdit.Name = "rpiDateEdit";
            this.rpiDateEdit.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // rpiComboEdit
            // 
            resources.ApplyResources(this.rpiComboEdit, "rpiComboEdit");
            this.rpiComboEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComboEdit.Buttons"))))});
            this.rpiComboEdit.Name = "rpiComboEdit";
            this.rpiComboEdit.SelectedValueChanged += new System.EventHandler(this.rpiComboEdit_SelectedValueChanged);
            // 
            // rpiSpinEdit
            // 
            resources.ApplyResources(this.rpiSpinEdit, "rpiSpinEdit");
            this.rpiSpinEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiSpinEdit.Name = "rpiSpinEdit";
            // 
            // rpiButtonEdit
            // 
            resources.ApplyResources(this.rpiButtonEdit, "rpiButtonEdit");
            this.rpiButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiButtonEdit.Name = "rpiButtonEdit";
            this.rpiButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiButtonEdit_ButtonClick);
            this.rpiButtonEdit.EditValueChanged += new System.EventHandler(this.rpiButtonEdit_EditValueChanged);
            // 
            // lblLevel
            // 
            resources.ApplyResources(this.lblLevel, "lblLevel");
            this.lblLevel.Name = "lblLevel";
            // 
            // navBarGroupControlContainer3
            // 
            this.navBarGroupControlContainer3.Controls.Add(this.pnlWorkflowOPtions);
            this.navBarGroupControlContainer3.Name = "navBarGroupControlContainer3";
            resources.ApplyResources(this.navBarGroupControlContainer3, "navBarGroupControlContainer3");
            // 
            // pnlWorkflowOPtions
            // 
            this.pnlWorkflowOPtions.Controls.Add(this.chkStartWorkFlow);
            this.pnlWorkflowOPtions.Controls.Add(this.lblGuidedAssign);
            resources.ApplyResources(this.pnlWorkflowOPtions, "pnlWorkflowOPtions");
            this.pnlWorkflowOPtions.Name = "pnlWorkflowOPtions";
            // 
            // chkStartWorkFlow
            // 
            resources.ApplyResources(this.chkStartWorkFlow, "chkStartWorkFlow");
            this.chkStartWorkFlow.Name = "chkStartWorkFlow";
            this.chkStartWorkFlow.UseVisualStyleBackColor = true;
            // 
            // lblGuidedAssign
            // 
            resources.ApplyResources(this.lblGuidedAssign, "lblGuidedAssign");
            this.lblGuidedAssign.BackColor = System.Drawing.Color.Transparent;
            this.lblGuidedAssign.Name = "lblGuidedAssign";
            this.lblGuidedAssign.TabStop = true;
            this.lblGuidedAssign.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblGuidedAssign_LinkClicked);
            // 
            // nbgWorkflowOptions
            // 
            resources.ApplyResources(this.nbgWorkflowOptions, "nbgWorkflowOptions");
            this.nbgWorkflowOptions.ControlContainer = this.navBarGroupControlContainer3;
            this.nbgWorkflowOptions.Expanded = true;
            this.nbgWorkflowOptions.GroupClientHeight = 79;
            this.nbgWorkflowOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbgWorkflowOptions.Name = "nbgWorkflowOptions";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnOkSave);
            this.pnlButtons.Controls.Add(this.btnSave);
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.Name = "pnlButtons";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOkSave
            // 
            resources.ApplyResources(this.btnOkSave, "btnOkSave");
            this.btnOkSave.Name = "btnOkSave";
            this.btnOkSave.UseVisualStyleBackColor = true;
            this.btnOkSave.Click += new System.EventHandler(this.btnOkSave_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomizationMenu = false;
            this.layoutControl1.Controls.Add(this.nbcPartProperties);
            this.layoutControl1.Controls.Add(this.nbcGeneology);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.splitterItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(920, 546);
            this.layoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.nbcGeneology;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(305, 526);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.nbcPartProperties;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(311, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(589, 526);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextToControlDistance = 0;
            this.layoutControlItem2.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            resources.ApplyResources(this.splitterItem1, "splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(305, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(6, 526);
            // 
            // imageList16
            // 
            this.imageList16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16.ImageStream")));
            this.imageList16.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList16.Images.SetKeyName(0, "folder-yellow-icon16X16.png");
            this.imageList16.Images.SetKeyName(1, "Ok-icon16x16.png");
            this.imageList16.Images.SetKeyName(2, "icon2.png");
            this.imageList16.Images.SetKeyName(3, "32Wrench.ico");
            this.imageList16.Images.SetKeyName(4, "icon211.ico");
            // 
            // frmPartMaster
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPartMaster";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPartMaster_FormClosing);
            this.Load += new System.EventHandler(this.frmPartMaster_Load);
            this.cmnuAD.ResumeLayout(false);
            this.cmnuAAP.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nbcGeneology)).EndInit();
            this.nbcGeneology.ResumeLayout(false);
            this.navBarGroupControlContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nbcOptions)).EndInit();
            this.nbcOptions.ResumeLayout(false);
            this.navBarGroupControlContainer4.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlGenealogy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbcPartProperties)).EndInit();
            this.nbcPartProperties.ResumeLayout(false);
            this.navBarGroupControlContainer2.ResumeLayout(false);
            this.grpbxPartprop.ResumeLayout(false);
            this.grpbxPartprop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcPartProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPartproperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateEdit.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSpinEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiButtonEdit)).EndInit();
            this.navBarGroupControlContainer3.ResumeLayout(false);
            this.pnlWorkflowOPtions.ResumeLayout(false);
            this.pnlWorkflowOPtions.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
