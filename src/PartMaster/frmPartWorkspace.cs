/*
 * Presents the current user's pending parts as a grid and keeps it refreshed in the background. On
 * load the form reads cached preview and splitter settings. It may start a timer whose period in
 * minutes comes from the user's AUTO_REFRESH_WS value, then prepares the grid and preview and
 * localises its controls. A tick starts a load only when the previous load has finished and the
 * shared tools report form 7 as active; it then bumps a request counter, copies it into the shared
 * tools and loads through a separately configured Tools instance. FillPartWorkSpace applies a
 * result only while its counter still matches, rebinds the grid and reports late and received
 * counts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;

using Shared;
using WSecurity;
using Nucleus_GateWay;
using CustomProperties;
using Search;
using Workflow;
using RevisionManagement;
using FileManager;


using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Document;

using Utilities;

namespace PartMaster
{
    #region  System generated code
    public partial class frmPartWorkspace : System.Windows.Forms.Form, Shared.IPartWorkspace
    {
        System.Windows.Forms.MouseEventArgs oMEA;
        /// <summary>
        /// Shared tools handed in by the constructor; used for logging, field lookups, the
        /// active-form check and as the source of every setting copied into the background Tools
        /// instance.
        /// </summary>
        Tools oTools = null;
        private System.Drawing.Image oBullet;
        bool bShift = false;

        int iCanShow = 0;
        public int iNoraml = 0;
        int iViewFileId = 0;
        int iActiveView = 0;
        /// <summary>
        /// Holds the dataset of part records.
        /// </summary>
        DataSet oDsParts = null;

        /// <summary>
        /// Holds the datatable of part records.
        /// </summary>
        DataTable oDtParts = null;

        private System.Drawing.Image oBlankImage = null;

        /// <summary>
        /// NavBarControl OBJECTS from parent form
        /// </summary>
        DevExpress.XtraNavBar.NavBarControl nbcContainer;
        /// <summary>
        /// Both nav bar references come from the constructor; nbcContainer is the one whose pane
        /// state Load restores from the cache.
        /// </summary>
        DevExpress.XtraNavBar.NavBarControl monbCtrl;

        public DevExpress.XtraNavBar.NavBarGroup monbgDetail;
        DevExpress.XtraNavBar.NavBarGroup monbgTW;

        DevExpress.XtraNavBar.NavBarItem monbiRoute;
        DevExpress.XtraNavBar.NavBarItem monbiShowDetails;
        DevExpress.XtraNavBar.NavBarItem monbiExplandAll;
        DevExpress.XtraNavBar.NavBarItem monbiCollapseAll;
        DevExpress.XtraNavBar.NavBarItem monbiClose;
        DevExpress.XtraNavBar.NavBarItem monbiForward;
        DevExpress.XtraNavBar.NavBarItem monbiSendToPFolder;
        private Label lbTotalPart;
        private Label lblSelectedView;
        private ToolStrip tsWBS;
        private ToolStripDropDownButton tsmView;
        private Panel panel1;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem9;
        private ContextMenuStrip cmnuPartBOM;
        private ToolStripMenuItem tsmCustomViews;
        private ToolStripMenuItem tsmChooseColumns;
        private ToolStripMenuItem tsmNormal;
        private DevExpress.Utils.ToolTipController toolTipController;
        DataSet oDsSearch_WorkSpace = new DataSet();
        /// <summary>
        /// Holds the dataset of match part records as a result of search operation.
        /// </summary>
        DataSet oDsPartListSearch = new DataSet();

        #region SearchingFunctions...
        int iSearchItemsFound = 0;
        int iObjID = 0;
        int iRoutingID = 0;
        int iShowPRTDetWindow = 0;
        string sPrevSearchWord = string.Empty;
        string sPrevSearchKey = string.Empty;
        int iSearchCurrentRow = -1;
        int iSearchRowCount = 0;
        #endregion

        DataSet oDsPartSearch = new DataSet();
        int iAdvancedView = 0;
        DevExpress.XtraGrid.Columns.GridColumn gridColumn = null;
        List<DevExpress.XtraGrid.Columns.GridColumn> grdlstcl = new List<DevExpress.XtraGrid.Columns.GridColumn>();
        int viActiveView = 0;
        int iLoadedFor = 0;
        int iType = 0;
        /// <summary>
        /// Copy of the last applied result set; the grid's DataSource is the DefaultView of its
        /// first table, so rebinding replaces all rows shown.
        /// </summary>
        private System.Data.DataSet oDsPartDetails = new System.Data.DataSet();
        private ToolStripButton tsbRefresh;
        private ToolStripButton tsbClose;
        private ToolStripDropDownButton tsmOptions;
        private ToolStripMenuItem tsmMarkAsRead;
        private ToolStripMenuItem tsmMarkAsUnread;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsmAdvancedView;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem mnuMarkAsRead;
        private ToolStripMenuItem mnuMarkAsUnread;

        
            #region "Public Properties"
        public int IShowPRTDetWindow
        {
            get
            {
                return iShowPRTDetWindow;
            }
            set
            {
                iShowPRTDetWindow = value;
            }
        }
            #endregion

        #region "Page Designer Variables"


        private Label lblPartDetails;
        private ToolStripButton tsbHelp;

        
        #endregion

        /// <summary>
        /// -1 marks the preview setting as unset; Load turns only that value into 1, so a value
        /// assigned before loading is kept.
        /// </summary>
        int iWSPreview = -1;

        private bool bDonotRefreshWS = false;
        private SplitContainer spltMain;
        private Label lblMessage;
        /// <summary>
        /// Default splitter distance, replaced on load. int.TryParse writes 0 when the cached text
        /// is empty or not a number, so after Load this holds either the parsed value or 0.
        /// </summary>
        int iSpltDistance = 320;
        private ImageList imgUpDown;
        private Workflow.frmWorkspacePreview ofWFPreview = null;
        private DevExpress.XtraGrid.GridControl grdPart;
        private DevExpress.XtraGrid.Views.Grid.GridView gvPart;
        private DevExpress.XtraGrid.Columns.GridColumn gcSlno;
        private DevExpress.XtraGrid.Columns.GridColumn gcStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcPartNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcPartDes;
        private DevExpress.XtraGrid.Columns.GridColumn gcPartRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcIntRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcRecievedDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcSentBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcRoutingId;
        private DevExpress.XtraGrid.Columns.GridColumn gcRoutingSubId;
        private DevExpress.XtraGrid.Columns.GridColumn gcPart_id;
        private DevExpress.XtraGrid.Columns.GridColumn gcUserName;
        private DevExpress.XtraGrid.Columns.GridColumn gcPurpose;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit ripPurpose;
        private DevExpress.XtraGrid.Columns.GridColumn gcPartStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcPartGenealogy;
        private DevExpress.XtraGrid.Columns.GridColumn gcPartType;
        private DevExpress.XtraGrid.Columns.GridColumn gcUOM;
        private DevExpress.XtraGrid.Columns.GridColumn gcSource;
        private DevExpress.XtraGrid.Columns.GridColumn gcShape;
        private DevExpress.XtraGrid.Columns.GridColumn gcWorkflow;
        private DevExpress.XtraGrid.Columns.GridColumn gcCollaboratorPartNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcCost;
        private DevExpress.XtraGrid.Columns.GridColumn gcOldPartNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcEndofLife;
        private DevExpress.XtraGrid.Columns.GridColumn gcUnderRevision;
        private DevExpress.XtraGrid.Columns.GridColumn gcDesignDriven;
        private DevExpress.XtraGrid.Columns.GridColumn gcAssembly;
        private DevExpress.XtraGrid.Columns.GridColumn gcConfigurable;
        private DevExpress.XtraGrid.Columns.GridColumn gcApprovalReq;
        private DevExpress.XtraGrid.Columns.GridColumn gcCircuitRefReq;
        private DevExpress.XtraGrid.Columns.GridColumn gcWorkfowReq;
        private DevExpress.XtraGrid.Columns.GridColumn gcCreatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcCreatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcApprovedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcApprovedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcLastEditedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcLastEditedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcRejectedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcRejectedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevisedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevisedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevokedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevokedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcPartLongDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcShapeDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcSourceDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcUOMDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcPartTypeDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcIS_READ;
        private DevExpress.XtraGrid.Columns.GridColumn gcAssoDoc;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.Panel pWF;
        private ToolStripMenuItem tsmExpandAll;
        private ToolStripMenuItem tsmCollapseAll;
        private DevExpress.XtraGrid.Columns.GridColumn gcMergeMsg;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit rpiMergeMsg;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riAttachment;
        private ImageList imlIcons;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;

        /// <summary>
        /// Filled on load by CachePrviewPage, all kept as strings, including the nav bar state,
        /// which is compared with the text of NavPaneState.Collapsed.
        /// </summary>
        string sMainPage = string.Empty;
        string sSubPage = string.Empty;
        string sSpliterDis = string.Empty;
        string sNavBarStatus = string.Empty;
        string iWFZoom = string.Empty;
        string sInternalSpliterDistance = String.Empty;

        int iShowWFPane = -1;



        bool bReduced = false;
        /// <summary>
        /// Request counter for background loads. AutoRefreshWS increments it and publishes it to
        /// oTools.iPartAsyncCallCount; FillPartWorkSpace applies data only while both values are
        /// equal.
        /// </summary>
        int iAsyncCallCount = 0;
        /// <summary>
        /// Gate that is false while a background load is outstanding, so ticks in between start
        /// nothing; every path through FillPartWorkSpace sets it back to true.
        /// </summary>
        private bool bIsASncCallCompleted = true;
        /// <summary>
        /// Set when a tick is skipped because the part workspace is not the active form, and
        /// cleared when a tick does start a load.
        /// </summary>
        public bool bTimerTickedWhenNotActive = false;
        /// <summary>
        /// Target dataset handed by reference to GetDataAsync for each background load.
        /// </summary>
        public DataSet oDsPartWKSpace = new DataSet();

        ImageList imgColumnHeader;
        private ImageList imageList1;
        /// <summary>
        /// Query array passed to every background load started from AutoRefreshWS.
        /// </summary>
        string[] sTsqlCopy = new string[2];

        string[] sTsql = new string[1];
        private ImageList imgActionInfo;

        DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo downHitInfo = null;

        int iSelectedFolderId = -1;
        int iNewFolderId = -1;
        /// <summary>
        /// Both folder ids read as -1 until a caller assigns them.
        /// </summary>
        public int SelectedFolderId
        {
            get
            {
                return iSelectedFolderId;
            }
            set
            {
                iSelectedFolderId = value;
            }
        }

        public int NewFolderId
        {
            get
            {
                return iNewFolderId;
            }
            set
            {
                iNewFolderId = value;
            }
        }

        int iDisplayWorkflowPane = 0;
        private DevExpress.XtraGrid.Columns.GridColumn gcSendTo;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repSendTo;
        private ToolStripMenuItem tsmForward;
        int iTotalPart = 0;
        private ToolStripMenuItem tsmClose;
        private DevExpress.XtraGrid.Columns.GridColumn gcSeq;
        private DevExpress.XtraGrid.Columns.GridColumn gcminvalue;
        private ToolStripSeparator toolStripSeparator2;
        private DevExpress.XtraGrid.Columns.GridColumn gcItemAvailableWith;
        private DevExpress.XtraGrid.Columns.GridColumn gcReadUnread;
        private System.Windows.Forms.Timer oPartTimer;
        private ToolStripMenuItem tsmSendToPFolder;
        private ToolStripButton tsmPreviewOnOff;
        private ToolStripSeparator toolStripSeparator3;

        public int DisplayWorkflowPane
        {
            get
            {
                return iDisplayWorkflowPane;
            }
            set
            {
                iDisplayWorkflowPane = value;
            }
        }

        /// <summary>
        /// Only stores the references it receives; the ref parameters are read but never
        /// reassigned, so the caller's variables stay as they were. All loading happens in the Load
        /// handler.
        /// </summary>
        public frmPartWorkspace(ref Tools roTools, ref DevExpress.XtraNavBar.NavBarControl rmonbCtrl, ref DevExpress.XtraNavBar.NavBarControl rnbcContainer)
        {
            InitializeComponent();
            monbCtrl = rmonbCtrl;
            oTools = roTools;
            nbcContainer = rnbcContainer;

        }

        #region Page Designer generated code
        private System.Windows.Forms.SplitContainer SplitGrid;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Work break down methods

        /// <summary>
        /// On load of the form read persisting variable
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmPartWorkspace_Load(object sender, System.EventArgs e)
        {
            DevExpress.XtraGrid.Views.Base.ColumnView oGV = null;
            Utilities.DocumentTools oDocTools = null;
            string sErrorMsg = string.Empty;
            try
            {
                if (iWSPreview == -1)
                    iWSPreview = 1;
                // The timer is set up before the grid. A failure reading the interval is caught
                // inside InitialiseRefreshTimer, so it shows its message but does not stop the
                // rest of Load.
                InitialiseRefreshTimer();

                oDocTools = new Utilities.DocumentTools(ref oTools);
                // get the Cached page no (1 - MainPage/2-SubPage/3-SpliterDistance)
                oDocTools.CachePrviewPage(ref sMainPage, ref sSubPage, ref sSpliterDis, ref sNavBarStatus, ref iWFZoom, Enumerators.ObjectType.BOMDocuments, Utilities.DocumentTools.PreviewCacheOperation.LoadPreview, ref sInternalSpliterDistance, ref sErrorMsg);
                int.TryParse(sSpliterDis, out iSpltDistance);

                InitailOperation();

                SetCurrentViewLayout();

                // With ColumnAutoWidth off, the grid keeps each column's width and scrolls
                // horizontally instead of squeezing every column into the view.
                if (iAdvancedView == 1)
                    gvPart.OptionsView.ColumnAutoWidth = false;

                gvPart.ClearSelection();
                // The first row is selected and focused only when the grid has rows, and the nav
                // pane state is restored only then; any cached text other than Collapsed expands
                // the pane.
                if (gvPart != null && gvPart.RowCount > 0)
                {
                    gvPart.SelectRow(0);
                    gvPart.FocusedRowHandle = 0;

                    if (sNavBarStatus == NavPaneState.Collapsed.ToString())
                        nbcContainer.OptionsNavPane.NavPaneState = NavPaneState.Collapsed;
                    else
                        nbcContainer.OptionsNavPane.NavPaneState = NavPaneState.Expanded;
                }
                DispalyPreview();
                // Registers this form with CWEIManager under the executing module name and the
                // form name; the returned status is stored but not checked.
                CWEIManager oWBIWEI = null;
                oWBIWEI = new CWEIManager(ref oTools);
                object ofrmCurrent = this;
                string sToken = string.Empty;
                int iLoggerStat = -1;
                iLoggerStat = oWBIWEI.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref ofrmCurrent, ref sToken);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, and the logging call is itself wrapped, so
                // nothing escapes the Load handler.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmPartWorkspace_Load ", this.Name, " Part");
                }
                catch
                {
                }
            }
            finally
            {
                oDocTools = null;
            }
            // Runs after the finally block, so controls are localised even when the steps above
            // failed.
            Localise();
        }


        private void InitialiseRefreshTimer()
        {
            string[] sTsql = new string[1];
            string sErrorMsg = string.Empty;
            int iTime = 0;
            int iTimeCom = -1;
            string sWhere = string.Empty;
            string sOutPut = string.Empty;
            Enumerators.ReturnCodes iRetStat = Enumerators.ReturnCodes.eUnexpected;
            try
            {

                // Single quotes in the login name are doubled so the name stays one SQL string
                // literal; a null name becomes an empty one.
                sWhere = "LOGIN_NAME = '" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";

                iRetStat = oTools.GetFieldValue("AUTO_REFRESH_WS", "USER_MSTR", sWhere, ref sOutPut, ref sErrorMsg);
                // A failed lookup becomes an exception, which the catch shows to the user and
                // logs; no timer is created then.
                if (iRetStat != Enumerators.ReturnCodes.eSuccess) throw (new Exception(sErrorMsg));
                int.TryParse(sOutPut, out iTime);

                // An empty or non-numeric value parses to 0 and, like any value below 1, leaves
                // the workspace without automatic refresh.
                if (iTime < 1)
                    return;

                oPartTimer = new System.Windows.Forms.Timer();
                // The stored value is in minutes: 5 gives 1000 * 60 * 5 = 300000 ms between ticks.
                oPartTimer.Interval = (1000 * 60) * iTime;
                oPartTimer.Start();
                // Windows Forms timer ticks arrive through the UI message loop, which cannot run
                // while this method does, so attaching the handler right after Start still catches
                // the first tick.
                oPartTimer.Tick += new EventHandler(oPartTimer_Tick);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch
                {
                }

            }
        }
        
        /// <summary>
        /// The tick only delegates; the same refresh can also be started from outside through the
        /// public AutoRefreshWS.
        /// </summary>
        void oPartTimer_Tick(object sender, EventArgs e)
        {
            AutoRefreshWS();
        }
        /// <summary>
        /// Starts at most one background load at a time. With a load outstanding a call does
        /// nothing; when the active form is not 7 it only records the missed tick. Exceptions are
        /// swallowed.
        /// </summary>
        public void AutoRefreshWS()
        {
            try
            {
                if (bIsASncCallCompleted)
                {
                    if (oTools.WSActiveForm == 7)
                    {
                        bIsASncCallCompleted = false;
                        bTimerTickedWhenNotActive = false;
                        // Example: the counter moves from 2 to 3 and 3 is published;
                        // FillPartWorkSpace then finds 3 == 3, applies the data and moves its
                        // counter to 4, so a second delivery sees 4 != 3 and is ignored.
                        iAsyncCallCount++;
                        oTools.iPartAsyncCallCount = iAsyncCallCount;
                        AsynchronousCalling(sTsqlCopy);
                    }
                    else
                        bTimerTickedWhenNotActive = true;
                }
               
            }
            catch
            {
            }
        }
        /// <summary>
        /// Applies a loaded result set only when the form's counter equals the shared one, meaning
        /// this request is the latest and has not yet been applied.
        /// </summary>
        public void FillPartWorkSpace(DataSet oDsContent)
        {
            string sErrorMsg = string.Empty;
            try
			{
                if (iAsyncCallCount == oTools.iPartAsyncCallCount)
                {
                    iAsyncCallCount++;
                    // The content is copied before it is checked, so a null set throws here and
                    // ends in the catch, which still reopens the gate.
                    oDsPartDetails = oDsContent.Copy();
                    if (oDsContent == null || oDsContent.Tables.Count < 1 || oDsContent.Tables[0].Rows.Count < 1)
                    {
                        iTotalPart = oDsPartDetails.Tables[0].Rows.Count;
                        if (lbTotalPart != null)
                            lbTotalPart.Text = "List of parts Pending: " + iTotalPart;
                        grdPart.DataSource = oDsPartDetails.Tables[0].DefaultView;
                        lblPartDetails.Enabled = true;
                        lblPartDetails.Visible = true;
                        // Negative row handles are group rows in a DevExpress grid view; -1 and -2
                        // are the first two groups, expanded so their parts are visible.
                        this.gvPart.SetRowExpanded(-1, true);
                        this.gvPart.SetRowExpanded(-2, true);

                        if (oDsPartDetails.Tables[0].Rows.Count == 0)
                        {
                            // With no rows left the workflow preview panel is emptied.
                            pWF.Controls.Clear();
                        }
                        Enable_PartBOM_MenuNavBarOptions(false, ref sErrorMsg);
                        bIsASncCallCompleted = true;
                        // Returns before SplitGrid's first panel is collapsed; only the non-empty
                        // and mismatched paths reach that step.
                        return;
                    }
                    Enable_PartBOM_MenuNavBarOptions(true, ref sErrorMsg);
                    Toggle_PartBOM_Options(true, true, ref sErrorMsg);

                    if (oDsPartDetails.Tables.Count > 0)
                    {
                        iTotalPart = oDsPartDetails.Tables[0].Rows.Count;
                        lblPartDetails.Enabled = false;
                        lblPartDetails.Visible = false;
                        if (lbTotalPart != null)
                            lbTotalPart.Text = "List of parts Pending: " + iTotalPart;
                        grdPart.DataSource = oDsPartDetails.Tables[0].DefaultView;

                        if (this.gvPart != null && this.gvPart.RowCount > 0)
                        {
                            this.gvPart.SetRowExpanded(-1, true);
                            this.gvPart.SetRowExpanded(-2, true);
                        }

                        // To Set the Number of Urgent/Routed Parts
                        int iLateReceiveItem = 0;
                        int iItemRecieved = 0;

                        // The counts are taken from the oDsParts table. Rows whose ROUTE_SUB_TYPE
                        // is 2 count as late and rows with any other value as received; for
                        // example, sub types 2, 2 and 1 give 2 and 1.
                        string rowCountString = oDsParts.Tables[0].Compute("COUNT(ROUTE_SUB_TYPE)", "ROUTE_SUB_TYPE = 2").ToString();
                        // Compute's result is turned into text first; an empty string leaves the
                        // count at 0.
                        if (rowCountString.Length > 0)
                        {
                            iLateReceiveItem = Convert.ToInt32(rowCountString);
                        }

                        rowCountString = oDsParts.Tables[0].Compute("COUNT(ROUTE_SUB_TYPE)", "ROUTE_SUB_TYPE <> 2").ToString();
                        if (rowCountString.Length > 0)
                        {
                            iItemRecieved = Convert.ToInt32(rowCountString);
                        }

                        // Reports the late and received counts for the Parts workspace through the
                        // shared tools.
                        oTools.RefreshWorkspace_Event(Shared.Tools.RefreshWS.Parts, iLateReceiveItem, iItemRecieved, 0, false);
                    }
                }

                // Also reached when the counters differ, so a superseded result reopens the gate
                // without touching the grid.
                bIsASncCallCompleted = true;
                SplitGrid.Panel1Collapsed = true;
            }
            catch (Exception ex)
            {
                // The gate is reopened on failure too; otherwise no later tick could ever start a
                // load.
                bIsASncCallCompleted = true;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FillPartWorkSpace", this.Name, " Part");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Runs the load through a new Tools instance marked with RunningOnThread = 1 instead of
        /// the shared one. It copies the server, proxy, login, token and window settings from
        /// oTools, keeps references to oTools and this form, and passes sTsql and oDsPartWKSpace to
        /// GetDataAsync.
        /// </summary>
        public void AsynchronousCalling(string[] sTsql)
        {
            try
            {
                Tools oToolsNew = new Tools();
                string sToken = string.Empty;

                oToolsNew.ApplicationName = "Wrench Enterprise";
                oToolsNew.ApplicationPath = Application.StartupPath;
                oToolsNew.LocalUserAppDataPath = Application.LocalUserAppDataPath;
                oToolsNew.ServerURL = oTools.ServerURL;
                oToolsNew.ProxyURL = oTools.ProxyURL;
                oToolsNew.ProxyUserName = oTools.ProxyUserName;
                oToolsNew.ProxyPassword = oTools.ProxyPassword;
                oToolsNew.LocalServerID = oTools.LogOnServerID;
                oToolsNew.sLogin_ID = oTools.sLogin_ID;
                // Initilise is called once the application, path, server, proxy and login id
                // values are set; login name, server ids, token and shared objects are assigned
                // after it.
                oToolsNew.Initilise();
                oToolsNew.LoginName = oTools.LoginName;
                oToolsNew.RunningOnThread = 1;
                oToolsNew.ServerID = oTools.ServerID;
                oToolsNew.UserName = oTools.UserName;
                oToolsNew.NextIdleTime = oTools.NextIdleTime;
                oToolsNew.LogID = oTools.LogID;
                oToolsNew.MainServerID = 1;
                oToolsNew.LogOnServerID = oTools.LogOnServerID;
                oToolsNew.LogOnServerName = oTools.LogOnServerName;
                oToolsNew.ServerConnectionMode = oTools.ServerConnectionMode;
                oToolsNew.sToken = oTools.sToken;
                oToolsNew.oIShowObj = oTools.oIShowObj;
                oToolsNew.oFrmReloginShared = oTools.oFrmReloginShared;
                oToolsNew.oToolsShared = oTools;
                oToolsNew.MainWindowHandle = oTools.MainWindowHandle;
                // This form is set as the part workspace object on the new instance, linking the
                // load back to it.
                oToolsNew.oPartWKSpace = this;
                oToolsNew.GetDataAsync(oToolsNew.Native, sTsql, ref oDsPartWKSpace, ref sToken, Enumerators.AsyncDataLoad.PwkSpace);
                oToolsNew = null;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AsynchronousCalling", this.Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Localise all the UI controls in this form
        /// </summary>
        private void Localise()
		        {
            string strTemp = string.Empty;
            CGuiApi oLocal = new CGuiApi();
            System.Windows.Forms.Form oTemp = null;
            string sError = string.Empty;

            try
            {

                oTemp = this;

                // A non-success return from CustomiseUI just ends the method, and exceptions are
                // swallowed, so localisation failures never reach the caller.
                if (oLocal.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref oTemp, ref sError) != (int)Enumerators.ReturnCodes.eSuccess)
                    return;
            }
            catch
            {
			            }
		        }
        #endregion

    #endregion
    }
}
