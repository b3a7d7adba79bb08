namespace PartMaster
{
public partial class frmPartSearch : System.Windows.Forms.Form
{
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponentPart4()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPartSearch));
        resources.ApplyResources(this.treeListColumn32, "treeListColumn32");
        this.treeListColumn32.FieldName = "USER_REV_NO";
        this.treeListColumn32.Name = "treeListColumn32";
        this.treeListColumn32.OptionsColumn.AllowEdit = false;
        this.treeListColumn32.OptionsColumn.AllowFocus = false;
        this.treeListColumn32.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.treeListColumn32.OptionsColumn.ReadOnly = true;
        this.treeListColumn32.OptionsColumn.ShowInCustomizationForm = false;

        //
        // treeListColumn33
        //
        resources.ApplyResources(this.treeListColumn33, "treeListColumn33");
        this.treeListColumn33.FieldName = "ASSOCIATION_STATUS";
        this.treeListColumn33.Name = "treeListColumn33";
        //
        // treeListColumn34
        //
        resources.ApplyResources(this.treeListColumn34, "treeListColumn34");
        this.treeListColumn34.FieldName = "CREATED_BY";
        this.treeListColumn34.Name = "treeListColumn34";
        this.treeListColumn34.OptionsColumn.AllowEdit = false;
        this.treeListColumn34.OptionsColumn.AllowFocus = false;
        this.treeListColumn34.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.treeListColumn34.OptionsColumn.ShowInCustomizationForm = false;
        //
        // treeListColumn35
        //
        resources.ApplyResources(this.treeListColumn35, "treeListColumn35");
        this.treeListColumn35.FieldName = "CREATED_ON";
        this.treeListColumn35.Name = "treeListColumn35";
        this.treeListColumn35.OptionsColumn.AllowEdit = false;
        this.treeListColumn35.OptionsColumn.AllowFocus = false;
        this.treeListColumn35.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.treeListColumn35.OptionsColumn.ShowInCustomizationForm = false;
        //
        // treeListColumn36
        //
        resources.ApplyResources(this.treeListColumn36, "treeListColumn36");
        this.treeListColumn36.FieldName = "RELEASED_ON";
        this.treeListColumn36.Name = "treeListColumn36";
        this.treeListColumn36.OptionsColumn.AllowEdit = false;
        this.treeListColumn36.OptionsColumn.AllowFocus = false;
        this.treeListColumn36.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.treeListColumn36.OptionsColumn.ShowInCustomizationForm = false;
        //
        // treeListColumn37
        //
        resources.ApplyResources(this.treeListColumn37, "treeListColumn37");
        this.treeListColumn37.FieldName = "RELEASED_BY";
        this.treeListColumn37.Name = "treeListColumn37";
        this.treeListColumn37.OptionsColumn.AllowEdit = false;
        this.treeListColumn37.OptionsColumn.AllowFocus = false;
        this.treeListColumn37.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.treeListColumn37.OptionsColumn.ShowInCustomizationForm = false;
        //
        // treeListColumn38
        //
        resources.ApplyResources(this.treeListColumn38, "treeListColumn38");
        this.treeListColumn38.FieldName = "APPROVED_ON";
        this.treeListColumn38.Name = "treeListColumn38";
        this.treeListColumn38.OptionsColumn.AllowEdit = false;
        this.treeListColumn38.OptionsColumn.AllowFocus = false;
        this.treeListColumn38.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.treeListColumn38.OptionsColumn.ShowInCustomizationForm = false;
        //
        // treeListColumn39
        //
        resources.ApplyResources(this.treeListColumn39, "treeListColumn39");
        this.treeListColumn39.FieldName = "APPROVED_BY";
        this.treeListColumn39.Name = "treeListColumn39";
        this.treeListColumn39.OptionsColumn.AllowEdit = false;
        this.treeListColumn39.OptionsColumn.AllowFocus = false;
        this.treeListColumn39.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.treeListColumn39.OptionsColumn.ShowInCustomizationForm = false;
        //
        // richkEditShowAllPlantsData
        //
        resources.ApplyResources(this.richkEditShowAllPlantsData, "richkEditShowAllPlantsData");
        this.richkEditShowAllPlantsData.Name = "richkEditShowAllPlantsData";
        this.richkEditShowAllPlantsData.ValueChecked = "1";
        this.richkEditShowAllPlantsData.ValueUnchecked = "0";
        richkEditShowAllPlantsData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richkEditShowAllPlantsData_KeyDown);

        resources.ApplyResources(this.panel4, "panel4");
        this.panel4.Name = "panel4";
        //
        // splitContainer3
        //
        resources.ApplyResources(this.splitContainer3, "splitContainer3");
        this.splitContainer3.Name = "splitContainer3";
        //
        // splitContainer3.Panel1
        //
        this.splitContainer3.Panel1.Controls.Add(this.splitContainer4);
        this.splitContainer3.Panel1.Controls.Add(this.panel12);
        //
        // splitContainer3.Panel2
        //
        this.splitContainer3.Panel2.Controls.Add(this.pnlSearchResult);
        //
        // splitContainer4
        //
        resources.ApplyResources(this.splitContainer4, "splitContainer4");
        this.splitContainer4.Name = "splitContainer4";
        //
        // splitContainer4.Panel1
        //
        this.splitContainer4.Panel1.Controls.Add(this.panel8);
        this.splitContainer4.Panel1.Controls.Add(this.panel9);
        //
        // splitContainer4.Panel2
        //
        this.splitContainer4.Panel2.Controls.Add(this.panel10);
        this.splitContainer4.Panel2.Controls.Add(this.panel11);
        //
        // panel8
        //
        resources.ApplyResources(this.panel8, "panel8");
        this.panel8.Name = "panel8";
        //
        // panel9
        //
        this.panel9.Controls.Add(this.label4);
        resources.ApplyResources(this.panel9, "panel9");
        this.panel9.Name = "panel9";
        //
        // label4
        //
        resources.ApplyResources(this.label4, "label4");
        this.label4.Name = "label4";
        //
        // panel10
        //
        resources.ApplyResources(this.panel10, "panel10");
        this.panel10.Name = "panel10";
        //
        // panel11
        //
        this.panel11.Controls.Add(this.label5);
        resources.ApplyResources(this.panel11, "panel11");
        this.panel11.Name = "panel11";
        //
        // label5
        //
        resources.ApplyResources(this.label5, "label5");
        this.label5.Name = "label5";
        //
        // panel12
        //
        resources.ApplyResources(this.panel12, "panel12");
        this.panel12.Name = "panel12";
        //
        // pnlSearchResult
        //
        this.pnlSearchResult.Controls.Add(this.splitContainer5);
        this.pnlSearchResult.Controls.Add(this.panel13);
        this.pnlSearchResult.Controls.Add(this.pictureBox3);
        this.pnlSearchResult.Controls.Add(this.treeList1);
        resources.ApplyResources(this.pnlSearchResult, "pnlSearchResult");
        this.pnlSearchResult.Name = "pnlSearchResult";
        //
        // splitContainer5
        //
        resources.ApplyResources(this.splitContainer5, "splitContainer5");
        this.splitContainer5.Name = "splitContainer5";
        //
        // splitContainer5.Panel2
        //
        this.splitContainer5.Panel2.Controls.Add(this.lnklblMoreDtls);
        //
        // lnklblMoreDtls
        //
        resources.ApplyResources(this.lnklblMoreDtls, "lnklblMoreDtls");
        this.lnklblMoreDtls.Name = "lnklblMoreDtls";
        this.lnklblMoreDtls.TabStop = true;
        //
        // panel13
        //
        resources.ApplyResources(this.panel13, "panel13");
        this.panel13.Name = "panel13";
        //
        // pictureBox3
        //
        resources.ApplyResources(this.pictureBox3, "pictureBox3");
        this.pictureBox3.Name = "pictureBox3";
        this.pictureBox3.TabStop = false;
        //
        // treeList1
        //
        this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcDocumentID,
            this.treeListColumn1,
            this.tlcDocNo,
            this.tlcDocDesc,
            this.treeListColumn7,
            this.tlcLCCRevNo,
            this.tlcOrderNo,
            this.treeListColumn2,
            this.tlcDocumentGenealogy,
            this.tlcDocumentType,
            this.tlcFileName,
            this.tlcFileType,
            this.tlcCheckoutBy,
            this.tlcCheckoutOn,
            this.tlcCheckoutPC,
            this.tlcCheckoutPath,
            this.treeListColumn3,
            this.tlcPercentage,
            this.tlcSheetNo,
            this.tlcIN_OUT,
            this.tlcDocumentBrand,
            this.tcAppReqCode,
            this.treeListColumn4,
            this.tlcAssoicationStatus,
            this.treeListColumn5,
            this.treeListColumn6,
            this.treeListColumn8,
            this.treeListColumn9,
            this.tlcWFCompletedOn,
            this.tlcWfCompletedBy});
        resources.ApplyResources(this.treeList1, "treeList1");
        this.treeList1.Name = "treeList1";
        this.treeList1.OptionsBehavior.Editable = false;
        this.treeList1.OptionsMenu.EnableColumnMenu = false;
        this.treeList1.OptionsMenu.EnableFooterMenu = false;
        this.treeList1.OptionsSelection.MultiSelect = true;
        this.treeList1.OptionsView.AutoWidth = false;
        this.treeList1.OptionsView.ShowRoot = false;
        //
        // tlcDocumentID
        //
        resources.ApplyResources(this.tlcDocumentID, "tlcDocumentID");
        this.tlcDocumentID.FieldName = "IDOC_ID";
        this.tlcDocumentID.Name = "tlcDocumentID";
        this.tlcDocumentID.OptionsColumn.AllowEdit = false;
        this.tlcDocumentID.OptionsColumn.AllowFocus = false;
        this.tlcDocumentID.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.tlcDocumentID.OptionsColumn.ShowInCustomizationForm = false;
        //
        // treeListColumn1
        //
        this.treeListColumn1.AppearanceCell.Options.UseTextOptions = true;
        this.treeListColumn1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
        resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
        this.treeListColumn1.FieldName = "REVISION_NO";
        this.treeListColumn1.Name = "treeListColumn1";
        this.treeListColumn1.OptionsColumn.AllowEdit = false;
        this.treeListColumn1.OptionsColumn.AllowFocus = false;
        this.treeListColumn1.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.treeListColumn1.OptionsColumn.ShowInCustomizationForm = false;
        //
        // tlcDocNo
        //
        resources.ApplyResources(this.tlcDocNo, "tlcDocNo");
        this.tlcDocNo.FieldName = "DOC_NO";
        this.tlcDocNo.Name = "tlcDocNo";
        this.tlcDocNo.OptionsColumn.AllowEdit = false;
        this.tlcDocNo.OptionsColumn.AllowFocus = false;
        this.tlcDocNo.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.tlcDocNo.OptionsColumn.ShowInCustomizationForm = false;
        //
        // tlcDocDesc
        //
        resources.ApplyResources(this.tlcDocDesc, "tlcDocDesc");
        this.tlcDocDesc.FieldName = "DOC_DESCRIPTION";
        this.tlcDocDesc.Name = "tlcDocDesc";
        this.tlcDocDesc.OptionsColumn.AllowEdit = false;
        this.tlcDocDesc.OptionsColumn.AllowFocus = false;
        this.tlcDocDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.tlcDocDesc.OptionsColumn.ShowInCustomizationForm = false;
        //
        // treeListColumn7
        //
        resources.ApplyResources(this.treeListColumn7, "treeListColumn7");
        this.treeListColumn7.FieldName = "USER_REV_NO";
        this.treeListColumn7.Name = "treeListColumn7";
        this.treeListColumn7.OptionsColumn.AllowEdit = false;
        this.treeListColumn7.OptionsColumn.AllowFocus = false;
        this.treeListColumn7.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.treeListColumn7.OptionsColumn.ShowInCustomizationForm = false;
        //
        // tlcLCCRevNo
        //
        resources.ApplyResources(this.tlcLCCRevNo, "tlcLCCRevNo");
        this.tlcLCCRevNo.FieldName = "LCS_USER_REV_NO";
        this.tlcLCCRevNo.Name = "tlcLCCRevNo";
        this.tlcLCCRevNo.OptionsColumn.AllowEdit = false;
        this.tlcLCCRevNo.OptionsColumn.AllowMove = false;
        this.tlcLCCRevNo.OptionsColumn.ReadOnly = true;
        //
        // tlcOrderNo
        //
        resources.ApplyResources(this.tlcOrderNo, "tlcOrderNo");
        this.tlcOrderNo.FieldName = "ORDER_NO";
        this.tlcOrderNo.Name = "tlcOrderNo";
        this.tlcOrderNo.OptionsColumn.AllowEdit = false;
        this.tlcOrderNo.OptionsColumn.AllowFocus = false;
        this.tlcOrderNo.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.tlcOrderNo.OptionsColumn.ShowInCustomizationForm = false;
        //
        // treeListColumn2
        //
        resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
        this.treeListColumn2.FieldName = "DOC_STATUS";
        this.treeListColumn2.Name = "treeListColumn2";
        this.treeListColumn2.OptionsColumn.AllowEdit = false;
        this.treeListColumn2.OptionsColumn.AllowFocus = false;
        this.treeListColumn2.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.treeListColumn2.OptionsColumn.ShowInCustomizationForm = false;
        //
        // tlcDocumentGenealogy
        //
        resources.ApplyResources(this.tlcDocumentGenealogy, "tlcDocumentGenealogy");
        this.tlcDocumentGenealogy.FieldName = "GENEALOGY_STRING";
        this.tlcDocumentGenealogy.Name = "tlcDocumentGenealogy";
        this.tlcDocumentGenealogy.OptionsColumn.AllowEdit = false;
        this.tlcDocumentGenealogy.OptionsColumn.AllowFocus = false;
        this.tlcDocumentGenealogy.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.tlcDocumentGenealogy.OptionsColumn.ShowInCustomizationForm = false;
        //
        // tlcDocumentType
        //
        resources.ApplyResources(this.tlcDocumentType, "tlcDocumentType");
        this.tlcDocumentType.FieldName = "DESCR";
        this.tlcDocumentType.Name = "tlcDocumentType";
        this.tlcDocumentType.OptionsColumn.AllowEdit = false;
        this.tlcDocumentType.OptionsColumn.AllowFocus = false;
        this.tlcDocumentType.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.tlcDocumentType.OptionsColumn.ShowInCustomizationForm = false;
        //
        // tlcFileName
        //
        resources.ApplyResources(this.tlcFileName, "tlcFileName");
        this.tlcFileName.FieldName = "ORIGINAL_F_NAME";
        this.tlcFileName.Name = "tlcFileName";
        this.tlcFileName.OptionsColumn.AllowEdit = false;
        this.tlcFileName.OptionsColumn.AllowFocus = false;
        this.tlcFileName.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.tlcFileName.OptionsColumn.ShowInCustomizationForm = false;
        //
        // tlcFileType
        //
        resources.ApplyResources(this.tlcFileType, "tlcFileType");
        this.tlcFileType.FieldName = "FILE_TYPE";
        this.tlcFileType.Name = "tlcFileType";
        this.tlcFileType.OptionsColumn.AllowEdit = false;
        this.tlcFileType.OptionsColumn.AllowFocus = false;
        this.tlcFileType.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.tlcFileType.OptionsColumn.ShowInCustomizationForm = false;
        //
        // tlcCheckoutBy
        //
        resources.ApplyResources(this.tlcCheckoutBy, "tlcCheckoutBy");
        this.tlcCheckoutBy.FieldName = "COUT_BY";
        this.tlcCheckoutBy.Name = "tlcCheckoutBy";
        this.tlcCheckoutBy.OptionsColumn.AllowEdit = false;
        this.tlcCheckoutBy.OptionsColumn.AllowFocus = false;
        this.tlcCheckoutBy.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.tlcCheckoutBy.OptionsColumn.ShowInCustomizationForm = false;
        //
        // tlcCheckoutOn
        //
        resources.ApplyResources(this.tlcCheckoutOn, "tlcCheckoutOn");
        this.tlcCheckoutOn.FieldName = "COUT_ON";
        this.tlcCheckoutOn.Name = "tlcCheckoutOn";
        this.tlcCheckoutOn.OptionsColumn.AllowEdit = false;
        this.tlcCheckoutOn.OptionsColumn.AllowFocus = false;
        this.tlcCheckoutOn.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.tlcCheckoutOn.OptionsColumn.ShowInCustomizationForm = false;
        //
        // tlcCheckoutPC
        //
        resources.ApplyResources(this.tlcCheckoutPC, "tlcCheckoutPC");
        this.tlcCheckoutPC.FieldName = "COUT_MCID";
        this.tlcCheckoutPC.Name = "tlcCheckoutPC";
        this.tlcCheckoutPC.OptionsColumn.AllowEdit = false;
        this.tlcCheckoutPC.OptionsColumn.AllowFocus = false;
        this.tlcCheckoutPC.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.tlcCheckoutPC.OptionsColumn.ShowInCustomizationForm = false;
        //
        // tlcCheckoutPath
        //
        resources.ApplyResources(this.tlcCheckoutPath, "tlcCheckoutPath");
        this.tlcCheckoutPath.FieldName = "COUT_PATH";
        this.tlcCheckoutPath.Name = "tlcCheckoutPath";
        this.tlcCheckoutPath.OptionsColumn.AllowEdit = false;
        this.tlcCheckoutPath.OptionsColumn.AllowFocus = false;
        this.tlcCheckoutPath.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.tlcCheckoutPath.OptionsColumn.ShowInCustomizationForm = false;
        //
        // treeListColumn3
        //
        resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
        this.treeListColumn3.FieldName = "STATUS_EXTERNAL";
        this.treeListColumn3.Name = "treeListColumn3";
        this.treeListColumn3.OptionsColumn.AllowEdit = false;
        this.treeListColumn3.OptionsColumn.AllowFocus = false;
        this.treeListColumn3.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.treeListColumn3.OptionsColumn.ShowInCustomizationForm = false;
        //
        // tlcPercentage
        //
        resources.ApplyResources(this.tlcPercentage, "tlcPercentage");
        this.tlcPercentage.ColumnEdit = this.repositoryItemProgressBar1;
        this.tlcPercentage.FieldName = "DOC_PERCENT";
        this.tlcPercentage.Name = "tlcPercentage";
        //
        // repositoryItemProgressBar1
        //
        this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
        this.repositoryItemProgressBar1.ShowTitle = true;
        //
        // tlcSheetNo
        //
        resources.ApplyResources(this.tlcSheetNo, "tlcSheetNo");
        this.tlcSheetNo.FieldName = "SHEET_NO";
        this.tlcSheetNo.Name = "tlcSheetNo";
        this.tlcSheetNo.OptionsColumn.AllowEdit = false;
        this.tlcSheetNo.OptionsColumn.AllowFocus = false;
        this.tlcSheetNo.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.tlcSheetNo.OptionsColumn.ShowInCustomizationForm = false;
        //
        // tlcIN_OUT
        //
        this.tlcIN_OUT.ColumnEdit = this.repositoryItemImageComboBox1;
        this.tlcIN_OUT.FieldName = "IN_OUT";
        this.tlcIN_OUT.Name = "tlcIN_OUT";
        this.tlcIN_OUT.OptionsColumn.AllowEdit = false;
        this.tlcIN_OUT.OptionsColumn.AllowFocus = false;
        this.tlcIN_OUT.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.tlcIN_OUT.OptionsColumn.ShowInCustomizationForm = false;
        resources.ApplyResources(this.tlcIN_OUT, "tlcIN_OUT");
        //
        // repositoryItemImageComboBox1
        //
        this.repositoryItemImageComboBox1.Appearance.Options.UseTextOptions = true;
        this.repositoryItemImageComboBox1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
        resources.ApplyResources(this.repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
        this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox1.Buttons"))))});
        this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items"), ((object)(resources.GetString("repositoryItemImageComboBox1.Items1"))), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items3"), ((object)(resources.GetString("repositoryItemImageComboBox1.Items4"))), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items5"))))});
        this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
        this.repositoryItemImageComboBox1.ReadOnly = true;
        this.repositoryItemImageComboBox1.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
        //
        // tlcDocumentBrand
        //
        resources.ApplyResources(this.tlcDocumentBrand, "tlcDocumentBrand");
        this.tlcDocumentBrand.FieldName = "DOC_TYPE";
        this.tlcDocumentBrand.Name = "tlcDocumentBrand";
        //
        // tcAppReqCode
        //
        resources.ApplyResources(this.tcAppReqCode, "tcAppReqCode");
        this.tcAppReqCode.FieldName = "APR_REQ_CODE";
        this.tcAppReqCode.Name = "tcAppReqCode";
        //
        // treeListColumn4
        //
        resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
        this.treeListColumn4.FieldName = "USER_REV_NO";
        this.treeListColumn4.Name = "treeListColumn4";
        this.treeListColumn4.OptionsColumn.AllowEdit = false;
        this.treeListColumn4.OptionsColumn.AllowFocus = false;
        this.treeListColumn4.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.treeListColumn4.OptionsColumn.ReadOnly = true;
        this.treeListColumn4.OptionsColumn.ShowInCustomizationForm = false;
        //
        // tlcAssoicationStatus
        //
        resources.ApplyResources(this.tlcAssoicationStatus, "tlcAssoicationStatus");
        this.tlcAssoicationStatus.FieldName = "ASSOCIATION_STATUS";
        this.tlcAssoicationStatus.Name = "tlcAssoicationStatus";
        //
        // treeListColumn5
        //
        resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
        this.treeListColumn5.FieldName = "CREATED_BY";
        this.treeListColumn5.Name = "treeListColumn5";
        this.treeListColumn5.OptionsColumn.AllowEdit = false;
        this.treeListColumn5.OptionsColumn.AllowFocus = false;
        this.treeListColumn5.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.treeListColumn5.OptionsColumn.ShowInCustomizationForm = false;
        //
        // treeListColumn6
        //
        resources.ApplyResources(this.treeListColumn6, "treeListColumn6");
        this.treeListColumn6.FieldName = "CREATED_ON";
        this.treeListColumn6.Name = "treeListColumn6";
        this.treeListColumn6.OptionsColumn.AllowEdit = false;
        this.treeListColumn6.OptionsColumn.AllowFocus = false;
        this.treeListColumn6.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.treeListColumn6.OptionsColumn.ShowInCustomizationForm = false;
        //
        // treeListColumn8
        //
        resources.ApplyResources(this.treeListColumn8, "treeListColumn8");
        this.treeListColumn8.FieldName = "RELEASED_ON";
        this.treeListColumn8.Name = "treeListColumn8";
        this.treeListColumn8.OptionsColumn.AllowEdit = false;
        this.treeListColumn8.OptionsColumn.AllowFocus = false;
        this.treeListColumn8.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.treeListColumn8.OptionsColumn.ShowInCustomizationForm = false;
        //
        // treeListColumn9
        //
        resources.ApplyResources(this.treeListColumn9, "treeListColumn9");
        this.treeListColumn9.FieldName = "RELEASED_BY";
        this.treeListColumn9.Name = "treeListColumn9";
        this.treeListColumn9.OptionsColumn.AllowEdit = false;
        this.treeListColumn9.OptionsColumn.AllowFocus = false;
        this.treeListColumn9.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.treeListColumn9.OptionsColumn.ShowInCustomizationForm = false;
        //
        // tlcWFCompletedOn
        //
        resources.ApplyResources(this.tlcWFCompletedOn, "tlcWFCompletedOn");
        this.tlcWFCompletedOn.FieldName = "APPROVED_ON";
        this.tlcWFCompletedOn.Name = "tlcWFCompletedOn";
        this.tlcWFCompletedOn.OptionsColumn.AllowEdit = false;
        this.tlcWFCompletedOn.OptionsColumn.AllowFocus = false;
        this.tlcWFCompletedOn.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.tlcWFCompletedOn.OptionsColumn.ShowInCustomizationForm = false;
        //
        // tlcWfCompletedBy
        //
        resources.ApplyResources(this.tlcWfCompletedBy, "tlcWfCompletedBy");
        this.tlcWfCompletedBy.FieldName = "APPROVED_BY";
        this.tlcWfCompletedBy.Name = "tlcWfCompletedBy";
        this.tlcWfCompletedBy.OptionsColumn.AllowEdit = false;
        this.tlcWfCompletedBy.OptionsColumn.AllowFocus = false;
        this.tlcWfCompletedBy.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.tlcWfCompletedBy.OptionsColumn.ShowInCustomizationForm = false;

        resources.ApplyResources(this.panel14, "panel14");
        this.panel14.Name = "panel14";
        //
        // tableLayoutPanel2
        //
        resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
        this.tableLayoutPanel2.Controls.Add(this.label6, 1, 0);
        this.tableLayoutPanel2.Name = "tableLayoutPanel2";
        //
        // label6
        //
        resources.ApplyResources(this.label6, "label6");
        this.label6.Name = "label6";
        //
        // label7
        //
        resources.ApplyResources(this.label7, "label7");
        this.label7.Name = "label7";
        //
        // ribPercentage
        //
        this.ribPercentage.Name = "ribPercentage";
        this.ribPercentage.ShowTitle = true;
        //
        // riicboStatus
        //
        this.riicboStatus.Appearance.Options.UseTextOptions = true;
        this.riicboStatus.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
        resources.ApplyResources(this.riicboStatus, "riicboStatus");
        this.riicboStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicboStatus.Buttons"))))});
        this.riicboStatus.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicboStatus.Items"), ((object)(resources.GetString("riicboStatus.Items1"))), ((int)(resources.GetObject("riicboStatus.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicboStatus.Items3"), ((object)(resources.GetString("riicboStatus.Items4"))), ((int)(resources.GetObject("riicboStatus.Items5"))))});
        this.riicboStatus.Name = "riicboStatus";
        this.riicboStatus.ReadOnly = true;
        this.riicboStatus.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
        //
        // $this
        //
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.toolStrip1);
        this.Name = "frmPartSearch";
        this.ShowInTaskbar = false;
        this.Activated += new System.EventHandler(this.frmPartSearch_Activated);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPartSearch_FormClosing);
        this.Load += new System.EventHandler(this.frmPartSearch_Load);
        this.Resize += new System.EventHandler(this.frmPartSearch_Resize);
        ((System.ComponentModel.ISupportInitialize)(this.riicPartImage)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riicAttachment)).EndInit();
        this.toolStrip1.ResumeLayout(false);
        this.toolStrip1.PerformLayout();
        this.panel1.ResumeLayout(false);
        this.panel15.ResumeLayout(false);
        this.splitContainer1.Panel1.ResumeLayout(false);
        this.splitContainer1.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
        this.splitContainer1.ResumeLayout(false);
        this.splitContainer6.Panel1.ResumeLayout(false);
        this.splitContainer6.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer6)).EndInit();
        this.splitContainer6.ResumeLayout(false);
        this.panel16.ResumeLayout(false);
        this.panel16.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.grdWrenchProperty)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riTxtEditPartNo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riTxtEditPartDesc)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riTxtEditPartLongDesc)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riBtnEditGenoKey)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riTxtEditRevNo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riBtnEditUOM)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riBtnEditSource)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riBtnEditPartType)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riCboEditStatus)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riCboPlantCode)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riCboExtendedStatus)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.richkEditUnderRev)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.richkEditDesignDriven)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.richkEditConfigurable)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.richkEditAppReq)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.richkEditCirRefReq)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.richkEditAssembly)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.richkEditWFReq)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riBtnEditWFTeam)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riTxtEditOldPartNo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditEndOfLife.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditEndOfLife)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riBtnEditCreatedBy)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditCreatedStart.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditCreatedStart)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditCreatedEnd.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditCreatedEnd)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riBtnEditEditedBy)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditEditStart.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditEditStart)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditEditEnd.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditEditEnd)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riBtnEditApprovedBy)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditApproveStart.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditApproveStart)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditApproveEnd.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditApproveEnd)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riBtnEditRejectBy)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditRejectStart.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditRejectStart)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditRejectEnd.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditRejectEnd)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riBtnEditReleasedBy)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditReleaseStart.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditReleaseStart)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditReleaseEnd.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditReleaseEnd)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riBtnEditRevisedBy)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditRevisedStart.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditRevisedStart)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditRevisedEnd.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditRevisedEnd)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riBtnEditObsolateBy)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditObsolateStart.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditObsolateStart)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditObsolateEnd.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditObsolateEnd)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riBtnEditRevokedBy)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditRevokedStart.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditRevokedStart)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditRevokedEnd.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDtEditRevokedEnd)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riTxtEditCollbPartNo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riSpnEditCost)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riBtnEditShape)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ribLinkDocNo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.rbiRefDocNo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riTxtEditManufacturerPartNo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riBtnEditVendor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riTxtEditVendorRemarks)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.richkAssemblyDriven)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.RITEComboPersonalFolder)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.RITEBtnEditPersonalFolder)).EndInit();
        this.panel17.ResumeLayout(false);
        this.panel18.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.grdCustProperty)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.CPgridView)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riTextValueGC)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riNumberEditGC)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riTextEditGC)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDateEditGC.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riDateEditGC)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ribtnLov)).EndInit();
        this.panel19.ResumeLayout(false);
        this.panel23.ResumeLayout(false);
        this.tableLayoutPanel3.ResumeLayout(false);
        this.tableLayoutPanel3.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.nudMaxRecords)).EndInit();
        this.panel21.ResumeLayout(false);
        this.panel21.PerformLayout();
        this.splitContainer2.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
        this.splitContainer2.ResumeLayout(false);
        this.panel22.ResumeLayout(false);
        this.panel22.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbWorkInProgress)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdSR)).EndInit();
        this.cmnuExp.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.gridViewSR)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.xtlSR)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riictreeListPartImage)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riictreeListLinkRefer)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.treeList2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.richkEditShowAllPlantsData)).EndInit();
        this.splitContainer3.Panel1.ResumeLayout(false);
        this.splitContainer3.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
        this.splitContainer3.ResumeLayout(false);
        this.splitContainer4.Panel1.ResumeLayout(false);
        this.splitContainer4.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
        this.splitContainer4.ResumeLayout(false);
        this.panel9.ResumeLayout(false);
        this.panel11.ResumeLayout(false);
        this.pnlSearchResult.ResumeLayout(false);
        this.pnlSearchResult.PerformLayout();
        this.splitContainer5.Panel2.ResumeLayout(false);
        this.splitContainer5.Panel2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer5)).EndInit();
        this.splitContainer5.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
        this.tableLayoutPanel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.ribPercentage)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riicboStatus)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
}
