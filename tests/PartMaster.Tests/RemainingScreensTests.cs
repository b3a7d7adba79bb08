/*
 * Drives screens of the part module end to end against a live database. Each test signs in, runs
 * WinForms handlers found by reflection, and then reads the effect back with SQL through Tools.
 * Dialogs that open during a step go to the Answer callback of a Ui scope. Each test gives it a
 * lambda that handles the forms it cares about and returns null or a fixed result for the rest.
 * Once queues multi-step work on a dialog so that nested dialogs can be answered in turn. Where a
 * test changes shared settings or column selections, a finally block puts them back or deletes
 * them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Shared;
using Xunit;

namespace PartMaster.Tests
{
    /// <summary>
    /// Run apart from the other tests: the part settings and the default column selections the tests
    /// set hold for every user (New Part, the column chooser of the export and of the import template).
    /// </summary>
    [CollectionDefinition("RemainingScreens", DisableParallelization = true)]
    public class RemainingScreensCollection
    {
    }

    /// <summary>
    /// The screens nothing in the module opened itself, as the program joins them: the part settings
    /// (shell), the saved column selections (column chooser), the related part picker and the
    /// document relation (Part Details).
    /// </summary>
    [Collection("RemainingScreens")]
    public class RemainingScreensTests
    {
        #region Helpers

        private static string Unique(string rsPrefix)
        {
            // Appends the first eight hex digits of a new GUID, upper-cased, to the prefix.
            // Unique("SEL") gives eleven characters, SEL plus eight of 0-9 and A-F, so names from
            // different runs are very unlikely to collide in the shared database.
            return rsPrefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
        }

        /// <summary>A part in work under PARTS/MECH, made as New Part saves it; its PART_ID.</summary>
        private static int NewPart(Tools roTools, string rsPartNo)
        {
            // Every column is added without a type, so each is a string column and the numbers in
            // the row are stored as text, e.g. 9 as "9".
            var oDs = new DataSet();
            DataTable oDt = oDs.Tables.Add("PartDetails");
            foreach (string sColumn in new[] { "PART_NO", "PART_DESC", "GENO_KEY", "REV_SERIES_ID", "UOM", "PART_TYPE_CODE", "IS_APPROVAL_REQD", "IS_WF_REQD" })
                oDt.Columns.Add(sColumn);
            oDt.Rows.Add(rsPartNo, "Part " + rsPartNo, 9, 1, "NOS", "STD", 0, 0);
            // Create reports through the ref arguments; a return code other than SUCCESS fails the
            // test before any id is returned.
            int iPartId = -1, iStatus = -1;
            string sErr = string.Empty;
            Assert.Equal(WBizLogics.CEnum.ReturnCodes.SUCCESS, new WBizLogics.CPartMaster().Create(ref oDs, ref iPartId, ref iStatus, ref sErr, roTools));
            return iPartId;
        }

        private static string Value(Tools roTools, string rsSql)
        {
            string sValue = string.Empty, sErr = string.Empty;
            // GetSingleValue returns 1 when it read a value; any other code fails the test with
            // the text it put in sErr, so a bad query shows its database error.
            Assert.True(roTools.GetSingleValue(rsSql, ref sValue, ref sErr) == 1, sErr);
            return sValue;
        }

        /// <summary>Runs a handler (or method) of a form as its control would.</summary>
        private static object Call(object roOwner, string rsMethod, params object[] raArgs)
        {
            // NonPublic lets private handlers be found as well as public ones. A name that matches
            // no method leaves oMethod null, so Invoke throws NullReferenceException; a name with
            // several overloads makes GetMethod throw AmbiguousMatchException.
            MethodInfo oMethod = roOwner.GetType().GetMethod(rsMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            // Invoke wraps whatever the handler throws in TargetInvocationException; rethrowing
            // the inner exception lets an assertion or database error surface as itself.
            try { return oMethod.Invoke(roOwner, raArgs); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        private static void Click(object roForm, string rsHandler)
        {
            // Handlers have the (sender, EventArgs) shape; the sender is passed as null. Ui.Pump
            // runs before the test goes on, so work the handler queued gets its turn.
            Call(roForm, rsHandler, null, EventArgs.Empty);
            Ui.Pump();
        }

        private static T Find<T>(Control roParent, string rsName) where T : Control
        {
            // Searches all descendants. With no match the [0] index throws
            // IndexOutOfRangeException, and with several matches the first found is used.
            return (T)roParent.Controls.Find(rsName, true)[0];
        }

        /// <summary>Runs the steps on a dialog once, after the answering tick: they may open dialogs of their own, which the next ticks answer.</summary>
        private static DialogResult? Once(HashSet<Form> roDone, Form roForm, Action roSteps)
        {
            // HashSet.Add is false for a form already in the set, so however often the callback
            // sees the same dialog, its steps are queued only once. BeginInvoke runs them later on
            // the form's thread instead of inside the callback, and the returned null gives the
            // dialog no result of its own.
            if (roDone.Add(roForm)) roForm.BeginInvoke(roSteps);
            return null;
        }

        /// <summary>Opens Part Details as Part Search does.</summary>
        private static frmPartDetails OpenDetails(Tools roTools, int riPartId)
        {
            var oForm = new frmPartDetails(riPartId, ref roTools);
            // Show, not ShowDialog, keeps the test in control; pumping lets whatever the form
            // queued while loading run.
            oForm.Show();
            Ui.Pump();
            return oForm;
        }

        /// <summary>Picks the row of a pick list that the predicate names and presses OK.</summary>
        private static DialogResult? PickRow(Form roForm, Func<DataRow, bool> roWhich)
        {
            // Returns null when the form has no grid or no button captioned OK, leaving other
            // dialogs alone. Only the first grid and the first OK button in depth-first order are
            // used.
            DataGridView oGrid = All(roForm).OfType<DataGridView>().FirstOrDefault();
            Button oOk = All(roForm).OfType<Button>().FirstOrDefault(b => b.Text == "OK");
            if (oGrid == null || oOk == null) return null;
            // Grid rows must be bound to DataRowView items, that is to a DataTable or DataView.
            // First throws InvalidOperationException when no row satisfies the predicate, so a
            // missing row fails loudly. Setting CurrentCell to the row's first cell makes that row
            // current.
            oGrid.CurrentCell = oGrid.Rows.Cast<DataGridViewRow>().First(r => roWhich(((DataRowView)r.DataBoundItem).Row)).Cells[0];
            oOk.PerformClick();
            return DialogResult.OK;
        }

        private static IEnumerable<Control> All(Control roParent)
        {
            // Pre-order depth-first walk: each control is yielded before its own children, with a
            // nested iterator for each level.
            foreach (Control oChild in roParent.Controls)
            {
                yield return oChild;
                foreach (Control oGrandChild in All(oChild)) yield return oGrandChild;
            }
        }

        /// <summary>The column chooser as Part Search opens it for an export (CalledFrom 0), shown.</summary>
        private static PartMasterUI.frmPartTemplateColumnChooser OpenChooser(Tools roTools)
        {
            // PART_COLUMN_NAME and PART_FIELD_NAME are strings; CHECKED and IS_MANDATORY are ints.
            // None start checked, and only Rev. (USER_REV_NO) is mandatory.
            var oColumns = new DataSet();
            DataTable oDt = oColumns.Tables.Add("COLUMNS");
            foreach (string sColumn in new[] { "PART_COLUMN_NAME", "PART_FIELD_NAME" }) oDt.Columns.Add(sColumn, typeof(string));
            foreach (string sColumn in new[] { "CHECKED", "IS_MANDATORY" }) oDt.Columns.Add(sColumn, typeof(int));
            oDt.Rows.Add("Part No.", "PART_NO", 0, 0);
            oDt.Rows.Add("Description", "PART_DESC", 0, 0);
            oDt.Rows.Add("Rev.", "USER_REV_NO", 0, 1);
            // PartDetails is an empty DataSet. CalledFrom 0 is matched later by operation_type = 0
            // in choose_column_hdr.
            var oForm = new PartMasterUI.frmPartTemplateColumnChooser(ref roTools) { PartColumns = oColumns, PartDetails = new DataSet(), CalledFrom = 0 };
            oForm.Show();
            Ui.Pump();
            return oForm;
        }

        private static DataTable Columns(PartMasterUI.frmPartTemplateColumnChooser roForm)
        {
            // The chooser's own working table, read by field name; the tests tick columns in it
            // and read back which are checked.
            return Ui.Field<DataTable>(roForm, "oDtColumns");
        }

        /// <summary>Deletes the named column selections (the test's own), so that no default of theirs stays behind.</summary>
        private static void DeleteSelections(Tools roTools, params string[] raNames)
        {
            // Builds a quoted SQL list: names SELA and SELB give ('SELA', 'SELB'). Detail rows go
            // first because they are found through the header rows; deleting headers first would
            // empty the subquery and leave the details behind. Names match under any
            // operation_type.
            string sNames = "('" + string.Join("', '", raNames) + "')";
            Session.Execute(roTools, "DELETE FROM choose_column_dtl WHERE selection_id IN (SELECT selection_id FROM choose_column_hdr WHERE selection_name IN " + sNames + ")",
                "DELETE FROM choose_column_hdr WHERE selection_name IN " + sNames);
        }

        /// <summary>In frmSaveSelection: types the name, sets the default box and presses Save (its message is answered).</summary>
        private static void SaveSelection(Form roForm, string rsName, bool rbDefault)
        {
            // The text box and check box are set through their fields, not by keystrokes, before
            // the Save handler runs.
            Ui.Field<TextBox>(roForm, "txtSelection").Text = rsName;
            Ui.Field<CheckBox>(roForm, "chkDefault").Checked = rbDefault;
            Click(roForm, "btnSave_Click");
        }

        #endregion

        [Fact]
        public void PartSettingsSavedFromTheShellTurnOnAutomaticNumberingInNewPart()
        {
            Tools oTools = Session.SignIn();
            // COALESCE turns a null into 0, so the finally block writes 0 back if the column was
            // null before.
            string sBefore = Value(oTools, "SELECT COALESCE(part_num_autogen, 0) FROM config_part LIMIT 1");
            var oShell = new PartMasterApp.frmShell(oTools);
            try
            {
                using (var oUi = new Ui())
                {
                    oUi.Answer = f =>
                    {
                        // Handles only a frmSettings in which chkAutoGen is visible; every other
                        // form gets null.
                        if (f.Name != "frmSettings" || !Find<CheckBox>(f, "chkAutoGen").Visible) return null;
                        Assert.Equal("Revisions A to F", Find<TextBox>(f, "txtPartRevSeries").Text);
                        Find<CheckBox>(f, "chkAutoGen").Checked = true;
                        // Pressing OK is what saves; the callback then reports OK as the dialog
                        // result.
                        Find<Button>(f, "btnOk").PerformClick();
                        return DialogResult.OK;
                    };
                    ((ToolStripMenuItem)Ui.Field<ToolStripMenuItem>(oShell, "mnuParts").DropDownItems["mnuSettings"]).PerformClick();
                    // The flag reads 1 once the settings dialog has been answered with the box
                    // ticked.
                    Assert.Equal("1", Value(oTools, "SELECT part_num_autogen FROM config_part LIMIT 1"));

                    // New Part now numbers the part itself: the number field is locked and saving generates it.
                    var oNewPart = new frmPartMaster(ref oTools);
                    oNewPart.Show();
                    Ui.Pump();
                    // The same GENO_KEY 9 node that NewPart uses is focused, then the form is
                    // pumped so it reacts to the focus change before iIsAutoNum is read.
                    var oGenealogy = Ui.Field<DevExpress.XtraTreeList.TreeList>(oNewPart, "xtlGenealogy");
                    oGenealogy.FocusedNode = oGenealogy.FindNodeByFieldValue("GENO_KEY", 9);
                    Ui.Pump();
                    Assert.Equal(1, Ui.Field<int>(oNewPart, "iIsAutoNum"));
                    oNewPart.Close();
                    // The joined messages are the failure text, so any unexpected message shows in
                    // the report.
                    Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                }
            }
            finally
            {
                // Runs even when an assertion fails, so the setting, which every user sees, is put
                // back.
                Session.Execute(oTools, "UPDATE config_part SET part_num_autogen = " + sBefore);
            }
        }

        [Fact]
        public void DocumentNumberOptionsExcludeEachOtherAndCancelKeepsTheSettings()
        {
            Tools oTools = Session.SignIn();
            // The three flags joined with commas, e.g. "0,1,0", are compared as one string after
            // the dialog is cancelled.
            string sBefore = Value(oTools, "SELECT doc_no_eqlto_part_no || ',' || doc_no_eqlto_part_no_part_type || ',' || doc_no_eqlto_part_no_geno_code FROM config_part LIMIT 1");
            var oShell = new PartMasterApp.frmShell(oTools);
            bool[] aAfterPartType = null, aAfterGenoCode = null;
            using (var oUi = new Ui())
            {
                oUi.Answer = f =>
                {
                    if (f.Name != "frmSettings" || !Find<CheckBox>(f, "chkAutoGen").Visible) return null;
                    var aBoxes = new[] { "chkDocNoEqlToPartNo", "chkDocNoEqlToPartNoPartType", "chkDocNoEqlToPartNoGenealogyCode" }.Select(n => Find<CheckBox>(f, n)).ToArray();
                    // Ticking the part-type box must clear the plain one, and ticking the
                    // genealogy-code box must clear the part-type one; the states are captured
                    // after each tick.
                    aBoxes[0].Checked = true;
                    aBoxes[1].Checked = true;
                    aAfterPartType = aBoxes.Select(c => c.Checked).ToArray();
                    aBoxes[2].Checked = true;
                    aAfterGenoCode = aBoxes.Select(c => c.Checked).ToArray();
                    // Returns Cancel without pressing OK, so nothing may be written.
                    return DialogResult.Cancel;
                };
                ((ToolStripMenuItem)Ui.Field<ToolStripMenuItem>(oShell, "mnuParts").DropDownItems["mnuSettings"]).PerformClick();
            }
            // At each step only the box ticked last is checked.
            Assert.Equal(new[] { false, true, false }, aAfterPartType);
            Assert.Equal(new[] { false, false, true }, aAfterGenoCode);
            // No finally block restores anything here, since the settings are expected to be
            // unchanged.
            Assert.Equal(sBefore, Value(oTools, "SELECT doc_no_eqlto_part_no || ',' || doc_no_eqlto_part_no_part_type || ',' || doc_no_eqlto_part_no_geno_code FROM config_part LIMIT 1"));
        }

        [Fact]
        public void ChooserSavesAColumnSelectionAsDefaultAndLoadsItNextTime()
        {
            Tools oTools = Session.SignIn();
            string sName = Unique("SEL");
            var oDone = new HashSet<Form>();
            try
            {
                using (var oUi = new Ui())
                {
                    // Only frmSaveSelection is answered; its steps run once, save the name as
                    // default, then close the dialog.
                    oUi.Answer = f => !(f is PartMasterUI.frmSaveSelection) ? null : Once(oDone, f, () =>
                    {
                        SaveSelection(f, sName, true);
                        f.Close();
                    });
                    var oChooser = OpenChooser(oTools);
                    // Clear All unticks the columns, then only PART_DESC is ticked. Rows.Find
                    // needs a primary key on the chooser's table, here keyed by the
                    // PART_FIELD_NAME value.
                    Click(oChooser, "btnClearAll_Click");
                    Columns(oChooser).Rows.Find("PART_DESC")["CHECKED"] = true;
                    Click(oChooser, "btnSaveSelection_Click");
                    oChooser.Close();
                    // The header must be the default and carry operation_type 0, the CalledFrom
                    // the chooser was opened with.
                    string sId = Value(oTools, "SELECT selection_id FROM choose_column_hdr WHERE selection_name = '" + sName + "' AND is_default = 1 AND operation_type = 0");
                    // USER_REV_NO is saved although only PART_DESC was ticked, being the mandatory
                    // column. string_agg with ORDER BY gives the stable "PART_DESC,USER_REV_NO".
                    Assert.Equal("PART_DESC,USER_REV_NO", Value(oTools, "SELECT string_agg(column_name, ',' ORDER BY column_name) FROM choose_column_dtl WHERE selection_id = " + sId));

                    // The next time the chooser opens, the default selection is loaded.
                    oChooser = OpenChooser(oTools);
                    // Opening the chooser again selects the saved default in cboSelection by its
                    // id.
                    Assert.Equal(int.Parse(sId), Convert.ToInt32(Ui.Field<ComboBox>(oChooser, "cboSelection").SelectedValue));
                    // Checked columns are sorted before comparing, so the table's row order does
                    // not matter.
                    Assert.Equal(new[] { "PART_DESC", "USER_REV_NO" }, Columns(oChooser).Select("CHECKED = true").Select(r => r["PART_FIELD_NAME"].ToString()).OrderBy(s => s).ToArray());
                    oChooser.Close();
                    // The only message in the whole test is the one from the save.
                    Assert.Equal(new[] { "Selection saved successfully." }, oUi.Messages.ToArray());
                }
            }
            finally
            {
                // Removes the selection even after a failure, since a leftover default would be
                // loaded by later choosers.
                DeleteSelections(oTools, sName);
            }
        }

        [Fact]
        public void SaveSelectionReplacesASameNamedSetKeepsOneDefaultAndDeletes()
        {
            Tools oTools = Session.SignIn();
            string sFirst = Unique("SEL"), sSecond = Unique("SEL");
            // Each query returns "id:is_default", e.g. "57:1"; Split(':')[0] keeps "57".
            string sHeader = "SELECT selection_id || ':' || is_default FROM choose_column_hdr WHERE operation_type = 3 AND selection_name = ";
            try
            {
                using (var oUi = new Ui())
                {
                    // CalledFrom 3 is why the header queries filter on operation_type = 3.
                    var oForm = new PartMasterUI.frmSaveSelection(ref oTools) { CalledFrom = 3 };
                    // SelectedColumns must already exist on the form; one PART_FIELD_NAME column
                    // holding PART_NO is the set being saved.
                    oForm.SelectedColumns.Tables.Add().Columns.Add("PART_FIELD_NAME");
                    oForm.SelectedColumns.Tables[0].Rows.Add("PART_NO");
                    oForm.Show();
                    Ui.Pump();
                    SaveSelection(oForm, sFirst, true);
                    string sFirstId = Value(oTools, sHeader + "'" + sFirst + "'").Split(':')[0];
                    SaveSelection(oForm, sSecond, true);
                    // Saving the second name as default takes the flag off the first, which keeps
                    // its id with is_default 0, so only one of the two stays default.
                    Assert.Equal(sFirstId + ":0", Value(oTools, sHeader + "'" + sFirst + "'"));

                    // Saving under a taken name replaces that set: a new id, the old rows gone; the other view's set of that name stays.
                    Session.Execute(oTools, "INSERT INTO choose_column_hdr (selection_id, selection_name, login_name, scope, is_default, operation_type)"
                        + " SELECT MAX(selection_id) + 1, '" + sFirst + "', '" + oTools.LoginName + "', 1, 0, 0 FROM choose_column_hdr");
                    // The inserted header is an operation_type 0 set with the same name and a
                    // MAX+1 id. Saving sFirst again, not as default, must replace only the
                    // operation_type 3 set.
                    SaveSelection(oForm, sFirst, false);
                    // The operation_type 0 set of that name is still there, once.
                    Assert.Equal("1", Value(oTools, "SELECT count(*) FROM choose_column_hdr WHERE operation_type = 0 AND selection_name = '" + sFirst + "'"));
                    string sNewId = Value(oTools, sHeader + "'" + sFirst + "'").Split(':')[0];
                    Assert.NotEqual(sFirstId, sNewId);
                    // The replaced set's column rows went with it.
                    Assert.Equal("0", Value(oTools, "SELECT count(*) FROM choose_column_dtl WHERE selection_id = " + sFirstId));

                    // Delete removes the focused set and its columns.
                    var oView = Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(oForm, "gvSelection");
                    // Finds the row handle of sFirst among the grid's rows; First throws if the
                    // grid does not list it.
                    oView.FocusedRowHandle = Enumerable.Range(0, oView.RowCount).First(h => oView.GetDataRow(h)["SELECTION_NAME"].ToString() == sFirst);
                    Click(oForm, "btnDelete_Click");
                    Assert.Equal("0", Value(oTools, "SELECT count(*) FROM choose_column_hdr WHERE selection_id = " + sNewId));
                    Assert.Equal("0", Value(oTools, "SELECT count(*) FROM choose_column_dtl WHERE selection_id = " + sNewId));
                    oForm.Close();
                    // Four messages in all are expected across the three saves and the delete.
                    Assert.True(oUi.Messages.Count == 4, string.Join(" | ", oUi.Messages));
                }
            }
            finally
            {
                // Also removes the inserted operation_type 0 header, since DeleteSelections
                // matches by name only.
                DeleteSelections(oTools, sFirst, sSecond);
            }
        }

        [Fact]
        public void RelatedPartsPicksAPartThroughPartSearchForTheAssociatedParts()
        {
            Tools oTools = Session.SignIn();
            string sToolNo = Unique("RPT");
            // The first part has its details opened; the second is picked as its tool, and its
            // unique number lets a search find it at row 0.
            int iPart = NewPart(oTools, Unique("RP")), iTool = NewPart(oTools, sToolNo);
            var oDone = new HashSet<Form>();
            // Closed with OK before a part is chosen, the dialog gives no result.
            using (var oNone = new frmRelatedParts(ref oTools, 1, string.Empty))
            {
                // Opened outside any Ui scope: no dialog is expected when OK is pressed before a
                // search.
                oNone.Show();
                Click(oNone, "cmdOK_Click");
                Assert.Null(oNone.PropDsSearchResults);
            }
            using (var oUi = new Ui())
            {
                oUi.Answer = f =>
                {
                    if (f is frmRelatedParts) return Once(oDone, f, () => Click(f, "cmdSelect_Click")); // search mode is the one it opens in
                    if (!(f is frmPartSearch)) return null;
                    return Once(oDone, f, () =>
                    {
                        // Sets the part number criterion in the form's own criteria table, then
                        // sends Return to the part number editor as Enter would.
                        Ui.Field<DataSet>(f, "oDsLocal").Tables[0].Select("FIELD = 'PART_NO'")[0]["VALUE"] = sToolNo;
                        Call(f, "riTxtEditPartNo_KeyDown", null, new KeyEventArgs(Keys.Return));
                        // The search runs on newThrd. The do-while pumps at least once, in steps
                        // of 100, until the thread is absent or finished or 30 seconds pass; the
                        // assertions then decide.
                        DateTime dEnd = DateTime.Now.AddSeconds(30);
                        do Ui.Pump(100);
                        while (Ui.Field<Thread>(f, "newThrd") != null && Ui.Field<Thread>(f, "newThrd").IsAlive && DateTime.Now < dEnd);
                        // A last pump lets results the thread handed to the form appear before a
                        // row is focused.
                        Ui.Pump();
                        // Row 0 is the tool found by its unique number.
                        Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(f, "gridViewSR").FocusedRowHandle = 0;
                        Click(f, "btnSelect_Click");
                    });
                };
                frmPartDetails oForm = OpenDetails(oTools, iPart);
                Ui.Field<ComboBox>(oForm, "cboATF").SelectedIndex = 1; // tools
                Click(oForm, "tsmAddAP_Click");
                // assoc_type 1 follows index 1 chosen in cboATF; one association row is expected.
                Assert.Equal(iTool + ":1", Value(oTools, "SELECT assoc_part_id || ':' || assoc_type FROM part_association WHERE part_id = " + iPart));
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
        }

        [Fact]
        public void RelatedPartsCreatesAPartThroughNewPartForTheAssociatedParts()
        {
            Tools oTools = Session.SignIn();
            string sNewNo = Unique("RPN");
            int iPart = NewPart(oTools, Unique("RP"));
            var oDone = new HashSet<Form>();
            using (var oUi = new Ui())
            {
                oUi.Answer = f =>
                {
                    if (!(f is frmRelatedParts || f is frmPartMaster)) return DialogResult.Cancel; // mail and "open details now?"
                    if (f is frmRelatedParts)
                        return Once(oDone, f, () =>
                        {
                            Ui.Field<ComboBox>(f, "cboMode").SelectedIndex = 0; // create
                            Click(f, "cmdSelect_Click");
                        });
                    return Once(oDone, f, () =>
                    {
                        // As in the first test, the GENO_KEY 9 node is focused and the form pumped
                        // before properties are set.
                        var oGenealogy = Ui.Field<DevExpress.XtraTreeList.TreeList>(f, "xtlGenealogy");
                        oGenealogy.FocusedNode = oGenealogy.FindNodeByFieldValue("GENO_KEY", 9);
                        Ui.Pump();
                        // The part number and description go in as DEFAULT_VALUE of the property
                        // rows of the view on screen, picked by VIEW_ID and VIEW_TYPE; [0] throws
                        // if that view has no such row.
                        DataTable oProperties = Ui.Field<DataSet>(f, "oDsPartpropCommon").Tables[0];
                        string sView = " AND VIEW_ID = " + Ui.Field<int>(f, "iCurrentViewID") + " AND VIEW_TYPE = " + Ui.Field<int>(f, "iViewType");
                        oProperties.Select("FIELD_NAME = 'PART_NO'" + sView)[0]["DEFAULT_VALUE"] = sNewNo;
                        oProperties.Select("FIELD_NAME = 'PART_DESC'" + sView)[0]["DEFAULT_VALUE"] = "Accessory " + sNewNo;
                        ((frmPartMaster)f).Save(true);
                    });
                };
                frmPartDetails oForm = OpenDetails(oTools, iPart);
                Ui.Field<ComboBox>(oForm, "cboATF").SelectedIndex = 3; // accessories
                Click(oForm, "tsmAddAP_Click");
                // Joined to part_master because the new part's id is not known to the test, only
                // its number; assoc_type 3 follows cboATF index 3.
                Assert.Equal(sNewNo + ":3", Value(oTools, "SELECT p.part_no || ':' || a.assoc_type FROM part_association a JOIN part_master p ON p.part_id = a.assoc_part_id WHERE a.part_id = " + iPart));
                // Exactly one message is expected, the creation notice.
                Assert.True(oUi.Messages.Count == 1 && oUi.Messages[0].Contains("created successfully"), string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
        }

        [Fact]
        public void RelateObjectCreatesADocumentAndLinksItToThePart()
        {
            Tools oTools = Session.SignIn();
            string sPartNo = Unique("RO");
            int iPart = NewPart(oTools, sPartNo);
            var oDone = new HashSet<Form>();
            using (var oUi = new Ui())
            {
                oUi.Answer = f =>
                {
                    if (f.GetType().Name == "frmNewDocument") return DialogResult.OK; // number, sheet and genealogy as proposed
                    if (!(f is frmRelateObject)) return null;
                    return Once(oDone, f, () =>
                    {
                        Ui.Field<TextBox>(f, "txtDesc").Text = "Drawing of " + sPartNo;
                        Click(f, "cmdSelect_Click"); // create mode is the one it opens in
                        Click(f, "cmdOK_Click");
                    });
                };
                frmPartDetails oForm = OpenDetails(oTools, iPart);
                Click(oForm, "tsmAddAD_Click");
                // The document number equals the part number, so the proposed number is the part's
                // own; link_type is 0 and the link keeps the typed description.
                Assert.Equal(sPartNo + ":0:Drawing of " + sPartNo, Value(oTools, "SELECT d.doc_no || ':' || pd.link_type || ':' || pd.linked_refered_desc"
                    + " FROM part_documents pd JOIN doc_info d ON d.idoc_id = pd.idoc_id WHERE pd.part_id = " + iPart));
                // No messages at all are expected.
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
        }

        [Fact]
        public void RelateObjectRefusesAReleasedDocumentForAPartInWorkAndALinkThatExists()
        {
            Tools oTools = Session.SignIn();
            string sReleased = Unique("DOCR"), sLinked = Unique("DOCL");
            int iPart = NewPart(oTools, Unique("RO"));
            // Two documents with geno_key 51: sReleased with doc_status 2, and sLinked with
            // doc_status 0, already linked to the part through part_documents.
            Session.Execute(oTools, "INSERT INTO doc_info (doc_no, sheet_no, doc_description, geno_key, doc_status) VALUES ('" + sReleased + "', '1', 'Released drawing', 51, 2)",
                "INSERT INTO doc_info (doc_no, sheet_no, doc_description, geno_key, doc_status) VALUES ('" + sLinked + "', '1', 'Linked drawing', 51, 0)",
                "INSERT INTO part_documents (idoc_id, part_id, link_type, doc_revno) SELECT idoc_id, " + iPart + ", 0, 0 FROM doc_info WHERE doc_no = '" + sLinked + "'");
            // The pick-list callback reads this each time it runs, so setting it before each click
            // chooses the document for that attempt.
            string sPick = null;
            var oDone = new HashSet<Form>();
            using (var oUi = new Ui())
            {
                oUi.Answer = f =>
                {
                    // Every form other than frmRelateObject is treated as a pick list; PickRow
                    // gives null if it has no grid or no OK button.
                    if (!(f is frmRelateObject)) return PickRow(f, r => r["DOC_NO"].ToString() == sPick);
                    return Once(oDone, f, () =>
                    {
                        Ui.Field<ComboBox>(f, "cboMode").SelectedIndex = 1; // an existing document
                        Click(f, "cmdSelect_Click");
                        Click(f, "cmdOK_Click");
                    });
                };
                frmPartDetails oForm = OpenDetails(oTools, iPart);
                sPick = sReleased;
                Click(oForm, "tsmAddAD_Click");
                sPick = sLinked;
                Click(oForm, "tsmAddAD_Click");
                // Each attempt ends in its own refusal message, in click order.
                Assert.Equal(new[] { "A released or as-built document cannot be linked to this part.", "The selected document is already related to this part." }, oUi.Messages.ToArray());
                // Only the document linked beforehand is linked, and only once: the refusals wrote
                // nothing.
                Assert.Equal(sLinked, Value(oTools, "SELECT string_agg(d.doc_no, ',') FROM part_documents pd JOIN doc_info d ON d.idoc_id = pd.idoc_id WHERE pd.part_id = " + iPart));
                oForm.Close();
            }
        }
    }
}
