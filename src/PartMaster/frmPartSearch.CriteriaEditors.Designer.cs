using DevExpress.XtraEditors;
namespace PartMaster
{
    public partial class frmPartSearch : System.Windows.Forms.Form
    {
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPartSearch));
            // 
            // riCboEditStatus
            // 
            this.riCboEditStatus.Items.AddRange(new object[] {
            resources.GetString("riCboEditStatus.Items"),
            resources.GetString("riCboEditStatus.Items1"),
            resources.GetString("riCboEditStatus.Items2"),
            resources.GetString("riCboEditStatus.Items3"),
            resources.GetString("riCboEditStatus.Items4")});
            this.riCboEditStatus.Name = "riCboEditStatus";
            this.riCboEditStatus.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.riCboEditStatus.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riCboEditStatus_KeyDown);
            // 
            // riCboPlantCode
            // 
            resources.ApplyResources(this.riCboPlantCode, "riCboPlantCode");
            this.riCboPlantCode.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riCboPlantCode.Buttons")))),});
            this.riCboPlantCode.Name = "riCboPlantCode";
            this.riCboPlantCode.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.riCboPlantCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riCboPlantCode_KeyDown);
            // 
            // riCboExtendedStatus
            // 
            resources.ApplyResources(this.riCboExtendedStatus, "riCboExtendedStatus");
            this.riCboExtendedStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riCboExtendedStatus.Buttons")))),});
            this.riCboExtendedStatus.Items.AddRange(new object[] {
            resources.GetString("riCboExtendedStatus.Items"),
            resources.GetString("riCboExtendedStatus.Items1"),
            resources.GetString("riCboExtendedStatus.Items2")});
            this.riCboExtendedStatus.Name = "riCboExtendedStatus";
            this.riCboExtendedStatus.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.riCboExtendedStatus.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riCboExtendedStatus_KeyDown);
            // 
            // richkEditUnderRev
            // 
            resources.ApplyResources(this.richkEditUnderRev, "richkEditUnderRev");
            this.richkEditUnderRev.Name = "richkEditUnderRev";
            this.richkEditUnderRev.ValueChecked = "1";
            this.richkEditUnderRev.ValueUnchecked = "0";
            this.richkEditUnderRev.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richkEditUnderRev_KeyDown);
            // 
            // richkEditDesignDriven
            // 
            resources.ApplyResources(this.richkEditDesignDriven, "richkEditDesignDriven");
            this.richkEditDesignDriven.Name = "richkEditDesignDriven";
            this.richkEditDesignDriven.ValueChecked = "1";
            this.richkEditDesignDriven.ValueUnchecked = "0";
            this.richkEditDesignDriven.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richkEditDesignDriven_KeyDown);
            // 
            // richkEditConfigurable
            // 
            resources.ApplyResources(this.richkEditConfigurable, "richkEditConfigurable");
            this.richkEditConfigurable.Name = "richkEditConfigurable";
            this.richkEditConfigurable.ValueChecked = "1";
            this.richkEditConfigurable.ValueUnchecked = "0";
            this.richkEditConfigurable.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richkEditConfigurable_KeyDown);
            // 
            // richkEditAppReq
            // 
            resources.ApplyResources(this.richkEditAppReq, "richkEditAppReq");
            this.richkEditAppReq.Name = "richkEditAppReq";
            this.richkEditAppReq.ValueChecked = "1";
            this.richkEditAppReq.ValueUnchecked = "0";
            this.richkEditAppReq.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richkEditAppReq_KeyDown);
            // 
            // richkEditCirRefReq
            // 
            resources.ApplyResources(this.richkEditCirRefReq, "richkEditCirRefReq");
            this.richkEditCirRefReq.Name = "richkEditCirRefReq";
            this.richkEditCirRefReq.ValueChecked = "1";
            this.richkEditCirRefReq.ValueUnchecked = "0";
            this.richkEditCirRefReq.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richkEditCirRefReq_KeyDown);
            // 
            // richkEditAssembly
            // 
            resources.ApplyResources(this.richkEditAssembly, "richkEditAssembly");
            this.richkEditAssembly.Name = "richkEditAssembly";
            this.richkEditAssembly.ValueChecked = "1";
            this.richkEditAssembly.ValueUnchecked = "0";
            this.richkEditAssembly.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richkEditAssembly_KeyDown);
            // 
            // richkEditWFReq
            // 
            resources.ApplyResources(this.richkEditWFReq, "richkEditWFReq");
            this.richkEditWFReq.Name = "richkEditWFReq";
            this.richkEditWFReq.ValueChecked = "1";
            this.richkEditWFReq.ValueUnchecked = "0";
            this.richkEditWFReq.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richkEditWFReq_KeyDown);
            // 
            // riBtnEditWFTeam
            // 
            resources.ApplyResources(this.riBtnEditWFTeam, "riBtnEditWFTeam");
            this.riBtnEditWFTeam.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riBtnEditWFTeam.Name = "riBtnEditWFTeam";
            this.riBtnEditWFTeam.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riBtnEditWFTeam_ButtonClick);
            this.riBtnEditWFTeam.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riBtnEditWFTeam_KeyDown);
            // 
            // riTxtEditOldPartNo
            // 
            resources.ApplyResources(this.riTxtEditOldPartNo, "riTxtEditOldPartNo");
            this.riTxtEditOldPartNo.Name = "riTxtEditOldPartNo";
            this.riTxtEditOldPartNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riTxtEditOldPartNo_KeyDown);
            // 
            // riDtEditEndOfLife
            // 
            resources.ApplyResources(this.riDtEditEndOfLife, "riDtEditEndOfLife");
            this.riDtEditEndOfLife.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDtEditEndOfLife.Buttons")))),});
            this.riDtEditEndOfLife.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditEndOfLife.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.riDtEditEndOfLife.Mask.EditMask = resources.GetString("riDtEditEndOfLife.Mask.EditMask");
            this.riDtEditEndOfLife.Name = "riDtEditEndOfLife";
            this.riDtEditEndOfLife.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDtEditEndOfLife.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riDtEditEndOfLife_KeyDown);
            // 
            // riBtnEditCreatedBy
            // 
            resources.ApplyResources(this.riBtnEditCreatedBy, "riBtnEditCreatedBy");
            this.riBtnEditCreatedBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riBtnEditCreatedBy.Buttons")))),});
            this.riBtnEditCreatedBy.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riBtnEditCreatedBy.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riBtnEditCreatedBy.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riBtnEditCreatedBy.Name = "riBtnEditCreatedBy";
            this.riBtnEditCreatedBy.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riBtnEditCreatedBy_ButtonClick);
            this.riBtnEditCreatedBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riBtnEditCreatedBy_KeyDown);
            // 
            // riDtEditCreatedStart
            // 
            this.riDtEditCreatedStart.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.riDtEditCreatedStart, "riDtEditCreatedStart");
            this.riDtEditCreatedStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDtEditCreatedStart.Buttons")))),});
            this.riDtEditCreatedStart.DisplayFormat.FormatString = "dd-MMM-yyyy";
            this.riDtEditCreatedStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.riDtEditCreatedStart.EditFormat.FormatString = "dd-MMM-yyyy";
            this.riDtEditCreatedStart.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.riDtEditCreatedStart.Mask.EditMask = resources.GetString("riDtEditCreatedStart.Mask.EditMask");
            this.riDtEditCreatedStart.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("riDtEditCreatedStart.Mask.MaskType")));
            this.riDtEditCreatedStart.Name = "riDtEditCreatedStart";
            this.riDtEditCreatedStart.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDtEditCreatedStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riDtEditCreatedStart_KeyDown);
            // 
            // riDtEditCreatedEnd
            // 
            this.riDtEditCreatedEnd.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.riDtEditCreatedEnd, "riDtEditCreatedEnd");
            this.riDtEditCreatedEnd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDtEditCreatedEnd.Buttons")))),});
            this.riDtEditCreatedEnd.DisplayFormat.FormatString = "dd-MMM-yyyy";
            this.riDtEditCreatedEnd.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditCreatedEnd.EditFormat.FormatString = "dd-MMM-yyyy";
            this.riDtEditCreatedEnd.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditCreatedEnd.Mask.EditMask = resources.GetString("riDtEditCreatedEnd.Mask.EditMask");
            this.riDtEditCreatedEnd.Name = "riDtEditCreatedEnd";
            this.riDtEditCreatedEnd.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDtEditCreatedEnd.VistaTimeProperties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("riDtEditCreatedEnd.VistaTimeProperties.Mask.MaskType")));
            this.riDtEditCreatedEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riDtEditCreatedEnd_KeyDown);
            // 
            // riBtnEditEditedBy
            // 
            resources.ApplyResources(this.riBtnEditEditedBy, "riBtnEditEditedBy");
            this.riBtnEditEditedBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riBtnEditEditedBy.Name = "riBtnEditEditedBy";
            this.riBtnEditEditedBy.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riBtnEditEditedBy_ButtonClick);
            this.riBtnEditEditedBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riBtnEditEditedBy_KeyDown);
            // 
            // riDtEditEditStart
            // 
            resources.ApplyResources(this.riDtEditEditStart, "riDtEditEditStart");
            this.riDtEditEditStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDtEditEditStart.Buttons")))),});
            this.riDtEditEditStart.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditEditStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditEditStart.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditEditStart.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditEditStart.Mask.EditMask = resources.GetString("riDtEditEditStart.Mask.EditMask");
            this.riDtEditEditStart.Name = "riDtEditEditStart";
            this.riDtEditEditStart.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDtEditEditStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riDtEditEditStart_KeyDown);
            // 
            // riDtEditEditEnd
            // 
            resources.ApplyResources(this.riDtEditEditEnd, "riDtEditEditEnd");
            this.riDtEditEditEnd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDtEditEditEnd.Buttons")))),});
            this.riDtEditEditEnd.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditEditEnd.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditEditEnd.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditEditEnd.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditEditEnd.Mask.EditMask = resources.GetString("riDtEditEditEnd.Mask.EditMask");
            this.riDtEditEditEnd.Name = "riDtEditEditEnd";
            this.riDtEditEditEnd.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDtEditEditEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riDtEditEditEnd_KeyDown);
            // 
            // riBtnEditApprovedBy
            // 
            resources.ApplyResources(this.riBtnEditApprovedBy, "riBtnEditApprovedBy");
            this.riBtnEditApprovedBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riBtnEditApprovedBy.Name = "riBtnEditApprovedBy";
            this.riBtnEditApprovedBy.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riBtnEditApprovedBy_ButtonClick);
            this.riBtnEditApprovedBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riBtnEditApprovedBy_KeyDown);
            // 
            // riDtEditApproveStart
            // 
            resources.ApplyResources(this.riDtEditApproveStart, "riDtEditApproveStart");
            this.riDtEditApproveStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDtEditApproveStart.Buttons")))),});
            this.riDtEditApproveStart.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditApproveStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditApproveStart.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditApproveStart.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditApproveStart.Mask.EditMask = resources.GetString("riDtEditApproveStart.Mask.EditMask");
            this.riDtEditApproveStart.Name = "riDtEditApproveStart";
            this.riDtEditApproveStart.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDtEditApproveStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riDtEditApproveStart_KeyDown);
            // 
            // riDtEditApproveEnd
            // 
            resources.ApplyResources(this.riDtEditApproveEnd, "riDtEditApproveEnd");
            this.riDtEditApproveEnd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDtEditApproveEnd.Buttons")))),});
            this.riDtEditApproveEnd.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditApproveEnd.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditApproveEnd.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditApproveEnd.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditApproveEnd.Mask.EditMask = resources.GetString("riDtEditApproveEnd.Mask.EditMask");
            this.riDtEditApproveEnd.Name = "riDtEditApproveEnd";
            this.riDtEditApproveEnd.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDtEditApproveEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riDtEditApproveEnd_KeyDown);
            // 
            // riBtnEditRejectBy
            // 
            resources.ApplyResources(this.riBtnEditRejectBy, "riBtnEditRejectBy");
            this.riBtnEditRejectBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riBtnEditRejectBy.Name = "riBtnEditRejectBy";
            this.riBtnEditRejectBy.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riBtnEditRejectBy_ButtonClick);
            this.riBtnEditRejectBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riBtnEditRejectBy_KeyDown);
            // 
            // riDtEditRejectStart
            // 
            resources.ApplyResources(this.riDtEditRejectStart, "riDtEditRejectStart");
            this.riDtEditRejectStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDtEditRejectStart.Buttons")))),});
            this.riDtEditRejectStart.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditRejectStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditRejectStart.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditRejectStart.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditRejectStart.Mask.EditMask = resources.GetString("riDtEditRejectStart.Mask.EditMask");
            this.riDtEditRejectStart.Name = "riDtEditRejectStart";
            this.riDtEditRejectStart.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDtEditRejectStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riDtEditRejectStart_KeyDown);
            // 
            // riDtEditRejectEnd
            // 
            resources.ApplyResources(this.riDtEditRejectEnd, "riDtEditRejectEnd");
            this.riDtEditRejectEnd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDtEditRejectEnd.Buttons")))),});
            this.riDtEditRejectEnd.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditRejectEnd.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditRejectEnd.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditRejectEnd.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditRejectEnd.Mask.EditMask = resources.GetString("riDtEditRejectEnd.Mask.EditMask");
            this.riDtEditRejectEnd.Name = "riDtEditRejectEnd";
            this.riDtEditRejectEnd.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDtEditRejectEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riDtEditRejectEnd_KeyDown);
            // 
            // riBtnEditReleasedBy
            // 
            resources.ApplyResources(this.riBtnEditReleasedBy, "riBtnEditReleasedBy");
            this.riBtnEditReleasedBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riBtnEditReleasedBy.Name = "riBtnEditReleasedBy";
            this.riBtnEditReleasedBy.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riBtnEditReleasedBy_ButtonClick);
            this.riBtnEditReleasedBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riBtnEditReleasedBy_KeyDown);
            // 
            // riDtEditReleaseStart
            // 
            resources.ApplyResources(this.riDtEditReleaseStart, "riDtEditReleaseStart");
            this.riDtEditReleaseStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDtEditReleaseStart.Buttons")))),});
            this.riDtEditReleaseStart.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditReleaseStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditReleaseStart.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditReleaseStart.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditReleaseStart.Mask.EditMask = resources.GetString("riDtEditReleaseStart.Mask.EditMask");
            this.riDtEditReleaseStart.Name = "riDtEditReleaseStart";
            this.riDtEditReleaseStart.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDtEditReleaseStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riDtEditReleaseStart_KeyDown);
            // 
            // riDtEditReleaseEnd
            // 
            resources.ApplyResources(this.riDtEditReleaseEnd, "riDtEditReleaseEnd");
            this.riDtEditReleaseEnd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDtEditReleaseEnd.Buttons")))),});
            this.riDtEditReleaseEnd.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditReleaseEnd.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditReleaseEnd.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditReleaseEnd.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditReleaseEnd.Mask.EditMask = resources.GetString("riDtEditReleaseEnd.Mask.EditMask");
            this.riDtEditReleaseEnd.Name = "riDtEditReleaseEnd";
            this.riDtEditReleaseEnd.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDtEditReleaseEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riDtEditReleaseEnd_KeyDown);
            // 
            // riBtnEditRevisedBy
            // 
            resources.ApplyResources(this.riBtnEditRevisedBy, "riBtnEditRevisedBy");
            this.riBtnEditRevisedBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riBtnEditRevisedBy.Name = "riBtnEditRevisedBy";
            this.riBtnEditRevisedBy.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riBtnEditRevisedBy_ButtonClick);
            this.riBtnEditRevisedBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riBtnEditRevisedBy_KeyDown);
            // 
            // riDtEditRevisedStart
            // 
            resources.ApplyResources(this.riDtEditRevisedStart, "riDtEditRevisedStart");
            this.riDtEditRevisedStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDtEditRevisedStart.Buttons")))),});
            this.riDtEditRevisedStart.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditRevisedStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditRevisedStart.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditRevisedStart.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditRevisedStart.Mask.EditMask = resources.GetString("riDtEditRevisedStart.Mask.EditMask");
            this.riDtEditRevisedStart.Name = "riDtEditRevisedStart";
            this.riDtEditRevisedStart.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDtEditRevisedStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riDtEditRevisedStart_KeyDown);
            // 
            // riDtEditRevisedEnd
            // 
            resources.ApplyResources(this.riDtEditRevisedEnd, "riDtEditRevisedEnd");
            this.riDtEditRevisedEnd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDtEditRevisedEnd.Buttons")))),});
            this.riDtEditRevisedEnd.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditRevisedEnd.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditRevisedEnd.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditRevisedEnd.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditRevisedEnd.Mask.EditMask = resources.GetString("riDtEditRevisedEnd.Mask.EditMask");
            this.riDtEditRevisedEnd.Name = "riDtEditRevisedEnd";
            this.riDtEditRevisedEnd.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDtEditRevisedEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riDtEditRevisedEnd_KeyDown);
            // 
            // riBtnEditObsolateBy
            // 
            resources.ApplyResources(this.riBtnEditObsolateBy, "riBtnEditObsolateBy");
            this.riBtnEditObsolateBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riBtnEditObsolateBy.Name = "riBtnEditObsolateBy";
            this.riBtnEditObsolateBy.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riBtnEditObsolateBy_ButtonClick);
            this.riBtnEditObsolateBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riBtnEditObsolateBy_KeyDown);
            // 
            // riDtEditObsolateStart
            // 
            resources.ApplyResources(this.riDtEditObsolateStart, "riDtEditObsolateStart");
            this.riDtEditObsolateStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDtEditObsolateStart.Buttons")))),});
            this.riDtEditObsolateStart.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditObsolateStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditObsolateStart.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditObsolateStart.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditObsolateStart.Mask.EditMask = resources.GetString("riDtEditObsolateStart.Mask.EditMask");
            this.riDtEditObsolateStart.Name = "riDtEditObsolateStart";
            this.riDtEditObsolateStart.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDtEditObsolateStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riDtEditObsolateStart_KeyDown);
            // 
            // riDtEditObsolateEnd
            // 
            resources.ApplyResources(this.riDtEditObsolateEnd, "riDtEditObsolateEnd");
            this.riDtEditObsolateEnd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDtEditObsolateEnd.Buttons")))),});
            this.riDtEditObsolateEnd.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditObsolateEnd.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditObsolateEnd.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditObsolateEnd.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditObsolateEnd.Mask.EditMask = resources.GetString("riDtEditObsolateEnd.Mask.EditMask");
            this.riDtEditObsolateEnd.Name = "riDtEditObsolateEnd";
            this.riDtEditObsolateEnd.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDtEditObsolateEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riDtEditObsolateEnd_KeyDown);
            // 
            // riBtnEditRevokedBy
            // 
            resources.ApplyResources(this.riBtnEditRevokedBy, "riBtnEditRevokedBy");
            this.riBtnEditRevokedBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riBtnEditRevokedBy.Name = "riBtnEditRevokedBy";
            this.riBtnEditRevokedBy.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riBtnEditRevokedBy_ButtonClick);
            this.riBtnEditRevokedBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riBtnEditRevokedBy_KeyDown);
            // 
            // riDtEditRevokedStart
            // 
            resources.ApplyResources(this.riDtEditRevokedStart, "riDtEditRevokedStart");
            this.riDtEditRevokedStart.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDtEditRevokedStart.Buttons")))),});
            this.riDtEditRevokedStart.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditRevokedStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditRevokedStart.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditRevokedStart.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditRevokedStart.Mask.EditMask = resources.GetString("riDtEditRevokedStart.Mask.EditMask");
            this.riDtEditRevokedStart.Name = "riDtEditRevokedStart";
            this.riDtEditRevokedStart.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDtEditRevokedStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riDtEditRevokedStart_KeyDown);
            // 
            // riDtEditRevokedEnd
            // 
            resources.ApplyResources(this.riDtEditRevokedEnd, "riDtEditRevokedEnd");
            this.riDtEditRevokedEnd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDtEditRevokedEnd.Buttons")))),});
            this.riDtEditRevokedEnd.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditRevokedEnd.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditRevokedEnd.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.riDtEditRevokedEnd.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.riDtEditRevokedEnd.Mask.EditMask = resources.GetString("riDtEditRevokedEnd.Mask.EditMask");
            this.riDtEditRevokedEnd.Name = "riDtEditRevokedEnd";
            this.riDtEditRevokedEnd.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDtEditRevokedEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riDtEditRevokedEnd_KeyDown);
            // 
            // riTxtEditCollbPartNo
            // 
            resources.ApplyResources(this.riTxtEditCollbPartNo, "riTxtEditCollbPartNo");
            this.riTxtEditCollbPartNo.Name = "riTxtEditCollbPartNo";
            this.riTxtEditCollbPartNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riTxtEditCollbPartNo_KeyDown);
            // 
            // riSpnEditCost
            // 
            resources.ApplyResources(this.riSpnEditCost, "riSpnEditCost");
            this.riSpnEditCost.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riSpnEditCost.Name = "riSpnEditCost";
            this.riSpnEditCost.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riSpnEditCost_KeyDown);
            // 
            // riBtnEditShape
            // 
            resources.ApplyResources(this.riBtnEditShape, "riBtnEditShape");
            this.riBtnEditShape.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riBtnEditShape.Name = "riBtnEditShape";
            this.riBtnEditShape.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riBtnEditShape_ButtonClick);
            this.riBtnEditShape.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riBtnEditShape_KeyDown);
            // 
            // ribLinkDocNo
            // 
            resources.ApplyResources(this.ribLinkDocNo, "ribLinkDocNo");
            this.ribLinkDocNo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ribLinkDocNo.Name = "ribLinkDocNo";
            this.ribLinkDocNo.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribLinkDocNo_ButtonClick);
            this.ribLinkDocNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ribLinkDocNo_KeyDown);
            // 
            // rbiRefDocNo
            // 
            resources.ApplyResources(this.rbiRefDocNo, "rbiRefDocNo");
            this.rbiRefDocNo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rbiRefDocNo.Name = "rbiRefDocNo";
            this.rbiRefDocNo.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rbiRefDocNo_ButtonClick);
            this.rbiRefDocNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rbiRefDocNo_KeyDown);
            // 
            // riTxtEditManufacturerPartNo
            // 
            resources.ApplyResources(this.riTxtEditManufacturerPartNo, "riTxtEditManufacturerPartNo");
            this.riTxtEditManufacturerPartNo.Name = "riTxtEditManufacturerPartNo";
            // 
            // riBtnEditVendor
            // 
            resources.ApplyResources(this.riBtnEditVendor, "riBtnEditVendor");
            this.riBtnEditVendor.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riBtnEditVendor.Name = "riBtnEditVendor";
            this.riBtnEditVendor.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riBtnEditVendor_ButtonClick);
            this.riBtnEditVendor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riBtnEditVendor_KeyDown);
            // 
            // riTxtEditVendorRemarks
            // 
            resources.ApplyResources(this.riTxtEditVendorRemarks, "riTxtEditVendorRemarks");
            this.riTxtEditVendorRemarks.Name = "riTxtEditVendorRemarks";
            this.riTxtEditVendorRemarks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riTxtEditVendorRemarks_KeyDown);
            // 
            // richkAssemblyDriven
            // 
            resources.ApplyResources(this.richkAssemblyDriven, "richkAssemblyDriven");
            this.richkAssemblyDriven.Name = "richkAssemblyDriven";
            this.richkAssemblyDriven.ValueChecked = "1";
            this.richkAssemblyDriven.ValueUnchecked = "0";
            this.richkAssemblyDriven.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richkAssemblyDriven_KeyDown);
            // 
            // RITEComboPersonalFolder
            // 
            resources.ApplyResources(this.RITEComboPersonalFolder, "RITEComboPersonalFolder");
            this.RITEComboPersonalFolder.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEComboPersonalFolder.Buttons"))))});
            this.RITEComboPersonalFolder.Name = "RITEComboPersonalFolder";
            this.RITEComboPersonalFolder.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // RITEBtnEditPersonalFolder
            // 
            resources.ApplyResources(this.RITEBtnEditPersonalFolder, "RITEBtnEditPersonalFolder");
            this.RITEBtnEditPersonalFolder.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEBtnEditPersonalFolder.Name = "RITEBtnEditPersonalFolder";
            this.RITEBtnEditPersonalFolder.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITEBtnEditPersonalFolder_ButtonClick);
            // 
            // panel17
            // 
            this.panel17.Controls.Add(this.label1);
            resources.ApplyResources(this.panel17, "panel17");
            this.panel17.Name = "panel17";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel18
            // 
            this.panel18.Controls.Add(this.grdCustProperty);
            resources.ApplyResources(this.panel18, "panel18");
            this.panel18.Name = "panel18";
            // 
            // grdCustProperty
            // 
            resources.ApplyResources(this.grdCustProperty, "grdCustProperty");
            this.grdCustProperty.MainView = this.CPgridView;
            this.grdCustProperty.Name = "grdCustProperty";
            this.grdCustProperty.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riTextValueGC,
            this.riNumberEditGC,
            this.riTextEditGC,
            this.riDateEditGC,
            this.ribtnLov});
            this.grdCustProperty.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.CPgridView});
            // 
            // CPgridView
            // 
            this.CPgridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcCPName,
            this.gcCPValue,
            this.gcCPDataType,
            this.gcCPDataWidth,
            this.gcDataTypeExternal,
            this.gcClassID,
            this.gcClassDesc,
            this.gcCharID});
            this.CPgridView.GridControl = this.grdCustProperty;
            this.CPgridView.GroupCount = 1;
            this.CPgridView.Name = "CPgridView";
            this.CPgridView.OptionsMenu.EnableColumnMenu = false;
            this.CPgridView.OptionsMenu.EnableFooterMenu = false;
            this.CPgridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.CPgridView.OptionsView.ShowGroupPanel = false;
            this.CPgridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcClassDesc, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.CPgridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.CPgridView_FocusedRowChanged);
            // 
            // gcCPName
            // 
            resources.ApplyResources(this.gcCPName, "gcCPName");
            this.gcCPName.FieldName = "CHAR_NAME";
            this.gcCPName.Name = "gcCPName";
            this.gcCPName.OptionsColumn.AllowEdit = false;
            this.gcCPName.OptionsColumn.AllowFocus = false;
            this.gcCPName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcCPName.OptionsColumn.AllowIncrementalSearch = false;
            this.gcCPName.OptionsColumn.AllowMove = false;
            this.gcCPName.OptionsColumn.ReadOnly = true;
            this.gcCPName.OptionsColumn.ShowInCustomizationForm = false;
            this.gcCPName.OptionsFilter.AllowAutoFilter = false;
            this.gcCPName.OptionsFilter.AllowFilter = false;
            // 
            // gcCPValue
            // 
            resources.ApplyResources(this.gcCPValue, "gcCPValue");
            this.gcCPValue.ColumnEdit = this.riTextValueGC;
            this.gcCPValue.FieldName = "CHAR_VALUE";
            this.gcCPValue.Name = "gcCPValue";
            this.gcCPValue.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcCPValue.OptionsColumn.AllowIncrementalSearch = false;
            this.gcCPValue.OptionsColumn.AllowMove = false;
            this.gcCPValue.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcCPValue.OptionsColumn.ShowInCustomizationForm = false;
            this.gcCPValue.OptionsFilter.AllowAutoFilter = false;
            this.gcCPValue.OptionsFilter.AllowFilter = false;
            // 
            // riTextValueGC
            // 
            resources.ApplyResources(this.riTextValueGC, "riTextValueGC");
            this.riTextValueGC.MaxLength = 1024;
            this.riTextValueGC.Name = "riTextValueGC";
            // 
            // gcCPDataType
            // 
            resources.ApplyResources(this.gcCPDataType, "gcCPDataType");
            this.gcCPDataType.FieldName = "DATA_TYPE";
            this.gcCPDataType.Name = "gcCPDataType";
            this.gcCPDataType.OptionsColumn.AllowEdit = false;
            this.gcCPDataType.OptionsColumn.AllowFocus = false;
            this.gcCPDataType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcCPDataType.OptionsColumn.AllowIncrementalSearch = false;
            this.gcCPDataType.OptionsColumn.AllowMove = false;
            this.gcCPDataType.OptionsColumn.ReadOnly = true;
            this.gcCPDataType.OptionsColumn.ShowInCustomizationForm = false;
            this.gcCPDataType.OptionsFilter.AllowAutoFilter = false;
            this.gcCPDataType.OptionsFilter.AllowFilter = false;
            // 
            // gcCPDataWidth
            // 
            resources.ApplyResources(this.gcCPDataWidth, "gcCPDataWidth");
            this.gcCPDataWidth.FieldName = "FIELD_SIZE";
            this.gcCPDataWidth.Name = "gcCPDataWidth";
            this.gcCPDataWidth.OptionsColumn.AllowEdit = false;
            this.gcCPDataWidth.OptionsColumn.AllowFocus = false;
            this.gcCPDataWidth.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcCPDataWidth.OptionsColumn.AllowIncrementalSearch = false;
            this.gcCPDataWidth.OptionsColumn.AllowMove = false;
            this.gcCPDataWidth.OptionsColumn.ReadOnly = true;
            this.gcCPDataWidth.OptionsColumn.ShowInCustomizationForm = false;
            this.gcCPDataWidth.OptionsFilter.AllowAutoFilter = false;
            this.gcCPDataWidth.OptionsFilter.AllowFilter = false;
            // 
            // gcDataTypeExternal
            // 
            resources.ApplyResources(this.gcDataTypeExternal, "gcDataTypeExternal");
            this.gcDataTypeExternal.FieldName = "DATA_TYPE_EXTERNAL";
            this.gcDataTypeExternal.Name = "gcDataTypeExternal";
            this.gcDataTypeExternal.OptionsColumn.AllowEdit = false;
            this.gcDataTypeExternal.OptionsColumn.AllowFocus = false;
            this.gcDataTypeExternal.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcDataTypeExternal.OptionsColumn.AllowIncrementalSearch = false;
            this.gcDataTypeExternal.OptionsColumn.AllowMove = false;
            this.gcDataTypeExternal.OptionsColumn.ReadOnly = true;
            this.gcDataTypeExternal.OptionsColumn.ShowInCustomizationForm = false;
            this.gcDataTypeExternal.OptionsFilter.AllowAutoFilter = false;
            this.gcDataTypeExternal.OptionsFilter.AllowFilter = false;
            // 
            // gcClassID
            // 
            resources.ApplyResources(this.gcClassID, "gcClassID");
            this.gcClassID.FieldName = "CLASS_ID";
            this.gcClassID.Name = "gcClassID";
            this.gcClassID.OptionsColumn.AllowEdit = false;
            this.gcClassID.OptionsColumn.AllowFocus = false;
            this.gcClassID.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcClassID.OptionsColumn.AllowIncrementalSearch = false;
            this.gcClassID.OptionsColumn.AllowMove = false;
            this.gcClassID.OptionsColumn.ReadOnly = true;
            this.gcClassID.OptionsColumn.ShowInCustomizationForm = false;
        }
    }
}
