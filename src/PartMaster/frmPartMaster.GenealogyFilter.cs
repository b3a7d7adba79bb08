/*
 * Drives the part master form's genealogy filter, its OK and Cancel buttons, dependent custom
 * properties, saving the current view on close, and lookups for default values and linked orders.
 * Text typed into cmbFilterGenealogy goes to SearchGenealogyBasedOnLeafLevel, which matches
 * GENEALOGY_COMBINATION in oDtPartGen and has FilterGenealogyLevels rebind xtlGenealogy to the
 * matches plus the keys on their ROOT_TREE paths in oDtGenealogyTree. It then chooses a node to
 * focus and reloads that node's properties. Editing a property cell while iIsCustom is 1 runs
 * Apply_Dependant_CustomProperty, which sends the value through CustomProperties.Custom and copies
 * the results into oDsPartpropCommon. Every method logs exceptions through oTools.ErrorLog and
 * ignores failures of the logging itself.
 */
#region Namespace
using System;
using System.Data;
using System.Drawing;

using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using WSecurity;
using DevExpress.XtraTreeList.Nodes;
using WMsg;
#endregion

namespace PartMaster
{
    public partial class frmPartMaster : Form
    {
        #region Class Constants

        // Class Constants
        public static class DefaultColumnsPart
        {
            /// <summary>
            /// Literal column names for a default part-property table; each value must equal the
            /// column name in the data it is used with, or lookups by that name find nothing.
            /// </summary>
            public const string PropertyName = "PROPERTY_NAME";
            public const string ColumnValue = "COLUMN_VALUE";
            public const string FiledName = "FIELD_NAME";
            public const string SelectedID = "SELECTED_ID";
            public const string Visibile = "IS_VISIBLE";

        }
        /// <summary>
        /// Same names as DefaultColumnsPart except that IS_MANDATORY takes the place of SELECTED_ID
        /// and IS_VISIBLE.
        /// </summary>
        public static class ShapeColumns
        {
            public const string PropertyName = "PROPERTY_NAME";
            public const string ColumnValue = "COLUMN_VALUE";
            public const string FiledName = "FIELD_NAME";
            public const string IsMandatory = "IS_MANDATORY";
        }
        #endregion

        #region Button Click Events (OK/Save, Cancel)

        /// <summary>
        /// This method handles what actions must take place when the Save button is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOkSave_Click(object sender, EventArgs e)
        {
            try
            {
             
                // Save(true) does all the work; this handler never closes the form itself, and any
                // exception is logged and then shown as an information box.
                Save(true);               
             
            }
            catch (Exception err)
            {
                try
                {
                    // Logging sits in its own try so that a failure to log cannot stop the message
                    // box below from appearing.
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "PartMaster");
                }
                catch
                {
                    //No error handling needed;
                }
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
            }
        }

        /// <summary>
        /// This method handles what actions must take place when the Cancel button is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // DialogResult is set before Close so that a caller that opened the form with
                // ShowDialog receives Cancel.
                DialogResult = DialogResult.Cancel;
                Close();
            }
            catch (Exception err)
            {
                try
                {
                    // Errors here are only logged; the user sees no message.
                    oTools.ErrorLog(err.ToString(), err.Message, "btnCancel_Click.", this.Name, "Document");

                }
                catch
                {
                    //No error handling needed;
                }
            }
        }
        #endregion

        #region Filtering

        /// <summary>
        /// sGenealogystring is the filter text. Empty text restores the full tree. A match narrows
        /// the tree through FilterGenealogyLevels. No match restores the full tree and, when
        /// bCallforPartFiltering is false, also flags the combo box. In every case, if the tree
        /// then has nodes, a node is chosen, focused, and its properties are loaded.
        /// </summary>
        private void SearchGenealogyBasedOnLeafLevel(string sGenealogystring, bool bCallforPartFiltering)
        {

            DataRow[] oDrsMatchingGENOKeys = null;
            DataRow[] oDrsGenealogy = null;
            DataRow[] oDrsParentGENOKey = null;
            DataTable oDtParentRecords = new DataTable();
            string sSearchedTrees = string.Empty;
            // Filled by FilterGenealogyLevels with a copy of the filtered rows. It stays empty
            // when no filter matched, and later steps check that to choose which table to search.
            DataTable oDtchildren = new DataTable();
            TreeListNode oSelectedNode;
            int iSelectedGeno_Key = -1;
            string sErr = string.Empty;
            try
            {

                // A null string throws here, and the exception is only logged.
                if (sGenealogystring.Length > 0)
                {
                    // When oDtPartGen is missing or empty, the tree is not rebound, and node
                    // selection below runs on whatever the tree already shows.
                    if (oDtPartGen != null && oDtPartGen.Rows.Count > 0)
                    {
                        if (!bCallforPartFiltering)
                        {
                            // Substring match: typing BOLT matches every row whose
                            // GENEALOGY_COMBINATION contains BOLT anywhere. The text goes through
                            // oTools.CompileSQL before it is placed in the filter expression.
                            oDrsMatchingGENOKeys = oDtPartGen.Select("GENEALOGY_COMBINATION LIKE '%" + oTools.CompileSQL(sGenealogystring) + "%'");
                            oDtParentRecords = new DataTable();
                        }
                        else
                        {
                            DataRow[] oCheckpartGenealogy = null;
                            if (oCheckpartGenealogy != null && oCheckpartGenealogy.Length > 0)
                                oDrsMatchingGENOKeys = oCheckpartGenealogy[0].Table.Select("GENEALOGY_COMBINATION LIKE '%" + oTools.CompileSQL(sGenealogystring) + "%'");
                        }
                        if (oDrsMatchingGENOKeys != null && oDrsMatchingGENOKeys.Length > 0)
                        {
                            iSelectedGeno_Key = FilterGenealogyLevels(oDrsMatchingGENOKeys, ref oDtchildren, ref sErr);
                        }
                        else
                        {
                            // simply refresh the tree
                            oDtPartGen.DefaultView.RowFilter = "";
                            // Clearing the filter and sorting by LEVEL_CODE before ToTable gives a
                            // full, level-ordered snapshot. The tree binds to that new table, so
                            // later RowFilter changes on oDtPartGen.DefaultView do not alter what
                            // it shows.
                            oDtPartGen.DefaultView.Sort = "LEVEL_CODE";
                            oDtParentRecords = oDtPartGen.DefaultView.ToTable();
                            xtlGenealogy.DataSource = oDtParentRecords.DefaultView;

                            if (!bCallforPartFiltering && (sGenealogystring.Length > 0))
                            {
                                // LightSalmon and a beep tell the user that nothing matched. Both
                                // are applied only for typed filtering.
                                cmbFilterGenealogy.BackColor = Color.LightSalmon;
                                System.Media.SystemSounds.Beep.Play();
                            }

                        }
                    }
                }
                else
                {
                    // Clearing the text brings back the whole tree and resets the combo box to
                    // white.
                    oDtPartGen.DefaultView.RowFilter = "";
                    oDtPartGen.DefaultView.Sort = "LEVEL_CODE";
                    oDtParentRecords = oDtPartGen.DefaultView.ToTable();
                    xtlGenealogy.DataSource = oDtParentRecords.DefaultView;
                    cmbFilterGenealogy.BackColor = Color.White;
                }
                if (xtlGenealogy.Nodes.Count > 0)
                {
                    sSearchedTrees = string.Empty;

                    int iPreviousSelectedGenoKey = 0;
                    // The first root node's GENO_KEY is the starting point. If it cannot be parsed
                    // the value stays 0, which is replaced by 8.
                    int.TryParse(xtlGenealogy.Nodes[0]["GENO_KEY"].ToString(), out iPreviousSelectedGenoKey);
                    if (iPreviousSelectedGenoKey == 0)
                        iPreviousSelectedGenoKey = 8;
                    // When the start key is 8, the first row whose PARENT_GENO_KEY is 8 supplies
                    // the key instead. It comes from the filtered rows if a filter produced any,
                    // otherwise from the full snapshot. Example: a row with PARENT_GENO_KEY 8 and
                    // GENO_KEY 10 moves the start to 10. When a filter matched but produced no
                    // rows, both tables are empty and the key stays 8.
                    if (iPreviousSelectedGenoKey == 8)
                    {
                        DataRow[] oExistingRow;
                        if (oDtchildren != null && oDtchildren.Rows.Count > 0)
                        {
                            oDtchildren.DefaultView.Sort = "GENO_KEY";
                            oExistingRow = oDtchildren.Select("PARENT_GENO_KEY =" + iPreviousSelectedGenoKey);
                            if (oExistingRow != null && oExistingRow.Length > 0)
                            {
                                int.TryParse(oExistingRow[0]["GENO_KEY"].ToString(), out iPreviousSelectedGenoKey);

                            }
                        }
                        else
                        {
                            if (oDtParentRecords != null && oDtParentRecords.Rows.Count > 0)
                            {
                                oExistingRow = oDtParentRecords.Select("PARENT_GENO_KEY =" + iPreviousSelectedGenoKey);
                                if (oExistingRow != null && oExistingRow.Length > 0)
                                {
                                    int.TryParse(oExistingRow[0]["GENO_KEY"].ToString(), out iPreviousSelectedGenoKey);
                                }
                            }
                        }
                    }
                    if (oDtGenealogyTree != null && oDtGenealogyTree.Rows.Count > 0)
                    {
                        // The LIKE pattern picks tree paths that end at the start key. With key 50
                        // it matches '8,10,20,30,40,50'. A path holding only the key, with no
                        // comma, is not matched.
                        oDrsGenealogy = oDtGenealogyTree.Select("ROOT_TREE LIKE '%," + iPreviousSelectedGenoKey + "'");//'8,10,20,30,40,50'
                    }
                    if (oDrsGenealogy != null && oDrsGenealogy.Length > 0)
                    {
                        foreach (DataRow oDr in oDrsGenealogy)
                        {
                            // All matching paths are joined into one comma list, for example
                            // '8,10,50' and '8,12,50' become '8,10,50,8,12,50'. Repeated keys do
                            // no harm inside the IN filter below.
                            if (sSearchedTrees.Length == 0)
                                sSearchedTrees = oDr["ROOT_TREE"].ToString();
                            else
                                sSearchedTrees = sSearchedTrees + "," + oDr["ROOT_TREE"].ToString();
                        }
                        if (sSearchedTrees.Length > 0)
                        {
                            // Rows for the path keys are taken from the filtered copy when a
                            // filter is active, otherwise from the full oDtPartGen.
                            if (oDtchildren != null && oDtchildren.Rows.Count > 0)
                                oDrsParentGENOKey = oDtchildren.Select("GENO_KEY IN(" + sSearchedTrees + ")");
                            else
                                oDrsParentGENOKey = oDtPartGen.Select("GENO_KEY IN(" + sSearchedTrees + ")");

                            if (oDrsParentGENOKey != null && oDrsParentGENOKey.Length > 0)
                            {

                                int iLevelNumber = 0;

                                DataTable oTemp = new DataTable();

                                // Clone copies only the schema. ImportRow then copies each path
                                // row into it, so that they can be ordered by LEVEL_NUMBER and
                                // then GENO_KEY.
                                oTemp = oDtPartGen.Clone();

                                foreach (DataRow oDr in oDrsParentGENOKey)
                                {
                                    oTemp.ImportRow(oDr);
                                }

                                oTemp.DefaultView.Sort = "LEVEL_NUMBER,GENO_KEY";

                                DataTable oDtSortedOrder;


                                oDtSortedOrder = oTemp.DefaultView.ToTable();


                                Boolean bIsLevelPresent = false;

                                int j = 0;
                                if (oDtSortedOrder != null && oDtSortedOrder.Rows.Count > 0)
                                {
                                    // When a part is loaded (iPartID above 0) and its stored
                                    // iPartGenKey is greater than 8, selection returns to the
                                    // part's own node instead of the key derived from the path.
                                    if (iPartID > 0)
                                    {
                                        if (iPartGenKey > 8)
                                        {
                                            iPreviousSelectedGenoKey = iPartGenKey;

                                        }
                                    }
                                }
                            }
                        }
                    }
                    // A start key of -1, which only a parsed value of -1 can produce, skips
                    // focusing and property loading.
                    if (iPreviousSelectedGenoKey != -1)
                    {
                        // The tree is expanded, searched for the key, and collapsed again.
                        // MakeNodeVisible and ExpandAll on the focused node then bring the chosen
                        // node into view with its subtree open.
                        xtlGenealogy.ExpandAll();
                        oSelectedNode = xtlGenealogy.FindNodeByFieldValue("GENO_KEY", iPreviousSelectedGenoKey);
                        xtlGenealogy.CollapseAll();
                        if (oSelectedNode != null)
                        {
                            xtlGenealogy.SetFocusedNode(oSelectedNode);
                            oSelectedNode.Selected = true;
                            xtlGenealogy.MakeNodeVisible(oSelectedNode);
                            if (xtlGenealogy.FocusedNode != null)
                                xtlGenealogy.FocusedNode.ExpandAll();
                        }
                        // iPartGenKey is updated even when no node with that key was found, and it
                        // is set before the two reload calls run.
                        iPartGenKey = iPreviousSelectedGenoKey;
                        ShowObjectProperties(iPreviousSelectedGenoKey, 0);
                        DefaultPropAndSettings();
                    }
                }
            }
            catch (Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "SearchGenealogyBasedOnLeafLevel.", this.Name, "Document");

                }
                catch
                {
                    //no error handling needed
                }

            }
            finally
            {
                // The cursor is reset to the default whether the search succeeded or failed.
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// For each matched row, collects the ROOT_TREE paths of tree rows that are that key itself
        /// or that contain it as a leading or inner element. That yields the row's own path plus
        /// the paths of every node beneath it. The keys are applied as a GENO_KEY IN filter on
        /// oDtPartGen and the result is bound to the tree. Returns 1 unless an exception occurs,
        /// which gives -1; rsErr is never written.
        /// </summary>
        private int FilterGenealogyLevels(DataRow[] oDrsGENOKeys, ref DataTable oDtAvailableGENOKeys, ref string rsErr)
        {
            DataTable oDtPartGenFiltered = new DataTable();
            string sRootTree = string.Empty;
            DataRow[] oDrTreeRows = null;

            DataRow oDr = null;
            DataRow oDrTree = null;

            try
            {
                if (oDrsGENOKeys != null && oDrsGENOKeys.Length > 0)
                {
                    for (int iRows = 0; iRows < oDrsGENOKeys.Length; iRows++)
                    {
                        oDr = oDrsGENOKeys[iRows];
                        if (oDtGenealogyTree != null && oDtGenealogyTree.Rows.Count > 0)
                        {
                            // Example with key 20: GENO_KEY IN (20) picks its own path '8,10,20'.
                            // '%,20,%' and '20,%' pick descendant paths such as '8,10,20,30',
                            // whether 20 sits in the middle or at the start. A path ending in
                            // ',20' is matched only through the GENO_KEY test.
                            oDrTreeRows = oDtGenealogyTree.Select("GENO_KEY IN (" + oDr["GENO_KEY"].ToString() + ") OR ROOT_TREE LIKE '%," + oDr["GENO_KEY"].ToString() + ",%' OR ROOT_TREE LIKE '" + oDr["GENO_KEY"].ToString() + ",%'");

                            if (oDrTreeRows != null && oDrTreeRows.Length > 0)
                            {
                                for (int j = 0; j < oDrTreeRows.Length; j++)
                                {
                                    oDrTree = oDrTreeRows[j];
                                    if (sRootTree.Length == 0)
                                        sRootTree = oDrTree["ROOT_TREE"].ToString();
                                    else
                                        sRootTree = sRootTree + "," + oDrTree["ROOT_TREE"].ToString();
                                }
                            }
                        }
                    }
                    if (sRootTree.Length > 0)
                    {
                        // Joining paths can leave two commas in a row when a ROOT_TREE is empty;
                        // one pass collapses each such pair so the IN list stays valid.
                        sRootTree = sRootTree.Replace(",,", ",");
                        // The filter and sort remain set on oDtPartGen.DefaultView after this
                        // returns. The reset paths in SearchGenealogyBasedOnLeafLevel clear them
                        // again.
                        oDtPartGen.DefaultView.RowFilter = "GENO_KEY IN (" + sRootTree + ")";
                        oDtPartGen.DefaultView.Sort = "GENO_KEY";

                        oDtPartGenFiltered = oDtPartGen.DefaultView.ToTable();
                        if (oDtPartGenFiltered != null && oDtPartGenFiltered.Rows.Count > 0)
                        {
                            xtlGenealogy.DataSource = oDtPartGenFiltered.DefaultView;
                            cmbFilterGenealogy.BackColor = Color.White;
                            // Copy hands the caller its own table with the rows, which it uses to
                            // look up parent and path keys.
                            oDtAvailableGENOKeys = oDtPartGenFiltered.Copy();


                        }
                        else
                        {
                            // With no rows the tree keeps its previous binding,
                            // oDtAvailableGENOKeys is left as it was, and the box turns salmon
                            // with an asterisk sound.
                            cmbFilterGenealogy.BackColor = Color.LightSalmon;
                            System.Media.SystemSounds.Asterisk.Play();

                        }

                    }

                }
                return 1;
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "FilterGenealogyLevels.", this.Name, "Document");
                }
                catch
                {
                    //no error handling needed
                }

                return -1;
            }
            finally
            {
                oDtPartGenFiltered = null;
                oDrTreeRows = null;
            }
        }

        private void cmbFilterGenealogy_TextUpdate(object sender, EventArgs e)
        {
            {
                try
                {

                    // Every text change reruns the whole search as typed filtering, so the tree
                    // and the selection follow each keystroke.
                    SearchGenealogyBasedOnLeafLevel(cmbFilterGenealogy.Text, false);

                }

                catch (Exception Ex)
                {
                    try
                    {
                        oTools.ErrorLog(Ex.ToString(), Ex.Message, "cmbFilterGenealogy_TextUpdate", this.Name, "PartMaster");
                    }
                    catch
                    {
                        // no error handling needed
                    }

                }
                finally
                {
                }
            }
        }


        #endregion


      


        private void gvPartproperties_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            try
            {
                // Only custom views react to cell edits; in other views a changed cell does
                // nothing here.
                if (iIsCustom == 1)
                {
                    Apply_Dependant_CustomProperty();
                }

            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "gvPartproperties_CellValueChanged", this.Name, "PartMaster");
                }
                catch
                {
                    //no error handling
                }
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                 

            }
        }

        /// <summary>
        /// This Method apply the dependable CUSTOM System Property
        /// </summary>
        private void Apply_Dependant_CustomProperty()
        {
            // Takes the first selected row of the focused property grid and finds the oDsCustom
            // row whose FIELD_NAME equals sFieldName. It writes the grid's DEFAULT_VALUE into that
            // row's CHAR_VALUE and lets CustomProperties.Custom work out the dependent values.
            // Every non-blank result is then copied into oDsPartpropCommon for the current view.
            sErr = "";
            int iclass_id = -1;
            int iCHAR_ID = -1;
            DataRow[] oFields = null;
            DataRow[] oExistingrows = null;
            DataRow oDr = null;
            CustomProperties.Custom oCustomProperty = new CustomProperties.Custom(ref oTools);
            try
            {
                if (iIsCustom == 1)
                {
                    oSelectedRow = new int[100];
                    // GetSelectedRows returns row handles; only the first one is used below.
                    oSelectedRow = (gcPartProperties.FocusedView as ColumnView).GetSelectedRows();
                    
                    if (oSelectedRow.Length > 0)
                    {
                        oSelectedDataRows = new System.Data.DataRow[oSelectedRow.Length];
                        // oSelectedDataRows is sized to the whole selection, but only index 0 is
                        // filled.
                        oSelectedDataRows[0] = (gcPartProperties.FocusedView as ColumnView).GetDataRow(oSelectedRow[0]);
                        if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                        {
                            oFields = oDsCustom.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sFieldName) + "'");

                            if (oFields != null && oFields.Length > 0)
                            {
                                // A CLASS_ID or CHAR_ID that cannot be parsed becomes 0, because
                                // TryParse writes 0 on failure.
                                int.TryParse(oFields[0]["CLASS_ID"].ToString(), out iclass_id);
                                int.TryParse(oFields[0]["CHAR_ID"].ToString(), out iCHAR_ID);
                                oFields[0]["CHAR_VALUE"] = oSelectedDataRows[0]["DEFAULT_VALUE"].ToString();
                                int iRenameColumn = 0;
                                iRenameColumn = oDsCustom.Tables[0].Columns.IndexOf("CHAR_VALUE");
                                // The column is named VALUE only while the Custom call runs and is
                                // renamed to CHAR_VALUE afterwards, whatever the return code. If
                                // oDsCustom has no CHAR_VALUE column, IndexOf returns -1 and the
                                // indexer throws into the catch. An exception from the call skips
                                // the rename back.
                                oDsCustom.Tables[0].Columns[iRenameColumn].ColumnName = "VALUE";
                                if (!(oCustomProperty.Apply_Dependant_CustomProperty(iclass_id, iCHAR_ID, ref oDsCustom, ref sErr) == 1))
                                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                iRenameColumn = oDsCustom.Tables[0].Columns.IndexOf("VALUE");
                                oDsCustom.Tables[0].Columns[iRenameColumn].ColumnName = "CHAR_VALUE";
                                // AcceptChanges marks the computed values as unchanged, so
                                // oDsCustom no longer reports them as pending edits.
                                oDsCustom.AcceptChanges();
                               
                                for (int i = 0; i < oDsCustom.Tables[0].Rows.Count; i++)
                                {
                                      oDr = oDsCustom.Tables[0].Rows[i];
                                      // Blank values are skipped, so existing defaults in the
                                      // common properties are never overwritten with empty text.
                                      if (oDr["CHAR_VALUE"].ToString().Trim().Length > 0)
                                      {

                                          // The common properties are matched on field name, the
                                          // current view id, the view type and IS_CUSTOM=1; only
                                          // the first match receives the value.
                                          oExistingrows = oDsPartpropCommon.Tables[0].Select("FIELD_NAME='" + oDr["FIELD_NAME"].ToString() + "' AND VIEW_ID = " + iCurrentViewID + " AND VIEW_TYPE=" + iViewType + " AND IS_CUSTOM=1");
                                          if (oExistingrows.Length > 0)
                                          {
                                              oExistingrows[0]["DEFAULT_VALUE"] = oDr["CHAR_VALUE"];
                                             
                                          }
                                      }
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "Apply_Dependant_CustomProperty", this.Name, "PartMaster");
                }
                catch
                {
                    ///No error handling needed
                }
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                oCustomProperty = null;
            }




        }
        private void frmPartMaster_FormClosing(object sender, FormClosingEventArgs e)
        {
           
            WBizLogics.CPartMaster oPM = new WBizLogics.CPartMaster();
            int iReturn = -1;

            try
            {
                // Saves the current view against iPartGenKey for the login user. The return code
                // is stored but not checked, and e.Cancel is never set, so the form closes even
                // when the save throws.
                iReturn = oPM.SaveViewsforAddandUpdate(iPartGenKey, 2, iViewType, iCurrentViewID, oTools.LoginName, ref oTools, ref sErr);
          
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "frmPartMaster_FormClosing", this.Name, "PartMaster");
                }
                catch
                {
                    //no error handling needed;
                }
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        private void FillDefaultValuesToSave()
        {
            try
            {
                // Fills oDrPartDetails from the first default-properties row; it must already
                // exist, or the first assignment throws into the catch.
                if (oDsDefaultProperties != null && oDsDefaultProperties.Tables.Count > 0 && oDsDefaultProperties.Tables[0].Rows.Count > 0)
                {
                    oDrPartDetails["PART_DESC"] = oDsDefaultProperties.Tables[0].Rows[0]["PART_DESC"].ToString();
                    oDrPartDetails["PART_LONG_DESC"] = oDsDefaultProperties.Tables[0].Rows[0]["PART_LONG_DESC"].ToString();
                    oDrPartDetails["UOM_CODE"] = oDsDefaultProperties.Tables[0].Rows[0]["UOM_CODE"].ToString();
                    // The flags become "1" only when the source text is exactly "1". Any other
                    // text, such as "True" or an empty value, becomes "0".
                    oDrPartDetails["IS_DESIGN_DRIVEN"] = oDsDefaultProperties.Tables[0].Rows[0]["IS_DESIGN_DRIVEN"].ToString().Equals("1") ? "1" : "0";
                    oDrPartDetails["IS_CONFIGURABLE"] = oDsDefaultProperties.Tables[0].Rows[0]["IS_CONFIGURABLE"].ToString().Equals("1") ? "1" : "0";
                    oDrPartDetails["IS_APPROVAL_REQD"] = oDsDefaultProperties.Tables[0].Rows[0]["IS_APPROVAL_REQD"].ToString().Equals("1") ? "1" : "0";
                    oDrPartDetails["IS_CIR_REF_REQD"] = oDsDefaultProperties.Tables[0].Rows[0]["IS_CIR_REF_REQD"].ToString().Equals("1") ? "1" : "0";
                    oDrPartDetails["IS_ASSEMBLY"] = oDsDefaultProperties.Tables[0].Rows[0]["IS_ASSEMBLY"].ToString().Equals("1") ? "1" : "0";
                    oDrPartDetails["IS_WF_REQD"] = oDsDefaultProperties.Tables[0].Rows[0]["IS_WF_REQD"].ToString().Equals("1") ? "1" : "0";
                    oDrPartDetails["IS_ASSEMBLY_DRIVEN"] = oDsDefaultProperties.Tables[0].Rows[0]["IS_ASSEMBLY_DRIVEN"].ToString().Equals("1") ? "1" : "0";

                    // WORK_FLOW_TEAM_ID is copied only when the default is not empty, so an
                    // existing team id is kept otherwise.
                    if (!oDsDefaultProperties.Tables[0].Rows[0]["WORK_FLOW_TEAM_ID"].ToString().Equals(string.Empty))
                        oDrPartDetails["WORK_FLOW_TEAM_ID"] = oDsDefaultProperties.Tables[0].Rows[0]["WORK_FLOW_TEAM_ID"].ToString();
                }
            }
            catch (Exception Ex)
            {

                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "FillDefaultValuesToSave", this.Name, "PartMaster");
                }
                catch
                {
                    //No error handling needed
                }
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// This method makes the part master to create only leaf level components
        /// </summary>
        /// <param name="sPartTypeCode"></param>
        private void IsAssembly(string sPartTypeCode, ref string sIsAssembly)
        {
            string[] saFieldValues = new string[1];
            string sValue = string.Empty;
            string sErr = string.Empty;
            try
            {
                // Reads IS_ASSEMBLY from PART_TYPE_MASTER for the given part type code.
                // sIsAssembly changes only on SUCCESS and otherwise keeps the value the caller
                // passed in, and the local sErr is discarded.
                if (WBizLogics.CAccessGateway.GetFieldValue("IS_ASSEMBLY", "PART_TYPE_MASTER", " PART_TYPE_CODE ='" + oTools.CompileSQL(sPartTypeCode) + "'", ref sValue, ref sErr) == WBizLogics.CEnum.ReturnCodes.SUCCESS)
                {
                    sIsAssembly = sValue;
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "IsAssembly", this.Name, "PartMaster");
                }
                catch
                {
                    //no error handling needed
                }
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Gets Project ID based on Part ID
        /// </summary>
        private void GetProjectIDToFill()
        {

            // Makes sure the part details table has ORDER_ID and ORDER_NO columns. It then looks
            // up the orders linked to the part in the first row and writes their ids and numbers,
            // comma-separated, into every row.
            string[] saFieldValues = new string[1];
           
          
            
            // The form-level project fields are cleared first, so they stay empty when the part
            // has no linked orders.
            sProjectID = string.Empty;
            sProjectNo = string.Empty;

            DataSet oDsProject = new DataSet();
            DataColumn dcProjectCol;
            DataColumn dcProjectNoCol;
            int iReturn = -1;

            // This local iPartID hides the form field of the same name. A PART_ID that cannot be
            // parsed gives 0.
            int iPartID = 0;
            try
            {

                if (oDsPartDetails != null && (oDsPartDetails.Tables.Count > 0))
                {
                    if (!oDsPartDetails.Tables[0].Columns.Contains("ORDER_ID"))
                    {
                        dcProjectCol = new DataColumn("ORDER_ID", typeof(string));
                        oDsPartDetails.Tables[0].Columns.Add(dcProjectCol);
                    }
                    if (!oDsPartDetails.Tables[0].Columns.Contains("ORDER_NO"))
                    {
                        dcProjectNoCol = new DataColumn("ORDER_NO", typeof(string));
                        oDsPartDetails.Tables[0].Columns.Add(dcProjectNoCol);
                    }

                    // Only the first row's PART_ID is used. An empty table throws here, and the
                    // exception is only logged.
                    int.TryParse(oDsPartDetails.Tables[0].Rows[0]["PART_ID"].ToString(), out iPartID);
                    saFieldValues[0] = "*,SELECT OM.ORDER_ID,OM.ORDER_NO FROM PART_ORDER_LINK POL INNER JOIN ORDER_MASTER OM ON OM.ORDER_ID=POL.ORDER_ID WHERE POL.PART_ID=" + iPartID;

                    iReturn = oTools.GetData(oTools.Native, saFieldValues, ref oDsProject, ref sErr);
                    if (oDsProject != null && oDsProject.Tables.Count > 0 && oDsProject.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < oDsProject.Tables[0].Rows.Count; i++)
                        {
                            // Each value is followed by a comma that is trimmed below. Example:
                            // orders (5, "A") and (7, "B") give "5,7" and "A,B".
                            sProjectID = sProjectID + oDsProject.Tables[0].Rows[i]["ORDER_ID"].ToString() + ",";
                            sProjectNo = sProjectNo + oDsProject.Tables[0].Rows[i]["ORDER_NO"].ToString() + ",";
                        }

                        if (!sProjectID.Equals(string.Empty))
                        {
                            sProjectID = sProjectID.Substring(0, sProjectID.Length - 1);
                        }
                        if (!sProjectNo.Equals(string.Empty))
                        {
                            sProjectNo = sProjectNo.Substring(0, sProjectNo.Length - 1);
                        }
                        // Every details row gets the same lists, not only the first row.
                        for (int i = 0; i < oDsPartDetails.Tables[0].Rows.Count; i++)
                        {
                            oDsPartDetails.Tables[0].Rows[i]["ORDER_ID"] = sProjectID;
                            oDsPartDetails.Tables[0].Rows[i]["ORDER_NO"] = sProjectNo;
                        }
                        // AcceptChanges commits the filled columns, so they do not appear as user
                        // edits of the part details.
                        oDsPartDetails.AcceptChanges();
                    }
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "PartMaster");
                }
                catch
                {
                    //no error handling needed
                }
               
            }
            finally
            {
                saFieldValues = null;
                oDsProject = null;
                dcProjectCol = null;
                dcProjectNoCol = null;

            }
        }
    }
}
