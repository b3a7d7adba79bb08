namespace PartMasterUI
{
    partial class frmPartPasteOptions
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPartPasteOptions));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkGenealogy = new System.Windows.Forms.CheckBox();
            this.chkBasicDetails = new System.Windows.Forms.CheckBox();
            this.chkSourceDetails = new System.Windows.Forms.CheckBox();
            this.chkShapeDetails = new System.Windows.Forms.CheckBox();
            this.chkCustomProperties = new System.Windows.Forms.CheckBox();
            this.chkDoc = new System.Windows.Forms.CheckBox();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkGenealogy);
            this.groupBox1.Controls.Add(this.chkBasicDetails);
            this.groupBox1.Controls.Add(this.chkSourceDetails);
            this.groupBox1.Controls.Add(this.chkShapeDetails);
            this.groupBox1.Controls.Add(this.chkCustomProperties);
            this.groupBox1.Controls.Add(this.chkDoc);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // chkGenealogy
            // 
            resources.ApplyResources(this.chkGenealogy, "chkGenealogy");
            this.chkGenealogy.Name = "chkGenealogy";
            this.chkGenealogy.UseVisualStyleBackColor = true;
            this.chkGenealogy.CheckStateChanged += new System.EventHandler(this.chkGenealogy_CheckStateChanged);
            // 
            // chkBasicDetails
            // 
            resources.ApplyResources(this.chkBasicDetails, "chkBasicDetails");
            this.chkBasicDetails.Name = "chkBasicDetails";
            this.chkBasicDetails.UseVisualStyleBackColor = true;
            this.chkBasicDetails.CheckStateChanged += new System.EventHandler(this.chkBasicDetails_CheckStateChanged);
            // 
            // chkSourceDetails
            // 
            resources.ApplyResources(this.chkSourceDetails, "chkSourceDetails");
            this.chkSourceDetails.Name = "chkSourceDetails";
            this.chkSourceDetails.UseVisualStyleBackColor = true;
            this.chkSourceDetails.CheckStateChanged += new System.EventHandler(this.chkSourceDetails_CheckStateChanged);
            // 
            // chkShapeDetails
            // 
            resources.ApplyResources(this.chkShapeDetails, "chkShapeDetails");
            this.chkShapeDetails.Name = "chkShapeDetails";
            this.chkShapeDetails.UseVisualStyleBackColor = true;
            this.chkShapeDetails.CheckStateChanged += new System.EventHandler(this.chkShapeDetails_CheckStateChanged);
            // 
            // chkCustomProperties
            // 
            resources.ApplyResources(this.chkCustomProperties, "chkCustomProperties");
            this.chkCustomProperties.Name = "chkCustomProperties";
            this.chkCustomProperties.UseVisualStyleBackColor = true;
            this.chkCustomProperties.CheckStateChanged += new System.EventHandler(this.chkCustomProperties_CheckStateChanged);
            // 
            // chkDoc
            // 
            resources.ApplyResources(this.chkDoc, "chkDoc");
            this.chkDoc.Name = "chkDoc";
            this.chkDoc.UseVisualStyleBackColor = true;
            this.chkDoc.CheckStateChanged += new System.EventHandler(this.chkDoc_CheckStateChanged);
            // 
            // chkSelectAll
            // 
            resources.ApplyResources(this.chkSelectAll, "chkSelectAll");
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckStateChanged += new System.EventHandler(this.chkSelectAll_CheckStateChanged);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmPartPasteOptions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPartPasteOptions";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmPartPasteOptions_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkSelectAll;
        private System.Windows.Forms.CheckBox chkGenealogy;
        private System.Windows.Forms.CheckBox chkBasicDetails;
        private System.Windows.Forms.CheckBox chkSourceDetails;
        private System.Windows.Forms.CheckBox chkShapeDetails;
        private System.Windows.Forms.CheckBox chkCustomProperties;
        private System.Windows.Forms.CheckBox chkDoc;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
