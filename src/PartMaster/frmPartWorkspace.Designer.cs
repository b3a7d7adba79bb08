namespace PartMaster
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public partial class frmPartWorkspace : Form, Shared.IPartWorkspace
    {
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmPartWorkspace));
            DevExpress.XtraGrid.GridLevelNode node1 = new DevExpress.XtraGrid.GridLevelNode();
            this.spltMain = new System.Windows.Forms.SplitContainer();
            this.SplitGrid = new System.Windows.Forms.SplitContainer();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.grdPart = new DevExpress.XtraGrid.GridControl();
            this.cmnuPartBOM = new System.Windows.Forms.ContextMenuStrip();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmForward = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSendToPFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMarkAsRead = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMarkAsUnread = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.gvPart = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSlno = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartDes = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIntRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRecievedDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSentBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRoutingId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRoutingSubId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPart_id = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPurpose = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ripPurpose = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.gcPartStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartGenealogy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUOM = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSource = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcShape = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWorkflow = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCollaboratorPartNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCost = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOldPartNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEndofLife = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUnderRevision = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDesignDriven = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAssembly = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcConfigurable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcApprovalReq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCircuitRefReq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWorkfowReq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcApprovedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcApprovedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLastEditedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLastEditedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRejectedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRejectedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevisedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevisedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevokedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevokedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartLongDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcShapeDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSourceDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUOMDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPartTypeDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIS_READ = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAssoDoc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riAttachment = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imlIcons = new System.Windows.Forms.ImageList();
            this.gcMergeMsg = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiMergeMsg = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.gcSendTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repSendTo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imgActionInfo = new System.Windows.Forms.ImageList();
            this.gcSeq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcminvalue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcItemAvailableWith = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReadUnread = new DevExpress.XtraGrid.Columns.GridColumn();
            this.imgColumnHeader = new System.Windows.Forms.ImageList();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.toolTipController = new DevExpress.Utils.ToolTipController();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblPartDetails = new System.Windows.Forms.Label();
            this.pWF = new System.Windows.Forms.Panel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.tsWBS = new System.Windows.Forms.ToolStrip();
            this.tsmOptions = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmMarkAsRead = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMarkAsUnread = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmView = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmCustomViews = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmChooseColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmAdvancedView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.tsmPreviewOnOff = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.imgUpDown = new System.Windows.Forms.ImageList();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.oPartTimer = new System.Windows.Forms.Timer();
            ((System.ComponentModel.ISupportInitialize)this.spltMain).BeginInit();
            this.spltMain.Panel1.SuspendLayout();
            this.spltMain.Panel2.SuspendLayout();
            this.spltMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.SplitGrid).BeginInit();
            this.SplitGrid.Panel1.SuspendLayout();
            this.SplitGrid.Panel2.SuspendLayout();
            this.SplitGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.grdPart).BeginInit();
            this.cmnuPartBOM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.gvPart).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.ripPurpose).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.riAttachment).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.rpiMergeMsg).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.repSendTo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.repositoryItemDateEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.gridView1).BeginInit();
            this.pWF.SuspendLayout();
            this.tsWBS.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // spltMain
            // 
            resources.ApplyResources(this.spltMain, "spltMain");
            this.spltMain.Name = "spltMain";
            // 
            // spltMain.Panel1
            // 
            this.spltMain.Panel1.Controls.Add(this.SplitGrid);
            this.spltMain.Panel1.Controls.Add(this.lblPartDetails);
            resources.ApplyResources(this.spltMain.Panel1, "spltMain.Panel1");
            this.spltMain.Panel1.SizeChanged += new System.EventHandler(this.spltMain_Panel1_SizeChanged);
            // 
            // spltMain.Panel2
            // 
            this.spltMain.Panel2.Controls.Add(this.pWF);
            resources.ApplyResources(this.spltMain.Panel2, "spltMain.Panel2");
            // 
            // SplitGrid
            // 
            resources.ApplyResources(this.SplitGrid, "SplitGrid");
            this.SplitGrid.Name = "SplitGrid";
            // 
            // SplitGrid.Panel1
            // 
            this.SplitGrid.Panel1.Controls.Add(this.pictureBox2);
            this.SplitGrid.Panel1.Controls.Add(this.pictureBox1);
            // 
            // SplitGrid.Panel2
            // 
            this.SplitGrid.Panel2.Controls.Add(this.grdPart);
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // grdPart
            // 
            this.grdPart.ContextMenuStrip = this.cmnuPartBOM;
            resources.ApplyResources(this.grdPart, "grdPart");
            node1.RelationName = "Level1";
            this.grdPart.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] { node1 });
            this.grdPart.MainView = this.gvPart;
            this.grdPart.Name = "grdPart";
            this.grdPart.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.ripPurpose, this.rpiMergeMsg, this.riAttachment, this.repositoryItemDateEdit1, this.repSendTo });
            this.grdPart.ToolTipController = this.toolTipController;
            this.grdPart.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gvPart, this.gridView1 });
            // 
            // cmnuPartBOM
            // 
            this.cmnuPartBOM.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem9,
            this.toolStripSeparator2,
            this.toolStripMenuItem3,
            this.tsmForward,
            this.tsmSendToPFolder,
            this.tsmClose,
            this.toolStripMenuItem1,
            this.mnuMarkAsRead,
            this.mnuMarkAsUnread,
            this.tsmExpandAll,
            this.tsmCollapseAll});
            this.cmnuPartBOM.Name = "cmnuDocuments";
            resources.ApplyResources(this.cmnuPartBOM, "cmnuPartBOM");
            this.cmnuPartBOM.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuPartBOM_Opening);
            // 
            // toolStripMenuItem9
            // 
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.toolStripMenuItem9_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripMenuItem3
            // 
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // tsmForward
            // 
            resources.ApplyResources(this.tsmForward, "tsmForward");
            this.tsmForward.Name = "tsmForward";
            this.tsmForward.Click += new System.EventHandler(this.tsmForward_Click);
            // 
            // tsmSendToPFolder
            // 
            resources.ApplyResources(this.tsmSendToPFolder, "tsmSendToPFolder");
            this.tsmSendToPFolder.Name = "tsmSendToPFolder";
            this.tsmSendToPFolder.Click += new System.EventHandler(this.tsmSendToPFolder_Click);
            // 
            // tsmClose
            // 
            resources.ApplyResources(this.tsmClose, "tsmClose");
            this.tsmClose.Name = "tsmClose";
            this.tsmClose.Click += new System.EventHandler(this.tsmClose_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // mnuMarkAsRead
            // 
            resources.ApplyResources(this.mnuMarkAsRead, "mnuMarkAsRead");
            this.mnuMarkAsRead.Name = "mnuMarkAsRead";
            this.mnuMarkAsRead.Click += new System.EventHandler(this.mnuMarkAsRead_Click);
            // 
            // mnuMarkAsUnread
            // 
            resources.ApplyResources(this.mnuMarkAsUnread, "mnuMarkAsUnread");
            this.mnuMarkAsUnread.Name = "mnuMarkAsUnread";
            this.mnuMarkAsUnread.Click += new System.EventHandler(this.mnuMarkAsUnread_Click);
            // 
            // tsmExpandAll
            // 
            resources.ApplyResources(this.tsmExpandAll, "tsmExpandAll");
            this.tsmExpandAll.Name = "tsmExpandAll";
            this.tsmExpandAll.Click += new System.EventHandler(this.tsmExpandAll_Click);
            // 
            // tsmCollapseAll
            // 
            resources.ApplyResources(this.tsmCollapseAll, "tsmCollapseAll");
            this.tsmCollapseAll.Name = "tsmCollapseAll";
            this.tsmCollapseAll.Click += new System.EventHandler(this.tsmCollapseAll_Click);
            // 
            // gvPart
            // 
            this.gvPart.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSlno,
            this.gcStatus,
            this.gcPartNumber,
            this.gcPartDes,
            this.gcPartRevNo,
            this.gcIntRevNo,
            this.gcRecievedDate,
            this.gcSentBy,
            this.gcRoutingId,
            this.gcRoutingSubId,
            this.gcPart_id,
            this.gcUserName,
            this.gcPurpose,
            this.gcPartStatus,
            this.gcPartGenealogy,
            this.gcPartType,
            this.gcUOM,
            this.gcSource,
            this.gcShape,
            this.gcWorkflow,
            this.gcCollaboratorPartNo,
            this.gcCost,
            this.gcOldPartNumber,
            this.gcEndofLife,
            this.gcUnderRevision,
            this.gcDesignDriven,
            this.gcAssembly,
            this.gcConfigurable,
            this.gcApprovalReq,
            this.gcCircuitRefReq,
            this.gcWorkfowReq,
            this.gcCreatedBy,
            this.gcCreatedOn,
            this.gcApprovedBy,
            this.gcApprovedOn,
            this.gcLastEditedBy,
            this.gcLastEditedOn,
            this.gcRejectedBy,
            this.gcRejectedOn,
            this.gcRevisedBy,
            this.gcRevisedOn,
            this.gcRevokedBy,
            this.gcRevokedOn,
            this.gcPartLongDesc,
            this.gcShapeDesc,
            this.gcSourceDesc,
            this.gcUOMDesc,
            this.gcPartTypeDesc,
            this.gcIS_READ,
            this.gcAssoDoc,
            this.gcMergeMsg,
            this.gcSendTo,
            this.gcSeq,
            this.gcminvalue,
            this.gcItemAvailableWith,
            this.gcReadUnread});
            this.gvPart.GridControl = this.grdPart;
            this.gvPart.GroupCount = 1;
            resources.ApplyResources(this.gvPart, "gvPart");
            this.gvPart.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gvPart.GroupSummary"))), resources.GetString("gvPart.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gvPart.GroupSummary2"))), resources.GetString("gvPart.GroupSummary3"))});
            this.gvPart.Images = this.imgColumnHeader;
            this.gvPart.Name = "gvPart";
            this.gvPart.OptionsBehavior.Editable = false;
            this.gvPart.OptionsMenu.EnableFooterMenu = false;
            this.gvPart.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvPart.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvPart.OptionsSelection.MultiSelect = true;
            this.gvPart.OptionsView.GroupDrawMode = DevExpress.XtraGrid.Views.Grid.GroupDrawMode.Office2003;
            this.gvPart.OptionsView.ShowAutoFilterRow = true;
            this.gvPart.OptionsView.ShowVertLines = false;
            this.gvPart.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcRecievedDate, DevExpress.Data.ColumnSortOrder.Descending)});
            this.gvPart.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gvPart_RowStyle);
            this.gvPart.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvPart_SelectionChanged);
            this.gvPart.KeyDown += new KeyEventHandler(this.gvPart_KeyDown);
            this.gvPart.KeyUp += new KeyEventHandler(this.gvPart_KeyUp);
            this.gvPart.MouseDown += new MouseEventHandler(this.gvPart_MouseDown);
            this.gvPart.MouseMove += new MouseEventHandler(this.gvPart_MouseMove);
            this.gvPart.DoubleClick += new System.EventHandler(this.gvPart_DoubleClick);
            // 
            // gcSlno
            // 
            resources.ApplyResources(this.gcSlno, "gcSlno");
            this.gcSlno.FieldName = "SL_NO";
            this.gcSlno.Name = "gcSlno";
            this.gcSlno.OptionsColumn.AllowEdit = false;
            this.gcSlno.OptionsColumn.AllowFocus = false;
            this.gcSlno.OptionsColumn.AllowMove = false;
            this.gcSlno.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcSlno.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcStatus
            // 
            resources.ApplyResources(this.gcStatus, "gcStatus");
            this.gcStatus.FieldName = "STATUS";
            this.gcStatus.Name = "gcStatus";
            this.gcStatus.OptionsColumn.AllowEdit = false;
            this.gcStatus.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcPartNumber
            // 
            resources.ApplyResources(this.gcPartNumber, "gcPartNumber");
            this.gcPartNumber.FieldName = "PART_NO";
            this.gcPartNumber.Name = "gcPartNumber";
            this.gcPartNumber.OptionsColumn.AllowEdit = false;
            this.gcPartNumber.OptionsColumn.AllowFocus = false;
            // 
            // gcPartDes
            // 
            resources.ApplyResources(this.gcPartDes, "gcPartDes");
            this.gcPartDes.FieldName = "PART_DESC";
            this.gcPartDes.Name = "gcPartDes";
            // 
            // gcPartRevNo
            // 
            resources.ApplyResources(this.gcPartRevNo, "gcPartRevNo");
            this.gcPartRevNo.FieldName = "USER_REV_NO";
            this.gcPartRevNo.Name = "gcPartRevNo";
            // 
            // gcIntRevNo
            // 
            resources.ApplyResources(this.gcIntRevNo, "gcIntRevNo");
            this.gcIntRevNo.FieldName = "REV_NO";
            this.gcIntRevNo.Name = "gcIntRevNo";
            this.gcIntRevNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcRecievedDate
            // 
            resources.ApplyResources(this.gcRecievedDate, "gcRecievedDate");
            this.gcRecievedDate.FieldName = "SENT_DATE";
            this.gcRecievedDate.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.DateRange;
            this.gcRecievedDate.Name = "gcRecievedDate";
            this.gcRecievedDate.OptionsColumn.AllowEdit = false;
            this.gcRecievedDate.OptionsColumn.AllowFocus = false;
            this.gcRecievedDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcSentBy
            // 
            resources.ApplyResources(this.gcSentBy, "gcSentBy");
            this.gcSentBy.FieldName = "SENT_BY";
            this.gcSentBy.Name = "gcSentBy";
            // 
            // gcRoutingId
            // 
            resources.ApplyResources(this.gcRoutingId, "gcRoutingId");
            this.gcRoutingId.FieldName = "ROUTING_ID";
            this.gcRoutingId.Name = "gcRoutingId";
            this.gcRoutingId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcRoutingSubId
            // 
            resources.ApplyResources(this.gcRoutingSubId, "gcRoutingSubId");
            this.gcRoutingSubId.FieldName = "ROUTING_SUB_ID";
            this.gcRoutingSubId.Name = "gcRoutingSubId";
            this.gcRoutingSubId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcPart_id
            // 
            resources.ApplyResources(this.gcPart_id, "gcPart_id");
            this.gcPart_id.FieldName = "PART_ID";
            this.gcPart_id.Name = "gcPart_id";
            this.gcPart_id.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcUserName
            // 
            resources.ApplyResources(this.gcUserName, "gcUserName");
            this.gcUserName.FieldName = "USER_NAME";
            this.gcUserName.Name = "gcUserName";
            // 
            // gcPurpose
            // 
            resources.ApplyResources(this.gcPurpose, "gcPurpose");
            this.gcPurpose.ColumnEdit = this.ripPurpose;
            this.gcPurpose.FieldName = "REQUEST";
            this.gcPurpose.Name = "gcPurpose";
            this.gcPurpose.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcPurpose.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // ripPurpose
            // 
            resources.ApplyResources(this.ripPurpose, "ripPurpose");
            this.ripPurpose.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ripPurpose.Buttons"))))});
            this.ripPurpose.Name = "ripPurpose";
            this.ripPurpose.ReadOnly = true;
            this.ripPurpose.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.ripPurpose.ShowIcon = false;
            // 
            // gcPartStatus
            // 
            resources.ApplyResources(this.gcPartStatus, "gcPartStatus");
            this.gcPartStatus.FieldName = "PART_STATUS";
            this.gcPartStatus.Name = "gcPartStatus";
            this.gcPartStatus.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcPartGenealogy
            // 
            resources.ApplyResources(this.gcPartGenealogy, "gcPartGenealogy");
            this.gcPartGenealogy.FieldName = "GENEALOGY_STRING";
            this.gcPartGenealogy.Name = "gcPartGenealogy";
            // 
            // gcPartType
            // 
            resources.ApplyResources(this.gcPartType, "gcPartType");
            this.gcPartType.FieldName = "PART_TYPE_CODE";
            this.gcPartType.Name = "gcPartType";
            this.gcPartType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcUOM
            // 
            resources.ApplyResources(this.gcUOM, "gcUOM");
            this.gcUOM.FieldName = "UOM_CODE";
            this.gcUOM.Name = "gcUOM";
            this.gcUOM.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcSource
            // 
            resources.ApplyResources(this.gcSource, "gcSource");
            this.gcSource.FieldName = "SOURCE_CODE";
            this.gcSource.Name = "gcSource";
            this.gcSource.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcShape
            // 
            resources.ApplyResources(this.gcShape, "gcShape");
            this.gcShape.FieldName = "SHAPE_CODE";
            this.gcShape.Name = "gcShape";
            this.gcShape.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcWorkflow
            // 
            resources.ApplyResources(this.gcWorkflow, "gcWorkflow");
            this.gcWorkflow.FieldName = "WF_TEAM_NAME";
            this.gcWorkflow.Name = "gcWorkflow";
            this.gcWorkflow.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcCollaboratorPartNo
            // 
            resources.ApplyResources(this.gcCollaboratorPartNo, "gcCollaboratorPartNo");
            this.gcCollaboratorPartNo.FieldName = "CLBTR_PART_NO";
            this.gcCollaboratorPartNo.Name = "gcCollaboratorPartNo";
            this.gcCollaboratorPartNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcCost
            // 
            resources.ApplyResources(this.gcCost, "gcCost");
            this.gcCost.FieldName = "COST";
            this.gcCost.Name = "gcCost";
            this.gcCost.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcOldPartNumber
            // 
            resources.ApplyResources(this.gcOldPartNumber, "gcOldPartNumber");
            this.gcOldPartNumber.FieldName = "OLD_PART_NO";
            this.gcOldPartNumber.Name = "gcOldPartNumber";
            this.gcOldPartNumber.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcEndofLife
            // 
            resources.ApplyResources(this.gcEndofLife, "gcEndofLife");
            this.gcEndofLife.FieldName = "END_OF_LIFE_STR";
            this.gcEndofLife.Name = "gcEndofLife";
            this.gcEndofLife.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcUnderRevision
            // 
            resources.ApplyResources(this.gcUnderRevision, "gcUnderRevision");
            this.gcUnderRevision.FieldName = "UNDER_REV";
            this.gcUnderRevision.Name = "gcUnderRevision";
            this.gcUnderRevision.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcDesignDriven
            // 
            resources.ApplyResources(this.gcDesignDriven, "gcDesignDriven");
            this.gcDesignDriven.FieldName = "DESIGN_DRIVEN";
            this.gcDesignDriven.Name = "gcDesignDriven";
            this.gcDesignDriven.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcAssembly
            // 
            resources.ApplyResources(this.gcAssembly, "gcAssembly");
            this.gcAssembly.FieldName = "IS_ASSEMBLY_DESC";
            this.gcAssembly.Name = "gcAssembly";
            this.gcAssembly.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcConfigurable
            // 
            resources.ApplyResources(this.gcConfigurable, "gcConfigurable");
            this.gcConfigurable.FieldName = "CONFIGURABLE_DESC";
            this.gcConfigurable.Name = "gcConfigurable";
            this.gcConfigurable.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcApprovalReq
            // 
            resources.ApplyResources(this.gcApprovalReq, "gcApprovalReq");
            this.gcApprovalReq.FieldName = "APPROVAL_REQD_DESC";
            this.gcApprovalReq.Name = "gcApprovalReq";
            this.gcApprovalReq.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcCircuitRefReq
            // 
            resources.ApplyResources(this.gcCircuitRefReq, "gcCircuitRefReq");
            this.gcCircuitRefReq.FieldName = "CIR_REF_REQD_DESC";
            this.gcCircuitRefReq.Name = "gcCircuitRefReq";
            this.gcCircuitRefReq.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcWorkfowReq
            // 
            resources.ApplyResources(this.gcWorkfowReq, "gcWorkfowReq");
            this.gcWorkfowReq.FieldName = "WF_REQD_DESC";
            this.gcWorkfowReq.Name = "gcWorkfowReq";
            this.gcWorkfowReq.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcCreatedBy
            // 
            resources.ApplyResources(this.gcCreatedBy, "gcCreatedBy");
            this.gcCreatedBy.FieldName = "CREATED_BY";
            this.gcCreatedBy.Name = "gcCreatedBy";
            this.gcCreatedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcCreatedOn
            // 
            resources.ApplyResources(this.gcCreatedOn, "gcCreatedOn");
            this.gcCreatedOn.FieldName = "CREATED_ON_STR";
            this.gcCreatedOn.Name = "gcCreatedOn";
            this.gcCreatedOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcApprovedBy
            // 
            resources.ApplyResources(this.gcApprovedBy, "gcApprovedBy");
            this.gcApprovedBy.FieldName = "APPROVED_BY";
            this.gcApprovedBy.Name = "gcApprovedBy";
            this.gcApprovedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcApprovedOn
            // 
            resources.ApplyResources(this.gcApprovedOn, "gcApprovedOn");
            this.gcApprovedOn.FieldName = "APPROVED_ON_STR";
            this.gcApprovedOn.Name = "gcApprovedOn";
            this.gcApprovedOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcLastEditedBy
            // 
            resources.ApplyResources(this.gcLastEditedBy, "gcLastEditedBy");
            this.gcLastEditedBy.FieldName = "PART_LAST_EDITED_BY";
            this.gcLastEditedBy.Name = "gcLastEditedBy";
            this.gcLastEditedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcLastEditedOn
            // 
            resources.ApplyResources(this.gcLastEditedOn, "gcLastEditedOn");
            this.gcLastEditedOn.FieldName = "PART_LAST_EDITED_ON_STR";
            this.gcLastEditedOn.Name = "gcLastEditedOn";
            this.gcLastEditedOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcRejectedBy
            // 
            resources.ApplyResources(this.gcRejectedBy, "gcRejectedBy");
            this.gcRejectedBy.FieldName = "REJECTED_BY";
            this.gcRejectedBy.Name = "gcRejectedBy";
            this.gcRejectedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcRejectedOn
            // 
            resources.ApplyResources(this.gcRejectedOn, "gcRejectedOn");
            this.gcRejectedOn.FieldName = "REJECTED_ON_STR";
            this.gcRejectedOn.Name = "gcRejectedOn";
            this.gcRejectedOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcRevisedBy
            // 
            resources.ApplyResources(this.gcRevisedBy, "gcRevisedBy");
            this.gcRevisedBy.FieldName = "REVISED_BY";
            this.gcRevisedBy.Name = "gcRevisedBy";
            this.gcRevisedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcRevisedOn
            // 
            resources.ApplyResources(this.gcRevisedOn, "gcRevisedOn");
            this.gcRevisedOn.FieldName = "REVISED_ON_STR";
            this.gcRevisedOn.Name = "gcRevisedOn";
            this.gcRevisedOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcRevokedBy
            // 
            resources.ApplyResources(this.gcRevokedBy, "gcRevokedBy");
            this.gcRevokedBy.FieldName = "REVOKED_BY";
            this.gcRevokedBy.Name = "gcRevokedBy";
            this.gcRevokedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcRevokedOn
            // 
            resources.ApplyResources(this.gcRevokedOn, "gcRevokedOn");
            this.gcRevokedOn.FieldName = "REVOKED_ON_STR";
            this.gcRevokedOn.Name = "gcRevokedOn";
            this.gcRevokedOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcPartLongDesc
            // 
            resources.ApplyResources(this.gcPartLongDesc, "gcPartLongDesc");
            this.gcPartLongDesc.FieldName = "PART_LONG_DESC";
            this.gcPartLongDesc.Name = "gcPartLongDesc";
            this.gcPartLongDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcShapeDesc
            // 
            resources.ApplyResources(this.gcShapeDesc, "gcShapeDesc");
            this.gcShapeDesc.FieldName = "SHAPE_DESC";
            this.gcShapeDesc.Name = "gcShapeDesc";
            this.gcShapeDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcSourceDesc
            // 
            resources.ApplyResources(this.gcSourceDesc, "gcSourceDesc");
            this.gcSourceDesc.FieldName = "SOURCE_NAME";
            this.gcSourceDesc.Name = "gcSourceDesc";
            this.gcSourceDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcUOMDesc
            // 
            resources.ApplyResources(this.gcUOMDesc, "gcUOMDesc");
            this.gcUOMDesc.FieldName = "UOM";
            this.gcUOMDesc.Name = "gcUOMDesc";
            this.gcUOMDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcPartTypeDesc
            // 
            resources.ApplyResources(this.gcPartTypeDesc, "gcPartTypeDesc");
            this.gcPartTypeDesc.FieldName = "PART_TYPE_DESC";
            this.gcPartTypeDesc.Name = "gcPartTypeDesc";
            this.gcPartTypeDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcIS_READ
            // 
            resources.ApplyResources(this.gcIS_READ, "gcIS_READ");
            this.gcIS_READ.FieldName = "IS_READ";
            this.gcIS_READ.Name = "gcIS_READ";
            this.gcIS_READ.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcAssoDoc
            // 
            this.gcAssoDoc.ColumnEdit = this.riAttachment;
            this.gcAssoDoc.FieldName = "LINK_REFER";
            resources.ApplyResources(this.gcAssoDoc, "gcAssoDoc");
            this.gcAssoDoc.Name = "gcAssoDoc";
            this.gcAssoDoc.OptionsColumn.AllowEdit = false;
            this.gcAssoDoc.OptionsColumn.AllowMove = false;
            this.gcAssoDoc.OptionsColumn.ShowCaption = false;
            // 
            // riAttachment
            // 
            resources.ApplyResources(this.riAttachment, "riAttachment");
            this.riAttachment.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riAttachment.Buttons"))))});
            this.riAttachment.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riAttachment.Items"), resources.GetObject("riAttachment.Items1"), ((int)(resources.GetObject("riAttachment.Items2"))))});
            this.riAttachment.LargeImages = this.imlIcons;
            this.riAttachment.Name = "riAttachment";
            // 
            // imlIcons
            // 
            this.imlIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIcons.ImageStream")));
            this.imlIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlIcons.Images.SetKeyName(0, "attachment-16x16.png");
            // 
            // gcMergeMsg
            // 
            resources.ApplyResources(this.gcMergeMsg, "gcMergeMsg");
            this.gcMergeMsg.ColumnEdit = this.rpiMergeMsg;
            this.gcMergeMsg.FieldName = "MERGE_MESSAGE";
            this.gcMergeMsg.Name = "gcMergeMsg";
            this.gcMergeMsg.OptionsColumn.AllowEdit = false;
            this.gcMergeMsg.OptionsColumn.AllowFocus = false;
            this.gcMergeMsg.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpiMergeMsg
            // 
            this.rpiMergeMsg.Name = "rpiMergeMsg";
            this.rpiMergeMsg.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // gcSendTo
            // 
            this.gcSendTo.ColumnEdit = this.repSendTo;
            this.gcSendTo.FieldName = "OPERATION_TYPE";
            resources.ApplyResources(this.gcSendTo, "gcSendTo");
            this.gcSendTo.Name = "gcSendTo";
            this.gcSendTo.OptionsColumn.AllowEdit = false;
            this.gcSendTo.OptionsColumn.ShowCaption = false;
            // 
            // repSendTo
            // 
            resources.ApplyResources(this.repSendTo, "repSendTo");
            this.repSendTo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repSendTo.Buttons"))))});
            this.repSendTo.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repSendTo.Items"), resources.GetObject("repSendTo.Items1"), ((int)(resources.GetObject("repSendTo.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repSendTo.Items3"), resources.GetObject("repSendTo.Items4"), ((int)(resources.GetObject("repSendTo.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repSendTo.Items6"), resources.GetObject("repSendTo.Items7"), ((int)(resources.GetObject("repSendTo.Items8"))))});
            this.repSendTo.LargeImages = this.imgActionInfo;
            this.repSendTo.Name = "repSendTo";
            // 
            // imgActionInfo
            // 
            this.imgActionInfo.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgActionInfo.ImageStream")));
            this.imgActionInfo.TransparentColor = System.Drawing.Color.Magenta;
            this.imgActionInfo.Images.SetKeyName(0, "");
            this.imgActionInfo.Images.SetKeyName(1, "");
            this.imgActionInfo.Images.SetKeyName(2, "");
            this.imgActionInfo.Images.SetKeyName(3, "attach.png");
            this.imgActionInfo.Images.SetKeyName(4, "Information-icon.png");
            // 
            // gcSeq
            // 
            resources.ApplyResources(this.gcSeq, "gcSeq");
            this.gcSeq.FieldName = "SEQUENCE";
            this.gcSeq.Name = "gcSeq";
            this.gcSeq.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcminvalue
            // 
            resources.ApplyResources(this.gcminvalue, "gcminvalue");
            this.gcminvalue.FieldName = "MIN_VALUE";
            this.gcminvalue.Name = "gcminvalue";
            this.gcminvalue.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcItemAvailableWith
            // 
            resources.ApplyResources(this.gcItemAvailableWith, "gcItemAvailableWith");
            this.gcItemAvailableWith.FieldName = "ITEM_AVAILABLE_WITH";
            this.gcItemAvailableWith.Name = "gcItemAvailableWith";
            this.gcItemAvailableWith.OptionsColumn.AllowEdit = false;
            // 
            // gcReadUnread
            // 
            resources.ApplyResources(this.gcReadUnread, "gcReadUnread");
            this.gcReadUnread.FieldName = "READ_UNREAD";
            this.gcReadUnread.Name = "gcReadUnread";
            this.gcReadUnread.OptionsColumn.AllowEdit = false;
            // 
            // imgColumnHeader
            // 
            this.imgColumnHeader.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgColumnHeader.ImageStream")));
            this.imgColumnHeader.TransparentColor = System.Drawing.Color.Magenta;
            this.imgColumnHeader.Images.SetKeyName(0, "");
            this.imgColumnHeader.Images.SetKeyName(1, "");
            this.imgColumnHeader.Images.SetKeyName(2, "");
            this.imgColumnHeader.Images.SetKeyName(3, "");
            // 
            // repositoryItemDateEdit1
            // 
            resources.ApplyResources(this.repositoryItemDateEdit1, "repositoryItemDateEdit1");
            this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit1.Buttons"))))});
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            this.repositoryItemDateEdit1.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // toolTipController
            // 
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.grdPart;
            this.gridView1.Name = "gridView1";
            // 
            // lblPartDetails
            // 
            resources.ApplyResources(this.lblPartDetails, "lblPartDetails");
            this.lblPartDetails.BackColor = System.Drawing.Color.White;
            this.lblPartDetails.Name = "lblPartDetails";
            // 
            // pWF
            // 
            this.pWF.Controls.Add(this.lblMessage);
            resources.ApplyResources(this.pWF, "pWF");
            this.pWF.Name = "pWF";
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // tsWBS
            // 
            this.tsWBS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmOptions,
            this.tsmView,
            this.tsbRefresh,
            this.tsmPreviewOnOff,
            this.toolStripSeparator3,
            this.tsbClose,
            this.tsbHelp});
            resources.ApplyResources(this.tsWBS, "tsWBS");
            this.tsWBS.Name = "tsWBS";
            // 
            // tsmOptions
            // 
            this.tsmOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmMarkAsRead,
            this.tsmMarkAsUnread});
            resources.ApplyResources(this.tsmOptions, "tsmOptions");
            this.tsmOptions.Name = "tsmOptions";
            this.tsmOptions.DropDownOpening += new System.EventHandler(this.tsmOptions_DropDownOpening);
            // 
            // tsmMarkAsRead
            // 
            resources.ApplyResources(this.tsmMarkAsRead, "tsmMarkAsRead");
            this.tsmMarkAsRead.Name = "tsmMarkAsRead";
            this.tsmMarkAsRead.Click += new System.EventHandler(this.tsmMarkAsRead_Click);
            // 
            // tsmMarkAsUnread
            // 
            resources.ApplyResources(this.tsmMarkAsUnread, "tsmMarkAsUnread");
            this.tsmMarkAsUnread.Name = "tsmMarkAsUnread";
            this.tsmMarkAsUnread.Click += new System.EventHandler(this.tsmMarkAsUnread_Click);
            // 
            // tsmView
            // 
            this.tsmView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmCustomViews,
            this.tsmChooseColumns,
            this.tsmNormal,
            this.toolStripSeparator1,
            this.tsmAdvancedView});
            resources.ApplyResources(this.tsmView, "tsmView");
            this.tsmView.Name = "tsmView";
            // 
            // tsmCustomViews
            // 
            this.tsmCustomViews.Name = "tsmCustomViews";
            resources.ApplyResources(this.tsmCustomViews, "tsmCustomViews");
            this.tsmCustomViews.Click += new System.EventHandler(this.tsmCustomViews_Click);
            // 
            // tsmChooseColumns
            // 
            this.tsmChooseColumns.Name = "tsmChooseColumns";
            resources.ApplyResources(this.tsmChooseColumns, "tsmChooseColumns");
            this.tsmChooseColumns.Click += new System.EventHandler(this.tsmChooseColumns_Click);
            // 
            // tsmNormal
            // 
            resources.ApplyResources(this.tsmNormal, "tsmNormal");
            this.tsmNormal.Name = "tsmNormal";
            this.tsmNormal.Click += new System.EventHandler(this.tsmNormal_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsmAdvancedView
            // 
            this.tsmAdvancedView.Name = "tsmAdvancedView";
            resources.ApplyResources(this.tsmAdvancedView, "tsmAdvancedView");
            this.tsmAdvancedView.Click += new System.EventHandler(this.tsmAdvancedView_Click);
            // 
            // tsbRefresh
            // 
            resources.ApplyResources(this.tsbRefresh, "tsbRefresh");
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
            // 
            // tsmPreviewOnOff
            // 
            resources.ApplyResources(this.tsmPreviewOnOff, "tsmPreviewOnOff");
            this.tsmPreviewOnOff.Name = "tsmPreviewOnOff";
            this.tsmPreviewOnOff.Click += new System.EventHandler(this.tsmPreviewOnOff_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tsbClose
            // 
            resources.ApplyResources(this.tsbClose, "tsbClose");
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Click += new System.EventHandler(this.tsbClose_Click);
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.spltMain);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // imgUpDown
            // 
            this.imgUpDown.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgUpDown.ImageStream")));
            this.imgUpDown.TransparentColor = System.Drawing.Color.Transparent;
            this.imgUpDown.Images.SetKeyName(0, "UP.BMP");
            this.imgUpDown.Images.SetKeyName(1, "Down.BMP");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            // 
            // frmPartWorkspace
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tsWBS);
            this.Name = "frmPartWorkspace";
            this.FormClosing += new FormClosingEventHandler(this.frmPartWorkspace_FormClosing);
            this.Load += new System.EventHandler(this.frmPartWorkspace_Load);
            this.spltMain.Panel1.ResumeLayout(false);
            this.spltMain.Panel1.PerformLayout();
            this.spltMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.spltMain).EndInit();
            this.spltMain.ResumeLayout(false);
            this.SplitGrid.Panel1.ResumeLayout(false);
            this.SplitGrid.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.SplitGrid).EndInit();
            this.SplitGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.grdPart).EndInit();
            this.cmnuPartBOM.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.gvPart).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.ripPurpose).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.riAttachment).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.rpiMergeMsg).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.repSendTo).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.repositoryItemDateEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gridView1).EndInit();
            this.pWF.ResumeLayout(false);
            this.pWF.PerformLayout();
            this.tsWBS.ResumeLayout(false);
            this.tsWBS.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
