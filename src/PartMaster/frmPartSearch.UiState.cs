/*
 * Switches the part search form between a busy state and an interactive state, and turns the
 * user's selection into a result data set. DisableAll shows the progress bar and locks the search
 * controls. EnableAll unlocks them and writes a result count to the message label from the first
 * two tables of oDs. ManageSearch either starts a search or stops the running search thread
 * through KillSearchThread, which re-enables the form before aborting. SelectParts copies the
 * selected rows from oDs, or from the saved search result when oDs has no rows, into
 * oDsSearchResults and then hides the form.
 */
namespace PartMaster
{
    using DevExpress.XtraGrid.Views.Base;
    using Shared;
    using System;
    using System.Data;
    using System.Windows.Forms;

    public partial class frmPartSearch : Form
    {
        public void DisableAll()
        {
            try
            {
                // The progress bar is shown and raised only when it is hidden, so repeated calls
                // leave its z-order as it is.
                if (!this.pbWorkInProgress.Visible)
                {
                    this.pbWorkInProgress.Visible = true;
                    this.pbWorkInProgress.BringToFront();
                }
                this.xtlSR.Enabled = false;
                this.grdWrenchProperty.Enabled = false;
                this.tsbtnSearch.Enabled = false;
                this.tsbtnClear.Enabled = false;
                this.tsbtnSaveSearch.Enabled = false;
                this.cboSearches.Enabled = false;
                this.btnClose.Enabled = false;
                this.tsView.Enabled = false;
                // The select button is touched only when visible, so a hidden select button keeps
                // its enabled state.
                if (this.btnSelect.Visible)
                {
                    this.btnSelect.Enabled = false;
                }
                // StartProgress marks work in progress; EnableAll and KillSearchThread set it back
                // to false.
                this.StartProgress = true;
            }
            catch
            {
            }
        }

        public void EnableAll()
        {
            try
            {
                int num = 0;
                this.pbWorkInProgress.Visible = false;
                this.pbWorkInProgress.SendToBack();
                this.xtlSR.Enabled = true;
                this.grdWrenchProperty.Enabled = true;
                // The tree list is rebound and repainted after it is enabled again.
                this.xtlSR.RefreshDataSource();
                this.xtlSR.Refresh();
                this.tsbtnSearch.Enabled = true;
                this.tsbtnClear.Enabled = true;
                this.tsbtnSaveSearch.Enabled = true;
                this.cboSearches.Enabled = true;
                this.btnClose.Enabled = true;
                this.tsView.Enabled = true;
                if (this.btnSelect.Visible)
                {
                    this.btnSelect.Enabled = true;
                }
                // These early returns skip the label refresh and leave StartProgress unchanged.
                if (this.oDs == null)
                {
                    this.lblMessage.Text = "0 Part(s) found";
                    return;
                }
                if (this.oDs.Tables.Count == 0)
                {
                    this.lblMessage.Text = "0 Part(s) found";
                    return;
                }
                // There is no return here, so with an empty first table the code still reads the
                // total from table 1 and overwrites this label; any failure in that read goes to
                // the empty catch and skips the lines after it.
                if (this.oDs.Tables[0].Rows.Count == 0)
                {
                    this.lblMessage.Text = "0 Part(s) found";
                }
                // The first row of table 1 holds ICOUNT, the total number of matches, which can be
                // larger than the number of rows returned.
                num = Convert.ToInt32(this.oDs.Tables[1].Rows[0]["ICOUNT"].ToString());
                // For example, 500 rows returned, ICOUNT 1200 and a limit of 500 gives "500
                // Part(s) out of 1200 are retrieved"; with ICOUNT 300 and 300 rows the else branch
                // gives "300 Part(s) found".
                if ((num > this.oDs.Tables[0].Rows.Count) && (num > this.nudMaxRecords.Value))
                {
                    Label label1 = this.lblMessage;
                    object[] objArray1 = new object[] { this.oDs.Tables[0].Rows.Count, " Part(s) out of ", num.ToString(), " are retrieved" };
                    label1.Text = string.Concat(objArray1);
                }
                else
                {
                    this.lblMessage.Text = this.oDs.Tables[0].Rows.Count.ToString() + " Part(s) found";
                }
                this.lblMessage.Refresh();
                this.pbWorkInProgress.SendToBack();
                this.StartProgress = false;
            }
            catch
            {
            }
        }

        private void ManageSearch()
        {
            // The stop button's visibility decides the action: hidden starts a search, visible
            // stops the running thread and hides the button.
            if (!this.tsbtnStopSearch.Visible)
            {
                this.SearchParts();
            }
            else
            {
                this.KillSearchThread();
                this.tsbtnStopSearch.Visible = false;
            }
        }

        private void KillSearchThread()
        {
            try
            {
                this.StartProgress = false;
                // The form is re-enabled only when a thread exists and is still alive; otherwise
                // the controls keep their state.
                if (this.newThrd != null)
                {
                    if (this.newThrd.IsAlive)
                    {
                        this.EnableAll();
                        this.newThrd.Abort();
                    }
                }
            }
            catch
            {
            }
        }

        private void Load_DefaultNumberOfSearchResults()
        {
            try
            {
                // The maximum record count comes from system configuration; any failure, including
                // a value that does not convert, falls back to 500.
                this.nudMaxRecords.Value = Convert.ToInt32(this.oTools.get_SysConfigData(Tools.SysConfig_FieldName.SEARCH_RESULTS));
            }
            catch
            {
                this.nudMaxRecords.Value = 500M;
            }
        }

        private void PostEditor()
        {
            try
            {
                // Pending cell edits in both grid views are committed; errors are ignored.
                this.CPgridView.PostEditor();
                this.gridView1.PostEditor();
            }
            catch
            {
            }
        }

        private void SelectParts()
        {
            object[] keyValues = new object[2];
            DataSet set = new DataSet();
            int[] rowHandles;
            try
            {
                if (this.xtlSR.Selection.Count != 0)
                {
                    if ((this.oDs != null) && ((this.oDs.Tables.Count > 0) && (this.oDs.Tables[0].Rows.Count > 0)))
                    {
                        // Clone copies only the schema, so oDsSearchResults starts empty; Copy
                        // gives a separate copy whose first table can get a key without changing
                        // the source.
                        this.oDsSearchResults = this.oDs.Clone();
                        set = this.oDs.Copy();
                    }
                    else
                    {
                        // When neither data set has rows, the method returns without hiding the
                        // form.
                        if ((this.oDsSavedSearchresult == null) || ((this.oDsSavedSearchresult.Tables.Count <= 0) || (this.oDsSavedSearchresult.Tables[0].Rows.Count <= 0)))
                        {
                            return;
                        }
                        this.oDsSearchResults = this.oDsSavedSearchresult.Clone();
                        set = this.oDsSavedSearchresult.Copy();
                    }
                    DataTable table = set.Tables[0];
                    DataColumn[] columnArray1 = new DataColumn[2];
                    columnArray1[0] = set.Tables[0].Columns["PART_ID"];
                    columnArray1[1] = set.Tables[0].Columns["PLANT_ID"];
                    // The composite key on PART_ID and PLANT_ID lets Rows.Find locate a row from
                    // the two values read from each selected tree node.
                    table.PrimaryKey = columnArray1;
                    // With the custom view checked, rows come from the selected rows of the
                    // focused grid view; otherwise they come from the selected tree nodes. In both
                    // cases the tree list selection must be non-empty.
                    if (this.chkShowCustomView.CheckState == CheckState.Checked)
                    {
                        rowHandles = (this.grdSR.FocusedView as ColumnView).GetSelectedRows();
                        if (rowHandles != null)
                        {
                            if (rowHandles.Length > 0)
                            {
                                DataRow[] rowArray;
                                rowArray = new DataRow[rowHandles.Length];
                                for (int i = 0; i < rowHandles.Length; i++)
                                {
                                    rowArray[i] = (this.grdSR.FocusedView as ColumnView).GetDataRow(rowHandles[i]);
                                }
                                // Merge adds the grid's data rows into the cloned tables, and
                                // AcceptChanges marks them unchanged.
                                this.oDsSearchResults.Merge(rowArray);
                                this.oDsSearchResults.AcceptChanges();
                            }
                        }
                    }
                    else
                    {
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in this.xtlSR.Selection)
                        {
                            keyValues[0] = node["PART_ID"].ToString();
                            keyValues[1] = node["PLANT_ID"].ToString();
                            DataRow row = set.Tables[0].Rows.Find(keyValues);
                            // Selected nodes with no matching row are skipped.
                            if (row != null)
                            {
                                this.oDsSearchResults.Tables[0].ImportRow(row);
                            }
                        }
                        this.oDsSearchResults.AcceptChanges();
                    }
                    // The form is hidden only after rows are collected; Hide keeps the form
                    // instance, along with oDsSearchResults.
                    base.Hide();
                }
            }
            catch (Exception exception1)
            {
                // A logging failure is swallowed so that the message box still appears.
                try
                {
                    this.oTools.ErrorLog(exception1.ToString(), exception1.Message, "", base.Name, "PartMaster");
                }
                catch
                {
                }
                MessageBox.Show(exception1.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
