namespace PartMasterUI
{
    partial class frmPlantAttributes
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPlantAttributes));
            this.pnlGrid = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.grdPlantAttributes = new DevExpress.XtraGrid.GridControl();
            this.gvPlantAttribute = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.rpiDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.rpiSpinEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.rpiTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.rpiButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlGrid.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPlantAttributes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPlantAttribute)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateEdit.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSpinEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiButtonEdit)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlGrid
            // 
            this.pnlGrid.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.pnlGrid, "pnlGrid");
            this.pnlGrid.Name = "pnlGrid";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.grdPlantAttributes);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // grdPlantAttributes
            // 
            resources.ApplyResources(this.grdPlantAttributes, "grdPlantAttributes");
            this.grdPlantAttributes.MainView = this.gvPlantAttribute;
            this.grdPlantAttributes.Name = "grdPlantAttributes";
            this.grdPlantAttributes.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiDateEdit,
            this.rpiSpinEdit,
            this.rpiTextEdit,
            this.rpiButtonEdit});
            this.grdPlantAttributes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvPlantAttribute});
            // 
            // gvPlantAttribute
            // 
            this.gvPlantAttribute.GridControl = this.grdPlantAttributes;
            this.gvPlantAttribute.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.gvPlantAttribute.Name = "gvPlantAttribute";
            this.gvPlantAttribute.OptionsCustomization.AllowGroup = false;
            this.gvPlantAttribute.OptionsSelection.MultiSelect = true;
            this.gvPlantAttribute.OptionsView.ShowGroupPanel = false;
            this.gvPlantAttribute.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gvPlantAttribute_MouseDown);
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
            // rpiSpinEdit
            // 
            resources.ApplyResources(this.rpiSpinEdit, "rpiSpinEdit");
            this.rpiSpinEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiSpinEdit.Name = "rpiSpinEdit";
            // 
            // rpiTextEdit
            // 
            resources.ApplyResources(this.rpiTextEdit, "rpiTextEdit");
            this.rpiTextEdit.Name = "rpiTextEdit";
            // 
            // rpiButtonEdit
            // 
            resources.ApplyResources(this.rpiButtonEdit, "rpiButtonEdit");
            this.rpiButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiButtonEdit.Name = "rpiButtonEdit";
            this.rpiButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiButtonEdit_ButtonClick);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnOk);
            this.pnlButtons.Controls.Add(this.btnClear);
            this.pnlButtons.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.Name = "pnlButtons";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmPlantAttributes
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.pnlGrid);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPlantAttributes";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPlantAttributes_FormClosing);
            this.Load += new System.EventHandler(this.frmPlantAttributes_Load);
            this.pnlGrid.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPlantAttributes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPlantAttribute)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateEdit.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSpinEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiButtonEdit)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlGrid;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnCancel;
        private DevExpress.XtraGrid.GridControl grdPlantAttributes;
        private DevExpress.XtraGrid.Views.Grid.GridView gvPlantAttribute;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpiDateEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiSpinEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rpiTextEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiButtonEdit;
    }
}
