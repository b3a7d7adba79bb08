/*
 * Drives the Part Search form end to end against a signed-in session. Most facts first make their
 * own parts through the New Part form, then open the search and set criteria in its local criteria
 * table. They fire the form's handlers by reflection, as a user's clicks and keys would. Forms the
 * code shows are answered through the Answer callback of a Ui scope, and the messages that scope
 * records are checked, mostly to be empty. Search waits on the form's newThrd worker before
 * results are read from grdSR, so criteria must be set before Search and results read after it.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Shared;
using Xunit;

namespace PartMaster.Tests
{
    /// <summary>The jobs of Part Search (frmPartSearch), on parts made through New Part.</summary>
    public class PartSearchTests
    {
        #region Helpers

        /// <summary>
        /// Appends the first eight hex digits of a new GUID, upper-cased, to the prefix.
        /// Unique("PS") gives "PS" followed by eight characters from 0-9 and A-F, ten in all, so
        /// part numbers and saved-search names differ on every run against the same database.
        /// </summary>
        private static string Unique(string rsPrefix)
        {
            return rsPrefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        }

        /// <summary>Makes a part through New Part (genealogy PARTS/MECH), as the user saves it; its PART_ID.</summary>
        private static int NewPart(Tools roTools, string rsPartNo, string rsMaterial = "")
        {
            using (var oUi = new Ui())
            {
                // Any form handed to the Answer callback while New Part is open is cancelled, so
                // the save goes ahead with the typed defaults and only the recorded messages are
                // kept for the success check.
                oUi.Answer = f => DialogResult.Cancel;
                var oForm = new frmPartMaster(ref roTools);
                oForm.Show();
                Ui.Pump();
                var oGenealogy = Ui.Field<DevExpress.XtraTreeList.TreeList>(oForm, "xtlGenealogy");
                // Focuses the genealogy node with GENO_KEY 9; later facts read GENO_KEY back as
                // "9" for parts made here. The Pump after it lets the form load the property rows
                // of that node before they are edited.
                oGenealogy.FocusedNode = oGenealogy.FindNodeByFieldValue("GENO_KEY", 9);
                Ui.Pump();
                DataTable oProperties = Ui.Field<DataSet>(oForm, "oDsPartpropCommon").Tables[0];
                // The property table holds rows for more than one view, so each write below is
                // narrowed to the view the form shows, taken from iCurrentViewID and iViewType.
                // Select(...)[0] throws IndexOutOfRangeException if that view has no such row.
                string sView = " AND VIEW_ID = " + Ui.Field<int>(oForm, "iCurrentViewID") + " AND VIEW_TYPE = " + Ui.Field<int>(oForm, "iViewType");
                oProperties.Select("FIELD_NAME = 'PART_NO'" + sView)[0]["DEFAULT_VALUE"] = rsPartNo;
                // The description is always "Part " plus the number, which several facts read
                // back, e.g. a search result or a copy made from this part.
                oProperties.Select("FIELD_NAME = 'PART_DESC'" + sView)[0]["DEFAULT_VALUE"] = "Part " + rsPartNo;
                oProperties.Select("FIELD_NAME = 'CHAR_MATERIAL'" + sView)[0]["DEFAULT_VALUE"] = rsMaterial;
                // Saves as the user does, then pumps so the success message is recorded. The
                // assertion lists every recorded message joined by " | " when none contains
                // "created successfully".
                oForm.Save(true);
                Ui.Pump();
                Assert.True(oUi.Messages.Any(m => m.Contains("created successfully")), string.Join(" | ", oUi.Messages));
            }
            // The lookup runs after the Ui scope is disposed. It reads PART_ID by the unique part
            // number; int.Parse throws if the value read back is not a number.
            string sPartId = string.Empty, sErr = string.Empty;
            roTools.GetFieldValue("PART_ID", "PART_MASTER", "PART_NO = '" + rsPartNo + "'", ref sPartId, ref sErr);
            return int.Parse(sPartId);
        }

        /// <summary>Opens Part Search as the shell does.</summary>
        private static frmPartSearch OpenSearch(Tools roTools)
        {
            var oForm = new frmPartSearch(ref roTools);
            oForm.Show();
            Ui.Pump();
            return oForm;
        }

        /// <summary>
        /// Finds an instance method by name, public or not, and invokes it. The
        /// TargetInvocationException that reflection wraps around a thrown exception is unwrapped,
        /// so the fact sees the form's own exception type. An unknown name leaves oMethod null and
        /// Invoke then throws NullReferenceException.
        /// </summary>
        private static object Call(object roOwner, string rsMethod, params object[] raArgs)
        {
            MethodInfo oMethod = roOwner.GetType().GetMethod(rsMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            try { return oMethod.Invoke(roOwner, raArgs); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        private static void Click(object roForm, string rsHandler)
        {
            // Handlers receive a null sender and EventArgs.Empty, so this suits only handlers that
            // do not read their sender.
            Call(roForm, rsHandler, null, EventArgs.Empty);
        }

        /// <summary>Sets a search criterion as the user types it into the criteria grid.</summary>
        private static void Criterion(frmPartSearch roForm, string rsField, string rsValue)
        {
            // Criterion rows are keyed by FIELD. The value goes straight into the bound table, not
            // through the grid editor; an unknown field throws on [0].
            Ui.Field<DataSet>(roForm, "oDsLocal").Tables[0].Select("FIELD = '" + rsField + "'")[0]["VALUE"] = rsValue;
        }

        /// <summary>Presses Enter in the part number criterion (or the Search button), then waits for the search thread to show its results.</summary>
        private static void Search(frmPartSearch roForm, bool rbButton = false)
        {
            // Enter in the part number editor and the Search button are the two ways the form
            // starts a search; rbButton picks the button handler.
            if (rbButton) Click(roForm, "tsbtnSearch_Click");
            else Call(roForm, "riTxtEditPartNo_KeyDown", null, new KeyEventArgs(Keys.Return));
            // Pumps in 100 ms steps until newThrd is null or no longer alive, or 30 seconds pass.
            // The do-while pumps at least once even when no thread was started. The last Pump
            // handles messages still queued when the wait ends.
            DateTime dEnd = DateTime.Now.AddSeconds(30);
            do Ui.Pump(100);
            while (Ui.Field<Thread>(roForm, "newThrd") != null && Ui.Field<Thread>(roForm, "newThrd").IsAlive && DateTime.Now < dEnd);
            Ui.Pump();
        }

        private static string[] Found(frmPartSearch roForm)
        {
            DataTable oRows = Ui.Rows(Ui.Field<object>(roForm, "grdSR"));
            // Ui.Rows returning null gives an empty array. Otherwise the PART_NO values are sorted
            // with the default string comparer, so facts compare them against arrays written in
            // order, e.g. "-1" before "-2".
            return oRows == null ? new string[0] : oRows.Rows.Cast<DataRow>().Select(r => r["PART_NO"].ToString()).OrderBy(s => s).ToArray();
        }

        /// <summary>Opens the in-place editor of a criterion and clicks its button, as the user does.</summary>
        private static void PressCriterionButton(frmPartSearch roForm, string rsField, string rsEditor)
        {
            var oView = Ui.Field<GridView>(roForm, "gridView1");
            // Focuses the first row whose FIELD matches (First throws InvalidOperationException if
            // there is none) and the gcValue column, so the editor opened next is the value cell
            // of that criterion.
            oView.FocusedRowHandle = Enumerable.Range(0, oView.RowCount).First(h => oView.GetDataRow(h)["FIELD"].ToString() == rsField);
            oView.FocusedColumn = Ui.Field<DevExpress.XtraGrid.Columns.GridColumn>(roForm, "gcValue");
            // ShowEditor is reached by reflection with the row handle, the column and false. The
            // active editor it opens is then passed to RaiseButtonClick with the first button of
            // the named repository item, as a click on that button would be.
            Call(oView, "ShowEditor", oView.FocusedRowHandle, oView.FocusedColumn, false);
            var oItem = Ui.Field<DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit>(roForm, rsEditor);
            Call(oItem, "RaiseButtonClick", oView.ActiveEditor, oItem.Buttons[0]);
            // The pump lets the lookup form raised by the button be answered and its pick written
            // into the criterion before the caller reads it.
            Ui.Pump();
        }

        /// <summary>Picks the genealogy node whose text starts with the level code in the tree picker.</summary>
        private static DialogResult? PickNode(Form roForm, string rsLevelCode)
        {
            // Looks only at the form's direct controls. A form without a TreeView there gets null
            // instead of a result, which lets Answer callbacks use PickNode as their fallback for
            // every form.
            TreeView oTree = roForm.Controls.OfType<TreeView>().FirstOrDefault();
            if (oTree == null) return null;
            // Matches on the level code plus a space. With "MECH", a node text beginning "MECH "
            // matches and one beginning "MECHX" does not. First throws if no node anywhere in the
            // tree matches.
            oTree.SelectedNode = Flatten(oTree.Nodes).First(n => n.Text.StartsWith(rsLevelCode + " "));
            return DialogResult.OK;
        }

        private static System.Collections.Generic.IEnumerable<TreeNode> Flatten(TreeNodeCollection roNodes)
        {
            // Walks depth first, yielding each node before its children, so every level of the
            // genealogy tree is searched, not just the roots.
            foreach (TreeNode oNode in roNodes)
            {
                yield return oNode;
                foreach (TreeNode oChild in Flatten(oNode.Nodes)) yield return oChild;
            }
        }

        /// <summary>Picks the row of a pick list (the search dialogs) that the predicate names, then presses OK.</summary>
        private static DialogResult? PickRow(Form roForm, Func<DataRow, bool> roWhich)
        {
            // Unlike PickNode, this searches every nested control, since the grid and the OK
            // button may sit inside panels. Either one missing returns null.
            DataGridView oGrid = All(roForm).OfType<DataGridView>().FirstOrDefault();
            Button oOk = All(roForm).OfType<Button>().FirstOrDefault(b => b.Text == "OK");
            if (oGrid == null || oOk == null) return null;
            // Each grid row is taken to be bound to a DataRowView. The first row the predicate
            // accepts becomes current through its first cell, and the OK click then returns that
            // row to the form that raised the list.
            oGrid.CurrentCell = oGrid.Rows.Cast<DataGridViewRow>().First(r => roWhich(((DataRowView)r.DataBoundItem).Row)).Cells[0];
            oOk.PerformClick();
            return DialogResult.OK;
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control roParent)
        {
            // Yields each child before that child's own descendants, recursing to any depth.
            foreach (Control oChild in roParent.Controls)
            {
                yield return oChild;
                foreach (Control oGrandChild in All(oChild)) yield return oGrandChild;
            }
        }

        private static string Value(frmPartSearch roForm, string rsField)
        {
            // Reads a criterion back as text. A DBNull value gives "", which is what the Clear
            // checks compare against.
            return Ui.Field<DataSet>(roForm, "oDsLocal").Tables[0].Select("FIELD = '" + rsField + "'")[0]["VALUE"].ToString();
        }

        /// <summary>Searches one part number and points at the result grid, as the mouse over it does (sControl).</summary>
        private static frmPartSearch SearchOne(Tools roTools, string rsPartNo)
        {
            // The criterion is PART_NO, which matches as a prefix. SearchOne with a prefix
            // therefore returns every part sharing it, as the genealogy fact relies on.
            frmPartSearch oForm = OpenSearch(roTools);
            Criterion(oForm, "PART_NO", rsPartNo);
            Search(oForm);
            // GetField with NonPublic finds the private field sControl only. Setting it to "GRID"
            // is the state a mouse over the result grid leaves behind before a menu command is
            // clicked.
            typeof(frmPartSearch).GetField("sControl", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(oForm, "GRID");
            return oForm;
        }

        private static string Requested(string rsRequest, params object[] raArgs)
        {
            // Builds the full expected message for a request, with the arguments joined by ", ".
            // Requested("RaisePartCR", 42, 0) gives the fixed prefix, "RaisePartCR(42, 0).", a
            // newline and the closing sentence; Requested("ShowHelp") gives "ShowHelp()".
            return "Requested of the product's other modules: " + rsRequest + "(" + string.Join(", ", raArgs) + ").\nThat module is not part of this project.";
        }

        /// <summary>Answers New Part opened from the search: types the new number and saves (other dialogs are cancelled).</summary>
        private static Func<Form, DialogResult?> SaveNewPartAs(string rsPartNo)
        {
            // bSaved lives in the closure, so it is shared by every call of the returned function.
            // Only the first New Part form it meets is filled and saved; later ones get null.
            bool bSaved = false;
            return f =>
            {
                var oNewPart = f as frmPartMaster;
                // Forms other than New Part are cancelled, except frmPartPasteOptions. That form
                // gets null so a wrapping callback, as in the Create Special fact, can handle it
                // first.
                if (oNewPart == null) return f is PartMasterUI.frmPartPasteOptions ? (DialogResult?)null : DialogResult.Cancel;
                if (bSaved) return null;
                bSaved = true;
                DataTable oProperties = Ui.Field<DataSet>(oNewPart, "oDsPartpropCommon").Tables[0];
                // Only PART_NO of the current view is overwritten. Every other property keeps the
                // value New Part was opened with, which the copy facts then read back.
                oProperties.Select("FIELD_NAME = 'PART_NO' AND VIEW_ID = " + Ui.Field<int>(oNewPart, "iCurrentViewID") + " AND VIEW_TYPE = " + Ui.Field<int>(oNewPart, "iViewType"))[0]["DEFAULT_VALUE"] = rsPartNo;
                // Save is queued with BeginInvoke so it runs from the message loop after the
                // callback returns, once the New Part form is up. It is not run inside the call
                // that is showing that form.
                oNewPart.BeginInvoke((Action)(() => oNewPart.Save(true)));
                return null;
            };
        }

        /// <summary>
        /// Reads one PART_MASTER column as text for a part number. Facts compare it with strings
        /// such as "9" for GENO_KEY.
        /// </summary>
        private static string PartField(Tools roTools, string rsField, string rsPartNo)
        {
            string sValue = string.Empty, sErr = string.Empty;
            roTools.GetFieldValue(rsField, "PART_MASTER", "PART_NO = '" + rsPartNo + "'", ref sValue, ref sErr);
            return sValue;
        }

        #endregion

        [Fact]
        public void SearchByPartNumberPrefixAndByCustomPropertyListsTheMatchingNewParts()
        {
            Tools oTools = Session.SignIn();
            string sPrefix = Unique("PS"), sSteel = Unique("STEEL");
            // Each part gets its own unique material, so the custom property search below can
            // single out the first part by its material alone.
            NewPart(oTools, sPrefix + "-1", sSteel);
            NewPart(oTools, sPrefix + "-2", Unique("BRASS"));
            using (var oUi = new Ui())
            {
                // The only form this fact expects is the genealogy tree picker opened by the
                // GENO_KEY criterion button; MECH is chosen there.
                oUi.Answer = f => PickNode(f, "MECH");
                frmPartSearch oForm = OpenSearch(oTools);
                Criterion(oForm, "PART_NO", sPrefix);
                Search(oForm);
                // The prefix alone matches both parts, and the tree view holds one node for each
                // of them.
                Assert.Equal(new[] { sPrefix + "-1", sPrefix + "-2" }, Found(oForm));
                Assert.Equal("2 Part(s) found", Ui.Field<Label>(oForm, "lblMessage").Text);
                Assert.Equal(2, Ui.Field<DevExpress.XtraTreeList.TreeList>(oForm, "xtlSR").Nodes.Count);

                // Clear drops the prefix, so the second search is narrowed only by the picked
                // genealogy and the MATERIAL value. That value is unique to the first part.
                Click(oForm, "tsbtnClear_Click");
                PressCriterionButton(oForm, "GENO_KEY", "riBtnEditGenoKey");
                DataTable oCustom = Ui.Field<DataSet>(oForm, "oDsCustomProperties").Tables[0];
                oCustom.Select("CHAR_NAME = 'MATERIAL'")[0]["CHAR_VALUE"] = sSteel;
                Search(oForm);
                Assert.Equal(new[] { sPrefix + "-1" }, Found(oForm));
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
        }

        [Fact]
        public void CriteriaLookupsWriteThePickedValuesIntoTheCriteria()
        {
            Tools oTools = Session.SignIn();
            string sDocNo = Unique("DOC");
            // Inserts a drawing whose DOC_NO is unique, so the document lookup below has exactly
            // one row to pick.
            Session.Execute(oTools, "INSERT INTO DOC_INFO (DOC_NO, SHEET_NO, DOC_DESCRIPTION, GENO_KEY) VALUES ('" + sDocNo + "', '1', 'Lookup drawing', 51)");
            var oShell = new PartMasterApp.frmShell(oTools);
            using (var oUi = new Ui())
            {
                // One callback answers all five lookup forms and tells them apart by the columns
                // of the bound table: LOGIN_NAME, UOM, VENDOR_NAME, SOURCE_NAME, and otherwise
                // DOC_NO. A table with none of these throws in the last test.
                oUi.Answer = f => PickRow(f, r => r.Table.Columns.Contains("LOGIN_NAME") ? r["LOGIN_NAME"].ToString() == "clerk"
                    : r.Table.Columns.Contains("UOM") ? r["UOM"].ToString() == "Kilogram"
                    : r.Table.Columns.Contains("VENDOR_NAME") ? r["VENDOR_NAME"].ToString() == "Acme Supplies"
                    : r.Table.Columns.Contains("SOURCE_NAME") ? r["SOURCE_NAME"].ToString() == "Bought out"
                    : r["DOC_NO"].ToString() == sDocNo);
                frmPartSearch oForm = OpenSearch(oTools);
                PressCriterionButton(oForm, "CREATED_BY", "riBtnEditCreatedBy");
                PressCriterionButton(oForm, "UOM", "riBtnEditUOM");
                PressCriterionButton(oForm, "VENDOR_NAME", "riBtnEditVendor");
                PressCriterionButton(oForm, "SOURCE_NAME", "riBtnEditSource");
                PressCriterionButton(oForm, "LINK_DOC_NO", "ribLinkDocNo");
                // Each pick must land in its own criterion, read back in the same order the
                // buttons were pressed.
                Assert.Equal(new[] { "clerk", "Kilogram", "Acme Supplies", "Bought out", sDocNo },
                    new[] { "CREATED_BY", "UOM", "VENDOR_NAME", "SOURCE_NAME", "LINK_DOC_NO" }.Select(f => Value(oForm, f)).ToArray());
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
            oShell.Dispose();
        }

        [Fact]
        public void SavedSearchReopensWithItsCriteria()
        {
            Tools oTools = Session.SignIn();
            string sName = Unique("Saved "), sPartNo = Unique("PSAVE");
            NewPart(oTools, sPartNo);
            using (var oUi = new Ui())
            {
                // Answers only the "Save Search" form that holds a ComboBox: it types the name and
                // presses Save. Any other form gets null.
                oUi.Answer = f =>
                {
                    ComboBox oName = All(f).OfType<ComboBox>().FirstOrDefault();
                    if (f.Text != "Save Search" || oName == null) return null;
                    oName.Text = sName;
                    All(f).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                    return DialogResult.OK;
                };
                frmPartSearch oForm = OpenSearch(oTools);
                Criterion(oForm, "PART_STATUS", "Work In Progress");
                var oView = Ui.Field<GridView>(oForm, "gridView1");
                oView.FocusedColumn = Ui.Field<DevExpress.XtraGrid.Columns.GridColumn>(oForm, "gcValue");
                // Opens the editor on row handle 0 and types the part number into it, leaving the
                // value only in the open editor when Save Search is clicked. The check after
                // reopening reads it back under PART_NO.
                Call(oView, "ShowEditor", 0, oView.FocusedColumn, false);
                oView.ActiveEditor.Text = sPartNo;
                Click(oForm, "tsbtnSaveSearch_Click");
                oForm.Close();

                oForm = OpenSearch(oTools);
                var oSearches = Ui.Field<ToolStripComboBox>(oForm, "cboSearches");
                // Saved searches are listed as the name followed by a space and more text, so the
                // entry is found by that prefix.
                oSearches.SelectedIndex = oSearches.Items.Cast<string>().ToList().FindIndex(s => s.StartsWith(sName + " "));
                Ui.Pump();
                Assert.Equal(new[] { sPartNo, "Work In Progress" }, new[] { Value(oForm, "PART_NO"), Value(oForm, "PART_STATUS") });
                // The reopened criteria are run through the Search button rather than Enter.
                Search(oForm, true);
                Assert.Equal(new[] { sPartNo }, Found(oForm));

                Click(oForm, "tsbtnClear_Click");
                Assert.Equal("", Value(oForm, "PART_NO"));
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
        }

        [Fact]
        public void ViewsShowCustomCharacteristicsTheTreeAndPlantAttributes()
        {
            Tools oTools = Session.SignIn();
            string sPartNo = Unique("PSV"), sMaterial = Unique("ALU");
            NewPart(oTools, sPartNo, sMaterial);
            using (var oUi = new Ui())
            {
                frmPartSearch oForm = OpenSearch(oTools);
                Criterion(oForm, "PART_NO", sPartNo);
                // A characteristic of a second table still joins its values once.
                Session.Execute(oTools, "UPDATE custom_char_mstr SET table_id = 2 WHERE field_name = 'CHAR_MATERIAL'");
                // The finally puts table_id back even when the advanced search throws, so later
                // facts see CHAR_MATERIAL in its usual table.
                try { Click(oForm, "tsAdvancedSearch_Click"); Search(oForm); }
                finally { Session.Execute(oTools, "UPDATE custom_char_mstr SET table_id = 1 WHERE field_name = 'CHAR_MATERIAL'"); }
                var oGrid = Ui.Field<GridView>(oForm, "gridViewSR");
                // The advanced search adds a column for the characteristic, captioned with its
                // characteristic name and holding the part's value.
                Assert.Equal("MATERIAL", oGrid.Columns["CHAR_MATERIAL"].Caption);
                Assert.Equal(sMaterial, oGrid.GetDataRow(0)["CHAR_MATERIAL"]);

                // Unchecking the custom view swaps the grid for the xtlSR tree, which holds the
                // same part.
                Ui.Field<CheckBox>(oForm, "chkShowCustomView").Checked = false;
                var oTree = Ui.Field<DevExpress.XtraTreeList.TreeList>(oForm, "xtlSR");
                Assert.True(oTree.Visible && !Ui.Field<Control>(oForm, "grdSR").Visible);
                Assert.Equal(sPartNo, oTree.Nodes[0]["PART_NO"]);

                // Plant attributes add a ROHS column to both views. Going back to the normal
                // search removes the custom characteristic column from the grid.
                Ui.Field<CheckBox>(oForm, "chkIncludePlantAttrib").Checked = true;
                Assert.Equal("RoHS", oTree.Columns["ROHS"].Caption);
                Assert.NotNull(oGrid.Columns["ROHS"]);
                Click(oForm, "tsNormalSearch_Click");
                Assert.Null(oGrid.Columns["CHAR_MATERIAL"]);
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
        }

        [Fact]
        public void PickerModeHandsTheChosenPartBackToTheCaller()
        {
            Tools oTools = Session.SignIn();
            string sPrefix = Unique("PSP");
            NewPart(oTools, sPrefix + "-1");
            NewPart(oTools, sPrefix + "-2");
            using (var oUi = new Ui())
            {
                bool bPicked = false;
                // Only the first frmPartSearch is driven. Its work is queued with BeginInvoke, so
                // it runs while the picker is shown from frmRelatedParts, and Search can pump from
                // inside it.
                oUi.Answer = f =>
                {
                    var oPicker = f as frmPartSearch;
                    if (oPicker == null || bPicked) return null;
                    bPicked = true;
                    oPicker.BeginInvoke((Action)(() =>
                    {
                        Assert.True(Ui.Field<ToolStripButton>(oPicker, "btnSelect").Visible);
                        Criterion(oPicker, "PART_NO", sPrefix);
                        Search(oPicker);
                        // Row handle 1 is the second result, which holds the "-2" part that the
                        // caller is then expected to receive.
                        Ui.Field<GridView>(oPicker, "gridViewSR").FocusedRowHandle = 1;
                        Click(oPicker, "btnSelect_Click");
                    }));
                    return null;
                };
                var oCaller = new frmRelatedParts(ref oTools, 1, string.Empty);
                oCaller.Show();
                // cmdSelect opens Part Search in picker mode, where btnSelect is visible. After
                // the picked part is returned, the caller's result table holds only that part.
                Click(oCaller, "cmdSelect_Click");
                Assert.True(bPicked);
                Assert.Equal(new object[] { sPrefix + "-2" }, oCaller.PropDsSearchResults.Tables[0].Rows.Cast<DataRow>().Select(r => r["PART_NO"]).ToArray());
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
            }
        }

        [Fact]
        public void DoubleClickOpensThePartDetails()
        {
            Tools oTools = Session.SignIn();
            string sPrefix = Unique("PSD"), sPartNo = sPrefix + "-2";
            NewPart(oTools, sPrefix + "-1");
            NewPart(oTools, sPartNo);
            using (var oUi = new Ui())
            {
                frmPartSearch oForm = OpenSearch(oTools);
                Criterion(oForm, "PART_NO", sPrefix);
                Search(oForm);
                var oView = Ui.Field<GridView>(oForm, "gridViewSR");
                // The row is found by part number, not by position, so the grid's sort order does
                // not matter.
                oView.FocusedRowHandle = Enumerable.Range(0, oView.RowCount).First(h => oView.GetDataRow(h)["PART_NO"].ToString() == sPartNo);
                Click(oForm, "grdSR_DoubleClick");
                Ui.Pump();
                // The details form is found among the open forms by its title, "Part-" plus the
                // part number.
                Form oDetails = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is frmPartDetails && f.Text == "Part-" + sPartNo);
                Assert.NotNull(oDetails);
                DataTable oProperties = Ui.Rows(Ui.Field<object>(oDetails, "grdPartProperties"));
                Assert.Equal("Part " + sPartNo, oProperties.Select("FIELD_NAME = 'PART_DESC'")[0]["VALUE"]);
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                oDetails.Close();
                oForm.Close();
            }
        }

        [Fact]
        public void ExportWritesTheChosenColumnsToAnExcelFile()
        {
            Tools oTools = Session.SignIn();
            string sPartNo = Unique("PSX"), sFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), sPartNo + ".xlsx");
            NewPart(oTools, sPartNo);
            using (var oUi = new Ui())
            {
                bool bChosen = false;
                // One callback serves two forms. The column chooser is handled once: every column
                // is cleared, PART_NO and PART_DESC are checked, and OK is queued. Any form with a
                // ComboBox showing the default "PartSearchResults.xlsx" is treated as the save
                // dialog, which gets the temp path and Save.
                oUi.Answer = f =>
                {
                    if (f is PartMasterUI.frmPartTemplateColumnChooser && !bChosen)
                    {
                        bChosen = true;
                        Ui.Field<Button>(f, "btnClearAll").PerformClick();
                        foreach (DataRow oRow in Ui.Field<DataTable>(f, "oDtColumns").Select("PART_FIELD_NAME IN ('PART_NO', 'PART_DESC')")) oRow["CHECKED"] = true;
                        f.BeginInvoke((Action)(() => Ui.Field<Button>(f, "btnOk").PerformClick()));
                    }
                    ComboBox oFileName = All(f).OfType<ComboBox>().FirstOrDefault(c => c.Text == "PartSearchResults.xlsx");
                    if (oFileName == null) return null;
                    oFileName.Text = sFile;
                    All(f).OfType<Button>().First(c => c.Text == "Save").PerformClick();
                    return null;
                };
                frmPartSearch oForm = OpenSearch(oTools);
                Criterion(oForm, "PART_NO", sPartNo);
                Search(oForm);
                Click(oForm, "tsmExport_Click");
                // The export must end with exactly one message, the success text.
                Assert.Equal(new[] { "Data saved to the Excel file successfully." }, oUi.Messages);
                using (var oStream = System.IO.File.OpenRead(sFile))
                {
                    // A saved default selection of the chooser may set the order; the columns are the chosen ones and Rev. (mandatory).
                    var oSheet = new NPOI.XSSF.UserModel.XSSFWorkbook(oStream).GetSheetAt(0);
                    // Maps each header in row 0 to the value in row 1 of the same column.
                    // ToDictionary throws if two headers repeat.
                    var oWritten = oSheet.GetRow(0).Cells.ToDictionary(c => c.StringCellValue, c => oSheet.GetRow(1).GetCell(c.ColumnIndex).StringCellValue);
                    Assert.Equal(new[] { "Description", "Part No.", "Rev." }, oWritten.Keys.OrderBy(k => k).ToArray());
                    Assert.Equal(new[] { "Part " + sPartNo, sPartNo, "A" }, new[] { oWritten["Description"], oWritten["Part No."], oWritten["Rev."] });
                    // Only one part matched, so the sheet has a header row and one data row.
                    Assert.Null(oSheet.GetRow(2));
                }
                // The file is deleted only after the using block has closed the stream that read
                // it.
                System.IO.File.Delete(sFile);
                oForm.Close();
            }
        }

        [Fact]
        public void ReviseRaisesTheChangeRequestOfAReleasedPartToTheShell()
        {
            Tools oTools = Session.SignIn();
            string sPartNo = Unique("PSR");
            int iPartId = NewPart(oTools, sPartNo);
            // PART_STATUS 2 is the status this fact revises from; a part left as created is
            // refused with the Released-only message in the last fact.
            Session.Execute(oTools, "UPDATE PART_MASTER SET PART_STATUS = 2 WHERE PART_ID = " + iPartId);
            // A shell is constructed before the menu command is clicked; the instance is not kept.
            new PartMasterApp.frmShell(oTools);
            using (var oUi = new Ui())
            {
                frmPartSearch oForm = SearchOne(oTools, sPartNo);
                Click(oForm, "tsmRevise_Click");
                // Revise produces one recorded request carrying the part id and 0.
                Assert.Equal(new[] { Requested("RaisePartCR", iPartId, 0) }, oUi.Messages);
                oForm.Close();
            }
        }

        [Fact]
        public void FastTrackReviseHandsTheReleasedPartToTheShellWhichRevisesIt()
        {
            Tools oTools = Session.SignIn();
            string sPartNo = Unique("PSF");
            int iPartId = NewPart(oTools, sPartNo);
            Session.Execute(oTools, "UPDATE PART_MASTER SET PART_STATUS = 2 WHERE PART_ID = " + iPartId);
            new PartMasterApp.frmShell(oTools);
            using (var oUi = new Ui())
            {
                frmPartSearch oForm = SearchOne(oTools, sPartNo);
                Click(oForm, "tsmFasttrack_Click");
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                string sRevNo = string.Empty, sErr = string.Empty;
                // Fast track changes the part's INT_REV_NO to 1, with no messages recorded.
                oTools.GetFieldValue("INT_REV_NO", "PART_MASTER", "PART_ID = " + iPartId, ref sRevNo, ref sErr);
                Assert.Equal("1", sRevNo);
                oForm.Close();
            }
        }

        [Fact]
        public void BomViewAndBomPropertiesAskTheShellForTheBomOfThePart()
        {
            Tools oTools = Session.SignIn();
            string sPartNo = Unique("PSB");
            int iPartId = NewPart(oTools, sPartNo);
            // A BOM header for the part makes BOM_EXISTS read "Yes". Its BOM_ID is read back to
            // check both requests.
            Session.Execute(oTools, "INSERT INTO BOM_HDR (BOM_CATEGORY_ID, PARENT_PART_ID, IS_VARIANT) VALUES (1, " + iPartId + ", 0)");
            string sBomId = string.Empty, sErr = string.Empty;
            oTools.GetFieldValue("BOM_ID", "BOM_HDR", "PARENT_PART_ID = " + iPartId, ref sBomId, ref sErr);
            new PartMasterApp.frmShell(oTools);
            using (var oUi = new Ui())
            {
                frmPartSearch oForm = SearchOne(oTools, sPartNo);
                Assert.Equal("Yes", Ui.Field<GridView>(oForm, "gridViewSR").GetDataRow(0)["BOM_EXISTS"]);
                Click(oForm, "tsmViewBOM_Click");
                Click(oForm, "tsmBOMProperties_Click");
                Assert.Equal(2, oUi.Messages.Count);
                // For View BOM only the start and the last two arguments are pinned: the BOM id,
                // then -1.
                Assert.StartsWith("Requested of the product's other modules: ShowBOMDetails(1, ", oUi.Messages[0]);
                Assert.Contains(", " + sBomId + ", -1)", oUi.Messages[0]);
                // BOM Properties sends the same request with 1, 0, the BOM id and 0.
                Assert.Equal(Requested("ShowBOMDetails", 1, 0, sBomId, 0), oUi.Messages[1]);
                oForm.Close();
            }
        }

        [Fact]
        public void ProcessStructureIsOfferedForCreationThenShownByTheShell()
        {
            Tools oTools = Session.SignIn();
            string sPartNo = Unique("PSS");
            int iPartId = NewPart(oTools, sPartNo);
            new PartMasterApp.frmShell(oTools);
            using (var oUi = new Ui())
            {
                // Message boxes are answered OK, which accepts the offer to create a process
                // structure when the part has none.
                oUi.MessageAnswer = DialogResult.OK;
                frmPartSearch oForm = SearchOne(oTools, sPartNo);
                Assert.Equal("No", Ui.Field<GridView>(oForm, "gridViewSR").GetDataRow(0)["PROCESS_EXISTS"]);
                Click(oForm, "tsmViewProcessStructure_Click");
                // The creation request carries the part id, number, description and "NOS".
                Assert.Equal(Requested("CreateProcessStructureFromPartSearch", iPartId, sPartNo, "Part " + sPartNo, "NOS"), oUi.Messages.Last());

                // Adding a process header and searching again refreshes PROCESS_EXISTS. The same
                // menu command then asks to view the structure instead of creating it.
                Session.Execute(oTools, "INSERT INTO PROCESS_HEADER (PART_ID) VALUES (" + iPartId + ")");
                Search(oForm);
                Click(oForm, "tsmViewProcessStructure_Click");
                Assert.Equal(Requested("ViewProcessStructureDetails", iPartId), oUi.Messages.Last());
                Assert.Equal(3, oUi.Messages.Count);
                oForm.Close();
            }
        }

        [Fact]
        public void CreateFromOpensNewPartWithTheSelectedPartsDetails()
        {
            Tools oTools = Session.SignIn();
            string sPartNo = Unique("PSC"), sCopy = Unique("PSC");
            NewPart(oTools, sPartNo, "Copper");
            using (var oUi = new Ui())
            {
                oUi.Answer = SaveNewPartAs(sCopy);
                frmPartSearch oForm = SearchOne(oTools, sPartNo);
                Click(oForm, "tsmCreateFrom_Click");
                // The copy takes its description and GENO_KEY 9 from the searched part. Only its
                // number was typed in New Part.
                Assert.Equal(new[] { "Part " + sPartNo, "9" }, new[] { PartField(oTools, "PART_DESC", sCopy), PartField(oTools, "GENO_KEY", sCopy) });
                Assert.Contains(oUi.Messages, m => m.Contains(sCopy) && m.Contains("created successfully"));
                oForm.Close();
            }
        }

        [Fact]
        public void CreateSpecialCopiesTheChosenSectionsIntoNewPart()
        {
            Tools oTools = Session.SignIn();
            string sPartNo = Unique("PSE"), sCopy = Unique("PSE");
            NewPart(oTools, sPartNo);
            using (var oUi = new Ui())
            {
                Func<Form, DialogResult?> oSave = SaveNewPartAs(sCopy);
                // The paste options form gets Basic Details and Genealogy checked and its OK
                // queued. Every other form goes to the SaveNewPartAs callback.
                oUi.Answer = f =>
                {
                    var oOptions = f as PartMasterUI.frmPartPasteOptions;
                    if (oOptions == null) return oSave(f);
                    Ui.Field<CheckBox>(oOptions, "chkBasicDetails").Checked = true;
                    Ui.Field<CheckBox>(oOptions, "chkGenealogy").Checked = true;
                    oOptions.BeginInvoke((Action)(() => Ui.Field<Button>(oOptions, "btnOk").PerformClick()));
                    return null;
                };
                frmPartSearch oForm = SearchOne(oTools, sPartNo);
                Click(oForm, "tsmCreateSpecial_Click");
                Assert.Equal("Part " + sPartNo, PartField(oTools, "PART_DESC", sCopy));
                oForm.Close();
            }
        }

        [Fact]
        public void ChangeGenealogyMovesTheSelectedPartsToTheChosenNode()
        {
            Tools oTools = Session.SignIn();
            string sPrefix = Unique("PSG");
            NewPart(oTools, sPrefix + "-1");
            NewPart(oTools, sPrefix + "-2");
            using (var oUi = new Ui())
            {
                bool bAnswered = false;
                string sTypedKey = null;
                oUi.Answer = f =>
                {
                    var oUpdate = f as PartMasterUI.frmUpdateGenealogy;
                    // Every form except the update dialog is taken to be the tree picker opened by
                    // Browse, and is answered with ELEC.
                    if (oUpdate == null) return PickNode(f, "ELEC");
                    // The queued steps run only once. Typing a path and pressing Save must change
                    // nothing, as sTypedKey still reads "9" and the "Please select a genealogy."
                    // message appears. Browse then picks ELEC, and the second Save moves the
                    // parts.
                    if (!bAnswered) oUpdate.BeginInvoke((Action)(() =>
                    {
                        Ui.Field<TextBox>(oUpdate, "txtPartGeneology").Text = "PARTS/ELEC";
                        Ui.Field<Button>(oUpdate, "btnSave").PerformClick();
                        sTypedKey = PartField(oTools, "GENO_KEY", sPrefix + "-1");
                        Ui.Field<Button>(oUpdate, "btnBrowse").PerformClick();
                        Ui.Field<Button>(oUpdate, "btnSave").PerformClick();
                    }));
                    bAnswered = true;
                    return null;
                };
                frmPartSearch oForm = SearchOne(oTools, sPrefix);
                // Both parts are selected in the tree view, so the update applies to the
                // selection, not just the focused row.
                Ui.Field<CheckBox>(oForm, "chkShowCustomView").Checked = false;
                var oTree = Ui.Field<DevExpress.XtraTreeList.TreeList>(oForm, "xtlSR");
                oTree.Nodes[0].Selected = true;
                oTree.Nodes[1].Selected = true;
                Click(oForm, "tsmUpdateGenealogy_Click");
                Assert.Equal(new[] { "10", "10" }, new[] { sPrefix + "-1", sPrefix + "-2" }.Select(p => PartField(oTools, "GENO_KEY", p)).ToArray());
                // The tree shows the new genealogy without a new search.
                Assert.Equal(new object[] { "PARTS/ELEC", "PARTS/ELEC" }, new[] { oTree.Nodes[0]["GENEALOGY_STRING"], oTree.Nodes[1]["GENEALOGY_STRING"] });
                Assert.Equal("9", sTypedKey);
                Assert.Equal(new[] { "Please select a genealogy.", "Genealogy updated successfully." }, oUi.Messages);
                oForm.Close();
            }
        }

        [Fact]
        public void ShiftDoubleClickOnCreatedByShowsTheUsersDetails()
        {
            Tools oTools = Session.SignIn();
            string sPartNo = Unique("PSU");
            int iPartId = NewPart(oTools, sPartNo);
            // Releasing the part as clerk gives the Released By column a second user to look up.
            Session.Execute(oTools, "UPDATE PART_MASTER SET PART_STATUS = 2, RELEASED_BY = 'clerk' WHERE PART_ID = " + iPartId);
            using (var oUi = new Ui())
            {
                Form oDetails = null;
                // Records whichever form is shown and answers OK, so each pass can check which
                // form appeared.
                oUi.Answer = f => { oDetails = f; return DialogResult.OK; };
                frmPartSearch oForm = SearchOne(oTools, sPartNo);
                var oGrid = Ui.Field<GridView>(oForm, "gridViewSR");
                // The creator's cell, then the releaser's.
                foreach (var oUser in new[] { Tuple.Create("gcCreatedBy", "Administrator"), Tuple.Create("gcReleasedBy", "Clerk") })
                {
                    oDetails = null;
                    var oColumn = Ui.Field<DevExpress.XtraGrid.Columns.GridColumn>(oForm, oUser.Item1);
                    // Moving the column to visible index 0 and pumping puts its cell at row 0,
                    // first column, before its bounds are read.
                    oColumn.VisibleIndex = 0;
                    Ui.Pump();
                    var oCell = new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo(oGrid).GetGridCellInfo(0, oColumn.AbsoluteIndex).Bounds;
                    // Mouse down 2 pixels inside the cell, Shift down, then a double click on the
                    // grid's inner DataGridView. The details form must list the user's name in
                    // column 1.
                    Call(oForm, "gridViewSR_MouseDown", oGrid, new MouseEventArgs(MouseButtons.Left, 1, oCell.X + 2, oCell.Y + 2, 0));
                    Call(oForm, "gridViewSR_KeyDown", oGrid, new KeyEventArgs(Keys.Shift | Keys.ShiftKey));
                    Call(Ui.Field<Control>(oForm, "grdSR").Controls.OfType<DataGridView>().Single(), "OnDoubleClick", EventArgs.Empty);
                    Assert.IsType<Utilities.frmBasicDetails>(oDetails);
                    Assert.Contains(All(oDetails).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>(), r => r.Cells[1].Value.ToString() == oUser.Item2);
                }
                // The releaser's cell of the tree view.
                oDetails = null;
                Ui.Field<CheckBox>(oForm, "chkShowCustomView").Checked = false;
                var oTree = Ui.Field<DevExpress.XtraTreeList.TreeList>(oForm, "xtlSR");
                // The tree column is moved to visible index 1. Its cell rectangle is taken from
                // the tree's inner DataGridView, and the click point is offset by that grid's
                // position inside the tree.
                Ui.Field<DevExpress.XtraTreeList.Columns.TreeListColumn>(oForm, "tlcReleasedBy").VisibleIndex = 1;
                oTree.FocusedNode = oTree.Nodes[0];
                Ui.Pump();
                DataGridView oRows = oTree.Controls.OfType<DataGridView>().Single();
                var oTreeCell = oRows.GetCellDisplayRectangle(1, 0, false);
                var oDoubleClick = new MouseEventArgs(MouseButtons.Left, 2, oRows.Left + oTreeCell.X + 2, oRows.Top + oTreeCell.Y + 2, 0);
                Call(oForm, "xtlSR_MouseDown", oTree, oDoubleClick);
                Call(oForm, "xtlSR_KeyDown", oTree, new KeyEventArgs(Keys.Shift | Keys.ShiftKey));
                Call(oForm, "xtlSR_MouseDoubleClick", oTree, oDoubleClick);
                Assert.IsType<Utilities.frmBasicDetails>(oDetails);
                Assert.Contains(All(oDetails).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>(), r => r.Cells[1].Value.ToString() == "Clerk");
                // With Shift held, the double click shows the user's details and opens no part
                // details form.
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Text == "Part-" + sPartNo);
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
        }

        [Fact]
        public void WindowButtonsHideRestoreAskForHelpAndClose()
        {
            Tools oTools = Session.SignIn();
            new PartMasterApp.frmShell(oTools);
            using (var oUi = new Ui())
            {
                frmPartSearch oForm = OpenSearch(oTools);
                // toolStripButton3 hides the form, Restore shows it in the Normal state, Help
                // sends ShowHelp and Close disposes the form.
                Click(oForm, "toolStripButton3_Click");
                Assert.False(oForm.Visible);
                Click(oForm, "tsnRestore_Click");
                Assert.True(oForm.Visible && oForm.WindowState == FormWindowState.Normal);
                Click(oForm, "tsbHelp_Click");
                Assert.Equal(new[] { Requested("ShowHelp") }, oUi.Messages);
                Click(oForm, "btnClose_Click");
                Assert.True(oForm.IsDisposed);
            }
        }

        [Fact]
        public void EachCriterionNarrowsTheSearchAsItsSqlSays()
        {
            Tools oTools = Session.SignIn();
            string sPartNo = Unique("PSQ");
            NewPart(oTools, sPartNo);
            // Invariant culture keeps the English month abbreviation in dd/MMM/yyyy on any
            // machine. A created-after date of tomorrow excludes a part made today.
            string sTomorrow = DateTime.Today.AddDays(1).ToString("dd/MMM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            using (var oUi = new Ui())
            {
                frmPartSearch oForm = OpenSearch(oTools);
                // Each call clears, keeps the part number and adds one criterion, so every pair
                // below shows a value that keeps the part and one that drops it.
                Func<string, string, int> Count = (rsField, rsValue) =>
                {
                    Click(oForm, "tsbtnClear_Click");
                    Criterion(oForm, "PART_NO", sPartNo);
                    Criterion(oForm, rsField, rsValue);
                    Search(oForm);
                    return Found(oForm).Length;
                };
                Assert.Equal(new[] { 1, 0 }, new[] { Count("PART_STATUS", "Work In Progress"), Count("PART_STATUS", "Released") });
                Assert.Equal(new[] { 1, 0 }, new[] { Count("CREATED_BY", "adm"), Count("CREATED_BY", "clerk") });
                Assert.Equal(new[] { 1, 0 }, new[] { Count("GENO_KEY", "PARTS/MECH"), Count("GENO_KEY", "PARTS/ELEC") });
                Assert.Equal(new[] { 1, 0 }, new[] { Count("UOM", "Numbers"), Count("UOM", "Kilogram") });
                Assert.Equal(new[] { 1, 0 }, new[] { Count("IS_WF_REQD", "1"), Count("IS_DESIGN_DRIVEN", "1") });
                Assert.Equal(new[] { 1, 0 }, new[] { Count("EXTENDED_STATUS", "Created"), Count("EXTENDED_STATUS", "Extended") });
                Assert.Equal(0, Count("CREATED_START", sTomorrow));
                // The personal folder chosen through its button (the part is not in it) narrows the search; Clear drops it, and the extended status above,
                // and so does emptying the criterion by hand.
                oUi.Answer = f => PickRow(f, r => r["FOLDER_NAME"].ToString() == "My parts");
                // Each call presses the folder button, answered "My parts", and searches with
                // whatever criteria remain.
                Func<int> InFolder = () =>
                {
                    PressCriterionButton(oForm, "PERSONAL_FOLDERS", "RITEBtnEditPersonalFolder");
                    Search(oForm);
                    return Found(oForm).Length;
                };
                Click(oForm, "tsbtnClear_Click");
                Criterion(oForm, "PART_NO", sPartNo);
                Func<int> Emptied = () =>
                {
                    Criterion(oForm, "PERSONAL_FOLDERS", "");
                    Search(oForm);
                    return Found(oForm).Length;
                };
                // The sequence gives 0 inside the folder, 1 after Count's Clear drops the folder,
                // 0 once the folder is picked again, and 1 after the folder criterion is emptied
                // by hand.
                Assert.Equal(new[] { 0, 1, 0, 1 }, new[] { InFolder(), Count("PART_STATUS", "Work In Progress"), InFolder(), Emptied() });
                // Every search that finds nothing records the same message, so Distinct leaves one
                // entry.
                Assert.Equal(new[] { "No parts found for the given search criteria." }, oUi.Messages.Distinct());
                oForm.Close();
            }
        }

        [Fact]
        public void CustomPropertyCriteriaBecomeAJoinOnTheLatestValuesAndAFilter()
        {
            Tools oTools = Session.SignIn();
            DataSet oChars = null;
            string sJoin = null, sFilter = null, sClasses = null, sErr = string.Empty;
            var oCustom = new CustomProperties.Custom(ref oTools);
            // GetCustomChar and GetSearchString return 1 on success. The 2 passed here reappears
            // as OBJECT_TYPE = 2 in the join.
            Assert.Equal(1, oCustom.GetCustomChar(9, 2, ref oChars, ref sErr));
            Assert.Equal(1, oCustom.GetSearchString(2, ref oChars, ref sJoin, ref sFilter, ref sClasses, ref sErr));
            // With no characteristic values set, both the join and the filter are empty.
            Assert.Equal(new[] { "", "" }, new[] { sJoin, sFilter });

            oChars.Tables[0].Select("FIELD_NAME = 'CHAR_MATERIAL'")[0]["CHAR_VALUE"] = "O'Brien steel";
            Assert.Equal(1, oCustom.GetSearchString(2, ref oChars, ref sJoin, ref sFilter, ref sClasses, ref sErr));
            // The apostrophe is doubled inside the SQL literal, and the trailing % makes it a
            // prefix match.
            Assert.Equal(" AND (CUS_SRCH.CHAR_MATERIAL LIKE 'O''Brien steel%') ", sFilter);
            Assert.Contains("INNER JOIN CUSTOM_OBJECT_CHAR_DETAILS CUS_SRCH ON CUS_SRCH.OBJECT_ID = PART_MASTER.PART_ID AND CUS_SRCH.OBJECT_TYPE = 2", sJoin);
            // The join keeps only each part's highest OBJECT_REV_NO, so older values of a
            // characteristic cannot match.
            Assert.Contains("CUS_SRCH.OBJECT_REV_NO = (SELECT MAX(CUS_REV.OBJECT_REV_NO)", sJoin);
            Assert.Equal("PART-PROPERTIES", sClasses);

            // A 51-character value makes the check return 0, with an error that names MATERIAL.
            oChars.Tables[0].Select("FIELD_NAME = 'CHAR_MATERIAL'")[0]["CHAR_VALUE"] = new string('x', 51);
            var oCheck = new CustomProperties.Functions(ref oTools);
            Assert.Equal(0, oCheck.ValidateCustomPropertiesForSearch(ref oChars, ref sErr));
            Assert.Contains("MATERIAL", sErr);
        }

        [Fact]
        public void ASharedSavedSearchOfAnotherUserIsListedAndReopensWithItsCustomValue()
        {
            Tools oClerk = Session.SignIn("clerk"), oTools = Session.SignIn();
            string sShared = Unique("Shared "), sPrivate = Unique("Private "), sMaterial = Unique("ZINC");
            using (var oUi = new Ui())
            {
                // bShare selects the name and the share checkbox for each save. Forms other than
                // Save Search go to the tree picker and get MECH.
                bool bShare = true;
                oUi.Answer = f =>
                {
                    ComboBox oName = All(f).OfType<ComboBox>().FirstOrDefault();
                    if (f.Text != "Save Search" || oName == null) return PickNode(f, "MECH");
                    oName.Text = bShare ? sShared : sPrivate;
                    All(f).OfType<CheckBox>().Single().Checked = bShare;
                    All(f).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                    return DialogResult.OK;
                };
                frmPartSearch oForm = OpenSearch(oClerk);
                PressCriterionButton(oForm, "GENO_KEY", "riBtnEditGenoKey");
                Ui.Field<DataSet>(oForm, "oDsCustomProperties").Tables[0].Select("CHAR_NAME = 'MATERIAL'")[0]["CHAR_VALUE"] = sMaterial;
                // The same criteria are saved twice by clerk: first shared, then private.
                Click(oForm, "tsbtnSaveSearch_Click");
                bShare = false;
                Click(oForm, "tsbtnSaveSearch_Click");
                oForm.Close();

                oForm = OpenSearch(oTools);
                var oSearches = Ui.Field<ToolStripComboBox>(oForm, "cboSearches").Items.Cast<string>().ToList();
                // The other user sees the shared search, listed with a trailing "C", but not the
                // private one.
                Assert.Contains(oSearches, s => s.StartsWith(sShared + " ") && s.EndsWith("C"));
                Assert.DoesNotContain(oSearches, s => s.StartsWith(sPrivate + " "));
                Ui.Field<ToolStripComboBox>(oForm, "cboSearches").SelectedIndex = oSearches.FindIndex(s => s.StartsWith(sShared + " "));
                Ui.Pump();
                // Reopening the shared search restores both the genealogy criterion and the custom
                // MATERIAL value.
                Assert.Equal("PARTS/MECH", Value(oForm, "GENO_KEY"));
                Assert.Equal(sMaterial, Ui.Field<DataSet>(oForm, "oDsCustomProperties").Tables[0].Select("CHAR_NAME = 'MATERIAL'")[0]["CHAR_VALUE"]);
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
        }

        [Fact]
        public void MistakesTheSearchChecksShowItsOwnMessages()
        {
            Tools oTools = Session.SignIn(), oClerk = Session.SignIn("clerk");
            string sPartNo = Unique("PSM");
            NewPart(oTools, sPartNo);
            using (var oUi = new Ui())
            {
                frmPartSearch oForm = SearchOne(oTools, sPartNo);
                // Revise on a part that is not released, View BOM on a part without a BOM, and an
                // End of Life of 01/01/1700 each record their own message, in that order.
                Click(oForm, "tsmRevise_Click");
                Click(oForm, "tsmViewBOM_Click");
                Criterion(oForm, "END_OF_LIFE", "01/01/1700");
                Search(oForm);
                Assert.Equal(new[] { "Only a part in Released status can be revised.", "Failed to view BOM, selected part is not a BOM. Please select another part and try again.",
                    "Please enter a valid End of Life date." }, oUi.Messages);
                oForm.Close();

                oUi.Messages.Clear();
                // Signed in as clerk, the genealogy update is refused with a permission message,
                // and the part stays at GENO_KEY 9.
                oForm = SearchOne(oClerk, sPartNo);
                Click(oForm, "tsmUpdateGenealogy_Click");
                Assert.Equal(new[] { "You do not have permission to update the following part(s): PARTS/MECH" }, oUi.Messages);
                Assert.Equal("9", PartField(oTools, "GENO_KEY", sPartNo));
                oForm.Close();
            }
        }
    }
}
