namespace PartMaster
{
    public partial class frmPartMaster : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        private System.Windows.Forms.ContextMenuStrip cmnuAAP;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmAddAP;
        private System.Windows.Forms.ToolStripMenuItem tsmRemoveAP;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolTip ttDoc;
        private System.Windows.Forms.ToolStripMenuItem tsmPrintRequest;
        private System.Windows.Forms.ToolStripMenuItem tsmScanRequest;
        private System.Windows.Forms.ToolStripMenuItem tsmcheckIn;
        private System.Windows.Forms.ToolStripMenuItem tsmcheckOut;
        private System.Windows.Forms.ToolStripMenuItem tsmUndoCheckOut;
        private System.Windows.Forms.ToolStripMenuItem tsmDetails;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label lblMessage;
        private DevExpress.XtraNavBar.NavBarControl nbcGeneology;
        private DevExpress.XtraNavBar.NavBarGroup nbgGenealogyOptions;
        private System.Windows.Forms.Panel pnlButtons;
        private DevExpress.XtraNavBar.NavBarControl nbcPartProperties;
        private DevExpress.XtraNavBar.NavBarGroup nbgPartProperties;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOkSave;
        private System.Windows.Forms.Button btnSave;
        private DevExpress.XtraNavBar.NavBarGroup nbgOptions;
        private DevExpress.XtraNavBar.NavBarGroup nbgWorkflowOptions;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer1;
        private DevExpress.XtraNavBar.NavBarControl nbcOptions;
        private DevExpress.XtraNavBar.NavBarGroup nbgPartOptions;
        private DevExpress.XtraNavBar.NavBarGroup nbgPartPropertyView;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer2;
        private DevExpress.XtraGrid.GridControl gcPartProperties;
        private DevExpress.XtraGrid.Views.Grid.GridView gvPartproperties;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer3;
        private System.Windows.Forms.Panel pnlWorkflowOPtions;
        private System.Windows.Forms.LinkLabel lblGuidedAssign;
        private System.Windows.Forms.CheckBox chkStartWorkFlow;
        private DevExpress.XtraNavBar.NavBarItem nbiSource;
        private DevExpress.XtraNavBar.NavBarItem nbiShape;
        private DevExpress.XtraGrid.Columns.GridColumn gcPartProperty;
        private DevExpress.XtraGrid.Columns.GridColumn gcDefaultValue;
        private DevExpress.XtraGrid.Columns.GridColumn gcGrpDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gcPartFieldName;
        private DevExpress.XtraGrid.Columns.GridColumn gcKeyField;
        private System.Windows.Forms.GroupBox grpbxPartprop;
        private System.Windows.Forms.Label lblLevel;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer4;
        private DevExpress.XtraTreeList.TreeList xtlGenealogy;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoKey;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcParentgenoKey;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcObject;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlclevelNumber;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlclevelcode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcleveldesc;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcIshidden;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSelectItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rpiTextEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpiDateEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiComboEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiSpinEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiButtonEdit;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navViewOptions;
        private DevExpress.XtraNavBar.NavBarItem nbiPersonilizeView;
        public System.Windows.Forms.ImageList imageList16;
        private DevExpress.XtraNavBar.NavBarGroup nbgAdvncdOptions;
        private System.Windows.Forms.ComboBox cmbFilterGenealogy;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Shared.Tools oTools;
        private frmPartSourceVendor oFrmSource;
        private bool bApplyFalse;
        private int[] oSelectedRow;
        private System.Data.DataRow[] oSelectedDataRows;
        private DevExpress.XtraGrid.Columns.GridColumn gcMandatory;
        private System.Windows.Forms.ToolStripMenuItem tsmAddAD;
        private System.Windows.Forms.ToolStripMenuItem tsmRemoveAD;
        private System.Windows.Forms.ToolStripMenuItem tsmCopyAD;
        private System.Windows.Forms.ToolStripMenuItem tsmViewAd;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.ContextMenuStrip cmnuAD;

    }
}
