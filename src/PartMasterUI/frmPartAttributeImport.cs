/*
 * Lets the user pick an .xls workbook, reads its first sheet through OLE DB and hands the rows to
 * a part edit dialog as an attribute import. Choosing a file runs InitializeAttributeExcelClone,
 * which first rebuilds the EXCEL_PART_ATTRIBUTES mapping table through LoadWrenchTable. It then
 * loads the sheet, treats row 0 as the header row, links each header to an attribute caption, and
 * copies the data rows into EXCEL_SHEET. Import runs ValidateFields on the mapping table and
 * passes the shared dataset by ref to frmExcelPartEdit. Cancel and Clear set that dataset to null,
 * and the next file load creates a new one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using ExcelOleDb;
using System.Windows.Forms;
using Microsoft.Win32;
using Shared;
namespace PartMasterUI
{
    public class frmPartAttributeImport : System.Windows.Forms.Form
    {
        #region Class Members
        /// <summary>
        /// Opened for each file load and closed at the end of InitializeAttributeExcelClone, or in
        /// its catch block when loading fails.
        /// </summary>
        OleDbConnection oOledbExcelConnection = null;
        OleDbDataAdapter oOledbExcelAdapter = null;
        DataSet oDsExcelClone = null;
        DataSet oDsLinks = null;
        /// <summary>
        /// Shared state of the form: holds EXCEL_PART_ATTRIBUTES, EXCEL_SHEET_COPY and EXCEL_SHEET,
        /// and is passed by ref to the edit dialog on import.
        /// </summary>
        DataSet oDsExcelAttributeClone = new DataSet();
        PartMaster.frmExcelPartEdit oExcelEdit = null;
        Search.CommomSearch oSearch;
        string sEmptyString = string.Empty;
        Utilities.DocumentTools oDocTools;
        /// <summary>
        /// Wraps an OLE DB connection to read worksheet names from the provider's schema, opening
        /// the connection first if it is not already open.
        /// </summary>
        class CExcelConnectionDetails
        {
            private OleDbConnection oOledbConnectionToExcel;
            public CExcelConnectionDetails(ref OleDbConnection roOledbConnectionToExcel)
            {
                oOledbConnectionToExcel = roOledbConnectionToExcel;
            }
            /// <summary>
            /// Returns the name at the given position in the provider's table list, wrapped in
            /// square brackets so it can go straight into a SELECT. Any failure, such as a bad
            /// index or a schema read error, yields an empty string instead of an exception.
            /// </summary>
            public string this[int viTableIndex]
            {
                get
                {
                    try
                    {
                        if (oOledbConnectionToExcel.State != ConnectionState.Open)
                        {
                            oOledbConnectionToExcel.Open();
                        }
                        // Restriction values for the Tables schema are catalog, schema, table name
                        // and table type, so only the type is filtered, to entries of type TABLE.
                        object[] loElements = { null, null, null, ("TABLE") };
                        DataTable loTable =
                            oOledbConnectionToExcel.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, loElements);
                        return ("[" + loTable.Rows[viTableIndex]["TABLE_NAME"].ToString().Trim() + "]");
                    }
                    catch
                    {
                        return string.Empty;
                    }
                }
            }
            public string FirstSheetName
            {
                get
                {
                    // Index 0 in the schema result, in whatever order the provider lists the
                    // sheets.
                    return (this[0]);
                }
            }
        } 

        /// <summary>
        /// Passed by ref into the edit dialog, so that dialog can change it.
        /// </summary>
        public int iAttributeImport = 1;
        #endregion
        #region Constructor
        public frmPartAttributeImport()
        {
            InitializeComponent();               
        }
        Tools oTools = null;

        /// <summary>
        /// The event handlers use oTools for messages, logging, file checks and database reads, so
        /// this is the constructor that supplies it.
        /// </summary>
        public frmPartAttributeImport(ref Tools roTools)
        {
            oTools = roTools;
            InitializeComponent();
        }
        #endregion
        #region Events
        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty path means no file has loaded, because txtpath is set only after
                // InitializeAttributeExcelClone succeeds, and Clear empties it.
                if (txtpath.Text.Length < 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2898"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // ValidateFields shows its own message first; the exception thrown here then
                    // shows a second message in the catch below and closes the form.
                    if (!ValidateFields())
                    {
                        throw (new Exception("Please Generate a new Template and try again"));
                    }

                    oExcelEdit = new PartMaster.frmExcelPartEdit(ref oTools, ref oDsExcelAttributeClone, ref iAttributeImport);

                    oExcelEdit.IPartAttributeImport = 1;

                    // The form closes once the modal edit dialog returns, whatever that dialog's
                    // result is.
                    oExcelEdit.ShowDialog();
                    this.Close();
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.Close();
            }
            finally
            {
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Dropping the dataset means a later file selection builds a new one from scratch.
            oDsExcelAttributeClone = null;
            this.Close();
        }
        private void tsbClear_Click(object sender, EventArgs e)
        {
            txtpath.Clear();
            // Clears the path and the loaded data together, so Import is stopped by the empty-path
            // check until another file loads.
            oDsExcelAttributeClone = null;
        }
        private void btnselectFile_Click(object sender, EventArgs e)
        {
            string strErrMsg = "";            
            try
            {
                // Only the .xls extension is offered, matching the Excel 8.0 format named in the
                // connection strings.
                ofAttExcel.Filter = "Excel Files|*.xls";
                ofAttExcel.RestoreDirectory = true;
                if (ofAttExcel.ShowDialog(this) != DialogResult.Cancel)
                {
                    oTools.Msg("Loading Data...");
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;                    
                    if (!ofAttExcel.FileName.Trim().Equals(string.Empty))
                    {
                        string strMessage = "";
                        // Checks that the file can be written, which rejects a workbook that is
                        // open elsewhere or read-only before OLE DB tries to read it.
                        if (!oTools.CanWrite(ofAttExcel.FileName.Trim(), ref strMessage))
                            throw (new Exception("Bulk Import operation aborted!" +
                                "\nThe selected file is opened outsite wrench or READ-ONLY. Close the file and try again."));
                        if (InitializeAttributeExcelClone(ofAttExcel.FileName.Trim()))
                        {
                            txtpath.Text = ofAttExcel.FileName.Trim();
                        }
                    }
                }
                else
                {
                    // The finally block still runs on this return, so the status message and
                    // cursor set earlier are reset.
                    return;
                }
            }
            catch (System.Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "PartMaster");
                }
                catch
                {
                }
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }           
        }
        #endregion
        #region Methods
        /// <summary>
        /// Returns true only when the sheet has at least one data row under its header row and
        /// every step succeeded. Any exception closes the connection, shows a message and returns
        /// false.
        /// </summary>
        private bool InitializeAttributeExcelClone(string vsExcelFileName)
        {
            int iDeletedRows = 0;
            try
            {
                if (oDsExcelAttributeClone == null)
                {
                    oDsExcelAttributeClone = new DataSet();
                }
                // Rebuilds the mapping table first, because the header-linking step below selects
                // from EXCEL_PART_ATTRIBUTES by caption.
                LoadWrenchTable();
                // Adding the copy table and then removing it straight away means Fill below always
                // creates a fresh EXCEL_SHEET_COPY with no leftover rows from an earlier file.
                if (!oDsExcelAttributeClone.Tables.Contains("EXCEL_SHEET_COPY"))
                {
                    oDsExcelAttributeClone.Tables.Add("EXCEL_SHEET_COPY");
                }
                if ((oDsExcelAttributeClone.Tables.Contains("EXCEL_SHEET_COPY") && oDsExcelAttributeClone != null))
                {
                    if (oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"] != null)
                        oDsExcelAttributeClone.Tables.Remove(oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"]);
                }
                if (oDsExcelAttributeClone.Tables.Contains("EXCEL_SHEET"))
                {
                    // Removed because Tables.Add near the end would throw on a second table with
                    // the same name.
                    oDsExcelAttributeClone.Tables.Remove("EXCEL_SHEET");
                }

                // Jet is the default. HDR=NO brings the header row in as data row 0, with columns
                // given default names, and IMEX=1 reads mixed-type columns as text.
                oOledbExcelConnection = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + vsExcelFileName + ";Extended Properties=\"Excel 8.0;HDR=NO;IMEX=1;\"");
                try
                {
                    // ACE is used when its provider is registered under HKEY_CLASSES_ROOT. If
                    // neither registry key is found, or the lookup throws, the Jet connection is
                    // kept.
                    RegistryKey oReg = Registry.ClassesRoot.OpenSubKey("Microsoft.ACE.OLEDB.12.0");
                    if (oReg != null)
                    {
                        oOledbExcelConnection = new OleDbConnection("provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + vsExcelFileName + ";Extended Properties=\"Excel 8.0;HDR=NO;IMEX=1;\"");
                    }
                    else
                    {
                        oReg = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\JET\4.0\Engines\Excel");
                        if (oReg != null)
                        {
                            oOledbExcelConnection = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + vsExcelFileName + ";Extended Properties=\"Excel 8.0;HDR=NO;IMEX=1;\"");
                        }
                    }
                }
                catch (Exception)
                {
                    oOledbExcelConnection = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + vsExcelFileName + ";Extended Properties=\"Excel 8.0;HDR=NO;IMEX=1;\"");
                }                

                oOledbExcelConnection.Open();

                try
                {
                    CExcelConnectionDetails loSheetName = new CExcelConnectionDetails(ref oOledbExcelConnection);
                    oOledbExcelAdapter = new OleDbDataAdapter("SELECT * FROM " + loSheetName.FirstSheetName, oOledbExcelConnection);

                    // When the sheet name is empty or wrong the query fails, and the catch retries
                    // with the fixed name Sheet1$.
                    oOledbExcelAdapter.Fill(oDsExcelAttributeClone, "EXCEL_SHEET_COPY");
                }
                catch
                {
                    oOledbExcelAdapter = new OleDbDataAdapter("SELECT * FROM [Sheet1$]", oOledbExcelConnection);
                    oOledbExcelAdapter.Fill(oDsExcelAttributeClone, "EXCEL_SHEET_COPY");
                }

                // Drops every column whose header cell is blank and keeps the header text as the
                // column caption. The index steps back after a removal so the column that shifted
                // into that slot is checked too. For example, headers "Part Number*", "", "Plant*"
                // remove column 1, then recheck index 1, which is now "Plant*". An empty sheet
                // throws at Rows[0] and ends in the outer catch.
                int iEmptyColsfirst = 0;
                for (; iEmptyColsfirst < oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Columns.Count; iEmptyColsfirst++)
                {
                    if (oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Rows[0][iEmptyColsfirst].ToString().Trim() != "")
                    {
                        oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Columns[iEmptyColsfirst].Caption =
                        oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Rows[0][iEmptyColsfirst].ToString().Trim();
                    }
                    else
                    {
                        oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Columns.Remove(oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Columns[iEmptyColsfirst]);
                        iEmptyColsfirst--;
                    }
                }
                oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].AcceptChanges();

                // One row or fewer means only the header row, or nothing, came back, so there is
                // no data to import.
                if (oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Rows.Count <= 1)
                {
                    oOledbExcelConnection.Close();
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2094"), 2100018, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                // Renames each column to its header text so rows can be read by caption, for
                // example by "Part Number*". A duplicate header makes the rename throw, and the
                // empty catch stops renaming there, leaving the remaining columns with their
                // provider-given names.
                if (oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Rows.Count >= 1)
                {
                    try
                    {
                        int iteratorRowCols = 0;
                        for (; iteratorRowCols < oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Columns.Count; iteratorRowCols++)
                        {
                            oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Columns[iteratorRowCols].ColumnName = oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Rows[0][iteratorRowCols].ToString().Trim();
                        }
                    }
                    catch
                    {
                    }
                }
                oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].AcceptChanges();

                // For each header, finds mapping rows with the same caption and stores the sheet
                // column name in EXCEL_FIELD. Single quotes are doubled to escape them in the
                // Select filter. If LoadWrenchTable did not add the mapping table, this throws and
                // ends in the outer catch.
                if (oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Rows.Count >= 1)
                {
                    int ilooperr = 0;
                    for (; ilooperr < oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Columns.Count; ilooperr++)
                    {
                        DataRow[] arrLinkedRow = oDsExcelAttributeClone.Tables["EXCEL_PART_ATTRIBUTES"].Select("CAPTION='" + oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Rows[0][ilooperr].ToString().Replace("'", "''") + "'");
                        if (arrLinkedRow.Length > 0)
                        {
                            foreach (DataRow loRow in arrLinkedRow)
                            {
                                loRow["EXCEL_FIELD"] = oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Columns[ilooperr].ColumnName.ToString();

                            }
                        }
                    }
                }
                oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].AcceptChanges();
                // The header row is removed only now, after captions, column names and links have
                // all been read from it.
                oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Rows.RemoveAt(0);
                oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].AcceptChanges();

                // Counts rows from the top until the first row where Part Number* and Plant* are
                // both empty, so iDeletedRows ends as the number of rows kept. If rows 0 and 1 are
                // filled and row 2 is blank in both, the count is 2 and nothing after row 2 is
                // kept. If either column is missing, every row counts. DBNull cells read as ""
                // here.
                int iIterator = 0;
                for (; iIterator < oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Rows.Count; iIterator++)
                {
                    if (
                        (oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Columns.Contains("Part Number*") && oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Columns.Contains("Plant*"))
                        &&
                        (oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Rows[iIterator]["Part Number*"].ToString() == "" && oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Rows[iIterator]["Plant*"].ToString() == "")
                       )
                    {
                        break;
                    }
                    iDeletedRows++;
                }

                DataTable oTempDataTable = new DataTable();
                // Clone copies only the schema, so EXCEL_SHEET starts empty and receives just the
                // counted rows. EXCEL_SHEET_COPY stays in the dataset with all rows.
                oTempDataTable = oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Clone();
                for (iIterator = 0; iIterator < iDeletedRows; iIterator++)
                {
                    oTempDataTable.ImportRow(oDsExcelAttributeClone.Tables["EXCEL_SHEET_COPY"].Rows[iIterator]);
                }

                oTempDataTable.TableName = "EXCEL_SHEET";

                oDsExcelAttributeClone.Tables.Add(oTempDataTable);
                oDsExcelAttributeClone.AcceptChanges();
                oOledbExcelConnection.Close();
            }
            catch (System.Exception ex)
            {
                try
                {
                    // Guarded because the failure may have come before or after Open, and an error
                    // on close must not hide the original message.
                    if (!(oOledbExcelConnection.State == ConnectionState.Closed))
                        oOledbExcelConnection.Close();
                }
                catch
                {

                }
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1091"), 2100018, true) + "\n\n" + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds EXCEL_PART_ATTRIBUTES: one row per importable field, keyed by SL_NO, with the
        /// caption expected in the sheet header, the target field name, and an EXCEL_FIELD filled
        /// in later. On a query error or any exception the table is not added, and callers that
        /// select from it then fail.
        /// </summary>
        private void LoadWrenchTable()
        {
            DataTable p_objColTable = new DataTable();
            DataSet p_objDataSet = new DataSet();
            string[] p_strQuery = new string[1];
            string strErrmsg = "";
            int iRetunValue = -1;
            try
            {
                // Removing the old table lets each file load start with empty EXCEL_FIELD links.
                if (oDsExcelAttributeClone.Tables.Contains("EXCEL_PART_ATTRIBUTES"))
                {
                    oDsExcelAttributeClone.Tables.Remove("EXCEL_PART_ATTRIBUTES");
                }

                p_objColTable.Columns.Add("CAPTION", typeof(System.String));
                p_objColTable.Columns.Add("FIELD_NAME", typeof(System.String));
                p_objColTable.Columns.Add("SL_NO", typeof(System.Int32));
                p_objColTable.Columns.Add("EXCEL_FIELD", typeof(System.String));
                p_objColTable.PrimaryKey = new DataColumn[] { p_objColTable.Columns["SL_NO"] };
                p_objColTable.AcceptChanges();
                p_strQuery[0] = "*,select ATTRIBUTE_ID,ATTRIBUTE_LABEL,MANDATORY,ATTRIBUTE_NAME from ATTRIBUTE_MASTER where VISIBLE=1";
                // A return of -1 reports failure with text in strErrmsg; the method then returns
                // without adding the table.
                iRetunValue = oTools.GetData(oTools.Native, p_strQuery, ref p_objDataSet, ref strErrmsg);
                if (iRetunValue == -1)
                {
                    System.Windows.Forms.MessageBox.Show(strErrmsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                p_objColTable.TableName = "EXCEL_PART_ATTRIBUTES";
                DataRow p_objPartRow;
                p_objPartRow = p_objColTable.NewRow();
                // Part number and plant are fixed rows with SL_NO 1 and 2, ahead of the attributes
                // read from the database.
                p_objPartRow["CAPTION"] = "Part Number*";
                p_objPartRow["FIELD_NAME"] = "OBJECT_ID";
                p_objPartRow["SL_NO"] = 1;
                p_objColTable.Rows.Add(p_objPartRow);
                DataRow p_objPlantRow;
                p_objPlantRow = p_objColTable.NewRow();
                p_objPlantRow["CAPTION"] = "Plant*";
                p_objPlantRow["FIELD_NAME"] = "PLANT_ID";
                p_objPlantRow["SL_NO"] = 2;
                p_objColTable.Rows.Add(p_objPlantRow);

                for (int iIterator = 0; iIterator < p_objDataSet.Tables[0].Rows.Count; iIterator++)
                {
                    DataRow p_objCurrentRow;
                    p_objCurrentRow = p_objColTable.NewRow();

                    // A MANDATORY value of 1 adds "*" to the caption, so "Weight" becomes
                    // "Weight*" to match the header text. A value that fails to parse leaves 0,
                    // which is treated as optional.
                    int.TryParse(p_objDataSet.Tables[0].Rows[iIterator]["MANDATORY"].ToString(), out iRetunValue);
                    if (iRetunValue == 1)
                    {
                        p_objCurrentRow["CAPTION"] = p_objDataSet.Tables[0].Rows[iIterator]["ATTRIBUTE_LABEL"].ToString() + "*";
                    }
                    else
                    {
                        p_objCurrentRow["CAPTION"] = p_objDataSet.Tables[0].Rows[iIterator]["ATTRIBUTE_LABEL"].ToString();
                    }
                    p_objCurrentRow["FIELD_NAME"] = p_objDataSet.Tables[0].Rows[iIterator]["ATTRIBUTE_NAME"].ToString();
                    // Database rows are numbered from 3 in query order, after the two fixed rows,
                    // so the SL_NO key stays unique.
                    p_objCurrentRow["SL_NO"] = iIterator + 3;
                    p_objColTable.Rows.Add(p_objCurrentRow);
                }

                p_objColTable.AcceptChanges();
                oDsExcelAttributeClone.Tables.Add(p_objColTable);
            }
            catch (System.Exception)
            {

            }



        }
        /// <summary>
        /// Passes only when the part number and plant rows both have a linked sheet column. Other
        /// captions marked "*" are not checked here. A missing mapping table makes Select throw,
        /// which is logged, shown and returns false.
        /// </summary>
        private bool ValidateFields()
        {
            DataTable p_objColTable;
            try
            {
                p_objColTable = oDsExcelAttributeClone.Tables["EXCEL_PART_ATTRIBUTES"];
                DataRow[] arrLinkedRow = p_objColTable.Select("FIELD_NAME='OBJECT_ID'");
                foreach (DataRow p_objCurrentRow in arrLinkedRow)
                {
                    if (p_objCurrentRow != null)
                    {
                        // An unlinked EXCEL_FIELD is DBNull, and its ToString gives "", so the
                        // first test already catches it.
                        if (p_objCurrentRow["EXCEL_FIELD"].ToString() == "" || p_objCurrentRow["EXCEL_FIELD"] == System.DBNull.Value)
                        {
                            throw new Exception("Part Attribute link validation failed.\nSome mandatory properties of  Part are not linked.");
                        }
                    }
                }
                arrLinkedRow = p_objColTable.Select("FIELD_NAME='PLANT_ID'");
                foreach (DataRow p_objCurrentRow in arrLinkedRow)
                {
                    if (p_objCurrentRow != null)
                    {
                        if (p_objCurrentRow["EXCEL_FIELD"].ToString() == "" || p_objCurrentRow["EXCEL_FIELD"] == System.DBNull.Value)
                        {
                            throw new Exception("Part Attribute link validation failed.\nSome mandatory properties of  Part are not linked.");
                        }
                    }
                }

            }
            catch (System.Exception ex1)
            {
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, "", this.Name, "PartMaster");
                }
                catch
                {
                }
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_31"), 2100026, true) + "\n\n" + ex1.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }
        #endregion
        #region Windows Form Designer generated code
        private System.Windows.Forms.OpenFileDialog ofAttExcel;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbClear;
        private System.Windows.Forms.Label lblfilepath;
        private System.Windows.Forms.TextBox txtpath;
        private System.Windows.Forms.Button btnselectFile;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies layout and text from the form's resource file and wires the Clear, file select,
        /// Import and Cancel handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPartAttributeImport));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbClear = new System.Windows.Forms.ToolStripButton();
            this.lblfilepath = new System.Windows.Forms.Label();
            this.ofAttExcel = new System.Windows.Forms.OpenFileDialog();
            this.txtpath = new System.Windows.Forms.TextBox();
            this.btnselectFile = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbClear});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tsbClear
            // 
            resources.ApplyResources(this.tsbClear, "tsbClear");
            this.tsbClear.Name = "tsbClear";
            this.tsbClear.Click += new System.EventHandler(this.tsbClear_Click);
            // 
            // lblfilepath
            // 
            resources.ApplyResources(this.lblfilepath, "lblfilepath");
            this.lblfilepath.Name = "lblfilepath";
            // 
            // txtpath
            // 
            this.txtpath.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txtpath, "txtpath");
            this.txtpath.Name = "txtpath";
            // 
            // btnselectFile
            // 
            resources.ApplyResources(this.btnselectFile, "btnselectFile");
            this.btnselectFile.Name = "btnselectFile";
            this.btnselectFile.UseVisualStyleBackColor = true;
            this.btnselectFile.Click += new System.EventHandler(this.btnselectFile_Click);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmPartAttributeImport
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.btnselectFile);
            this.Controls.Add(this.txtpath);
            this.Controls.Add(this.lblfilepath);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPartAttributeImport";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
