using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using System.Collections.Generic;

namespace PartMaster
{
    public partial class frmPartSearch : System.Windows.Forms.Form
    {


        private void InitializeComponentPart3()
        {           
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPartSearch));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            this.gcClassID.OptionsFilter.AllowAutoFilter = false;
            this.gcClassID.OptionsFilter.AllowFilter = false;        
            // 
            // gcClassDesc
            // 
            resources.ApplyResources(this.gcClassDesc, "gcClassDesc");
            this.gcClassDesc.FieldName = "CLASS_NAME";
            this.gcClassDesc.Name = "gcClassDesc";
            this.gcClassDesc.OptionsColumn.AllowEdit = false;
            this.gcClassDesc.OptionsColumn.AllowFocus = false;
            this.gcClassDesc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcClassDesc.OptionsColumn.AllowIncrementalSearch = false;
            this.gcClassDesc.OptionsColumn.AllowMove = false;
            this.gcClassDesc.OptionsColumn.ReadOnly = true;
            this.gcClassDesc.OptionsColumn.ShowInCustomizationForm = false;
            this.gcClassDesc.OptionsFilter.AllowAutoFilter = false;
            // 
            // gcCharID
            // 
            resources.ApplyResources(this.gcCharID, "gcCharID");
            this.gcCharID.FieldName = "CHAR_ID";
            this.gcCharID.Name = "gcCharID";
            this.gcCharID.OptionsColumn.AllowEdit = false;
            this.gcCharID.OptionsColumn.AllowFocus = false;
            this.gcCharID.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcCharID.OptionsColumn.AllowIncrementalSearch = false;
            this.gcCharID.OptionsColumn.AllowMove = false;
            this.gcCharID.OptionsColumn.ReadOnly = true;
            this.gcCharID.OptionsColumn.ShowInCustomizationForm = false;
            this.gcCharID.OptionsFilter.AllowAutoFilter = false;
            this.gcCharID.OptionsFilter.AllowFilter = false;
            //
            // riNumberEditGC
            //
            resources.ApplyResources(this.riNumberEditGC, "riNumberEditGC");
            this.riNumberEditGC.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riNumberEditGC.Name = "riNumberEditGC";
            // 
            // riTextEditGC
            // 
            resources.ApplyResources(this.riTextEditGC, "riTextEditGC");
            this.riTextEditGC.Name = "riTextEditGC";
            // 
            // riDateEditGC
            // 
            resources.ApplyResources(this.riDateEditGC, "riDateEditGC");
            this.riDateEditGC.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDateEditGC.Buttons")))) });
            this.riDateEditGC.DisplayFormat.FormatString = "dd-MMM-yyyy ";
            this.riDateEditGC.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.riDateEditGC.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDateEditGC.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.riDateEditGC.Mask.EditMask = resources.GetString("riDateEditGC.Mask.EditMask");
            this.riDateEditGC.Name = "riDateEditGC";
            this.riDateEditGC.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // ribtnLov
            // 
            resources.ApplyResources(this.ribtnLov, "ribtnLov");
            this.ribtnLov.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ribtnLov.Name = "ribtnLov";
            this.ribtnLov.Click += new System.EventHandler(this.ribtnLov_Click);
            //
            // panel19
            //
            this.panel19.Controls.Add(this.label9);
            resources.ApplyResources(this.panel19, "panel19");
            this.panel19.Name = "panel19";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            //
            // panel23
            //
            this.panel23.Controls.Add( this.tableLayoutPanel3);
            resources.ApplyResources(this.panel23, "panel23");
            this.panel23.Name = "panel23"; 
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.lblMessage, 4, 0);
            this.tableLayoutPanel3.Controls.Add(this.chkIncludePlantAttrib, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.chkShowCustomView, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.label10, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.nudMaxRecords, 3, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            //
            // lblMessage
            //
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            //
            // chkIncludePlantAttrib
            //
            resources.ApplyResources(this.chkIncludePlantAttrib, "chkIncludePlantAttrib");
            this.chkIncludePlantAttrib.Name = "chkIncludePlantAttrib";
            this.chkIncludePlantAttrib.UseVisualStyleBackColor = true;
            this.chkIncludePlantAttrib.CheckedChanged += new System.EventHandler(this.chkIncludePlantAttrib_CheckedChanged);
            //
            // chkShowCustomView
            //
            resources.ApplyResources(this.chkShowCustomView, "chkShowCustomView");
            this.chkShowCustomView.Name = "chkShowCustomView";
            this.chkShowCustomView.UseVisualStyleBackColor = true;
            this.chkShowCustomView.CheckedChanged += new System.EventHandler(this.chkShowCustomView_CheckedChanged);
            //
            // label10
            //
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            //
            // nudMaxRecords
            //
            resources.ApplyResources(this.nudMaxRecords, "nudMaxRecords");
            this.nudMaxRecords.Maximum = new decimal(new int[] {
            200000,
            0,
            0,
            0});
            this.nudMaxRecords.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudMaxRecords.Name = "nudMaxRecords";
            this.nudMaxRecords.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            //
            // panel21
            //
            this.panel21.Controls.Add(this.splitContainer2);
            this.panel21.Controls.Add(this.pictureBox4);
            this.panel21.Controls.Add(this.treeList2);
            resources.ApplyResources(this.panel21, "panel21");
            this.panel21.Name = "panel21";
            //
            // splitContainer2
            //
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel2.Controls.Add(this.panel22);
            //
            // panel22
            //
            this.panel22.Controls.Add(this.pbWorkInProgress);
            this.panel22.Controls.Add(this.grdSR);
            this.panel22.Controls.Add(this.xtlSR);
            resources.ApplyResources(this.panel22, "panel22");
            this.panel22.Name = "panel22";
            // 
            // pbWorkInProgress
            // 
            resources.ApplyResources(this.pbWorkInProgress, "pbWorkInProgress");
            this.pbWorkInProgress.Name = "pbWorkInProgress";
            this.pbWorkInProgress.TabStop = false;
            // 
            // grdSR
            // 
            this.grdSR.ContextMenuStrip = this.cmnuExp;
            resources.ApplyResources(this.grdSR, "grdSR");
            gridLevelNode1.RelationName = "Level1";
            this.grdSR.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.grdSR.MainView = this.gridViewSR;
            this.grdSR.Name = "grdSR";
            this.grdSR.ToolTipController = this.toolTipController;
            this.grdSR.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSR});
            this.grdSR.DoubleClick += new System.EventHandler(this.grdSR_DoubleClick);
            // 
            // cmnuExp
            // 
            this.cmnuExp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmExport,
            this.tsmUnformattedExport,
            this.toolStripSeparator1,
            this.tsmRevise,
            this.tsmFasttrack,
            this.toolStripSeparator3,
            this.tsmViewBOM,
            this.tsmPartProperties,
            this.tsmBOMProperties,
            this.toolStripSeparator4,
            this.tsmCreateFrom,
            this.tsmCreateSpecial,
            this.tsmUpdateGenealogy,
            this.tsmViewProcessStructure});
            this.cmnuExp.Name = "cmnuRD";
            resources.ApplyResources(this.cmnuExp, "cmnuExp");
            this.cmnuExp.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuAAP_Opening);
            // 
            // tsmExport
            // 
            resources.ApplyResources(this.tsmExport, "tsmExport");
            this.tsmExport.Name = "tsmExport";
            this.tsmExport.Click += new System.EventHandler(this.tsmExport_Click);
            // 
            // tsmUnformattedExport
            // 
            this.tsmUnformattedExport.Image = global::PartMasterUI.Properties.Resources.nbiExportExcel1;
            this.tsmUnformattedExport.Name = "tsmUnformattedExport";
            resources.ApplyResources(this.tsmUnformattedExport, "tsmUnformattedExport");
            this.tsmUnformattedExport.Click += new System.EventHandler(this.tsmUnformattedExport_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsmRevise
            // 
            this.tsmRevise.Name = "tsmRevise";
            resources.ApplyResources(this.tsmRevise, "tsmRevise");
            this.tsmRevise.Click += new System.EventHandler(this.tsmRevise_Click);
            // 
            // tsmFasttrack
            // 
            this.tsmFasttrack.Name = "tsmFasttrack";
            resources.ApplyResources(this.tsmFasttrack, "tsmFasttrack");
            this.tsmFasttrack.Click += new System.EventHandler(this.tsmFasttrack_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tsmViewBOM
            // 
            this.tsmViewBOM.Name = "tsmViewBOM";
            resources.ApplyResources(this.tsmViewBOM, "tsmViewBOM");
            this.tsmViewBOM.Click += new System.EventHandler(this.tsmViewBOM_Click);
            // 
            // tsmPartProperties
            // 
            this.tsmPartProperties.Name = "tsmPartProperties";
            resources.ApplyResources(this.tsmPartProperties, "tsmPartProperties");
            this.tsmPartProperties.Click += new System.EventHandler(this.tsmPartProperties_Click);
            // 
            // tsmBOMProperties
            // 
            this.tsmBOMProperties.Name = "tsmBOMProperties";
            resources.ApplyResources(this.tsmBOMProperties, "tsmBOMProperties");
            this.tsmBOMProperties.Click += new System.EventHandler(this.tsmBOMProperties_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // tsmCreateFrom
            // 
            this.tsmCreateFrom.Name = "tsmCreateFrom";
            resources.ApplyResources(this.tsmCreateFrom, "tsmCreateFrom");
            this.tsmCreateFrom.Click += new System.EventHandler(this.tsmCreateFrom_Click);
            // 
            // tsmCreateSpecial
            // 
            this.tsmCreateSpecial.Name = "tsmCreateSpecial";
            resources.ApplyResources(this.tsmCreateSpecial, "tsmCreateSpecial");
            this.tsmCreateSpecial.Click += new System.EventHandler(this.tsmCreateSpecial_Click);
            // 
            // tsmUpdateGenealogy
            // 
            this.tsmUpdateGenealogy.Name = "tsmUpdateGenealogy";
            resources.ApplyResources(this.tsmUpdateGenealogy, "tsmUpdateGenealogy");
            this.tsmUpdateGenealogy.Click += new System.EventHandler(this.tsmUpdateGenealogy_Click);
            // 
            // tsmViewProcessStructure
            // 
            this.tsmViewProcessStructure.Name = "tsmViewProcessStructure";
            resources.ApplyResources(this.tsmViewProcessStructure, "tsmViewProcessStructure");
            this.tsmViewProcessStructure.Click += new System.EventHandler(this.tsmViewProcessStructure_Click);
            // 
            // gridViewSR
            //
            this.gridViewSR.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcPartID,
            this.gcRevNo,
            this.gcPartNo,
            this.gcPartDesc,
            this.gcPartLongDesc,
            this.gridColumn1,
            this.gcProcessExists,
            this.gcPlantDesc,
            this.gcUserRevNo,
            this.gcStatusInternal,            
            this.gcStatus,
            this.gcPartGenealogy,
            this.gcPartType,
            this.gcUOM,
            this.gcSource,
            this.gcShape,
            this.gcWorkFlow,
            this.gcManufacturerPartNo,
            this.gcClbtrPartNo,
            this.gcCost,
            this.gcOldPartNo,
            this.gcEndOfLife,
            this.gcIsUnderRev,
            this.gcIsDesignDriven,
            this.gcAssemblyDriven,
            this.gcIsAssembly,
            this.gcIsConfigurable,
            this.gcIsAppReqd,
            this.gcIsCirRefReqd,
            this.gcIsWFReqd,
            this.gcCreatedBy,
            this.gcCreatedOn,
            this.gcReleasedBy,
            this.gcReleasedOn,
            this.gcApprovedBy,
            this.gcApprovedOn,
            this.gcLastEditedBy,
            this.gcLastEditedOn,
            this.gcRejectedBy,
            this.gcRejectedOn,
            this.gcRevisedBy,
            this.gcRevisedOn,
            this.gcObsolatedBy,
            this.gcObsolatedOn,
            this.gcRevokedBy,
            this.gcRevokedOn,            
            this.gcpartImage,
            this.gcLinkRefer,
            this.gdVendorName,
            this.gcVendorRemarks,
            this.gcERPStatus,
            this.gcUnitWeight,
            this.gcERPStatusCode,
            this.gcWeightUOM,
            this.gcPlantCode });
            this.gridViewSR.GridControl = this.grdSR;
            resources.ApplyResources(this.gridViewSR, "gridViewSR");
            this.gridViewSR.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem((DevExpress.Data.SummaryItemType)(resources.GetObject("gridViewSR.GroupSummary")), resources.GetString("gridViewSR.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gridViewSR.GroupSummary2"))), resources.GetString("gridViewSR.GroupSummary3"))});
            this.gridViewSR.Name = "gridViewSR";
            this.gridViewSR.OptionsBehavior.Editable = false;
            this.gridViewSR.OptionsMenu.EnableColumnMenu = false;
            this.gridViewSR.OptionsView.ColumnAutoWidth = false;
            this.gridViewSR.OptionsView.ShowAutoFilterRow = true;
            this.gridViewSR.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridViewSR_KeyDown);
            this.gridViewSR.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridViewSR_KeyUp);
            this.gridViewSR.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridViewSR_MouseDown);
            this.gridViewSR.DoubleClick += new System.EventHandler(this.gridViewSR_DoubleClick);
            //      
            // gcPartID
            // 
            resources.ApplyResources(this.gcPartID, "gcPartID");
            this.gcPartID.FieldName = "PART_ID";
            this.gcPartID.Name = "gcPartID";            
            // 
            // gcRevNo
            // 
            resources.ApplyResources(this.gcRevNo, "gcRevNo");
            this.gcRevNo.FieldName = "INT_REV_NO";
            this.gcRevNo.MinWidth = 30;
            this.gcRevNo.Name = "gcRevNo";
            // 
            // gcPartNo
            // 
            resources.ApplyResources(this.gcPartNo, "gcPartNo");
            this.gcPartNo.FieldName = "PART_NO";
            this.gcPartNo.Name = "gcPartNo";
            // 
            // gcPartDesc
            // 
            resources.ApplyResources(this.gcPartDesc, "gcPartDesc");
            this.gcPartDesc.FieldName = "PART_DESC";           
            this.gcPartDesc.Name = "gcPartDesc";
            // 
            // gcPartLongDesc
            // 
            resources.ApplyResources(this.gcPartLongDesc, "gcPartLongDesc");
            this.gcPartLongDesc.FieldName = "PART_LONG_DESC";
            this.gcPartLongDesc.Name = "gcPartLongDesc";
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "BOM_EXISTS";
            this.gridColumn1.Name = "gridColumn1";
            // 
            // gcProcessExists
            // 
            resources.ApplyResources(this.gcProcessExists, "gcProcessExists");
            this.gcProcessExists.FieldName = "PROCESS_EXISTS";
            this.gcProcessExists.Name = "gcProcessExists";
            // 
            // gcPlantDesc
            // 
            resources.ApplyResources(this.gcPlantDesc, "gcPlantDesc");
            this.gcPlantDesc.FieldName = "PLANT_DESC";
            this.gcPlantDesc.Name = "gcPlantDesc";
            this.gcPlantDesc.OptionsColumn.AllowEdit = false;
            // 
            // gcUserRevNo
            // 
            resources.ApplyResources(this.gcUserRevNo, "gcUserRevNo");
            this.gcUserRevNo.FieldName = "USER_REV_NO";
            this.gcUserRevNo.Name = "gcUserRevNo";
            // 
            // gcStatusInternal
            // 
            resources.ApplyResources(this.gcStatusInternal, "gcStatusInternal");
            this.gcStatusInternal.FieldName = "PART_STATUS";
            this.gcStatusInternal.Name = "gcStatusInternal";            
            //
            // gcStatus
            //
            resources.ApplyResources(this.gcStatus, "gcStatus");
            this.gcStatus.FieldName = "PART_STATUS_DISP";
            this.gcStatus.Name = "gcStatus";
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
            // 
            // gcUOM
            // 
            resources.ApplyResources(this.gcUOM, "gcUOM");
            this.gcUOM.FieldName = "UOM";
            this.gcUOM.Name = "gcUOM";
            // 
            // gcSource
            // 
            resources.ApplyResources(this.gcSource, "gcSource");
            this.gcSource.FieldName = "SOURCE_NAME";
            this.gcSource.Name = "gcSource";
            // 
            // gcShape
            // 
            resources.ApplyResources(this.gcShape, "gcShape");
            this.gcShape.FieldName = "SHAPE_CODE";
            this.gcShape.Name = "gcShape";
            // 
            // gcWorkFlow
            // 
            resources.ApplyResources(this.gcWorkFlow, "gcWorkFlow");
            this.gcWorkFlow.FieldName = "WF_TEAM_NAME";
            this.gcWorkFlow.Name = "gcWorkFlow";
            // 
            // gcManufacturerPartNo
            // 
            resources.ApplyResources(this.gcManufacturerPartNo, "gcManufacturerPartNo");
            this.gcManufacturerPartNo.FieldName = "MANUFACTURER_PART_NO";
            this.gcManufacturerPartNo.Name = "gcManufacturerPartNo";
            // 
            // gcClbtrPartNo
            // 
            resources.ApplyResources(this.gcClbtrPartNo, "gcClbtrPartNo");
            this.gcClbtrPartNo.FieldName = "CLBTR_PART_NO";
            this.gcClbtrPartNo.Name = "gcClbtrPartNo";
            // 
            // gcCost
            // 
            resources.ApplyResources(this.gcCost, "gcCost");
            this.gcCost.FieldName = "COST";
            this.gcCost.Name = "gcCost";            
            // 
            // gcOldPartNo
            // 
            resources.ApplyResources(this.gcOldPartNo, "gcOldPartNo");
            this.gcOldPartNo.FieldName = "OLD_PART_NO";
            this.gcOldPartNo.Name = "gcOldPartNo";
            // 
            // gcEndOfLife
            // 
            resources.ApplyResources(this.gcEndOfLife, "gcEndOfLife");
            this.gcEndOfLife.FieldName = "END_OF_LIFE";
            this.gcEndOfLife.Name = "gcEndOfLife";
            // 
            // gcIsUnderRev
            // 
            resources.ApplyResources(this.gcIsUnderRev, "gcIsUnderRev");
            this.gcIsUnderRev.FieldName = "IS_UNDER_REV_DISP";
            this.gcIsUnderRev.Name = "gcIsUnderRev";
            // 
            // gcIsDesignDriven
            // 
            resources.ApplyResources(this.gcIsDesignDriven, "gcIsDesignDriven");
            this.gcIsDesignDriven.FieldName = "IS_DESIGN_DRIVEN_DISP";
            this.gcIsDesignDriven.Name = "gcIsDesignDriven";
            // 
            // gcAssemblyDriven
            // 
            resources.ApplyResources(this.gcAssemblyDriven, "gcAssemblyDriven");
            this.gcAssemblyDriven.FieldName = "IS_ASSEMBLY_DRIVEN_DISP";
            this.gcAssemblyDriven.Name = "gcAssemblyDriven";
            // 
            // gcIsAssembly
            // 
            resources.ApplyResources(this.gcIsAssembly, "gcIsAssembly");
            this.gcIsAssembly.FieldName = "IS_ASSEMBLY_DISP";
            this.gcIsAssembly.Name = "gcIsAssembly";
            // 
            // gcIsConfigurable
            // 
            resources.ApplyResources(this.gcIsConfigurable, "gcIsConfigurable");
            this.gcIsConfigurable.FieldName = "IS_CONFIGURABLE_DISP";
            this.gcIsConfigurable.Name = "gcIsConfigurable";
            // 
            // gcIsAppReqd
            // 
            resources.ApplyResources(this.gcIsAppReqd, "gcIsAppReqd");
            this.gcIsAppReqd.FieldName = "IS_APPROVAL_REQD_DISP";
            this.gcIsAppReqd.Name = "gcIsAppReqd";
            // 
            // gcIsCirRefReqd
            // 
            resources.ApplyResources(this.gcIsCirRefReqd, "gcIsCirRefReqd");
            this.gcIsCirRefReqd.FieldName = "IS_CIR_REF_REQD_DISP";
            this.gcIsCirRefReqd.Name = "gcIsCirRefReqd";
            //
            // gcIsWFReqd
            //
            resources.ApplyResources(this.gcIsWFReqd, "gcIsWFReqd");
            this.gcIsWFReqd.FieldName = "IS_WF_REQD_DISP";
            this.gcIsWFReqd.Name = "gcIsWFReqd";
            // 
            // gcCreatedBy
            // 
            resources.ApplyResources(this.gcCreatedBy, "gcCreatedBy");
            this.gcCreatedBy.FieldName = "CREATED_BY";
            this.gcCreatedBy.Name = "gcCreatedBy";
            // 
            // gcCreatedOn
            // 
            resources.ApplyResources(this.gcCreatedOn, "gcCreatedOn");
            this.gcCreatedOn.FieldName = "CREATED_ON";
            this.gcCreatedOn.Name = "gcCreatedOn";
            // 
            // gcReleasedBy
            // 
            resources.ApplyResources(this.gcReleasedBy, "gcReleasedBy");
            this.gcReleasedBy.FieldName = "RELEASED_BY";
            this.gcReleasedBy.Name = "gcReleasedBy";
            // 
            // gcReleasedOn
            // 
            resources.ApplyResources(this.gcReleasedOn, "gcReleasedOn");
            this.gcReleasedOn.FieldName = "RELEASED_ON";
            this.gcReleasedOn.Name = "gcReleasedOn";
            // 
            // gcApprovedBy
            // 
            resources.ApplyResources(this.gcApprovedBy, "gcApprovedBy");
            this.gcApprovedBy.FieldName = "APPROVED_BY";
            this.gcApprovedBy.Name = "gcApprovedBy";
            // 
            // gcApprovedOn
            // 
            resources.ApplyResources(this.gcApprovedOn, "gcApprovedOn");
            this.gcApprovedOn.FieldName = "APPROVED_ON";
            this.gcApprovedOn.Name = "gcApprovedOn";
            // 
            // gcLastEditedBy
            // 
            resources.ApplyResources(this.gcLastEditedBy, "gcLastEditedBy");
            this.gcLastEditedBy.FieldName = "LAST_EDITED_BY";
            this.gcLastEditedBy.Name = "gcLastEditedBy";
            // 
            // gcLastEditedOn
            // 
            resources.ApplyResources(this.gcLastEditedOn, "gcLastEditedOn");
            this.gcLastEditedOn.FieldName = "LAST_EDITED_ON";
            this.gcLastEditedOn.Name = "gcLastEditedOn";
            // 
            // gcRejectedBy
            // 
            resources.ApplyResources(this.gcRejectedBy, "gcRejectedBy");
            this.gcRejectedBy.FieldName = "REJECTED_BY";
            this.gcRejectedBy.Name = "gcRejectedBy";
            // 
            // gcRejectedOn
            // 
            resources.ApplyResources(this.gcRejectedOn, "gcRejectedOn");
            this.gcRejectedOn.FieldName = "REJECTED_ON";
            this.gcRejectedOn.Name = "gcRejectedOn";
            // 
            // gcRevisedBy
            // 
            resources.ApplyResources(this.gcRevisedBy, "gcRevisedBy");
            this.gcRevisedBy.FieldName = "REVISED_BY";
            this.gcRevisedBy.Name = "gcRevisedBy";
            // 
            // gcRevisedOn
            // 
            resources.ApplyResources(this.gcRevisedOn, "gcRevisedOn");
            this.gcRevisedOn.FieldName = "REVISED_ON";
            this.gcRevisedOn.Name = "gcRevisedOn";
            // 
            // gcObsolatedBy
            // 
            resources.ApplyResources(this.gcObsolatedBy, "gcObsolatedBy");
            this.gcObsolatedBy.FieldName = "OBSOLETED_BY";
            this.gcObsolatedBy.Name = "gcObsolatedBy";
            // 
            // gcObsolatedOn
            // 
            resources.ApplyResources(this.gcObsolatedOn, "gcObsolatedOn");
            this.gcObsolatedOn.FieldName = "OBSOLETED_ON";
            this.gcObsolatedOn.Name = "gcObsolatedOn";
            // 
            // gcRevokedBy
            // 
            resources.ApplyResources(this.gcRevokedBy, "gcRevokedBy");
            this.gcRevokedBy.FieldName = "REVOKED_BY";
            this.gcRevokedBy.Name = "gcRevokedBy";
            // 
            // gcRevokedOn
            // 
            resources.ApplyResources(this.gcRevokedOn, "gcRevokedOn");
            this.gcRevokedOn.FieldName = "REVOKED_ON";
            this.gcRevokedOn.Name = "gcRevokedOn";
            // 
            // gcpartImage
            // 
            resources.ApplyResources(this.gcpartImage, "gcpartImage");
            this.gcpartImage.ColumnEdit = this.riicPartImage;
            this.gcpartImage.FieldName = "PART_IMAGE";
            this.gcpartImage.Name = "gcpartImage";
            this.gcpartImage.OptionsColumn.AllowEdit = false;
            this.gcpartImage.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcpartImage.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcpartImage.OptionsColumn.ReadOnly = true;
            this.gcpartImage.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcLinkRefer
            // 
            resources.ApplyResources(this.gcLinkRefer, "gcLinkRefer");
            this.gcLinkRefer.ColumnEdit = this.riicAttachment;
            this.gcLinkRefer.FieldName = "LINK_REFER";
            this.gcLinkRefer.Name = "gcLinkRefer";
            this.gcLinkRefer.OptionsColumn.AllowEdit = false;
            this.gcLinkRefer.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcLinkRefer.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcLinkRefer.OptionsColumn.ReadOnly = true;
            this.gcLinkRefer.OptionsColumn.ShowInCustomizationForm = false;
            //
            // gdVendorName
            //
            resources.ApplyResources(this.gdVendorName, "gdVendorName");
            this.gdVendorName.FieldName = "VENDOR_NAME";
            this.gdVendorName.Name = "gdVendorName";
            //
            // gcVendorRemarks
            //
            resources.ApplyResources(this.gcVendorRemarks, "gcVendorRemarks");
            this.gcVendorRemarks.FieldName = "VENDOR_REMARKS";
            this.gcVendorRemarks.Name = "gcVendorRemarks";
            // 
            // gcERPStatus
            // 
            resources.ApplyResources(this.gcERPStatus, "gcERPStatus");
            this.gcERPStatus.FieldName = "ERP_STATUS";
            this.gcERPStatus.Name = "gcERPStatus";
            // 
            // gcUnitWeight
            // 
            resources.ApplyResources(this.gcUnitWeight, "gcUnitWeight");
            this.gcUnitWeight.FieldName = "UNIT_WEIGHT";
            this.gcUnitWeight.Name = "gcUnitWeight";
            // 
            // gcERPStatusCode
            //
            resources.ApplyResources(this.gcERPStatusCode, "gcERPStatusCode");
            this.gcERPStatusCode.FieldName = "ERP_STATUS_CODE";
            this.gcERPStatusCode.Name = "gcERPStatusCode";
            // 
            // gcWeightUOM
            // 
            resources.ApplyResources(this.gcWeightUOM, "gcWeightUOM");
            this.gcWeightUOM.FieldName = "WEIGHT_UOM";
            this.gcWeightUOM.Name = "gcWeightUOM";
            //
            // gcPlantCode
            // 
            resources.ApplyResources(this.gcPlantCode, "gcPlantCode");
            this.gcPlantCode.FieldName = "PLANT_CODE";
            this.gcPlantCode.Name = "gcPlantCode";
            // 
            // toolTipController
            // 
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
            // 
            // xtlSR
            // 
            this.xtlSR.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcPartID,
            this.tlcRevNo,
            this.tlcPartNo,
            this.tlcPartDesc,
            this.tlcPartLongDesc,
            this.treeListColumn40,
            this.tlcProcessExists,
            this.tlcUserRevNo,
            this.tlcStatusInternal,            
            this.tlcPlantDesc,
            this.tlcStatus,
            this.tlcPartGenealogy,
            this.tlcPartType,
            this.tlcUOM,
            this.tlcSource,
            this.tlcShape,
            this.tlcWorkFlow,
            this.tlcManufacturerPartNo,
            this.tlcClbtrPartNo,
            this.tlcCost,
            this.tlcOldPartNo,
            this.tlcEndOfLife,
            this.tlcIsUnderRev,
            this.tlcIsDesignDriven,
            this.tlcAssemblyDriven,
            this.tlcIsAssembly,
            this.tlcIsConfigurable,
            this.tlcIsAppReqd,
            this.tlcIsCirRefReqd,
            this.tlcIsWFReqd,
            this.tlcCreatedBy,
            this.tlcCreatedOn,
            this.tlcReleasedBy,
            this.tlcReleasedOn,
            this.tlcApprovedBy,
            this.tlcApprovedOn,
            this.tlcLastEditedBy,
            this.tlcLastEditedOn,
            this.tlcRejectedBy,
            this.tlcRejectedOn,
            this.tlcRevisedBy,
            this.tlcRevisedOn,
            this.tlcObsolatedBy,
            this.tlcObsolatedOn,
            this.tlcRevokedBy,
            this.tlcRevokedOn,
            this.tlcPartImage,
            this.tlcLinkRefer,
            this.tlcHasLinkedDocs,
            this.tlcHasReferedDocs,
            this.tlcVendorName,
            this.tlcVendorRemarks,
            this.tlcERPStatus,
            this.tlcUnitWeight,
            this.tlcERPStatusCode,
            this.tlcWeightUOM, 
            this.tlcPlantCode  });            
            this.xtlSR.ContextMenuStrip = this.cmnuExp;
            resources.ApplyResources(this.xtlSR, "xtlSR");
            this.xtlSR.Name = "xtlSR";
            this.xtlSR.OptionsBehavior.Editable = false;
            this.xtlSR.OptionsMenu.EnableColumnMenu = false;
            this.xtlSR.OptionsMenu.EnableFooterMenu = false;
            this.xtlSR.OptionsSelection.MultiSelect = true;
            this.xtlSR.OptionsView.AutoWidth = false;
            this.xtlSR.OptionsView.ShowRoot = false;
            this.xtlSR.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riictreeListPartImage,
            this.riictreeListLinkRefer });
            this.xtlSR.ToolTipController = this.toolTipController;
            this.xtlSR.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlSR_FocusedNodeChanged);
            this.xtlSR.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xtlSR_KeyDown);
            this.xtlSR.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.xtlSR_MouseDoubleClick);
            this.xtlSR.MouseDown += new System.Windows.Forms.MouseEventHandler(this.xtlSR_MouseDown);          
            // 
            // tlcPartID
            // 
            resources.ApplyResources(this.tlcPartID, "tlcPartID");
            this.tlcPartID.FieldName = "PART_ID";
            this.tlcPartID.Name = "tlcPartID";            
            // 
            // tlcRevNo
            // 
            resources.ApplyResources(this.tlcRevNo, "tlcRevNo");
            this.tlcRevNo.FieldName = "INT_REV_NO";
            this.tlcRevNo.Name = "tlcRevNo";
            // 
            // tlcPartNo
            // 
            resources.ApplyResources(this.tlcPartNo, "tlcPartNo");
            this.tlcPartNo.FieldName = "PART_NO";
            this.tlcPartNo.Name = "tlcPartNo";
            // 
            // tlcPartDesc
            // 
            resources.ApplyResources(this.tlcPartDesc, "tlcPartDesc");
            this.tlcPartDesc.FieldName = "PART_DESC";
            this.tlcPartDesc.Name = "tlcPartDesc";
            // 
            // tlcPartLongDesc
            // 
            resources.ApplyResources(this.tlcPartLongDesc, "tlcPartLongDesc");
            this.tlcPartLongDesc.FieldName = "PART_LONG_DESC";
            this.tlcPartLongDesc.Name = "tlcPartLongDesc";
            // 
            // treeListColumn40
            // 
            resources.ApplyResources(this.treeListColumn40, "treeListColumn40");
            this.treeListColumn40.FieldName = "BOM_EXISTS";
            this.treeListColumn40.Name = "treeListColumn40";
            // 
            // tlcProcessExists
            // 
            resources.ApplyResources(this.tlcProcessExists, "tlcProcessExists");
            this.tlcProcessExists.FieldName = "PROCESS_EXISTS";
            this.tlcProcessExists.Name = "tlcProcessExists";
            // 
            // tlcUserRevNo
            // 
            resources.ApplyResources(this.tlcUserRevNo, "tlcUserRevNo");
            this.tlcUserRevNo.FieldName = "USER_REV_NO";
            this.tlcUserRevNo.Name = "tlcUserRevNo";
            // 
            // tlcStatusInternal
            // 
            resources.ApplyResources(this.tlcStatusInternal, "tlcStatusInternal");
            this.tlcStatusInternal.FieldName = "PART_STATUS";
            this.tlcStatusInternal.Name = "tlcStatusInternal";            
            // 
            // tlcPlantDesc
            // 
            resources.ApplyResources(this.tlcPlantDesc, "tlcPlantDesc");
            this.tlcPlantDesc.FieldName = "PLANT_DESC";
            this.tlcPlantDesc.Name = "tlcPlantDesc";
            this.tlcPlantDesc.OptionsColumn.AllowEdit = false;
            // 
            // tlcStatus
            // 
            resources.ApplyResources(this.tlcStatus, "tlcStatus");
            this.tlcStatus.FieldName = "PART_STATUS_DISP";
            this.tlcStatus.Name = "tlcStatus";            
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
            this.tlcPartType.FieldName = "PART_TYPE_CODE";
            this.tlcPartType.Name = "tlcPartType";
            // 
            // tlcUOM
            // 
            resources.ApplyResources(this.tlcUOM, "tlcUOM");
            this.tlcUOM.FieldName = "UOM";
            this.tlcUOM.Name = "tlcUOM";
            // 
            // tlcSource
            // 
            resources.ApplyResources(this.tlcSource, "tlcSource");
            this.tlcSource.FieldName = "SOURCE_NAME";
            this.tlcSource.Name = "tlcSource";
            // 
            // tlcShape
            // 
            resources.ApplyResources(this.tlcShape, "tlcShape");
            this.tlcShape.FieldName = "SHAPE_CODE";
            this.tlcShape.Name = "tlcShape";
            // 
            // tlcWorkFlow
            // 
            resources.ApplyResources(this.tlcWorkFlow, "tlcWorkFlow");
            this.tlcWorkFlow.FieldName = "WF_TEAM_NAME";
            this.tlcWorkFlow.Name = "tlcWorkFlow";
            // 
            // tlcManufacturerPartNo
            // 
            resources.ApplyResources(this.tlcManufacturerPartNo, "tlcManufacturerPartNo");
            this.tlcManufacturerPartNo.FieldName = "MANUFACTURER_PART_NO";
            this.tlcManufacturerPartNo.Name = "tlcManufacturerPartNo";
            // 
            // tlcClbtrPartNo
            // 
            resources.ApplyResources(this.tlcClbtrPartNo, "tlcClbtrPartNo");
            this.tlcClbtrPartNo.FieldName = "CLBTR_PART_NO";
            this.tlcClbtrPartNo.Name = "tlcClbtrPartNo";
            // 
            // tlcCost
            // 
            resources.ApplyResources(this.tlcCost, "tlcCost");
            this.tlcCost.FieldName = "COST";
            this.tlcCost.Name = "tlcCost";            
            // 
            // tlcOldPartNo
            // 
            resources.ApplyResources(this.tlcOldPartNo, "tlcOldPartNo");
            this.tlcOldPartNo.FieldName = "OLD_PART_NO";
            this.tlcOldPartNo.Name = "tlcOldPartNo";
            // 
            // tlcEndOfLife
            // 
            resources.ApplyResources(this.tlcEndOfLife, "tlcEndOfLife");
            this.tlcEndOfLife.FieldName = "END_OF_LIFE";
            this.tlcEndOfLife.Name = "tlcEndOfLife";
            // 
            // tlcIsUnderRev
            // 
            resources.ApplyResources(this.tlcIsUnderRev, "tlcIsUnderRev");
            this.tlcIsUnderRev.FieldName = "IS_UNDER_REV_DISP";
            this.tlcIsUnderRev.Name = "tlcIsUnderRev";
            // 
            // tlcIsDesignDriven
            // 
            resources.ApplyResources(this.tlcIsDesignDriven, "tlcIsDesignDriven");
            this.tlcIsDesignDriven.FieldName = "IS_DESIGN_DRIVEN_DISP";
            this.tlcIsDesignDriven.Name = "tlcIsDesignDriven";
            // 
            // tlcAssemblyDriven
            // 
            resources.ApplyResources(this.tlcAssemblyDriven, "tlcAssemblyDriven");
            this.tlcAssemblyDriven.FieldName = "IS_ASSEMBLY_DRIVEN_DISP";
            this.tlcAssemblyDriven.Name = "tlcAssemblyDriven";
            // 
            // tlcIsAssembly
            // 
            resources.ApplyResources(this.tlcIsAssembly, "tlcIsAssembly");
            this.tlcIsAssembly.FieldName = "IS_ASSEMBLY_DISP";
            this.tlcIsAssembly.Name = "tlcIsAssembly";
            // 
            // tlcIsConfigurable
            // 
            resources.ApplyResources(this.tlcIsConfigurable, "tlcIsConfigurable");
            this.tlcIsConfigurable.FieldName = "IS_CONFIGURABLE_DISP";
            this.tlcIsConfigurable.Name = "tlcIsConfigurable";
            // 
            // tlcIsAppReqd
            // 
            resources.ApplyResources(this.tlcIsAppReqd, "tlcIsAppReqd");
            this.tlcIsAppReqd.FieldName = "IS_APPROVAL_REQD_DISP";
            this.tlcIsAppReqd.Name = "tlcIsAppReqd";
            // 
            // tlcIsCirRefReqd
            // 
            resources.ApplyResources(this.tlcIsCirRefReqd, "tlcIsCirRefReqd");
            this.tlcIsCirRefReqd.FieldName = "IS_CIR_REF_REQD_DISP";
            this.tlcIsCirRefReqd.Name = "tlcIsCirRefReqd";
            // 
            // tlcIsWFReqd
            // 
            resources.ApplyResources(this.tlcIsWFReqd, "tlcIsWFReqd");
            this.tlcIsWFReqd.FieldName = "IS_WF_REQD_DISP";
            this.tlcIsWFReqd.Name = "tlcIsWFReqd";
            // 
            // tlcCreatedBy
            // 
            resources.ApplyResources(this.tlcCreatedBy, "tlcCreatedBy");
            this.tlcCreatedBy.FieldName = "CREATED_BY";
            this.tlcCreatedBy.Name = "tlcCreatedBy";
            // 
            // tlcCreatedOn
            // 
            resources.ApplyResources(this.tlcCreatedOn, "tlcCreatedOn");
            this.tlcCreatedOn.FieldName = "CREATED_ON";
            this.tlcCreatedOn.Name = "tlcCreatedOn";
            // 
            // tlcReleasedBy
            // 
            resources.ApplyResources(this.tlcReleasedBy, "tlcReleasedBy");
            this.tlcReleasedBy.FieldName = "RELEASED_BY";
            this.tlcReleasedBy.Name = "tlcReleasedBy";
            // 
            // tlcReleasedOn
            // 
            resources.ApplyResources(this.tlcReleasedOn, "tlcReleasedOn");
            this.tlcReleasedOn.FieldName = "RELEASED_ON";
            this.tlcReleasedOn.Name = "tlcReleasedOn";
            // 
            // tlcApprovedBy
            // 
            resources.ApplyResources(this.tlcApprovedBy, "tlcApprovedBy");
            this.tlcApprovedBy.FieldName = "APPROVED_BY";
            this.tlcApprovedBy.Name = "tlcApprovedBy";
            // 
            // tlcApprovedOn
            // 
            resources.ApplyResources(this.tlcApprovedOn, "tlcApprovedOn");
            this.tlcApprovedOn.FieldName = "APPROVED_ON";
            this.tlcApprovedOn.Name = "tlcApprovedOn";
            // 
            // tlcLastEditedBy
            // 
            resources.ApplyResources(this.tlcLastEditedBy, "tlcLastEditedBy");
            this.tlcLastEditedBy.FieldName = "LAST_EDITED_BY";
            this.tlcLastEditedBy.Name = "tlcLastEditedBy";
            // 
            // tlcLastEditedOn
            // 
            resources.ApplyResources(this.tlcLastEditedOn, "tlcLastEditedOn");
            this.tlcLastEditedOn.FieldName = "LAST_EDITED_ON";
            this.tlcLastEditedOn.Name = "tlcLastEditedOn";
            // 
            // tlcRejectedBy
            // 
            resources.ApplyResources(this.tlcRejectedBy, "tlcRejectedBy");
            this.tlcRejectedBy.FieldName = "REJECTED_BY";
            this.tlcRejectedBy.Name = "tlcRejectedBy";
            // 
            // tlcRejectedOn
            // 
            resources.ApplyResources(this.tlcRejectedOn, "tlcRejectedOn");
            this.tlcRejectedOn.FieldName = "REJECTED_ON";
            this.tlcRejectedOn.Name = "tlcRejectedOn";
            // 
            // tlcRevisedBy
            // 
            resources.ApplyResources(this.tlcRevisedBy, "tlcRevisedBy");
            this.tlcRevisedBy.FieldName = "REVISED_BY";
            this.tlcRevisedBy.Name = "tlcRevisedBy";
            // 
            // tlcRevisedOn
            // 
            resources.ApplyResources(this.tlcRevisedOn, "tlcRevisedOn");
            this.tlcRevisedOn.FieldName = "REVISED_ON";
            this.tlcRevisedOn.Name = "tlcRevisedOn";
            // 
            // tlcObsolatedBy
            // 
            resources.ApplyResources(this.tlcObsolatedBy, "tlcObsolatedBy");
            this.tlcObsolatedBy.FieldName = "OBSOLETED_BY";
            this.tlcObsolatedBy.Name = "tlcObsolatedBy";
            // 
            // tlcObsolatedOn
            // 
            resources.ApplyResources(this.tlcObsolatedOn, "tlcObsolatedOn");
            this.tlcObsolatedOn.FieldName = "OBSOLETED_ON";
            this.tlcObsolatedOn.Name = "tlcObsolatedOn";
            // 
            // tlcRevokedBy
            // 
            resources.ApplyResources(this.tlcRevokedBy, "tlcRevokedBy");
            this.tlcRevokedBy.FieldName = "REVOKED_BY";
            this.tlcRevokedBy.Name = "tlcRevokedBy";
            // 
            // tlcRevokedOn
            // 
            resources.ApplyResources(this.tlcRevokedOn, "tlcRevokedOn");
            this.tlcRevokedOn.FieldName = "REVOKED_ON";
            this.tlcRevokedOn.Name = "tlcRevokedOn";
            // 
            // tlcPartImage
            // 
            resources.ApplyResources(this.tlcPartImage, "tlcPartImage");
            this.tlcPartImage.ColumnEdit = this.riictreeListPartImage;
            this.tlcPartImage.FieldName = "PART_IMAGE";
            this.tlcPartImage.Name = "tlcPartImage";
            this.tlcPartImage.OptionsColumn.AllowEdit = false;
            this.tlcPartImage.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPartImage.OptionsColumn.AllowSort = false;
            this.tlcPartImage.OptionsColumn.ReadOnly = true;
            this.tlcPartImage.OptionsColumn.ShowInCustomizationForm = false;            
            // 
            // riictreeListPartImage
            // 
            resources.ApplyResources(this.riictreeListPartImage, "riictreeListPartImage");
            this.riictreeListPartImage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riictreeListPartImage.Buttons"))), resources.GetString("riictreeListPartImage.Buttons1"), ((int)(resources.GetObject("riictreeListPartImage.Buttons2"))), ((bool)(resources.GetObject("riictreeListPartImage.Buttons3"))), ((bool)(resources.GetObject("riictreeListPartImage.Buttons4"))), ((bool)(resources.GetObject("riictreeListPartImage.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("riictreeListPartImage.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("riictreeListPartImage.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("riictreeListPartImage.Buttons8"), resources.GetObject("riictreeListPartImage.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("riictreeListPartImage.Buttons10"))), ((bool)(resources.GetObject("riictreeListPartImage.Buttons11"))))});
            this.riictreeListPartImage.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riictreeListPartImage.Items"), resources.GetObject("riictreeListPartImage.Items1"), ((int)(resources.GetObject("riictreeListPartImage.Items2"))))});
            this.riictreeListPartImage.Name = "riictreeListPartImage";
            this.riictreeListPartImage.ReadOnly = true;
            this.riictreeListPartImage.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.riictreeListPartImage.SmallImages = this.imlPartImge;            
            // 
            // tlcLinkRefer
            // 
            resources.ApplyResources(this.tlcLinkRefer, "tlcLinkRefer");
            this.tlcLinkRefer.ColumnEdit = this.riictreeListLinkRefer;
            this.tlcLinkRefer.FieldName = "LINK_REFER";
            this.tlcLinkRefer.Name = "tlcLinkRefer";
            this.tlcLinkRefer.OptionsColumn.AllowEdit = false;
            this.tlcLinkRefer.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLinkRefer.OptionsColumn.AllowSort = false;
            this.tlcLinkRefer.OptionsColumn.ReadOnly = true;
            this.tlcLinkRefer.OptionsColumn.ShowInCustomizationForm = false;


            // 
            // riictreeListLinkRefer
            // 
            resources.ApplyResources(this.riictreeListLinkRefer, "riictreeListLinkRefer");
            this.riictreeListLinkRefer.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riictreeListLinkRefer.Buttons"))), resources.GetString("riictreeListLinkRefer.Buttons1"), ((int)(resources.GetObject("riictreeListLinkRefer.Buttons2"))), ((bool)(resources.GetObject("riictreeListLinkRefer.Buttons3"))), ((bool)(resources.GetObject("riictreeListLinkRefer.Buttons4"))), ((bool)(resources.GetObject("riictreeListLinkRefer.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("riictreeListLinkRefer.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("riictreeListLinkRefer.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, resources.GetString("riictreeListLinkRefer.Buttons8"), resources.GetObject("riictreeListLinkRefer.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("riictreeListLinkRefer.Buttons10"))), ((bool)(resources.GetObject("riictreeListLinkRefer.Buttons11"))))});
            this.riictreeListLinkRefer.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riictreeListLinkRefer.Items"), resources.GetObject("riictreeListLinkRefer.Items1"), ((int)(resources.GetObject("riictreeListLinkRefer.Items2"))))});
            this.riictreeListLinkRefer.Name = "riictreeListLinkRefer";
            this.riictreeListLinkRefer.ReadOnly = true;
            this.riictreeListLinkRefer.SmallImages = this.imlIcons;
            //
            // tlcHasLinkedDocs
            //
            this.tlcHasLinkedDocs.FieldName = "LINK_DOC";
            this.tlcHasLinkedDocs.Name = "tlcHasLinkedDocs";
            this.tlcHasLinkedDocs.OptionsColumn.ShowInCustomizationForm = false;
            //
            // tlcHasReferedDocs
            //
            this.tlcHasReferedDocs.FieldName = "REFER_DOC";
            this.tlcHasReferedDocs.Name = "tlcHasReferedDocs";
            this.tlcHasReferedDocs.OptionsColumn.ShowInCustomizationForm = false;
            //
            // tlcVendorName
            //            
            resources.ApplyResources(this.tlcVendorName, "tlcVendorName");
            this.tlcVendorName.FieldName = "VENDOR_NAME";
            this.tlcVendorName.Name = "tlcVendorName";
            //
            // tlcVendorRemarks
            //            
            resources.ApplyResources(this.tlcVendorRemarks, "tlcVendorRemarks");
            this.tlcVendorRemarks.FieldName = "VENDOR_REMARKS";
            this.tlcVendorRemarks.Name = "tlcVendorRemarks";
            // 
            // tlcERPStatus
            //            
            resources.ApplyResources(this.tlcERPStatus, "tlcERPStatus");
            this.tlcERPStatus.FieldName = "ERP_STATUS";
            this.tlcERPStatus.Name = "tlcERPStatus";
            // 
            // tlcUnitWeight
            // 
            resources.ApplyResources(this.tlcUnitWeight, "tlcUnitWeight");
            this.tlcUnitWeight.FieldName = "UNIT_WEIGHT";
            this.tlcUnitWeight.Name = "tlcUnitWeight";
            // 
            // tlcERPStatusCode
            // 
            resources.ApplyResources(this.tlcERPStatusCode, "tlcERPStatusCode");
            this.tlcERPStatusCode.FieldName = "ERP_STATUS_CODE";
            this.tlcERPStatusCode.Name = "tlcERPStatusCode";
            //
            // tlcWeightUOM
            //
            resources.ApplyResources(this.tlcWeightUOM, "tlcWeightUOM");
            this.tlcWeightUOM.FieldName = "WEIGHT_UOM";
            this.tlcWeightUOM.Name = "tlcWeightUOM";
            // 
            // tlcPlantCode
            // 
            resources.ApplyResources(this.tlcPlantCode, "tlcPlantCode");
            this.tlcPlantCode.FieldName = "PLANT_CODE";
            this.tlcPlantCode.Name = "tlcPlantCode";
            // 
            // pictureBox4
            // 
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            // 
            // treeList2
            // 
            this.treeList2.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn10,
            this.treeListColumn11,
            this.treeListColumn12,
            this.treeListColumn13,
            this.treeListColumn14,
            this.treeListColumn15,
            this.treeListColumn16,
            this.treeListColumn17,
            this.treeListColumn18,
            this.treeListColumn19,
            this.treeListColumn20,
            this.treeListColumn21,
            this.treeListColumn22,
            this.treeListColumn23,
            this.treeListColumn24,
            this.treeListColumn25,
            this.treeListColumn26,
            this.treeListColumn27,
            this.treeListColumn28,
            this.treeListColumn29,
            this.treeListColumn30,
            this.treeListColumn31,
            this.treeListColumn32,
            this.treeListColumn33,
            this.treeListColumn34,
            this.treeListColumn35,
            this.treeListColumn36,
            this.treeListColumn37,
            this.treeListColumn38,
            this.treeListColumn39});            
            resources.ApplyResources(this.treeList2, "treeList2");
            this.treeList2.Name = "treeList2";
            this.treeList2.OptionsBehavior.Editable = false;
            this.treeList2.OptionsMenu.EnableColumnMenu = false;
            this.treeList2.OptionsMenu.EnableFooterMenu = false;
            this.treeList2.OptionsSelection.MultiSelect = true;
            this.treeList2.OptionsView.AutoWidth = false;
            this.treeList2.OptionsView.ShowRoot = false;
            // 
            // treeListColumn10
            // 
            resources.ApplyResources(this.treeListColumn10, "treeListColumn10");
            this.treeListColumn10.FieldName = "IDOC_ID";
            this.treeListColumn10.Name = "treeListColumn10";            
            this.treeListColumn10.OptionsColumn.AllowEdit = false;
            this.treeListColumn10.OptionsColumn.AllowFocus = false;
            this.treeListColumn10.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn10.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn11
            // 
            this.treeListColumn11.AppearanceCell.Options.UseTextOptions = true;
            this.treeListColumn11.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            resources.ApplyResources(this.treeListColumn11, "treeListColumn11");
            this.treeListColumn11.FieldName = "REVISION_NO";
            this.treeListColumn11.Name = "treeListColumn11";
            this.treeListColumn11.OptionsColumn.AllowEdit = false;
            this.treeListColumn11.OptionsColumn.AllowFocus = false;
            this.treeListColumn11.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn11.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn12
            // 
            resources.ApplyResources(this.treeListColumn12, "treeListColumn12");
            this.treeListColumn12.FieldName = "DOC_NO";
            this.treeListColumn12.Name = "treeListColumn12";            
            this.treeListColumn12.OptionsColumn.AllowEdit = false;
            this.treeListColumn12.OptionsColumn.AllowFocus = false;
            this.treeListColumn12.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn12.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn13
            // 
            resources.ApplyResources(this.treeListColumn13, "treeListColumn13");
            this.treeListColumn13.FieldName = "DOC_DESCRIPTION";
            this.treeListColumn13.Name = "treeListColumn13";            
            this.treeListColumn13.OptionsColumn.AllowEdit = false;
            this.treeListColumn13.OptionsColumn.AllowFocus = false;
            this.treeListColumn13.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn13.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn14
            // 
            resources.ApplyResources(this.treeListColumn14, "treeListColumn14");
            this.treeListColumn14.FieldName = "USER_REV_NO";
            this.treeListColumn14.Name = "treeListColumn14";            
            this.treeListColumn14.OptionsColumn.AllowEdit = false;
            this.treeListColumn14.OptionsColumn.AllowFocus = false;
            this.treeListColumn14.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn14.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn15
            // 
            resources.ApplyResources(this.treeListColumn15, "treeListColumn15");
            this.treeListColumn15.FieldName = "LCS_USER_REV_NO";
            this.treeListColumn15.Name = "treeListColumn15";
            this.treeListColumn15.OptionsColumn.AllowEdit = false;
            this.treeListColumn15.OptionsColumn.AllowMove = false;
            this.treeListColumn15.OptionsColumn.ReadOnly = true;
            // 
            // treeListColumn16
            // 
            resources.ApplyResources(this.treeListColumn16, "treeListColumn16");
            this.treeListColumn16.FieldName = "ORDER_NO";
            this.treeListColumn16.Name = "treeListColumn16";            
            this.treeListColumn16.OptionsColumn.AllowEdit = false;
            this.treeListColumn16.OptionsColumn.AllowFocus = false;
            this.treeListColumn16.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn16.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn17
            // 
            resources.ApplyResources(this.treeListColumn17, "treeListColumn17");
            this.treeListColumn17.FieldName = "DOC_STATUS";
            this.treeListColumn17.Name = "treeListColumn17";            
            this.treeListColumn17.OptionsColumn.AllowEdit = false;
            this.treeListColumn17.OptionsColumn.AllowFocus = false;
            this.treeListColumn17.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn17.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn18
            // 
            resources.ApplyResources(this.treeListColumn18, "treeListColumn18");
            this.treeListColumn18.FieldName = "GENEALOGY_STRING";
            this.treeListColumn18.Name = "treeListColumn18";            
            this.treeListColumn18.OptionsColumn.AllowEdit = false;
            this.treeListColumn18.OptionsColumn.AllowFocus = false;
            this.treeListColumn18.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn18.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn19
            // 
            resources.ApplyResources(this.treeListColumn19, "treeListColumn19");
            this.treeListColumn19.FieldName = "DESCR";
            this.treeListColumn19.Name = "treeListColumn19";            
            this.treeListColumn19.OptionsColumn.AllowEdit = false;
            this.treeListColumn19.OptionsColumn.AllowFocus = false;
            this.treeListColumn19.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn19.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn20
            // 
            resources.ApplyResources(this.treeListColumn20, "treeListColumn20");
            this.treeListColumn20.FieldName = "ORIGINAL_F_NAME";
            this.treeListColumn20.Name = "treeListColumn20";            
            this.treeListColumn20.OptionsColumn.AllowEdit = false;
            this.treeListColumn20.OptionsColumn.AllowFocus = false;
            this.treeListColumn20.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn20.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn21
            // 
            resources.ApplyResources(this.treeListColumn21, "treeListColumn21");
            this.treeListColumn21.FieldName = "FILE_TYPE";
            this.treeListColumn21.Name = "treeListColumn21";            
            this.treeListColumn21.OptionsColumn.AllowEdit = false;
            this.treeListColumn21.OptionsColumn.AllowFocus = false;
            this.treeListColumn21.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn21.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn22
            // 
            resources.ApplyResources(this.treeListColumn22, "treeListColumn22");
            this.treeListColumn22.FieldName = "COUT_BY";
            this.treeListColumn22.Name = "treeListColumn22";            
            this.treeListColumn22.OptionsColumn.AllowEdit = false;
            this.treeListColumn22.OptionsColumn.AllowFocus = false;
            this.treeListColumn22.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn22.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn23
            // 
            resources.ApplyResources(this.treeListColumn23, "treeListColumn23");
            this.treeListColumn23.FieldName = "COUT_ON";
            this.treeListColumn23.Name = "treeListColumn23";            
            this.treeListColumn23.OptionsColumn.AllowEdit = false;
            this.treeListColumn23.OptionsColumn.AllowFocus = false;
            this.treeListColumn23.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn23.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn24
            // 
            resources.ApplyResources(this.treeListColumn24, "treeListColumn24");
            this.treeListColumn24.FieldName = "COUT_MCID";
            this.treeListColumn24.Name = "treeListColumn24";            
            this.treeListColumn24.OptionsColumn.AllowEdit = false;
            this.treeListColumn24.OptionsColumn.AllowFocus = false;
            this.treeListColumn24.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn24.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn25
            // 
            resources.ApplyResources(this.treeListColumn25, "treeListColumn25");
            this.treeListColumn25.FieldName = "COUT_PATH";
            this.treeListColumn25.Name = "treeListColumn25";            
            this.treeListColumn25.OptionsColumn.AllowEdit = false;
            this.treeListColumn25.OptionsColumn.AllowFocus = false;
            this.treeListColumn25.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn25.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn26
            // 
            resources.ApplyResources(this.treeListColumn26, "treeListColumn26");
            this.treeListColumn26.FieldName = "STATUS_EXTERNAL";
            this.treeListColumn26.Name = "treeListColumn26";
            this.treeListColumn26.OptionsColumn.AllowEdit = false;
            this.treeListColumn26.OptionsColumn.AllowFocus = false;
            this.treeListColumn26.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn26.OptionsColumn.ShowInCustomizationForm = false;           
            // 
            // treeListColumn27
            // 
            resources.ApplyResources(this.treeListColumn27, "treeListColumn27");
            this.treeListColumn27.ColumnEdit = this.repositoryItemProgressBar2;
            this.treeListColumn27.FieldName = "DOC_PERCENT";
            this.treeListColumn27.Name = "treeListColumn27";            
            // 
            // repositoryItemProgressBar2
            // 
            this.repositoryItemProgressBar2.Name = "repositoryItemProgressBar2";
            this.repositoryItemProgressBar2.ShowTitle = true;
            // 
            // treeListColumn28
            // 
            resources.ApplyResources(this.treeListColumn28, "treeListColumn28");
            this.treeListColumn28.FieldName = "SHEET_NO";
            this.treeListColumn28.Name = "treeListColumn28";
            this.treeListColumn28.OptionsColumn.AllowEdit = false;
            this.treeListColumn28.OptionsColumn.AllowFocus = false;
            this.treeListColumn28.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn28.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn29
            // 
            this.treeListColumn29.ColumnEdit = this.repositoryItemImageComboBox2;
            this.treeListColumn29.FieldName = "IN_OUT";
            this.treeListColumn29.Name = "treeListColumn29";            
            this.treeListColumn29.OptionsColumn.AllowEdit = false;
            this.treeListColumn29.OptionsColumn.AllowFocus = false;
            this.treeListColumn29.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn29.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.treeListColumn29, "treeListColumn29");
            // 
            // repositoryItemImageComboBox2
            // 
            this.repositoryItemImageComboBox2.Appearance.Options.UseTextOptions = true;
            this.repositoryItemImageComboBox2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.repositoryItemImageComboBox2, "repositoryItemImageComboBox2");
            this.repositoryItemImageComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox2.Buttons"))))});
            this.repositoryItemImageComboBox2.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox2.Items"), resources.GetString("repositoryItemImageComboBox2.Items1"), ((int)(resources.GetObject("repositoryItemImageComboBox2.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox2.Items3"), resources.GetString("repositoryItemImageComboBox2.Items4"), ((int)(resources.GetObject("repositoryItemImageComboBox2.Items5"))))});
            this.repositoryItemImageComboBox2.Name = "repositoryItemImageComboBox2";
            this.repositoryItemImageComboBox2.ReadOnly = true;
            this.repositoryItemImageComboBox2.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            // 
            // treeListColumn30
            // 
            resources.ApplyResources(this.treeListColumn30, "treeListColumn30");
            this.treeListColumn30.FieldName = "DOC_TYPE";
            this.treeListColumn30.Name = "treeListColumn30";            
            // 
            // treeListColumn31
            // 
            resources.ApplyResources(this.treeListColumn31, "treeListColumn31");
            this.treeListColumn31.FieldName = "APR_REQ_CODE";
            this.treeListColumn31.Name = "treeListColumn31";            
        }
    }
}
