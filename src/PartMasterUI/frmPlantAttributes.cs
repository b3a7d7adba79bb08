/*
 * Shows and edits the attribute values of one part revision for a set of plants, in a grid whose
 * columns are built at load time from the visible attribute definitions. On Load, CreateColumns
 * reads the definitions and adds a fixed plant-name column plus one column per named attribute,
 * picking an editor by data type and LOV type; LoadData then queries the stored values for the
 * caller's plants and binds them. A lookup cell is resolved through the hit info saved on mouse
 * down, which ShowLovValues uses to find the attribute and write back the chosen value. OK checks
 * mandatory fields across all rows and sends one batch of UPDATE statements, while iSaved decides
 * whether closing asks for confirmation.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using Shared;
using DevExpress.XtraGrid.Columns;
using WMsg;
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;
using Utilities;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using System.Globalization;
using WMstLogics;

namespace PartMasterUI
{
    public partial class frmPlantAttributes : Form
    {
        #region Private Variables
        /// <summary>
        /// Column being built in CreateColumns; a new GridColumn is assigned to it for each
        /// attribute, and the finished one is added to GridColCollection.
        /// </summary>
        GridColumn GridCol = null;
        /// <summary>
        /// Collects every built column so they can be added to the view in one AddRange call at the
        /// end of CreateColumns.
        /// </summary>
        List<GridColumn> GridColCollection = new List<GridColumn>();
        /// <summary>
        /// Value rows bound to the grid; the grid, Clear and the LOV lookup edit these rows in
        /// memory, and OK reads them back to build the updates.
        /// </summary>
        DataSet oDsAttributes = new DataSet();
        /// <summary>
        /// Attribute definitions, kept after CreateColumns because ShowLovValues looks up
        /// ATTRIBUTE_ID, DATA_TYPE and DEFAULT_VALUE by ATTRIBUTE_NAME.
        /// </summary>
        DataSet oDsAttributeMaster = new DataSet();
        /// <summary>
        /// Plants supplied by the caller; only the PLANT_ID column of the first table is read.
        /// </summary>
        DataSet oDsPlantIds = new DataSet();
        /// <summary>
        /// 1 after a successful save or when no attributes exist, 0 otherwise; FormClosing asks for
        /// confirmation only while it is 0.
        /// </summary>
        private int iIsSaved = 0;
        private int iRet = -1;
        private int iPartID = -1;
        private int iRevNo = -1;
        /// <summary>
        /// Next free slot in sMandatoryAttributes while CreateColumns fills it.
        /// </summary>
        private int iCounter = 0;
        private string sErr = string.Empty;
        /// <summary>
        /// Comma-separated plant ids built by LoadData for the IN clause; for example, plants 3 and
        /// 7 give "3,7".
        /// </summary>
        private string sPlantIds = string.Empty;
        /// <summary>
        /// Hit info from the last mouse down on the view; ShowLovValues reads its Column to learn
        /// which attribute's button was pressed.
        /// </summary>
        GridHitInfo ghi;
        private Tools oTools;
        /// <summary>
        /// Field names of the mandatory attributes, sized to the number of MANDATORY=1 definitions;
        /// OK checks each of them in every row.
        /// </summary>
        string[] sMandatoryAttributes;


        #endregion

        #region Public Methods

        /// <summary>
        /// Is Saved
        /// </summary>
        public int iSaved
        {
            set
            {
                // Written by OK, Cancel and the no-attributes path of CreateColumns, and read by
                // FormClosing.
                iIsSaved = value;
            }
            get
            {
                return iIsSaved;
            }
        }

        /// <summary>
        /// Constructor of Plant Attributes Screen
        /// </summary>
        /// <param name="roTools"></param>
        /// <param name="oDsPlant"></param>
        /// <param name="PartID"></param>
        /// <param name="iRev"></param>
        public frmPlantAttributes(ref Tools roTools, ref DataSet oDsPlant, int PartID, int iRev)
        {
            // The grid, view and repository items must exist before Load runs, because
            // CreateColumns configures and clones them.
            InitializeComponent();
            oTools = roTools;
            // The DataSet reference is stored as is, so this form reads the same object the caller
            // holds.
            oDsPlantIds = oDsPlant;
            iPartID = PartID;
            iRevNo = iRev;
        }
        #endregion


        #region Private Methods

        /// <summary>
        /// Load Plant Attributes Screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmPlantAttributes_Load(object sender, EventArgs e)
        {
            CWEIManager oWebExtn = null;
            object oParentForm = null;
            try
            {
               
                // Columns are added before the data source is set, so the view shows these
                // configured columns rather than generating its own from the result set.
                // CreateColumns reports its own errors and does not stop the load.
                CreateColumns();           
                // LoadData returns 1 on success; any other value turns sErr into an exception that
                // the catch below shows and logs.
                iRet = LoadData(ref sErr);
                if (iRet != 1)
                    throw new Exception(sErr);
                oWebExtn = new CWEIManager(ref oTools);
                oParentForm = this;      // To handle WE. If not any call to WE from this form will create unwanted behaviour
                // A result other than 1 is ignored, and the form stays usable.
                if (oWebExtn.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oParentForm, ref sErr) != 1)
                {
                    //do nothing
                }
            }
            catch (Exception ex)
            {
                // A load failure is shown and then logged; a failure of the logging itself is
                // swallowed, so the message box stays the only report.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmPlantAttributes_Load",
                                                this.Name, "frmPlantAttributes");
                }
                catch { }
            }
        }

        /// <summary>
        /// Load Records
        /// </summary>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int LoadData(ref string sErr)
        {
            // GetData takes an array of statements, so the single query goes in a one-element
            // array.
            string[] sSQL = new string[1];
            try
            {
                // With no plant rows, nothing is queried or bound and the method still returns 1,
                // leaving the grid empty.
                if (oDsPlantIds != null && oDsPlantIds.Tables.Count > 0 && oDsPlantIds.Tables[0].Rows.Count > 0)
                {
                    for (int iRowCounter = 0; iRowCounter < oDsPlantIds.Tables[0].Rows.Count; iRowCounter++)
                    {
                        // Each id is followed by a comma, and the trailing one is cut below; for
                        // example, ids 3 and 7 give "3,7," and then "3,7".
                        sPlantIds = sPlantIds + oDsPlantIds.Tables[0].Rows[iRowCounter]["PLANT_ID"].ToString() + ",";
                    }
                    if (sPlantIds.Length > 0)
                    {
                        sPlantIds = sPlantIds.Substring(0, sPlantIds.Length - 1);
                        // Joins the stored values with PLANT_MASTER to get the code and
                        // description, giving one row per plant of this part and revision; the OAV
                        // columns returned here are the ones OK later writes back.
                        sSQL[0] = "*,SELECT PLANT_MASTER.PLANT_CODE,PLANT_MASTER.PLANT_DESC, OAV.* " +
                                     " FROM OBJECT_ATTRIBUTE_VALUES OAV  INNER JOIN PLANT_MASTER on OAV.PLANT_ID = PLANT_MASTER.PLANT_ID " +
                                      " where OBJECT_ID = " + iPartID + "  and OBJECT_REV_NO =" + iRevNo +
                                       " and OAV.PLANT_ID in (" + sPlantIds + ")";
                        // On failure, -1 is returned with sErr as filled by GetData.
                        iRet = oTools.GetData(oTools.Native, sSQL, ref oDsAttributes, ref sErr);
                        if (iRet != 1)
                        {
                            return -1;
                        }
                        grdPlantAttributes.DataSource = oDsAttributes.Tables[0];
                        // Setting FocusedView makes ShowLovValues and Clear, which read
                        // FocusedView as a ColumnView, act on this view.
                        grdPlantAttributes.FocusedView = gvPlantAttribute;

                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                // Any exception becomes -1 with its message, which Load then rethrows.
                sErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Dynamically Create Grid Columns
        /// </summary>
        private void CreateColumns()
        {
            // Each value is filled by int.TryParse, which yields 0 when the text does not parse,
            // so a blank DATA_TYPE is treated as 0, the number branch.
            int iDataType = -1, iLOVType = -1, iFieldLength = -1, iDecimalLenth = -1, iMandatory = -1;
            string sMask = string.Empty;
            int iMandatoryAttributes = -1;
            string[] sSQL = new string[1];
            string sEditMask = string.Empty, sMaxValue;
            try
            {
                // Only visible attributes become columns.
                sSQL[0] = "*,SELECT * FROM ATTRIBUTE_MASTER where VISIBLE = 1";
                iRet = oTools.GetData(oTools.Native, sSQL, ref oDsAttributeMaster, ref sErr);
                if (iRet != 1)
                {
                    throw new Exception(sErr);
                }
                if (oDsAttributeMaster != null && oDsAttributeMaster.Tables.Count > 0 &&
                                           oDsAttributeMaster.Tables[0].Rows.Count > 0)
                {
                    // The mandatory list is sized to the count of MANDATORY=1 rows before the loop
                    // fills it.
                    iMandatoryAttributes = oDsAttributeMaster.Tables[0].Select("MANDATORY=1").Length;
                    sMandatoryAttributes = new string[iMandatoryAttributes];

                    // The plant-name column is pinned left at VisibleIndex 0 with width 150, so
                    // attribute columns start at index 1.
                    GridCol = new GridColumn();
                    GridCol.Caption = "Plant Name";
                    GridCol.FieldName = "PLANT_DESC";
                    GridCol.Name = "tlcPLANT_DESC";
                    GridCol.OptionsColumn.AllowEdit = true;
                    GridCol.OptionsColumn.AllowMove = false;
                    GridCol.OptionsFilter.AllowFilter = true;
                    GridCol.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
                    GridCol.Visible = true;
                    GridCol.VisibleIndex = 0;
                    GridCol.Width=150;
                    GridColCollection.Add(GridCol);

                    for (int iColInc = 0; iColInc < oDsAttributeMaster.Tables[0].Rows.Count; iColInc++)
                    {
                        // Definitions with an empty ATTRIBUTE_NAME get no column.
                        if (oDsAttributeMaster.Tables[0].Rows[iColInc]["ATTRIBUTE_NAME"].ToString().Length > 0)
                        {
                            int.TryParse(oDsAttributeMaster.Tables[0].Rows[iColInc]["DATA_TYPE"].ToString(), out iDataType);
                            int.TryParse(oDsAttributeMaster.Tables[0].Rows[iColInc]["LOV_TYPE"].ToString(), out iLOVType);
                            int.TryParse(oDsAttributeMaster.Tables[0].Rows[iColInc]["FIELD_SIZE"].ToString(), out iFieldLength);
                            int.TryParse(oDsAttributeMaster.Tables[0].Rows[iColInc]["DECIMAL_SIZE"].ToString(), out iDecimalLenth);
                            int.TryParse(oDsAttributeMaster.Tables[0].Rows[iColInc]["MANDATORY"].ToString(), out iMandatory);
                            GridCol = new GridColumn();

                            // Mandatory attributes get a trailing asterisk on their caption, and
                            // their name is recorded for the check in OK.
                            if (iMandatory == 1)
                            {
                                GridCol.Caption = oDsAttributeMaster.Tables[0].Rows[iColInc]["ATTRIBUTE_LABEL"].ToString() + "*";
                                sMandatoryAttributes[iCounter] = oDsAttributeMaster.Tables[0].Rows[iColInc]["ATTRIBUTE_NAME"].ToString().Trim();
                                iCounter = iCounter + 1;
                            }
                            else
                                GridCol.Caption = oDsAttributeMaster.Tables[0].Rows[iColInc]["ATTRIBUTE_LABEL"].ToString();
                            // The trimmed name must match the result-set column name for binding;
                            // the column Name uses the untrimmed value.
                            GridCol.FieldName = oDsAttributeMaster.Tables[0].Rows[iColInc]["ATTRIBUTE_NAME"].ToString().Trim();
                            GridCol.Name = "tlc" + oDsAttributeMaster.Tables[0].Rows[iColInc]["ATTRIBUTE_NAME"].ToString();
                            GridCol.OptionsColumn.AllowEdit = true;
                            GridCol.OptionsFilter.AllowFilter = true;
                            GridCol.Visible = true;
                            GridCol.VisibleIndex = iColInc + 1;
                            GridCol.Width = 100;

                            if (iDataType == 0) // number
                            {
                                // Limits come from FIELD_SIZE n as 10^n-1 and -(10^(n-1)-1); for
                                // example, FIELD_SIZE 5 gives a maximum of 99999 and a minimum of
                                // -9999.
                                rpiSpinEdit.MaxValue = Convert.ToDecimal((Math.Pow(10, Convert.ToDouble(iFieldLength)) - 1));
                                rpiSpinEdit.MinValue = 0 - Convert.ToDecimal((Math.Pow(10, Convert.ToDouble(iFieldLength - 1)) - 1));
                                if (iDecimalLenth == 0)
                                    rpiSpinEdit.IsFloatValue = false;
                                else
                                    rpiSpinEdit.IsFloatValue = true;
                                rpiSpinEdit.Mask.EditMask = "";
                                sEditMask = string.Empty;
                                // The mask gets one # per integer digit, FIELD_SIZE minus
                                // DECIMAL_SIZE; for example, 5 and 2 give "###". When that count
                                // is zero or less, the mask stays empty.
                                for (int iLength = 0; iLength < (iFieldLength - iDecimalLenth); iLength++)
                                {
                                    sEditMask = sEditMask + "#";
                                }
                                if (sEditMask.Length > 0)
                                {
                                    rpiSpinEdit.Mask.EditMask = sEditMask;
                                }
                                // rpiSpinEdit is a shared template reconfigured for each
                                // attribute, so each column gets a clone that keeps the limits set
                                // at this point.
                                GridCol.ColumnEdit = (RepositoryItem)rpiSpinEdit.Clone();
                                GridCol.OptionsColumn.ReadOnly = false;
                                GridCol.OptionsColumn.AllowEdit = true;
                            }
                            else if (iDataType == 1)// Char
                            {
                                int iCharLength = 0;
                                int.TryParse(oDsAttributeMaster.Tables[0].Rows[iColInc]["FIELD_SIZE"].ToString(), out iCharLength);
                                // Text length is capped at FIELD_SIZE, and the clone keeps that
                                // cap for this column only.
                                rpiTextEdit.MaxLength = iCharLength;
                                GridCol.ColumnEdit = (RepositoryItem)rpiTextEdit.Clone();
                                GridCol.OptionsColumn.AllowEdit = true;
                                GridCol.OptionsColumn.ReadOnly = false;

                            }
                            else if (iDataType == 2)//Numeric
                            {
                                // These limits are replaced at the end of this branch by the
                                // values built from sMaxValue.
                                rpiSpinEdit.MaxValue = Convert.ToDecimal((Math.Pow(10, Convert.ToDouble(iFieldLength)) - 1));
                                rpiSpinEdit.MinValue = 0 - Convert.ToDecimal((Math.Pow(10, Convert.ToDouble(iFieldLength - 1)) - 1));
                                if (iDecimalLenth == 0)
                                    rpiSpinEdit.IsFloatValue = false;
                                else
                                    rpiSpinEdit.IsFloatValue = true;
                                // Properties set on the shared template, such as this mask type,
                                // stay on it for later attributes cloned from it unless they are
                                // set again.
                                rpiSpinEdit.Mask.MaskType = MaskType.Numeric;
                                sEditMask = string.Empty;
                                sMaxValue=string.Empty;
                                // Builds the mask and the largest value digit by digit; for
                                // example, FIELD_SIZE 6 and DECIMAL_SIZE 2 give the mask "####.##"
                                // and a maximum of 9999.99.
                                for (int iLength = 0; iLength < (iFieldLength - iDecimalLenth); iLength++)
                                {
                                     sEditMask = sEditMask + "#";
                                    sMaxValue = sMaxValue+ "9";
                                }
                                if (iDecimalLenth > 0)
                                {
                                    sEditMask = sEditMask + ".";
                                    sMaxValue = sMaxValue + ".";
                                    for (int iLength = 0; iLength < iDecimalLenth; iLength++)
                                    {
                                        sEditMask = sEditMask + "#";
                                        sMaxValue = sMaxValue + "9";
                                    }

                                }
                                rpiSpinEdit.Mask.EditMask = sEditMask;
                                rpiSpinEdit.MaxValue = Convert.ToDecimal(sMaxValue);
                                // The range is symmetric, so the example above allows -9999.99 to
                                // 9999.99.
                                rpiSpinEdit.MinValue = 0 -Convert.ToDecimal(sMaxValue);
                                GridCol.ColumnEdit = (RepositoryItem)rpiSpinEdit.Clone();
                                GridCol.OptionsColumn.ReadOnly = false;
                                GridCol.OptionsColumn.AllowEdit = true;
                            }
                            else if (iDataType == 3)//Date
                            {
                                // Date columns share the single designer rpiDateEdit instead of a
                                // clone.
                                GridCol.ColumnEdit = rpiDateEdit;
                                GridCol.OptionsColumn.ReadOnly = false;
                                GridCol.OptionsColumn.AllowEdit = true;
                            }

                            // LOV type 1 replaces any editor chosen above with the button editor.
                            // ReadOnly with AllowEdit lets the cell open so its button can be
                            // clicked, while the text cannot be typed.
                            if (iLOVType == 1)
                            {
                                GridCol.ColumnEdit = rpiButtonEdit;
                                GridCol.OptionsColumn.ReadOnly = true;
                                GridCol.OptionsColumn.AllowEdit = true;
                            }

                            GridColCollection.Add(GridCol);
                        }
                    }
                    DevExpress.XtraGrid.Columns.GridColumn[] GridColArr = GridColCollection.ToArray();
                    // Auto width is turned off so the fixed widths of 150 and 100 hold, and the
                    // view scrolls horizontally instead.
                    gvPlantAttribute.OptionsView.ColumnAutoWidth=false;
                    gvPlantAttribute.Columns.AddRange(GridColArr);
                    gvPlantAttribute.RefreshData();
                }
                else
                {
                    // With no visible attributes, the user is told, and iSaved is set to 1 before
                    // Close so that FormClosing does not ask for confirmation.
                    MessageBox.Show(MsgManager.GetMessage("M_2204"), oTools.ApplicationName,
                                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    iSaved = 1;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CreateColumns",
                                                this.Name, "frmPlantAttributes");
                }
                catch { }
            }
        }

        /// <summary>
        /// Save the changes made in plant attribute data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            DataRow oDataRow;
            string[] sSQL = new string[1];
            string[] sSelect = new string[1];
            string[] sDelSQL = new string[1];
            string[] sInSQL = new string[1];
            try
            {
                // With no value rows, nothing is checked or saved and the form stays open.
                if (oDsAttributes != null && oDsAttributes.Tables.Count>0 &&  oDsAttributes.Tables[0].Rows.Count > 0)
                {
                    // First pass: every row is checked for each mandatory field, and a null or
                    // whitespace-only value throws before any SQL is built, so nothing is saved.
                    for (int iDataTable = 0; iDataTable < oDsAttributes.Tables[0].Rows.Count; iDataTable++)
                    {
                        oDataRow = oDsAttributes.Tables[0].Rows[iDataTable];
                        for (int iMandatory = 0; iMandatory < sMandatoryAttributes.Length; iMandatory++)
                        {
                            if (oDsAttributes.Tables[0].Rows[iDataTable][sMandatoryAttributes[iMandatory]] == DBNull.Value ||
                                    oDsAttributes.Tables[0].Rows[iDataTable][sMandatoryAttributes[iMandatory]].ToString().Trim().Length == 0 )
                            {
                                throw new Exception("Please specify all mandatory attributes");
                            }
                        }
                    }

                    // Second pass: one UPDATE per row is appended to the single string sSQL[0],
                    // each ending in ";". Appending to the initial null string works because
                    // string concatenation treats null as empty.
                    for (int iDataTable = 0; iDataTable < oDsAttributes.Tables[0].Rows.Count; iDataTable++)
                    {
                        sSQL[0] += " UPDATE OBJECT_ATTRIBUTE_VALUES SET ";
                        foreach (DataColumn column in oDsAttributes.Tables[0].Columns)
                        {
                            // Key columns and the joined plant display columns are left out of the
                            // SET list; the keys are used in the WHERE clause instead.
                            if (column.ColumnName.Equals("PLANT_CODE") || column.ColumnName.Equals("PLANT_DESC") ||
                                column.ColumnName.Equals("OBJECT_TYPE") || column.ColumnName.Equals("OBJECT_ID") ||
                                column.ColumnName.Equals("OBJECT_REV_NO") || column.ColumnName.Equals("PLANT_ID"))
                            {
                                continue;
                            }
                            // Columns whose name contains DATE are written in the invariant format
                            // yyyy/MM/dd HH:mm, and an empty value becomes null.
                            if (column.ColumnName.Contains("DATE"))
                            {
                                if (oDsAttributes.Tables[0].Rows[iDataTable][column.ColumnName].
                                    ToString().Trim() != "")
                                {
                                    sSQL[0] += column.ColumnName.ToString() + "='" +
                                    Convert.ToDateTime(oDsAttributes.Tables[0].Rows[iDataTable][column.ColumnName].
                                    ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture) + "',";
                                }
                                else
                                {
                                    sSQL[0] += column.ColumnName.ToString() + "= null,";
                                }
                            }
                            else
                            {
                                if (oDsAttributes.Tables[0].Rows[iDataTable][column.ColumnName].ToString().Trim() != "")
                                {
                                    // Other non-empty values pass through CompileSQL and are
                                    // quoted; empty or whitespace-only values become null.
                                    sSQL[0] += column.ColumnName.ToString() + "='" +
                                                        oTools.CompileSQL(oDsAttributes.Tables[0].Rows[iDataTable][column.ColumnName].ToString()) + "',";
                                }
                                else
                                {
                                    sSQL[0] += column.ColumnName.ToString() + "= null,";
                                }
                            }
                            
                        }
                        // Removes the trailing comma left by the last SET item.
                        sSQL[0] = sSQL[0].Substring(0, sSQL[0].Length - 1);
                        // Each row updates only the record matching its own object type, id,
                        // revision and plant.
                        sSQL[0] += " WHERE OBJECT_TYPE = " + oDsAttributes.Tables[0].Rows[iDataTable]["OBJECT_TYPE"].ToString() +
                        " AND  OBJECT_ID = " + oDsAttributes.Tables[0].Rows[iDataTable]["OBJECT_ID"].ToString() +
                        " AND OBJECT_REV_NO = " + oDsAttributes.Tables[0].Rows[iDataTable]["OBJECT_REV_NO"].ToString() +
                        " AND  PLANT_ID = " + oDsAttributes.Tables[0].Rows[iDataTable]["PLANT_ID"].ToString() + ";";
                    }

                    // The whole batch of row updates is sent in one ExecuteSQL call.
                    iRet = oTools.ExecuteSQL(oTools.Native, sSQL, ref sSelect, ref sErr);
                    if (iRet != 1)
                        throw new Exception(sErr);
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2373"), oTools.ApplicationName,
                                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // iSaved is set before Close so that FormClosing does not ask for
                        // confirmation after a save.
                        iSaved = 1;
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures, including the mandatory check, are shown and logged, and the form
                // stays open with the edits intact.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnOk_Click",
                                                this.Name, "frmPlantAttributes");
                }
                catch { }
            }
        }

        /// <summary>
        /// Button click event for Attributes Value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rpiButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            ShowLovValues();
        }

        /// <summary>
        /// Shows lov value for the selected attribute 
        /// </summary>
        private void ShowLovValues()
        {
            int iAttributeId = -1;
            int iDataType = -1;
            int[] iRowHandle = null;
            DataRow[] oDataRow = null;
            string sDefaultLOVValue = string.Empty;
            try
            {
                // Only the first selected row receives the chosen value.
                iRowHandle = (grdPlantAttributes.FocusedView as ColumnView).GetSelectedRows();
                if (iRowHandle.Length > 0)
                {
                    DataRow[] oSelRow = new DataRow[iRowHandle.Length];
                    oSelRow[0] = (grdPlantAttributes.FocusedView as ColumnView).GetDataRow(iRowHandle[0]);
                    if (oDsAttributeMaster != null && oDsAttributeMaster.Tables.Count > 0 &&
                        oDsAttributeMaster.Tables[0].Rows.Count > 0)
                    {
                        // The attribute is found by the field name of the column under the last
                        // mouse down, escaped by CompileSQL for the Select filter.
                        oDataRow = oDsAttributeMaster.Tables[0].Select("ATTRIBUTE_NAME='" + oTools.CompileSQL(ghi.Column.FieldName.Trim())+ "'");
                        if (oDataRow != null && oDataRow.Length > 0)
                        {
                            int.TryParse(oDataRow[0]["ATTRIBUTE_ID"].ToString(), out iAttributeId);
                            int.TryParse(oDataRow[0]["DATA_TYPE"].ToString(), out iDataType);
                            sDefaultLOVValue = oDataRow[0]["DEFAULT_VALUE"].ToString();
                            // The lookup dialog is modal and is given the attribute id and data
                            // type, so the value is read only after it closes.
                            frmAttributeSearchLOV objfrmLOV = new frmAttributeSearchLOV(ref oTools, iAttributeId, iDataType);
                            objfrmLOV.StartPosition = FormStartPosition.CenterScreen;
                            objfrmLOV.ShowDialog();
                            if (oSelRow != null && oSelRow.Length > 0)
                            {
                                // An empty result leaves the cell unchanged.
                                if (objfrmLOV.sLOVvalues.Length > 0)
                                    oSelRow[0][ghi.Column.FieldName.Trim()] = objfrmLOV.sLOVvalues;
                            }
                        }
                    }
                    // The value was written straight into the DataRow, so the grid is refreshed to
                    // show it.
                    grdPlantAttributes.RefreshDataSource();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowAttributeLovValues.",
                                    this.Name, "partmaster");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Mouse down Event for Grid View
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvPlantAttribute_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Stored for ShowLovValues; the button click carries no column of its own, and
                // errors here are ignored.
                ghi = gvPlantAttribute.CalcHitInfo(e.Location);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Clear Plant Attribute values only for selected plants
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                int[] iRowHandle = null;
                // Clears every selected row, not just the focused one.
                iRowHandle = (grdPlantAttributes.FocusedView as ColumnView).GetSelectedRows();
                if (iRowHandle.Length > 0)
                {
                    DataRow[] oSelRow = new DataRow[iRowHandle.Length];
                    for (int iCounter = 0; iCounter < iRowHandle.Length; iCounter++)
                    {
                        oSelRow[iCounter] = (grdPlantAttributes.FocusedView as ColumnView).GetDataRow(iRowHandle[iCounter]);
                        foreach (DataColumn column in oDsAttributes.Tables[0].Columns)
                        {
                            if (column.ColumnName.Equals("PLANT_CODE") || column.ColumnName.Equals("PLANT_DESC") ||
                                column.ColumnName.Equals("OBJECT_TYPE") || column.ColumnName.Equals("OBJECT_ID") ||
                                column.ColumnName.Equals("OBJECT_REV_NO") || column.ColumnName.Equals("PLANT_ID"))
                            {
                                continue;
                            }
                            else
                            {
                                // Only attribute cells are nulled; the plant and key columns stay,
                                // so OK can still address the row. Nothing reaches the database
                                // until OK.
                                oSelRow[iCounter][column] = DBNull.Value;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnClear_Click.",
                                    this.Name, "frmPlantAttributes");
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// Closes the Plant Attribute Form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // With iSaved at 0, FormClosing asks whether to keep the form open.
                iSaved = 0;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnCancel_Click.",
                                    this.Name, "frmPlantAttributes");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Save confirmation before closing the Plant Attribute button Ok is not pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmPlantAttributes_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Asks only when nothing was saved; answering Yes cancels the close and keeps the
                // edits, and No lets the form close without saving.
                if (iSaved == 0)
                {
                    if (MessageBox.Show(MsgManager.GetMessage("M_2374"), oTools.ApplicationName,
                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    { 
                        e.Cancel = true; 
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmPlantAttributes_FormClosing.",
                                    this.Name, "frmPlantAttributes");
                }
                catch
                {
                }
            }
        }
        #endregion
    }
}
