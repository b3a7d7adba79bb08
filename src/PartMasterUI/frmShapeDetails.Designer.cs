#pragma warning disable 1591

namespace PartMasterUI
{
    partial class frmShapeDetails
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmShapeDetails));
            this.grpShape = new System.Windows.Forms.GroupBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtShape = new System.Windows.Forms.TextBox();
            this.lblShape = new System.Windows.Forms.Label();
            this.grpShapeDetails = new System.Windows.Forms.GroupBox();
            this.grdDimension = new DevExpress.XtraGrid.GridControl();
            this.grvVariableItems = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcAttribute = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gcFieldName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMandatory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grpConversionFactor = new System.Windows.Forms.GroupBox();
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
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.grpShape.SuspendLayout();
            this.grpShapeDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDimension)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvVariableItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSpinEdit1)).BeginInit();
            this.grpConversionFactor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdConvFactor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).BeginInit();
            this.SuspendLayout();
            // 
            // grpShape
            // 
            this.grpShape.Controls.Add(this.btnClear);
            this.grpShape.Controls.Add(this.btnBrowse);
            this.grpShape.Controls.Add(this.txtShape);
            this.grpShape.Controls.Add(this.lblShape);
            resources.ApplyResources(this.grpShape, "grpShape");
            this.grpShape.Name = "grpShape";
            this.grpShape.TabStop = false;
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtShape
            // 
            resources.ApplyResources(this.txtShape, "txtShape");
            this.txtShape.Name = "txtShape";
            this.txtShape.ReadOnly = true;
            // 
            // lblShape
            // 
            resources.ApplyResources(this.lblShape, "lblShape");
            this.lblShape.Name = "lblShape";
            // 
            // grpShapeDetails
            // 
            this.grpShapeDetails.Controls.Add(this.grdDimension);
            resources.ApplyResources(this.grpShapeDetails, "grpShapeDetails");
            this.grpShapeDetails.Name = "grpShapeDetails";
            this.grpShapeDetails.TabStop = false;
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
            // grpConversionFactor
            // 
            this.grpConversionFactor.Controls.Add(this.grdConvFactor);
            resources.ApplyResources(this.grpConversionFactor, "grpConversionFactor");
            this.grpConversionFactor.Name = "grpConversionFactor";
            this.grpConversionFactor.TabStop = false;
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
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmShapeDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpConversionFactor);
            this.Controls.Add(this.grpShapeDetails);
            this.Controls.Add(this.grpShape);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmShapeDetails";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmShapeDetails_Load);
            this.grpShape.ResumeLayout(false);
            this.grpShape.PerformLayout();
            this.grpShapeDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDimension)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvVariableItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSpinEdit1)).EndInit();
            this.grpConversionFactor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdConvFactor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpShape;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox txtShape;
        private System.Windows.Forms.Label lblShape;
        private System.Windows.Forms.GroupBox grpShapeDetails;
        private System.Windows.Forms.GroupBox grpConversionFactor;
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
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
    }
}
#pragma warning restore 1591
