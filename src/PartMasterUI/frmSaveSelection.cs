/*
 * Lets the user save the currently chosen columns as a named selection, see the saved selections
 * for one view type, mark one as the default, and delete them. On load, GetViews reads the header
 * rows filtered by CalledFrom and binds them to the grid. The row whose id matches SelectedValue
 * is then focused. Saving works out a new id from the highest existing id and builds one batch of
 * SQL that first removes any selection with the same name, then inserts one detail row per row of
 * SelectedColumns, and last inserts the header; the Tools object runs the batch, and afterwards
 * the grid is reloaded and the new row focused. The handlers rely on the constructor that takes
 * Tools and on CalledFrom and SelectedColumns being set before the form is shown.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using WMsg;
using DevExpress.XtraEditors.Controls;

namespace PartMasterUI
{
	public class frmSaveSelection : System.Windows.Forms.Form
	{
		System.Windows.Forms.Panel panel1;
		System.Windows.Forms.Panel panel2;
		System.Windows.Forms.TextBox txtSelection;
		System.Windows.Forms.Label label1;
		System.Windows.Forms.Button btnClose;
		System.Windows.Forms.Button btnDelete;
		System.Windows.Forms.Button btnSave;
		DevExpress.XtraGrid.GridControl grdSelection;
		DevExpress.XtraGrid.Views.Grid.GridView gvSelection;
		/// <summary>
		/// gcSaveSelectionView shows SELECTION_NAME read-only; gcSelectionId binds SELECTION_ID and
		/// is the column used to find a row by id after load and after save.
		/// </summary>
		DevExpress.XtraGrid.Columns.GridColumn gcSaveSelectionView;
		DevExpress.XtraGrid.Columns.GridColumn gcSelectionId;
		System.Windows.Forms.CheckBox chkDefault;
		System.Windows.Forms.Label label2;
		DevExpress.XtraGrid.Columns.GridColumn gcSetAsDefault;
		/// <summary>
		/// Shows IS_DEFAULT as a read-only check box, where 1 is checked and 0 is unchecked; a null
		/// value is drawn unchecked.
		/// </summary>
		DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rcSetasDefault;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Set only by the constructor that takes Tools; every database call, message title and
		/// error log goes through it.
		/// </summary>
		private Shared.Tools oTools;
        /// <summary>
        /// Only the first table is read, and each row's PART_FIELD_NAME becomes one
        /// CHOOSE_COLUMN_DTL row.
        /// </summary>
        private DataSet oDsSelectedCols = new DataSet();
        /// <summary>
        /// Holds a SELECTION_ID as text: it is read on load to focus that row and is overwritten
        /// with the new id after a successful save, so the caller can read it once the form closes.
        /// </summary>
        private string sSelectedValue = String.Empty;
        /// <summary>
        /// Written into the SQL as OPERATION_TYPE; only 0 and 3 produce a query, and any other
        /// value leaves the query strings unset.
        /// </summary>
        private int iCalledFrom = -1;

		/// <summary>
		/// Gets or sets the selected columns.
		/// </summary>
		/// <value>The selected columns.</value>
		public DataSet SelectedColumns
		{
			get
			{
                return oDsSelectedCols;
			}
			set
			{
                oDsSelectedCols = value;
			}
		}

		/// <summary>
		/// Gets or sets the selected value.
		/// </summary>
		/// <value>The selected value.</value>
		public string SelectedValue
		{
			get
			{
                return sSelectedValue;
			}
			set
			{
                sSelectedValue = value;
			}
		}

        /// <summary>
        /// Pass on diffrent calling form name.
        /// Identifies whether the selection belongs to the search or the where used view.
        /// </summary>
        /// <value>0 or 3.</value>
        public int CalledFrom 
        {
            get
            {
                return iCalledFrom;
            }
            set
            {
                iCalledFrom = value;
            }
        }

		/// <summary>
		/// Initializes the form.
		/// </summary>
		public frmSaveSelection()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
		}

		/// <summary>
		/// To initiate variable, object Tools
		/// </summary>
		public frmSaveSelection(ref Shared.Tools roTools)
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			oTools = roTools;			
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSaveSelection));
			this.panel1 = new System.Windows.Forms.Panel();
			this.grdSelection = new DevExpress.XtraGrid.GridControl();
			this.gvSelection = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcSaveSelectionView = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcSetAsDefault = new DevExpress.XtraGrid.Columns.GridColumn();
			this.rcSetasDefault = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.gcSelectionId = new DevExpress.XtraGrid.Columns.GridColumn();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.chkDefault = new System.Windows.Forms.CheckBox();
			this.txtSelection = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdSelection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvSelection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rcSetasDefault)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.grdSelection);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// grdSelection
			// 
			resources.ApplyResources(this.grdSelection, "grdSelection");
			this.grdSelection.MainView = this.gvSelection;
			this.grdSelection.Name = "grdSelection";
			this.grdSelection.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rcSetasDefault});
			this.grdSelection.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSelection});
			// 
			// gvSelection
			// 
			this.gvSelection.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSaveSelectionView,
            this.gcSetAsDefault,
            this.gcSelectionId});
			this.gvSelection.GridControl = this.grdSelection;
			this.gvSelection.Name = "gvSelection";
			this.gvSelection.OptionsView.ShowGroupPanel = false;
			this.gvSelection.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvSelection_SelectionChanged);
			this.gvSelection.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvSelection_FocusedRowChanged);
			// 
			// gcSaveSelectionView
			// 
			resources.ApplyResources(this.gcSaveSelectionView, "gcSaveSelectionView");
			this.gcSaveSelectionView.FieldName = "SELECTION_NAME";
			this.gcSaveSelectionView.Name = "gcSaveSelectionView";
			this.gcSaveSelectionView.OptionsColumn.AllowEdit = false;
			this.gcSaveSelectionView.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gcSaveSelectionView.OptionsColumn.ReadOnly = true;
			this.gcSaveSelectionView.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcSetAsDefault
			// 
			resources.ApplyResources(this.gcSetAsDefault, "gcSetAsDefault");
			this.gcSetAsDefault.ColumnEdit = this.rcSetasDefault;
			this.gcSetAsDefault.FieldName = "IS_DEFAULT";
			this.gcSetAsDefault.Name = "gcSetAsDefault";
			this.gcSetAsDefault.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gcSetAsDefault.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// rcSetasDefault
			// 
			resources.ApplyResources(this.rcSetasDefault, "rcSetasDefault");
			this.rcSetasDefault.Name = "rcSetasDefault";
			this.rcSetasDefault.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.rcSetasDefault.ReadOnly = true;
			this.rcSetasDefault.ValueChecked = 1;
			this.rcSetasDefault.ValueUnchecked = 0;
			// 
			// gcSelectionId
			// 
			resources.ApplyResources(this.gcSelectionId, "gcSelectionId");
			this.gcSelectionId.FieldName = "SELECTION_ID";
			this.gcSelectionId.Name = "gcSelectionId";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.chkDefault);
			this.panel2.Controls.Add(this.txtSelection);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.btnClose);
			this.panel2.Controls.Add(this.btnDelete);
			this.panel2.Controls.Add(this.btnSave);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// chkDefault
			// 
			resources.ApplyResources(this.chkDefault, "chkDefault");
			this.chkDefault.Name = "chkDefault";
			this.chkDefault.UseVisualStyleBackColor = true;
			// 
			// txtSelection
			// 
			resources.ApplyResources(this.txtSelection, "txtSelection");
			this.txtSelection.Name = "txtSelection";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.Name = "btnClose";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnDelete
			// 
			resources.ApplyResources(this.btnDelete, "btnDelete");
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnSave
			// 
			resources.ApplyResources(this.btnSave, "btnSave");
			this.btnSave.Name = "btnSave";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// frmSaveSelection
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSaveSelection";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmSaveSelection_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdSelection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvSelection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rcSetasDefault)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Doubles single quotes so that a value can be used inside a SQL string literal.
		/// </summary>
		private static string EscapeSql(string sValue)
		{
			// A null value passes through unchanged; for example O'Brien becomes O''Brien.
			if (sValue == null)
				return sValue;
			return sValue.Replace("'", "''");
		}

		/// <summary>
		/// To check whether the View Name is mentioned,if not shows the Error Message.
		/// To Insert New Vew, also check whether the same View is already avaliable,if yes, Updates the Data,Otherwise Inserts the data to the specefied location
		///  
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				// An empty or all-blank name stops the save with a warning before any database
				// access.
				if (txtSelection.Text.ToString().Trim().Equals(""))
				{
                    Shared.Tools roTools = new Shared.Tools();                    
					MessageBox.Show(roTools.GetMessage(MsgManager.GetMessage("M_2530"), 714004,true), roTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				
				int iRowsAffected = 0;
                string sErrMsg = string.Empty;
                DataSet oDs = new DataSet();
                string[] saCommand = new string[1];
                // The leading "*, " is part of the command format passed to GetData, and GetViews
                // uses it the same way. MAX is taken over all selections, whatever their
                // OPERATION_TYPE, so new ids are unique across the whole table.
                saCommand[0] = "*, select MAX(SELECTION_ID) from CHOOSE_COLUMN_HDR ";
                
                iRowsAffected = oTools.GetData(oTools.Native, saCommand, ref oDs, ref sErrMsg);
                if (iRowsAffected == -1)
                    throw (new Exception(""));

				int iSelectionId = 0;
				// On an empty table MAX yields NULL, the cell text is empty and parsing fails, so
				// the first id is 1; otherwise a max of 41 gives 42.
				if (!(int.TryParse(oDs.Tables[0].Rows[0][0].ToString(), out iSelectionId)))
					iSelectionId = 1;
				else
					iSelectionId++;
								
				int iDefault = 0;
				if (chkDefault.Checked)
					iDefault = 1;
				else
					iDefault = 0;

                // One slot holds the delete-if-exists block, one slot holds each selected column,
                // and the last slot holds the header insert; with 5 columns the array holds 7
                // commands.
                string[] saSQLCommand = new string[oDsSelectedCols.Tables[0].Rows.Count + 2];
                string[] saTranCommand = new string[saSQLCommand.Length];
				// Saving under a name that already exists for the same operation type replaces
				// that selection: its detail rows and header are removed first, and the new rows
				// get the freshly computed id rather than the old one.
				saSQLCommand[0] = " IF EXISTS(SELECT * FROM CHOOSE_COLUMN_HDR WHERE SELECTION_NAME = '" + EscapeSql(txtSelection.Text.Trim()) + "' AND OPERATION_TYPE = " + iCalledFrom + ")";
                saSQLCommand[0] += " BEGIN";
                saSQLCommand[0] += " DELETE FROM CHOOSE_COLUMN_DTL WHERE SELECTION_ID = (SELECT SELECTION_ID FROM CHOOSE_COLUMN_HDR WHERE SELECTION_NAME = '" + EscapeSql(txtSelection.Text.Trim()) + "' AND OPERATION_TYPE = " + iCalledFrom + ")";
                saSQLCommand[0] += " DELETE FROM CHOOSE_COLUMN_HDR WHERE SELECTION_NAME = '" + EscapeSql(txtSelection.Text.Trim()) + "' AND OPERATION_TYPE = " + iCalledFrom;
                saSQLCommand[0] += " END";
				
				// The detail inserts fill slots 1 through Count, which leaves the last slot for
				// the header.
				int iCounter = 1;
				foreach (DataRow oRow in oDsSelectedCols.Tables[0].Rows)
				{                    
                    saSQLCommand[iCounter] = "INSERT INTO CHOOSE_COLUMN_DTL (SELECTION_ID, COLUMN_NAME) VALUES ('"
                        + iSelectionId + "','" + EscapeSql(oRow["PART_FIELD_NAME"].ToString()) + "')";
					iCounter++;
				}
                
                // The two branches differ only in the OPERATION_TYPE literal, and SCOPE is always
                // 1. If CalledFrom is neither 0 nor 3, the last slot stays null.
                if (iCalledFrom == 0)
                {
                    saSQLCommand[saSQLCommand.Length - 1] = "INSERT INTO CHOOSE_COLUMN_HDR (SELECTION_ID, SELECTION_NAME, LOGIN_NAME, SCOPE, IS_DEFAULT,OPERATION_TYPE) VALUES('"
                        + iSelectionId.ToString() + "','"
                        + EscapeSql(txtSelection.Text.ToString().Trim()) + "','"
                        + EscapeSql(oTools.LoginName) + "',"
                        + 1 + ","
                        + iDefault + ","
                        + 0 + ");";
                }
                else if (iCalledFrom == 3)
                {
                    saSQLCommand[saSQLCommand.Length - 1] = "INSERT INTO CHOOSE_COLUMN_HDR (SELECTION_ID, SELECTION_NAME, LOGIN_NAME, SCOPE, IS_DEFAULT,OPERATION_TYPE) VALUES('"
                        + iSelectionId.ToString() + "','"
                        + EscapeSql(txtSelection.Text.ToString().Trim()) + "','"
                        + EscapeSql(oTools.LoginName) + "',"
                        + 1 + ","
                        + iDefault + ","
                        + 3 + ");";
                }

				// The reset runs in the same command, after the header insert. It clears every
				// other default selection with the same scope and operation type, so the new
				// selection becomes the only default.
				if (iDefault == 1)
				{
                    if (iCalledFrom == 0)
                    {
                        string sDefQ = saSQLCommand[saSQLCommand.Length - 1];
                        saSQLCommand[saSQLCommand.Length - 1] = sDefQ +
                            " UPDATE CHOOSE_COLUMN_HDR SET IS_DEFAULT = 0 WHERE SCOPE = "
						+ 1
                            + " AND OPERATION_TYPE = "
                            + 0
						+ " AND IS_DEFAULT = 1 AND SELECTION_ID != "
						+ iSelectionId + ";";
                    }
                    else if (iCalledFrom == 3)
                    {
                        string sDefQ = saSQLCommand[saSQLCommand.Length - 1];
                        saSQLCommand[saSQLCommand.Length - 1] = sDefQ +
                            " UPDATE CHOOSE_COLUMN_HDR SET IS_DEFAULT = 0 WHERE SCOPE = "
                        + 1
                            + " AND OPERATION_TYPE = "
                            + 3
                        + " AND IS_DEFAULT = 1 AND SELECTION_ID != "
                        + iSelectionId + ";";
                    }
				}

                // The whole array is sent in one call; -1 means failure, and the error text
                // becomes the exception message, which the catch inspects.
                iRowsAffected = oTools.ExecuteSQL(oTools.Native, saSQLCommand, ref saTranCommand, ref sErrMsg);
                if (iRowsAffected == -1)
                {
                    throw new Exception(sErrMsg);
                }
                // The reload must come before the lookup below, because the new row only exists in
                // the grid after it.
                RefreshGrid();

               string sIdValue = iSelectionId.ToString();

               // Makes the new id visible to the caller through SelectedValue.
               sSelectedValue = iSelectionId.ToString();
               DevExpress.XtraGrid.Views.Base.ColumnView view = this.gvSelection;
               view.ClearSelection();

               //locate the matching column
               DevExpress.XtraGrid.Columns.GridColumn col = view.Columns["SELECTION_ID"];
               if (col != null)
               {
                   // Searches from row 0 for the first row whose SELECTION_ID display text equals
                   // the new id; if no row matches, the focus is left as it is.
                   int rh = view.LocateByDisplayText(0, col, sIdValue);
                   if (rh != DevExpress.XtraGrid.GridControl.InvalidRowHandle)
                   {
                       view.FocusedRowHandle = rh;
                       view.FocusedColumn = col;
                       view.SelectRow(rh);
                   }
               }
				MessageBox.Show(MsgManager.GetMessage("M_3483"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch(Exception ex)
			{
                // A truncation error from the database, such as a name longer than its column, is
                // shown as a warning. Any other failure is only logged, and an error from the
                // logger itself is ignored, so the form stays open.
                if (ex.Message.Contains("String or binary data would be truncated"))
                    MessageBox.Show(MsgManager.GetMessage("M_2016"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                    }
                    catch
                    { }
                }
			}
		}

		/// <summary>
		/// To Delete the selected view from the Database.
		/// Also Delete all the column details for particular view.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				int iRowsAffected = 0;
                string sErrMsg = string.Empty;
                string[] saSQLCommand = new string[2];
                string[] saTranCommand = new string[2];

                // Works on the row that has focus, read through its underlying DataRow.
                DataRow oRow = this.gvSelection.GetDataRow(this.gvSelection.FocusedRowHandle);
                string sSelectionId = oRow["SELECTION_ID"].ToString();
                // The M_749 text is followed by the selection name and a closing quote; answering
                // No returns without any change.
                if (MessageBox.Show(MsgManager.GetMessage("M_749") + oRow["SELECTION_NAME"].ToString() + "'","Save Selection",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
                {

                    // The detail rows are deleted before the header, both by the same id, in a
                    // single ExecuteSQL call.
                    saSQLCommand[0] = "DELETE FROM CHOOSE_COLUMN_DTL WHERE SELECTION_ID = '" + sSelectionId + "'";
                    saSQLCommand[1] =  "DELETE FROM CHOOSE_COLUMN_HDR WHERE SELECTION_ID = '" + sSelectionId + "'";

                    iRowsAffected = oTools.ExecuteSQL(oTools.Native, saSQLCommand, ref saTranCommand, ref sErrMsg);
                    if (iRowsAffected == -1)
                    {
                        throw (new Exception(""));
                    }

                    // After the reload, the name and default flag of whichever row now has focus
                    // are copied into the editors; if the grid is empty, both editors are cleared.
                    RefreshGrid();
                    oRow = this.gvSelection.GetDataRow(this.gvSelection.FocusedRowHandle);
                    if (oRow != null)
                    {
                        txtSelection.Text = oRow["SELECTION_NAME"].ToString();
                        // A selection counts as the default only when its IS_DEFAULT text is
                        // exactly 1 after trimming.
                        if (oRow["IS_DEFAULT"].ToString().Trim().Equals("1"))
                        {
                            chkDefault.Checked = true;
                        }
                        else
                            chkDefault.Checked = false;
                    }
                    else
                    {
                        txtSelection.Text = string.Empty;
                        chkDefault.Checked = false;
                    }
                }
                else
                    return;
			}
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                { }
            }
		}

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Closing leaves SelectedValue as it was passed in, or as the id of the last save.
            this.Close();
        }
                
        private void frmSaveSelection_Load(object sender, System.EventArgs e)
        {
            try
            {
                DataSet oDs = new DataSet();
                oDs = GetViews();
                // Binds the grid to the first table's default view, so the grid follows that
                // table's rows.
                grdSelection.DataSource = oDs.Tables[0].DefaultView;

                // Focuses the row whose id came in through SelectedValue; an empty or unmatched
                // value leaves the grid's default focus.
                string sIdValue = sSelectedValue;
                DevExpress.XtraGrid.Views.Base.ColumnView view = this.gvSelection;
                view.ClearSelection();

                //locate the matching column
                DevExpress.XtraGrid.Columns.GridColumn col = view.Columns["SELECTION_ID"];
                if (col != null)
                {
                    int rh = view.LocateByDisplayText(0, col, sIdValue);
                    if (rh != DevExpress.XtraGrid.GridControl.InvalidRowHandle)
                    {
                        view.FocusedRowHandle = rh;
                        view.FocusedColumn = col;
                        view.SelectRow(rh);
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                { }
            }
        }

		/// <summary>
		/// Returns the selections of the current operation type with SCOPE 1, leaving out rows
		/// whose IS_DEFAULT is 2. Errors are logged and swallowed, so callers always receive a
		/// DataSet object.
		/// </summary>
		private DataSet GetViews()
		{
			DataSet oDs = new DataSet();
			try
			{
				int iRowsAffected = 0;
                string sErrMsg = string.Empty;
                string[] saTranCommand = new string[1];
                // For any CalledFrom other than 0 or 3, the command stays null.
                if (iCalledFrom == 0)
                {
                    saTranCommand[0] = "*, select SELECTION_ID, SELECTION_NAME, IS_DEFAULT from CHOOSE_COLUMN_HDR WHERE SCOPE = "
                    + 1
                        + " AND OPERATION_TYPE = "
                        + 0
                    + " AND IS_DEFAULT != 2";
                }
                else if (iCalledFrom == 3)
                {
                    saTranCommand[0] = "*, select SELECTION_ID, SELECTION_NAME, IS_DEFAULT from CHOOSE_COLUMN_HDR WHERE SCOPE = "
                    + 1
                        + " AND OPERATION_TYPE = "
                        + 3
                    + " AND IS_DEFAULT != 2";
                }
                
                iRowsAffected = oTools.GetData(oTools.Native, saTranCommand, ref oDs, ref sErrMsg);
				if (iRowsAffected == -1)
					throw (new Exception(""));				
				
			}
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                { }
            }
			return oDs;
		}

		/// <summary>
		/// Rebinds the grid to a fresh load; if that throws, it retries the binding with the same
		/// DataSet and logs any second failure.
		/// </summary>
		private void RefreshGrid()
		{
			DataSet oDs = new DataSet();
			try
			{

				oDs = GetViews();
				grdSelection.DataSource = oDs.Tables[0].DefaultView;
				grdSelection.RefreshDataSource();
				grdSelection.Refresh();
			}
			catch
			{
				try
				{
					grdSelection.DataSource = oDs.Tables[0].DefaultView;
					grdSelection.RefreshDataSource();
					grdSelection.Refresh();
				}
				catch(Exception ex)
				{
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                    }
                    catch
                    { }
				}				
			}
			
		}

        /// <summary>
        /// Copies the focused row into the name box and the default check box, so saving after
        /// picking a row reuses that name and replaces that selection.
        /// </summary>
        private void gvSelection_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            try
            {
                txtSelection.Text = gvSelection.GetDataRow(e.FocusedRowHandle)["SELECTION_NAME"].ToString();
                if (gvSelection.GetDataRow(e.FocusedRowHandle)["IS_DEFAULT"].ToString() == "1")
                    chkDefault.Checked = true;
                else
                    chkDefault.Checked = false;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                { }
            }
        }

        private void gvSelection_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {

        }
	}
}
