/*
 * Shows a yes/no prompt and writes the answer to the owning part master form's
 * AdditionalOperation: 1 for Yes, 0 for No. The dialog then closes. If the "don't show" box is
 * ticked, the same value is also saved for the current login in the MESSAGE_SETTING table, using
 * one statement sent through CAccessGateway.ExecuteSQL. Both button handlers use the part master
 * form and the tools object, so only the three-argument constructor prepares the form for clicks.
 * On an error, the message is shown and logged, and the dialog stays open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Shared;
using WBizLogics;
using PartMaster;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Repository;

namespace PartMaster
{	
	public class frmAdditionalOperations : System.Windows.Forms.Form
	{        
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox chkDontShow;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnYes;
        private System.Windows.Forms.Button btnNo;

        /// <summary>
        /// Supplies the login name, CompileSQL for embedding that name in SQL, the application name
        /// for message box captions, and ErrorLog.
        /// </summary>
        private Tools oTools;
        

        #region Dispose
        /// <summary>
        /// Disposes the designer's component container, if it holds any, before the base form
        /// cleans up its controls.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdditionalOperations));
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chkDontShow = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnYes = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Controls.Add(this.label1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.chkDontShow);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // chkDontShow
            // 
            resources.ApplyResources(this.chkDontShow, "chkDontShow");
            this.chkDontShow.Name = "chkDontShow";
            this.chkDontShow.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnYes);
            this.panel1.Controls.Add(this.btnNo);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnYes
            // 
            resources.ApplyResources(this.btnYes, "btnYes");
            this.btnYes.Name = "btnYes";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // btnNo
            // 
            this.btnNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnNo, "btnNo");
            this.btnNo.Name = "btnNo";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // frmAdditionalOperations
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAdditionalOperations";
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
        
		#region TARGET VARIABLES
		private System.ComponentModel.IContainer components=null;
        #endregion
        /// <summary>
        /// The form that receives the user's answer; only the three-argument constructor assigns
        /// it.
        /// </summary>
        frmPartMaster ofrmPartMstr = null;
       
		#region CONSTRUCTOR
		public frmAdditionalOperations()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// voTools is passed by ref, but the constructor only copies it into oTools and never
		/// assigns to the parameter.
		/// </summary>
		public frmAdditionalOperations(ref Shared.Tools voTools,frmPartMaster vofrmPartMstr)
		{
			InitializeComponent();
            oTools = voTools;
            ofrmPartMstr = vofrmPartMstr;
		}
		
		#endregion CONSTRUCTOR

        private void btnYes_Click(object sender, EventArgs e)
        {
            try
            {
                // The answer is stored before any saving, so the owner keeps it even if the
                // database write fails.
                ofrmPartMstr.AdditionalOperation = 1;
                if (chkDontShow.Checked)
                {
                    string[] strQueries = new string[1];
                    string[] oParams = new string[1];
                    string strXmlParam = String.Empty;
                    // Updates this login's existing row if there is one and inserts a row
                    // otherwise, so a login that already has a row gets no second row; the login
                    // name goes through CompileSQL at each of its three places.
                    strQueries[0] = "IF EXISTS(SELECT PERF_ADDITIONAL_OPERATION FROM MESSAGE_SETTING WHERE  LOGIN_NAME =" +
                                                "'" + oTools.CompileSQL(oTools.LoginName) + "') " +
                                            "UPDATE MESSAGE_SETTING SET PERF_ADDITIONAL_OPERATION=1 " +
                                                "WHERE  LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "' " +
                                            "ELSE INSERT INTO MESSAGE_SETTING (PERF_ADDITIONAL_OPERATION, LOGIN_NAME) " +
                                                "VALUES(1, " +
                                            "'" + oTools.CompileSQL(oTools.LoginName) + "')";
                    // A return of -1 means failure, and strXmlParam then holds the text used as
                    // the exception message.
                    if (CAccessGateway.ExecuteSQL(strQueries, ref oParams, ref strXmlParam) == -1)
                        throw (new Exception(strXmlParam));
                }
                // Reached only when no exception occurred, so after an error the dialog remains
                // open for another try.
                this.Close();
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try 
                {
                    // Any failure while logging is swallowed, so the handler itself never throws;
                    // the class name is recorded as "frmMessageBox".
                    oTools.ErrorLog(error.ToString(), error.Message, "btnYes_Click", "frmMessageBox", "PartMaster");
                }
                catch 
                {
                }
            }
        }

        /// <summary>
        /// Mirrors btnYes_Click with the value 0; the designer also gives this button
        /// DialogResult.Cancel.
        /// </summary>
        private void btnNo_Click(object sender, EventArgs e)
        {
            try
            {
                ofrmPartMstr.AdditionalOperation = 0;
                if (chkDontShow.Checked)
                {
                    string[] strQueries = new string[1];
                    string[] oParams = new string[1];
                    string strXmlParam = String.Empty;
                    strQueries[0] = "IF EXISTS(SELECT PERF_ADDITIONAL_OPERATION FROM MESSAGE_SETTING WHERE  LOGIN_NAME =" +
                                                "'" + oTools.CompileSQL(oTools.LoginName) + "') " +
                                            "UPDATE MESSAGE_SETTING SET PERF_ADDITIONAL_OPERATION=0 " +
                                                "WHERE  LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "' " +
                                            "ELSE INSERT INTO MESSAGE_SETTING (PERF_ADDITIONAL_OPERATION, LOGIN_NAME) " +
                                                "VALUES(0, " +
                                            "'" + oTools.CompileSQL(oTools.LoginName) + "')";
                    if (CAccessGateway.ExecuteSQL(strQueries, ref oParams, ref strXmlParam) == -1)
                        throw (new Exception(strXmlParam));
                }
                // As with Yes, the close happens only after any saving has succeeded.
                this.Close();
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(error.ToString(), error.Message, "btnNo_Click", "frmMessageBox", "PartMaster");
                }
                catch
                {
                }
            }
        }

	}

}
