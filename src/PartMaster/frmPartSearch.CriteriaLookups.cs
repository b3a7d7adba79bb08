/*
 * Handles the lookup buttons in the grid cells of grdWrenchProperty, where each grid row pairs a
 * FIELD name with a VALUE. Each handler turns the button's Tag into a row handle, reads that row,
 * and returns at once unless FIELD holds the name it expects. It then gets candidates from a
 * search helper or a modal search form, takes the first returned row, and writes it to both the
 * row's VALUE and the open cell editor before refreshing the grid. Most handlers store results in
 * the shared oDsSearch field, which is replaced on each lookup. The last two handlers stop the
 * background thread and then close or hide the form, depending on iMDI_ChildMode.
 */
using System;
using System.Data;
using Search;
using System.Windows.Forms;



namespace PartMaster
{
    public partial class frmPartSearch : Form
    {
        /// <summary>
        /// Fills the RELEASED_BY criterion with a user login name from Get_GroupUsers, using only
        /// the first row of the returned table.
        /// </summary>
        private void riBtnEditReleasedBy_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int iRet = -1;
            string sMsg = "";

            try
            {
                // Only the first button of the cell editor (index 0) starts the lookup; presses on
                // any other button do nothing.
                if (e.Button.Index == 0)
                {
                    // The button's Tag holds the grid row handle as text, so int.Parse fails on an
                    // empty or non-numeric Tag, and the catch below logs that and shows it.
                    DataRow oDR = ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).GetDataRow(int.Parse(e.Button.Tag.ToString()));
                    // The same editor can be attached to several rows, so this check keeps the
                    // login name from landing in a row that is not RELEASED_BY.
                    if (!oDR["FIELD"].ToString().Equals("RELEASED_BY"))
                        return;

                    Search.CommomSearch oSearch = new Search.CommomSearch(ref this.oTools);
                    this.oDsSearch = new System.Data.DataSet();
                    // A return code of 1 counts as success; any other code, or a missing or empty
                    // first table, leaves the row unchanged.
                    iRet = oSearch.Get_GroupUsers(ref this.oDsSearch, ref sMsg);
                    if (!(iRet == 1) || this.oDsSearch == null || this.oDsSearch.Tables.Count == 0 || this.oDsSearch.Tables[0].Rows.Count == 0)
                        return;

                    // The value is trimmed and written both to the DataRow and to the active
                    // editor's text, so the cell that is still open shows the same text as the row
                    // it edits.
                    oDR["VALUE"] = this.oDsSearch.Tables[0].Rows[0]["LOGIN_NAME"].ToString().Trim();
                    ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).ActiveEditor.Text = this.oDsSearch.Tables[0].Rows[0]["LOGIN_NAME"].ToString().Trim();
                    ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).RefreshData();

                }
            }
            catch (Exception ex)
            {
                // Logging has its own try so that a failure while logging still lets the message
                // box below appear.
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                { }
                // These user-lookup handlers show the raw exception text, while the code-lookup
                // handlers further down pass it through GetMessage first.
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }
        /// <summary>
        /// Same flow as the RELEASED_BY handler, but it only acts on the row whose FIELD is
        /// REVISED_BY.
        /// </summary>
        private void riBtnEditRevisedBy_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int iRet = -1;
            string sMsg = "";

            try
            {
                if (e.Button.Index == 0)
                {
                    DataRow oDR = ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).GetDataRow(int.Parse(e.Button.Tag.ToString()));
                    // Exact, case-sensitive match; a row whose FIELD differs only in case is
                    // skipped.
                    if (!oDR["FIELD"].ToString().Equals("REVISED_BY"))
                        return;

                    Search.CommomSearch oSearch = new Search.CommomSearch(ref this.oTools);
                    this.oDsSearch = new System.Data.DataSet();
                    iRet = oSearch.Get_GroupUsers(ref this.oDsSearch, ref sMsg);
                    if (!(iRet == 1) || this.oDsSearch == null || this.oDsSearch.Tables.Count == 0 || this.oDsSearch.Tables[0].Rows.Count == 0)
                        return;

                    oDR["VALUE"] = this.oDsSearch.Tables[0].Rows[0]["LOGIN_NAME"].ToString().Trim();
                    ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).ActiveEditor.Text = this.oDsSearch.Tables[0].Rows[0]["LOGIN_NAME"].ToString().Trim();
                    ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).RefreshData();

                }
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                { }
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }
        /// <summary>
        /// Same group-user lookup, only for the row whose FIELD is OBSOLETED_BY.
        /// </summary>
        private void riBtnEditObsolateBy_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int iRet = -1;
            string sMsg = "";

            try
            {
                if (e.Button.Index == 0)
                {
                    DataRow oDR = ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).GetDataRow(int.Parse(e.Button.Tag.ToString()));
                    if (!oDR["FIELD"].ToString().Equals("OBSOLETED_BY"))
                        return;

                    Search.CommomSearch oSearch = new Search.CommomSearch(ref this.oTools);
                    this.oDsSearch = new System.Data.DataSet();
                    iRet = oSearch.Get_GroupUsers(ref this.oDsSearch, ref sMsg);
                    if (!(iRet == 1) || this.oDsSearch == null || this.oDsSearch.Tables.Count == 0 || this.oDsSearch.Tables[0].Rows.Count == 0)
                        return;

                    oDR["VALUE"] = this.oDsSearch.Tables[0].Rows[0]["LOGIN_NAME"].ToString().Trim();
                    ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).ActiveEditor.Text = this.oDsSearch.Tables[0].Rows[0]["LOGIN_NAME"].ToString().Trim();
                    ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).RefreshData();

                }
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                { }
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }
        /// <summary>
        /// Same group-user lookup, only for the row whose FIELD is REVOKED_BY.
        /// </summary>
        private void riBtnEditRevokedBy_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int iRet = -1;
            string sMsg = "";

            try
            {
                if (e.Button.Index == 0)
                {
                    DataRow oDR = ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).GetDataRow(int.Parse(e.Button.Tag.ToString()));
                    if (!oDR["FIELD"].ToString().Equals("REVOKED_BY"))
                        return;

                    Search.CommomSearch oSearch = new Search.CommomSearch(ref this.oTools);
                    this.oDsSearch = new System.Data.DataSet();
                    iRet = oSearch.Get_GroupUsers(ref this.oDsSearch, ref sMsg);
                    if (!(iRet == 1) || this.oDsSearch == null || this.oDsSearch.Tables.Count == 0 || this.oDsSearch.Tables[0].Rows.Count == 0)
                        return;

                    oDR["VALUE"] = this.oDsSearch.Tables[0].Rows[0]["LOGIN_NAME"].ToString().Trim();
                    ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).ActiveEditor.Text = this.oDsSearch.Tables[0].Rows[0]["LOGIN_NAME"].ToString().Trim();
                    ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).RefreshData();

                }
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                { }
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Opens the modal search form for UOM values and copies the UOM column of the first
        /// selected row into the grid.
        /// </summary>
        private void riBtnEditUOM_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                // This handler does not check e.Button.Index, so any button on the editor starts
                // the search.
                DataRow oDR = ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).GetDataRow(int.Parse(e.Button.Tag.ToString()));
                if (!oDR["FIELD"].ToString().Equals("UOM"))
                    return;

                Search.frmSerach oSearch = new Search.frmSerach(ref this.oTools, Shared.Enumerators.SearchIds.UOM, Shared.Enumerators.SearchSelection.Single, "");
                // ShowDialog blocks until the search form closes, so PropDsSearchResult is read
                // only after the user has finished there.
                oSearch.ShowDialog();

                this.oDsSearch = new System.Data.DataSet();
                // The DataSet created on the line above is replaced at once by the form's result,
                // which may be null or empty, so the guard below decides whether anything is
                // written.
                this.oDsSearch = (System.Data.DataSet)oSearch.PropDsSearchResult;

                if (this.oDsSearch == null || this.oDsSearch.Tables.Count == 0 || this.oDsSearch.Tables[0].Rows.Count == 0)
                    return;

                oDR["VALUE"] = this.oDsSearch.Tables[0].Rows[0]["UOM"].ToString().Trim();
                ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).ActiveEditor.Text = this.oDsSearch.Tables[0].Rows[0]["UOM"].ToString().Trim();
                ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).RefreshData();
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                { }
                // Error text is passed through oTools.GetMessage with message id 1100031 before it
                // is shown.
                MessageBox.Show(this.oTools.GetMessage(ex.Message, 1100031, false), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Fills VENDOR_NAME through the vendor search form, first trying to look up a SOURCE_CODE
        /// from any SOURCE_NAME value already entered in oDsLocal, so the form can open with it.
        /// </summary>
        private void riBtnEditVendor_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DataRow oDR;
            string vendorCode = "";
            string vendorName = "";
            string sCondition = string.Empty;
            string[] SSQL = new string[1];
            int iRet = -1;
            DataSet oDS = new DataSet();
            string sMsg = "";

            try
            {
                // oDR is assigned inside the try, so a bad Tag here goes to the same catch as
                // every other failure.
                oDR = ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).GetDataRow(int.Parse(e.Button.Tag.ToString()));
                if (!oDR["FIELD"].ToString().Equals("VENDOR_NAME"))
                    return;

                // Scans every criteria row; if more than one SOURCE_NAME row has a value,
                // vendorName ends up as the last one, while vendorCode keeps the last code whose
                // query returned rows.
                foreach (DataRow Cell in oDsLocal.Tables[0].Rows)
                {
                    // Rows with blank VALUE are skipped, so an empty SOURCE_NAME leaves both
                    // vendorCode and vendorName empty.
                    if (Cell["VALUE"].ToString().Trim() != "")
                    {
                        if (Cell["FIELD"].ToString().Trim().Equals("SOURCE_NAME"))
                        {
                            vendorName = Cell["VALUE"].ToString().Trim();
                            // The entered name goes through oTools.CompileSQL before it is placed
                            // in the query, and the trailing % makes it a prefix match.
                            SSQL[0] = " *, SELECT SOURCE_CODE FROM SOURCE_MASTER WHERE SOURCE_NAME like '" + this.oTools.CompileSQL(Cell["VALUE"].ToString().Trim()) + "%' ";
                            iRet = this.oTools.GetData(this.oTools.Native, SSQL, ref oDS, ref sMsg);
                            if (iRet == 1)
                            {
                                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                                {
                                    // Only the first matching row's SOURCE_CODE is used when the
                                    // prefix matches several sources.
                                    vendorCode = oDS.Tables[0].Rows[0]["SOURCE_CODE"].ToString();
                                }
                            }
                        }
                    }
                }
                // sCondition is still empty here; the code and name found above are passed in, and
                // both may be empty strings.
                Search.frmSearchVendor searchVendor = new Search.frmSearchVendor(ref this.oTools, Shared.Enumerators.SearchIds.VendorSearch, Shared.Enumerators.SearchSelection.Single, sCondition, vendorCode, vendorName);
                searchVendor.Text = "Search Vendor";
                searchVendor.BringToFront();
                searchVendor.ShowDialog();

                oDsSearchResults = new DataSet();
                // coDs is read after the dialog closes and replaces the new DataSet from the line
                // above.
                oDsSearchResults = (DataSet)searchVendor.coDs;

                if (oDsSearchResults != null && oDsSearchResults.Tables.Count > 0 && oDsSearchResults.Tables[0].Rows.Count > 0)
                {
                    // VENDOR_NAME is written without Trim, unlike the other handlers.
                    oDR["VALUE"] = oDsSearchResults.Tables[0].Rows[0]["VENDOR_NAME"].ToString();
                    ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).ActiveEditor.Text = oDsSearchResults.Tables[0].Rows[0]["VENDOR_NAME"].ToString();
                }
                ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).RefreshData();
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                { }
                MessageBox.Show(this.oTools.GetMessage(ex.Message, 1100031, false), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                // The cursor is reset in finally, so it goes back to default even after an
                // exception or an early return.
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Looks up a part type code through the shared search form and copies PART_TYPE_CODE from
        /// the first selected row.
        /// </summary>
        private void riBtnEditPartType_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                DataRow oDR = ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).GetDataRow(int.Parse(e.Button.Tag.ToString()));
                if (!oDR["FIELD"].ToString().Equals("PART_TYPE_CODE"))
                    return;

                // SearchIds.PartType picks the dataset the search form shows;
                // SearchSelection.Single asks for one selection.
                Search.frmSerach oSearch = new Search.frmSerach(ref this.oTools, Shared.Enumerators.SearchIds.PartType, Shared.Enumerators.SearchSelection.Single, "");
                oSearch.ShowDialog();

                this.oDsSearch = new System.Data.DataSet();
                this.oDsSearch = (System.Data.DataSet)oSearch.PropDsSearchResult;

                if (this.oDsSearch == null || this.oDsSearch.Tables.Count == 0 || this.oDsSearch.Tables[0].Rows.Count == 0)
                    return;

                // Only row 0 is read, so any other selected rows are dropped.
                oDR["VALUE"] = this.oDsSearch.Tables[0].Rows[0]["PART_TYPE_CODE"].ToString().Trim();
                ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).ActiveEditor.Text = this.oDsSearch.Tables[0].Rows[0]["PART_TYPE_CODE"].ToString().Trim();
                ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).RefreshData();
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                { }
                MessageBox.Show(this.oTools.GetMessage(ex.Message, 1100031, false), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Same search-form lookup for SHAPE_CODE, using SearchIds.PartShape.
        /// </summary>
        private void riBtnEditShape_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                DataRow oDR = ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).GetDataRow(int.Parse(e.Button.Tag.ToString()));
                if (!oDR["FIELD"].ToString().Equals("SHAPE_CODE"))
                    return;

                // Same shared form as the UOM and part type lookups; only the search id differs.
                Search.frmSerach oSearch = new Search.frmSerach(ref this.oTools, Shared.Enumerators.SearchIds.PartShape, Shared.Enumerators.SearchSelection.Single, "");
                oSearch.ShowDialog();

                this.oDsSearch = new System.Data.DataSet();
                this.oDsSearch = (System.Data.DataSet)oSearch.PropDsSearchResult;

                if (this.oDsSearch == null || this.oDsSearch.Tables.Count == 0 || this.oDsSearch.Tables[0].Rows.Count == 0)
                    return;

                oDR["VALUE"] = this.oDsSearch.Tables[0].Rows[0]["SHAPE_CODE"].ToString().Trim();
                ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).ActiveEditor.Text = this.oDsSearch.Tables[0].Rows[0]["SHAPE_CODE"].ToString().Trim();
                ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).RefreshData();
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                { }
                MessageBox.Show(this.oTools.GetMessage(ex.Message, 1100031, false), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Picks a genealogy for the part, writes its GENEALOGY_STRING into the GENO_KEY row,
        /// stores its GENO_KEY in iGeno, and reloads the custom property list for that key.
        /// </summary>
        private void riBtnEditGenoKey_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int iRet = -1;
            string sMsg = "";
            string sGenoKey = "";
            DataRow oDR;
            DataTable oDT = new System.Data.DataTable();
            int iMultiSelect = -1;
            string sourceName = "";
            try
            {
                // Once a genealogy string is set, the lookup is blocked unless is_task_refer is
                // true or iAllowChange equals 1; with no string set, it always proceeds.
                if (sGenealogyString != string.Empty)
                {
                    if (is_task_refer == false && this.iAllowChange != 1) return;
                }

                if (e.Button.Index == 0)
                {
                    oDR = ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).GetDataRow(int.Parse(e.Button.Tag.ToString()));
                    // Unlike the other handlers, a null row is checked here before FIELD is read.
                    if (oDR == null) return;
                    if (!oDR["FIELD"].ToString().Equals("GENO_KEY"))
                        return;
                    Search.CommomSearch oSearch = new Search.CommomSearch(ref this.oTools);
                    // The return code in iRet is not checked; whether anything changes depends
                    // only on oDT having rows.
                    iRet = oSearch.Get_Genealogy(Shared.Enumerators.Objects.Part, false, ref iMultiSelect, ref sourceName, ref oDT, ref sMsg);

                    if (oDT == null || oDT.Rows.Count == 0)
                        return;

                    // The row keeps the readable genealogy string, while the numeric key goes into
                    // iGeno below.
                    oDR["VALUE"] = oDT.Rows[0]["GENEALOGY_STRING"].ToString().Trim();
                    // The editor text is set on the focused view rather than MainView, and skipped
                    // when no view has focus.
                    DevExpress.XtraGrid.Views.Grid.GridView vu = (DevExpress.XtraGrid.Views.Grid.GridView)grdWrenchProperty.FocusedView;
                    if (vu != null)
                        vu.ActiveEditor.Text = oDT.Rows[0]["GENEALOGY_STRING"].ToString().Trim();
                    ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).RefreshData();
                    // Convert.ToInt32 throws on a non-numeric GENO_KEY, which the catch logs and
                    // shows, leaving iGeno unchanged but VALUE already written.
                    this.iGeno = Convert.ToInt32(oDT.Rows[0]["GENO_KEY"].ToString().Trim());
                    // -1 is treated as "no genealogy", so the custom property list is reloaded
                    // only for a real key.
                    if (!(this.iGeno == -1))
                    {
                        this.ShowCustomPropertyList(this.iGeno);
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                { }
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }
        /// <summary>
        /// Fills WF_NAME with a workflow team name from Get_WFTeam, using the first returned row's
        /// WF_TEAM_NAME.
        /// </summary>
        private void riBtnEditWFTeam_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int iRet = -1;
            string sMsg = "";
            DataRow oDR;
            // The helper is built before the try, so an exception from its constructor leaves the
            // handler without going through the logging below.
            Workflow.CommonSearch _objComm = new Workflow.CommonSearch(ref this.oTools);

            try
            {
                // No button index check here, so any button on this editor starts the lookup.
                oDR = ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).GetDataRow(int.Parse(e.Button.Tag.ToString()));
                if (!oDR["FIELD"].ToString().Equals("WF_NAME"))
                    return;

                this.oDsSearch = new System.Data.DataSet();
                iRet = _objComm.Get_WFTeam(ref this.oDsSearch, ref sMsg);
                // As with the group-user lookups, a return code of 1 and a non-empty first table
                // are both needed before the row changes.
                if (!(iRet == 1) || this.oDsSearch == null || this.oDsSearch.Tables.Count == 0 || this.oDsSearch.Tables[0].Rows.Count == 0)
                    return;

                oDR["VALUE"] = this.oDsSearch.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString().Trim();
                ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).ActiveEditor.Text = this.oDsSearch.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString().Trim();
                ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdWrenchProperty.MainView).RefreshData();
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "PartMaster");
                }
                catch
                { }
                MessageBox.Show(this.oTools.GetMessage(ex.Message, 1100031, false), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Runs on every close attempt: it cleans up first, then in MDI child mode cancels the
        /// close and hides the form instead.
        /// </summary>
        private void frmPartSearch_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {

            try
            {
                // The form's caption is passed with the form itself to Shared.UIOperations.Close.
                Shared.UIOperations.Close(this.Text, this);
                // The thread is aborted and its reference cleared only while it is still running;
                // a thread that has already finished keeps its reference.
                if (newThrd != null)
                {
                    if (newThrd.IsAlive)
                    {
                        newThrd.Abort();
                        newThrd = null;
                    }

                }
                if (mt != null)
                {
                    // Clearing mt only drops this form's reference; nothing else is called on it.
                    mt = null;
                }

            }
            catch { }
            // A separate try makes sure a failure during cleanup does not skip the
            // hide-instead-of-close step.
            try
            {
                // With iMDI_ChildMode equal to 1 the form is hidden rather than disposed, so the
                // same instance can be shown again.
                if (iMDI_ChildMode == 1)
                {
                    e.Cancel = true;
                    this.Hide();
                }
            }
            catch { }
        }
        /// <summary>
        /// Stops the background work the same way FormClosing does, then closes or hides the form
        /// depending on the MDI mode.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                if (newThrd != null)
                {
                    if (newThrd.IsAlive)
                    {
                        newThrd.Abort();
                        newThrd = null;
                    }

                }
                if (mt != null)
                {
                    mt = null;
                }
            }
            catch { }
            try
            {
                // Close is called only in mode 0, where FormClosing lets the close go ahead; it
                // runs its cleanup again, which finds the thread reference already cleared if it
                // was running.
                if (iMDI_ChildMode == 0)
                {
                    this.Close();
                }
                else
                {
                    // Any mode other than 0 hides the form, which keeps its state for the next
                    // time it is shown.
                    this.Hide();
                }
            }
            catch { }
        }
    }
}
